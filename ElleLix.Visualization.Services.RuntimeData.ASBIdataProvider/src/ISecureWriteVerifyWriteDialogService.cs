namespace ElleLix.Client.HostContracts
{
    /// <summary>
    /// The host's dialog that asks for the signatures of secured and verified writes.
    /// </summary>
    public interface ISecureWriteVerifyWriteDialogService
    {
    }
}
