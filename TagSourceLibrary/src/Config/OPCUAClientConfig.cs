/*
 * Enumerations of OPC UA message security modes and security policy choices.
 */
namespace TagSourceLibrary.Config
{
    public enum OPCUAMessageSecurity
    {
        None,
        Sign,
        SignAndEncrypt
    }

    public enum OPCUASecurityPolicy
    {
        None,
        Basic128Rsa15,
        Basic256
    }
}
