/*
 * Maps between CLR types and XML Schema or OPC XML-DA qualified type names, and uses those names
 * to copy, convert and format values. DetectType is the hub: DeepCopy, Convert, ObjectToString and
 * DataTypeToString fall back to it when no type name is given. The static tables below drive both
 * the array checks and the array-to-element lookups in each direction. Convert dispatches in a
 * fixed order (pass-through, enums, arrays, enum values, then simple types) and recurses element
 * by element for arrays. ToDuration, ToTimeSpan, ToDate and ToTime handle the duration and
 * date/time shapes. Every member is static and the tables are read-only.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;


namespace OpcXmlDa
{
	/// <summary>
	/// An utility object that provides type conversion functions.
	/// </summary>
	internal class OpcType
	{
		/// <summary>
		/// Namespace URIs that qualify the type names below; DEFAULT_NAMESPACE is an alias of the
		/// XML-DA namespace.
		/// </summary>
		internal const string XML_SCHEMA_NAMESPACE = "http://www.w3.org/2001/XMLSchema";
		internal const string OPC_DA_NAMESPACE = "http://opcfoundation.org/webservices/OPCDA/";
		internal const string OPC_XMLDA_NAMESPACE = "http://opcfoundation.org/webservices/XMLDA/1.0/";
		internal const string OPC_DX_NAMESPACE = "http://opcfoundation.org/webservices/OPCDX/";
		internal const string DEFAULT_NAMESPACE = OPC_XMLDA_NAMESPACE;

		/// <summary>
		/// XML Schema built-in type names, matched against CLR primitives in DetectType and used as
		/// conversion targets in ConvertSimpleType.
		/// </summary>
		internal static readonly XmlQualifiedName XML_STRING  = new XmlQualifiedName("string",  XML_SCHEMA_NAMESPACE);
		internal static readonly XmlQualifiedName XML_BOOLEAN = new XmlQualifiedName("boolean", XML_SCHEMA_NAMESPACE);
		internal static readonly XmlQualifiedName XML_FLOAT   = new XmlQualifiedName("float",   XML_SCHEMA_NAMESPACE);
		internal static readonly XmlQualifiedName XML_DOUBLE  = new XmlQualifiedName("double",  XML_SCHEMA_NAMESPACE);
		internal static readonly XmlQualifiedName XML_DECIMAL = new XmlQualifiedName("decimal", XML_SCHEMA_NAMESPACE);
		internal static readonly XmlQualifiedName XML_DURATION = new XmlQualifiedName("duration", XML_SCHEMA_NAMESPACE);
		internal static readonly XmlQualifiedName XML_BINARY  = new XmlQualifiedName("base64Binary", XML_SCHEMA_NAMESPACE);
		internal static readonly XmlQualifiedName XML_INT64   = new XmlQualifiedName("long",    XML_SCHEMA_NAMESPACE);
		internal static readonly XmlQualifiedName XML_INT32   = new XmlQualifiedName("int",     XML_SCHEMA_NAMESPACE);
		internal static readonly XmlQualifiedName XML_INT16   = new XmlQualifiedName("short",   XML_SCHEMA_NAMESPACE);
		internal static readonly XmlQualifiedName XML_INT8    = new XmlQualifiedName("byte",    XML_SCHEMA_NAMESPACE);
		internal static readonly XmlQualifiedName XML_UINT64  = new XmlQualifiedName("unsignedLong",  XML_SCHEMA_NAMESPACE);
		internal static readonly XmlQualifiedName XML_UINT32  = new XmlQualifiedName("unsignedInt",   XML_SCHEMA_NAMESPACE);
		internal static readonly XmlQualifiedName XML_UINT16  = new XmlQualifiedName("unsignedShort", XML_SCHEMA_NAMESPACE);
		internal static readonly XmlQualifiedName XML_UINT8   = new XmlQualifiedName("unsignedByte",  XML_SCHEMA_NAMESPACE);
		internal static readonly XmlQualifiedName XML_DATETIME  = new XmlQualifiedName("dateTime",  XML_SCHEMA_NAMESPACE);
		internal static readonly XmlQualifiedName XML_TIME      = new XmlQualifiedName("time",      XML_SCHEMA_NAMESPACE);
		internal static readonly XmlQualifiedName XML_DATE      = new XmlQualifiedName("date",      XML_SCHEMA_NAMESPACE);
		internal static readonly XmlQualifiedName XML_QNAME     = new XmlQualifiedName("QName",     XML_SCHEMA_NAMESPACE);
		internal static readonly XmlQualifiedName XML_ANY       = new XmlQualifiedName("anyType",   XML_SCHEMA_NAMESPACE);

		/// <summary>
		/// Array type names in the XML-DA namespace, paired with their element types in
		/// m_arrayTypeTable.
		/// </summary>
		internal static readonly XmlQualifiedName OPC_ARRAY_INT8   = new XmlQualifiedName("ArrayOfSByte", OPC_XMLDA_NAMESPACE);
		internal static readonly XmlQualifiedName OPC_ARRAY_INT16  = new XmlQualifiedName("ArrayOfShort",  OPC_XMLDA_NAMESPACE);
		internal static readonly XmlQualifiedName OPC_ARRAY_INT32  = new XmlQualifiedName("ArrayOfInt",    OPC_XMLDA_NAMESPACE);
		internal static readonly XmlQualifiedName OPC_ARRAY_INT64  = new XmlQualifiedName("ArrayOfLong",   OPC_XMLDA_NAMESPACE);
		internal static readonly XmlQualifiedName OPC_ARRAY_UINT8  = new XmlQualifiedName("ArrayOfByte",   OPC_XMLDA_NAMESPACE);
		internal static readonly XmlQualifiedName OPC_ARRAY_UINT16 = new XmlQualifiedName("ArrayOfUnsignedShort", OPC_XMLDA_NAMESPACE);
		internal static readonly XmlQualifiedName OPC_ARRAY_UINT32 = new XmlQualifiedName("ArrayOfUnsignedInt", OPC_XMLDA_NAMESPACE);
		internal static readonly XmlQualifiedName OPC_ARRAY_UINT64 = new XmlQualifiedName("ArrayOfUnsignedLong", OPC_XMLDA_NAMESPACE);
		internal static readonly XmlQualifiedName OPC_ARRAY_FLOAT  = new XmlQualifiedName("ArrayOfFloat",   OPC_XMLDA_NAMESPACE);
		internal static readonly XmlQualifiedName OPC_ARRAY_DOUBLE = new XmlQualifiedName("ArrayOfDouble",  OPC_XMLDA_NAMESPACE);
		internal static readonly XmlQualifiedName OPC_ARRAY_DECIMAL  = new XmlQualifiedName("ArrayOfDecimal",  OPC_XMLDA_NAMESPACE);
		internal static readonly XmlQualifiedName OPC_ARRAY_BOOLEAN = new XmlQualifiedName("ArrayOfBoolean", OPC_XMLDA_NAMESPACE);
		internal static readonly XmlQualifiedName OPC_ARRAY_STRING = new XmlQualifiedName("ArrayOfString",  OPC_XMLDA_NAMESPACE);
		internal static readonly XmlQualifiedName OPC_ARRAY_DATETIME = new XmlQualifiedName("ArrayOfDateTime", OPC_XMLDA_NAMESPACE);
		internal static readonly XmlQualifiedName OPC_ARRAY_ANY    = new XmlQualifiedName("ArrayOfAnyType", OPC_XMLDA_NAMESPACE);
		internal static readonly XmlQualifiedName OPC_QUALITY   = new XmlQualifiedName("qualityStatus",  OPC_XMLDA_NAMESPACE);

		/// <summary>
		/// Qualified names for server state values in the XML-DA and DX namespaces.
		/// </summary>
		internal static readonly XmlQualifiedName OPC_XMLDA_SRV_STATE  = new XmlQualifiedName("serverState",  OPC_XMLDA_NAMESPACE);
		internal static readonly XmlQualifiedName OPC_DX_SRV_STATE     = new XmlQualifiedName("DXserverState", OPC_DX_NAMESPACE);

		/// <summary>
		/// Type names that Convert and ObjectToString resolve to a CLR enum by reflection, looking
		/// the enum up by the name's local part.
		/// </summary>
		private static readonly XmlQualifiedName[] m_enumTypeList = new XmlQualifiedName[] {
					OPC_QUALITY };

		/// <summary>
		/// Type names that IsArrayType, and through it DeepCopy, Convert and ObjectToString, treat
		/// as arrays.
		/// </summary>
		private static readonly XmlQualifiedName[] m_arrayTypeList = new XmlQualifiedName[] {
					XML_BINARY,
					OPC_ARRAY_INT8,
					OPC_ARRAY_INT16,
					OPC_ARRAY_INT32,
					OPC_ARRAY_INT64,
					OPC_ARRAY_UINT16,
					OPC_ARRAY_UINT32,
					OPC_ARRAY_UINT64,
					OPC_ARRAY_FLOAT,
					OPC_ARRAY_DOUBLE,
					OPC_ARRAY_DECIMAL,
					OPC_ARRAY_BOOLEAN,
					OPC_ARRAY_STRING,
					OPC_ARRAY_DATETIME,
					OPC_ARRAY_ANY };

		/// <summary>
		/// Rows of {array type, element type}. GetElementType reads a row left to right and
		/// DetectType reads it right to left. In the reverse direction the first matching row wins,
		/// so a byte[] is reported as base64Binary because that row comes before ArrayOfByte.
		/// </summary>
		private static readonly XmlQualifiedName[,] m_arrayTypeTable = new XmlQualifiedName[,] {
					{ XML_BINARY,        XML_UINT8 },
					{ OPC_ARRAY_INT8,    XML_INT8 },
					{ OPC_ARRAY_INT16,   XML_INT16 },
					{ OPC_ARRAY_INT32,   XML_INT32 },
					{ OPC_ARRAY_INT64,   XML_INT64 },
					{ OPC_ARRAY_UINT8,   XML_UINT8 },
					{ OPC_ARRAY_UINT16,  XML_UINT16 },
					{ OPC_ARRAY_UINT32,  XML_UINT32 },
					{ OPC_ARRAY_UINT64,  XML_UINT64 },
					{ OPC_ARRAY_FLOAT,   XML_FLOAT },
					{ OPC_ARRAY_DOUBLE,  XML_DOUBLE },
					{ OPC_ARRAY_DECIMAL, XML_DECIMAL },
					{ OPC_ARRAY_BOOLEAN, XML_BOOLEAN },
					{ OPC_ARRAY_STRING,  XML_STRING },
					{ OPC_ARRAY_DATETIME,XML_DATETIME },
					{ OPC_ARRAY_ANY,     XML_ANY }};




		/// <summary>
		/// Gets the list of qualified names associated with enum types.
		/// </summary>
		internal static XmlQualifiedName[] EnumList 
		{
			get { return m_enumTypeList; }
		}		

		/// <summary>
		/// Linear search. The == operator on XmlQualifiedName compares local name and namespace, so
		/// an equal name built elsewhere also matches.
		/// </summary>
		internal static bool IsEnumType(XmlQualifiedName dataType)
		{
			for (int ii = 0; ii < m_enumTypeList.Length; ii++) 
			{
				if (m_enumTypeList[ii] == dataType)
				{
					return true;
				}
			}

			return false;
		}

		internal static bool IsArrayType(XmlQualifiedName dataType)
		{
			for (int ii = 0; ii < m_arrayTypeList.Length; ii++)
			{
				if (m_arrayTypeList[ii] == dataType)
				{
					return true;
				}
			}
			
			return false;
		}

		/// <summary>
		/// Returns the element type of an array type name, e.g. ArrayOfInt gives int, or null when
		/// dataType has no row in the table.
		/// </summary>
		internal static XmlQualifiedName GetElementType(XmlQualifiedName dataType)
		{
			for (int ii = 0; ii < m_arrayTypeTable.GetLength(0); ii++)
			{
				if (m_arrayTypeTable[ii, 0] == dataType)
				{
					return m_arrayTypeTable[ii, 1];
				}
			}
			
			return null;
		}

		/// <summary>
		/// Null input gives null, since there is no runtime type to inspect.
		/// </summary>
		internal static XmlQualifiedName DetectType(object src)
		{
			if (src == null) return null;

			return DetectType(src.GetType());
		}

		/// <summary>
		/// Matches on the exact FullName, and any other FullName falls through to null. Arrays are
		/// resolved by detecting the element type recursively, then finding the row whose element
		/// column matches: int[] gives int, then ArrayOfInt. Multi-dimensional arrays resolve the
		/// same way, since only the element type is checked. Nested arrays such as int[][] give
		/// null because ArrayOfInt never appears as an element type.
		/// </summary>
		internal static XmlQualifiedName DetectType(System.Type type)
		{
			if (type.FullName == "System.String") return XML_STRING;
			if (type.FullName == "System.Boolean") return XML_BOOLEAN;
			if (type.FullName == "System.Single") return XML_FLOAT;
			if (type.FullName == "System.Double") return XML_DOUBLE;
			if (type.FullName == "System.Decimal") return XML_DECIMAL;

			if (type.FullName == "System.Int64") return XML_INT64;
			if (type.FullName == "System.UInt64") return XML_UINT64;
			if (type.FullName == "System.Int32") return XML_INT32;
			if (type.FullName == "System.UInt32")  return XML_UINT32;
			if (type.FullName == "System.Int16") return XML_INT16;
			if (type.FullName == "System.UInt16") return XML_UINT16;
			if (type.FullName == "System.SByte") return XML_INT8;
			if (type.FullName == "System.Byte") return XML_UINT8;

			if (type.FullName == "System.Object") return XML_ANY;
			if (type.FullName == "System.DateTime") return XML_DATETIME;
			if (type.FullName == "System.TimeSpan") return XML_DURATION;
			if (type.FullName == "System.Xml.XmlQualifiedName") return XML_QNAME;
			if (type.FullName == "xmldanet.xmlda.OPCQuality") return OPC_QUALITY;

			if (type.IsArray)
			{
				XmlQualifiedName elementType = DetectType(type.GetElementType());
				
				for (int ii = 0; ii < m_arrayTypeTable.GetLength(0); ii++)
				{
					if (elementType == m_arrayTypeTable[ii, 1])
					{
						return m_arrayTypeTable[ii, 0];
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Requires a detectable type; anything DetectType returns null for raises
		/// ApplicationException.
		/// </summary>
		internal static object DeepCopy(object src)
		{
			if (src == null) return null;

			XmlQualifiedName qtype = DetectType(src);
			
			if (qtype == null) throw new ApplicationException("Cannot copy objects of type " + src.GetType().FullName);

			return DeepCopy(src, qtype);
		}

		internal static object DeepCopy(object src, XmlQualifiedName qtype)
		{
			// Non-array values are returned as the same reference; only arrays get new storage.
			if (!IsArrayType(qtype)) return src;

			System.Array array = (System.Array)src;

			if (array.Rank > 1) throw new ApplicationException("Multi-dimensional arrays cannot be copied.");

			// The object[] stays only if no branch below matches; every name in m_arrayTypeList
			// has a branch.
			System.Array copy = new object[array.Length];

			if (qtype == XML_BINARY)       copy = new byte[array.Length];
			else if (qtype == OPC_ARRAY_INT8)   copy = new sbyte[array.Length];
			else if (qtype == OPC_ARRAY_INT16)  copy = new short[array.Length];
			else if (qtype == OPC_ARRAY_INT32)  copy = new int[array.Length];
			else if (qtype == OPC_ARRAY_INT64)  copy = new long[array.Length];
			else if (qtype == OPC_ARRAY_UINT8)  copy = new byte[array.Length];
			else if (qtype == OPC_ARRAY_UINT16) copy = new ushort[array.Length];
			else if (qtype == OPC_ARRAY_UINT32) copy = new uint[array.Length];
			else if (qtype == OPC_ARRAY_UINT64) copy = new ulong[array.Length];
			else if (qtype == OPC_ARRAY_FLOAT)  copy = new float[array.Length];
			else if (qtype == OPC_ARRAY_DOUBLE) copy = new double[array.Length];
			else if (qtype == OPC_ARRAY_DECIMAL) copy = new decimal[array.Length];
			else if (qtype == OPC_ARRAY_BOOLEAN) copy = new bool[array.Length];
			else if (qtype == OPC_ARRAY_STRING) copy = new string[array.Length];
			else if (qtype == OPC_ARRAY_DATETIME) copy = new DateTime[array.Length];
			else if (qtype == OPC_ARRAY_ANY)    copy = new object[array.Length];

			// Each element is copied through DeepCopy(object), so its own type is detected. An
			// object[] holding an int[] gets a fresh int[], null elements stay null, and an
			// element of undetectable type throws.
			for (int ii = 0; ii < array.Length; ii++) copy.SetValue(DeepCopy(array.GetValue(ii)), ii);

			return copy;
		}


		internal static object Convert(object src, XmlQualifiedName srcType, XmlQualifiedName dstType)
		{
			// A null value, or a null or anyType target, means no conversion; src is returned
			// untouched.
			if (dstType == null || src == null || dstType == XML_ANY) return src;

			if (srcType == dstType) 
			{
				// A duration can still arrive as an xs:duration string when both sides say
				// duration, so strings are parsed into a TimeSpan.
				if (dstType == XML_DURATION && src.GetType().FullName == "System.String") return ToTimeSpan((string)src);
				return src;
			}

			// Without a source type name the runtime type decides, and a match with the target
			// after detection also skips conversion.
			if (srcType == null)
			{
				srcType = DetectType(src);
				
				if (srcType == null) throw new ApplicationException("Cannot convert objects of unknown type.");
				if (srcType == dstType) return src;
			}

			if (IsEnumType(dstType))
			{
				// The enum is found by the target's local name, ignoring case, first in the
				// calling assembly and then as OpcXmlDa.<name> in this assembly. For example, a
				// local name foo matches a top-level type named Foo.
				System.Reflection.Assembly assembly = Assembly.GetCallingAssembly();
				System.Type type = assembly.GetType(dstType.Name, false, true);

				if (type == null)
				{
					assembly = Assembly.GetExecutingAssembly();
					type = assembly.GetType("OpcXmlDa." + dstType.Name, false, true);
				}

				if (type == null) throw new ApplicationException("Enumeration not found. " + dstType.Name);

				if (srcType != XML_STRING) throw new ApplicationException("Can only convert strings to enumerations.");

				// Parsing ignores case; a string that names no member makes Enum.Parse throw
				// ArgumentException.
				return Enum.Parse(type, (string)src, true);
			}

			if (IsArrayType(srcType))
			{
				if (!IsArrayType(dstType)) throw new ApplicationException("Can only convert arrays to arrays.");

				// Passing an all-null object[] of the source length to DeepCopy under dstType
				// allocates the typed destination array.
				System.Array src_array = (System.Array)src;
				// The result is an array of the type dstType names.
				System.Array dst_array = (System.Array)DeepCopy(new object[src_array.Length], dstType);

				// Both element names come from m_arrayTypeTable, and each element goes back
				// through Convert, so ArrayOfInt {1, 2} to ArrayOfString yields string[] {"1",
				// "2"}. One failing element aborts the whole conversion.
				XmlQualifiedName src_element_type = GetElementType(srcType);
				XmlQualifiedName dst_element_type = GetElementType(dstType);

				for (int ii = 0; ii < src_array.Length; ii++)
				{		
					object dst_element =  Convert(src_array.GetValue(ii), src_element_type, dst_element_type);
					dst_array.SetValue(dst_element, ii);
				}

				return dst_array;
			}

			// Reached only for non-array sources. A CLR enum converts to its member name and to
			// nothing else.
			if (src.GetType().IsEnum) 
			{
				if (dstType == XML_STRING)
				{
					Enum val = (Enum)src;
					return val.ToString();
				}

				throw new ApplicationException("Can only convert enumerations to strings.");
			}

			return ConvertSimpleType(src, srcType, dstType);
		}


		/// <summary>
		/// Picks the target by dstType in the order below and relies on System.Convert, which
		/// throws FormatException or OverflowException on unparseable or out-of-range input; e.g.
		/// "300" to unsignedByte overflows. srcType matters only for durations.
		/// </summary>
		private static object ConvertSimpleType(object src, XmlQualifiedName srcType, XmlQualifiedName dstType)
		{
			if (dstType == XML_STRING) return src.ToString();
			if (dstType == XML_BOOLEAN) return System.Convert.ToBoolean(src);
			if (dstType == XML_FLOAT) return System.Convert.ToSingle(src);
			if (dstType == XML_DOUBLE) return System.Convert.ToDouble(src);
			if (dstType == XML_DECIMAL) return System.Convert.ToDecimal(src);

			if (dstType == XML_INT64) return System.Convert.ToInt64(src);
			if (dstType == XML_INT32) return System.Convert.ToInt32(src);
			if (dstType == XML_INT16) return System.Convert.ToInt16(src);
			if (dstType == XML_INT8) return System.Convert.ToSByte(src);

			if (dstType == XML_UINT64) return System.Convert.ToUInt64(src);
			if (dstType == XML_UINT32) return System.Convert.ToUInt32(src);
			if (dstType == XML_UINT16) return System.Convert.ToUInt16(src);
			if (dstType == XML_UINT8) return System.Convert.ToByte(src);

			if (dstType == XML_DATETIME) return System.Convert.ToDateTime(src);
			// Time and date targets are still DateTime values. A time keeps only the time of day,
			// on the DateTime.MinValue day; a date keeps the calendar day at midnight.
			if (dstType == XML_TIME) { DateTime time = ToTime(System.Convert.ToDateTime(src)); return time; }
			if (dstType == XML_DATE) { DateTime date = ToDate(System.Convert.ToDateTime(src)); return date; }
			if (dstType == XML_DURATION)
			{
				if (srcType == XML_STRING) return ToTimeSpan((string)src);
				throw new ApplicationException("Can only convert to durations from strings.");
			}

            // qName and any unlisted name end here; Convert has already returned anyType targets
            // before calling this.
            throw new ApplicationException("Cannot convert to an unknown type.");
		}

		/// <summary>
		/// Builds an xs:duration string that writes only non-zero parts and adds the T designator
		/// only when a time part is present. Example: 1 day, 2 hours and 3.5 seconds gives
		/// P1DT2H3.500S; minus 90 seconds is negated to 90 and gives -PT1M30S; zero gives PT0S.
		/// Ticks below a millisecond are dropped.
		/// </summary>
		internal static string ToDuration(TimeSpan timespan)
		{
			string hstring = "";
			if (timespan == TimeSpan.Zero)
				return "PT0S";
			if (timespan < TimeSpan.Zero)
			{
				timespan = timespan.Negate();
				hstring += "-";
			}

			hstring += "P";

			if (timespan.Days > 0)
				hstring += String.Format("{0}D", timespan.Days);
			if (timespan.Hours > 0 || timespan.Minutes > 0 || timespan.Seconds > 0 || timespan.Milliseconds > 0)
				hstring += "T";

			if (timespan.Hours > 0)
				hstring += String.Format("{0}H", timespan.Hours);
			if (timespan.Minutes > 0)
				hstring += String.Format("{0}M", timespan.Minutes);

			if (timespan.Milliseconds > 0)
			{
				// With a fraction, the seconds are written even when zero and the milliseconds are
				// padded to three digits, so 0.05 s becomes 0.050S.
				hstring += String.Format("{0,1:0}", timespan.Seconds);
				hstring += ".";
				hstring += String.Format("{0,3:000}S", timespan.Milliseconds);
			}
			else if (timespan.Seconds > 0)
			{
				hstring += String.Format("{0}S", timespan.Seconds);
			}
				
			return hstring;
		}

		/// <summary>
		/// Null or empty text means zero; any other text must be a valid xs:duration, or XmlConvert
		/// throws FormatException.
		/// </summary>
		internal static TimeSpan ToTimeSpan(string duration)
		{
			if (duration == null || duration == "") return TimeSpan.Zero;
			return System.Xml.XmlConvert.ToTimeSpan(duration);
		}

		/// <summary>
		/// Rebuilds the date from DateTime.MinValue by adding years, months and days, which drops
		/// the time of day.
		/// </summary>
		internal static DateTime ToDate(DateTime dateTime)
		{
			DateTime newdate = DateTime.MinValue;
			newdate = newdate.AddYears(dateTime.Year - 1);
			newdate = newdate.AddMonths(dateTime.Month - 1);
			newdate = newdate.AddDays(dateTime.Day - 1);
			return newdate;
		}
		/// <summary>
		/// Keeps the time of day, moved onto the DateTime.MinValue day.
		/// </summary>
		internal static DateTime ToTime(DateTime dateTime)
		{
			DateTime newdate = DateTime.MinValue;
			newdate = newdate.Add(dateTime.TimeOfDay);
			return newdate;
		}

		/// <summary>
		/// Gives an empty string for null or for a value whose type DetectType cannot name.
		/// </summary>
		internal static string ObjectToString(object src)
		{
			if (src == null) return "";

			XmlQualifiedName qtype = DetectType(src);
			
			if (qtype == null) return "";

			return ObjectToString(src, qtype);
		}

		internal static string ObjectToString(object src, XmlQualifiedName type)
		{
			// Unlike the one-argument overload, a null value gives "<null>"; a missing type name
			// falls back to detection.
			if (src == null) return "<null>";
			if (type == null) return ObjectToString(src);

			// Durations print in TimeSpan.ToString form whether stored as a string or as a
			// TimeSpan; any other value prints as a zero span.
			if (type == XML_DURATION) 
			{ 
				if (src.GetType().FullName == "System.String") 
				{ 
					TimeSpan ts = ToTimeSpan((string)src); 
					return ts.ToString();
				}
				if (src.GetType().FullName == "System.TimeSpan") 
				{ 
					TimeSpan ts = (TimeSpan)src; 
					return ts.ToString();
				}
				TimeSpan zero = TimeSpan.Zero;
				return zero.ToString();
			}
			
			// src must be a boxed DateTime here; the output uses the current culture's short time
			// or short date pattern.
			if (type == XML_TIME) { DateTime time = (DateTime)ToTime((DateTime)src); return time.ToShortTimeString(); }
			if (type == XML_DATE) { DateTime date = (DateTime)ToDate((DateTime)src); return date.ToShortDateString(); }
			if (type == XML_QNAME) return ((XmlQualifiedName)src).Name;

			if (IsEnumType(type))
			{
				// A string is taken to be a member name already.
				if (src.GetType().Name == "String") return (string)src;

				System.Reflection.Assembly assembly = Assembly.GetCallingAssembly();
				System.Type enum_type = assembly.GetType(type.Name, false, true);

				if (enum_type == null)
				{
					assembly = Assembly.GetExecutingAssembly();
					enum_type = assembly.GetType("OpcXmlDa." + type.Name, false, true);
				}

				// src is unboxed as an int and used as a position in the Enum.GetNames list. A
				// missing enum type, a value that is not a boxed int, or an out-of-range position
				// all end in the catch and give "<unknown>".
				try
				{
					return Enum.GetNames(enum_type)[(int)src];
				}
				catch
				{
					return "<unknown>";
				}
			}

			if (IsArrayType(type))
			{						
				// Array contents are not formatted; only a marker is returned.
				return ("<Array>" );
			}

            return src.ToString();
		}

		/// <summary>
		/// Returns the local name when DetectType knows the type, e.g. int[] gives ArrayOfInt, and
		/// otherwise the CLR short name. Arrays of undetected element types, such as TimeSpan[],
		/// are described by their elements' runtime types.
		/// </summary>
		internal static string DataTypeToString(object src)
		{
			if (src == null)return "";

			XmlQualifiedName qtype = DetectType(src);

			if (qtype != null)
			{
				return qtype.Name;
			}

			if (!src.GetType().IsArray)
			{
				return src.GetType().Name;
			}

			System.Array value = (System.Array)src;
			Type type  = value.GetValue(0).GetType();

			// Any element whose runtime type differs from the first element's makes the whole
			// array report object[]; otherwise a TimeSpan[] reports TimeSpan[].
			for (int ii = 0; ii < value.GetLength(0); ii++)
			{
				if (value.GetValue(ii).GetType() != type)
				{
					return "object[]";
				}
			}

			return type.Name  + "[]";
		}       
	}
}
