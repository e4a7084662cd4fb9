namespace ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport
{
    using System;

    /// <summary>
    /// Value, timestamp and status of a runtime reference or attribute.
    /// </summary>
    public class VTS
    {
        public VTS()
        {
        }

        public VTS(DataValue value)
        {
            this.ValueInternal = value;
        }

        public DataValue ValueInternal { get; set; }

        public DateTime TimestampInternal { get; set; }

        /// <summary>
        /// Gets the value; null when none was set.
        /// </summary>
        public DataValue Value => this.ValueInternal;

        public DateTime Timestamp => this.TimestampInternal;

        /// <summary>
        /// Gets or sets the quality status of the value.
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// Gets or sets the status of the last write of this value.
        /// </summary>
        public int WriteStatus { get; set; }
    }
}
