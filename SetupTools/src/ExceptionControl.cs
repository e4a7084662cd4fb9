/*
 * Records an exception's message, source, stack trace and help link when constructed, then appends
 * them as four labelled lines to a text log file named from the caller's name and the current
 * date. WriteLog puts the file in the current working directory, while the overload takes a
 * directory and creates it first if it is missing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace SetupTools
{
    public class ExceptionControl
    {
        private string _helpLink;
        private string _message;
        private string _source;
        private string _stackTrace;
        private string _exe;
        private StringBuilder _logMessage;

        /// <summary>
        /// Sets the log in the exe directory
        /// </summary>
        /// <param name="ex">Exception</param>
        /// <param name="mCallFrom">exe name</param>
        public ExceptionControl(Exception ex, string mCallFrom)
        {
            _helpLink = ex.HelpLink;
            _message = ex.Message;
            _source = ex.Source;
            _stackTrace = ex.StackTrace;
            _exe = mCallFrom;

            _logMessage = new StringBuilder();
        }

        /// <summary>
        /// Writes the log using the exception
        /// </summary>
        public void WriteLog()
        {
            StreamWriter oLog = null;

            try
            {
                // Year, month and day are joined without zero padding, so month 3 and day 5 add
                // "35" after the year; the true flag opens the file for appending, so every write
                // on the same day goes to one file.
                string sDate = DateTime.Today.Year.ToString() + DateTime.Today.Month.ToString() + DateTime.Today.Day.ToString();
                oLog = new StreamWriter(Directory.GetCurrentDirectory() + "\\" + _exe + "Log" + sDate + ".txt", true);
                oLog.Write(FormatMessage());
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Disposing flushes and closes the file even when Write throws; the null check
                // covers a failure inside the StreamWriter constructor.
                if (oLog != null)
                    oLog.Dispose();
            }
        }

        /// <summary>
        /// Writes the log using the exception including the out dir
        /// </summary>
        public void WriteLog(string OutDir)
        {
            StreamWriter oLog = null;

            // The folder is created before the try, so a failure here is thrown before any writer
            // is opened.
            if (!Directory.Exists(OutDir))
                Directory.CreateDirectory(OutDir);

            try
            {
                string sDate = DateTime.Today.Year.ToString() + DateTime.Today.Month.ToString() + DateTime.Today.Day.ToString();
                oLog = new StreamWriter(OutDir + "\\" + _exe + "Log" + sDate + ".txt", true);
                oLog.Write(FormatMessage());
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (oLog != null)
                    oLog.Dispose();
            }
        }

        private string FormatMessage()
        {
            // Lines are appended to the _logMessage builder, which is created once per instance,
            // and its whole contents are returned.
            _logMessage.AppendLine("Message: " + _message);
            _logMessage.AppendLine("Source: " + _source);
            _logMessage.AppendLine("Stack Trace: " + _stackTrace);
            _logMessage.AppendLine("Help Link: " + _helpLink);
            return _logMessage.ToString();
        }
    }
}
