using System;
using System.Xml;

namespace xmldanet.xmlda
{
	/// <summary>
	/// The gateway's GetProperties, as the delegate an asynchronous call runs.
	/// </summary>
	internal delegate ReplyBase aGetProperties(ItemIdentifier[] ItemIDs, XmlQualifiedName[] PropertyNames, string LocaleID, string ClientRequestHandle, string ItemPath, bool ReturnAllProperties, bool ReturnPropertyValues, bool ReturnErrorText, out PropertyReplyList[] PropertyLists, out OPCError[] Errors);

	/// <summary>
	/// Runs the gateway's GetProperties asynchronously. The returned result carries the aGetProperties
	/// delegate as its AsyncState, whose EndInvoke gives the reply.
	/// </summary>
	internal class AsyncGetProperties
	{
		private opcxml.daGateway gateway;

		internal AsyncGetProperties(opcxml.daGateway gateway)
		{
			this.gateway = gateway;
		}

		internal IAsyncResult beginGetProperties(ItemIdentifier[] ItemIDs, XmlQualifiedName[] PropertyNames, string LocaleID, string ClientRequestHandle, string ItemPath, bool ReturnAllProperties, bool ReturnPropertyValues, bool ReturnErrorText, AsyncCallback callback, object asyncState)
		{
			aGetProperties call = new aGetProperties(gateway.GetProperties);
			PropertyReplyList[] PropertyLists;
			OPCError[] Errors;
			return call.BeginInvoke(ItemIDs, PropertyNames, LocaleID, ClientRequestHandle, ItemPath, ReturnAllProperties, ReturnPropertyValues, ReturnErrorText, out PropertyLists, out Errors, callback, call);
		}
	}
}
