/*
 * Payload-free Prism event; subscribers receive only the notification itself.
 */
using Prism.Events;

namespace ElleLix.Client.CommonTypes
{
  public sealed class ViewAppExitEvent : PubSubEvent
  {
  }
}
