namespace ElleLix.Visualization.Graphics.MAModel
{
    using System.Globalization;
    using ElleLix.Visualization.Graphics.Model;

    /// <summary>
    /// The renderer of a trend client element: it sends each new value of a trend to the client.
    /// </summary>
    public class TrendControlRender : VirtualElementRender
    {
        public TrendControlRender(GraphicElement ge, MADisplayContainer displayContainer)
            : base(ge, displayContainer)
        {
        }

        /// <summary>
        /// Sends the value of trend <paramref name="valueNumber"/> as the element's VALUE&lt;n&gt; property.
        /// </summary>
        public void NotifyTrendDataCollectionChange(int valueNumber, string value)
        {
            this.NotifyPropertyChanged(this.GraphicElement.GetHierarchyNameForScript() + ".VALUE" + valueNumber.ToString(CultureInfo.InvariantCulture), IwsDataType.String, value);
        }
    }
}
