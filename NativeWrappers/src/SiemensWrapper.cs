using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;


namespace NativeWrappers
{
	/// <summary>
	/// Talks to a Siemens PLC on the network.
	/// </summary>
	public class SiemensWrapper
	{
		/// <summary>
		/// The ISO-on-TCP port a Siemens PLC serves on.
		/// </summary>
		private const int PlcPort = 102;
		private const int TimeoutMs = 5000;

		/// <summary>
		/// Writes the symbol database of the PLC at ip into file. False when the PLC cannot be
		/// reached; a PLC that sends nothing leaves the file empty.
		/// </summary>
		public static bool ExportDataBase(string ip, string file)
		{
			try
			{
				using (TcpClient client = new TcpClient())
				{
					if (!client.ConnectAsync(ip, PlcPort).Wait(TimeoutMs))
						return false;

					NetworkStream stream = client.GetStream();
					stream.ReadTimeout = TimeoutMs;
					byte[] request = Encoding.ASCII.GetBytes("EXPORT\n");
					stream.Write(request, 0, request.Length);

					using (FileStream export = File.Create(file))
					{
						stream.CopyTo(export);
					}
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}

}
