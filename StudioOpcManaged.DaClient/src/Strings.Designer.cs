namespace StudioOpcManaged.DaClient {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("StudioOpcManaged.DaClient.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: {1} items added..
        /// </summary>
        internal static string AddedItems {
            get {
                return ResourceManager.GetString("AddedItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: adding items..
        /// </summary>
        internal static string AddingItems {
            get {
                return ResourceManager.GetString("AddingItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: subscription created..
        /// </summary>
        internal static string CreatedSubscription {
            get {
                return ResourceManager.GetString("CreatedSubscription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: creating subscription..
        /// </summary>
        internal static string CreatingSubscription {
            get {
                return ResourceManager.GetString("CreatingSubscription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: line {1} of the worksheet is empty..
        /// </summary>
        internal static string EmptyWorksheetLine {
            get {
                return ResourceManager.GetString("EmptyWorksheetLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to add group {0}: {1}.
        /// </summary>
        internal static string FailedAddGroup {
            get {
                return ResourceManager.GetString("FailedAddGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to add item at line {0} of group {1} ({2}): {3}.
        /// </summary>
        internal static string FailedAddItem {
            get {
                return ResourceManager.GetString("FailedAddItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: failed to commit the item activation: {1}.
        /// </summary>
        internal static string FailedCommitItemActivation {
            get {
                return ResourceManager.GetString("FailedCommitItemActivation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: failed to complete the read: {1}.
        /// </summary>
        internal static string FailedCompleteRead {
            get {
                return ResourceManager.GetString("FailedCompleteRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}, line {1}: failed to set item {2} with array index "{3}": {4}.
        /// </summary>
        internal static string FailedConvertType {
            get {
                return ResourceManager.GetString("FailedConvertType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: failed to add the items: {1}.
        /// </summary>
        internal static string FailedCreateMonitorItems {
            get {
                return ResourceManager.GetString("FailedCreateMonitorItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: failed to create the subscription: {1}.
        /// </summary>
        internal static string FailedCreateSubscription {
            get {
                return ResourceManager.GetString("FailedCreateSubscription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: failed data change: {1}.
        /// </summary>
        internal static string FailedDataChange {
            get {
                return ResourceManager.GetString("FailedDataChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to modify item at line {0} of group {1} ({2}): {3}.
        /// </summary>
        internal static string FailedModifyItem {
            get {
                return ResourceManager.GetString("FailedModifyItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: failed to perform the read: {1}.
        /// </summary>
        internal static string FailedPerformRead {
            get {
                return ResourceManager.GetString("FailedPerformRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: failed to perform the write: {1}.
        /// </summary>
        internal static string FailedPerformWrite {
            get {
                return ResourceManager.GetString("FailedPerformWrite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: read failed: {1}.
        /// </summary>
        internal static string FailedRead {
            get {
                return ResourceManager.GetString("FailedRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: failed to read item at line {1} ({2}): {3}.
        /// </summary>
        internal static string FailedReadItem {
            get {
                return ResourceManager.GetString("FailedReadItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to remove item at line {0} of group {1} ({2}): {3}.
        /// </summary>
        internal static string FailedRemoveItem {
            get {
                return ResourceManager.GetString("FailedRemoveItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: failed to remove the items: {1}.
        /// </summary>
        internal static string FailedRemoveItems {
            get {
                return ResourceManager.GetString("FailedRemoveItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}, line {1}: failed to set the active state of {2}: {3}.
        /// </summary>
        internal static string FailedSetActive {
            get {
                return ResourceManager.GetString("FailedSetActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}, line {1}: the server did not take the active state of {2}..
        /// </summary>
        internal static string FailedSetActiveState {
            get {
                return ResourceManager.GetString("FailedSetActiveState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item {0} is out of the range of group {1}..
        /// </summary>
        internal static string FailedSetItem {
            get {
                return ResourceManager.GetString("FailedSetItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: failed to set the subscription: {1}.
        /// </summary>
        internal static string FailedSetSubscription {
            get {
                return ResourceManager.GetString("FailedSetSubscription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: failed to cancel the ongoing requests: {1}.
        /// </summary>
        internal static string FailedToCancelOngoingRequests {
            get {
                return ResourceManager.GetString("FailedToCancelOngoingRequests", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: failed to cancel the subscription: {1}.
        /// </summary>
        internal static string FailedToCancelSubscription {
            get {
                return ResourceManager.GetString("FailedToCancelSubscription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: failed to dispose the subscription: {1}.
        /// </summary>
        internal static string FailedToDisposeSubscription {
            get {
                return ResourceManager.GetString("FailedToDisposeSubscription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: failed to update the subscription: {1}.
        /// </summary>
        internal static string FailedUpdateSubscription {
            get {
                return ResourceManager.GetString("FailedUpdateSubscription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: write failed: {1}.
        /// </summary>
        internal static string FailedWrite {
            get {
                return ResourceManager.GetString("FailedWrite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to write item at line {0} of group {1} ({2}): {3}.
        /// </summary>
        internal static string FailedWriteItem {
            get {
                return ResourceManager.GetString("FailedWriteItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: recreating the subscription..
        /// </summary>
        internal static string GroupRecreated {
            get {
                return ResourceManager.GetString("GroupRecreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: data change with an unknown transaction ID..
        /// </summary>
        internal static string InvalidDataChangeTransactionID {
            get {
                return ResourceManager.GetString("InvalidDataChangeTransactionID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: result with an invalid item handle..
        /// </summary>
        internal static string InvalidItemHandle {
            get {
                return ResourceManager.GetString("InvalidItemHandle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: read completion with an unknown transaction ID..
        /// </summary>
        internal static string InvalidReadTransactionID {
            get {
                return ResourceManager.GetString("InvalidReadTransactionID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: data change for another subscription..
        /// </summary>
        internal static string InvalidSubscriptionHandle {
            get {
                return ResourceManager.GetString("InvalidSubscriptionHandle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: write completion with an unknown transaction ID..
        /// </summary>
        internal static string InvalidWriteTransactionID {
            get {
                return ResourceManager.GetString("InvalidWriteTransactionID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}, line {1}: item {2} received a value of bad quality..
        /// </summary>
        internal static string ItemReceivedValueBadQuality {
            get {
                return ResourceManager.GetString("ItemReceivedValueBadQuality", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}, line {1}: item {2} received a value of another data type..
        /// </summary>
        internal static string ItemReceivedValueInvalidType {
            get {
                return ResourceManager.GetString("ItemReceivedValueInvalidType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: no items added..
        /// </summary>
        internal static string NoItemsAdded {
            get {
                return ResourceManager.GetString("NoItemsAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: item {1} is not an array on the server..
        /// </summary>
        internal static string ReadArrayError {
            get {
                return ResourceManager.GetString("ReadArrayError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: read completed: {1}.
        /// </summary>
        internal static string ReadCompleted {
            get {
                return ResourceManager.GetString("ReadCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read completed..
        /// </summary>
        internal static string ReadCompletedStatus {
            get {
                return ResourceManager.GetString("ReadCompletedStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read failed..
        /// </summary>
        internal static string ReadErrorStatus {
            get {
                return ResourceManager.GetString("ReadErrorStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}, line {1}: read item {2}: {3}.
        /// </summary>
        internal static string ReadItem {
            get {
                return ResourceManager.GetString("ReadItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: item {1} is beyond the array of {2} elements the server sent..
        /// </summary>
        internal static string ReadItemArray {
            get {
                return ResourceManager.GetString("ReadItemArray", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read request cancelled..
        /// </summary>
        internal static string ReadRequestCancelled {
            get {
                return ResourceManager.GetString("ReadRequestCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read failed for all items..
        /// </summary>
        internal static string ReadStatusFailedToAllItems {
            get {
                return ResourceManager.GetString("ReadStatusFailedToAllItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read failed for {0} items..
        /// </summary>
        internal static string ReadStatusFailedToOneItem {
            get {
                return ResourceManager.GetString("ReadStatusFailedToOneItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: items removed..
        /// </summary>
        internal static string RemovedItems {
            get {
                return ResourceManager.GetString("RemovedItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: removing items..
        /// </summary>
        internal static string RemovingItems {
            get {
                return ResourceManager.GetString("RemovingItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: the server uses the deadband {1}..
        /// </summary>
        internal static string UnsupportedDeadband {
            get {
                return ResourceManager.GetString("UnsupportedDeadband", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: the server uses the update rate {1}..
        /// </summary>
        internal static string UnsupportedUpdateRate {
            get {
                return ResourceManager.GetString("UnsupportedUpdateRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}, line {1}: writing to the array item {2} is not enabled..
        /// </summary>
        internal static string WriteArrayNotSupported {
            get {
                return ResourceManager.GetString("WriteArrayNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Write completed..
        /// </summary>
        internal static string WriteCompleteStatus {
            get {
                return ResourceManager.GetString("WriteCompleteStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: write completed: {1}.
        /// </summary>
        internal static string WriteCompleted {
            get {
                return ResourceManager.GetString("WriteCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group {0}: wrote {1} to {2}: {3}.
        /// </summary>
        internal static string WriteItem {
            get {
                return ResourceManager.GetString("WriteItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Write request cancelled..
        /// </summary>
        internal static string WriteRequestCancelled {
            get {
                return ResourceManager.GetString("WriteRequestCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Write failed for all items..
        /// </summary>
        internal static string WriteStatusFailedToAllItems {
            get {
                return ResourceManager.GetString("WriteStatusFailedToAllItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Write failed for {0} items..
        /// </summary>
        internal static string WriteStatusFailedToOneItem {
            get {
                return ResourceManager.GetString("WriteStatusFailedToOneItem", resourceCulture);
            }
        }
    }
}
