namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// A button: its text on a filled face, without a line.
    /// </summary>
    public class aaButton : aaTextBox
    {
        public aaButton(float x, float y, float width, float height)
            : base(x, y, width, height)
        {
            m_lineStyleData = null;
        }

        public override aaGraphicElementType Type
        {
            get { return aaGraphicElementType.Button; }
        }
    }
}
