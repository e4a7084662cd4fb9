/*
 * Wraps one accepted client socket and drives an asynchronous receive loop. Each completed read
 * hands the bytes to its StProtocol, sends the protocol's reply when one is ready and then re-arms
 * the next read. The constructor registers the object with StTcpServer before any data flows, and
 * a peer close or a failure ends in StTcpServer.RemoveSocket. The open and last-activity times
 * feed GetInfo, which DoGC uses to prune idle sessions.
 */
#region Using Directives

using System;
using System.Net;
using System.Net.Sockets;
using Studio.ADOServer.Miscellaneous;

#endregion

namespace Studio.ADOServer
{
	//============================================================================
	internal class StTcpSocket
	{
        //-------
		private Socket socket;
		/// <summary>
		/// Each read takes at most 2048 bytes, so a larger request reaches ProcessReceived over
		/// several callbacks.
		/// </summary>
		private byte[] buffer = new byte[2048];
		private StProtocol protocol;
		private DateTime m_TimeOpen;
		private DateTime m_TimeLast;
		/// <summary>
		/// Reads fields of protocol, so it throws once Close has set protocol to null; DoGC catches
		/// that for each client.
		/// </summary>
		public InfoTcpClient GetInfo()
		{
			InfoTcpClient info = new InfoTcpClient();
			info.ID = m_ID;
			info.DBConnection = protocol.DBConnection;
			info.Type = protocol.ConnectionType;
			info.TimeOpen = m_TimeOpen;
			info.TimeLast = m_TimeLast;
			info.LocalEndPoint = m_LocalEndPoint;
			info.RemoteEndPoint = m_RemoteEndPoint;
			info.Status = protocol.Status;
			return info;
		}

		//--------------------------------------------------------------------
		private long m_ID;

		public long ID
		{
			get
			{
				return m_ID;
			}
		}
		private string m_LocalEndPoint;
		private string m_RemoteEndPoint;
		public StTcpSocket(Socket socket, int id)
		{
			m_ID = id;
			m_TimeOpen = DateTime.Now;
			m_TimeLast = m_TimeOpen;
			this.socket = socket;
			StTcpServer.AddSocket(this);
			Logger.Log(LogType.information, m_ID, 0, StResourceMgr.GetString("TCPServer.Accepting connection"));
			try
			{
				// Endpoints are stored as "IP:port" text. A non-IP endpoint gives empty text, and
				// an exception leaves the field null.
				if (socket.LocalEndPoint is IPEndPoint)
				{
					IPEndPoint ePoint = socket.LocalEndPoint as IPEndPoint;
					m_LocalEndPoint = ePoint.Address.ToString() + ":" + ePoint.Port.ToString();
				}
				else
					m_LocalEndPoint = "";
				if (socket.RemoteEndPoint is IPEndPoint)
				{
					IPEndPoint ePoint = socket.RemoteEndPoint as IPEndPoint;
					m_RemoteEndPoint = ePoint.Address.ToString() + ":" + ePoint.Port.ToString();
				}
				else
					m_RemoteEndPoint = "";
			}
			catch
			{ }

			protocol = new StProtocol(this);
			// Keep-alive lets the operating system detect dead peers on idle connections.
			socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, 1);
			// The callback re-arms itself, so one read is outstanding at a time for the life of
			// the socket.
			socket.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(PerformRead), this);
		}
		//--------------------------------------------------------------------
		~StTcpSocket()
		{
			Close(); ;
		}
		//--------------------------------------------------------------------
		public void Close()
		{
			// Setting socket and protocol to null makes Close idempotent, so the finalizer,
			// PerformRead and RemoveSocket can all call it.
			if (socket != null)
			{
				try
				{
					try
					{
						socket.Close();
					}
					catch (Exception)
					{ }
				}
				finally
				{
					socket.Dispose();
					socket = null;
				}
			}
			if (protocol != null)
			{
				protocol.Destroy();
				protocol = null;
			}
		} // Close ////
		//--------------------------------------------------------------------
		private void PerformRead(IAsyncResult ar)
		{
			try
			{
				if (!ar.IsCompleted)
					return;

				// Refreshed on every completion; DoGC prunes sessions that have been idle more
				// than 15 minutes from this time.
				m_TimeLast = DateTime.Now;
				int size = socket.EndReceive(ar);

				// When this returns true, SendSize bytes of SendBuffer are sent synchronously and
				// Reset is called before the next read is armed.
				if (protocol.ProcessReceived(buffer, size))
				{
					socket.Send(protocol.SendBuffer, 0, protocol.SendSize, SocketFlags.None);
					protocol.Reset();
				}
				try
				{
					if (StTracer.Enabled)
						StTracer.Trace(LogType.trace, m_ID, 0, "Request processed");
				}
				catch
				{ }
				// A zero-byte read means the peer closed, so the session is closed and
				// unregistered instead of reading again.
				if (socket.Connected && size > 0)
					socket.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(PerformRead), this);
				else
				{
					try
					{
						Logger.Log(LogType.information, m_ID, 0, StResourceMgr.GetString("Trace.Closing.Connection"));
					}
					catch
					{ }
					Close();
					StTcpServer.RemoveSocket(this);
				}
			}
			catch (SocketException se)
			{
				// A socket fault closes the session and unregisters it without re-arming the read.
				try
				{
					Logger.Log(LogType.error, m_ID, 0, StResourceMgr.GetString("Trace.Closing.Connection") + " " + se.Message);
				}
				catch
				{ }

				try
				{
					Close();
				}
				catch
				{ }
				StTcpServer.RemoveSocket(this)
					;
			}
			catch (Exception e)
			{
				try
				{
					Logger.Log(LogType.error, m_ID, 0, StResourceMgr.GetString("Trace.Exception.Prefix") + e.Message);
				}
				catch
				{ }
				// Other exceptions destroy the protocol and unregister the session, and
				// RemoveSocket also closes the socket.
				if (protocol != null)
					protocol.Destroy();
				StTcpServer.RemoveSocket(this);
			}
		} // PerformRead ////
	} // StTcpSocket ////

	//############################################################################
}
