namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// How typed characters are echoed by a user input dialog.
    /// </summary>
    public enum eEchoCharacterType
    {
        Yes,
        No,
        Password
    }
}
