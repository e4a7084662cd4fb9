/*
 * Declares the read-write settings a PLC source configuration adds to ISourceConfig. They cover
 * the protocol level and communication type, gateway and PLC addresses with TCP ports in V2 and V3
 * forms, a serial port and baud rate, and a driver station.
 */
using TagSourceLibrary;
using NativeWrappers;

namespace CSysTagProvider
{
    interface IPLCConfig : ISourceConfig
    {
        bool BrowseEnableGateway {get; set;}
        PLCHandlerProtocol BrowseLevel { get; set; }
        PLCConfig.BrowseCommType BrowseType { get; set; }
        string BrowseGatewayIPV2 { get; set; }
        string BrowsePLCAddressV2 { get; set; }
        uint BrowseTCPPortV2 { get; set; }
        bool BrowseEnableGatewayIPV3 { get; set; }
        string BrowseGatewayIPV3 { get; set; }
        short BrowseSerialPort { get; set; }
        uint BrowseSerialBaudRate { get; set; }
        string DriverStation { get; set; }
        string BrowsePLCAddressV3 { get; set; }
        uint BrowseTCPv3PLCID { get; set; }
        uint BrowseTCPPortV3 { get; set; }
    }
}
