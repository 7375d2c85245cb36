/*
 * Contract for an object that sends itself through one parameterless call.
 */
namespace lorlavan.src.XmlComm
{
	public interface IActionSender
	{
		void Send();
	}
}
