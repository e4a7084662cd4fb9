namespace ScreenDataContracts.SvgGenerator.Library
{   
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;
        
    /// <summary>
    /// Enum for Engine types
    /// </summary>
    public enum EngineTypes
    {
        /// <summary>
        /// Web studio engine
        /// </summary>
        Zalvelio = 0,

        /// <summary>
        /// ElleLix Graphics and Telemetry Server
        /// </summary>
        Ellelix = 1,

        /// <summary>
        /// Clear SCADA 
        /// </summary>
        ClearScada = 2,
    }
        
    /// <summary>
    /// Svg component conversion mode
    /// </summary>
    public enum ComponentTypes
    {
        /// <summary>
        /// Converted to svg container element (with x, y offset)
        /// </summary>
        Svg = 0,

        /// <summary>
        /// Converted to g container element (with transform)
        /// </summary>
        Regular = 1,

        /// <summary>
        /// Converted as SVG HTML content that can be embedded in HTML canvas element
        /// </summary>
        Canvas = 2,
    }

    /// <summary>
    /// Log message type
    /// </summary>
    public enum LogType : int
    {
        /// <summary>
        /// Info
        /// </summary>
        Info = 0,

        /// <summary>
        /// Trace
        /// </summary>
        Trace = 1,

        /// <summary>
        /// Warning
        /// </summary>
        Warning = 2,

        /// <summary>
        /// Error
        /// </summary>
        Error = 3
    }

    /// <summary>
    /// Converts a screen object into SVG nodes
    /// </summary>
    internal interface IScreenObjectConverter
    {
        /// <summary>
        /// engine defaults to 1 only for callers using the interface directly; ConvertToSvg always
        /// passes the screen's value.
        /// </summary>
        XmlNode[] Convert(ObjectBase obj, XmlDocument doc, SvgHelper svgHelper, CssHelper cssHelper, uint engine = 1);
    }
}
