// Stand-in for Xi.Client.Base.XiEncode (OPC Xi client): the encoder of a user's credentials and its key id.
namespace Xi.Client.Base
{
    using System;
    using System.Text;

    public class XiEncode
    {
        public XiEncode(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }

        /// <summary>Base64 of the UTF-8 text.</summary>
        public string Encode(string text)
        {
            return text == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }
    }
}
