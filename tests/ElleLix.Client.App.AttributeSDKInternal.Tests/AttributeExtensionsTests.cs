/*
 * Composes the attribute extensions from system-attributes.txt and checks that the settings,
 * security and system attributes read and write through the AttributeManagerRuntime. The test
 * class itself implements IAutoLogOffService, ISecurityToken and IUserActivity. It is registered
 * as the application's auto log-off service, passed as the token source at logon and handed in as
 * the window to monitor. ComposeExtensions runs before each test, so every test gets a freshly
 * loaded manager and new extension instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AttributeHostExample;
using ElleLix.Client.App.AttributeSDKInternal;
using ElleLix.Client.ViewApp;
using ElleLix.RuntimeData.RuntimeDataContracts;
using ElleLix.Security;
using ElleLix.Visualization.AttributeManager;
using ElleLix.Visualization.Client.Application.View;
using ElleLix.Visualization.Services.AutoLogOff;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace AttributeExtensions.Tests
{
    [TestClass]
    public class AttributeExtensionsTests : IAutoLogOffService, ISecurityToken, IUserActivity
    {
        private AttributeManagerRuntime manager;
        private SecurityAttributeInternal security;
        private SettingsAttributeInternal settings;
        private SystemAttributeInternal system;
        /// <summary>
        /// Records what the security attribute hands to the IAutoLogOffService, which is this
        /// class.
        /// </summary>
        private readonly List<IUserActivity> monitoredWindows = new List<IUserActivity>();

        [TestInitialize]
        public void ComposeExtensions()
        {
            this.manager = ExtensionHost.LoadAttributes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "system-attributes.txt"));
            var application = new ViewApplication();
            // Registers this instance, so the security attribute's window registrations arrive in
            // monitoredWindows.
            application.AddService(typeof(IAutoLogOffService), this);
            var extensions = ExtensionHost.Compose(this.manager);
            // Single fails unless exactly one extension of each type was composed.
            this.security = extensions.OfType<SecurityAttributeInternal>().Single();
            this.settings = extensions.OfType<SettingsAttributeInternal>().Single();
            this.system = extensions.OfType<SystemAttributeInternal>().Single();
        }

        [TestMethod]
        public void SettingsAndSecurityAttributesWriteAndReadTheirTypedValuesThroughTheAttributeManager()
        {
            var changed = new List<string>();
            this.settings.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            // The test never sets 60, so it is the value loaded from the attribute file.
            Assert.AreEqual(60, this.settings.TrendDuration);
            this.settings.TrendDuration = 30;
            this.settings.GridLines = false;
            Assert.AreEqual(30, this.settings.TrendDuration);
            Assert.IsFalse(this.settings.GridLines);
            // Shows that the setter writes through to the manager's attribute rather than only to
            // a local field.
            Assert.AreEqual(30, this.manager.GetAttribute("Settings.TrendDuration").AttributeValue.ValueInternal.ValueAsInt32);
            CollectionAssert.AreEqual(new[] { "TrendDuration", "GridLines" }, changed);

            this.settings.TrendDuration = 30;
            // PropertyChanged is raised only when the new value differs from the current one.
            Assert.AreEqual(2, changed.Count, "a value written again changes nothing");

            var login = new DateTime(2024, 3, 1, 8, 30, 0);
            this.security.LoggedInUserName = "operator";
            this.security.LastSuccessfulLogin = login;
            this.security.AutoLogOff = true;
            Assert.AreEqual("operator", this.security.LoggedInUserName);
            Assert.AreEqual(login, this.security.LastSuccessfulLogin);
            Assert.IsTrue(this.security.AutoLogOff);
            // Not set in this test; the value comes from the loaded attributes.
            Assert.AreEqual(600, this.security.AutoLogOffTimeSpan);
        }

        [TestMethod]
        public void SystemAttributesReadTheHostsClock()
        {
            var now = new DateTime(2024, 3, 1, 14, 5, 9, 250, DateTimeKind.Local);
            var changed = new List<string>();
            this.system.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            // The system attributes take their values from this call, not from the machine clock,
            // so the time is fixed.
            ExtensionHost.UpdateSystemClock(this.manager, now);

            Assert.AreEqual(14, this.system.Hour);
            Assert.AreEqual(250, this.system.Millisecond);
            Assert.AreEqual(2024, this.system.Year);
            Assert.AreEqual(now, this.system.DateTime);
            Assert.AreEqual(now.Date, this.system.Date);
            // DateString uses the current culture's short date format.
            Assert.AreEqual(now.ToShortDateString(), this.system.DateString);
            CollectionAssert.Contains(changed, "Hour");
        }

        [TestMethod]
        public void LogonAndLogoffUpdateTheSecurityAttributesAndTellOfTheChange()
        {
            int changes = 0;
            this.security.SecurityChangeComplete += (s, e) => changes++;

            // The access level is taken from the ISecurityToken passed in, which here is
            // GetAccessToken on this class.
            Assert.IsTrue(this.security.UpdateSecurityAttributes("operator", this, new UserToken { UserName = "operator", Roles = "Operators" }));
            Assert.IsTrue(this.security.LoggedIn);
            Assert.AreEqual("operator", this.security.LoggedInUserName);
            Assert.AreEqual("Operators", this.security.LoggedInUserRoles);
            Assert.AreEqual(this.GetAccessToken(), this.security.LoggedInAccessLevel);
            Assert.AreEqual(1, changes);

            // Roles that differ only in case, with the same access level, raise no
            // SecurityChangeComplete.
            Assert.IsTrue(this.security.UpdateSecurityAttributes("operator", this, new UserToken { UserName = "operator", Roles = "OPERATORS" }));
            Assert.AreEqual(1, changes, "the same roles and access level are no change");

            // A blank user name logs off: the name becomes empty, the roles "Not Configured", the
            // access level -1, and one more change event is raised.
            Assert.IsTrue(this.security.UpdateSecurityAttributes(" ", null, null));
            Assert.IsFalse(this.security.LoggedIn);
            Assert.AreEqual(string.Empty, this.security.LoggedInUserName);
            Assert.AreEqual("Not Configured", this.security.LoggedInUserRoles);
            Assert.AreEqual(-1, this.security.LoggedInAccessLevel);
            Assert.AreEqual(2, changes);

            // A token that is not a UserToken is refused with false and no event.
            Assert.IsFalse(this.security.UpdateSecurityAttributes("operator", this, "not a user token"));
            Assert.AreEqual(2, changes);
        }

        [TestMethod]
        public void WindowsAreHandedToTheHostsAutoLogoffService()
        {
            this.security.RegisterWindowToMonitorUserActivity(this);
            CollectionAssert.AreEqual(new IUserActivity[] { this }, this.monitoredWindows);
            this.security.UnregisterWindowToMonitorUserActivity(this);
            Assert.AreEqual(0, this.monitoredWindows.Count);
        }

        /// <summary>
        /// The value UpdateSecurityAttributes is expected to copy into LoggedInAccessLevel.
        /// </summary>
        public int GetAccessToken() => 9000;

        public void RegisterWindowToMonitorUserActivity(IUserActivity window) => this.monitoredWindows.Add(window);

        public void UnregisterWindowToMonitorUserActivity(IUserActivity window) => this.monitoredWindows.Remove(window);
    }
}
