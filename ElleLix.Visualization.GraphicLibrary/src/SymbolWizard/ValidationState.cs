namespace ElleLix.Visualization.GraphicLibrary.SymbolWizard
{
    /// <summary>
    /// The result of checking a wizard layer name: valid, or the first rule it breaks.
    /// </summary>
    public enum ValidationState
    {
        Success,
        Empty,
        InvalidLength,
        Duplicate,
        InvalidCharacter,
        NoAlpha
    }
}
