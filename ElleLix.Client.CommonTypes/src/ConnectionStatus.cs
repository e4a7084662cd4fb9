/*
 * Lists the connection and licensing states the client can report.
 */
namespace ElleLix.Client.CommonTypes
{
  public enum ConnectionStatus
  {
    Ok,
    LicenseInitializing,
    GracePeriod,
    DemoMode,
    DemoModeExpired,
  }
}
