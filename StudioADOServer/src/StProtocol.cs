#region Using Directives

using System;
using System.IO;
using Studio.ADOServer.DB;
using Studio.ADOServer.Miscellaneous;

#endregion

namespace Studio.ADOServer
{
	//############################################################################
	/// <summary>
	/// The wire protocol of one client socket. A request and its reply are each one frame:
	/// STX, command, flags (0), message counter (Int32), data size (Int32), data (StBuffer
	/// values), checksum (XOR of the bytes from the command to the end of the data), ETX.
	/// The client numbers its requests 1, 2, 3...; the reply repeats command and counter.
	/// Reply data: the result (0, or an StErrors code followed by a message), then the
	/// command's values.
	/// </summary>
	internal class StProtocol
	{
		internal const byte STX = 0x02;
		internal const byte ETX = 0x03;
		private const int HEADER_SIZE = 11;
		private const int MAX_DATA_SIZE = 0x1000000;
		internal const int VERSION = 1;

		// Commands, with their request data and the values of their reply.
		/// <summary>version, connection type (StConnectionType) -> server version</summary>
		internal const byte CMD_VERSION = 1;
		/// <summary>StDBConnectionConfig -> connection ID, opened (bool)</summary>
		internal const byte CMD_OPEN = 2;
		/// <summary>none -> none</summary>
		internal const byte CMD_CLOSE = 3;
		/// <summary>SQL, parameters -> rows affected</summary>
		internal const byte CMD_EXECUTE = 4;
		/// <summary>SQL, max rows, parameters -> query handle, columns</summary>
		internal const byte CMD_OPEN_QUERY = 5;
		/// <summary>table, column count, columns, filter, order, max rows, parameters -> query handle, columns</summary>
		internal const byte CMD_OPEN_TABLE = 6;
		/// <summary>query handle, row count -> rows sent, end of data (bool), row values</summary>
		internal const byte CMD_FETCH = 7;
		/// <summary>query handle -> none</summary>
		internal const byte CMD_CLOSE_QUERY = 8;

		private StTcpSocket m_socket;
		private MemoryStream m_received = new MemoryStream();
		private byte[] m_sendBuffer = new byte[0];
		private int m_sendSize = 0;
		private int m_counter = 0;
		private int m_dbConnection = 0;
		private StProtocolStatus m_status = StProtocolStatus.Created;
		private StConnectionType m_type = StConnectionType.Unknown;

		internal StProtocol(StTcpSocket socket)
		{
			m_socket = socket;
		}

		internal byte[] SendBuffer { get { return m_sendBuffer; } }
		internal int SendSize { get { return m_sendSize; } }
		internal StProtocolStatus Status { get { return m_status; } }
		internal int DBConnection { get { return m_dbConnection; } }
		internal StConnectionType ConnectionType { get { return m_type; } }

		//--------------------------------------------------------------------
		/// <summary>
		/// Adds the received bytes to the request; true once a reply to a whole request (or to
		/// a fault in it) is in SendBuffer.
		/// </summary>
		internal bool ProcessReceived(byte[] buffer, int size)
		{
			m_received.Write(buffer, 0, size);
			byte[] frame = m_received.GetBuffer();
			int length = (int)m_received.Length;

			if (length == 0)
				return false;
			if (frame[0] != STX)
				return Error(0, 0, StErrors.ProtocolStx, "");
			if (length < HEADER_SIZE)
				return false;

			byte command = frame[1];
			int counter = BitConverter.ToInt32(frame, 3);
			int dataSize = BitConverter.ToInt32(frame, 7);
			if (command < CMD_VERSION || command > CMD_CLOSE_QUERY)
				return Error(command, counter, StErrors.ProtocolCmd, "");
			if (frame[2] != 0)
				return Error(command, counter, StErrors.ProtocolFlagNotSupported, "");
			if (dataSize < 0 || dataSize > MAX_DATA_SIZE)
				return Error(command, counter, StErrors.ProtocolSize, "");
			if (length < HEADER_SIZE + dataSize + 2)
				return false;
			if (frame[HEADER_SIZE + dataSize] != Checksum(frame, HEADER_SIZE + dataSize))
				return Error(command, counter, StErrors.ProtocolCs, "");
			if (frame[HEADER_SIZE + dataSize + 1] != ETX)
				return Error(command, counter, StErrors.ProtocolEtx, "");
			if (counter != m_counter + 1)
				return Error(command, counter, StErrors.ProtocolInvalidMsgCounter, "");
			m_counter = counter;

			StBuffer reply = new StBuffer();
			try
			{
				Execute(command, new StBuffer(frame, HEADER_SIZE, dataSize), reply);
			}
			catch (EndOfStreamException)
			{
				return Error(command, counter, StErrors.ProtocolInvalidMsgSize, "");
			}
			catch (InvalidDataException e)
			{
				return Error(command, counter, StErrors.ProtocolDt, e.Message);
			}
			catch (InvalidCastException e)
			{
				return Error(command, counter, StErrors.ProtocolInvalidValue, e.Message);
			}
			catch (ArgumentException e)
			{
				return Error(command, counter, StErrors.ProtocolInvalidValue, e.Message);
			}
			catch (Exception e)
			{
				return Error(command, counter, StErrors.SystemException, e.Message);
			}
			return Reply(command, counter, reply);
		}

