// Message type of the OPC XML-DA 1.0 web service (the schema of its WSDL), as the proxy generator writes it.
namespace xmldanet.xmlda {
	/// <summary>
	/// An error a reply lists once: its qualified ID (the ResultID items refer to) and its text.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://opcfoundation.org/webservices/XMLDA/1.0/")]
	public class OPCError {

		public string Text;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public System.Xml.XmlQualifiedName ID;
	}
}
