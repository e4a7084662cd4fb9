namespace ElleLix.Visualization.Graphics.MAModel
{
    /// <summary>
    /// The logon of a client's user: the Windows session, the user and its token.
    /// </summary>
    public struct LogOnInfo
    {
        public int SessionId { get; set; }

        public string UserInfo { get; set; }

        public string Token { get; set; }
    }
}
