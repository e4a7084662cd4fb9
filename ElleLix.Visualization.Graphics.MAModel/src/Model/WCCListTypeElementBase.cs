namespace ElleLix.Visualization.Graphics.Model
{
    using System.Collections.ObjectModel;
    using System.Xml.Linq;
    using ElleLix.Visualization.Graphics.CoreTypes;

    /// <summary>
    /// The base of the list controls (list box, drop-down list): their items and text.
    /// </summary>
    public abstract class WCCListTypeElementBase : GraphicElement, ISupportText
    {
        protected WCCListTypeElementBase(ElementType graphicType, XElement node)
            : base(graphicType, node)
        {
        }

        public ObservableCollection<GRMListItem> ListItems { get; } = new ObservableCollection<GRMListItem>();

        public string Text { get; set; }

        public string FormattedText { get; set; }

        public string TextFormat { get; set; }
    }
}
