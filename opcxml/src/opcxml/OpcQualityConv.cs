/*
 * Translates a 16-bit OPC DA quality word to and from the XML-DA quality enums. The bits under
 * mask 0x03 carry the limit status and the bits under mask 0xFC carry the quality status. Each
 * half is converted separately, and newQualityLimitStatus combines both into one OPCQuality
 * object. Unrecognised values in either direction map to bad quality or to no limit rather than
 * throwing.
 */
using System.Xml.Serialization;

namespace opcxml
{
	internal class OpcQualityConv
	{
		/// <summary>
		/// CvtLimitStatus - convert da Quality to xml Limit stat
		/// </summary>
		internal static xmldanet.xmlda.limitBits CvtLimitStatus(short qual)
		{
			// Only the two limit bits are kept; e.g. a quality word of 0xC1 masks to 0x01.
			OPCDA.OPC_QUALITY_LIMIT limit = (OPCDA.OPC_QUALITY_LIMIT)(qual & 0x03);
			if (limit == OPCDA.OPC_QUALITY_LIMIT.LIMIT_CONST)
			{
				return xmldanet.xmlda.limitBits.constant;
			}
			if (limit == OPCDA.OPC_QUALITY_LIMIT.LIMIT_HIGH)
			{
				return xmldanet.xmlda.limitBits.high;
			}
			if (limit == OPCDA.OPC_QUALITY_LIMIT.LIMIT_LOW)
			{
				return xmldanet.xmlda.limitBits.low;
			}

			// Any other two-bit value maps to none.
			return xmldanet.xmlda.limitBits.none;

		}

		/// <summary>
		/// Reverse mapping; any other limitBits value gives LIMIT_NONE.
		/// </summary>
		internal static short CvtLimitStatus(xmldanet.xmlda.limitBits ql)
		{
			if (ql == xmldanet.xmlda.limitBits.constant) return (short)OPCDA.OPC_QUALITY_LIMIT.LIMIT_CONST;
			if (ql == xmldanet.xmlda.limitBits.high) return (short)OPCDA.OPC_QUALITY_LIMIT.LIMIT_HIGH;
			if (ql == xmldanet.xmlda.limitBits.low) return (short)OPCDA.OPC_QUALITY_LIMIT.LIMIT_LOW;
			return (short)OPCDA.OPC_QUALITY_LIMIT.LIMIT_NONE;
		}

		internal static xmldanet.xmlda.OPCQuality newQualityStatus(short qual)
		{
			xmldanet.xmlda.OPCQuality quality = new xmldanet.xmlda.OPCQuality();
			// Sets only the quality field; CvtQualityStatus masks off the limit bits itself, and
			// LimitField keeps its default.
			quality.QualityField = CvtQualityStatus(qual);
			return quality;
		}

		internal static xmldanet.xmlda.OPCQuality newQualityLimitStatus(short qual)
		{
			xmldanet.xmlda.OPCQuality quality = new xmldanet.xmlda.OPCQuality();
			// Splits qual into its status and limit halves; the masks repeat the ones applied
			// inside the converters.
			quality.QualityField = CvtQualityStatus((short)(qual & 0xfc));
			quality.LimitField = CvtLimitStatus((short)(qual & 0x3));

			return quality;
		}

