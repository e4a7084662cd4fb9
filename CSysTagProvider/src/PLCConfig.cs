/*
 * Holds one PLC's settings on top of SourceConfig. The connection side is derived from the base
 * CommMethod and OPCServer values. The browse side reads and writes named settings through
 * ReadSetting and WriteSetting, with a default for each. ConnectType, the private Servers list and
 * ConnectOpcServer depend on each other: ConnectType is worked out from CommMethod and the current
 * OPCServer name, and Servers picks its list from ConnectType. Setting ConnectType before
 * ConnectOpcServer therefore selects the list that the index refers to. The constructor fixes
 * DriverName and the CoSys flag from the config file name alone.
 */
using System;
using System.Drawing.Design;
using System.IO;
using System.ComponentModel.Design;
using NativeWrappers;
using TagSourceLibrary;
using TagSourceLibrary.Config;

namespace CSysTagProvider
{
    public class PLCConfig : SourceConfig, IPLCConfig
    {
        #region Defintions
        /// <summary>
        /// Values are stored by name, since BrowseType writes value.ToString() and parses it back,
        /// so renaming a member makes settings saved under the old name read back as TCPv2.
        /// </summary>
        public enum BrowseCommType
        {
            File = 0,
            TCPv2,
            TCPv3,
            Serial
        }

        /// <summary>
        /// Not stored itself; ConnectType derives it from CommMethod and OPCServer and maps it back
        /// onto those two base values.
        /// </summary>
        public enum ConnectCommType
        {
            BR_WS,
            IWSOPC,
            IndraLogicOPC
        }
        #endregion

        #region Class Members
        /// <summary>
        /// Set once in the constructor; true only when the config file name is CoDeSys.ini in any
        /// letter case.
        /// </summary>
        private bool _isCoSysDriver;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configPath">Config file path</param>
        /// <param name="configName">Config file name</param>
        /// <param name="plcName">Plc name</param>
        public PLCConfig(string configPath, string configName, string plcName)
            : base(configPath, configName, plcName, "BrowseSymbolFile")
        {
            //Check if CoDeSys
            if (String.Compare(configName, "CoDeSys.ini", true) == 0)
            {
                // The file name alone decides the driver: a case-insensitive match on
                // "CoDeSys.ini" selects CoSys, and any other name selects BR_WS.
                DriverName = "CoSys";
                _isCoSysDriver = true;
            }
            else
            {
                DriverName = "BR_WS";
                _isCoSysDriver = false;
            }
        }

        #region Object Properties
        /// <summary>
        /// Each get builds a new array, so a caller changing an element does not change what later
        /// reads return.
        /// </summary>
        public static string[] IWSOPCServers
        {
            get { return new string[] { "OPC.IWSCP.1" }; }
        }

        /// <summary>
        /// Order matters: the ConnectType setter picks element 0, and ConnectOpcServer stores and
        /// returns positions in this array.
        /// </summary>
        public static string[] IndraLogicOPCServers
        {
            get { return new string[] { "IndraLogic.OPC.02", "IndraLogic.OPC.DA" }; }
        }

        public bool IsCoSysDriver
        {
            get { return _isCoSysDriver; }
        }

