// Message type of the OPC XML-DA 1.0 web service (the schema of its WSDL), as the proxy generator writes it.
namespace xmldanet.xmlda {
	/// <summary>
	/// Item values of a read or write reply.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://opcfoundation.org/webservices/XMLDA/1.0/")]
	public class ReplyItemList {

		[System.Xml.Serialization.XmlElementAttribute("Items")]
		public ItemValue[] Items;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Reserved;
	}
}
