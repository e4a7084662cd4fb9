// Message type of the OPC XML-DA 1.0 web service (the schema of its WSDL), as the proxy generator writes it.
namespace xmldanet.xmlda {
	/// <summary>
	/// Status of the server: texts, supported locales and interface versions, start time and product version.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://opcfoundation.org/webservices/XMLDA/1.0/")]
	public class ServerStatus {

		public string StatusInfo;

		public string VendorInfo;

		[System.Xml.Serialization.XmlElementAttribute("SupportedLocaleIDs")]
		public string[] SupportedLocaleIDs;

		[System.Xml.Serialization.XmlElementAttribute("SupportedInterfaceVersions")]
		public interfaceVersion[] SupportedInterfaceVersions;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public System.DateTime StartTime;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ProductVersion;
	}
}
