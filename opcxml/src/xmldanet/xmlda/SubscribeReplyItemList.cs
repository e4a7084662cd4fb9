// Message type of the OPC XML-DA 1.0 web service (the schema of its WSDL), as the proxy generator writes it.
namespace xmldanet.xmlda {
	/// <summary>
	/// Reply items of a subscribe request, with the sampling rate the server chose.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://opcfoundation.org/webservices/XMLDA/1.0/")]
	public class SubscribeReplyItemList {

		[System.Xml.Serialization.XmlElementAttribute("Items")]
		public SubscribeItemValue[] Items;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int RevisedSamplingRate;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool RevisedSamplingRateSpecified;
	}
}
