// Message type of the OPC XML-DA 1.0 web service (the schema of its WSDL), as the proxy generator writes it.
namespace xmldanet.xmlda {
	/// <summary>
	/// The properties of one item, as GetProperties returns them.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://opcfoundation.org/webservices/XMLDA/1.0/")]
	public class PropertyReplyList {

		[System.Xml.Serialization.XmlElementAttribute("Properties")]
		public ItemProperty[] Properties;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ItemPath;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ItemName;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public System.Xml.XmlQualifiedName ResultID;
	}
}
