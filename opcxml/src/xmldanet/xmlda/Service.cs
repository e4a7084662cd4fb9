// Client proxy of the OPC XML-DA 1.0 web service, as the proxy generator writes it from the service's WSDL.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace xmldanet.xmlda {
	/// <summary>
	/// SOAP client of an XML-DA server at Url. Each call is one SOAP request; the Begin/End pairs
	/// run it asynchronously.
	/// </summary>
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[WebServiceBindingAttribute(Name="Service", Namespace="http://opcfoundation.org/webservices/XMLDA/1.0/")]
	[XmlIncludeAttribute(typeof(object[]))]
	public class Service : SoapHttpClientProtocol {

		/// <summary>
		/// The constructor sets nothing, so Url must be set on the instance before the first call.
		/// Each method below sends its request to whatever Url holds at that moment.
		/// </summary>
		public Service() {
		}

		/// <summary>
		/// The attribute gives the SOAP action and the namespace of the wrapped request and
		/// response elements. The base class finds these attributes by the method name passed to
		/// Invoke, so that string must match this method's own name.
		/// </summary>
		[SoapDocumentMethodAttribute("http://opcfoundation.org/webservices/XMLDA/1.0/GetStatus", RequestNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", ResponseNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		[return: XmlElementAttribute("GetStatusResult")]
		public ReplyBase GetStatus([XmlAttributeAttribute()] string LocaleID, [XmlAttributeAttribute()] string ClientRequestHandle, out ServerStatus Status) {
			// Invoke sends the two strings as attributes of the GetStatus element and waits for
			// the parsed reply. It returns an array whose slot 0 is the return value and whose
			// later slots hold the out parameters in declaration order, so Status is at index 1.
			object[] results = this.Invoke("GetStatus", new object[] {LocaleID, ClientRequestHandle});
			// The casts depend on that layout. If an out parameter is added or reordered in the
			// signature, the indexes shift, and every assignment that reads them must move with
			// it.
			Status = ((ServerStatus)(results[1]));
			return ((ReplyBase)(results[0]));
		}

		/// <summary>
		/// This only starts the request. The callback runs when the reply arrives, and asyncState
		/// comes back unchanged on the returned IAsyncResult.
		/// </summary>
		public IAsyncResult BeginGetStatus(string LocaleID, string ClientRequestHandle, AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("GetStatus", new object[] {LocaleID, ClientRequestHandle}, callback, asyncState);
		}

		/// <summary>
		/// Pass the IAsyncResult returned by BeginGetStatus. EndInvoke gives the same array layout
		/// as Invoke, so the header is read from index 0 and Status from index 1.
		/// </summary>
		public ReplyBase EndGetStatus(IAsyncResult asyncResult, out ServerStatus Status) {
			object[] results = this.EndInvoke(asyncResult);
			Status = ((ServerStatus)(results[1]));
			return ((ReplyBase)(results[0]));
		}

		/// <summary>
		/// Options and ItemList are sent as child elements of the Read element. The reply array has
		/// three slots: the header, the item values and the errors, in that order.
		/// </summary>
		[SoapDocumentMethodAttribute("http://opcfoundation.org/webservices/XMLDA/1.0/Read", RequestNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", ResponseNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		[return: XmlElementAttribute("ReadResult")]
		public ReplyBase Read(RequestOptions Options, ReadRequestItemList ItemList, out ReplyItemList RItemList, [XmlElementAttribute("Errors")] out OPCError[] Errors) {
			object[] results = this.Invoke("Read", new object[] {Options, ItemList});
			// With two out parameters, index 1 is the item list and index 2 the error list. Items
			// refer into that error list by ResultID.
			RItemList = ((ReplyItemList)(results[1]));
			Errors = ((OPCError[])(results[2]));
			return ((ReplyBase)(results[0]));
		}

		/// <summary>
		/// The arguments are boxed into the same two-slot array that Read sends, so the request on
		/// the wire is identical.
		/// </summary>
		public IAsyncResult BeginRead(RequestOptions Options, ReadRequestItemList ItemList, AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("Read", new object[] {Options, ItemList}, callback, asyncState);
		}

		/// <summary>
		/// Pair this with BeginRead. The three-slot layout and the order of the casts are the same
		/// as in Read.
		/// </summary>
		public ReplyBase EndRead(IAsyncResult asyncResult, out ReplyItemList RItemList, out OPCError[] Errors) {
			object[] results = this.EndInvoke(asyncResult);
			RItemList = ((ReplyItemList)(results[1]));
			Errors = ((OPCError[])(results[2]));
			return ((ReplyBase)(results[0]));
		}

		/// <summary>
		/// ReturnValuesOnReply is sent as an attribute of the Write element, not as a child. The
		/// reply uses Read's layout, with RItemList at index 1 and Errors at index 2.
		/// </summary>
		[SoapDocumentMethodAttribute("http://opcfoundation.org/webservices/XMLDA/1.0/Write", RequestNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", ResponseNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		[return: XmlElementAttribute("WriteResult")]
		public ReplyBase Write(RequestOptions Options, WriteRequestItemList ItemList, [XmlAttributeAttribute()] bool ReturnValuesOnReply, out ReplyItemList RItemList, [XmlElementAttribute("Errors")] out OPCError[] Errors) {
			// ReturnValuesOnReply has no DefaultValue attribute, so the serializer writes it every
			// time, even when it is false.
			object[] results = this.Invoke("Write", new object[] {Options, ItemList, ReturnValuesOnReply});
			RItemList = ((ReplyItemList)(results[1]));
			Errors = ((OPCError[])(results[2]));
			return ((ReplyBase)(results[0]));
		}

		/// <summary>
		/// The flag is boxed at the same position as in Write's array, so the asynchronous request
		/// matches the synchronous one.
		/// </summary>
		public IAsyncResult BeginWrite(RequestOptions Options, WriteRequestItemList ItemList, bool ReturnValuesOnReply, AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("Write", new object[] {Options, ItemList, ReturnValuesOnReply}, callback, asyncState);
		}

		/// <summary>
		/// Pair this with BeginWrite. It uses the same three-slot layout as Write.
		/// </summary>
		public ReplyBase EndWrite(IAsyncResult asyncResult, out ReplyItemList RItemList, out OPCError[] Errors) {
			object[] results = this.EndInvoke(asyncResult);
			RItemList = ((ReplyItemList)(results[1]));
			Errors = ((OPCError[])(results[2]));
			return ((ReplyBase)(results[0]));
		}

		/// <summary>
		/// SubscriptionPingRate has a DefaultValue of 0, so the attribute is left out of the
		/// request when it is 0. The reply adds a fourth slot, ServerSubHandle, which is the handle
		/// SubscriptionPolledRefresh and SubscriptionCancel take.
		/// </summary>
		[SoapDocumentMethodAttribute("http://opcfoundation.org/webservices/XMLDA/1.0/Subscribe", RequestNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", ResponseNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		[return: XmlElementAttribute("SubscribeResult")]
		public ReplyBase Subscribe(RequestOptions Options, SubscribeRequestItemList ItemList, [XmlAttributeAttribute()] bool ReturnValuesOnReply, [DefaultValueAttribute(typeof(int), "0")] [XmlAttributeAttribute()] int SubscriptionPingRate, out SubscribeReplyItemList RItemList, [XmlElementAttribute("Errors")] out OPCError[] Errors, [XmlAttributeAttribute()] out string ServerSubHandle) {
			object[] results = this.Invoke("Subscribe", new object[] {Options, ItemList, ReturnValuesOnReply, SubscriptionPingRate});
			RItemList = ((SubscribeReplyItemList)(results[1]));
			Errors = ((OPCError[])(results[2]));
			// ServerSubHandle is read from an attribute of the response. It sits at index 3, after
			// the errors, because it is the last out parameter.
			ServerSubHandle = ((string)(results[3]));
			return ((ReplyBase)(results[0]));
		}

		/// <summary>
		/// Four inputs go into the array in Subscribe's order, so the request matches the
		/// synchronous call.
		/// </summary>
		public IAsyncResult BeginSubscribe(RequestOptions Options, SubscribeRequestItemList ItemList, bool ReturnValuesOnReply, int SubscriptionPingRate, AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("Subscribe", new object[] {Options, ItemList, ReturnValuesOnReply, SubscriptionPingRate}, callback, asyncState);
		}

		/// <summary>
		/// Pair this with BeginSubscribe. The same four slots are cast, including the handle at
		/// index 3.
		/// </summary>
		public ReplyBase EndSubscribe(IAsyncResult asyncResult, out SubscribeReplyItemList RItemList, out OPCError[] Errors, out string ServerSubHandle) {
			object[] results = this.EndInvoke(asyncResult);
			RItemList = ((SubscribeReplyItemList)(results[1]));
			Errors = ((OPCError[])(results[2]));
			ServerSubHandle = ((string)(results[3]));
			return ((ReplyBase)(results[0]));
		}

		/// <summary>
		/// HoldTimeSpecified is marked XmlIgnore, so it is never sent itself. The serializer uses
		/// it to decide whether to write HoldTime, so when it is false the server sees no HoldTime,
		/// whatever that value holds. WaitTime of 0 and ReturnAllItems of false equal their
		/// defaults and are left out.
		/// </summary>
		[SoapDocumentMethodAttribute("http://opcfoundation.org/webservices/XMLDA/1.0/SubscriptionPolledRefresh", RequestNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", ResponseNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		[return: XmlElementAttribute("SubscriptionPolledRefreshResult")]
		public ReplyBase SubscriptionPolledRefresh(RequestOptions Options, [XmlElementAttribute("ServerSubHandles")] string[] ServerSubHandles, [XmlAttributeAttribute()] DateTime HoldTime, [XmlIgnoreAttribute()] bool HoldTimeSpecified, [DefaultValueAttribute(typeof(int), "0")] [XmlAttributeAttribute()] int WaitTime, [DefaultValueAttribute(false)] [XmlAttributeAttribute()] bool ReturnAllItems, [XmlElementAttribute("InvalidServerSubHandles")] out string[] InvalidServerSubHandles, [XmlElementAttribute("RItemList")] out SubscribePolledRefreshReplyItemList[] RItemList, [XmlElementAttribute("Errors")] out OPCError[] Errors, [XmlAttributeAttribute()] [DefaultValueAttribute(false)] out bool DataBufferOverflow) {
			// The reply has five slots: the header, the invalid handles, the reply item lists, the
			// errors and the overflow flag, at indexes 0 to 4.
			object[] results = this.Invoke("SubscriptionPolledRefresh", new object[] {Options, ServerSubHandles, HoldTime, HoldTimeSpecified, WaitTime, ReturnAllItems});
			InvalidServerSubHandles = ((string[])(results[1]));
			RItemList = ((SubscribePolledRefreshReplyItemList[])(results[2]));
			Errors = ((OPCError[])(results[3]));
			// If the overflow attribute is absent from the reply, the flag keeps its default of
			// false before it is unboxed here.
			DataBufferOverflow = ((bool)(results[4]));
			return ((ReplyBase)(results[0]));
		}

		/// <summary>
		/// HoldTimeSpecified travels in the array just as in the synchronous call, so HoldTime is
		/// written or omitted by the same rule.
		/// </summary>
		public IAsyncResult BeginSubscriptionPolledRefresh(RequestOptions Options, string[] ServerSubHandles, DateTime HoldTime, bool HoldTimeSpecified, int WaitTime, bool ReturnAllItems, AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("SubscriptionPolledRefresh", new object[] {Options, ServerSubHandles, HoldTime, HoldTimeSpecified, WaitTime, ReturnAllItems}, callback, asyncState);
		}

		/// <summary>
		/// Pair this with BeginSubscriptionPolledRefresh. The five slots are cast in the same order
		/// as in SubscriptionPolledRefresh.
		/// </summary>
		public ReplyBase EndSubscriptionPolledRefresh(IAsyncResult asyncResult, out string[] InvalidServerSubHandles, out SubscribePolledRefreshReplyItemList[] RItemList, out OPCError[] Errors, out bool DataBufferOverflow) {
			object[] results = this.EndInvoke(asyncResult);
			InvalidServerSubHandles = ((string[])(results[1]));
			RItemList = ((SubscribePolledRefreshReplyItemList[])(results[2]));
			Errors = ((OPCError[])(results[3]));
			DataBufferOverflow = ((bool)(results[4]));
			return ((ReplyBase)(results[0]));
		}

		/// <summary>
		/// The method is void and has no return element, so the reply carries only the echoed
		/// ClientRequestHandle.
		/// </summary>
		[SoapDocumentMethodAttribute("http://opcfoundation.org/webservices/XMLDA/1.0/SubscriptionCancel", RequestNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", ResponseNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public void SubscriptionCancel([XmlAttributeAttribute()] string ServerSubHandle, [XmlAttributeAttribute()] ref string ClientRequestHandle) {
			// The current value of the ref handle is sent, and the reply's copy then overwrites
			// the caller's variable.
			object[] results = this.Invoke("SubscriptionCancel", new object[] {ServerSubHandle, ClientRequestHandle});
			// With no return value, the array has no slot for one, so the handle is at index 0
			// rather than 1.
			ClientRequestHandle = ((string)(results[0]));
		}

		/// <summary>
		/// Here the handle is passed by value. The echoed handle is only available from the out
		/// parameter of EndSubscriptionCancel.
		/// </summary>
		public IAsyncResult BeginSubscriptionCancel(string ServerSubHandle, string ClientRequestHandle, AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("SubscriptionCancel", new object[] {ServerSubHandle, ClientRequestHandle}, callback, asyncState);
		}

		public void EndSubscriptionCancel(IAsyncResult asyncResult, out string ClientRequestHandle) {
			object[] results = this.EndInvoke(asyncResult);
			// As in SubscriptionCancel, the echoed handle is the only slot, at index 0.
			ClientRequestHandle = ((string)(results[0]));
		}

		/// <summary>
		/// Every input is an attribute except PropertyNames, which is sent as repeated child
		/// elements. Inputs equal to their DefaultValue are left out: MaxElementsReturned 0,
		/// BrowseFilter all, and the three flags false. ContinuationPoint is ref, so its value is
		/// sent and then replaced by the one in the reply.
		/// </summary>
		[SoapDocumentMethodAttribute("http://opcfoundation.org/webservices/XMLDA/1.0/Browse", RequestNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", ResponseNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		[return: XmlElementAttribute("BrowseResult")]
		public ReplyBase Browse([XmlElementAttribute("PropertyNames")] System.Xml.XmlQualifiedName[] PropertyNames, [XmlAttributeAttribute()] string LocaleID, [XmlAttributeAttribute()] string ClientRequestHandle, [XmlAttributeAttribute()] string ItemPath, [XmlAttributeAttribute()] string ItemName, [XmlAttributeAttribute()] ref string ContinuationPoint, [DefaultValueAttribute(typeof(int), "0")] [XmlAttributeAttribute()] int MaxElementsReturned, [DefaultValueAttribute(browseFilter.all)] [XmlAttributeAttribute()] browseFilter BrowseFilter, [XmlAttributeAttribute()] string ElementNameFilter, [XmlAttributeAttribute()] string VendorFilter, [DefaultValueAttribute(false)] [XmlAttributeAttribute()] bool ReturnAllProperties, [DefaultValueAttribute(false)] [XmlAttributeAttribute()] bool ReturnPropertyValues, [DefaultValueAttribute(false)] [XmlAttributeAttribute()] bool ReturnErrorText, [XmlElementAttribute("Elements")] out BrowseElement[] Elements, [XmlElementAttribute("Errors")] out OPCError[] Errors, [XmlAttributeAttribute()] [DefaultValueAttribute(false)] out bool MoreElements) {
			// Thirteen arguments go out in declaration order. The ref ContinuationPoint is the
			// sixth of them.
			object[] results = this.Invoke("Browse", new object[] {PropertyNames, LocaleID, ClientRequestHandle, ItemPath, ItemName, ContinuationPoint, MaxElementsReturned, BrowseFilter, ElementNameFilter, VendorFilter, ReturnAllProperties, ReturnPropertyValues, ReturnErrorText});
			// Because ContinuationPoint is a ref parameter, it takes index 1. The out parameters
			// Elements, Errors and MoreElements follow at indexes 2 to 4.
			ContinuationPoint = ((string)(results[1]));
			Elements = ((BrowseElement[])(results[2]));
			Errors = ((OPCError[])(results[3]));
			MoreElements = ((bool)(results[4]));
			return ((ReplyBase)(results[0]));
		}

		/// <summary>
		/// The continuation point goes out by value here. The new one comes back only through
		/// EndBrowse.
		/// </summary>
		public IAsyncResult BeginBrowse(System.Xml.XmlQualifiedName[] PropertyNames, string LocaleID, string ClientRequestHandle, string ItemPath, string ItemName, string ContinuationPoint, int MaxElementsReturned, browseFilter BrowseFilter, string ElementNameFilter, string VendorFilter, bool ReturnAllProperties, bool ReturnPropertyValues, bool ReturnErrorText, AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("Browse", new object[] {PropertyNames, LocaleID, ClientRequestHandle, ItemPath, ItemName, ContinuationPoint, MaxElementsReturned, BrowseFilter, ElementNameFilter, VendorFilter, ReturnAllProperties, ReturnPropertyValues, ReturnErrorText}, callback, asyncState);
		}

		/// <summary>
		/// Pair this with BeginBrowse. The slots are read exactly as in Browse, with the
		/// continuation point first after the header.
		/// </summary>
		public ReplyBase EndBrowse(IAsyncResult asyncResult, out string ContinuationPoint, out BrowseElement[] Elements, out OPCError[] Errors, out bool MoreElements) {
			object[] results = this.EndInvoke(asyncResult);
			ContinuationPoint = ((string)(results[1]));
			Elements = ((BrowseElement[])(results[2]));
			Errors = ((OPCError[])(results[3]));
			MoreElements = ((bool)(results[4]));
			return ((ReplyBase)(results[0]));
		}

		/// <summary>
		/// ItemIDs and PropertyNames are repeated child elements, and the rest are attributes. The
		/// three flags are left out when false. The reply has three slots: the header, the property
		/// lists and the errors.
		/// </summary>
		[SoapDocumentMethodAttribute("http://opcfoundation.org/webservices/XMLDA/1.0/GetProperties", RequestNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", ResponseNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		[return: XmlElementAttribute("GetPropertiesResult")]
		public ReplyBase GetProperties([XmlElementAttribute("ItemIDs")] ItemIdentifier[] ItemIDs, [XmlElementAttribute("PropertyNames")] System.Xml.XmlQualifiedName[] PropertyNames, [XmlAttributeAttribute()] string LocaleID, [XmlAttributeAttribute()] string ClientRequestHandle, [XmlAttributeAttribute()] string ItemPath, [DefaultValueAttribute(false)] [XmlAttributeAttribute()] bool ReturnAllProperties, [DefaultValueAttribute(false)] [XmlAttributeAttribute()] bool ReturnPropertyValues, [DefaultValueAttribute(false)] [XmlAttributeAttribute()] bool ReturnErrorText, [XmlElementAttribute("PropertyLists")] out PropertyReplyList[] PropertyLists, [XmlElementAttribute("Errors")] out OPCError[] Errors) {
			// Eight arguments are sent in declaration order. The reply has no ref value, so the
			// out parameters start at index 1.
			object[] results = this.Invoke("GetProperties", new object[] {ItemIDs, PropertyNames, LocaleID, ClientRequestHandle, ItemPath, ReturnAllProperties, ReturnPropertyValues, ReturnErrorText});
			PropertyLists = ((PropertyReplyList[])(results[1]));
			Errors = ((OPCError[])(results[2]));
			return ((ReplyBase)(results[0]));
		}

		/// <summary>
		/// The same eight arguments, in the same order, build the asynchronous request.
		/// </summary>
		public IAsyncResult BeginGetProperties(ItemIdentifier[] ItemIDs, System.Xml.XmlQualifiedName[] PropertyNames, string LocaleID, string ClientRequestHandle, string ItemPath, bool ReturnAllProperties, bool ReturnPropertyValues, bool ReturnErrorText, AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("GetProperties", new object[] {ItemIDs, PropertyNames, LocaleID, ClientRequestHandle, ItemPath, ReturnAllProperties, ReturnPropertyValues, ReturnErrorText}, callback, asyncState);
		}

		/// <summary>
		/// Pair this with BeginGetProperties. PropertyLists is at index 1 and Errors at index 2, as
		/// in GetProperties.
		/// </summary>
		public ReplyBase EndGetProperties(IAsyncResult asyncResult, out PropertyReplyList[] PropertyLists, out OPCError[] Errors) {
			object[] results = this.EndInvoke(asyncResult);
			PropertyLists = ((PropertyReplyList[])(results[1]));
			Errors = ((OPCError[])(results[2]));
			return ((ReplyBase)(results[0]));
		}
	}
}
