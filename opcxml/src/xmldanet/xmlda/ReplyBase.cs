// Message type of the OPC XML-DA 1.0 web service (the schema of its WSDL), as the proxy generator writes it.
namespace xmldanet.xmlda {
	/// <summary>
	/// Header of every reply: receive and reply times, the echoed client handle, the locale used and the server state.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://opcfoundation.org/webservices/XMLDA/1.0/")]
	public class ReplyBase {

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public System.DateTime RcvTime;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public System.DateTime ReplyTime;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ClientRequestHandle;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string RevisedLocaleID;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public serverState ServerState;
	}
}
