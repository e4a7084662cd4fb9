/*
 * Result statuses and internal task codes for logon, logout and security-system checks.
 */
namespace StudioToolkitNet
{
    public enum LogonHelperStatus
    {
        OK = 0,
        FAIL,
        WAITING,
        SECURITY_SYSTEM_DISABLED,
        SECURITY_SYSTEM_ENABLED,
    }

    enum LogonHelperTaskCode
    {
        LOGON = 0,
        LOGOUT,
        CHECK_SECURITY_SYSTEM,
    }
}
