namespace ElleLix.Visualization.Graphics.MAModel
{
    using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;

    /// <summary>
    /// A change of the alarms an alarm control shows, sent to the client: the control's locator,
    /// the alarm, and whether it was added, changed or removed at which index.
    /// </summary>
    public class ElleLixAlarmData
    {
        public ElleLixAlarmData(string controlLocator, CollectionChangedItem<AlarmModelData> change)
        {
            this.ControlLocator = controlLocator;
            this.Alarm = change.Item;
            this.Operation = change.Operation;
            this.Index = change.Index;
        }

        public string ControlLocator { get; }

        public AlarmModelData Alarm { get; }

        public CollectionChangedType Operation { get; }

        public int Index { get; }
    }
}
