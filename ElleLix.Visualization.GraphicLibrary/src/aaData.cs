namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Globalization;
    using ElleLix.Visualization.GraphicLibraryPublic;

    /// <summary>
    /// A value of one of the library's data types with its quality and time stamp. Each typed
    /// accessor converts the stored value to that type; each typed setter stores a value of that
    /// type.
    /// </summary>
    public class aaData : IDisposable, ICloneable
    {
        private object m_value;
        private aaDataType m_dataType = aaDataType.Unknown;

        public aaData()
        {
        }

        public aaData(object value)
        {
            SetValue(value);
        }

        /// <summary>
        /// The culture numbers and times are read and written with when regional settings apply.
        /// </summary>
        public static CultureInfo UserDefaultCultureInfo
        {
            get { return CultureInfo.CurrentCulture; }
        }

        /// <summary>
        /// The localized name of a data type.
        /// </summary>
        public static string GetResourceString(aaDataType dataType)
        {
            string text = aaGraphicLibraryResource.GetString("DataType." + dataType.ToString());
            return text ?? dataType.ToString();
        }

        public aaDataType DataType
        {
            get { return m_dataType; }
        }

        public object Value
        {
            get { return m_value; }
        }

        public bool IsEmpty
        {
            get { return m_value == null; }
        }

        public bool IsArray
        {
            get { return m_value is Array; }
        }

        /// <summary>
        /// The number format numbers are written with in expressions (the invariant one).
        /// </summary>
        public static readonly NumberFormatInfo NUMBER_INFO = NumberFormatInfo.InvariantInfo;

        /// <summary>
        /// The number of elements of an array value; 0 for a value that is not an array.
        /// </summary>
        public int ArraySize
        {
            get { Array array = m_value as Array; return array != null ? array.Length : 0; }
        }

        /// <summary>
        /// The element of an array value at the given index.
        /// </summary>
        public object GetArrayElement(int index)
        {
            return ((Array)m_value).GetValue(index);
        }

        public OpcQualityMask Quality { get; set; } = OpcQualityMask.StatusGood;

        public DateTime TimeStamp { get; set; }

        public bool HasValidTimeStamp
        {
            get { return TimeStamp != DateTime.MinValue; }
        }

        /// <summary>
        /// True for a value an attribute keeps and hands out again on each read.
        /// </summary>
        public bool IsCachedValue { get; set; }

        public bool Boolean
        {
            get
            {
                string text = m_value as string;
                if (text != null)
                {
                    double number;
                    if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                        return number != 0;
                    return bool.Parse(text.Trim());
                }
                return Convert.ToBoolean(m_value, CultureInfo.InvariantCulture);
            }
            set { Set(value, aaDataType.Boolean); }
        }

        public int Integer
        {
            get { return m_value is bool ? ((bool)m_value ? 1 : 0) : Convert.ToInt32(m_value, CultureInfo.InvariantCulture); }
            set { Set(value, aaDataType.Integer); }
        }

        public float Float
        {
            get
            {
                if (m_value is bool)
                    return (bool)m_value ? 1f : 0f;
                float value = Convert.ToSingle(m_value, CultureInfo.InvariantCulture);
                // A number beyond the float range does not fit, as parsing it from text tells.
                if (float.IsInfinity(value) && !double.IsInfinity(Convert.ToDouble(m_value, CultureInfo.InvariantCulture)))
                    throw new OverflowException();
                return value;
            }
            set { Set(value, aaDataType.Float); }
        }

        public double Double
        {
            get { return m_value is bool ? ((bool)m_value ? 1d : 0d) : Convert.ToDouble(m_value, CultureInfo.InvariantCulture); }
            set { Set(value, aaDataType.Double); }
        }

        public string String
        {
            get
            {
                if (m_value == null)
                    return string.Empty;
                IFormattable formattable = m_value as IFormattable;
                return formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : m_value.ToString();
            }
            set { Set(value, aaDataType.String); }
        }

        /// <summary>
        /// The value as text in the user's regional settings.
        /// </summary>
        public string InternationalizedString
        {
            get
            {
                IFormattable formattable = m_value as IFormattable;
                return formattable != null ? formattable.ToString(null, UserDefaultCultureInfo) : String;
            }
            set { Set(value, aaDataType.InternationalizedString); }
        }

        public DateTime Time
        {
            get
            {
                string text = m_value as string;
                return text != null ? DateTime.Parse(text, CultureInfo.InvariantCulture) : Convert.ToDateTime(m_value, CultureInfo.InvariantCulture);
            }
            set { Set(value, aaDataType.Time); }
        }

        public TimeSpan ElapsedTime
        {
            get
            {
                if (m_value is TimeSpan)
                    return (TimeSpan)m_value;
                string text = m_value as string;
                if (text != null)
                    return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
                return TimeSpan.FromSeconds(Convert.ToDouble(m_value, CultureInfo.InvariantCulture));
            }
            set { Set(value, aaDataType.ElapsedTime); }
        }

        public object CustomEnum
        {
            get { return m_value; }
            set { Set(value, aaDataType.Enum); }
        }

        /// <summary>
        /// Copies value, type, quality and time stamp into the given data.
        /// </summary>
        public void Copy(aaData destination)
        {
            if (destination == null)
                return;
            destination.m_value = m_value;
            destination.m_dataType = m_dataType;
            destination.Quality = Quality;
            destination.TimeStamp = TimeStamp;
        }

        public aaData Clone()
        {
            aaData copy = new aaData();
            Copy(copy);
            copy.IsCachedValue = IsCachedValue;
            return copy;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        public void Dispose()
        {
            m_value = null;
        }

        public override string ToString()
        {
            return String;
        }

        private void Set(object value, aaDataType dataType)
        {
            m_value = value;
            m_dataType = dataType;
        }

        private void SetValue(object value)
        {
            if (value is bool) Set(value, aaDataType.Boolean);
            else if (value is int || value is short || value is long) Set(Convert.ToInt32(value, CultureInfo.InvariantCulture), aaDataType.Integer);
            else if (value is float) Set(value, aaDataType.Float);
            else if (value is double) Set(value, aaDataType.Double);
            else if (value is DateTime) Set(value, aaDataType.DateTime);
            else if (value is TimeSpan) Set(value, aaDataType.TimeSpan);
            else if (value is Enum) Set(value, aaDataType.Enum);
            else if (value is string) Set(value, aaDataType.String);
            else Set(value, aaDataType.Unknown);
        }
    }
}
