/*
 * Writes timestamped message and exception entries to one text log file through
 * System.Diagnostics.Trace. SetTracerPath must run first to choose the file and install its
 * listener. Each entry takes a shared lock, then deletes and restarts the file if it exceeds the
 * size limit. It then writes, releases the lock and closes the trace output; errors during writing
 * are swallowed.
 */
#define TRACE
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;

namespace TagSourceLibrary
{
    public class Tracer
    {
        /// <summary>
        /// 5242880 bytes is 5 × 1024 × 1024, the size above which CheckFileSize deletes the log.
        /// </summary>
        private const long _maxTracerFileSize = 5242880;
        private static String _tracerPath;
        private static Object locker = new System.Object();

        public static void SetTracerPath(string appConfigPath)
        {
            // The log sits in Web\Dump under the parent of the given configuration directory.
            _tracerPath = Path.Combine(appConfigPath, @"..\Web\Dump\TagIntegration.txt");
            AddTraceListener();
        }

        private static void AddTraceListener()
        {
            // Clearing first removes every listener, including the default one, so trace output
            // goes only to this file.
            Trace.Listeners.Clear();
            Trace.Listeners.Add(new TextWriterTraceListener(_tracerPath));
        }
        // Trace (and Message) are not threadsafe...
        public static void Exception(string msg, Exception ex)
        {
            // PrepareTrace takes the lock, and TerminateTrace releases it in finally; any
            // exception is swallowed rather than passed to the caller.
            try
            {
                PrepareTrace();
                TraceWithTimestamp("[Exception] " + msg);
                Trace.Indent();
                Trace.WriteLine(ex.ToString());
                Trace.Unindent();

            }
            catch (Exception)
            {
                // do nothing, just ignore
            }
            finally
            {
                TerminateTrace();
            }
        }
        public static void Message(string msg)
        {
            try 
            {
                PrepareTrace();
                TraceWithTimestamp("[Message] " + msg);
            }
            catch (Exception)
            {
                // do nothing, just ignore
            }
            finally
            {
                TerminateTrace();
            }
        }

        private static void TraceWithTimestamp(string msg)
        {
            Trace.WriteLine(msg + " [" + DateTime.Now.ToString() + "]");
        }

        private static void TerminateTrace()
        {
            Monitor.Exit(Tracer.locker);
            Trace.Close();
        }

        private static void PrepareTrace()
        {
            Monitor.Enter(Tracer.locker);
            CheckFileSize();
        }

        private static void CheckFileSize()
        {
            if (_tracerPath == null || !File.Exists(_tracerPath))
                return;

            FileInfo fi = new FileInfo(_tracerPath);
            // The log is not rotated: it is closed and deleted, and a new listener is added on the
            // same path, so writing restarts in an empty file.
            if (fi.Length > _maxTracerFileSize)
            {
                Trace.Close(); // close current trace listener
                Trace.Listeners.Clear(); // add new trace listener (clearing sets back to default)
                File.Delete(_tracerPath);
                fi = null; //release the fileinfo to free the handle
                AddTraceListener();
            }
        }
    }
}
