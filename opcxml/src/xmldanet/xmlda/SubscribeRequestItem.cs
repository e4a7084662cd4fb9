// Message type of the OPC XML-DA 1.0 web service (the schema of its WSDL), as the proxy generator writes it.
namespace xmldanet.xmlda {
	/// <summary>
	/// One item of a subscribe request.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://opcfoundation.org/webservices/XMLDA/1.0/")]
	public class SubscribeRequestItem {

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ItemPath;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public System.Xml.XmlQualifiedName ReqType;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ItemName;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ClientItemHandle;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public float Deadband;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DeadbandSpecified;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int RequestedSamplingRate;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool RequestedSamplingRateSpecified;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool EnableBuffering;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool EnableBufferingSpecified;
	}
}
