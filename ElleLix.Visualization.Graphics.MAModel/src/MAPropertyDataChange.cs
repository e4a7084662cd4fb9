namespace ElleLix.Visualization.Graphics.MAModel
{
    using ElleLix.Visualization.Graphics.Model;
    using ElleLix.Visualization.Services.RuntimeData.TableBase;

    /// <summary>
    /// Data change class for element properties: it hands each change of the property to the
    /// display container under the property's name.
    /// </summary>
    public class MAPropertyDataChange : IDataChange
    {
        private readonly string propertyName;
        private readonly ElementPropertyReference property;
        private readonly MADisplayContainer callback;

        public MAPropertyDataChange(string propertyName, ElementPropertyReference property, MADisplayContainer callback)
        {
            this.propertyName = propertyName;
            this.property = property;
            this.callback = callback;
        }

        public void OnDataChange(ChangePriority priority = default(ChangePriority))
        {
            this.callback.OnPropertyDataChange(this.propertyName, this.property);
        }
    }
}
