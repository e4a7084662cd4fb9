// Message type of the OPC XML-DA 1.0 web service (the schema of its WSDL), as the proxy generator writes it.
namespace xmldanet.xmlda {
	/// <summary>
	/// One item of a read request.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://opcfoundation.org/webservices/XMLDA/1.0/")]
	public class ReadRequestItem {

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ItemPath;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public System.Xml.XmlQualifiedName ReqType;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ItemName;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ClientItemHandle;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int MaxAge;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool MaxAgeSpecified;
	}
}
