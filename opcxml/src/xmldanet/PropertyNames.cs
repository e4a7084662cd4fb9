using System.Xml;

namespace xmldanet {
	/// <summary>
	/// Summary description for PropertyNames.
	/// </summary>
	public class PropertyNames {
		/// <summary>
		/// Namespace shared by every standard property name below. Equality of an XmlQualifiedName
		/// compares both name and namespace, so a name in any other namespace is not treated as
		/// standard.
		/// </summary>
		static string ns = "http://opcfoundation.org/webservices/XMLDA/1.0/";

		/// <summary>
		/// Order matters: each backing field below takes its local name by index, and
		/// PropertyQNames lists them in this same order, so inserting or reordering entries shifts
		/// which name each property gets.
		/// </summary>
		static public string[] PropertyIds = new string[]{
			"dataType",
			"value",
			"quality",
			"timestamp",
			"accessRights",
			"scanRate",
			"euType",
			"euInfo",
			"engineeringUnits",
			"description",
			"highEU",
			"lowEU",
			"highIR",
			"lowIR",
			"closeLabel",
			"openLabel",
			"timeZone"
		};

		/// <summary>
		/// Qualified Item Name for dataType Property DataType
		/// </summary>
		public static XmlQualifiedName dataType {
			get {return _dataType;}
		}
		/// <summary>
		/// Static field initializers run in textual order, so PropertyIds and ns must stay declared
		/// above these fields or they would be read as null.
		/// </summary>
		static XmlQualifiedName _dataType = new XmlQualifiedName(PropertyIds[0], ns);

		/// <summary>
		/// Qualified Item Name for value Property DataType VARIANT
		/// </summary>
		public static XmlQualifiedName Value {
			get {return _value;}
		}
		static XmlQualifiedName _value = new XmlQualifiedName(PropertyIds[1], ns);

		/// <summary>
		/// Qualified Item Name for quality Property DataType OPCQuality
		/// </summary>
		public static XmlQualifiedName quality {
			get {return _quality;}
		}
		static XmlQualifiedName _quality = new XmlQualifiedName(PropertyIds[2], ns);

		/// <summary>
		/// Qualified Item Name for timestamp Property DataType dateTime
		/// </summary>
		public static XmlQualifiedName timestamp {
			get {return _timestamp;}
		}
		static XmlQualifiedName _timestamp = new XmlQualifiedName(PropertyIds[3], ns);

		/// <summary>
		/// Qualified Item Name for accessRights Property DataType OPCAccessRights
		/// </summary>
		public static XmlQualifiedName accessRights {
			get {return _accessRights;}
		}
		static XmlQualifiedName _accessRights = new XmlQualifiedName(PropertyIds[4], ns);

		/// <summary>
		/// Qualified Item Name for scanRate Property DataType float
		/// </summary>
		public static XmlQualifiedName scanRate {
			get {return _scanRate;}
		}
		static XmlQualifiedName _scanRate = new XmlQualifiedName(PropertyIds[5], ns);

		/// <summary>
		/// Qualified Item Name for euType Property DataType OPCEUType
		/// </summary>
		public static XmlQualifiedName euType {
			get {return _euType;}
		}
		static XmlQualifiedName _euType = new XmlQualifiedName(PropertyIds[6], ns);

		/// <summary>
		/// Qualified Item Name for euInfo Property DataType ArrayOfString
		/// </summary>
		public static XmlQualifiedName euInfo {
			get {return _euInfo;}
		}
		static XmlQualifiedName _euInfo = new XmlQualifiedName(PropertyIds[7], ns);

		/// <summary>
		/// Qualified Item Name for engineeringUnits Property DataType string
		/// </summary>
		public static XmlQualifiedName engineeringUnits {
			get {return _engineeringUnits;}
		}
		static XmlQualifiedName _engineeringUnits = new XmlQualifiedName(PropertyIds[8], ns);

		/// <summary>
		/// Qualified Item Name for description Property DataType string
		/// </summary>
		public static XmlQualifiedName description {
			get {return _description;}
		}
		static XmlQualifiedName _description = new XmlQualifiedName(PropertyIds[9], ns);

		/// <summary>
		/// Qualified Item Name for highEU Property DataType double
		/// </summary>
		public static XmlQualifiedName highEU {
			get {return _highEU;}
		}
		static XmlQualifiedName _highEU = new XmlQualifiedName(PropertyIds[10], ns);

		/// <summary>
		/// Qualified Item Name for lowEU Property DataType double
		/// </summary>
		public static XmlQualifiedName lowEU {
			get {return _lowEU;}
		}
		static XmlQualifiedName _lowEU = new XmlQualifiedName(PropertyIds[11], ns);

		/// <summary>
		/// Qualified Item Name for highIR Property DataType double
		/// </summary>
		public static XmlQualifiedName highIR {
			get {return _highIR;}
		}
		static XmlQualifiedName _highIR = new XmlQualifiedName(PropertyIds[12], ns);

		/// <summary>
		/// Qualified Item Name for lowIR Property DataType double
		/// </summary>
		public static XmlQualifiedName lowIR {
			get {return _lowIR;}
		}
		static XmlQualifiedName _lowIR = new XmlQualifiedName(PropertyIds[13], ns);

		/// <summary>
		/// Qualified Item Name for closeLabel Property DataType string
		/// </summary>
		public static XmlQualifiedName closeLabel {
			get {return _closeLabel;}
		}
		static XmlQualifiedName _closeLabel = new XmlQualifiedName(PropertyIds[14], ns);

		/// <summary>
		/// Qualified Item Name for openLabel Property DataType string
		/// </summary>
		public static XmlQualifiedName openLabel {
			get {return _openLabel;}
		}
		static XmlQualifiedName _openLabel = new XmlQualifiedName(PropertyIds[15], ns);

		/// <summary>
		/// Qualified Item Name for timeZone Property DataType int
		/// </summary>
		public static XmlQualifiedName timeZone {
			get {return _timeZone;}
		}
		static XmlQualifiedName _timeZone = new XmlQualifiedName(PropertyIds[16], ns);

		/// <summary>
		/// Must stay below all the backing fields it lists; if moved above them, static
		/// initialization would fill this array with nulls.
		/// </summary>
		public static XmlQualifiedName[] PropertyQNames = new XmlQualifiedName[] {
					_dataType,
					_value,
					_quality,
					_timestamp,
					_accessRights,
					_scanRate,
					_euType,
					_euInfo,
					_engineeringUnits,
					_description,
					_highEU,
					_lowEU,
					_highIR,
					_lowIR,
					_closeLabel,
					_openLabel,
					_timeZone
				};


		/// <summary>
		/// Returns true if Propertyname is a standard property
		/// </summary>
		public static bool isStandardProperty(System.Xml.XmlQualifiedName pn) {
			// Linear scan over the 17 standard names; returns false for null input because no
			// entry is null.
			foreach (XmlQualifiedName q in PropertyQNames) {
				// The == operator on XmlQualifiedName compares name and namespace by value, so a
				// separately constructed name with the same parts matches.
				if (q == pn) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// returns the predefined QualifiedName for the given pid
		/// </summary>
		public static XmlQualifiedName getQName(string pid) {
			// Matches on the local name only and ignores namespace; the comparison is ordinal and
			// case-sensitive, so "DataType" finds nothing.
			foreach (XmlQualifiedName q in PropertyQNames) {
				if (q.Name == pid) {
					return q;
				}
			}
			// Null, not an exception, signals a nonstandard id, so callers must check the result.
			return null;
		}
	}
}
