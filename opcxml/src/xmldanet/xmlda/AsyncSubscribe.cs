using System;
using System.Xml;

namespace xmldanet.xmlda
{
	/// <summary>
	/// The gateway's Subscribe, as the delegate an asynchronous call runs.
	/// </summary>
	internal delegate ReplyBase aSubscribe(RequestOptions Options, SubscribeRequestItemList ItemList, bool ReturnValuesOnReply, int SubscriptionPingRate, out SubscribeReplyItemList RItemList, out OPCError[] Errors, out string ServerSubHandle);

	/// <summary>
	/// Runs the gateway's Subscribe asynchronously. The returned result carries the aSubscribe
	/// delegate as its AsyncState, whose EndInvoke gives the reply.
	/// </summary>
	internal class AsyncSubscribe
	{
		private opcxml.daGateway gateway;

		internal AsyncSubscribe(opcxml.daGateway gateway)
		{
			this.gateway = gateway;
		}

		internal IAsyncResult beginSubscribe(RequestOptions Options, SubscribeRequestItemList ItemList, bool ReturnValuesOnReply, int SubscriptionPingRate, AsyncCallback callback, object asyncState)
		{
			aSubscribe call = new aSubscribe(gateway.Subscribe);
			SubscribeReplyItemList RItemList;
			OPCError[] Errors;
			string ServerSubHandle;
			return call.BeginInvoke(Options, ItemList, ReturnValuesOnReply, SubscriptionPingRate, out RItemList, out Errors, out ServerSubHandle, callback, call);
		}
	}
}
