// Message type of the OPC XML-DA 1.0 web service (the schema of its WSDL), as the proxy generator writes it.
namespace xmldanet.xmlda {
	/// <summary>
	/// Quality of a value (the OPC quality and substatus).
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://opcfoundation.org/webservices/XMLDA/1.0/")]
	public enum qualityBits {

		bad,

		badConfigurationError,

		badNotConnected,

		badDeviceFailure,

		badSensorFailure,

		badLastKnownValue,

		badCommFailure,

		badOutOfService,

		badWaitingForInitialData,

		uncertain,

		uncertainLastUsableValue,

		uncertainSensorNotAccurate,

		uncertainEUExceeded,

		uncertainSubNormal,

		good,

		goodLocalOverride,
	}
}
