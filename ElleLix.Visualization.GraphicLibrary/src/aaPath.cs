namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// A closed shape made of the lines and curves it holds.
    /// </summary>
    public class aaPath : aaGroup
    {
        public override aaGraphicElementType Type
        {
            get { return aaGraphicElementType.Path; }
        }
    }
}
