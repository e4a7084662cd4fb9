using ElleLix.Visualization.Services.RuntimeData.TableBase;
using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;
using ElleLix.Visualization.Graphics.Model;

namespace ElleLix.Visualization.Graphics.MAModel
{
    /// <summary>
    /// Data change class for custom properties.
    /// </summary>
    public class MACustomPropertyDataChange : IDataChange
    {
        #region Public Automatic Properties

        /// <summary>
        /// Locator name.
        /// </summary>
        public string Locator
        {
            get;
            set;
        }

        /// <summary>
        /// Get or set the custom property info.
        /// </summary>
        public CustomProperty CustomPropertyInfo
        {
            get;
            set;
        }

        #endregion Public Automatic Properties

        #region Public methods

        /// <summary>
        /// Data change callback.
        /// </summary>
        /// <param name="priority">Priority of the data change.</param>
        public void OnDataChange(ChangePriority priority = default(ChangePriority))
        {
            // The priority argument is ignored. CustomPropertyInfo must be non-null by now, or a
            // NullReferenceException is thrown. The saved expression is passed, not a current
            // value.
            this.callback.OnCustomPropertyDataChange(
                   this.Locator,
                   this.CustomPropertyInfo.Name,
                   this.expression);
        }

        #endregion Public methods

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="locator">Custom Property locator.</param>
        /// <param name="expression"> Custom property RDX.</param>
        /// <param name="callback">Display container that holds this custom property.</param>
        /// <param name="customPropertyInfo">Custom property info</param>
        public MACustomPropertyDataChange(
            string locator,
            Expression expression,
            MADisplayContainer callback,
            CustomProperty customPropertyInfo)
        {
            // Nothing is null-checked here. callback and customPropertyInfo must be set before
            // OnDataChange runs, because only that call uses them.
            this.Locator = locator;
            this.expression = expression;
            this.callback = callback;
            this.CustomPropertyInfo = customPropertyInfo;
        }

        #endregion Constructors

        #region Private members

        /// <summary>
        /// Callback into graphic view model with the Data change object
        /// </summary>
        MADisplayContainer callback;

        /// <summary>
        /// Expression.
        /// It's saved because the custom property value
        /// is based on the Expession (OnReferenceDataChange).
        /// </summary>
        Expression expression;

        #endregion
    }
}
