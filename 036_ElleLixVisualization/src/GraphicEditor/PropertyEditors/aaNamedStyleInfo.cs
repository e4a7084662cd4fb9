namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// A named style as the editor lists it: its id and its name.
    /// </summary>
    public class aaNamedStyleInfo
    {
        public ushort Id { get; set; }

        public string Name { get; set; }
    }
}
