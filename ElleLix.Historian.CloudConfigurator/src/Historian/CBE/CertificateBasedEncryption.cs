namespace Historian.CBE
{
    using System;
    using System.Globalization;
    using System.Security.Cryptography;
    using System.Security.Cryptography.Pkcs;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;

    /// <summary>
    /// Encrypts text for the holder of a certificate: only the private key of that certificate can read it.
    /// </summary>
    public static class CertificateBasedEncryption
    {
        /// <summary>
        /// Encrypts the text with the RSA public key of the certificate that has the given thumbprint in the
        /// local machine's personal store, as a PKCS#7 enveloped message.
        /// </summary>
        /// <param name="thumbprint">Thumbprint of the recipient's certificate.</param>
        /// <param name="text">The text to encrypt.</param>
        /// <returns>The enveloped message, Base64 encoded.</returns>
        public static string Encrypt(string thumbprint, string text)
        {
            var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                var found = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);
                if (found.Count == 0)
                {
                    throw new CryptographicException(string.Format(CultureInfo.InvariantCulture, "No certificate with thumbprint {0} in the local machine's personal store.", thumbprint));
                }

                var envelope = new EnvelopedCms(new ContentInfo(Encoding.UTF8.GetBytes(text)));
                envelope.Encrypt(new CmsRecipient(found[0]));
                return Convert.ToBase64String(envelope.Encode());
            }
            finally
            {
                store.Close();
            }
        }
    }
}
