/*
 * Gives containers without a graphic of their own a default IMAContainer. Subclasses implement
 * load, start, stop, navigation and credentials, while the data, subscription, write, alarm and
 * animation members answer with empty or failed results unless overridden. The two-argument Load
 * forwards to the abstract four-argument one. SetOwningObject and SetSubscriptionCallback only
 * store their arguments for subclasses to read.
 */
namespace ElleLix.Visualization.Graphics.MAModel
{
    using System;
    using System.Collections;
    using System.Collections.ObjectModel;

    /// <summary>
    /// The base of the containers that hold no graphic of their own (screens, layouts, the
    /// application instance): they keep the client's subscriber, have no data to read or write,
    /// no alarms and no animations.
    /// </summary>
    public abstract class ContainerBase : IMAContainer
    {
        public IMAProxy Proxy { get; set; }

        public IMADataChange Subscriber { get; private set; }

        public string OwningObject { get; private set; }

        /// <summary>
        /// Splits "Category.Component" into the component, returned, and the category; without a
        /// dot the whole text is the component and the category is empty.
        /// </summary>
        public static string GetComponentAndCategoryName(string component, out string category)
        {
            // For "Plant.Area.Tank" the last dot is at index 10, so the category is "Plant.Area"
            // and "Tank" is returned. With no dot, separator is -1, the category is empty and
            // Substring(0) returns the whole text. A null component throws.
            int separator = component.LastIndexOf('.');
            category = separator < 0 ? string.Empty : component.Substring(0, separator);
            return component.Substring(separator + 1);
        }

        public virtual bool SetLogonInfo(int sessionId, string userInfo, string token)
        {
            return true;
        }

        public void Load(string instance, string symbol)
        {
            // Loads with no owning object and no custom properties.
            this.Load(instance, symbol, null, null);
        }

        public abstract void Load(string instance, string symbol, string owningObject, Collection<CustomPropertyData> customProperties);

        public abstract void Start();

        public abstract bool Stop();

        public abstract string GetNavigationNode(string name);

        public abstract ArrayList GetCredentials(ArrayList keyList);

        public virtual ExpressionData ReadData(string locator)
        {
            // The container holds no data, so each read builds a new result for the locator with
            // an empty value, type Empty and the current local time.
            return new ExpressionData(locator, string.Empty, false, int.MaxValue, DateTime.Now, IwsDataType.Empty);
        }

        public virtual void SetOwningObject(string newOwningObject)
        {
            this.OwningObject = newOwningObject;
        }

        public virtual void SetSubscriptionCallback(IMADataChange clientSubscriber)
        {
            this.Subscriber = clientSubscriber;
        }

        public virtual bool Subscribe(string locator)
        {
            // False tells the caller nothing was subscribed; this class never calls the stored
            // Subscriber itself.
            return false;
        }

        public virtual void SetCustomProperty(Collection<CustomPropertyData> customProperties)
        {
        }

        public virtual WriteOperationResult WriteData(string locator, ExpressionData dataToWrite)
        {
            return new WriteOperationResult(false, "fail");
        }

        public virtual bool AckAlarm(string controlLocator, string alarmId, string comment, string ackUserIdentification, string ackNodeInfo)
        {
            return false;
        }

        public virtual bool AckAlarms(string controlLocator, ArrayList alarmIds, string comment, string ackUserIdentification, string ackNodeInfo)
        {
            return false;
        }

        public virtual void ExecuteAnimation(string locator)
        {
        }

        public virtual string CustomizedRequest(string component, string action, string parameters)
        {
            return string.Empty;
        }

        public virtual bool SubscribeReference(string referenceName)
        {
            return false;
        }

        public virtual WriteOperationResult WriteReference(string referenceName, ExpressionData dataToWrite)
        {
            return new WriteOperationResult(false, "fail");
        }
    }
}
