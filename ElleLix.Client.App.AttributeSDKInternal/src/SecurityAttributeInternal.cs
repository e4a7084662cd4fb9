namespace ElleLix.Client.App.AttributeSDKInternal
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using ElleLix.Client.HostContracts;
    using ElleLix.Client.RuntimeData;
    using ElleLix.Diagnostics;
    using ElleLix.RuntimeData.RuntimeDataContracts;
    using ElleLix.Security;
    using ElleLix.Visualization.AttributeManager;
    using ElleLix.Visualization.AttributeSecurityExtension;
    using ElleLix.Visualization.Client.Application;
    using ElleLix.Visualization.Services.AutoLogOff;

    /// <summary>
    /// Class for implementing SecurityAttributeInternal extension
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [Export(typeof(IExtension))]
    [Export("ElleLix.Client.App.AttributeSDKInternal.SecurityAttributeInternal", typeof(IExtension))]
    public class SecurityAttributeInternal : SystemGroup, ISecurityAttributeInternal, IViewAppAttributeInternal, IExtension
    {
        #region Private Constants
        /// <summary>
        /// Type of the extenstion
        /// This is important for un publishing the system tag
        /// </summary>
        private const string TypeName = "ElleLix.Client.App.SecurityAttribute.Internal";
        /// <summary>
        /// Constant for logged in status.
        /// </summary>
        private const string LoggedInConstant = "MyViewApp.Security.LoggedIn";
        /// <summary>
        /// Constant for automatic logon of the current user.
        /// </summary>
        private const string AutoLogonCurrentUserConstant = "MyViewapp.Security.AutoLogonCurrentUser";
        /// <summary>
        /// Constant for logged in user name.
        /// </summary>
        private const string LoggedInUserNameConstant = "MyViewApp.Security.LoggedInUserName";
        /// <summary>
        /// Constant for logged in access level.
        /// </summary>
        private const string LoggedInAccessLevelConstant = "MyViewApp.Security.LoggedInAccessLevel";
        /// <summary>
        /// Constant for logged in user roles.
        /// </summary>
        private const string LoggedInUserRolesConstant = "MyViewApp.Security.LoggedInUserRoles";
        /// <summary>
        /// Constant for last successful login.
        /// </summary>
        private const string LastSuccessfulLoginConstant = "MyViewApp.Security.LastSuccessfulLogin";
        /// <summary>
        /// Constant for auto logoff.
        /// </summary>
        private const string AutoLogoutConstant = "MyViewapp.Security.AutoLogOff";
        /// <summary>
        /// Constant for auto logoff time span.
        /// </summary>
        private const string AutoLogoutTimeSpanConstant = "MyViewapp.Security.AutoLogOffTimeSpan";
        /// <summary>
        /// Constant for auto logoff remaining time.
        /// </summary>
        private const string AutoLogOffRemainingTimeConstant = "MyViewapp.Security.AutoLogOffRemainingTime";
        /// <summary>
        /// Role set when no user is logged in.
        /// </summary>
        private const string DefaultUserRole = "Not Configured";
        #endregion

        #region Private Variables

        /// <summary>
        /// Instance of the Functional Authenticator
        /// </summary>
        private ElleLix.RuntimeData.ASBRuntimeDataContracts.IUserAuthentication userAuthentication;

        #endregion

        #region public events
        /// <summary>
        /// Event raised indicating security change has been completed.
        /// </summary>
        public event EventHandler SecurityChangeComplete;

        #endregion
        #region Registration of attributes
        /// <summary>
        /// Array of security system tags that will be registered and
        /// futher used for pushing/pulling data from Attribute Manager
        /// </summary>
        private readonly string[] securityAttributes =
        {
           LoggedInConstant,
           LoggedInUserNameConstant,
           LoggedInAccessLevelConstant,
           LastSuccessfulLoginConstant,
           AutoLogonCurrentUserConstant,
           AutoLogoutConstant,
           AutoLogoutTimeSpanConstant,
           AutoLogOffRemainingTimeConstant,
           LoggedInUserRolesConstant
        };
        /// <summary>
        /// Registration runs in the constructor so that every property below can find its key in
        /// the subscription dictionary. A security name missing from securityAttributes makes its
        /// property throw KeyNotFoundException, and a name listed twice makes Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        public SecurityAttributeInternal()
        {
            // Registering the system tags (attributes) 
            RegisterAttributes(securityAttributes);
        }
        #endregion
        #region IExtension interface implementation

        /// <summary>
        /// ExtensionTypeName property
        /// </summary>
        public string ExtensionTypeName
        {
            // This name identifies the extension when its system tags are unpublished, so it must
            // stay stable.
            get { return TypeName; }
        }
        #endregion
        /// <summary>
        /// Logged In status of the current user in View/ViewApp
        /// </summary>
        public bool LoggedIn
        {
            get
            {
                // Throws if no attribute data has been bound yet, because ReadValue then returns
                // null.
                return ReadBoolTypeAttributeValue(LoggedInConstant);
            }

            set
            {
                // The write is ignored until the attribute manager has bound attribute data to the
                // item.
                WriteBoolTypeAttribute(value, LoggedInConstant);
            }
        }        
        /// <summary>
        /// Enable/disable automatic logon based on Windows credentials.
        /// </summary>
        public bool AutoLogonCurrentUser
        {
            get { return ReadBoolTypeAttributeValue(AutoLogonCurrentUserConstant); }
            // The write is never forced, because the bool writer has no forceSetValue parameter.
            set { WriteBoolTypeAttribute(value, AutoLogonCurrentUserConstant); }
        }

        /// <summary>
        /// Whether logged on user should auto logoff on inactivity after a configured amount of time
        /// </summary>
        public bool AutoLogOff
        {
            // Only the flag lives here; the inactivity timing itself is handled by
            // IAutoLogOffService.
            get { return ReadBoolTypeAttributeValue(AutoLogoutConstant); }
            set { WriteBoolTypeAttribute(value, AutoLogoutConstant); }
        }

        /// <summary>
        /// The configured amount of inactivity time span in seconds and 
        /// associated with the enabled or disabled condition based on the AutoLogoffDelay attribute.
        /// </summary>
        public int AutoLogOffTimeSpan
        {
            get { return ReadIntTypeAttributeValue(AutoLogoutTimeSpanConstant); }
            // Passing false explicitly gives the same result as the default; only the DateTime log
            // path forces a value.
            set { WriteIntTypeAttribute(value, AutoLogoutTimeSpanConstant, false); }
        }

        /// <summary>
        /// User name of the logged in user in View/ViewApp
        /// </summary>
        public string LoggedInUserName
        {
            get
            {
                return ReadStringTypeAttributeValue(LoggedInUserNameConstant);
            }

            set
            {
                WriteStringTypeAttribute(value, LoggedInUserNameConstant);
            }
        }

        /// <summary>
        /// Roles of the logged in user in View/ViewApp
        /// </summary>
        public string LoggedInUserRoles
        {
            get
            {
                return ReadStringTypeAttributeValue(LoggedInUserRolesConstant);
            }

            set
            {
                WriteStringTypeAttribute(value, LoggedInUserRolesConstant);
            }
        }

        /// <summary>
        /// Access level of the logged in user in View/ViewApp
        /// </summary>
        public int LoggedInAccessLevel
        {
            get
            {
                // Returns 0 instead of throwing before any value arrives. A logged-off user is
                // shown as -1 only after UpdateSecurityAttributes has run once.
                return ReadIntOrDefaultValue(LoggedInAccessLevelConstant);
            }

            set
            {
                WriteIntTypeAttribute(value, LoggedInAccessLevelConstant);
            }
        }

        /// <summary>
        /// Last Successful Login of the user in View/ViewApp
        /// </summary>
        public DateTime LastSuccessfulLogin
        {
            get
            {
                return ReadDateTimeTypeAttributeValue(LastSuccessfulLoginConstant);
            }

            set
            {
                // The value is stored as given, without conversion to UTC, unlike
                // WriteUniversalDateTimeTypeAttribute.
                WriteDateTimeTypeAttribute(value, LastSuccessfulLoginConstant);
            }
        }

        /// <summary>
        /// The remaining inactivity time span in seconds before the user will be logged out of the application by auto logoff.
        /// </summary>
        public int AutoLogOffRemainingTime
        {
            get
            {
                // Reads as 0 until the first countdown update from UpdateLogOffTimeRemaining.
                return ReadIntOrDefaultValue(AutoLogOffRemainingTimeConstant);
            }
            set
            {
                WriteIntTypeAttribute(value, AutoLogOffRemainingTimeConstant);
            }
        }

        /// <summary>
        /// Gets the authentication token of the logged in user, if available.
        /// </summary>
        public SafeHandle ImpersonationToken
        {
            get
            {
                // The service is resolved lazily through UserAuthentication, so the first access
                // may perform the lookup.
                var session = UserAuthentication;

                return session.CurrentImpersonationToken;
            }
        }

        /// <summary>
        /// Gets the authentication token information of the logged in user, if available.
        /// </summary>
        public ISsoTokenInfo SsoTokenInfo
        {
            get
            {
                var session = UserAuthentication;

                return session.CurrentSsoToken;
            }
        }

        /// <summary>
        /// Gets UserAuthentication instance, which is optional service from AutomationObject
        /// </summary>
        private ElleLix.RuntimeData.ASBRuntimeDataContracts.IUserAuthentication UserAuthentication
        {
            get
            {
                // The service is cached after the first successful lookup. If the lookup yields
                // null, the field stays null and the lookup is repeated on the next access.
                if (userAuthentication == null)
                {
                    // The cast throws InvalidCastException if the host application is not a
                    // ViewApplication. The "as" yields null if the service is absent or of another
                    // type.
                    userAuthentication = ((Client.ViewApp.ViewApplication)Visualization.Client.Application.View.App.Application).GetService(typeof(ElleLix.RuntimeData.ASBRuntimeDataContracts.IUserAuthentication)) as ElleLix.RuntimeData.ASBRuntimeDataContracts.IUserAuthentication;
                }

                return userAuthentication;
            }
        }
        /// <summary>
        /// Method to display the Login Dialog
        /// </summary>
        /// <returns>returns true or false indicating widow opened successfully</returns>
        public bool ShowLoginDialog()
        {
            ((IUserLogOnOperations)UserAuthentication).ShowLogOnDialog();
             
            // Always returns true; this value does not show whether the dialog opened or a logon
            // succeeded.
            return true;
        }

        /// <summary>
        /// Method to perform the log off operation in the AutomationObject if a user is logged in and sets username, access level to default
        /// </summary>
        public void Logoff()
        {
            ((IUserLogOnOperations)UserAuthentication).Logout();
        }

        /// <summary>
        /// Updates the security attributes based on the current authenticated user.
        /// </summary>
        /// <remarks>
        /// This initiates the attribute value change and hence the attribute change notification. The observers (/settingsBinding: security attributes*) of this notification will be updated/notified accordingly.
        /// </remarks>
        /// <param name="userName">The user name.</param>
        /// <param name="token">The security token.</param>
        /// <param name="userToken">The user token.</param>
        /// <returns>returns true or false indicating successfully</returns>
        public bool UpdateSecurityAttributes(string userName,
                                                     object token,
                                                     object userToken)
        {
            // When no "Security" extension is loaded, this counts as success and no attribute or
            // event is touched.
            var securityExtension = (SecurityExtension)AttributeLoader.AttributeManager.GetExtensionInstance("Security");
            if (null == securityExtension) return true;

            try
            {
                // Roles and access level are captured before any setter runs, so the comparison
                // below can detect a real change.
                var oldRoles = LoggedInUserRoles;
                var oldAccessLevel = LoggedInAccessLevel;
                Logger.LogCustom(CustomFlags.SecurityChange, () => "Security Change: UpdateSecurityAttributes"); 

                //When a user name is given, authentication is successful
                if (!string.IsNullOrWhiteSpace(userName))
                {
                    // Throws InvalidCastException when userToken is not a UserToken. The catch
                    // below turns that into a false result.
                    var uToken = (UserToken)userToken;
                    var roles = uToken.Roles;
                    // Roles are set before the other attributes, and the later setters are skipped
                    // if an earlier one throws.
                    securityExtension.SetLoggedInUserRoles(roles);
                    securityExtension.SetLoggedIn(true);
                    securityExtension.SetLoggedInUserName(userName);
                    var accessToken = ((ISecurityToken) token).GetAccessToken();
                    securityExtension.SetLoggedInAccessLevel(accessToken);
                    // Stored in local time. The logoff branch leaves this value unchanged, so it
                    // keeps the previous login.
                    securityExtension.SetLastSuccessfulLogin(DateTime.Now);
                }
                else
                {
                    //When logoff is done reset to default values
                    securityExtension.SetLoggedInUserRoles(DefaultUserRole);
                    securityExtension.SetLoggedIn(false);
                    securityExtension.SetLoggedInUserName(string.Empty);
                    // -1 marks "no user", in contrast to the 0 that ReadIntOrDefaultValue returns
                    // before any value exists.
                    securityExtension.SetLoggedInAccessLevel(-1);
                }
                //Raise the Security Change Complete event if a user is logged in or logged out
                if (String.Compare(oldRoles, LoggedInUserRoles, StringComparison.OrdinalIgnoreCase) != 0 || oldAccessLevel != LoggedInAccessLevel)
                {
                    Logger.LogCustom(CustomFlags.SecurityChange, () => $"Security Change- User:{LoggedInUserName}, Roles:{LoggedInUserRoles}, AcessLevel:{LoggedInAccessLevel}"); 
                    // The null-conditional call covers the case of having no subscribers.
                    SecurityChangeComplete?.Invoke(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                // Setters that ran before the failure keep their values, so the attributes can be
                // partly updated while the method returns false.
                Logger.LogWarning(() => ex.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Updates the logOffTimeRemaining attribute. This drives an attribute change notification and hence would be pushed to notify the observers/subscibers
        /// /scripting: Security.AutoLogOffRemaining
        /// </summary>
        /// <param name="logOffTimeRemaining"></param>
        /// <returns>returns true or false indicating securitty related attribute</returns>
        public bool UpdateLogOffTimeRemaining(int logOffTimeRemaining)
        {
            // As in UpdateSecurityAttributes, a missing Security extension counts as success.
            var securityExtension = (SecurityExtension)AttributeLoader.AttributeManager.GetExtensionInstance("Security");
            if (null != securityExtension)
            {
                try
                {
                    securityExtension.SetAutoLogOffRemainingTime(logOffTimeRemaining);
                }
                catch (Exception e)
                {
                    // Failures are logged at trace level only, unlike the warning in
                    // UpdateSecurityAttributes.
                    Logger.LogTrace(() => e.ToString());
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Binds the child windows to auto logoff service
        /// </summary>
        /// <param name="window">The window</param>
        public void RegisterWindowToMonitorUserActivity(IUserActivity window)
        {
            // The service is looked up on every call. If it is not registered, the window is
            // silently left unmonitored.
            if (((Client.ViewApp.ViewApplication)Visualization.Client.Application.View.App.Application).GetService(typeof(IAutoLogOffService)) is IAutoLogOffService autoLogOffService)
            {
                autoLogOffService.RegisterWindowToMonitorUserActivity(window);
            }
        }

        /// <summary>
        /// Unregister the window(view) and it's windows(view binding is enabled) to stop monitoring the user activity.
        /// </summary>
        /// <param name="window">The window to be unregistered</param>
        public void UnregisterWindowToMonitorUserActivity(IUserActivity window)
        {
            // Unregistration is skipped without error when the auto logoff service is unavailable.
            if (((Client.ViewApp.ViewApplication)Visualization.Client.Application.View.App.Application).GetService(typeof(IAutoLogOffService)) is IAutoLogOffService autoLogOffService)
            {
                autoLogOffService.UnregisterWindowToMonitorUserActivity(window);
            }
        }

        /// <summary>
        /// Gets the named credentials.
        /// </summary>
        /// <param name="credentialname">The credential name.</param>
        /// <returns>returns a dictionary with key value pair</returns>
        public System.Collections.Generic.IDictionary<string, string> GetNamedCredentials(string credentialname)
        {
            // Goes through the lazily resolved authentication service above.
            return UserAuthentication.GetNamedCredentials(credentialname);
        }

        /// <summary>
        /// Gets the credential names.
        /// </summary>
        /// <returns>array of credential names as string</returns>
        public string[] GetCredentialNames()
        {
            // Names come from the application publisher, not from the authentication service used
            // by GetNamedCredentials.
            return Client.AppConfigInt.AppPublisher.Instance.GetGalaxyCredentialNameList();
        }
    }
}
