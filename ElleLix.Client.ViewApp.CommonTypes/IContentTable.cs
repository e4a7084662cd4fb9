namespace ElleLix.Client.ViewApp.CommonTypes
{
    /// <summary>
    /// The contents of a navigation model, each at an index that actions store in place of the content.
    /// </summary>
    public interface IContentTable
    {
        /// <summary>
        /// The content at the index; null when there is none.
        /// </summary>
        Content GetContent(int index);

        /// <summary>
        /// The index of the content; -1 when the table does not hold it.
        /// </summary>
        int GetIndex(Content content);
    }
}
