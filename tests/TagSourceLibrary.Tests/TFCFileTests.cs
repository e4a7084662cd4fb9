/*
 * Saves a TFCFile into a fresh temporary folder and reads the written DRV.tfc back by line to
 * check that Station, TimeoutStartRx and RequestsPerStation land on their fixed lines of a 38-line
 * file.
 */
using System;
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TagSourceLibrary.TFC;

namespace TagSourceLibrary.Tests
{
    /// <summary>
    /// The driver .tfc file, one value a line in a fixed order.
    /// </summary>
    [TestClass]
    public class TFCFileTests
    {
        [TestMethod]
        public void SaveWritesTheStationInTheServiceNameLine()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            try
            {
                // The folder is passed with a trailing separator, and the file name is the driver
                // name plus .tfc.
                TFCFile tfc = new TFCFile(dir + "/", "DRV");
                tfc.Station = "192.168.0.10";
                tfc.TimeoutStartRx = "2500";
                tfc.RequestsPerStation = "4";
                tfc.Save();

                string[] lines = File.ReadAllLines(Path.Combine(dir, "DRV.tfc"));
                // Zero-based lines: Station on 5, the timeout on 9, and requests per station on
                // 37, the last of 38.
                Assert.AreEqual("192.168.0.10", lines[5]);
                Assert.AreEqual("2500", lines[9]);
                Assert.AreEqual("4", lines[37]);
                Assert.AreEqual(38, lines.Length);
            }
            finally
            {
                // Removes the folder and its contents even when an assert fails.
                Directory.Delete(dir, true);
            }
        }
    }
}
