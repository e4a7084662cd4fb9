// Message type of the OPC XML-DA 1.0 web service (the schema of its WSDL), as the proxy generator writes it.
namespace xmldanet.xmlda {
	/// <summary>
	/// One property of an item: its qualified name, description and value.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://opcfoundation.org/webservices/XMLDA/1.0/")]
	public class ItemProperty {

		public object Value;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public System.Xml.XmlQualifiedName Name;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Description;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ItemPath;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ItemName;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public System.Xml.XmlQualifiedName ResultID;
	}
}
