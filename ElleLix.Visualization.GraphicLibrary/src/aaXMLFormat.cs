namespace ElleLix.Visualization.GraphicLibrary
{
    using System;

    /// <summary>
    /// Which parts of an element are written to or read from its XML form. Non-localizable
    /// configuration and the localizable texts can be exported separately.
    /// </summary>
    [Flags]
    public enum aaXMLFormat
    {
        None = 0,
        NonLocalizable = 1,
        LocalizableText = 2,
        LocalizableProperties = NonLocalizable | LocalizableText
    }
}
