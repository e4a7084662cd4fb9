namespace Historian.DPAPI
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// Protects text with the data protection API for this machine, with the machine's fingerprint as
    /// entropy: only a process on the same machine that knows the fingerprint can read it.
    /// </summary>
    public static class FingerprintedDataProtector
    {
        /// <summary>
        /// Protects the text.
        /// </summary>
        /// <param name="text">The text to protect.</param>
        /// <returns>The protected data, Base64 encoded.</returns>
        public static string Protect(string text)
        {
            var fingerprint = Encoding.UTF8.GetBytes(Environment.MachineName);
            var protectedData = ProtectedData.Protect(Encoding.UTF8.GetBytes(text), fingerprint, DataProtectionScope.LocalMachine);
            return Convert.ToBase64String(protectedData);
        }
    }
}
