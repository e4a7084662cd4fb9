namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Which attributes the browser of an expression field offers.
    /// </summary>
    public enum aaAttributeFilterType
    {
        All,
        Any,
        Analog,
        Expression,
        Writable
    }
}
