using System;
using System.Xml;
using System.Reflection;
using System.Xml.Serialization;

namespace ItemListHandler
{
	/// <summary>
	/// A bunch of utilities for dealing with OPC data types.
	/// </summary>
	internal class OpcType
	{
		#region Public Constants
		/// <summary>
		/// The XML namespace for XML schema datatypes.
		/// </summary>
		internal const string XML_SCHEMA_NAMESPACE = "http://www.w3.org/2001/XMLSchema";

		/// <summary>
		/// The XML namespace for OPC XML-DA datatypes.
		/// </summary>
		internal const string OPC_DA_NAMESPACE     = "http://opcfoundation.org/webservices/OPCDA/";

		/// <summary>
		/// The XML namespace for OPC XML-DA datatypes.
		/// </summary>
		internal const string OPC_XMLDA_NAMESPACE = "http://opcfoundation.org/webservices/XMLDA/";

		/// <summary>
		/// The XML namespace for OPC DX datatypes.
		/// </summary>
		internal const string OPC_DX_NAMESPACE = "http://opcfoundation.org/webservices/OPCDX/";

		/// <summary>
		/// The Default XML namespace for new datatypes.
		/// </summary>
		internal const string DEFAULT_NAMESPACE   = OPC_DA_NAMESPACE;

		/// <summary>
		/// The qualified type name for a string.
		/// </summary>
		internal static readonly XmlQualifiedName XML_STRING       = new XmlQualifiedName("string", XML_SCHEMA_NAMESPACE);

		/// <summary>
		/// The qualified type name for a boolean.
		/// </summary>
		internal static readonly XmlQualifiedName XML_BOOLEAN      = new XmlQualifiedName("boolean", XML_SCHEMA_NAMESPACE);

		/// <summary>
		/// The qualified type name for a float.
		/// </summary>
		internal static readonly XmlQualifiedName XML_FLOAT        = new XmlQualifiedName("float", XML_SCHEMA_NAMESPACE);	
     
		/// <summary>
		/// The qualified type name for a double.
		/// </summary>
		internal static readonly XmlQualifiedName XML_DOUBLE       = new XmlQualifiedName("double", XML_SCHEMA_NAMESPACE);			
     
		/// <summary>
		/// The qualified type name for a decimal.
		/// </summary>
		internal static readonly XmlQualifiedName XML_DECIMAL      = new XmlQualifiedName("decimal", XML_SCHEMA_NAMESPACE);			
     
		/// <summary>
		/// The qualified type name for a duration.
		/// </summary>
		internal static readonly XmlQualifiedName XML_DURATION     = new XmlQualifiedName("duration", XML_SCHEMA_NAMESPACE);    
     
		/// <summary>
		/// The qualified type name for a binary.
		/// </summary>
		internal static readonly XmlQualifiedName XML_BINARY       = new XmlQualifiedName("base64Binary", XML_SCHEMA_NAMESPACE);
     
		/// <summary>
		/// The qualified type name for a 64 bit signed integer.
		/// </summary>
		internal static readonly XmlQualifiedName XML_INT64        = new XmlQualifiedName("long", XML_SCHEMA_NAMESPACE);        
     
		/// <summary>
		/// The qualified type name for a 32 bit signed integer.
		/// </summary>
		internal static readonly XmlQualifiedName XML_INT32        = new XmlQualifiedName("int", XML_SCHEMA_NAMESPACE);          
     
		/// <summary>
		/// The qualified type name for a 16 bit signed integer.
		/// </summary>
		internal static readonly XmlQualifiedName XML_INT16        = new XmlQualifiedName("short", XML_SCHEMA_NAMESPACE);       
     
		/// <summary>
		/// The qualified type name for a 8 bit signed integer.
		/// </summary>
		internal static readonly XmlQualifiedName XML_INT8         = new XmlQualifiedName("byte", XML_SCHEMA_NAMESPACE);  
     
		/// <summary>
		/// The qualified type name for a 64 bit unsigned integer.
		/// </summary>
		internal static readonly XmlQualifiedName XML_UINT64       = new XmlQualifiedName("unsignedLong", XML_SCHEMA_NAMESPACE);   
     
		/// <summary>
		/// The qualified type name for a 32 bit unsigned integer.
		/// </summary>
		internal static readonly XmlQualifiedName XML_UINT32       = new XmlQualifiedName("unsignedInt", XML_SCHEMA_NAMESPACE);     
     
