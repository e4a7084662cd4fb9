/*
 * Declares the operations a remote client calls on a model: set logon and owning object, load an
 * instance's symbol, register the IMADataChange callback, start and stop. It then reads,
 * subscribes and writes data or references, acknowledges alarms, runs animations and passes custom
 * requests. ContainerBase implements it for containers without a graphic, answering the data
 * members with empty or failed results.
 */
namespace ElleLix.Visualization.Graphics.MAModel
{
    using System.Collections;
    using System.Collections.ObjectModel;

    /// <summary>
    /// A model a remote client works with: a display, symbol, layout or screen loaded for it, its
    /// data, subscriptions, alarms and animations.
    /// </summary>
    public interface IMAContainer
    {
        IMAProxy Proxy { get; set; }

        bool SetLogonInfo(int sessionId, string userInfo, string token);

        /// <summary>
        /// ContainerBase forwards this form with a null owning object and null custom properties.
        /// </summary>
        void Load(string instance, string symbol);

        void Load(string instance, string symbol, string owningObject, Collection<CustomPropertyData> customProperties);

        ExpressionData ReadData(string locator);

        void SetOwningObject(string newOwningObject);

        void SetSubscriptionCallback(IMADataChange clientSubscriber);

        void Start();

        bool Stop();

        bool Subscribe(string locator);

        void SetCustomProperty(Collection<CustomPropertyData> customProperties);

        WriteOperationResult WriteData(string locator, ExpressionData dataToWrite);

        bool AckAlarm(string controlLocator, string alarmId, string comment, string ackUserIdentification, string ackNodeInfo);

        bool AckAlarms(string controlLocator, ArrayList alarmIds, string comment, string ackUserIdentification, string ackNodeInfo);

        void ExecuteAnimation(string locator);

        string GetNavigationNode(string name);

        string CustomizedRequest(string component, string action, string parameters);

        bool SubscribeReference(string referenceName);

        WriteOperationResult WriteReference(string referenceName, ExpressionData dataToWrite);
    }
}
