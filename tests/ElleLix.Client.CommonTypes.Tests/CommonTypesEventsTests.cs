/*
 * Checks the three event types of ElleLix.Client.CommonTypes. Publish hands the payload to every
 * subscriber in subscription order. A flags payload arrives with exactly the flags that were set.
 * An event without a payload calls its subscriber once per Publish.
 */
using System.Collections.Generic;
using ElleLix.Client.CommonTypes;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Client.CommonTypes.Tests
{
    [TestClass]
    public class CommonTypesEventsTests
    {
        [TestMethod]
        public void EventsPublishTheirPayloadToEachSubscriber()
        {
            var statusChanged = new ConnectionStatusChangeEvent();
            var statuses = new List<string>();
            statusChanged.Subscribe(c => statuses.Add(c.GalaxyName + ":" + c.ConnectionStatus));
            statusChanged.Subscribe(c => statuses.Add("second " + c.ConnectionStatus));
            statusChanged.Publish(new ConnectionStatusChange("Plant", ConnectionStatus.GracePeriod));
            CollectionAssert.AreEqual(new[] { "Plant:GracePeriod", "second GracePeriod" }, statuses);

            var entityChanged = new EntityChangedEvent();
            EntityTypes changed = EntityTypes.None;
            entityChanged.Subscribe(t => changed = t);
            // Graphic and Widget are combined with |, so one publish delivers both flags while
            // Layout stays clear.
            entityChanged.Publish(EntityTypes.Graphic | EntityTypes.Widget);
            Assert.IsTrue(changed.HasFlag(EntityTypes.Widget) && changed.HasFlag(EntityTypes.Graphic) && !changed.HasFlag(EntityTypes.Layout));

            var exit = new ViewAppExitEvent();
            int exits = 0;
            exit.Subscribe(() => exits++);
            exit.Publish();
            Assert.AreEqual(1, exits);
        }
    }
}
