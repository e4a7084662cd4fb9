namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
    /// <summary>
    /// One item of a list box, combo box or radio button group: the caption shown, the value it
    /// stands for and its number in the configured list.
    /// </summary>
    public class aaListItem
    {
        public aaListItem(string caption, object value, int id)
        {
            Caption = caption;
            Value = value;
            Id = id;
        }

        public string Caption { get; set; }

        public object Value { get; set; }

        /// <summary>
        /// The caption the user gave the item, kept while the item shows its value as caption.
        /// </summary>
        public string CustomCaption { get; set; }

        public int Id { get; set; }

        public override string ToString()
        {
            return Caption ?? string.Empty;
        }
    }
}
