namespace ElleLix.Visualization.GraphicLibrary
{
    using System;

    /// <summary>
    /// The directions a data binding moves a value in; BiDirectional is both.
    /// </summary>
    [Flags]
    public enum aaBindingDirection
    {
        None = 0,
        ReadFromField = 1,
        WriteToField = 2,
        BiDirectional = ReadFromField | WriteToField
    }
}
