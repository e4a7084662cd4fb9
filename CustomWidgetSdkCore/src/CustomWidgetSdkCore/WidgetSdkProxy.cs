namespace CustomWidgetSdkCore
{
    using CustomWidgetSdkCore.Contracts;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading.Tasks;

    /// <summary>
    /// The class to implement the widget SDK proxy.
    /// </summary>
    public class WidgetSdkProxy : IWidgetSdkProxy
    {
        #region Constants

        /// <summary>
        /// The component name
        /// </summary>
        private const string ComponentNameSdkLib = "SdkLib";

        /// <summary>
        /// The category name to write a property value.
        /// </summary>
        private const string CategoryNameWritePropertyValue = "WriteProp";

        #endregion

        #region Private Fields

        /// <summary>
        /// The Widget SDK.
        /// </summary>
        private IWidgetSdk sdk = null;
        private IWidgetSymbolSdk symbolSdk;

        /// <summary>
        /// The serialization utility class.
        /// </summary>
        private ISerialization serialization = null;

        /// <summary>
        /// Indicates whether the object has been disposed or not.
        /// </summary>
        private bool disposedValue = false;

        /// <summary>
        /// the list of methods that are used to unregistered the events associated with property changed events
        /// </summary>
        private List<Action> unregisterPropertyChangeActions = new List<Action>();

        /// <summary>
        /// Object used to lock list and avoid race conditions
        /// </summary>
        private Object unregisterPropertyChangeLock = new Object();

        #endregion

        #region Contructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WidgetSdkProxy"/> class.
        /// </summary>
        public WidgetSdkProxy()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WidgetSdkProxy" /> class.
        /// </summary>
        /// <param name="sdkImplementation">The SDK implementation.</param>
        /// <param name="symbolSdkImplementation">The symbol SDK implementation</param>
        /// <param name="serialization">The serialization.</param>
        public WidgetSdkProxy(IWidgetSdk sdkImplementation, IWidgetSymbolSdk symbolSdkImplementation, ISerialization serialization)
        {
            // Delegates to Init. An instance built with the parameterless constructor must have
            // Init called before any Sdk method, or CheckInit throws.
            this.Init(sdkImplementation, symbolSdkImplementation, serialization);
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="WidgetSdkProxy"/> class.
        /// </summary>
        ~WidgetSdkProxy()
        {
            // The finalizer path also runs the stored unregister actions, so host event
            // subscriptions are removed even when Dispose is never called.
            this.Dispose(false);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes the specified SDK implementation.
        /// </summary>
        /// <param name="sdkImplementation">The SDK implementation.</param>
        /// <param name="symbolSdkImplementation">The symbol SDK implementation</param>
        /// <param name="serialization">The serialization.</param>
        public void Init(IWidgetSdk sdkImplementation, IWidgetSymbolSdk symbolSdkImplementation, ISerialization serialization)
        {
            // Calling Init again replaces the dependencies. Delegates built later read these
            // fields when they run, not when they are created.
            this.sdk = sdkImplementation;
            this.serialization = serialization;
            this.symbolSdk = symbolSdkImplementation;
        }

        /// <summary>
        /// Gets the widget id.
        /// </summary>
        /// <returns></returns>
        public string SdkGetWidgetId()
        {
            var guid = Guid.NewGuid();
            return guid.GetHashCode().ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Execute method from Widget SDK.
        /// Example:
        /// widgetSDKProxy.SdkExecuteMethod("Security Category", "SDKLib", "GetNamedCredentials", @"{ ""credentialName"": ""CredentialName"" }")
        /// </summary>
        /// <param name="category">The category name.</param>
        /// <param name="component">The component name.</param>
        /// <param name="action">The action name.</param>
        /// <param name="parametersJson">The method parameters in json format.</param>
        /// <param name="callback">Optional callback method to be invoked after method ended executed.</param>
        /// <returns></returns>
        public string SdkExecuteMethod(string category, string component, string action, string parametersJson, Action<string> callback = null)
        {
            this.CheckInit();

            // Writes are routed by a case-insensitive match on both category and component. The
            // action is the property name and parametersJson is the value JSON. The callback is
            // never invoked on this path.
            if (string.Equals(CategoryNameWritePropertyValue, category, StringComparison.OrdinalIgnoreCase) && 
                string.Equals(ComponentNameSdkLib, component, StringComparison.OrdinalIgnoreCase))
            {
                this.SdkWritePropertyValue(action, parametersJson);
                return "Write property: " + (action ?? string.Empty) + " value to: " + (parametersJson ?? string.Empty) + " done.";
            }
            else
            {
                // Goes through the virtual processor, so derived classes can add categories and
                // actions.
                return ExecuteMethod(category, component, action, parametersJson, (cat, comp, act, param) => { return this.ProcessorExecuteMethod(cat, comp, act, param); }, callback);
            }
        }

        /// <summary>
        /// Registers for property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="callback">The callback.</param>
        /// <returns></returns>
        public string SdkRegPropertyChanged(string propertyName, Action<string> callback)
        {
            this.CheckInit();

            // A null or empty name is rejected here, before it reaches
            // ProcessorGetPropertyProcessor, which calls ToUpperInvariant on it.
            if (string.IsNullOrEmpty(propertyName))
            {
                return "Property name is empty. Will ignore this operation.";
            }

            if (callback == null)
            {
                return "Callback method is empty. Will ignore this operation.";
            }

            Func<Object> onGetProperty;
            Action<string> onSetProperty;
            Action<OnSdkPropertyChangedHandler> registerPropertyChange;
            Action<OnSdkPropertyChangedHandler> unregisterPropertyChange;

            this.ProcessorGetPropertyProcessor(propertyName, out onGetProperty, out onSetProperty, out registerPropertyChange, out unregisterPropertyChange);

            OnSdkPropertyChangedHandler onPropertyChanged = null;
            Action onUnregPropChange = null;

            // The lambda captures the variable, not its current value. It sees onUnregPropChange
            // once that is assigned below, and does nothing when no unregister action exists.
            Action<Exception> onError = (ex) =>
            {
                if (onUnregPropChange != null)
                {
                    onUnregPropChange();
                }
            };

            // Unknown property names get null delegates. Nothing is subscribed or read for them,
            // but the method still reports success.
            if (registerPropertyChange != null)
            {
                // If the widget callback throws, onError detaches this handler, so that widget
                // stops receiving changes.
                onPropertyChanged = this.GetPropertyChangeDelegate(onError, callback, onGetProperty);
                registerPropertyChange(onPropertyChanged);
            }
            
            if (onPropertyChanged != null && unregisterPropertyChange != null)
            {
                onUnregPropChange = () => 
                {
                    try
                    {
                        unregisterPropertyChange(onPropertyChanged);
                    }
                    catch
                    {
                    }
                };

                // The list is shared with Dispose, which can run from the finalizer thread.
                lock (this.unregisterPropertyChangeLock)
                {
                    this.unregisterPropertyChangeActions.Add(onUnregPropChange);
                }
            }

            // return current value of the property ... event though it may be null
            if (onGetProperty != null)
            {
                // The current value is pushed once, synchronously, before returning, so the widget
                // has a value even if no change ever fires. A null value reaches the callback as a
                // null string.
                var value = onGetProperty();
                var valueJson = value != null ? this.serialization.JsonSerializeObject(value) : null;

                try
                {
                    callback(valueJson);
                }
                catch (Exception ex)
                {
                    if (onError != null)
                    {
                        onError(ex);
                    }
                }
            }

            return "Register property: " + propertyName + " done.";
        }

        /// <summary>
        /// Writes the property value.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="valueJson">The value JSON.</param>
        public void SdkWritePropertyValue(string propertyName, string valueJson)
        {
            this.CheckInit();

            Func<Object> onGetSdkProperty;
            Action<string> onSetSdkProperty;
            Action<OnSdkPropertyChangedHandler> onRegisteringSdkPropertyChangeEvent;
            Action<OnSdkPropertyChangedHandler> onUnregisteringSdkPropertyChangeEvent;

            this.ProcessorGetPropertyProcessor(propertyName, out onGetSdkProperty, out onSetSdkProperty, out onRegisteringSdkPropertyChangeEvent, out onUnregisteringSdkPropertyChangeEvent);

            if (onSetSdkProperty != null)
            {
                onSetSdkProperty(valueJson);
            }
        }

        public void Dispose()
        {
            // Handlers are already unregistered, so the finalizer has nothing left to do.
            this.Dispose(true);

            GC.SuppressFinalize(this);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Checks that the widget SDK has been initialized.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="System.Exception">IWidgetSdk or ISerialization not initialized.</exception>
        private bool CheckInit()
        {
            // Only sdk and serialization are required. symbolSdk may be null.
            if (this.sdk == null || this.serialization == null)
            {
                throw new Exception("IWidgetSdk or ISerialization not initialized. Please make sure Init() has been triggered.");
            }

            return true;
        }

        /// <summary>
        /// Helper method to execute a api method from passed parameters.
        /// </summary>
        /// <param name="category">The call category.</param>
        /// <param name="component">The api component.</param>
        /// <param name="action">The method action.</param>
        /// <param name="parameters">The parameters list.</param>
        /// <param name="executionBody">The actual execution body.</param>
        /// <param name="callback">The callback method to be called after execution is done.</param>
        /// <returns>The generic object result.</returns>
        private static string ExecuteMethod(string category, string component, string action, string parameters, Func<string, string, string, string, string> executionBody, Action<string> callback = null)
        {
            // Without a callback the body runs synchronously and its result is returned directly.
            if (callback == null)
            {
                return executionBody(category, component, action, parameters);
            }

            // The task is not awaited. The caller immediately gets an empty string and receives
            // the result only through the callback.
            _ = Task.Run(() =>
            {
                try
                {
                    return executionBody(category, component, action, parameters);
                }
                catch (Exception ex)
                {
                    // Exceptions become a result string, so asyncResult.Result below holds a value
                    // and the callback still runs.
                    return "[Error]: " + ex.Message + ", stack trace: " + ex.StackTrace;
                }
            }).ContinueWith(asyncResult =>
            {
                callback(asyncResult.Result);
            });

            return string.Empty;
        }

        /// <summary>
        /// Strings the equals.
        /// </summary>
        /// <param name="stringOne">The string one.</param>
        /// <param name="stringTwo">The string two.</param>
        /// <param name="ignoreCase">if set to <c>true</c> [ignore case].</param>
        /// <returns></returns>
        private static bool StringEquals(string stringOne, string stringTwo, bool ignoreCase = true)
        {
            // Defaults to ignoring case, so category and action names in this class match
            // regardless of casing.
            if (ignoreCase)
            {
                return string.Equals(stringOne, stringTwo, StringComparison.OrdinalIgnoreCase);
            }
            else
            {
                return stringOne == stringTwo;
            }
        }

        /// <summary>
        /// Gets the property changed delegate.
        /// </summary>
        /// <param name="onError">The on error.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="valueGetter">The value getter.</param>
        /// <returns></returns>
        private OnSdkPropertyChangedHandler GetPropertyChangeDelegate(Action<Exception> onError, Action<string> callback, Func<Object> valueGetter)
        {
            return (sender, e) =>
            {
                // The event's NewValue is preferred. When it or the args are null, the current
                // value is read through the getter, so a null NewValue cannot be passed on as null
                // while the property itself holds a value.
                var value = e?.NewValue ?? valueGetter?.Invoke();
                var valueJson = value != null ? this.serialization.JsonSerializeObject(value) : null;

                try
                {
                    callback(valueJson);
                }
                catch (Exception ex)
                {
                    if (onError != null)
                    {
                        onError(ex);
                    }
                }
            };
        }

        #endregion

        #region Protected Class Methods

        /// <summary>
        /// Process custom built parameters from category, component and action into real method calls.
        /// </summary>
        /// <param name="category">The method category.</param>
        /// <param name="component">The target component.</param>
        /// <param name="action">The method action.</param>
        /// <param name="parametersJson">The method parameters json.</param>
        /// <returns>Value that returns from execution.</returns>
        protected virtual string ProcessorExecuteMethod(string category, string component, string action, string parametersJson)
        {
            // This comparison ignores case, like the routing check in SdkExecuteMethod.
            if (!StringEquals(ComponentNameSdkLib, component))
            {
                return "[ERROR] Component name is not \"SdkLib\", will ignore this method.";
            }

            //
            // Process based on actions and parameters
            // Category -> Component -> Action
            // Example:
            // Security Category -> SdkLib -> GetNamedCredentials(params) -> Method call via Proxy -> SDK
            //
            if (StringEquals("SecurityCategory", category))
            {
                // Category matching ignores case but needs the exact text "SecurityCategory", with
                // no space. The result is always serialized, including the empty string returned
                // for unknown actions.
                return this.serialization.JsonSerializeObject(this.ProcessorExecuteTestCategoryMethod(action, parametersJson));
            }
            else
            {
                // Unknown categories return an empty, unserialized string.
                return string.Empty;
            }
        }

        /// <summary>
        /// Process security action to create a new class via Proxy.
        /// </summary>
        /// <param name="action">The method action to create class.</param>
        /// <param name="parametersJson">The method parameters json to create class.</param>
        /// <returns>Method result after execution.</returns>
        protected virtual object ProcessorExecuteTestCategoryMethod(string action, string parametersJson)
        {
            if (StringEquals("GetNamedCredentials", action))
            {
                // The credential name arrives in the "credentialName" member of a parameters
                // object, as SdkExecuteMethod documents; a bare JSON string is taken as the name.
                var credentialName = (serialization.JsonDeserializeDynamic(parametersJson) as string);
                if (credentialName == null)
                {
                    serialization.JsonDeserializeObject<Dictionary<string, string>>(parametersJson)?.TryGetValue("credentialName", out credentialName);
                }

                return this.sdk.GetNamedCredentials(credentialName);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Processes the get the property and property changed event and set the target delegate objects.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="onGetSdkProperty">Delegate to call all passing parameters from this method to get value from the sdk.</param>
        /// <param name="onSetSdkProperty">Delegate to set a value to the sdk</param>
        /// <param name="onRegisteringSdkPropertyChangeEvent">Delegate to call to register for a property change event</param>
        /// <param name="onUnregisteringSdkPropertyChangeEvent">Delegate to call to un-register for a property change event</param>
        protected virtual void ProcessorGetPropertyProcessor(string propertyName, out Func<Object> onGetSdkProperty, out Action<string> onSetSdkProperty, out Action<OnSdkPropertyChangedHandler> onRegisteringSdkPropertyChangeEvent, out Action<OnSdkPropertyChangedHandler> onUnregisteringSdkPropertyChangeEvent)
        {
            // An invariant upper-case form gives a culture-independent, case-insensitive match. A
            // null name throws here.
            string propertyNameUpper = propertyName.ToUpperInvariant();

            switch (propertyNameUpper)
            {
                case "CURRENTASSET":

                    onGetSdkProperty = () => { return this.sdk.CurrentAsset; };
                    // The incoming JSON is deserialized to a string before it is assigned, so the
                    // value must be a JSON string literal.
                    onSetSdkProperty = (newValueJson) => { this.sdk.CurrentAsset = this.serialization.JsonDeserializeObject<string>(newValueJson); };
                    onRegisteringSdkPropertyChangeEvent = (OnSdkPropertyChangedHandler eventCallback) => { this.sdk.CurrentAssetChanged += eventCallback; };
                    onUnregisteringSdkPropertyChangeEvent = (OnSdkPropertyChangedHandler eventCallback) => { this.sdk.CurrentAssetChanged -= eventCallback; };

                    break;

                default:
                    // All four outputs must be assigned. Callers test each one for null instead of
                    // treating the name as an error.
                    onGetSdkProperty = null;
                    onSetSdkProperty = null;
                    onRegisteringSdkPropertyChangeEvent = null;
                    onUnregisteringSdkPropertyChangeEvent = null;
                    break;
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls, or Dispose followed by the finalizer, run the
            // unregister actions only once.
            if (!this.disposedValue)
            {
                // if disposing == true (explicit, implicit) releasing both managed and unmanaged resources
                // if disposing == false (finalizer) releasing only unmanaged resources

                lock (this.unregisterPropertyChangeLock)
                {
                    if (this.unregisterPropertyChangeActions != null && this.unregisterPropertyChangeActions.Count >= 0)
                    {
                        foreach (var item in this.unregisterPropertyChangeActions)
                        {
                            // Failures are swallowed per item so one failing unregister does not
                            // skip the rest.
                            try
                            {
                                item();
                            }
                            catch
                            {
                            }
                        }

                        // Cleared under the lock so a concurrent registration cannot be lost
                        // between the loop and the clear.
                        this.unregisterPropertyChangeActions.Clear();
                    }
                }

                this.disposedValue = true;
            }
        }

        #endregion
    }
}
