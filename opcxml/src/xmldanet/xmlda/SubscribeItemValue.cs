// Message type of the OPC XML-DA 1.0 web service (the schema of its WSDL), as the proxy generator writes it.
namespace xmldanet.xmlda {
	/// <summary>
	/// One subscribed item: its first value and the sampling rate the server chose for it.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://opcfoundation.org/webservices/XMLDA/1.0/")]
	public class SubscribeItemValue {

		public ItemValue ItemValue;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int RevisedSamplingRate;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool RevisedSamplingRateSpecified;
	}
}
