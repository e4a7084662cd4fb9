namespace ElleLix.Visualization.Graphics.Model
{
    using System.Xml.Linq;

    /// <summary>
    /// An alarm list: the alarms of its Query (alarm providers and groups), within MinPriority and
    /// MaxPriority, passing its Filter.
    /// </summary>
    public class AlarmClientElement : GraphicElement
    {
        public AlarmClientElement(XElement node)
            : base(ElementType.AlarmClientElement, node)
        {
            this.Query = (string)node.Attribute("Query");
            this.Filter = (string)node.Attribute("Filter");
            this.MinPriority = (short?)(int?)node.Attribute("MinPriority") ?? 1;
            this.MaxPriority = (short?)(int?)node.Attribute("MaxPriority") ?? 999;
        }

        public string Query { get; }

        public string Filter { get; }

        public short MinPriority { get; }

        public short MaxPriority { get; }
    }
}
