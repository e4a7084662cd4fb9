// Message type of the OPC XML-DA 1.0 web service (the schema of its WSDL), as the proxy generator writes it.
namespace xmldanet.xmlda {
	/// <summary>
	/// One element of a browse reply: a branch or an item, with the properties asked for.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://opcfoundation.org/webservices/XMLDA/1.0/")]
	public class BrowseElement {

		[System.Xml.Serialization.XmlElementAttribute("Properties")]
		public ItemProperty[] Properties;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Name;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ItemPath;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ItemName;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool IsItem;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool HasChildren;
	}
}
