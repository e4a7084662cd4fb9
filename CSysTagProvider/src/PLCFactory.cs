/*
 * Opens a PLCHanlderWrapper connection chosen by the configured browse type. A nonzero return code
 * from the connect call becomes a ConnectionException carrying that code, and the wrapper is
 * disposed before the throw. For file browsing, an XML symbol file is first copied to a temporary
 * file with its nodeflags attributes stripped. That path is handed back through tempFile, and this
 * method does not delete it. For TCPv3, the target address text is built by GetPLCAddressV3 from
 * several config values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NativeWrappers;

namespace CSysTagProvider
{
    /// <summary>
    /// Carries only the integer code returned by a wrapper connect call; no message text is set.
    /// </summary>
    class ConnectionException : Exception
    {
        private int _errorCode;

        public int Error
        {
            get { return _errorCode; }
        }

        public ConnectionException(int errorCode)
        {
            _errorCode = errorCode;
        }
    }

    static class PLCFactory
    {
        public static PLCHanlderWrapper Create(IPLCConfig config,out string tempFile)
        {
            // Stays empty unless an XML file is copied successfully, so callers can test it before
            // cleaning up.
            tempFile = "";
            PLCHanlderWrapper plc = new PLCHanlderWrapper();

            int connectionError = 0;
            switch (config.BrowseType)
            {
                case PLCConfig.BrowseCommType.File:
                    string sourceFile = config.FullPathSourceFile;
                    // The extension check ignores case, so ".XML" files also go through the copy
                    // and ConnectToSimulation3; other files go to ConnectToSimulation unchanged.
                    if (sourceFile.EndsWith(".xml", StringComparison.InvariantCultureIgnoreCase))
                    {
                        //Copy the file to a temporary file without nodeflags attributes.
                        try
                        {
                            string tempPath = Path.GetTempFileName();

                            using (StreamReader reader = File.OpenText(sourceFile))
                            using (StreamWriter writer = new StreamWriter(tempPath))
                            {
                                string line;
                                while ((line = reader.ReadLine()) != null)
                                {
                                    // Removes the first nodeflags attribute on the line, from its
                                    // name through its closing quote, and keeps the space before
                                    // it. Example: <node name="a" nodeflags="3"> becomes <node
                                    // name="a" >. A line with no closing quote after the attribute
                                    // is written unchanged.
                                    if (line.Contains(" nodeflags=\""))
                                    {
                                        int startIndex = line.IndexOf("nodeflags=\"");
                                        int endIndex = line.IndexOf("\"", startIndex + "nodeflags=\"".Length);

                                        if (startIndex > -1 && endIndex > startIndex)
                                        {
                                            line = line.Substring(0, startIndex) + line.Substring(endIndex + 1);
                                        }
                                    }
                                    writer.WriteLine(line);
                                }

                                writer.Flush();
                            }

                            // Set only after the reader and writer are closed, so a failed copy
                            // leaves tempFile empty.
                            tempFile = tempPath;
                            sourceFile = tempPath;
                        }
                        catch
                        {
                            // Any read or write failure falls back to the original file, which is
                            // then passed to ConnectToSimulation3 with its attributes intact.
                            sourceFile = config.FullPathSourceFile;
                        }

                        connectionError = plc.ConnectToSimulation3(sourceFile, 0x01, 1000);
                    }
                    else
                        connectionError = plc.ConnectToSimulation(sourceFile, 0x01, 1000);
                    break;

                case PLCConfig.BrowseCommType.TCPv2:
                    if (config.BrowseEnableGateway)
                    {
                        connectionError = plc.ConnectTcpipViaGateway(config.BrowseGatewayIPV2, config.BrowsePLCAddressV2, config.BrowseLevel,
                            0, 1, 1000, config.BrowseTCPPortV2);
                    }
                    else
                    {
                        connectionError = plc.ConnectTcpipViaArti(config.BrowsePLCAddressV2, config.BrowseLevel,
                            0, 1, 1000, config.BrowseTCPPortV2);
                    }
                    break;
                case PLCConfig.BrowseCommType.TCPv3:
                    if (config.BrowseEnableGatewayIPV3)
                    {
                        // The cast means this branch needs config to be a PLCConfig, because
                        // GetPLCAddressV3 reads its properties through that reference.
                        connectionError = plc.ConnectViaGateway3(config.BrowseGatewayIPV3, GetPLCAddressV3(config as PLCConfig), 1, 1000);
                    }
                    else
                    {
                        connectionError = plc.ConnectViaArti3(GetPLCAddressV3(config as PLCConfig), 1, 1000);
                    }
                    break;
                case PLCConfig.BrowseCommType.Serial:
                    connectionError = plc.ConnectRs232ViaArti(config.BrowseSerialPort, config.BrowseSerialBaudRate, 0,
                        1, 1000);
                    break;
            }

            // A BrowseType matching no case leaves the code at 0, so the wrapper is returned
            // without any connect call.
            if (connectionError != 0)
            {
                if (plc != null)
                {
                    plc.Dispose();
                }

                throw new ConnectionException(connectionError);
            }

            return plc;
        }

        private static string GetPLCAddressV3(PLCConfig config)
        {
            string plcAddressV3 = "";

            if (config.BrowseTCPv3PLCID == 1u)
            {
                List<string> plcAddressList = new List<string>();
                int index;

                if (config.BrowsePLCAddressV3 != "")
                {
                    string[] addressParts = config.BrowsePLCAddressV3.Split('.');
                    for (index = 0; index < addressParts.Length; index++)
                    {
                        // int.Parse throws on a non-numeric part. Parts beyond the fourth are
                        // converted but not used, and a value above 255 gives more than two
                        // digits, e.g. 300 becomes 12C.
                        plcAddressList.Add(string.Format("{0:X2}", int.Parse(addressParts[index])));
                    }
                }

                while (plcAddressList.Count < 4)
                {
                    plcAddressList.Add("00");
                }

                plcAddressV3 = "0000." + plcAddressList[0] + plcAddressList[1] + "." + plcAddressList[2] + plcAddressList[3];
            }
            else if (config.BrowseEnableGatewayIPV3)
            {
                if (config.BrowseTCPPortV3 != 0)
                {
                    plcAddressV3 = config.BrowsePLCAddressV3 + ":" + config.BrowseTCPPortV3.ToString();
                }
                else
                {
                    plcAddressV3 = config.BrowsePLCAddressV3;
                }
            }
            else
            {
                plcAddressV3 = config.BrowsePLCAddressV3;
            }
            return plcAddressV3;
        }
    }
}