		internal static xmldanet.xmlda.qualityBits CvtQualityStatus(short qual)
		{
			// Masking with 0xFC clears the limit bits, so a limit-flagged word maps to the same
			// status as the unflagged word.
			OPCDA.OPC_QUALITY_STATUS status = (OPCDA.OPC_QUALITY_STATUS)(short)(qual & 0xfc);
			
			if (status == OPCDA.OPC_QUALITY_STATUS.GOOD) return xmldanet.xmlda.qualityBits.good;
			if (status == OPCDA.OPC_QUALITY_STATUS.LOCAL_OVERRIDE) return xmldanet.xmlda.qualityBits.goodLocalOverride;

			if (status == OPCDA.OPC_QUALITY_STATUS.BAD) return xmldanet.xmlda.qualityBits.bad;
			if (status == OPCDA.OPC_QUALITY_STATUS.NOT_CONNECTED) return xmldanet.xmlda.qualityBits.badNotConnected;
			if (status == OPCDA.OPC_QUALITY_STATUS.DEVICE_FAILURE) return xmldanet.xmlda.qualityBits.badDeviceFailure;
			if (status == OPCDA.OPC_QUALITY_STATUS.SENSOR_FAILURE) return xmldanet.xmlda.qualityBits.badSensorFailure;
			if (status == OPCDA.OPC_QUALITY_STATUS.LAST_KNOWN) return xmldanet.xmlda.qualityBits.badLastKnownValue;
			if (status == OPCDA.OPC_QUALITY_STATUS.COMM_FAILURE) return xmldanet.xmlda.qualityBits.badCommFailure;
			if (status == OPCDA.OPC_QUALITY_STATUS.OUT_OF_SERVICE) return xmldanet.xmlda.qualityBits.badOutOfService;

			if (status == OPCDA.OPC_QUALITY_STATUS.UNCERTAIN) return xmldanet.xmlda.qualityBits.uncertain;
			if (status == OPCDA.OPC_QUALITY_STATUS.LAST_USABLE) return xmldanet.xmlda.qualityBits.uncertainLastUsableValue;
			if (status == OPCDA.OPC_QUALITY_STATUS.SENSOR_CAL) return xmldanet.xmlda.qualityBits.uncertainSensorNotAccurate;
			if (status == OPCDA.OPC_QUALITY_STATUS.EU_EXCEEDED) return xmldanet.xmlda.qualityBits.uncertainEUExceeded;
			if (status == OPCDA.OPC_QUALITY_STATUS.SUB_NORMAL) return xmldanet.xmlda.qualityBits.uncertainSubNormal;
						
			// Status values not listed above fall back to bad.
			return xmldanet.xmlda.qualityBits.bad;
		}

		/// <summary>
		/// Reverse mapping; any unlisted qualityBits value returns BAD.
		/// </summary>
		internal static short CvtQualityStatus(xmldanet.xmlda.qualityBits qs)
		{
			if (qs == xmldanet.xmlda.qualityBits.good) return (short)OPCDA.OPC_QUALITY_STATUS.GOOD;
			if (qs == xmldanet.xmlda.qualityBits.goodLocalOverride) return (short)OPCDA.OPC_QUALITY_STATUS.LOCAL_OVERRIDE;
			
			if (qs == xmldanet.xmlda.qualityBits.bad) return (short)OPCDA.OPC_QUALITY_STATUS.BAD;
			if (qs == xmldanet.xmlda.qualityBits.badNotConnected) return (short)OPCDA.OPC_QUALITY_STATUS.NOT_CONNECTED;
			if (qs == xmldanet.xmlda.qualityBits.badDeviceFailure) return (short)OPCDA.OPC_QUALITY_STATUS.DEVICE_FAILURE;
			if (qs == xmldanet.xmlda.qualityBits.badSensorFailure) return (short)OPCDA.OPC_QUALITY_STATUS.SENSOR_FAILURE;
			if (qs == xmldanet.xmlda.qualityBits.badLastKnownValue) return (short)OPCDA.OPC_QUALITY_STATUS.LAST_KNOWN;
			if (qs == xmldanet.xmlda.qualityBits.badCommFailure) return (short)OPCDA.OPC_QUALITY_STATUS.COMM_FAILURE;
			if (qs == xmldanet.xmlda.qualityBits.badOutOfService) return (short)OPCDA.OPC_QUALITY_STATUS.OUT_OF_SERVICE;

			if (qs == xmldanet.xmlda.qualityBits.uncertain) return (short)OPCDA.OPC_QUALITY_STATUS.UNCERTAIN;
			if (qs == xmldanet.xmlda.qualityBits.uncertainLastUsableValue) return (short)OPCDA.OPC_QUALITY_STATUS.LAST_USABLE;
			if (qs == xmldanet.xmlda.qualityBits.uncertainSensorNotAccurate) return (short)OPCDA.OPC_QUALITY_STATUS.SENSOR_CAL;
			if (qs == xmldanet.xmlda.qualityBits.uncertainEUExceeded) return (short)OPCDA.OPC_QUALITY_STATUS.EU_EXCEEDED;
			if (qs == xmldanet.xmlda.qualityBits.uncertainSubNormal) return (short)OPCDA.OPC_QUALITY_STATUS.SUB_NORMAL;
			
			return (short)OPCDA.OPC_QUALITY_STATUS.BAD;
		}
	}
}
