namespace ElleLix.Visualization.Graphics.SymbolsMetadata
{
    /// <summary>
    /// What the application knows of a symbol: the name of the graphic that defines it.
    /// </summary>
    public class SymbolMetadata
    {
        public SymbolMetadata(string name, string definingSymbolName)
        {
            this.Name = name;
            this.DefiningSymbolName = definingSymbolName;
        }

        public string Name { get; }

        public string DefiningSymbolName { get; }
    }
}
