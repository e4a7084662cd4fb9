namespace ElleLix.Visualization.Graphics.ModelProxyLibrary
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using ElleLix.Diagnostics;
    using ElleLix.Visualization.Graphics.MAContractsLib;
    using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;
    using ElleLix.Visualization.Graphics.MAContractsLib.Helper;

    /// <summary>
    /// Security proxy service pass data from/to client side.
    /// </summary>
    public class SecurityProxyModelService : ModelProxyService<ISecurityProxy>
    {
        /// <summary>
        /// Initializes a new instance of the SecurityProxyModelService class.
        /// </summary>
        /// <param name="isSupportCallback">A flag to indicates whether service supports call back.</param>
        public SecurityProxyModelService(bool isSupportCallback = true)
            : base(isSupportCallback)
        {
        }

        /// <summary>
        /// Initializes a new instance of the SecurityProxyModelService class.
        /// </summary>
        /// <param name="binding">The service binding instance.</param>
        /// <param name="address">The service end point address.</param>
        public SecurityProxyModelService(Binding binding, EndpointAddress address)
            : base(binding, address, true)
        {
        }

        /// <summary>
        /// Executes when need create service instance.
        /// </summary>
        /// <param name="args">The constructor parameters.</param>
        /// <returns>The model instance.</returns>
        protected override object OnServiceHostCreateServiceInstance(params object[] args)
        {
            // Session instances use the parameterless path, so they neither own nor open a host.
            return new SecurityProxyModelService(true);
        }

        /// <summary>
        /// Executes when need create model instance.
        /// </summary>
        /// <param name="parameters">The constructor parameters.</param>
        /// <returns>The model instance.</returns>
        protected override ISecurityProxy OnCreateModelInstance(params object[] parameters)
        {
            // No constructor arguments or event wiring; this model only answers calls and pushes
            // nothing by itself.
            return ContractHelper.CreateInstance<ISecurityProxy>();
        }

        /// <summary>
        /// Executes before model instance disposed.
        /// </summary>
        /// <param name="modelId">The model id.</param>
        /// <param name="model">The model instance.</param>
        protected override void OnBeforeDispose(string modelId, ISecurityProxy model)
        {
        }

        /// <summary>
        /// Executes when method call request processed by model proxy service.
        /// </summary>
        /// <param name="model">The model instance.</param>
        /// <param name="methodName">The method name.</param>
        /// <param name="parameters">The method call parameters.</param>
        /// <returns>The method return value.</returns>
        protected override object OnInvokeMethod(ISecurityProxy model, string methodName, params object[] parameters)
        {
            return Invoke(model, methodName, parameters);
        }

        /// <summary>
        /// Executes when property set request processed by model proxy service.
        /// </summary>
        /// <param name="model">The model instance.</param>
        /// <param name="propertyName">The property name.</param>
        /// <param name="propertyValue">The property value.</param>
        protected override void OnSetPropertyValue(ISecurityProxy model, string propertyName, object propertyValue)
        {
            SetPropertyValue(model, propertyName, propertyValue);
        }

        /// <summary>
        /// Get model instance's property value.
        /// </summary>
        /// <param name="model">Model instance.</param>
        /// <param name="propertyName">The property name.</param>
        /// <returns>Property value.</returns>
        [
            SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults"), 
            SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode"), 
            SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")
        ]
        private static object GetPropertyValue(ISecurityProxy model, string propertyName)
        {
            // No property is supported, so every name logs a warning and yields null; a null name
            // throws.
            switch (propertyName.ToUpperInvariant())
            {
                default:
                    Logger.LogWarning(() => "[SecurityProxyModelService] Property: " + propertyName + " changed from server side does not supported.");
                    return null;
            }
        }

        /// <summary>
        /// Set model instance's property value.
        /// </summary>
        /// <param name="model">Model instance.</param>
        /// <param name="propertyName">The property name.</param>
        /// <param name="value">The property value need set.</param>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters"), SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults")]
        internal static void SetPropertyValue(ISecurityProxy model, string propertyName, object value)
        {
            // Writes are passed to the shared selector extension without any local name filtering.
            ServicesSelectorsExtensions.SetPropertyValue(model, propertyName, value);
        }

        /// <summary>
        /// Invoke model instance's method.
        /// </summary>
        /// <param name="model">Model instance.</param>
        /// <param name="methodName">The method name.</param>
        /// <param name="parameters">The method parameters.</param>
        /// <returns>The method returned value.</returns>
        internal static object Invoke(ISecurityProxy model, string methodName, params object[] parameters)
        {
            // Failed checks return null for the info lookups and string.Empty for the token
            // lookups.
            switch (methodName.ToUpperInvariant())
            {
                case "GETUSERINFO":
                    if (!CheckParameters(methodName, parameters, 1))
                    {
                        return null;
                    }

                    // The direct cast throws for a non-string argument, unlike the as-casts used
                    // for the token calls.
                    return model.GetUserInfo((string)parameters[0]);
                case "GETUSERLOGONINFO":
                    if (!CheckParameters(methodName, parameters, 1))
                    {
                        return null;
                    }

                    return model.GetUserLogOnInfo((string)parameters[0]);
                case "GETUSERTOKEN":
                    if (!CheckParameters(methodName, parameters, 3))
                    {
                        return string.Empty;
                    }

                    // A wrong-typed argument becomes null through as, and the model call gets it
                    // as null.
                    return model.GetUserToken(parameters[0] as string, parameters[1] as string, parameters[2] as string);
                case "GETUSERTOKENANDINFO":
                    if (!CheckParameters(methodName, parameters, 3))
                    {
                        return string.Empty;
                    }

                    return model.GetUserTokenAndInfo(parameters[0] as string, parameters[1] as string, parameters[2] as string);
                default:
                    Logger.LogWarning(() => "[SecurityProxyModelService] Method: " + methodName + " triggered from client side does not supported.");
                    return null;
            }
        }

        /// <summary>
        /// Check parameters for method invoke.
        /// </summary>
        /// <param name="methodName">The method name.</param>
        /// <param name="parameters">The method parameters.</param>
        /// <param name="parametersCount">The required parameters length.</param>
        /// <param name="checkParameterMethod">The cusotmized method for parameters checking.</param>
        /// <returns>A flag indicates whether parameters check passed.</returns>
        private static bool CheckParameters(string methodName, object[] parameters, int parametersCount, Func<object[], bool> checkParameterMethod = null)
        {
            // Same rules as the alarm service: null or too few arguments fail, extra arguments are
            // ignored.
            if (parameters == null)
            {
                Logger.LogWarning(() => "[SecurityProxyModelService] Method: " + methodName + " parameters is null.");
                return false;
            }

            if (parameters.Length < parametersCount)
            {
                Logger.LogWarning(() => "[SecurityProxyModelService] Method: " + methodName + " parameters expected count is " + parametersCount + " but actual count is " + parameters.Length + ".");
                return false;
            }

            if (checkParameterMethod != null)
            {
                try
                {
                    if (!checkParameterMethod.Invoke(parameters))
                    {
                        Logger.LogWarning(() => "[SecurityProxyModelService] Method: " + methodName + " parameters customized checking failed.");
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    // An exception from the custom check is logged and counted as a failed check.
                    Action exceptionHandler = () =>
                        {
                            Logger.LogWarning(() => "[SecurityProxyModelService] Method: " + methodName + " parameters customized checking failed. Message: " + ex.Message);
                            Logger.LogTrace(() => ex.StackTrace, ex);
                        };

                    exceptionHandler();
                    return false;
                }
            }

            return true;
        }
    }
}
