/*
 * Checks two data classes of a historian client: connection arguments, with their defaults and a
 * Copy that changes independently of its source, and an event that accepts custom properties only
 * after checking name, value and count. A helper turns each AddProperty call into its error code
 * and asserts that the success flag and a null error agree.
 */
using System;
using ElleLix;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Tests
{
    [TestClass]
    public class HistorianConnectionArgsTests
    {
        [TestMethod]
        public void CallerFillsArgsAndACopyChangesIndependently()
        {
            var args = new HistorianConnectionArgs();
            Assert.IsTrue(args.ReadOnly);
            Assert.AreEqual(string.Empty, args.StoreForwardPath);
            Assert.AreEqual(HistorianConnectionType.Default, args.ConnectionType);

            args.ServerName = "historian01";
            args.TcpPort = 4500;
            args.UserName = "operator";
            args.Password = "secret";
            args.ReadOnly = false;
            args.StoreForwardPath = @"C:\StoreForward";
            args.ConnectionType = HistorianConnectionType.Event;
            args.SecurityInfo = new HistorianSecurityInfo();

            // Plain values are copied, so changing the copy leaves args unchanged, but
            // SecurityInfo stays the same object in both.
            var copy = args.Copy();
            copy.ServerName = "historian02";
            copy.ReadOnly = true;

            Assert.AreEqual("historian01", args.ServerName);
            Assert.IsFalse(args.ReadOnly);
            Assert.AreEqual("historian02", copy.ServerName);
            Assert.AreEqual((ushort)4500, copy.TcpPort);
            Assert.AreEqual("operator", copy.UserName);
            Assert.AreEqual(HistorianConnectionType.Event, copy.ConnectionType);
            Assert.AreSame(args.SecurityInfo, copy.SecurityInfo);
        }
    }

    [TestClass]
    public class HistorianEventTests
    {
        /// <summary>
        /// Calls add on a fresh event and returns its error code, or null when the property was
        /// accepted.
        /// </summary>
        private static HistorianAccessError.ErrorValue? Rejection(Func<HistorianEvent, (bool, HistorianAccessError)> add)
        {
            var (added, error) = add(new HistorianEvent());
            Assert.AreEqual(added, error == null);
            return error?.ErrorCode;
        }

        [TestMethod]
        public void CallerFillsAnEventWithCustomProperties()
        {
            var historianEvent = new HistorianEvent
            {
                Id = Guid.NewGuid(),
                Source = "Reactor1",
                Area = "Plant",
                EventTime = new DateTime(2024, 5, 1, 8, 0, 0, DateTimeKind.Utc),
                Priority = 10,
                IsAlarm = true,
            };
            Assert.IsTrue(historianEvent.AddProperty("Batch_No#1", "B-100", out HistorianAccessError error));
            Assert.IsNull(error);
            Assert.IsTrue(historianEvent.AddProperty("Setpoint$", 72.5, out error));
            Assert.IsTrue(historianEvent.AddProperty("StartedAt", new DateTime(2024, 5, 1), out error));
            Assert.AreEqual("Reactor1", historianEvent.Source);
            Assert.IsTrue(historianEvent.IsAlarm);
        }

        [TestMethod]
        public void PropertyNamesAndValuesAreChecked()
        {
            HistorianAccessError e;
            Assert.AreEqual(HistorianAccessError.ErrorValue.NullPointerArgument, Rejection(ev => (ev.AddProperty(null, 1, out e), e)));
            // Names must be 1 to 32 characters: an empty name and 33 characters are refused, 32
            // are accepted.
            Assert.AreEqual(HistorianAccessError.ErrorValue.InvalidAlarmEventPropertyLength, Rejection(ev => (ev.AddProperty("", 1, out e), e)));
            Assert.AreEqual(HistorianAccessError.ErrorValue.InvalidAlarmEventPropertyLength, Rejection(ev => (ev.AddProperty(new string('n', 33), 1, out e), e)));
            Assert.IsNull(Rejection(ev => (ev.AddProperty(new string('n', 32), 1, out e), e)));
            // A tab, a hyphen and the reserved name PRIORITY are each refused with their own code.
            Assert.AreEqual(HistorianAccessError.ErrorValue.AlarmEventPropertyHasNonPrintableChar, Rejection(ev => (ev.AddProperty("Bad\tName", 1, out e), e)));
            Assert.AreEqual(HistorianAccessError.ErrorValue.AlarmEventPropertyHasInvalidSpecialChar, Rejection(ev => (ev.AddProperty("Bad-Name", 1, out e), e)));
            Assert.AreEqual(HistorianAccessError.ErrorValue.AlarmEventPropertyNameIsAReservedName, Rejection(ev => (ev.AddProperty("PRIORITY", 1, out e), e)));
            // String values are checked as well: null and a line break are refused.
            Assert.AreEqual(HistorianAccessError.ErrorValue.NullPointerArgument, Rejection(ev => (ev.AddProperty("Text", (string)null, out e), e)));
            Assert.AreEqual(HistorianAccessError.ErrorValue.AlarmEventPropertyHasNonPrintableChar, Rejection(ev => (ev.AddProperty("Text", "line\nbreak", out e), e)));
            // The name here is also invalid, yet the time error is the one reported, so the
            // too-old value is caught before the name.
            Assert.AreEqual(HistorianAccessError.ErrorValue.InvalidTimeRange, Rejection(ev => (ev.AddProperty("Bad-Name", HistorianConstants.ReasonableOldTime, out e), e)));

            var full = new HistorianEvent();
            // Fifty properties are accepted; the fifty-first is refused as a custom error with the
            // spaced description.
            for (int i = 0; i < 50; i++)
            {
                Assert.IsTrue(full.AddProperty("P" + i, i, out e));
            }
            Assert.IsFalse(full.AddProperty("P50", 50, out e));
            Assert.AreEqual(HistorianAccessError.ErrorValue.BadPropertiesOutOfRange, e.ErrorCode);
            Assert.AreEqual(HistorianAccessError.ErrorTypeValue.CustomError, e.ErrorType);
            Assert.AreEqual("Bad Properties Out Of Range", e.ErrorDescription);
        }
    }
}
