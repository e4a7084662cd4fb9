/*
 * Translates between COM variant type codes (VarEnum) and the XML Schema or XML-DA qualified type
 * names used on the wire, and maps OPC access rights, quality status and server state codes to
 * their XML-DA counterparts. Every method is static and stateless, so they can be called in any
 * order. The two CvtDataType overloads are not exact inverses: several names or codes share one
 * target, so a round trip can return a different value than the one it started from.
 */
using System;
using OPC;
using OPCDA;
using System.Xml;
using System.Runtime.InteropServices;

namespace opcxml
{
	/// <summary>
	/// Converts between OPC and XML-DA representations.
	/// </summary>
	class OXConvert
	{
		/// <summary>
		/// Maps an XML type name to the variant code a COM OPC server expects, so a value's
		/// requested type can be passed on to the server.
		/// </summary>
		internal static VarEnum CvtDataType(XmlQualifiedName dtn)
		{
			// A missing type name yields VT_EMPTY, the same result as an unrecognised name.
			if (dtn == null)
				return VarEnum.VT_EMPTY;
			// Only the local Name is compared and the namespace is ignored, so "float" in any
			// namespace gives VT_R4.
			switch (dtn.Name)
			{
				case "float":			return VarEnum.VT_R4;
				case "double":			return VarEnum.VT_R8;
				case "string":			return VarEnum.VT_BSTR;
				case "long":			return VarEnum.VT_I8;
				case "int":				return VarEnum.VT_I4;
				case "short":			return VarEnum.VT_I2;
				// In XML Schema, "byte" is signed, which is why it maps to VT_I1 and
				// "unsignedByte" maps to VT_UI1.
				case "byte":			return VarEnum.VT_I1;
				case "unsignedLong":	return VarEnum.VT_UI8;
				case "unsignedInt":		return VarEnum.VT_UI4;
				case "unsignedShort":	return VarEnum.VT_UI2;
				case "unsignedByte":	return VarEnum.VT_UI1;
				case "dateTime":		return VarEnum.VT_DATE;
				// Both base64Binary and ArrayOfByte produce VT_ARRAY|VT_UI1, and the reverse
				// overload turns that code back into base64Binary. ArrayOfByte therefore comes
				// back as base64Binary.
				case "base64Binary":	return VarEnum.VT_ARRAY | VarEnum.VT_UI1;	//consider byte[]
				case "decimal":			return VarEnum.VT_CY;
				case "anyType":			return VarEnum.VT_VARIANT;
				case "boolean":			return VarEnum.VT_BOOL;
				case "ArrayOfSByte":				return VarEnum.VT_ARRAY | VarEnum.VT_I1;	//consider sbyte[]
				case "ArrayOfShort":			return VarEnum.VT_ARRAY | VarEnum.VT_I2;	//consider short[]
				case "ArrayOfInt":			return VarEnum.VT_ARRAY | VarEnum.VT_I4;	//consider int[]
				case "ArrayOfLong":				return VarEnum.VT_ARRAY | VarEnum.VT_I8;	//consider long[]
				case "ArrayOfByte":				return VarEnum.VT_ARRAY | VarEnum.VT_UI1;	//consider byte[]
				case "ArrayOfUnsignedShort":	return VarEnum.VT_ARRAY | VarEnum.VT_UI2;	//consider UInt16
				case "ArrayOfUnsignedInt":		return VarEnum.VT_ARRAY | VarEnum.VT_UI4;	//consider UInt32
				case "ArrayOfUnsignedLong":		return VarEnum.VT_ARRAY | VarEnum.VT_UI8;	//consider UInt64
				case "ArrayOfFloat":			return VarEnum.VT_ARRAY | VarEnum.VT_R4;	//consider Single
				case "ArrayOfDouble":			return VarEnum.VT_ARRAY | VarEnum.VT_R8;	//consider Double
				case "ArrayOfDecimal":			return VarEnum.VT_ARRAY | VarEnum.VT_CY;	//consider Decimal
				case "ArrayOfBoolean":			return VarEnum.VT_ARRAY | VarEnum.VT_BOOL;	//consider Boolean
				case "ArrayOfString":			return VarEnum.VT_ARRAY | VarEnum.VT_BSTR;	//consider string[]
				case "ArrayOfDateTime":			return VarEnum.VT_ARRAY | VarEnum.VT_DATE;	//consider DateTime[]
				// Both names produce VT_ARRAY|VT_VARIANT, and the reverse overload emits
				// ArrayOfAnyType.
				case "ArrayOfAny":
				case "ArrayOfAnyType":			return VarEnum.VT_ARRAY | VarEnum.VT_VARIANT;//consider AnyType[], object[]

			}
			// Unknown names end up here, so a caller cannot tell an unsupported name from a null
			// one.
			return VarEnum.VT_EMPTY;
		}

