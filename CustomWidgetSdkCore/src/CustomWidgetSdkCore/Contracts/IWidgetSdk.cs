namespace CustomWidgetSdkCore.Contracts
{
    /// <summary>
    /// Interface for the Widget SDK contract.
    /// </summary>
    public interface IWidgetSdk
    {
        #region Properties

        /// <summary>
        /// Gets or Sets the Current Asset.
        /// </summary>
        string CurrentAsset { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// Event handler for the CurrentAsset property changed event.
        /// </summary>
        event OnSdkPropertyChangedHandler CurrentAssetChanged;

        #endregion

        /// <summary>
        /// Get the credentials for a given alias name.
        /// </summary>
        /// <param name="credentialName">Alias name.</param>
        /// <returns>Returns the credentials keys and values for a given alias name.</returns>
        CredentialInfo[] GetNamedCredentials(string credentialName);
    }
}
