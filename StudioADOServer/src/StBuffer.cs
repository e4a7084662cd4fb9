#region Using Directives

using System;
using System.Globalization;
using System.IO;
using System.Text;

#endregion

namespace Studio.ADOServer
{
	//############################################################################
	/// <summary>
	/// The data of one message. A value travels as its Constants type code (one byte) and then
	/// the value: a bool in one byte, an integer in 8 bytes, a real as an 8-byte double, a
	/// timestamp as its 8-byte tick count, a string as its UTF-8 byte count (4 bytes) and the
	/// bytes, a null as nothing more. Numbers are little-endian. Add writes a string or a byte
	/// without the type code, and GetString and GetByte read them back.
	/// </summary>
	internal class StBuffer
	{
		private MemoryStream m_stream;
		private BinaryWriter m_writer;
		private BinaryReader m_reader;

		/// <summary>
		/// An empty buffer to write a message into.
		/// </summary>
		internal StBuffer()
		{
			m_stream = new MemoryStream();
			m_writer = new BinaryWriter(m_stream);
		}

		/// <summary>
		/// A buffer that reads the data of a received message. Reading past its end throws
		/// EndOfStreamException; an unknown type code throws InvalidDataException.
		/// </summary>
		internal StBuffer(byte[] data, int offset, int count)
		{
			m_stream = new MemoryStream(data, offset, count, false);
			m_reader = new BinaryReader(m_stream);
		}

		internal bool AtEnd { get { return m_stream.Position == m_stream.Length; } }

		internal byte[] ToArray()
		{
			return m_stream.ToArray();
		}

		//--------------------------------------------------------------------
		internal void Add(string value)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(value);
			m_writer.Write(bytes.Length);
			m_writer.Write(bytes);
		}

		internal void Add(byte value)
		{
			m_writer.Write(value);
		}

		/// <summary>
		/// Types with no code of their own (a TimeSpan, a Guid) go as their invariant text.
		/// </summary>
		internal void AddValue(object value)
		{
			byte type = value == null ? Constants.TYPE_NULL : TypeOf(value.GetType());
			Add(type);
			switch (type)
			{
				case Constants.TYPE_BOOL:
					m_writer.Write((bool)value);
					break;
				case Constants.TYPE_INTEGER:
					m_writer.Write(Convert.ToInt64(value));
					break;
				case Constants.TYPE_REAL:
					m_writer.Write(Convert.ToDouble(value));
					break;
				case Constants.TYPE_TIMESTAMP:
					m_writer.Write(((DateTime)value).Ticks);
					break;
				case Constants.TYPE_STRING:
					Add(Convert.ToString(value, CultureInfo.InvariantCulture));
					break;
			}
		}

		/// <summary>
		/// The type code a value of this .NET type travels with.
		/// </summary>
		internal static byte TypeOf(Type type)
		{
			switch (Type.GetTypeCode(type))
			{
				case TypeCode.Boolean:
					return Constants.TYPE_BOOL;
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
					return Constants.TYPE_INTEGER;
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					return Constants.TYPE_REAL;
				case TypeCode.DateTime:
					return Constants.TYPE_TIMESTAMP;
				case TypeCode.DBNull:
				case TypeCode.Empty:
					return Constants.TYPE_NULL;
				default:
					return Constants.TYPE_STRING;
			}
		}

		//--------------------------------------------------------------------
		internal string GetString()
		{
			int size = m_reader.ReadInt32();
			byte[] bytes = m_reader.ReadBytes(size);
			if (bytes.Length < size)
				throw new EndOfStreamException();
			return Encoding.UTF8.GetString(bytes);
		}

		internal byte GetByte()
		{
			return m_reader.ReadByte();
		}

		/// <summary>
		/// An integer that fits 32 bits comes back as an int, a larger one as a long.
		/// </summary>
		internal object GetValue()
		{
			byte type = m_reader.ReadByte();
			switch (type)
			{
				case Constants.TYPE_BOOL:
					return m_reader.ReadByte() != 0;
				case Constants.TYPE_INTEGER:
					long value = m_reader.ReadInt64();
					if (value >= Int32.MinValue && value <= Int32.MaxValue)
						return (int)value;
					return value;
				case Constants.TYPE_REAL:
					return m_reader.ReadDouble();
				case Constants.TYPE_STRING:
					return GetString();
				case Constants.TYPE_TIMESTAMP:
					return new DateTime(m_reader.ReadInt64());
				case Constants.TYPE_NULL:
					return null;
				default:
					// TYPE_CLASS included: classes are not supported.
					throw new InvalidDataException("Data type " + type.ToString());
			}
		}
	} // StBuffer ////

	//############################################################################
}
