namespace ElleLix.Visualization.Graphics.MAModel
{
    /// <summary>
    /// The client side of a model: it receives the changes of the data, properties and alarms the
    /// client subscribed, and the requests to show and hide symbols.
    /// </summary>
    public interface IMADataChange
    {
        void OnPropertyDataChange(PropertyData data);

        void OnExpressionDataChange(ExpressionData data);

        void OnReferenceDataChange(ExpressionData data);

        void OnArchestAAlarmDataChange(ElleLixAlarmData data);

        void OnShowSymbolCallback(DisplayInfo info);

        void OnHideSymbolCallback(HideSymbolInfo info);
    }
}
