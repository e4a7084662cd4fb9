using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using ElleLix.Client.HostConfig;
using ElleLix.RuntimeData.ASBRuntimeDataContracts;
using ElleLix.RuntimeData.RuntimeDataContracts;
using ElleLix.Security;
using ElleLix.Visualization.Graphics.MACommon;
using ElleLix.Visualization.Graphics.MAModel;
using ElleLix.Visualization.Graphics.ModelProxyLibrary;
using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;

namespace MASessionHostExample
{
    /// <summary>
    /// The session manager's part for one client session: it configures the mobile-access runtime
    /// (display folder, repository, edge mode), hands the runtime its services (the user
    /// authentication, the reading of quality statuses), makes the session's model proxy and
    /// receives what the model sends the client.
    /// </summary>
    public class SessionHost : IMADataChange, IServiceProvider, IUserAuthentication, IQualityStatus
    {
        private const int GoodQuality = 192;

        /// <param name="displayFolder">The folder of the display files.</param>
        /// <param name="repository">The data connection of references without one.</param>
        /// <param name="edge">True to serve an edge client (data through the edge data client, "hmi").</param>
        public SessionHost(string displayFolder, string repository, bool edge)
        {
            Environment.SetEnvironmentVariable("MASymbolFilesPath", displayFolder);
            Environment.SetEnvironmentVariable("MARepositoryName", repository);
            Environment.SetEnvironmentVariable("MAEdgeClient", edge.ToString());
            // MAModelProxy reads these once, when first used; a later session reads them again here.
            MAApp.Initialize();
            HostConfiguration.DependencyResolver = this;
            StatusHelper.QualityStatus = this;
            // The runtime loads the edge data client and the view models by "<name>.dll" from beside the host.
            ServiceFactoryImplement.AddResolvePath(AppDomain.CurrentDomain.BaseDirectory);
            this.Proxy = new MAModelProxy(Guid.NewGuid().ToString());
        }

        /// <summary>
        /// Raised for each thing the model sends the client, as one line of text.
        /// </summary>
        public event Action<string> Sent;

        public MAModelProxy Proxy { get; }

        /// <summary>
        /// Loads the display for the client, subscribes the locators the client shows, and starts it.
        /// </summary>
        public void Open(string display, params string[] locators)
        {
            this.Proxy.Load(null, display);
            this.Proxy.SetSubscriptionCallback(this);
            foreach (string locator in locators)
            {
                this.Proxy.Subscribe(locator);
            }

            this.Proxy.Start();
        }

        public void OnPropertyDataChange(PropertyData data) => this.Send("property " + data.Locator + " = " + data.Value);

        public void OnExpressionDataChange(ExpressionData data) => this.Send("expression " + data.Locator + " = " + data.Value + (data.IsStatusGood ? string.Empty : " (not good)"));

        public void OnReferenceDataChange(ExpressionData data) => this.Send("reference " + data.Locator + " = " + data.Value);

        public void OnArchestAAlarmDataChange(ElleLixAlarmData data) =>
            this.Send("alarm " + data.ControlLocator + " " + data.Operation + " " + data.Alarm.AlarmID + " " + data.Alarm.AlarmName + " " + data.Alarm.State + " " + data.Alarm.AckComment);

        public void OnShowSymbolCallback(DisplayInfo info) => this.Send("show " + info.SymbolName);

        public void OnHideSymbolCallback(HideSymbolInfo info) => this.Send("hide " + info.SymbolName);

        public object GetService(Type serviceType) => serviceType.IsInstanceOfType(this) ? this : null;

        public UserToken CurrentLoggedOnUserToken { get; private set; }

        public SafeHandle CurrentImpersonationToken => null;

        public ISsoTokenInfo CurrentSsoToken => null;

        public IDictionary<string, string> GetNamedCredentials(string credentialName) => null;

        public void UpdateCurrentLoggedOnUserToken(string reason, UserToken token) => this.CurrentLoggedOnUserToken = token;

        /// <summary>
        /// A status is good when its quality bits are (OPC quality 192 and up).
        /// </summary>
        public bool IsStatusGood(int status) => status >= GoodQuality && status <= 0xFF;

        public int GetStatusFromStatusType(StatusSettingType statusType) => statusType == StatusSettingType.Good ? GoodQuality : 0;

        private void Send(string line) => this.Sent?.Invoke(line);
    }
}
