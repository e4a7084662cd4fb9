/*
 * Bit flags naming which element properties a change touches; GraphicElement.NotifyRender passes
 * them to the renderer, and SetTransitoryStatus passes StatusQuality.
 */
namespace ElleLix.Visualization.Graphics.Model
{
    using System;

    /// <summary>
    /// The properties of an element a change concerns.
    /// </summary>
    [Flags]
    public enum ElementPropertyIdentity
    {
        None = 0,
        /// <summary>
        /// Each value is its own bit, so changes combine with |: Size | Position is 6.
        /// </summary>
        Size = 2,
        Position = 4,
        Rotate = 8,
        CenterPoint = 16,
        Text = 32,
        Style = 64,
        WriteOnly = 128,
        TimeStamp = 256,
        ColorBlinkTrigger = 512,
        HighLight = 1024,
        FormattedString = 2048,
        OverwriteMatrix = 4096,
        Matrix = 8192,
        StatusOverride = 65536,
        StatusQuality = 131072,
        ElementAttribute = 262144,
    }
}
