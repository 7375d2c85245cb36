/*
 * Three progress bar modes; auto is 0 and the default value.
 */
namespace lorlavan.src.XmlComm
{
	public enum EType13Progressbar
	{
		auto,
		decent,
		jez
	}
}
