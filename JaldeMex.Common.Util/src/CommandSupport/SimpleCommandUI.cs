namespace ElleLix.Visualization.CommandSupport
{
    /// <summary>
    /// A command UI that is only a label.
    /// </summary>
    public class SimpleCommandUI : ICommandUI
    {
        public SimpleCommandUI(string label)
        {
            Label = label;
        }

        public string Label { get; }
    }
}
