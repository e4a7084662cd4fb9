// Stand-in for the data bus security SDK: the token of an authenticated user.
namespace ElleLixServices.Contract
{
    using System;

    public class UserToken
    {
        public ushort Encryption { get; set; }

        public string HostName { get; set; }

        public ushort IdType { get; set; }

        public string LocationID { get; set; }

        public byte[] SamlToken { get; set; }

        public string UserName { get; set; }

        public DateTime Validity { get; set; }

        public byte[] X509Certificate { get; set; }
    }
}
