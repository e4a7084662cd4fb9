namespace ElleLix.RuntimeData.RuntimeDataContracts
{
    using System;

    /// <summary>
    /// The identity of a user as the runtime data services carry it: the names, the credentials or
    /// tokens that prove it, and the user's roles.
    /// </summary>
    public class UserToken
    {
        public ushort Encryption { get; set; }

        public string HostName { get; set; }

        public ushort IdType { get; set; }

        public string LocationId { get; set; }

        public string Password { get; set; }

        public byte[] SamlToken { get; set; }

        public string UserName { get; set; }

        public DateTime Validity { get; set; }

        public string JwtToken { get; set; }

        public byte[] X509Certificate { get; set; }

        /// <summary>
        /// Gets or sets the user's roles, as one text.
        /// </summary>
        public string Roles { get; set; }
    }
}
