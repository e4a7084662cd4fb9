namespace ElleLix.Visualization.Graphics.MAModel
{
    using ElleLix.Client.HostConfig;
    using ElleLix.Visualization.Graphics.MAContractsLib;
    using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;
    using ElleLix.Visualization.Graphics.MACommon;
    using ElleLix.Visualization.Graphics.Model;
    using ElleLix.Visualization.Graphics.ModelProxyLibrary;

    /// <summary>
    /// The renderer of an alarm control: an alarm view model of the control's query, filter and
    /// priorities, on a thread of its own. Each change of its alarms goes to the client, and the
    /// client's acknowledgements go to the alarm manager through it.
    /// </summary>
    public class AlarmControlRenderer : VirtualElementRender
    {
        private readonly ThreadSynchronizationContext context;
        private readonly IAlarmControlViewModel viewModel;

        public AlarmControlRenderer(AlarmClientElement element, MADisplayContainer container)
            : base(element, container)
        {
            this.context = new ThreadSynchronizationContext();
            this.viewModel = ClientFactory.Create<IAlarmControlViewModel>(false, this.context, this.context.SyncThread);
            this.viewModel.AlarmCollectionChanged += this.OnAlarmCollectionChanged;
            this.viewModel.InitializeSettings(new InitialConfig
            {
                ClientMode = ClientMode.TableView,
                Query = element.Query,
                Filter = element.Filter,
                MinPriority = element.MinPriority,
                MaxPriority = element.MaxPriority,
                LocaleId = MAApp.LocalId,
                AlarmGroupConfigPath = HostConfiguration.Instance != null ? HostConfiguration.Instance.GetPath("AlarmGroupConfigPath") : null,
            });
        }

        /// <summary>
        /// Acknowledges the alarms of the given ids for the operator.
        /// </summary>
        public void AckAlarm(string[] alarmIds, string comment, string operatorName, string operatorNode, string operatorDomain, string operatorFullName)
        {
            this.viewModel.AckSelectedAlarms(alarmIds, comment, operatorName, operatorNode, operatorDomain, operatorFullName);
        }

        protected override void DisposeManaged()
        {
            this.viewModel.AlarmCollectionChanged -= this.OnAlarmCollectionChanged;
            this.viewModel.Dispose();
            this.context.Dispose();
        }

        private void OnAlarmCollectionChanged(object sender, CollectionChangedEventArgs<AlarmModelData> e)
        {
            string locator = this.GraphicElement.GetHierarchyNameForScript();
            foreach (CollectionChangedItem<AlarmModelData> change in e.ChangedItems)
            {
                this.DisplayContainer.WrapperOnAlarmDataChange(new ElleLixAlarmData(locator, change));
            }
        }
    }
}
