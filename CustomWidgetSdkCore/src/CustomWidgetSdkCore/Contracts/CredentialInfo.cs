namespace CustomWidgetSdkCore.Contracts
{
    /// <summary>
    /// Class that represents a credentials object.
    /// </summary>
    public class CredentialInfo
    {
        /// <summary>
        /// The key of the credential.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// The value of the credential.
        /// </summary>
        public string Value { get; set; }
    }
}
