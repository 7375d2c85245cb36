/*
 * Contract for a response object that fills itself from an XmlElement.
 */
using System.Xml;

namespace lorlavan.src.XmlComm
{
	public interface IXmlResponse
	{
		void LoadFromElement(XmlElement element);
	}
}