		/// <summary>
		/// The qualified type name for a 16 bit unsigned integer.
		/// </summary>
		internal static readonly XmlQualifiedName XML_UINT16       = new XmlQualifiedName("unsignedShort", XML_SCHEMA_NAMESPACE);  
     
		/// <summary>
		/// The qualified type name for a 8 bit unsigned integer.
		/// </summary>
		internal static readonly XmlQualifiedName XML_UINT8        = new XmlQualifiedName("unsignedByte", XML_SCHEMA_NAMESPACE);
     
		/// <summary>
		/// The qualified type name for a time and date.
		/// </summary>
		internal static readonly XmlQualifiedName XML_DATETIME     = new XmlQualifiedName("dateTime", XML_SCHEMA_NAMESPACE); 
     
		/// <summary>
		/// The qualified type name for a time.
		/// </summary>
		internal static readonly XmlQualifiedName XML_TIME         = new XmlQualifiedName("time", XML_SCHEMA_NAMESPACE); 
     
		/// <summary>
		/// The qualified type name for a date.
		/// </summary>
		internal static readonly XmlQualifiedName XML_DATE         = new XmlQualifiedName("date", XML_SCHEMA_NAMESPACE); 

		/// <summary>
		/// The qualified type name for a name in XML schema.
		/// </summary>
		internal static readonly XmlQualifiedName XML_QNAME        = new XmlQualifiedName("QName", XML_SCHEMA_NAMESPACE);

		/// <summary>
		/// The name used to indicate the type should be ignored.
		/// </summary>
		internal static readonly XmlQualifiedName XML_ANY          = new XmlQualifiedName("anyType", XML_SCHEMA_NAMESPACE);

		/// <summary>
		/// The qualified type name for a signed byte vector.
		/// </summary>
		internal static readonly XmlQualifiedName OPC_ARRAY_INT8   = new XmlQualifiedName("ArrayOfSByte", OPC_DA_NAMESPACE);

		/// <summary>
		/// The qualified type name for a signed short vector.
		/// </summary>
		internal static readonly XmlQualifiedName OPC_ARRAY_INT16  = new XmlQualifiedName("ArrayOfShort", OPC_DA_NAMESPACE);
     
		/// <summary>
		/// The qualified type name for a signed int vector.
		/// </summary>
		internal static readonly XmlQualifiedName OPC_ARRAY_INT32  = new XmlQualifiedName("ArrayOfInt", OPC_DA_NAMESPACE);

		/// <summary>
		/// The qualified type name for a signed long vector.
		/// </summary>
		internal static readonly XmlQualifiedName OPC_ARRAY_INT64  = new XmlQualifiedName("ArrayOfLong", OPC_DA_NAMESPACE);

		/// <summary>
		/// The qualified type name for a unsigned byte vector.
		/// </summary>
		internal static readonly XmlQualifiedName OPC_ARRAY_UINT8  = new XmlQualifiedName("ArrayOfByte", OPC_DA_NAMESPACE);     

		/// <summary>
		/// The qualified type name for a unsigned short vector.
		/// </summary>
		internal static readonly XmlQualifiedName OPC_ARRAY_UINT16 = new XmlQualifiedName("ArrayOfUnsignedShort", OPC_DA_NAMESPACE);

		/// <summary>
		/// The qualified type name for a unsigned int vector.
		/// </summary>
		internal static readonly XmlQualifiedName OPC_ARRAY_UINT32 = new XmlQualifiedName("ArrayOfUnsignedInt", OPC_DA_NAMESPACE);

		/// <summary>
		/// The qualified type name for a unsigned long vector.
		/// </summary>
		internal static readonly XmlQualifiedName OPC_ARRAY_UINT64 = new XmlQualifiedName("ArrayOfUnsignedLong", OPC_DA_NAMESPACE);

		/// <summary>
		/// The qualified type name for a float vector.
		/// </summary>
		internal static readonly XmlQualifiedName OPC_ARRAY_FLOAT  = new XmlQualifiedName("ArrayOfFloat", OPC_DA_NAMESPACE);
     
		/// <summary>
		/// The qualified type name for a double vector.
		/// </summary>
		internal static readonly XmlQualifiedName OPC_ARRAY_DOUBLE = new XmlQualifiedName("ArrayOfDouble", OPC_DA_NAMESPACE);     

