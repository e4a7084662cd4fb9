/*
 * Sets the attributes of the attribute manager's "Security" group that describe the logged-in
 * user. Each public setter passes a fixed attribute name, its value and a data type to
 * SetAttribute. SetAttribute prefixes the group name, looks the attribute up in the manager given
 * to the constructor, and writes the value as a VTS of a DataValue.
 */
namespace ElleLix.Visualization.AttributeSecurityExtension
{
    using System;
    using ElleLix.Visualization.AttributeExtension;
    using ElleLix.Visualization.AttributeManager;
    using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;

    /// <summary>
    /// The attribute manager's security extension: sets the attributes of the "Security" group that describe the
    /// logged-in user.
    /// </summary>
    public class SecurityExtension
    {
        /// <summary>
        /// The trailing dot builds the qualified name: "Security." + "LoggedIn" gives
        /// "Security.LoggedIn".
        /// </summary>
        private const string GroupName = "Security.";

        private readonly AttributeManagerRuntime attributeManager;

        /// <summary>
        /// ExtensionHost.Compose builds one of these on the manager it composes with and registers
        /// it under "Security".
        /// </summary>
        public SecurityExtension(AttributeManagerRuntime attributeManager)
        {
            this.attributeManager = attributeManager;
        }

        public void SetLoggedIn(bool loggedIn)
        {
            this.SetAttribute("LoggedIn", loggedIn, DataType.Boolean);
        }

        public void SetLoggedInUserName(string userName)
        {
            this.SetAttribute("LoggedInUserName", userName, DataType.Text);
        }

        public void SetLoggedInUserRoles(string roles)
        {
            this.SetAttribute("LoggedInUserRoles", roles, DataType.Text);
        }

        public void SetLoggedInAccessLevel(int accessLevel)
        {
            this.SetAttribute("LoggedInAccessLevel", accessLevel, DataType.Integer);
        }

        public void SetLastSuccessfulLogin(DateTime lastSuccessfulLogin)
        {
            this.SetAttribute("LastSuccessfulLogin", lastSuccessfulLogin, DataType.DateTime);
        }

        public void SetAutoLogOffRemainingTime(int remainingSeconds)
        {
            this.SetAttribute("AutoLogOffRemainingTime", remainingSeconds, DataType.Integer);
        }

        /// <summary>
        /// Sets a security attribute; one the attribute manager does not have throws NullReferenceException.
        /// </summary>
        private void SetAttribute(string name, object value, DataType dataType)
        {
            IAttributeData attribute = this.attributeManager.GetAttribute(GroupName + name);
            // The value is written the same way, including the false argument, as
            // ExtensionHost.Set writes the System attributes.
            attribute.SetValue(new VTS(new DataValue(value, dataType)), false);
        }
    }
}
