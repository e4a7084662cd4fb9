/*
 * Defines what clients of an alarm list view model use: settings such as query, filter, priority
 * range and locale, the Alarms collection with its change event, acknowledgement of selected
 * alarms, and the hookup that carries runtime values into alarms.
 */
using System;
using System.ComponentModel;

namespace ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts
{
    /// <summary>
    /// The alarm list view model: a query and filter on the alarm manager, the alarms they give and their acknowledgement.
    /// </summary>
    public interface IAlarmControlViewModel : IContract, INotifyPropertyChanged, IDisposable
    {
        event EventHandler<CollectionChangedEventArgs<AlarmModelData>> AlarmCollectionChanged;

        string Query { get; set; }

        ClientMode ClientMode { get; set; }

        bool IsRetainHidden { get; set; }

        short MinPriority { get; set; }

        short MaxPriority { get; set; }

        string Filter { get; set; }

        int LocaleId { get; set; }

        AlarmDataCollection Alarms { get; }

        void InitializeSettings(InitialConfig config);

        void AckSelectedAlarms(string[] selectedAlarmsId, string comment, string operatorName, string operatorNode, string operatorDomain, string operatorFullName);

        /// <summary>
        /// In AlarmControlViewModelBase, OnSubscriberReceiveValueChange drops delivered values
        /// until this has supplied a tag function and a VTQ reader, so register before values can
        /// arrive.
        /// </summary>
        void RegisterRuntimeDataSubscriber(Func<AlarmModelData, string> getSubscribeTagFunc, Func<AlarmModelData, object> modelValueAccessor, Action<object> action, Func<object, VTQ> vtqReader);

        void OnSubscriberReceiveValueChange(string itemReference, object vtqValue, DateTime timestamp, string textValue);
    }
}