		/// <summary>
		/// The qualified type name for a decimal vector.
		/// </summary>
		internal static readonly XmlQualifiedName OPC_ARRAY_DECIMAL= new XmlQualifiedName("ArrayOfDecimal", OPC_DA_NAMESPACE);     
     
		/// <summary>
		/// The qualified type name for a boolean vector.
		/// </summary>
		internal static readonly XmlQualifiedName OPC_ARRAY_BOOLEAN = new XmlQualifiedName("ArrayOfBoolean", OPC_DA_NAMESPACE);     

		/// <summary>
		/// The qualified type name for a string vector.
		/// </summary>
		internal static readonly XmlQualifiedName OPC_ARRAY_STRING = new XmlQualifiedName("ArrayOfString", OPC_DA_NAMESPACE);
     
		/// <summary>
		/// The qualified type name for a date/time vector.
		/// </summary>
		internal static readonly XmlQualifiedName OPC_ARRAY_DATETIME = new XmlQualifiedName("ArrayOfDateTime", OPC_DA_NAMESPACE);    

		/// <summary>
		/// The qualified type name for a vector of variants.
		/// </summary>
		internal static readonly XmlQualifiedName OPC_ARRAY_ANY    = new XmlQualifiedName("ArrayOfAny", OPC_DA_NAMESPACE); 

		/// <summary>
		/// The qualified type name for an OPC quality status.
		/// </summary>
		internal static readonly XmlQualifiedName OPC_QUALITY_STATUS = new XmlQualifiedName("qualityStatus", OPC_DA_NAMESPACE);

		/// <summary>
		/// The qualified type name for OPC access rigets.
		/// </summary>
		internal static readonly XmlQualifiedName OPC_ACCESS_RIGHTS = new XmlQualifiedName("accessRights", OPC_DA_NAMESPACE);

		/// <summary>
		/// The qualified type name for OPC engineering units type.
		/// </summary>
		internal static readonly XmlQualifiedName OPC_EU_TYPE = new XmlQualifiedName("euType", OPC_DA_NAMESPACE);

		/// <summary>
		/// The qualified type name for OPC XMLDA server state.
		/// </summary>
		internal static readonly XmlQualifiedName OPC_XMLDA_SRV_STATE = new XmlQualifiedName("serverState", OPC_XMLDA_NAMESPACE);

		/// <summary>
		/// The qualified type name for OPC DX server state.
		/// </summary>
		internal static readonly XmlQualifiedName OPC_DX_SRV_STATE = new XmlQualifiedName("DXserverState", OPC_DX_NAMESPACE);
          		
		/// <summary>
		/// A list of all supported data types.
		/// </summary>
		private static readonly XmlQualifiedName[] m_dataTypeList =
		{
			XML_STRING,
			XML_BOOLEAN,
			XML_FLOAT,
			XML_DOUBLE,
			XML_DECIMAL,
			XML_DURATION,
			XML_BINARY,
			XML_INT64,
			XML_INT32,
			XML_INT16,
			XML_INT8,
			XML_UINT64,
			XML_UINT32,
			XML_UINT16,
			XML_UINT8,
			XML_DATETIME,
			XML_TIME,
			XML_DATE,
			XML_QNAME,
			XML_ANY,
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
			OPC_ARRAY_ANY,
			OPC_QUALITY_STATUS,
			OPC_ACCESS_RIGHTS,
			OPC_EU_TYPE
		};

		/// <summary>
		/// A list of all supported enumeration types.
		/// </summary>
		private static readonly XmlQualifiedName[] m_enumTypeList =
		{
			OPC_QUALITY_STATUS,
			OPC_ACCESS_RIGHTS,
			OPC_EU_TYPE
		};

		/// <summary>
		/// A list of all supported array types.
		/// </summary>
		private static readonly XmlQualifiedName[] m_arrayTypeList =
		{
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
			OPC_ARRAY_ANY
		};
	
