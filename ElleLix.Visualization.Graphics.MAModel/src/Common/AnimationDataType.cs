namespace ElleLix.Visualization.Graphics.Common
{
    /// <summary>
    /// The type of the value an animation shows or takes.
    /// </summary>
    public enum AnimationDataType
    {
        BIT,
        INTEGER,
        FLOAT,
        DOUBLE,
        TEXTSTRING,
        TIME,
    }
}
