/*
 * Prism event type through which subscribers receive ConnectionStatusChange payloads from the
 * event aggregator.
 */
using Prism.Events;

namespace ElleLix.Client.CommonTypes
{
  public class ConnectionStatusChangeEvent : PubSubEvent<ConnectionStatusChange>
  {
  }
}
