/*
 * Adds nothing to SvgHelper; both constructors only pass their argument on to the matching base
 * constructor.
 */
namespace ScreenDataContracts.SvgGenerator.Library
{    
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;
        
    /// <summary>
    /// Class for managing CSS for SVG element 
    /// </summary>
    internal class CssHelper:SvgHelper
    {
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public CssHelper(XmlDocument doc): base(doc)
        {

        }

        /// <summary>
        /// ConvertToSvg builds its CssHelper this way, from the SvgHelper it has just created.
        /// </summary>
        public CssHelper(SvgHelper referenceHelper):base(referenceHelper)
        {

        }
    }
}
