using System;
using System.Xml;

namespace xmldanet.xmlda
{
	/// <summary>
	/// The gateway's SubscriptionPolledRefresh, as the delegate an asynchronous call runs.
	/// </summary>
	internal delegate ReplyBase aSubscriptionPolledRefresh(RequestOptions Options, string[] ServerSubHandles, DateTime HoldTime, bool HoldTimeSpecified, int WaitTime, bool ReturnAllItems, out string[] InvalidServerSubHandles, out SubscribePolledRefreshReplyItemList[] RItemList, out OPCError[] Errors, out bool DataBufferOverflow);

	/// <summary>
	/// Runs the gateway's SubscriptionPolledRefresh asynchronously. The returned result carries the aSubscriptionPolledRefresh
	/// delegate as its AsyncState, whose EndInvoke gives the reply.
	/// </summary>
	internal class AsyncSubscriptionPolledRefresh
	{
		private opcxml.daGateway gateway;

		internal AsyncSubscriptionPolledRefresh(opcxml.daGateway gateway)
		{
			this.gateway = gateway;
		}

		internal IAsyncResult beginPoll(RequestOptions Options, string[] ServerSubHandles, DateTime HoldTime, bool HoldTimeSpecified, int WaitTime, bool ReturnAllItems, AsyncCallback callback, object asyncState)
		{
			aSubscriptionPolledRefresh call = new aSubscriptionPolledRefresh(gateway.SubscriptionPolledRefresh);
			string[] InvalidServerSubHandles;
			SubscribePolledRefreshReplyItemList[] RItemList;
			OPCError[] Errors;
			bool DataBufferOverflow;
			return call.BeginInvoke(Options, ServerSubHandles, HoldTime, HoldTimeSpecified, WaitTime, ReturnAllItems, out InvalidServerSubHandles, out RItemList, out Errors, out DataBufferOverflow, callback, call);
		}
	}
}
