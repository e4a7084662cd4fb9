/*
 * Holds one snapshot of a runtime value for display: a locator, the value as text, a good-status
 * flag, a numeric status, a timestamp and a type tag. The constructors that take an Expression
 * copy status, timestamp and value text from it. They then turn the expression's value type into
 * the tag through ConvertDataType. Every field can also be read or replaced later through a plain
 * property.
 */
using ElleLix.Client.RuntimeData;
using DataType = ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport.DataType;
namespace ElleLix.Visualization.Graphics.MAModel
{
    using System;
    using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;

    /// <summary>
    /// Class to handle runtime data.
    /// </summary>
    public class ExpressionData
    {
        #region Fields
        /// <summary>
        /// Backs the IwsDataType property; ConvertDataType also writes it.
        /// </summary>
        private IwsDataType dataType;

        private bool isStatusGood;
        private string locator;
        private int status;
        private DateTime timestamp;

        /// <summary>
        /// The value is passed as a string to support various types including fixed values.
        /// </summary>
        private string value;
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves every field at its default: null strings, false, zero status, DateTime.MinValue
        /// and the enum's zero value.
        /// </summary>
        public ExpressionData()
        {
        }

        /// <summary>
        /// Passes the expression's own ValueAsString as the fixed value. If that text is null, the
        /// next constructor stores an empty string instead.
        /// </summary>
        public ExpressionData(string locator, Expression expression)
            : this(locator, expression, expression.ExpressionValue.ValueAsString)
        {
        }

        /// <summary>
        /// A null fixed value becomes an empty string, and any other value is stored through
        /// ToString, so 5 becomes "5". The type is passed as Empty only as a placeholder.
        /// </summary>
        public ExpressionData(string locator, Expression expression, object fixedValue)
            : this(locator, fixedValue != null ? fixedValue.ToString() : string.Empty,
                expression.IsStatusGood, expression.Status,
                expression.ExpressionVTS.Timestamp, IwsDataType.Empty)
        {
            // Runs after the chained constructor has stored Empty, so this call decides the final
            // type tag.
            this.ConvertDataType(expression.ExpressionValue.DataType);
        }

        public ExpressionData(string locator, string value,
            bool isStatusGood, int status, DateTime timestamp, IwsDataType dataType)
        {
            this.locator = locator;
            this.value = value;
            this.isStatusGood = isStatusGood;
            this.status = status;
            this.timestamp = timestamp;
            this.dataType = dataType;
        }
        #endregion

        #region Properties
        public string Locator
        {
            get { return this.locator; }
            set { this.locator = value; }
        }

        public string Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        public bool IsStatusGood
        {
            get { return this.isStatusGood; }
            set { this.isStatusGood = value; }
        }

        public int Status
        {
            get { return this.status; }
            set { this.status = value; }
        }

        public DateTime Timestamp
        {
            get { return this.timestamp; }
            set { this.timestamp = value; }
        }

        public IwsDataType IwsDataType
        {
            get { return this.dataType; }
            set { this.dataType = value; }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Maps the runtime value type onto the tag. Float and Double both become Real, so the
        /// stored tag no longer tells them apart. Date becomes DateTime.
        /// </summary>
        public void ConvertDataType(DataType dataType)
        {
            switch (dataType)
            {
                case ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport.DataType.Boolean:
                    this.dataType = IwsDataType.Boolean;
                    break;
                case ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport.DataType.Integer:
                    this.dataType = IwsDataType.Int;
                    break;
                case ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport.DataType.Integer_Unsigned:
                    this.dataType = IwsDataType.UInt;
                    break;
                case ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport.DataType.Long:
                    this.dataType = IwsDataType.Int64;
                    break;
                case ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport.DataType.Long_Unsigned:
                    this.dataType = IwsDataType.UInt64;
                    break;
                case ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport.DataType.Date:
                    this.dataType = IwsDataType.DateTime;
                    break;
                case ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport.DataType.Float:
                case ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport.DataType.Double:
                    this.dataType = IwsDataType.Real;
                    break;
                case ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport.DataType.String:
                    this.dataType = IwsDataType.String;
                    break;
                // Any type without its own case is tagged String, the same as String itself.
                default:
                    this.dataType = IwsDataType.String;
                    break;
            }
        }
        #endregion
    }
}
