// Stand-in for Xi.Client.Credentials.XiUserInfo (OPC Xi client): a user's name and encoded password, with the encoder's id.
namespace Xi.Client.Credentials
{
    using System;

    public class XiUserInfo
    {
        public XiUserInfo(Func<string, string> encode, string userName, string password)
        {
            UserName = userName;
            EncodedPassword = encode(password);
        }

        public string UserName { get; private set; }

        public string EncodedPassword { get; private set; }

        public string Id { get; set; }
    }
}
