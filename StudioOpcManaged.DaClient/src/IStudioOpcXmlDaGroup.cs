namespace StudioOpcManaged.XmlClient
{
    /// <summary>
    /// One group of the OPC driver as its connection drives it: the items of a worksheet, their
    /// subscription on the server, and the read and write requests of the host.
    /// </summary>
    public interface IStudioOpcXmlDaGroup
    {
        int Number { get; set; }

        bool SubscriptionChanged { get; set; }

        bool Enable { get; set; }

        bool SubscriptionEnabled { get; }

        int SubscriptionUpdateRate { get; }

        bool Dead { get; set; }

        bool NeedSubscriptionPool { get; }

        string PingRate { get; set; }

        StudioXmlReadRequest ReadRequestPending { get; set; }

        StudioXmlWriteRequest WriteRequestPending { get; set; }

        bool SetItem(int nItemConfigLine, int nItem, string pszItemPath, string pszArrayIndex, bool bActive);

        bool SetActive(int nItem, bool bActive);

        bool SetSubscription(bool enable, uint publishRate, bool groupChanged, float percentDeadband);

        void UpdateSubscription(object server);

        void CommitItemActivation();

        bool CancelSubscription(object server);

        void ComputeNextPool();

        void OnSubscriptionData(xmldanet.xmlda.ItemValue itemValue);

        void CancelRequests();

        void PerformReadRequest(object server);

        void PerformWriteRequest(object server);

        string GetItemPath(int item);

        void Dispose();
    }
}
