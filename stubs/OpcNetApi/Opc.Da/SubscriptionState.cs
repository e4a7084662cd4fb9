// Stand-in for Opc.Da.SubscriptionState (OPC Foundation .NET API): name, handles, active state, update rate and deadband of a subscription.
namespace Opc.Da
{
    public class SubscriptionState
    {
        public string Name { get; set; }
        public object ClientHandle { get; set; }
        public object ServerHandle { get; set; }
        public bool Active { get; set; }
        public int UpdateRate { get; set; }
        public float Deadband { get; set; }

        public SubscriptionState Clone()
        {
            return (SubscriptionState)MemberwiseClone();
        }
    }
}
