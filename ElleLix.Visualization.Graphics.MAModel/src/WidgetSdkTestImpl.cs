/*
 * Supplies a fixed IWidgetSdk. CurrentAsset holds a string and announces each assignment through
 * CurrentAssetChanged. GetNamedCredentials answers every name with the same two key/value entries.
 */
using ElleLix.Diagnostics;
using CustomWidgetSdkCore.Contracts;
using System;
using System.Collections.Generic;

namespace ElleLix.Visualization.Graphics.MAModel
{
    internal class WidgetSdkTestImpl : IWidgetSdk
    {
        public event OnSdkPropertyChangedHandler CurrentAssetChanged;


        /// <summary>
        /// Seeded with the local clock at construction, formatted by the current culture, so
        /// instances made at different times start with different values.
        /// </summary>
        private string currentAsset = "InitCurrentAsset_" + DateTime.Now;
        public string CurrentAsset 
        {
            get { return this.currentAsset; }
            // The value is stored before OnCurrentAssetChanged runs, so the comparison there finds
            // nothing to change. The event fires on every assignment, including one that repeats
            // the old value.
            set
            {
                this.currentAsset = value;
                this.OnCurrentAssetChanged(value);
            }
        }


        /// <summary>
        /// credentialName is never read. Each call builds a new two-entry array, so a caller that
        /// edits the result does not affect later calls.
        /// </summary>
        public CredentialInfo[] GetNamedCredentials(string credentialName)
        {
            try
            {
                List<CredentialInfo> credentialInfoList = new List<CredentialInfo>
                {
                    new CredentialInfo { Key = "user", Value = "testUser" },
                    new CredentialInfo { Key = "password", Value = "testPassword" }
                };

                var credentialInfoArray = credentialInfoList.ToArray();
                credentialInfoList.Clear();

                return credentialInfoArray;
            }
            catch (Exception ex)
            {
                Logger.LogWarning(() => "[WidgetSDK] Execute GetNamedCredentials failed.", ex);
                return new CredentialInfo[] { };
            }
        }

        protected virtual void OnCurrentAssetChanged(string newValue)
        {
            if (this.currentAsset != newValue)
            {
                this.currentAsset = newValue;
            }

            if (this.CurrentAssetChanged != null)
            {
                this.CurrentAssetChanged(this, new SdkPropertyChangedArgs("CurrentAsset", newValue));
            }
        }

    }
}
