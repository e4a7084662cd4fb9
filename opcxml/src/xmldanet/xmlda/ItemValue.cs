// Message type of the OPC XML-DA 1.0 web service (the schema of its WSDL), as the proxy generator writes it.
namespace xmldanet.xmlda {
	/// <summary>
	/// Value, quality and timestamp of one item, as read, written or reported by a subscription.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://opcfoundation.org/webservices/XMLDA/1.0/")]
	public class ItemValue {

		public string DiagnosticInfo;

		public object Value;

		public OPCQuality Quality;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public System.Xml.XmlQualifiedName ValueTypeQualifier;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ItemPath;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ItemName;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ClientItemHandle;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public System.DateTime Timestamp;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool TimestampSpecified;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public System.Xml.XmlQualifiedName ResultID;
	}
}
