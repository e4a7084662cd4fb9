namespace ElleLix.Client.ViewApp.CommonTypes
{
    /// <summary>
    /// A symbol shown in a pane.
    /// </summary>
    public class SymbolContent : Content
    {
        public SymbolContent()
        {
            this.ContentType = ContentType.Embedded;
        }
    }
}
