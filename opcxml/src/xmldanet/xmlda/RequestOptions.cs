// Message type of the OPC XML-DA 1.0 web service (the schema of its WSDL), as the proxy generator writes it.
namespace xmldanet.xmlda {
	/// <summary>
	/// Options every request carries: which parts of each reply item the server fills in, the deadline, the locale and the client's handle.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://opcfoundation.org/webservices/XMLDA/1.0/")]
	public class RequestOptions {

		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(true)]
		public bool ReturnErrorText = true;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool ReturnDiagnosticInfo = false;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool ReturnItemTime = false;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool ReturnItemPath = false;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool ReturnItemName = false;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public System.DateTime RequestDeadline;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool RequestDeadlineSpecified;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ClientRequestHandle;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string LocaleID;
	}
}
