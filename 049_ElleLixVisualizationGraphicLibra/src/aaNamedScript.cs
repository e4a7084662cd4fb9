namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// A script of a symbol that has a name of its own.
    /// </summary>
    public class aaNamedScript
    {
        public aaNamedScript(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public aaScript Script { get; set; }
    }
}
