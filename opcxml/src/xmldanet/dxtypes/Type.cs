using System;
using System.Xml;
using OpcXmlDa;

namespace xmldanet.dxtypes
{
	/// <summary>
	/// The .NET types of the XML data type names a definition file gives for a data bind format.
	/// </summary>
	public class Type
	{
		/// <summary>
		/// The .NET type of an XML schema type or an XML-DA array type; null or an unknown name
		/// gives typeof(void), the "no conversion" a new format has.
		/// </summary>
		public static System.Type GetSystemType(XmlQualifiedName typeName)
		{
			if (typeName == null) return typeof(void);

			if (typeName == OpcType.XML_STRING) return typeof(string);
			if (typeName == OpcType.XML_BOOLEAN) return typeof(bool);
			if (typeName == OpcType.XML_FLOAT) return typeof(float);
			if (typeName == OpcType.XML_DOUBLE) return typeof(double);
			if (typeName == OpcType.XML_DECIMAL) return typeof(decimal);
			if (typeName == OpcType.XML_INT64) return typeof(long);
			if (typeName == OpcType.XML_INT32) return typeof(int);
			if (typeName == OpcType.XML_INT16) return typeof(short);
			if (typeName == OpcType.XML_INT8) return typeof(sbyte);
			if (typeName == OpcType.XML_UINT64) return typeof(ulong);
			if (typeName == OpcType.XML_UINT32) return typeof(uint);
			if (typeName == OpcType.XML_UINT16) return typeof(ushort);
			if (typeName == OpcType.XML_UINT8) return typeof(byte);
			if (typeName == OpcType.XML_DATETIME) return typeof(DateTime);
			if (typeName == OpcType.XML_DURATION) return typeof(TimeSpan);
			if (typeName == OpcType.XML_QNAME) return typeof(XmlQualifiedName);
			if (typeName == OpcType.XML_BINARY) return typeof(byte[]);
			if (typeName == OpcType.XML_ANY) return typeof(object);

			if (OpcType.IsArrayType(typeName))
			{
				System.Type element = GetSystemType(OpcType.GetElementType(typeName));
				if (element != typeof(void)) return element.MakeArrayType();
			}
			return typeof(void);
		}
	}
}
