using System.IO;

namespace ElleLix.Client.Navigation.Internal.Action
{
    /// <summary>
    /// The rest of <see cref="ShowContentActionInternal"/>: reading the fields of version 10 and later.
    /// </summary>
    public partial class ShowContentActionInternal
    {
        /// <summary>
        /// Reads what Save writes last, the index of the content in the model's content table, and takes that
        /// content.
        /// </summary>
        private void LoadVersion10(BinaryReader reader)
        {
            this.ContentIndex = reader.ReadInt32();
            this.Content = this.GetContentByIndex(this.ContentIndex);
        }
    }
}
