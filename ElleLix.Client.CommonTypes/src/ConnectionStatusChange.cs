/*
 * Immutable pairing of a galaxy name with a connection status, both set once in the constructor;
 * neither argument is checked for null.
 */
namespace ElleLix.Client.CommonTypes
{
  public sealed class ConnectionStatusChange
  {
    public ConnectionStatusChange(string galaxyName, ConnectionStatus connectionStatus)
    {
      this.GalaxyName = galaxyName;
      this.ConnectionStatus = connectionStatus;
    }

    public string GalaxyName { get; }

    public ConnectionStatus ConnectionStatus { get; }
  }
}
