using System;
using System.Xml;

namespace xmldanet.xmlda
{
	/// <summary>
	/// The gateway's Browse, as the delegate an asynchronous call runs.
	/// </summary>
	internal delegate ReplyBase aBrowse(XmlQualifiedName[] PropertyNames, string LocaleID, string ClientRequestHandle, string ItemPath, string ItemName, ref string ContinuationPoint, int MaxElementsReturned, browseFilter BrowseFilter, string ElementNameFilter, string VendorFilter, bool ReturnAllProperties, bool ReturnPropertyValues, bool ReturnErrorText, out BrowseElement[] Elements, out OPCError[] Errors, out bool MoreElements);

	/// <summary>
	/// Runs the gateway's Browse asynchronously. The returned result carries the aBrowse
	/// delegate as its AsyncState, whose EndInvoke gives the reply.
	/// </summary>
	internal class AsyncBrowse
	{
		private opcxml.daGateway gateway;

		internal AsyncBrowse(opcxml.daGateway gateway)
		{
			this.gateway = gateway;
		}

		internal IAsyncResult beginBrowse(XmlQualifiedName[] PropertyNames, string LocaleID, string ClientRequestHandle, string ItemPath, string ItemName, ref string ContinuationPoint, int MaxElementsReturned, browseFilter BrowseFilter, string ElementNameFilter, string VendorFilter, bool ReturnAllProperties, bool ReturnPropertyValues, bool ReturnErrorText, AsyncCallback callback, object asyncState)
		{
			aBrowse call = new aBrowse(gateway.Browse);
			BrowseElement[] Elements;
			OPCError[] Errors;
			bool MoreElements;
			return call.BeginInvoke(PropertyNames, LocaleID, ClientRequestHandle, ItemPath, ItemName, ref ContinuationPoint, MaxElementsReturned, BrowseFilter, ElementNameFilter, VendorFilter, ReturnAllProperties, ReturnPropertyValues, ReturnErrorText, out Elements, out Errors, out MoreElements, callback, call);
		}
	}
}
