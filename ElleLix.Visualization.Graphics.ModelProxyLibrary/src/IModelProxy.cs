/*
 * Defines the session-based WCF contract for creating model instances by id, setting properties,
 * invoking methods and pulling serialized changes. It also defines a callback through which the
 * service pushes changes to the client.
 */
using System;
using System.ServiceModel;

namespace ElleLix.Visualization.Graphics.ModelProxyLibrary
{
    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IModelProxyCallback))]
    public interface IModelProxy : IDisposable
    {
        [OperationContract]
        bool CreateInstance(string modelId, string typeName, params object[] parameters);

        [OperationContract]
        void DestroyInstance(string modelId);

        [OperationContract]
        void SetPropertyValue(string modelId, string propertyName, Object propertyValue);

        [OperationContract]
        object InvokeMethod(string modelId, string methodName, params object[] parameters);

        [OperationContract]
        byte[] PullingChanges();

        [OperationContract]
        void Initialize();

        [OperationContract]
        void Terminate();
    }

    public interface IModelProxyCallback
    {
        /// <summary>
        /// Two-way, so the service waits for the client's reply before continuing.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        void OnPushChangedItems(byte[] changedItemsBytes);
    }
}