		//--------------------------------------------------------------------
		/// <summary>
		/// Reads the request, checks that it holds nothing more, then runs it; the reply starts
		/// with the result 0.
		/// </summary>
		private void Execute(byte command, StBuffer data, StBuffer reply)
		{
			StDBConnection con;
			StDBQuery query;
			switch (command)
			{
				case CMD_VERSION:
					// The client's version is read over; the reply tells it the server's.
					data.GetValue();
					StConnectionType type = (StConnectionType)(int)data.GetValue();
					EndOfData(data);
					if (!Enum.IsDefined(typeof(StConnectionType), type))
						throw new ArgumentException("Invalid connection type");
					m_type = type;
					m_status = StProtocolStatus.HasVersion;
					reply.AddValue(0);
					reply.AddValue(VERSION);
					break;

				case CMD_OPEN:
					StDBConnectionConfig config = new StDBConnectionConfig();
					config.FromBuffer(data);
					EndOfData(data);
					CloseConnection();
					m_dbConnection = StDBConnectionManager.Create(config);
					con = Connection();
					con.ClientID = (int)m_socket.ID;
					m_status = StProtocolStatus.Open;
					reply.AddValue(0);
					reply.AddValue(m_dbConnection);
					reply.AddValue(con.IDbConnection != null && con.IDbConnection.State == System.Data.ConnectionState.Open);
					break;

				case CMD_CLOSE:
					EndOfData(data);
					CloseConnection();
					reply.AddValue(0);
					break;

				case CMD_EXECUTE:
					string sql = (string)data.GetValue();
					StDBParam[] pars = GetParams(data);
					int rows = Connection().Execute(sql, pars);
					reply.AddValue(0);
					reply.AddValue(rows);
					break;

				case CMD_OPEN_QUERY:
				case CMD_OPEN_TABLE:
					int handle;
					if (command == CMD_OPEN_QUERY)
					{
						sql = (string)data.GetValue();
						long maxRows = Convert.ToInt64(data.GetValue());
						pars = GetParams(data);
						handle = Connection().OpenQuery(sql, pars, maxRows);
					}
					else
					{
						string table = (string)data.GetValue();
						string[] columns = new string[(int)data.GetValue()];
						for (int i = 0; i < columns.Length; i++)
							columns[i] = (string)data.GetValue();
						string filter = (string)data.GetValue();
						string order = (string)data.GetValue();
						long maxRows = Convert.ToInt64(data.GetValue());
						pars = GetParams(data);
						handle = Connection().OpenQuery(table, columns, filter, order, pars, maxRows);
					}
					m_status = StProtocolStatus.HasQuery;
					reply.AddValue(0);
					reply.AddValue(handle);
					Connection().GetQuery(handle).ColumnsToBuffer(reply);
					break;

				case CMD_FETCH:
					handle = (int)data.GetValue();
					int count = (int)data.GetValue();
					EndOfData(data);
					query = Connection().GetQuery(handle);
					if (query == null)
						throw new ArgumentException("Invalid query");
					reply.AddValue(0);
					query.RowsToBuffer(reply, count);
					break;

				case CMD_CLOSE_QUERY:
					handle = (int)data.GetValue();
					EndOfData(data);
					con = Connection();
					if (!con.HasQuery(handle))
						throw new ArgumentException("Invalid query");
					con.CloseQuery(handle);
					m_status = StProtocolStatus.ClosedQuery;
					reply.AddValue(0);
					break;
			}
		}

		/// <summary>
		/// The parameter count, then each parameter; they end the request.
		/// </summary>
		private static StDBParam[] GetParams(StBuffer data)
		{
			StDBParam[] pars = new StDBParam[(int)data.GetValue()];
			for (int i = 0; i < pars.Length; i++)
			{
				pars[i] = new StDBParam();
				pars[i].FromBuffer(data);
			}
			EndOfData(data);
			return pars;
		}

		private static void EndOfData(StBuffer data)
		{
			if (!data.AtEnd)
				throw new EndOfStreamException();
		}

		/// <summary>
		/// The open connection of this client; one the idle collector closed is gone.
		/// </summary>
		private StDBConnection Connection()
		{
			StDBConnection con = StDBConnectionManager.GetConnection(m_dbConnection);
			if (con == null)
				throw new ArgumentException("Invalid connection");
			return con;
		}

		private void CloseConnection()
		{
			if (m_dbConnection > 0)
				StDBConnectionManager.Remove(m_dbConnection);
			m_dbConnection = 0;
			m_status = StProtocolStatus.Closed;
		}

		//--------------------------------------------------------------------
		private bool Error(byte command, int counter, StErrors error, string message)
		{
			Logger.Log(LogType.error, m_socket.ID, m_dbConnection, "Request failed: " + error.ToString(), message);
			StBuffer reply = new StBuffer();
			reply.AddValue((int)error);
			reply.AddValue(message);
			return Reply(command, counter, reply);
		}

		private bool Reply(byte command, int counter, StBuffer reply)
		{
			byte[] data = reply.ToArray();
			MemoryStream frame = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(frame);
			writer.Write(STX);
			writer.Write(command);
			writer.Write((byte)0);
			writer.Write(counter);
			writer.Write(data.Length);
			writer.Write(data);
			writer.Write(Checksum(frame.GetBuffer(), (int)frame.Length));
			writer.Write(ETX);
			m_sendBuffer = frame.GetBuffer();
			m_sendSize = (int)frame.Length;
			return true;
		}

		private static byte Checksum(byte[] frame, int end)
		{
			byte cs = 0;
			for (int i = 1; i < end; i++)
				cs ^= frame[i];
			return cs;
		}

		//--------------------------------------------------------------------
		/// <summary>
		/// Makes ready for the next request.
		/// </summary>
		internal void Reset()
		{
			m_received.SetLength(0);
			m_sendSize = 0;
		}

		/// <summary>
		/// The socket is gone: its database connection is closed.
		/// </summary>
		internal void Destroy()
		{
			CloseConnection();
		}
	} // StProtocol ////

	//############################################################################
}
