// Test helper shared by the widget tests (043, 067): the test widget and its page, as the browser stand-in runs it.
using System;
using System.IO;
using System.Threading;
using ElleLix.Client.WebControls;

namespace Widgets.Tests
{
    internal static class WidgetPage
    {
        /// <summary>
        /// The test widget (tests/Shared/widgets), a Web_Browser widget with the shared scripts beside it.
        /// </summary>
        public static readonly string WidgetFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "widgets", "Web_Browser");

        /// <summary>
        /// Waits until the expression, evaluated in the browser's page, gives the value.
        /// </summary>
        public static void Shows(WebControl browser, string expression, object value)
        {
            Assert(() => Equals(browser.EvalScriptAsync(expression).Result, value), expression + " to give " + value);
        }

        public static void Assert(Func<bool> condition, string what)
        {
            if (!SpinWait.SpinUntil(condition, 10000))
            {
                throw new TimeoutException("Waited in vain for " + what);
            }
        }
    }
}
