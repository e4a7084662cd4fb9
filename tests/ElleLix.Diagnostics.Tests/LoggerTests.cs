/*
 * Checks that Logger writes its entries through System.Diagnostics.Trace by capturing them with a
 * TextWriterTraceListener over a string. Each call form used here is matched to one output line
 * prefixed by its level, and for custom entries by the category name. The forms are an error, a
 * warning with an exception, a custom entry by registered flag, one by the built-in connection
 * category, one by a CustomFlags value, and a dispose error. The listener is removed in finally so
 * later tests do not inherit it.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Diagnostics.Tests
{
    [TestClass]
    public class LoggerTests
    {
        [TestMethod]
        public void EntriesGoThroughTraceWithLevelAndCategory()
        {
            var writer = new StringWriter();
            var listener = new TextWriterTraceListener(writer);
            Trace.Listeners.Add(listener);
            try
            {
                int flag = Logger.LogRegisterCustomFlag("GetVisualElement");
                // Registering the same name again returns the same flag, and that flag differs
                // from the built-in connection category.
                Assert.AreEqual(flag, Logger.LogRegisterCustomFlag("GetVisualElement"));
                Assert.AreNotEqual(flag, Logger.ConnectionCategory);

                Logger.LogError("disk full");
                // The lambda's text is followed by the exception's ToString, which gives the type
                // name and then the message.
                Logger.LogWarning(() => "lost", new TimeoutException("late"));
                Logger.LogCustom(flag, "3 elements");
                Logger.LogCustom(Logger.ConnectionCategory, () => "connected");
                Logger.LogCustom(CustomFlags.Navigation, () => "closing");
                Logger.LogDisposeError(typeof(LoggerTests));
                // Flushes buffered trace output into the StringWriter before it is read.
                Trace.Flush();

                string[] lines = writer.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                CollectionAssert.AreEqual(new[]
                {
                    "Error: disk full",
                    "Warning: lost System.TimeoutException: late",
                    "Custom/GetVisualElement: 3 elements",
                    "Custom/Connection: connected",
                    "Custom/Navigation: closing",
                    "Error/Dispose: ElleLix.Diagnostics.Tests.LoggerTests was not disposed.",
                }, lines);
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
        }
    }
}