		/// <summary>
		/// Converts WDT to XSD qualified type name
		/// </summary>
		internal static XmlQualifiedName CvtDataType(short dt)
		{
			string xmlda = "http://opcfoundation.org/webservices/XMLDA/1.0/";
			string xsd = "http://www.w3.org/2001/XMLSchema";
			XmlQualifiedName qname;
			// Combined codes are cast to short. VT_ARRAY is 0x2000, so VT_ARRAY|VT_R4 is 8192 + 4
			// = 8196, which fits and selects ArrayOfFloat.
			switch (dt)
			{
				case (short)VarEnum.VT_R4:  qname = new XmlQualifiedName("float", xsd);
					break;
				case (short)VarEnum.VT_R8:  qname = new XmlQualifiedName("double", xsd);
					break;
				case (short)VarEnum.VT_BSTR:  qname = new XmlQualifiedName("string", xsd);
					break;
				case (short)VarEnum.VT_I8:  qname = new XmlQualifiedName("long", xsd);
					break;
				case (short)VarEnum.VT_I4:  qname = new XmlQualifiedName("int", xsd);
					break;
				// VT_INT shares "int" with VT_I4, so converting back yields VT_I4 rather than
				// VT_INT. VT_UINT and its array form behave the same way with unsignedInt.
				case (short)VarEnum.VT_INT:   qname = new XmlQualifiedName("int", xsd);
					break;
				case (short)VarEnum.VT_I2:  qname = new XmlQualifiedName("short", xsd);
					break;
				case (short)VarEnum.VT_I1:  qname = new XmlQualifiedName("byte", xsd);
					break;
				case (short)VarEnum.VT_UI8:  qname = new XmlQualifiedName("unsignedLong", xsd);
					break;
				case (short)VarEnum.VT_UI4:  qname = new XmlQualifiedName("unsignedInt", xsd);
					break;
				case (short)VarEnum.VT_UINT:   qname = new XmlQualifiedName("unsignedInt", xsd);
					break;
				case (short)VarEnum.VT_UI2:  qname = new XmlQualifiedName("unsignedShort", xsd);
					break;
				case (short)VarEnum.VT_UI1:  qname = new XmlQualifiedName("unsignedByte", xsd);
					break;
				case (short)VarEnum.VT_DATE:  qname = new XmlQualifiedName("dateTime", xsd);
					break;
				case (short)VarEnum.VT_CY:  qname = new XmlQualifiedName("decimal", xsd);
					break;
				case (short)VarEnum.VT_VARIANT:   qname = new XmlQualifiedName("anyType", xsd);
					break;
				case (short)VarEnum.VT_BOOL:  qname = new XmlQualifiedName("boolean", xsd);
					break;


				// A byte array becomes base64Binary in the XML Schema namespace rather than an
				// ArrayOf name in the XML-DA namespace.
				case (short)(VarEnum.VT_ARRAY | VarEnum.VT_UI1):   qname = new XmlQualifiedName("base64Binary", xsd); break; //extra
				//arrays
				case (short)(VarEnum.VT_ARRAY | VarEnum.VT_R4):		qname = new XmlQualifiedName("ArrayOfFloat", xmlda); break;
				case (short)(VarEnum.VT_ARRAY | VarEnum.VT_R8):		qname = new XmlQualifiedName("ArrayOfDouble", xmlda); break;
				case (short)(VarEnum.VT_ARRAY | VarEnum.VT_BSTR):	qname = new XmlQualifiedName("ArrayOfString", xmlda); break;
				case (short)(VarEnum.VT_ARRAY | VarEnum.VT_I8):		qname = new XmlQualifiedName("ArrayOfLong", xmlda); break;
				case (short)(VarEnum.VT_ARRAY | VarEnum.VT_I4):		qname = new XmlQualifiedName("ArrayOfInt", xmlda); break;
				case (short)(VarEnum.VT_ARRAY | VarEnum.VT_INT):	qname = new XmlQualifiedName("ArrayOfInt", xmlda); break;
				case (short)(VarEnum.VT_ARRAY | VarEnum.VT_I2):		qname = new XmlQualifiedName("ArrayOfShort", xmlda); break;
				case (short)(VarEnum.VT_ARRAY | VarEnum.VT_I1):		qname = new XmlQualifiedName("ArrayOfSByte", xmlda); break;
				case (short)(VarEnum.VT_ARRAY | VarEnum.VT_UI8):	qname = new XmlQualifiedName("ArrayOfUnsignedLong", xmlda); break;
				case (short)(VarEnum.VT_ARRAY | VarEnum.VT_UI4):	qname = new XmlQualifiedName("ArrayOfUnsignedInt", xmlda); break;
				case (short)(VarEnum.VT_ARRAY | VarEnum.VT_UINT):	qname = new XmlQualifiedName("ArrayOfUnsignedInt", xmlda); break;
				case (short)(VarEnum.VT_ARRAY | VarEnum.VT_UI2):	qname = new XmlQualifiedName("ArrayOfUnsignedShort", xmlda); break;
				case (short)(VarEnum.VT_ARRAY | VarEnum.VT_DATE):	qname = new XmlQualifiedName("ArrayOfDateTime", xmlda); break;
				case (short)(VarEnum.VT_ARRAY | VarEnum.VT_CY):		qname = new XmlQualifiedName("ArrayOfDecimal", xmlda); break;
				case (short)(VarEnum.VT_ARRAY | VarEnum.VT_VARIANT):qname = new XmlQualifiedName("ArrayOfAnyType", xmlda); break;
				case (short)(VarEnum.VT_ARRAY | VarEnum.VT_BOOL):	qname = new XmlQualifiedName("ArrayOfBoolean", xmlda); break;
				// Any code not listed, VT_EMPTY included, becomes anyType. The other overload maps
				// anyType back to VT_VARIANT, not to the original code.
				default: qname = new XmlQualifiedName("anyType", xsd); break;
			}
			return qname;
		}

