using System.Collections.Generic;
using System.Xml.Serialization;

namespace lorlavan.src.XmlComm {
    /// <summary>
    /// Messages of the server (update offers, marquee texts), as GetMessages returns them.
    /// </summary>
    public class CMessages {
        public List<CMessage> Messages { get; set; } = new List<CMessage>();
    }

    /// <summary>
    /// One message between the program and the server: a request (Action and its Params), an
    /// answer, an update offer, a marquee text or an error report.
    /// </summary>
    public class CMessage {
        public string Action { get; set; }
        public string Version { get; set; }
        public string RoughVersion { get; set; }
        public string Message { get; set; }
        public CDownload MessageDownload { get; set; }
        public CMarquee MessageMarquee { get; set; }
        public CError MessageError { get; set; }

        [XmlElement("Param")]
        public List<CXmlActionParam> Params { get; set; } = new List<CXmlActionParam>();
    }

    public class CMarquee {
        public string Text { get; set; }
    }

    /// <summary>
    /// Update offer: where to download it, in which window, and whether it is mandatory.
    /// </summary>
    public class CDownload {
        public string Source { get; set; }
        public string Window { get; set; }
        public string Number { get; set; }
        public bool Mandatory { get; set; }
        public string Status { get; set; }
        public string Download { get; set; }
    }

    /// <summary>
    /// Error report: its type, the request it happened in and the messages that tell of it.
    /// </summary>
    public class CError {
        public string Type { get; set; }
        public string Request { get; set; }
        public List<CErrorMessages> ErrorMessages { get; set; }
    }

    public class CErrorMessages {
        [XmlText]
        public string Text { get; set; }
    }
}
