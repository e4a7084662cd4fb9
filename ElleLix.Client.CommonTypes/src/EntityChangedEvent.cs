/*
 * Prism event carrying EntityTypes flags, so one publish can name several kinds at once.
 */
using Prism.Events;

namespace ElleLix.Client.CommonTypes
{
  public class EntityChangedEvent : PubSubEvent<EntityTypes> { }
}
