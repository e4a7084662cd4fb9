/*
 * Runs the TCP accept loop and keeps the shared registry of connected clients. ThreadProc polls a
 * listener on address and port, wraps each accepted socket in an StTcpSocket, whose constructor
 * registers itself through AddSocket, and then calls DoGC. Clients leave through RemoveSocket,
 * called either from their own read callback or by DoGC once they are idle and closed. Adding,
 * removing, listing and pruning all hold the clientList monitor. Setting end stops the loop,
 * closes the clients and ends the tracer.
 */
#region Using Directives

using System;
using System.Collections;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Studio.ADOServer.Miscellaneous;
using Studio.ADOServer.DB;

#endregion

namespace Studio.ADOServer
{
	//############################################################################
	
	internal class StTcpServer
	{
		protected StTcpServer()
		{
			// Utility class
		}

		//--------------------------------------------------------------------
		internal static int port = 0;
		/// <summary>
		/// The address the listener binds, all interfaces unless the start sets one.
		/// </summary>
		internal static IPAddress address = IPAddress.Any;
		/// <summary>
		/// Holds every registered StTcpSocket; code that reads or changes it holds its monitor.
		/// </summary>
		static ArrayList clientList = new ArrayList();
		/// <summary>
		/// This parameter is used by GateTray to force 
		/// closure of the service
		/// </summary>
		public static bool end = false;	// Return to close app

