namespace ElleLix.Visualization.Graphics.CoreTypes
{
    /// <summary>
    /// An item of a list control: the caption shown and the value it stands for.
    /// </summary>
    public class GRMListItem
    {
        public string Caption { get; set; }

        public string Value { get; set; }
    }
}
