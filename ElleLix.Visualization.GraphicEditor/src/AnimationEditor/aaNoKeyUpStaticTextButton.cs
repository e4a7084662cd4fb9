namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Static text button of a grid cell: it swallows the Tab key-up, which would otherwise reach
    /// the grid after the focus has already moved on.
    /// </summary>
    public class aaNoKeyUpStaticTextButton : aaStaticTextButton
    {
        public aaNoKeyUpStaticTextButton()
        {
            m_ignoreKeyUp = true;
        }
    }
}
