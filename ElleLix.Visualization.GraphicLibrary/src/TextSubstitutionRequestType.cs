namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Whether a substitution replaces plain text or tag references.
    /// </summary>
    public enum TextSubstitutionRequestType
    {
        Text,
        Tag
    }
}
