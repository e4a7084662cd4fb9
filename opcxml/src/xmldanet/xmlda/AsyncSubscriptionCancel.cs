using System;
using System.Xml;

namespace xmldanet.xmlda
{
	/// <summary>
	/// The gateway's SubscriptionCancel, as the delegate an asynchronous call runs.
	/// </summary>
	internal delegate void aSubscriptionCancel(string ServerSubHandle, ref string ClientRequestHandle);

	/// <summary>
	/// Runs the gateway's SubscriptionCancel asynchronously. The returned result carries the aSubscriptionCancel
	/// delegate as its AsyncState, whose EndInvoke gives the reply.
	/// </summary>
	internal class AsyncSubscriptionCancel
	{
		private opcxml.daGateway gateway;

		internal AsyncSubscriptionCancel(opcxml.daGateway gateway)
		{
			this.gateway = gateway;
		}

		internal IAsyncResult beginSubscriptionCancel(string ServerSubHandle, ref string ClientRequestHandle, AsyncCallback callback, object asyncState)
		{
			aSubscriptionCancel call = new aSubscriptionCancel(gateway.SubscriptionCancel);
			return call.BeginInvoke(ServerSubHandle, ref ClientRequestHandle, callback, call);
		}
	}
}
