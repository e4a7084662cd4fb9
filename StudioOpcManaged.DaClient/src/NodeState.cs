namespace StudioOpcManaged
{
    /// <summary>
    /// The outcome code of a status: every item succeeded, some items failed, or the request failed.
    /// </summary>
    public enum NodeState
    {
        Success,
        FailureOneItem,
        Failure,
    }
}
