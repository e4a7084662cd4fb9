namespace ElleLix.Visualization.Graphics.MACommon {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DiagnosticsResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal DiagnosticsResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ElleLix.Visualization.Graphics.MAModel.DiagnosticsResources", typeof(DiagnosticsResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Acknowledging alarm {0}, comment: {1}, user: {2}, node: {3}..
        /// </summary>
        internal static string AlarmAck_AckAlarm {
            get {
                return ResourceManager.GetString("AlarmAck_AckAlarm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alarms cannot be acknowledged on a read-only connection..
        /// </summary>
        internal static string AlarmAck_ErrorAckReadonly {
            get {
                return ResourceManager.GetString("AlarmAck_ErrorAckReadonly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot find the control with locator {0} to acknowledge alarms..
        /// </summary>
        internal static string AlarmAck_ErrorCannotFindControlByLocator {
            get {
                return ResourceManager.GetString("AlarmAck_ErrorCannotFindControlByLocator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The locator of the control to acknowledge alarms is not set..
        /// </summary>
        internal static string AlarmAck_ErrorLocatorNotSet {
            get {
                return ResourceManager.GetString("AlarmAck_ErrorLocatorNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The control {0} has no alarm renderer..
        /// </summary>
        internal static string AlarmAck_ErrorNoAlarmRenderer {
            get {
                return ResourceManager.GetString("AlarmAck_ErrorNoAlarmRenderer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The model has not been created..
        /// </summary>
        internal static string Error_ModelNotCreated {
            get {
                return ResourceManager.GetString("Error_ModelNotCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} failed: {1}.
        /// </summary>
        internal static string Error_ProcessFailed {
            get {
                return ResourceManager.GetString("Error_ProcessFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to call the show symbol callback: {0}.
        /// </summary>
        internal static string FailedToCallOnShow {
            get {
                return ResourceManager.GetString("FailedToCallOnShow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot execute the animation {0}: no client subscriber is set..
        /// </summary>
        internal static string FailedToExecuteAnimation {
            get {
                return ResourceManager.GetString("FailedToExecuteAnimation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot read the data {0}: no client subscriber is set..
        /// </summary>
        internal static string FailedToReadData {
            get {
                return ResourceManager.GetString("FailedToReadData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot find the expression {0}..
        /// </summary>
        internal static string FailedToSearchExpression {
            get {
                return ResourceManager.GetString("FailedToSearchExpression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot subscribe the reference {0}: no client subscriber is set..
        /// </summary>
        internal static string FailedToSubscribeReference {
            get {
                return ResourceManager.GetString("FailedToSubscribeReference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to write the reference..
        /// </summary>
        internal static string FailedToWriteReference {
            get {
                return ResourceManager.GetString("FailedToWriteReference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No client subscriber is set to show the display..
        /// </summary>
        internal static string FaliedToSetClientSubscriber {
            get {
                return ResourceManager.GetString("FaliedToSetClientSubscriber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to [MADisplayContainer] {0} failed: {1}.
        /// </summary>
        internal static string Runtime_CellerFailed {
            get {
                return ResourceManager.GetString("Runtime_CellerFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disposing the instance {0}..
        /// </summary>
        internal static string Runtime_DisposeInstance {
            get {
                return ResourceManager.GetString("Runtime_DisposeInstance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in switching the locale: {0}.
        /// </summary>
        internal static string Runtime_ErrorInSwitchLocale {
            get {
                return ResourceManager.GetString("Runtime_ErrorInSwitchLocale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data and scripting of {1} did not stop within {0} ms..
        /// </summary>
        internal static string Runtime_FailedToStopDataAndScripting {
            get {
                return ResourceManager.GetString("Runtime_FailedToStopDataAndScripting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to write back the value of {0}..
        /// </summary>
        internal static string Runtime_FailedWriteValueBack {
            get {
                return ResourceManager.GetString("Runtime_FailedWriteValueBack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finished starting {0}..
        /// </summary>
        internal static string Runtime_FinishCallStart {
            get {
                return ResourceManager.GetString("Runtime_FinishCallStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finished disposing the instance {0}..
        /// </summary>
        internal static string Runtime_FinishDisposeInstance {
            get {
                return ResourceManager.GetString("Runtime_FinishDisposeInstance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finished loading {0}..
        /// </summary>
        internal static string Runtime_FinishLoad {
            get {
                return ResourceManager.GetString("Runtime_FinishLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finished the load of {0}..
        /// </summary>
        internal static string Runtime_InternalFinishLoad {
            get {
                return ResourceManager.GetString("Runtime_InternalFinishLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returning an empty value for {0}..
        /// </summary>
        internal static string Runtime_ReturnEmpty {
            get {
                return ResourceManager.GetString("Runtime_ReturnEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start loading the file {0}..
        /// </summary>
        internal static string Runtime_StartLoadingFile {
            get {
                return ResourceManager.GetString("Runtime_StartLoadingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start to load the instance {0}, symbol {1}..
        /// </summary>
        internal static string Runtime_StartToLoad {
            get {
                return ResourceManager.GetString("Runtime_StartToLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stopping the instance {0}..
        /// </summary>
        internal static string Runtime_StopListenInstance {
            get {
                return ResourceManager.GetString("Runtime_StopListenInstance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The client subscriber is not set..
        /// </summary>
        internal static string SubscriberIsNull {
            get {
                return ResourceManager.GetString("SubscriberIsNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrote {0} to the custom property {1}..
        /// </summary>
        internal static string SucceedToWriteCP {
            get {
                return ResourceManager.GetString("SucceedToWriteCP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrote the reference..
        /// </summary>
        internal static string SucceedToWriteReference {
            get {
                return ResourceManager.GetString("SucceedToWriteReference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Executed the {0} animation on {1} of {2}..
        /// </summary>
        internal static string Write_ExecutedAnimation {
            get {
                return ResourceManager.GetString("Write_ExecutedAnimation", resourceCulture);
            }
        }
    }
}
