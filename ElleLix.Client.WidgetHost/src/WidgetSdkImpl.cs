/*
 * Implements the widget SDK on top of the application's navigation and security services as one
 * shared instance. The current asset is read and written through MyViewApp.Navigation, and the
 * currentAsset field serves as a fallback when that service throws. Changes from the setter and
 * from navigation's own PropertyChanged both end in OnCurrentAssetChanged, which updates the field
 * and raises CurrentAssetChanged. Named credentials are copied into SDK CredentialInfo objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElleLix.Client.CommonCore;
using ElleLix.Client.RuntimeData.Contracts;
using ElleLix.Diagnostics;
using CustomWidgetSdkCore.Contracts;

namespace ElleLix.Client.WidgetHost
{
    internal class WidgetSdkImpl: IWidgetSdk
    {
        private static WidgetSdkImpl instance;

        private static readonly object instanceLock = new object();

        private string currentAsset = null;

        /// <summary>
        /// The unlocked check skips locking once the instance exists. The second check under the
        /// lock stops two threads that both saw null from each creating an instance.
        /// </summary>
        public static WidgetSdkImpl Instance
        {
            get
            {
                if (WidgetSdkImpl.instance == null)
                {
                    lock (WidgetSdkImpl.instanceLock)
                    {
                        if (WidgetSdkImpl.instance == null)
                        {
                            WidgetSdkImpl.instance = new WidgetSdkImpl();
                        }
                    }
                }

                return WidgetSdkImpl.instance;
            }
        }

        public event OnSdkPropertyChangedHandler CurrentAssetChanged;

        public string CurrentAsset
        {
            get
            {
                try
                {
                    return MyViewApp.Navigation.CurrentAsset;
                }
                catch (Exception ex)
                {
                    Logger.LogWarning(() => $"[WidgetSDK] Get CurrentAsset failed.", ex);
                    // Falls back to the last value stored by the setter or recorded by a change
                    // notification, which is null before either has happened.
                    return this.currentAsset;
                }
            }
            set
            {
                try
                {
                    MyViewApp.Navigation.CurrentAsset = value;
                }
                catch (Exception ex)
                {
                    this.currentAsset = value;
                    Logger.LogWarning(() => $"[WidgetSDK] Set CurrentAsset failed.", ex);
                }
                // Raised whether or not the navigation write succeeded, so subscribers see the
                // requested value.
                this.OnCurrentAssetChanged("CurrentAsset", value);
            }
        }




        public WidgetSdkImpl()
        {
            // Subscribing here lets the instance follow asset changes made outside the SDK.
            MyViewApp.Navigation.PropertyChanged += this.NavigationPropertyChanged;

            EventHandler onProcessExit = null;
            onProcessExit = (_, __) =>
            {
                AppDomain.CurrentDomain.DomainUnload -= onProcessExit;
                MyViewApp.Navigation.PropertyChanged -= this.NavigationPropertyChanged;
            };
            AppDomain.CurrentDomain.ProcessExit += onProcessExit;
        }

        protected virtual void OnCurrentAssetChanged(string propertyName, string newValue)
        {
            if (this.currentAsset != newValue)
            {
                this.currentAsset = newValue;
            }

            CurrentAssetChanged?.Invoke(this, new SdkPropertyChangedArgs(propertyName, newValue));
        }

        #region ISecurity
        public CredentialInfo[] GetNamedCredentials(string credentialName)
        {
            try
            {
                var credentials = MyViewApp.Security.GetNamedCredentials(credentialName);
                // Null or empty results and any exception all produce an empty array, so callers
                // never receive null.
                if (credentials == null || credentials.Count <= 0)
                { 
                    return new CredentialInfo[0];
                }

                var credentialInfos = new List<CredentialInfo>();

                foreach (var item in credentials)
                {
                    credentialInfos.Add(new CredentialInfo() { Key = item.Key, Value = item.Value });
                }

                var result = credentialInfos.ToArray();
                credentialInfos.Clear();
                credentialInfos = null;
                return result;
            }
            catch(Exception ex)
            {
                Logger.LogWarning(() => $"[WidgetSDK] Execute GetNamedCredentials failed.", ex);
                return new CredentialInfo[0];
            }
        }
        #endregion

        /// <summary>
        /// The name match ignores case. The value is then re-read from navigation and raised under
        /// the fixed name CurrentAsset.
        /// </summary>
        private void NavigationPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (String.Equals("CurrentAsset", e.PropertyName, StringComparison.OrdinalIgnoreCase))
            {
                this.currentAsset = this.CurrentAsset;
                this.OnCurrentAssetChanged("CurrentAsset", this.currentAsset);
            }
        }
    }
}