		/// <summary>
		/// A table used to convert array types to element types.
		/// </summary>
		private static readonly XmlQualifiedName[,] m_arrayTypeTable = 
		{
			{XML_BINARY         , XML_UINT8},
			{OPC_ARRAY_INT8     , XML_INT8},
			{OPC_ARRAY_INT16    , XML_INT16},
			{OPC_ARRAY_INT32    , XML_INT32},
			{OPC_ARRAY_INT64    , XML_INT64},
			{OPC_ARRAY_UINT8    , XML_UINT8},
			{OPC_ARRAY_UINT16   , XML_UINT16},
			{OPC_ARRAY_UINT32   , XML_UINT32},
			{OPC_ARRAY_UINT64   , XML_UINT64},
			{OPC_ARRAY_FLOAT    , XML_FLOAT},
			{OPC_ARRAY_DOUBLE   , XML_DOUBLE},
			{OPC_ARRAY_DECIMAL  , XML_DECIMAL},
			{OPC_ARRAY_BOOLEAN  , XML_BOOLEAN},
			{OPC_ARRAY_STRING   , XML_STRING},
			{OPC_ARRAY_DATETIME , XML_DATETIME},
			{OPC_ARRAY_ANY      , XML_ANY}
		};
		#endregion

		/// <summary>
		/// Returns an array with the supported namtypes.
		/// </summary>
		internal static string[] getDatatypeNameList()
		{
			string[] datTypeNameList = new string[m_dataTypeList.Length];			
			int i = 0;
			foreach(XmlQualifiedName item in m_dataTypeList)
			{
				// The names follow the order of m_dataTypeList, so a list position here is the
				// same as the index from getQNameTabIndex.
				datTypeNameList[i] = item.Name;
				i++;
			}
			return datTypeNameList;
		}

		/// <summary>
		/// It returns qualified name of datatype wich matches given datatype name.
		/// </summary>
		/// <param name="selName">Selected datatype name</param>
		/// <returns>Qualified name of selected datatype. Null if there is not
		/// matching datatype.
		/// </returns>
		internal static XmlQualifiedName getQName(string selName)
		{
			foreach(XmlQualifiedName qName in m_dataTypeList)
			{
				// Only the local name is compared, ignoring the namespace; the first match in list
				// order wins.
				if(qName.Name == selName)
					return qName;
			}
			return null;
		}

		/// <summary>
		/// Returns index of given qualified name. Default : 0
		/// </summary>		
		internal static int getQNameTabIndex(XmlQualifiedName qname)
		{
			int index = 0;
			foreach(XmlQualifiedName datatype in m_dataTypeList)
			{
				// Qualified names are compared by both name and namespace. Any type not in the
				// list gives index 0, which is also the index of string.
				if(datatype == qname)
					return index;
				index++;
			}
			return 0;
		}

		/// <summary>
		/// Returns an array of all supported enumeration types.
		/// </summary>
		internal static XmlQualifiedName[]EnumList
		{
			get { return m_enumTypeList; }
		}

		/// <summary>
		/// Returns true if the type is an enumeration.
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

		/// <summary>
		/// Returns true if the type is a vector.
		/// </summary>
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
		/// Gets the element type for an array type.
		/// </summary>
		internal static XmlQualifiedName GetElementType(XmlQualifiedName dataType)
		{
			// This table has more array types than m_arrayTypeList, so ArrayOfByte has an
			// element type even though IsArrayType is false for it.
			for (int ii = 0; ii < m_arrayTypeTable.GetLength(0); ii++)
			{
				if (m_arrayTypeTable[ii, 0] == dataType)
				{
					return m_arrayTypeTable[ii, 1];
				}
			}
			
			// Any type that is not an array, or that the table does not list, gives null.
			return null;
		}

		/// <summary>
		/// Attempts to detect the type of an object.
		/// </summary>
		internal static XmlQualifiedName DetectType(object src)
		{
			if (src == null)
			{
				return null;
			}

			// A null value has no type to detect, so the caller gets null instead of a type name.
			return DetectType(src.GetType());
		}

