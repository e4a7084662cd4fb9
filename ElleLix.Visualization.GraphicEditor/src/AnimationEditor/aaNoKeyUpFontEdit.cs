namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// The font field of a truth table grid cell: its font button swallows the Tab key-up, which
    /// would otherwise reach the grid after the focus has already moved on.
    /// </summary>
    public class aaNoKeyUpFontEdit : aaFontEdit
    {
        public aaNoKeyUpFontEdit()
        {
            IgnoreKeyUp = true;
        }
    }
}
