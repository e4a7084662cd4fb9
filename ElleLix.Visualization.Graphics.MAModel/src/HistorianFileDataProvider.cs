using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security;
using System.Runtime.ExceptionServices;
using ElleLix.HistClient.Util;
using ElleLix.Visualization.Graphics.MACommon;

namespace ElleLix.Visualization.Graphics.MAModel
{
    /// <summary>
    /// Historian File Data Provider Class for the Historian API
    /// </summary>
    public static class HistorianFileDataProvider
    {
        /// <summary>
        /// These attributes let the catch below also receive corrupted-state exceptions such as
        /// access violations raised during file reading. On .NET Framework 4.x these are otherwise
        /// not delivered to managed catch blocks.
        /// </summary>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public static Collection<aaTrendDataRec> GetHistorianFileForTag(string folderPath, string tagName, double frequency, DateTime startTime)
        {
            IInTouchHistoryDataFileReader fileReader = new aaInTouchHistoryDataFileReader();
            Collection<aaTrendDataRec> values = new Collection<aaTrendDataRec>();
            try
            {
                // The read starts at the earlier of now minus frequency seconds and startTime.
                // With frequency 60 and now 12:00:00, a startTime of 11:58 gives 11:58, while a
                // startTime of 11:59:30 gives 11:59:00. DateTime.Compare ignores Kind, so
                // startTime should already be UTC.
                DateTime currentTime = DateTime.Now.ToUniversalTime();
                // calculating 1st timestamp needed
                DateTime firstTimeStamp = currentTime.AddSeconds(-1 * frequency);
                // if the last update was after past stamp - use it as we don't want to retrieve the same data twice
                if (DateTime.Compare(firstTimeStamp, startTime) >= 0)
                {
                    firstTimeStamp = startTime;
                }

                string[] files = System.IO.Directory.GetFiles(folderPath, "*.lgh");
                SortedList<string, string> sortedValues = new SortedList<string, string>();
                // clip the files to current date time.lgh
                // also -- files could have been created not in the order but that's how they are
                // originally stored by the data engine. There is no point of select the file with a timestamp while
                // data engine wasn't active for some time (shut down, system time was moved).
                // this problem will allow us to load the file with a wrong timestamp but the data source will continue to read
                for (int i = 0; i < files.Length; i++)
                {
                    string filePath = files[i];
                    // Keeps the 8 characters before ".lgh", so "C:\h\12345678.lgh" becomes
                    // "12345678". A path shorter than 12 characters throws. Two files whose last 8
                    // characters match collide in SortedList.Add and throw. Either case ends in a
                    // null result.
                    files[i] = filePath.Substring(filePath.Length - 12, 8);
                    sortedValues.Add(files[i], files[i]);
                }

                // iterating backwards starting with index = files.Length - 1
                for (int cnt = 0; cnt < files.Length ; cnt++)
                {
                    // Walks the sorted keys from highest to lowest. The reader receives the
                    // 8-character key, not the full path.
                    string file = sortedValues.Values[sortedValues.Count - 1 - cnt]; 
                    List<TrendDataRec> newValues = fileReader.GetHistDataForTag(folderPath, file, tagName, firstTimeStamp);
                    if (newValues != null && newValues.Count > 0)
                    {
                        foreach (TrendDataRec newValue in newValues)
                        {
                            values.Add(new aaTrendDataRec(newValue.TagName, newValue.Value, newValue.Time));
                        }

                        // Stops once a file's last record is at or before the start time, so no
                        // older files are read. Newer files' records come first in the result.
                        if (DateTime.Compare(firstTimeStamp, newValues[newValues.Count - 1].Time) >= 0)
                        {
                            break;
                        }
                    } 
                }
            }
            catch (Exception ex)
            {
                // Any failure returns null, while an empty folder or no matching data returns an
                // empty collection.
                MADiagnostics.LogTrace(ex.Message + "-->" + folderPath);
                return null;
            }
            return values;
        }
    }
}