		/// <summary>
		/// Attempts to detect the type for a .NET type.
		/// </summary>
		internal static XmlQualifiedName DetectType(Type type)
		{	
			// Types are matched by full name, so the OPC enumerations and server states are found
			// without a direct reference to the types that define them.
			if (type.FullName == "System.String")
			{
				return XML_STRING;
			}
			
			if (type.FullName == "System.Boolean")
			{
				return XML_BOOLEAN;
			}
			
			if (type.FullName == "System.Single")
			{
				return XML_FLOAT;
			}    
			
			if (type.FullName == "System.Double")
			{
				return XML_DOUBLE;
			}
			
			if (type.FullName == "System.Decimal")
			{
				return XML_DECIMAL;
			}
			
			if (type.FullName == "System.Int64")
			{
				return XML_INT64;
			}
			
			if (type.FullName == "System.UInt64")
			{
				return XML_UINT64;
			}
			
			if (type.FullName == "System.Int32")
			{
				return XML_INT32;
			}
			
			if (type.FullName == "System.UInt32")
			{
				return XML_UINT32;
			}
			
			if (type.FullName == "System.Int16")
			{
				return XML_INT16;
			}
			
			if (type.FullName == "System.UInt16")
			{
				return XML_UINT16;
			}
			
			if (type.FullName == "System.SByte")
			{
				return XML_INT8;
			}
			
			if (type.FullName == "System.Byte")
			{
				return XML_UINT8;
			}
			
			if (type.FullName == "System.Object")
			{
				return XML_ANY;
			}
			
			if (type.FullName == "System.DateTime")
			{
				return XML_DATETIME;
			}
			
			if (type.FullName == "System.TimeSpan")
			{
				return XML_DURATION;
			}
			
			if (type.FullName == "System.Xml.XmlQualifiedName")
			{
				return XML_QNAME;
			}
			
			if (type.FullName == "OpcXmlDa.accessRights")
			{
				return OPC_ACCESS_RIGHTS;
			}
			
			if (type.FullName == "OpcXmlDa.euType")
			{
				return OPC_EU_TYPE;
			}
			
			if (type.FullName == "OpcXmlDa.serverState")
			{
				return OPC_XMLDA_SRV_STATE;
			}
			
			if (type.FullName == "opcdx.DXserverState")
			{
				return OPC_DX_SRV_STATE;
			}

			if (type.IsArray)
			{
				// An array maps to the first array type in the table whose element type matches,
				// so byte[] gives base64Binary and not ArrayOfByte.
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
		/// Returns a deep copy of the object.
		/// </summary>
		internal static object DeepCopy(object src)
		{
			if (src == null)
			{
				return null;
			}
			
			// Values of a type DetectType does not know cannot be copied, because the copy depends
			// on the detected type name.
			XmlQualifiedName qtype = DetectType(src);

			if (qtype == null)
			{
				throw new ApplicationException("Cannot copy objects of type " + src.GetType().FullName);
			}

			return DeepCopy(src, qtype);
		}

		/// <summary>
		/// Returns a deep copy of the object.
		/// </summary>
		internal static object DeepCopy(object src, XmlQualifiedName qtype)
		{
			if (!IsArrayType(qtype))
			{
				// Non-array values are returned as they are; the listed scalar types are either
				// value types or strings, so sharing them needs no copy.
				return src;
			}
			
			Array array = (Array)src;

			// Only one-dimensional arrays are copied, because the loop below reads and writes
			// elements by a single index.
			if (array.Rank > 1)
			{
				throw new ApplicationException("Multi-dimensional arrays cannot be copied.");
			}

			// Fallback for the object[] case below when qtype names no array type this chain
			// lists; each listed array type then swaps in a typed array of the same length, so a
			// byte[] copy stays byte[].
			Array dst = new object[array.Length];
			
			if (qtype == XML_BINARY) { dst = new byte[array.Length];}
			else if (qtype == OPC_ARRAY_INT8  ) { dst = new sbyte[array.Length];}
			else if (qtype == OPC_ARRAY_INT16 ) { dst = new short[array.Length]; }
			else if (qtype == OPC_ARRAY_INT32 ) { dst = new int[array.Length];   }
			else if (qtype == OPC_ARRAY_INT64 ) {  dst  =new long[array.Length]; }
			else if (qtype == OPC_ARRAY_UINT8 ) {  dst  =new byte[array.Length]; }
			else if (qtype == OPC_ARRAY_UINT16) {  dst  =new ushort[array.Length]; }
			else if (qtype == OPC_ARRAY_UINT32) {  dst  =new uint[array.Length]; }
			else if (qtype == OPC_ARRAY_UINT64) {  dst  =new ulong[array.Length]; }
			else if (qtype == OPC_ARRAY_FLOAT)   { dst = new float[array.Length]; }
			else if (qtype == OPC_ARRAY_DOUBLE  ) {  dst  =new double[array.Length]; }
			else if (qtype == OPC_ARRAY_DECIMAL ) {  dst  =new decimal[array.Length]; }
			else if (qtype == OPC_ARRAY_BOOLEAN ) {  dst  =new bool[array.Length]; }
			else if (qtype == OPC_ARRAY_STRING  ) {  dst  =new string[array.Length]; }
			else if (qtype == OPC_ARRAY_DATETIME) {  dst =new DateTime[array.Length]; }
			else if (qtype == OPC_ARRAY_ANY     )  { dst = new object[array.Length];}
		
			for (int ii = 0; ii < array.Length; ii++)
			{
				// Each element is copied through the single-argument DeepCopy, so object[]
				// elements that are themselves arrays are copied again, and an element of a type
				// DetectType does not know makes the whole copy throw.
				dst.SetValue(OpcType.DeepCopy(array.GetValue(ii)), ii);
			}

			return dst;
		}

		/// <summary>
		/// Converts the object to a new type.
		/// </summary>
		internal static object Convert(object src, XmlQualifiedName srcType, XmlQualifiedName dstType)
		{
			// A null target type means no conversion, and it is checked before src so that even a
			// null src comes back as given.
			if (dstType == null)
			{
				return src;
			}

			if (src == null)
			{
				return null;
			}

			// anyType means the type should be ignored, so the value passes through without any
			// conversion.
			if (dstType == XML_ANY)
			{
				return src;
			}

			if (srcType == dstType)
			{
				// The same type name can still carry a duration written as text, so a string is
				// parsed to a TimeSpan here instead of being returned unchanged.
				if (dstType == XML_DURATION)
				{
					if (src as string != null)
					{
						return OpcType.ToTimeSpan(src as string);
					}
				}

				return src;
			}

			// The source type is only detected when the caller does not pass one; values of types
			// DetectType does not know cannot be converted.
			if (srcType == null)
			{
				srcType = DetectType(src);

				if (srcType == null)
				{
					throw new ApplicationException("Cannot convert objects of unknown type.");
				}

				if (srcType == dstType)
				{
					return src;
				}
			}

			if (IsEnumType(dstType))
			{              
				// The enumeration is first looked up by its bare schema name, ignoring case, in
				// the assembly that called Convert, then as "OpcXmlDa." plus that name in this
				// assembly. For example, euType falls back to OpcXmlDa.euType.
				Assembly calling = Assembly.GetCallingAssembly(); 
				Type instanceType = calling.GetType(dstType.Name, false, true);

				if (instanceType == null)
				{
					calling = Assembly.GetExecutingAssembly();
					instanceType = calling.GetType("OpcXmlDa." + dstType.Name, false, true);
				}

				if (instanceType == null)
				{
					throw new ApplicationException("Enumeration not found. " + dstType.Name);
				}

				// This check comes after the type lookup, so a missing enumeration type is
				// reported before a wrong source type.
				if (srcType != XML_STRING)
				{
					throw new ApplicationException("Can only convert strings to enumerations.");
				}

				return Enum.Parse(instanceType, (string)src, true);
			}

			if (IsArrayType(srcType))
			{
				if (!IsArrayType(dstType))
				{
					throw new ApplicationException("Can only convert arrays to arrays.");
				}

				Array src2 = (Array)src;
				// The result is an array of the type the destination array type names; every
				// element is converted one by one with the element types looked up in the
				// array-to-element table.
				Array dst2 = (Array)DeepCopy(new object[src2.Length], dstType);

				XmlQualifiedName srcElementType = OpcType.GetElementType(srcType);
				XmlQualifiedName dstElementType = OpcType.GetElementType(dstType);

				for (int ii = 0; ii < src2.Length; ii++)
				{
					object element = OpcType.Convert(src2.GetValue(ii), srcElementType, dstElementType);
					dst2.SetValue(element, ii);
				}

				return dst2;
			}

			// Enumeration values reach this point only when the target is not an enumeration type,
			// and the only allowed target is their name as text.
			if (src.GetType().IsEnum)
			{              
				if (dstType == XML_STRING)
				{
					Enum enumOld = (Enum)src;
					return enumOld.ToString();
				}

				throw new ApplicationException("Can only convert enumerations to strings.");
			}

			return ConvertSimpleType(src, srcType, dstType);
		}

		/// <summary>
		/// Converts a simple type to a new type.
		/// </summary>
		private static object ConvertSimpleType(object src, XmlQualifiedName srcType, XmlQualifiedName dstType)
		{
			// Each target type maps to one System.Convert call, so range and format errors such as
			// 300 to byte throw from that call.
			if (dstType == XML_STRING  ) {return src.ToString();}
			if (dstType == XML_BOOLEAN ) {return System.Convert.ToBoolean(src);}
			if (dstType == XML_FLOAT   ) {return System.Convert.ToSingle(src);}
			if (dstType == XML_DOUBLE  ) {return System.Convert.ToDouble(src);}
			if (dstType == XML_DECIMAL ) {return System.Convert.ToDecimal(src);}
			if (dstType == XML_INT64   ) {return System.Convert.ToInt64(src);}
			if (dstType == XML_INT32   ) {return System.Convert.ToInt32(src);}
			if (dstType == XML_INT16   ) {return System.Convert.ToInt16(src);}
			if (dstType == XML_INT8    ) {return System.Convert.ToSByte(src);}
			if (dstType == XML_UINT64  ) {return System.Convert.ToUInt64(src);}
			if (dstType == XML_UINT32  ) {return System.Convert.ToUInt32(src);}
			if (dstType == XML_UINT16  ) {return System.Convert.ToUInt16(src);}
			if (dstType == XML_UINT8   ) {return System.Convert.ToByte(src);}
			
			if (dstType == XML_DATETIME)
			{
				return System.Convert.ToDateTime(src);
			}
			if (dstType == XML_TIME)
			{
				// Only the time of day is kept, on the first day of year 1; for example 14:30 on
				// any date becomes 0001-01-01 14:30.
				DateTime time = ToTime(System.Convert.ToDateTime(src));
				return time;
			}
			if (dstType == XML_DATE)
			{
				DateTime time = ToDate(System.Convert.ToDateTime(src));
				return time;
			}
			if (dstType == XML_DURATION)
			{
				// A duration can only be built from its XML text form, for example "PT1H30M".
				if (srcType == XML_STRING)
				{
					return ToTimeSpan((string)src);
				}
				throw new ApplicationException("Can only convert to durations from strings.");		
			}
			
			throw new ApplicationException("Cannot convert to an unknown type.");
		}
		
		/// <summary>
		/// Converts a value to a time duration.
		/// </summary>
		internal static string ToDuration(TimeSpan timespan)
		{				
			string durationTime = "";
			// A zero span has no nonzero part to write, so it gets the fixed form "PT0S".
			if (timespan == TimeSpan.Zero)
			{
				return "PT0S";
			}
			else if (timespan < TimeSpan.Zero)
			{
				// A negative span is made positive and only the leading "-" records the sign; for
				// example -90 s gives "-PT1M30S".
				durationTime = "-";
				timespan = timespan.Negate();
			}
			
			durationTime += "P";
			
			// Zero parts are left out, so 1 day 2 hours gives "P1DT2H". The "T" is only written
			// when a time part is set, so only days gives "P1D".
			if (timespan.Days > 0)
			{
				durationTime = durationTime + timespan.Days + "D";
			}
            
			if (timespan.Hours > 0 || timespan.Minutes > 0 || timespan.Seconds > 0 || timespan.Milliseconds > 0)
			{
				durationTime += "T";
			}

			if (timespan.Hours > 0)
			{
				durationTime = durationTime + timespan.Hours + "H";
			}

			if (timespan.Minutes > 0)
			{
				durationTime = durationTime + timespan.Minutes + "M";
			}

			// When there are milliseconds, the seconds are always written with exactly three
			// decimals; for example 5 s 40 ms gives "T5.040S", and 0 s 500 ms gives "T0.500S".
			if (timespan.Milliseconds > 0)
			{
				durationTime = durationTime + timespan.Seconds;
				durationTime += ".";
				string mils = string.Format("{0,3:000}", timespan.Milliseconds);
				durationTime = durationTime + mils + "S";
			}
			else if (timespan.Seconds > 0)
			{
				durationTime = durationTime + timespan.Seconds + "S";
			}
			return durationTime;            
		}
		
		/// <summary>
		/// Converts duration in string to timespan object
		/// </summary>
		/// <param name="duration">Duration value in string</param>
		/// <returns>TimeSpan object with value specified in parameter duration</returns>
		internal static TimeSpan ToTimeSpan(string duration)
		{
			// Null and empty text are read as a zero duration instead of being passed to
			// XmlConvert, which would throw on them.
			if ((duration == null) || (duration == "")) return TimeSpan.Zero;			
			return XmlConvert.ToTimeSpan(duration);
		}

		/// <summary>
		/// Returns the date portion of a date-time.
		/// </summary>
		internal static System.DateTime ToDate(System.DateTime dateTime)
		{
			// The date is rebuilt from year 1 by adding the year, month and day offsets, which
			// drops the time of day and the Kind; for example 2010-03-15 14:30 becomes 2010-03-15
			// 00:00.
			DateTime dateValue = DateTime.MinValue;
			dateValue = dateValue.AddYears(dateTime.Year - 1);
			dateValue = dateValue.AddMonths(dateTime.Month - 1);
			dateValue = dateValue.AddDays(dateTime.Day - 1);
					
			return dateValue;
		}
		internal static DateTime ToTime(System.DateTime dateTime)
		{
			// The result holds only the time of day, on the first day of year 1.
			DateTime dateValue = DateTime.MinValue;
			dateValue = dateValue.Add(dateTime.TimeOfDay);

			return dateValue;
		}

		/// <summary>
		/// Returns the string representation of a value.
		/// </summary>
		internal static string ObjectToString(object src)
		{
			if (src == null)
			{
				return "";
			}

			XmlQualifiedName type = OpcType.DetectType(src);

			if (type == null)
			{
				return "";
			}

			return ObjectToString(src, type);
		}

		/// <summary>
		/// Returns the string for an object of a particular type.
		/// </summary>
		internal static string ObjectToString(object src, XmlQualifiedName type)
		{
			if (src == null)
			{
				// This overload shows a null value as "<null>", while the one-argument overload
				// returns an empty string for null.
				return "<null>";
			}

			if (type == null)
			{
				return ObjectToString(src);
			}

			if (type == XML_DURATION)
			{
				// A duration can arrive as XML text or as a TimeSpan; any other value is shown as
				// a zero span.
				if (src.GetType().FullName == "System.String")
				{
					TimeSpan timeSpanString = OpcType.ToTimeSpan((string)src);
					return timeSpanString.ToString();
				}
				if (src.GetType().FullName == "System.TimeSpan")
				{
					TimeSpan time = (TimeSpan)src;
					return time.ToString();
				}
				TimeSpan timeSpanZero = TimeSpan.Zero;
				return timeSpanZero.ToString();
			}

			if (type == XML_TIME)
			{
				DateTime ttime = OpcType.ToTime((DateTime)src);
				return ttime.ToShortTimeString();
			}
			if (type == XML_DATE)
			{
				DateTime dtime = OpcType.ToDate((DateTime)src);
				return dtime.ToShortDateString();
			}
			if (type == XML_QNAME)
			{
				return ((XmlQualifiedName)src).Name;
			}

			if (IsEnumType(type))
			{
				// Enumeration values that are already text are returned as they are; other values
				// are resolved with the same two-step assembly lookup as Convert.
				if (src.GetType().Name == "String")
				{
					return (string)src;
				}
				Assembly calling = Assembly.GetCallingAssembly(); 
				Type instanceType = calling.GetType(type.Name, false, true);

				if (instanceType == null)
				{
					calling = Assembly.GetExecutingAssembly();
					instanceType = calling.GetType("OpcXmlDa." + type.Name, false, true);
				}

				try
				{
					// The value is used as an index into the names in declared order, so this only
					// matches when the members are numbered 0, 1, 2 and so on. A value that does
					// not fit, or a type that was not found, gives "<unknown>".
					return Enum.GetNames(instanceType)[(int)src];
				}
				catch
				{
					return "<unknown>";
				}
			}

			if (IsArrayType(type))
			{
				return "<Array>";
			}

			return src.ToString();
		}
	
		/// <summary>
		/// Returns the string representation of the type of an object.
		/// </summary>
		internal static string DataTypeToString(object src)
		{
			if (src == null)
			{
				return "";
			}

			XmlQualifiedName dataType = OpcType.DetectType(src);

			if (dataType != null)
			{
				return dataType.Name;
			}

			if (!src.GetType().IsArray)
			{
				return src.GetType().Name;
			}

			Array array = (Array)src;
			// Element 0 is read before any check, so the array must hold at least one element, and
			// none of its elements may be null.
			Type elementType = array.GetValue(0).GetType();

			for (int ii = 0; ii < array.GetLength(0); ii++)
			{
				if (array.GetValue(ii).GetType() != elementType)
				{
					// One element of a different type makes the whole array count as object[].
					return "object[]";
				}
			}

			return elementType.Name + "[]";
		}
	}
}
