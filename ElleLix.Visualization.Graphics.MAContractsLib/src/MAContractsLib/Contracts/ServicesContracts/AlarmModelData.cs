using System;
using System.Reflection;

namespace ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts
{
    /// <summary>
    /// The alarm as the model hands it to its clients: a copy of the view model's own AlarmData.
    /// </summary>
    [Serializable]
    public class AlarmModelData : AlarmData
    {
        /// <summary>
        /// Copies every readable and writable property of the alarm data, ids included.
        /// </summary>
        public void SetFromAlarmData(AlarmData data)
        {
            foreach (PropertyInfo property in typeof(AlarmData).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.CanWrite)
                {
                    property.SetValue(this, property.GetValue(data, null), null);
                }
            }
        }
    }
}