        public ConnectCommType ConnectType
        {
            get
            {
                // File communication reports BR_WS whatever OPC server name is still stored.
                if (CommMethod == CommunicationMethod.File)
                {
                    return ConnectCommType.BR_WS;
                }
                else
                {
                    string opcServer = OPCServer;

                    // The match ignores case, so "opc.iwscp.1" counts as IWSOPC; any other server
                    // name, including an empty or unknown one, falls through to IndraLogicOPC.
                    for (int i = 0; i < IWSOPCServers.Length; i++)
                    {
                        if (String.Compare(opcServer, IWSOPCServers[i], true) == 0)
                        {
                            return ConnectCommType.IWSOPC;
                        }
                    }

                    return ConnectCommType.IndraLogicOPC;
                }
            }
            set
            {
                // Each choice sets both base values so that the getter reads the same type back.
                // Choosing an OPC type resets OPCServer to the first entry of its list, e.g.
                // IndraLogicOPC stores "IndraLogic.OPC.02". BR_WS leaves OPCServer as it was.
                switch (value)
                {
                    case ConnectCommType.BR_WS:
                        CommMethod = CommunicationMethod.File;
                        break;
                    case ConnectCommType.IndraLogicOPC:
                        CommMethod = CommunicationMethod.Opc;
                        OPCServer = IndraLogicOPCServers[0];
                        break;
                    case ConnectCommType.IWSOPC:
                        CommMethod = CommunicationMethod.Opc;
                        OPCServer = IWSOPCServers[0];
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Alias for the base DriverStation; reads and writes pass straight through with no
        /// conversion.
        /// </summary>
        public string ConnectPLCAddress
        {
            get { return DriverStation; }
            set { DriverStation = value; }
        }

        /// <summary>
        /// In File mode ConnectType is BR_WS, so this returns the IWSOPC list; only IndraLogicOPC
        /// selects the two-entry list.
        /// </summary>
        private string[] Servers
        {
            get { return (ConnectType == ConnectCommType.IndraLogicOPC) ? IndraLogicOPCServers : IWSOPCServers; }
        }

        public int ConnectOpcServer
        {
            get
            {
                string[] servers = Servers;
                string current = OPCServer;

                // Example: with OPCServer "IndraLogic.OPC.DA" the IndraLogic list is chosen and
                // the loop returns 1. A name in neither list also selects the IndraLogic list,
                // finds no match and returns 0.
                for (int i = 0; i < servers.Length; i++)
                {
                    if (String.Compare(servers[i], current, true) == 0)
                    {
                        return i;
                    }
                }

                return 0;
            }
            set
            {
                // Only indexes at or past the end are rejected. With the one-entry IWSOPC list,
                // any value of 1 or more throws, while 1 is valid for IndraLogicOPC.
                if (value >= Servers.Length)
                {
                    throw new ArgumentException("Invalid OPC Server");
                }

                OPCServer = Servers[value];
            }
        }

        public string ConnectOpcPlcName
        {
            get { return ReadSetting<string>("ConnectOpcPlcName", "PLC1"); }
            set { WriteSetting<string>("ConnectOpcPlcName", value); }
        }

        public BrowseCommType BrowseType
        {
            get
            {
                // A missing setting falls back to the text "TCPv2".
                string strBrowseType = ReadSetting<string>("BrowseCommType", BrowseCommType.TCPv2.ToString());
                try
                {
                    // Parsing ignores case and also accepts numeric text, so "tcpv3" gives TCPv3
                    // and "3" gives Serial. Text that is neither a member name nor a number throws
                    // and is mapped to TCPv2.
                    return (BrowseCommType)Enum.Parse(typeof(BrowseCommType), strBrowseType, true);
                }
                catch
                {
                    return BrowseCommType.TCPv2;
                }
            }
            set { WriteSetting<string>("BrowseCommType", value.ToString()); }
        }

        public string BrowsePLCAddressV2
        {
            get { return ReadSetting<string>("BrowsePLCAddressV2", ""); }
            set { WriteSetting<string>("BrowsePLCAddressV2", value); }
        }

        public bool BrowseEnableGateway
        {
            get { return ReadSetting<bool>("BrowseEnableGateway", false); }
            set { WriteSetting<bool>("BrowseEnableGateway", value); }
        }

        public string BrowseGatewayIPV2
        {
            get { return ReadSetting<string>("BrowseGatewayIPV2", "127.0.0.1"); }
            set { WriteSetting<string>("BrowseGatewayIPV2", value); }
        }

        /// <summary>
        /// Default port 1200 applies when the setting is absent; the V3 port below has the same
        /// default but is a separate setting.
        /// </summary>
        public uint BrowseTCPPortV2
        {
            get { return ReadSetting<uint>("BrowseTCPPortV2", 1200); }
            set { WriteSetting<uint>("BrowseTCPPortV2", value); }
        }

        public PLCHandlerProtocol BrowseLevel
        {
            get { return PLCHandlerProtocol.TCP2; }
            set { WriteSetting<string>("BrowseLevel", value.ToString()); }
        }

        public bool BrowseEnableGatewayIPV3
        {
            get { return ReadSetting<bool>("BrowseEnableGatewayIPV3", false); }
            set { WriteSetting<bool>("BrowseEnableGatewayIPV3", value); }
        }

        public string BrowseGatewayIPV3
        {
            get { return ReadSetting<string>("BrowseGatewayIPV3", "127.0.0.1"); }
            set { WriteSetting<string>("BrowseGatewayIPV3", value); }
        }

        public uint BrowseTCPPortV3
        {
            get { return ReadSetting<uint>("BrowseTCPPortV3", 1200); }
            set { WriteSetting<uint>("BrowseTCPPortV3", value); }
        }

        public string BrowsePLCAddressV3
        {
            get { return ReadSetting<string>("BrowsePLCAddressV3", ""); }
            set { WriteSetting<string>("BrowsePLCAddressV3", value); }
        }

        /// <summary>
        /// The default of 1 makes PLCFactory treat BrowsePLCAddressV3 as a dotted decimal address
        /// and convert it to hex groups.
        /// </summary>
        public uint BrowseTCPv3PLCID
        {
            get { return ReadSetting<uint>("BrowseTCPv3PLCID", 1); }
            set { WriteSetting<uint>("BrowseTCPv3PLCID", value); }
        }

        /// <summary>
        /// PLCFactory passes this port and BrowseSerialBaudRate straight to the serial connect
        /// call; the defaults are 1 and 9600.
        /// </summary>
        public short BrowseSerialPort
        {
            get { return ReadSetting<short>("BrowseSerialPort", 1); }
            set { WriteSetting<short>("BrowseSerialPort", value); }
        }

        public uint BrowseSerialBaudRate
        {
            get { return ReadSetting<uint>("BrowseSerialBaudRate", 9600); }
            set { WriteSetting<uint>("BrowseSerialBaudRate", value); }
        }

        /// <summary>
        /// Read-only here; the value can only come from the stored settings and defaults to false.
        /// </summary>
        public bool SupportStructure
        {
            get { return ReadSetting<bool>("SupportStructure", false); }
        }

        /// <summary>
        /// Explicit implementation so callers holding IPLCConfig reach the same base DriverStation
        /// that ConnectPLCAddress exposes.
        /// </summary>
        string IPLCConfig.DriverStation
        {
            get { return DriverStation; }
            set { DriverStation = value; }
        }
        #endregion
    }
}
