namespace ElleLix.Client.RuntimeData
{
    using System;
    using System.Globalization;

    /// <summary>
    /// A runtime value and its conversions. The conversions follow the current culture, and a
    /// value that does not convert throws the exception of <see cref="Convert"/>.
    /// </summary>
    public class Value
    {
        protected Value(object value)
        {
            this.ValueAsObject = value;
        }

        /// <summary>
        /// Gets the value as it is held.
        /// </summary>
        public object ValueAsObject { get; }

        /// <summary>
        /// Gets the value as it is held; the same as <see cref="ValueAsObject"/>.
        /// </summary>
        public object RawValue => this.ValueAsObject;

        /// <summary>
        /// Gets a value indicating whether no value is held.
        /// </summary>
        public bool IsEmpty => this.ValueAsObject == null;

        /// <summary>
        /// Gets the value as text; booleans read "true" and "false", and no value reads as an empty string.
        /// </summary>
        public string ValueAsString
        {
            get
            {
                if (this.ValueAsObject is bool flag)
                {
                    return flag ? "true" : "false";
                }

                return Convert.ToString(this.ValueAsObject, CultureInfo.CurrentCulture);
            }
        }

        public bool ValueAsBool => Convert.ToBoolean(this.ValueAsObject, CultureInfo.CurrentCulture);

        public int ValueAsInt32 => Convert.ToInt32(this.ValueAsObject, CultureInfo.CurrentCulture);

        public float ValueAsFloat => Convert.ToSingle(this.ValueAsObject, CultureInfo.CurrentCulture);

        public double ValueAsDouble => Convert.ToDouble(this.ValueAsObject, CultureInfo.CurrentCulture);

        public DateTime ValueAsDateTime => Convert.ToDateTime(this.ValueAsObject, CultureInfo.CurrentCulture);
    }
}
