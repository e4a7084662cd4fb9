using System;
using System.Collections.Concurrent;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using ElleLix.Visualization.Graphics.MAContractsLib;
using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;
using ElleLix.Visualization.Graphics.ModelProxyLibrary;

namespace ModelProxyClientExample
{
    /// <summary>
    /// The client's part of the alarm model service: creates an alarm view model on the server, sets its query,
    /// takes the alarms the server pushes, acknowledges the first one, sees the acknowledgement come back and
    /// destroys the model.
    /// Usage: ModelProxyClientExample net.tcp://127.0.0.1:55701/ModelProxy/IAlarmControlViewModel query
    /// </summary>
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class Program : IModelProxyCallback
    {
        private readonly BlockingCollection<CollectionChangedItem<AlarmModelData>> changes = new BlockingCollection<CollectionChangedItem<AlarmModelData>>();
        private IModelProxy proxy;

        public static int Main(string[] args)
        {
            return new Program().Run(args[0], args[1]) ? 0 : 1;
        }

        public void OnPushChangedItems(byte[] changedItemsBytes)
        {
            // Mono's WCF hands the reply of this call to whichever receive of the service waits first. A pull sent
            // before the reply takes the service's own receive, so the reply reaches the push that waits for it.
            // The changes are taken up once the pull is answered, so the client never has two calls out at once.
            ThreadPool.QueueUserWorkItem(_ => this.Take(changedItemsBytes, this.proxy.PullingChanges()));
            Thread.Sleep(100);
        }

        private void Take(byte[] changedItemsBytes, byte[] pulledBytes)
        {
            Console.WriteLine("Pulled " + pulledBytes.DeserializeBytes<ModelChangeItem[]>().Length + " change(s); the service pushes them.");
            foreach (ModelChangeItem item in changedItemsBytes.DeserializeBytes<ModelChangeItem[]>())
            {
                foreach (var change in item.Value as CollectionChangedItem<AlarmModelData>[] ?? new CollectionChangedItem<AlarmModelData>[0])
                {
                    Console.WriteLine(change.Operation + " " + change.Item.AlarmName + " " + change.Item.State + " value " + change.Item.Value + " id " + change.Item.AlarmID);
                    this.changes.Add(change);
                }
            }
        }

        private bool Run(string address, string query)
        {
            var factory = new DuplexChannelFactory<IModelProxy>(new InstanceContext(this), new NetTcpBinding(SecurityMode.None), new EndpointAddress(address));
            try
            {
                this.proxy = factory.CreateChannel();
                this.proxy.CreateInstance("alarms", typeof(IAlarmControlViewModel).Name);
                this.proxy.PullingChanges(); // in push mode a pull gives no changes; this first one readies the pulls above
                this.proxy.SetPropertyValue("alarms", "Query", query.SerializeBytes());
                AlarmModelData alarm = this.WaitFor(c => c.Operation == CollectionChangedType.Add);
                if (alarm == null)
                {
                    Console.WriteLine("No alarm arrived.");
                    return false;
                }

                var ack = new object[] { new[] { alarm.AlarmID.ToString() }, "seen", "operator", Environment.MachineName, null, null };
                Console.WriteLine("Ack " + alarm.AlarmName + ": " + ((byte[])this.proxy.InvokeMethod("alarms", "AckSelectedAlarms", ack.SerializeBytes())).DeserializeBytes());
                bool acked = this.WaitFor(c => c.Item.AlarmID == alarm.AlarmID && c.Item.State == AlarmState.AckAlm) != null;
                Console.WriteLine(acked ? alarm.AlarmName + " is acknowledged." : "The acknowledgement did not come back.");
                this.proxy.DestroyInstance("alarms");
                return acked;
            }
            finally
            {
                // Mono's net.tcp session never completes its close handshake, so the session ends by abort.
                factory.Abort();
            }
        }

        private AlarmModelData WaitFor(Func<CollectionChangedItem<AlarmModelData>, bool> isWanted)
        {
            CollectionChangedItem<AlarmModelData> change;
            while (this.changes.TryTake(out change, 10000))
            {
                if (isWanted(change))
                {
                    return change.Item;
                }
            }

            return null;
        }
    }
}
