namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// An event of a control and the script run on it.
    /// </summary>
    public class ObjectEvent
    {
        public string Name { get; set; }

        public aaScript Script { get; set; }
    }
}