		/// <summary>
		/// Ids start at 1 and rise by one for each accepted connection.
		/// </summary>
		static int m_nextID = 1;
		//--------------------------------------------------------------------
		public static void AddSocket(StTcpSocket stsocket)
		{
			// Null is ignored, and the trace call is wrapped so that a tracing failure cannot
			// escape once the socket has already been added.
			if (stsocket == null)
				return;
			System.Threading.Monitor.Enter(clientList);
			try
			{
				clientList.Add(stsocket);
				try
				{
					if (StTracer.Enabled)
						StTracer.Trace(LogType.trace, stsocket.ID, 0, "Socket Added");
				}
				catch
				{ }
			}
			finally
			{
				System.Threading.Monitor.Exit(clientList);
			}
		}
		//---------------------
		public static void RemoveSocket(StTcpSocket stsocket)
		{
			if (stsocket == null)
				return;
			System.Threading.Monitor.Enter(clientList);
			try
			{
				// The Contains check makes removal idempotent: the read callback and DoGC may both
				// remove the same client, and only the first call closes it.
				if (clientList.Contains(stsocket))
				{
					clientList.Remove(stsocket);
					stsocket.Close();
					try
					{
						if (StTracer.Enabled)
							StTracer.Trace(LogType.trace, stsocket.ID, 0, "Socket Removed");
					}
					catch
					{ }
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(clientList);
			}
		}
		//--------------------------------------------------------------------
		internal static InfoTcpClient[] GetList()
		{
			// Returns a snapshot array taken under the lock, so callers can inspect the clients
			// while others connect or disconnect.
			System.Threading.Monitor.Enter(clientList);
			InfoTcpClient[] listInfoTcpClient = new InfoTcpClient[clientList.Count];
			try
			{
				int nPos = 0;
				foreach (Object item in clientList)
				{
					StTcpSocket client = (StTcpSocket)item;
					listInfoTcpClient[nPos] = client.GetInfo();
					nPos++;
				}
				return listInfoTcpClient;
			}
			finally
			{
				System.Threading.Monitor.Exit(clientList);
			}
		}
		//--------------------------------------------------------------------
		public static void ThreadProc()
		{
			try
			{
				// Start throws if the port cannot be bound, and that lands in the outer catch,
				// which shows a message box and ends the thread.
				TcpListener server = new TcpListener(StTcpServer.address, StTcpServer.port);
				server.Start();

				while (!end)
				{
					try
					{
						Logger.Log(LogType.information, 0, 0, StResourceMgr.GetString("TCPServer.Start Listening"));
						
						while (!end)
						{
							// Polling Pending every 10 ms, instead of blocking in AcceptSocket,
							// lets the loop notice when end is set.
							Thread.Sleep(10);
							if (server.Pending()) //A sanity check.
							{
								Socket clientSocket = server.AcceptSocket(); // get the socket which's is connected
								// The object is not kept here, because its constructor registers
								// it with AddSocket and starts its own receive.
								new StTcpSocket(clientSocket, m_nextID++); 
								try
								{
									// Runs after each accept, but DoGC acts only once its interval
									// has passed.
									DoGC();
								}
								catch (Exception ex)
								{
									Logger.Log(LogType.error, 0, 0, StResourceMgr.GetString("Trace.GCException") + ex);
								}
							}
						}
					}
					catch (SocketException se)
					{
						// A socket error is logged, and the outer loop then resumes listening on
						// the same listener.
						Logger.Log(LogType.error, 0, 0, StResourceMgr.GetString("Trace.SocketException") + se);
					}
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(StResourceMgr.GetString("TCPServer.Fail to start TCP/IP Server, please check if the TCP port is already in use"));
				Logger.Log(LogType.error, 0, 0, StResourceMgr.GetString("Trace.Exception.Prefix") + e);
			}
			finally
			{
				// Shutdown closes every registered client and empties the registry before the
				// trace file is closed.
				for (int n = 0; n < clientList.Count; n++)
				{
					StTcpSocket client = (StTcpSocket)clientList[n];
					client.Close();
				}
				clientList.Clear();
				StTracer.End();
			}
		} // ThreadProc ////

		//------------------------------------------------------------
		private static int m_doGC = -1;
		/// <summary>
		/// Minutes between collections; DoGC replaces this value from settings on its first call.
		/// </summary>
		private static int m_nGCFreq = 5;
		private static DateTime m_LastGC = DateTime.Now;
		private static string m_sLockGC = "";
		private static string m_sDoingGC = "";
		//------------------------------------------------------------
		internal static void DoGC()
		{
			DoGC(false);
		}
		//------------------------------------------------------------
		internal static void DoGC(bool force)
		{
			if (m_doGC < 0)
			{
                // Settings are read once, on the first call while m_doGC is still -1. A negative
                // GC value becomes 0, which disables collection, and a GCFreq of 0 or less becomes
                // 1 minute.
                m_doGC = Studio.ADOServer.DB.StDBSettings.GetInt("Performance", "GC", 1);
                m_nGCFreq = Studio.ADOServer.DB.StDBSettings.GetInt("Performance", "GCFreq", 5);
				if (m_doGC < 0)
					m_doGC = 0;
				if (m_nGCFreq <= 0)
					m_nGCFreq = 1;
			}
			if (m_doGC == 0)
				return;
			bool bDoIt = false;
			DateTime dtDoNow = DateTime.Now;
			// Example: with GCFreq 5, a last run at 10:00 and the time now 10:06, dtDoBefore is
			// 10:01, so the run proceeds; at 10:04 it would skip unless forced.
			DateTime dtDoBefore = dtDoNow.AddMinutes(-m_nGCFreq);
			System.Threading.Monitor.Enter(m_sLockGC);
			try
			{
				// The timestamp is claimed under the lock, so concurrent callers in the same
				// interval skip instead of all running.
				bDoIt = (m_LastGC < dtDoBefore) || force;
				if (bDoIt)
					m_LastGC = DateTime.Now;
			}
			finally
			{
				System.Threading.Monitor.Exit(m_sLockGC);
			}
			if (bDoIt)
			{
				//Only one at a time
				System.Threading.Monitor.Enter(m_sDoingGC);
				try
				{
					try
					{
						// these lost connections remain emmtpy
						// keeping this removes the memory in a way
						// but just a huge leak (for each connection it seems!)
						int nRemoved = 0;
						System.Threading.Monitor.Enter(clientList);
						// Candidates are collected first and removed after the lock is released,
						// because RemoveSocket changes clientList and that would break the
						// foreach.
						ArrayList listToDelete = new ArrayList();
						try
						{
							foreach (Object item in clientList)
							{
								// A client whose GetInfo throws, for example after Close, is
								// skipped.
								try
								{
									StTcpSocket client = (StTcpSocket)item;
									InfoTcpClient clientInfo = client.GetInfo();
									// A client is pruned only if it is a StudioADO connection, has
									// been idle more than 15 minutes, has no database connection
									// (DBConnection 0 or less) and has protocol status Closed.
									if (clientInfo.Type == StConnectionType.StudioADO && dtDoNow > clientInfo.TimeLast.AddMinutes(15) && clientInfo.DBConnection <= 0 && clientInfo.Status == StProtocolStatus.Closed)
									{
										listToDelete.Add(client);
									}
								}
								catch
								{
								}
							}
						}
						finally
						{
							System.Threading.Monitor.Exit(clientList);
						}

						foreach (Object item in listToDelete)
						{
							try
							{
								RemoveSocket((StTcpSocket)item);
								nRemoved++;
							}
							catch (Exception e)
							{
								StTracer.Trace(LogType.information, 0, 0, "Removal of lost connection failed.", e.Message);
							}
						}
						if (nRemoved > 0)
						{
							StTracer.Trace(LogType.information, 0, 0, "Lost connections removed: " + nRemoved.ToString(), "");
						}
						// A full collection follows every run that gets this far, whether or not
						// any clients were removed.
						System.GC.Collect();
						Logger.Log(LogType.information, 0, 0, "Memory released.");
					}
					catch (Exception e)
					{
						Logger.Log(LogType.information, 0, 0, "Memory release failed.", e.Message);
					}
				}
				finally
				{
					System.Threading.Monitor.Exit(m_sDoingGC);
				}
			}
		}
	}
	//============================================================================
}
