using System;

namespace ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts
{
    /// <summary>
    /// The settings an alarm view model starts with.
    /// </summary>
    [Serializable]
    public struct InitialConfig
    {
        public ClientMode ClientMode { get; set; }

        public string Query { get; set; }

        public string Filter { get; set; }

        public short MinPriority { get; set; }

        public short MaxPriority { get; set; }

        public int LocaleId { get; set; }

        public bool IsRetainHidden { get; set; }

        /// <summary>
        /// Gets or sets the path of the distributed alarm configuration (alarm_distributed.ini) that resolves the query.
        /// </summary>
        public string AlarmGroupConfigPath { get; set; }
    }
}
