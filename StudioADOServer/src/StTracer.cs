/*
 * Writes a CSV trace log through static state shared by the whole process. SetFileName opens an
 * appending ASCII writer and writes the header row. While Enabled, Trace formats one row per call,
 * and WriteToFile appends it under a lock and flushes at intervals. End closes the writer, after
 * which writes are dropped until a file is opened again.
 */
#region Using Directives

using System;
using System.IO;
using System.Text;
using Studio.ADOServer.Miscellaneous;

#endregion

namespace Studio.ADOServer
{
#pragma warning disable CA1001
	//############################################################################
	public class StTracer
	{
		//=====================================================
		//StreamWriter (or TextWriter) is not thread safe

		//THE Trace commands will be launched from a static 
		//Writing is a static class, and so it caches the file writer
		//in a static variable


		public static void SetFileName(string fileName)
		{
			// OpenFile keeps a writer that is already open, so a new name takes effect only after
			// End; the header is appended on every call, even to a file that already has content.
			m_fileName = fileName;
			OpenFile();
			WriteToFile("Date/Time,Client ID,Connection ID,Message Type,Message,Detail");
		}
		//--------------------------------------------------------------------
		private static bool m_isEnabled = false;
		//--------------------------------------------------------------------
		private StTracer(string fileName)
		{
			SetFileName(fileName);
		}
		//--------------------------------------------------------------------
		public static bool Enabled
		{
			get
			{
				return m_isEnabled;
			}
			set
			{
				m_isEnabled = value;
			}
		}
		//--------------------------------------------------------------------
		public static void Trace(LogType type, long clientID, int connID, string message)
		{
			Trace(type, clientID, connID, message, "");
		} // Trace ////
		//--------------------------------------------------------------------
		public static string NewLine
		{
			get
			{
				return Environment.NewLine;
			}
		}
		//--------------------------------------------------------------------
		public static void Trace(LogType type, long clientID, int connID, string message, string detail)
		{
			if (!m_isEnabled)
				return;
			// message and detail must not be null because both get Replace calls; newlines become
			// spaces so every entry stays on one CSV row.
			WriteToFile
				(
				FormatTraceMessage
					(
					clientID
					, connID
					, type
					, message.Replace(NewLine, " ")
					, detail.Replace(NewLine, " ")
					)
				);
		} // Trace ////

		//--------------------------------------------------------------------
		private static string m_fileName = null;
		private static System.IO.StreamWriter m_writer = null;
		//--------------------------------------------------------------------
		private static string m_locker = "";
		/// <summary>
		/// Counts the writes since the last flush.
		/// </summary>
		private static int m_counter = 0;

		private static void WriteToFile(string messageToWrite)
		{
			System.Threading.Monitor.Enter(m_locker);
			try
			{
				// With no open writer, that is before SetFileName or after End, the line is
				// dropped silently.
				if (m_writer != null)
				{
					System.Threading.Monitor.Enter(m_writer);
					try
					{
						m_writer.WriteLine(messageToWrite);
						m_counter++;
						// Flushes on the 51st write since the last flush, so up to 50 lines can
						// still sit in the buffer if the process dies.
						if (m_counter > 50)
						{
							m_writer.Flush();
							m_counter = 0;
						}
					}
					finally
					{
						System.Threading.Monitor.Exit(m_writer);
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(m_locker);
			}
		} // WriteToFile ////
		//--------------------------------------------------------------------
		private static string FormatTraceMessage(long clientID, int connID, LogType type, string message, string detail)
		{
			// The timestamp runs to milliseconds, the client id is padded to three digits and the
			// connection id is written in hex; double quotes become single quotes so the quoted
			// fields stay intact. Example: clientID 7, connID 26, type information, message say
			// "hi" and an empty detail give ...,007,0x1A,information,"say 'hi'","".
			return String.Format("{0:yyyy-MM-dd HH:mm:ss.fff},{1:000},0x{2:X},{3},\"{4}\",\"{5}\"",
				DateTime.Now, clientID, connID, type, message.Replace("\"", "'"), detail.Replace("\"", "'"));
		} // FormatTraceMessage ////
		//--------------------------------------------------------------------
		private static void OpenFile()
		{
			// Opens in append mode, so existing log content is kept.
			if (m_writer == null)
				m_writer = new StreamWriter(m_fileName, true, Encoding.ASCII);
		} // OpenFile ////
		//--------------------------------------------------------------------
		internal static void End()
		{
			// Set to null after closing, so later WriteToFile calls skip writing until SetFileName
			// opens a new writer.
			if (m_writer != null)
			{
				System.Threading.Monitor.Enter(m_writer);
				try
				{
					m_writer.Close();
				}
				finally
				{
					System.Threading.Monitor.Exit(m_writer);
					m_writer = null;
				}
			}
		} // End ////

	} // StTracer ////

	//############################################################################
#pragma warning restore CA1001
}
