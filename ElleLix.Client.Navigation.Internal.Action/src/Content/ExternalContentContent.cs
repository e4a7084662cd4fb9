namespace ElleLix.Client.ViewApp.CommonTypes
{
    /// <summary>
    /// A content from outside the application, such as a web page.
    /// </summary>
    public class ExternalContentContent : Content
    {
    }
}