		/// <summary>
		/// Gives the XML-DA name for an OPC access-rights value, qualified with the namespace
		/// returned by OpcErrorCode.GetNamespace(0).
		/// </summary>
		internal static XmlQualifiedName CvtAccRights(short OpcAR)
		{
			string		qstr;
			switch (OpcAR)
			{
				case (short)OPCACCESSRIGHTS.OPC_WRITEABLE:  qstr = "writable"; break;
				case (short)OPCACCESSRIGHTS.OPC_READWRITEABLE:  qstr = "readWritable"; break;
				case (short)OPCACCESSRIGHTS.OPC_READABLE:  qstr = "readable"; break;
				// Values that match none of the three listed constants are reported as "unknown".
				default: qstr = "unknown"; break;
			}
			return new XmlQualifiedName(qstr, OpcErrorCode.GetNamespace(0));
		}

		/// <summary>
		/// Translates an OPC quality status into the XML-DA quality bits, grouped as good, bad and
		/// uncertain cases.
		/// </summary>
		internal static qualityBits CvtQualityStatus(OPC_QUALITY_STATUS qs)
		{
			switch ((OPC_QUALITY_STATUS)qs)
			{
				case OPC_QUALITY_STATUS.GOOD:  return qualityBits.good;
				case OPC_QUALITY_STATUS.LOCAL_OVERRIDE: return qualityBits.goodLocalOverride;
				//bad cases
				case OPC_QUALITY_STATUS.BAD: return qualityBits.bad;
				case OPC_QUALITY_STATUS.NOT_CONNECTED:return qualityBits.badNotConnected;
				case OPC_QUALITY_STATUS.DEVICE_FAILURE:return qualityBits.badDeviceFailure;
				case OPC_QUALITY_STATUS.SENSOR_FAILURE:return qualityBits.badSensorFailure;
				case OPC_QUALITY_STATUS.LAST_KNOWN:return qualityBits.badLastKnownValue;
				case OPC_QUALITY_STATUS.COMM_FAILURE:return qualityBits.badCommFailure;
				case OPC_QUALITY_STATUS.OUT_OF_SERVICE:return qualityBits.badOutOfService;
				//uncertain cases
				case OPC_QUALITY_STATUS.UNCERTAIN:return qualityBits.uncertain;
				case OPC_QUALITY_STATUS.LAST_USABLE:return qualityBits.uncertainLastUsableValue;
				case OPC_QUALITY_STATUS.SENSOR_CAL:return qualityBits.uncertainSensorNotAccurate;
				case OPC_QUALITY_STATUS.EU_EXCEEDED:return qualityBits.uncertainEUExceeded;
				case OPC_QUALITY_STATUS.SUB_NORMAL:return qualityBits.uncertainSubNormal;
				// Any status not listed is reported as plain bad quality, so an unrecognised
				// status is never presented as good or uncertain.
				default:return qualityBits.bad;
			}
		}

		/// <summary>
		/// Translates a COM OPC server state into the XML-DA server state reported to clients.
		/// </summary>
		internal static xmldanet.xmlda.serverState CvtServerState(OPCSERVERSTATE opcState)
		{
			switch (opcState)
			{
				case OPCSERVERSTATE.OPC_STATUS_RUNNING:	return xmldanet.xmlda.serverState.running;
				case OPCSERVERSTATE.OPC_STATUS_FAILED:	return xmldanet.xmlda.serverState.failed;
				case OPCSERVERSTATE.OPC_STATUS_NOCONFIG:return xmldanet.xmlda.serverState.noConfig;
				case OPCSERVERSTATE.OPC_STATUS_SUSPENDED:return xmldanet.xmlda.serverState.suspended;
				case OPCSERVERSTATE.OPC_STATUS_TEST:return xmldanet.xmlda.serverState.test;
				// Every state without its own case, whatever its value, is reported as commFault.
				default:return xmldanet.xmlda.serverState.commFault;
			}
		}
	}

}
