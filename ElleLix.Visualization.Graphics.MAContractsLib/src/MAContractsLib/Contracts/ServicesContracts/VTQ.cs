using System;

namespace ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts
{
    /// <summary>
    /// A runtime value with its time stamp and quality.
    /// </summary>
    [Serializable]
    public struct VTQ
    {
        public object Value { get; set; }

        public DateTime Timestamp { get; set; }

        public int Quality { get; set; }
    }
}
