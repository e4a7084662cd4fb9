// Stand-in for the runtime's client of the database gateway (007): speaks its frame protocol.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace StudioADOClient
{
    /// <summary>A named query parameter; its value goes as a typed value, never into the SQL.</summary>
    public class GatewayParam
    {
        public GatewayParam(string name, object value) { Name = name; Value = value; }
        public string Name { get; }
        public object Value { get; }
    }

    /// <summary>A reply whose result is an error code of the gateway.</summary>
    public class GatewayException : Exception
    {
        public GatewayException(int code, string message) : base(message) { Code = code; }
        public int Code { get; }
    }

    /// <summary>
    /// One client socket. A frame is STX, command, flags 0, counter (Int32, 1 for the first
    /// request), data size (Int32), data, XOR checksum of command..data, ETX. A value in the data
    /// is its type code and the value: 0 bool (1 byte), 1 integer (Int64), 2 real (double),
    /// 3 string (UTF-8 byte count, bytes), 5 timestamp (ticks), 6 null. A reply's first value is
    /// 0 or an error code followed by its message.
    /// </summary>
    public class GatewayClient : IDisposable
    {
        public const byte VERSION = 1, OPEN = 2, CLOSE = 3, EXECUTE = 4, OPEN_QUERY = 5, OPEN_TABLE = 6, FETCH = 7, CLOSE_QUERY = 8;
        private readonly TcpClient tcp;
        private readonly NetworkStream stream;
        private int counter;

        /// <summary>Connects and says the protocol version, as a StudioADO client.</summary>
        public GatewayClient(string host, int port)
        {
            tcp = new TcpClient(host, port);
            stream = tcp.GetStream();
            Request(VERSION, 1, 1);
        }

        /// <summary>Opens the database connection (version 1 settings: the strings in plain text).</summary>
        public bool Open(string connectionString, string user, string password) =>
            (bool)Request(OPEN, 1, connectionString, user, password, 0, 0)[2];

        public void Close() => Request(CLOSE);

        public long Execute(string sql, params GatewayParam[] pars) =>
            (long)Request(EXECUTE, Join(new object[] { sql, pars.Length }, pars))[1];

        /// <summary>Column names, then the rows, fetched in pieces of 100.</summary>
        public List<object[]> Query(string sql, params GatewayParam[] pars) =>
            Rows(Request(OPEN_QUERY, Join(new object[] { sql, 0, pars.Length }, pars)));

        public List<object[]> QueryTable(string table, string[] columns, string filter, string order, long maxRows, params GatewayParam[] pars) =>
            Rows(Request(OPEN_TABLE, Join(Join(new object[] { table, columns.Length }, columns), new object[] { filter, order, maxRows, pars.Length }, pars)));

        private List<object[]> Rows(object[] opened)
        {
            long handle = (long)opened[1];
            int columns = (int)(long)opened[2];
            var rows = new List<object[]>();
            var names = new object[columns];
            for (int i = 0; i < columns; i++)
                names[i] = opened[3 + 2 * i];
            rows.Add(names);
            bool end = false;
            while (!end)
            {
                object[] piece = Request(FETCH, handle, 100);
                end = (bool)piece[2];
                for (int r = 0; r < (long)piece[1]; r++)
                {
                    var row = new object[columns];
                    Array.Copy(piece, 3 + r * columns, row, 0, columns);
                    rows.Add(row);
                }
            }
            Request(CLOSE_QUERY, handle);
            return rows;
        }

        /// <summary>Sends a request and gives the reply's values; an error result throws.</summary>
        public object[] Request(byte command, params object[] values)
        {
            object[] reply = Send(Frame(command, ++counter, values));
            if ((long)reply[0] < 0)
                throw new GatewayException((int)(long)reply[0], (string)reply[1]);
            return reply;
        }

        /// <summary>Sends the bytes as they are and gives the reply's values.</summary>
        public object[] Send(byte[] frame)
        {
            stream.Write(frame, 0, frame.Length);
            byte[] header = ReadExactly(11);
            byte[] rest = ReadExactly(BitConverter.ToInt32(header, 7) + 2);
            var reader = new BinaryReader(new MemoryStream(rest, 0, rest.Length - 2));
            var values = new List<object>();
            while (reader.BaseStream.Position < reader.BaseStream.Length)
                values.Add(ReadValue(reader));
            return values.ToArray();
        }

        public static byte[] Frame(byte command, int counter, params object[] values)
        {
            var data = new MemoryStream();
            var writer = new BinaryWriter(data);
            foreach (object value in values)
            {
                if (value is GatewayParam par)
                {
                    WriteString(writer, par.Name);
                    writer.Write(TypeOf(par.Value));
                    WriteValue(writer, par.Value);
                }
                else
                    WriteValue(writer, value);
            }
            var frame = new MemoryStream();
            var w = new BinaryWriter(frame);
            w.Write((byte)0x02);
            w.Write(command);
            w.Write((byte)0);
            w.Write(counter);
            w.Write((int)data.Length);
            w.Write(data.ToArray());
            byte cs = 0;
            byte[] bytes = frame.ToArray();
            for (int i = 1; i < bytes.Length; i++)
                cs ^= bytes[i];
            w.Write(cs);
            w.Write((byte)0x03);
            return frame.ToArray();
        }

        private static object[] Join(params object[][] parts)
        {
            var all = new List<object>();
            foreach (object[] part in parts)
                all.AddRange(part);
            return all.ToArray();
        }

        private static byte TypeOf(object value) =>
            value == null ? (byte)6 : value is bool ? (byte)0 : value is int || value is long ? (byte)1 :
            value is double ? (byte)2 : value is DateTime ? (byte)5 : (byte)3;

        private static void WriteValue(BinaryWriter w, object value)
        {
            byte type = TypeOf(value);
            w.Write(type);
            switch (type)
            {
                case 0: w.Write((bool)value); break;
                case 1: w.Write(Convert.ToInt64(value)); break;
                case 2: w.Write((double)value); break;
                case 3: WriteString(w, (string)value); break;
                case 5: w.Write(((DateTime)value).Ticks); break;
            }
        }

        private static void WriteString(BinaryWriter w, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            w.Write(bytes.Length);
            w.Write(bytes);
        }

        private static object ReadValue(BinaryReader r)
        {
            switch (r.ReadByte())
            {
                case 0: return r.ReadByte() != 0;
                case 1: return r.ReadInt64();
                case 2: return r.ReadDouble();
                case 3: return Encoding.UTF8.GetString(r.ReadBytes(r.ReadInt32()));
                case 5: return new DateTime(r.ReadInt64());
                case 6: return null;
                default: throw new InvalidDataException("Data type");
            }
        }

        private byte[] ReadExactly(int size)
        {
            byte[] buffer = new byte[size];
            for (int read = 0, n; read < size; read += n)
                if ((n = stream.Read(buffer, read, size - read)) == 0)
                    throw new EndOfStreamException();
            return buffer;
        }

        public void Dispose() => tcp.Close();
    }
}
