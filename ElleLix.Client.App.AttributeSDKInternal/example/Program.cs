/*
 * Loads the attributes of a definitions file, composes the extensions against them, stamps the
 * clock attributes, and then reads and writes values through the system, settings and security
 * extensions. The path is the first argument, or system-attributes.txt in the program folder when
 * no argument is given.
 */
using System;
using System.IO;
using System.Linq;
using ElleLix.Client.App.AttributeSDKInternal;
using ElleLix.Client.ViewApp;
using ElleLix.Visualization.Client.Application.View;

namespace AttributeHostExample
{
    /// <summary>
    /// Hosts the attribute extensions: composes them against the attributes of the definitions file, sets the clock,
    /// and reads and writes a few attributes through them.
    /// Usage: AttributeHostExample [system-attributes.txt]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var definitions = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "system-attributes.txt");
            // Throws on a line without a dot, with fewer than two fields or with an unknown type
            // name. Nothing here catches the exception, so the program ends.
            var manager = ExtensionHost.LoadAttributes(definitions);
            new ViewApplication();
            // Compose stores the manager in AttributeLoader and registers the Security extension
            // before composing.
            var extensions = ExtensionHost.Compose(manager);
            foreach (var extension in extensions)
            {
                Console.WriteLine("Composed " + extension.ExtensionTypeName);
            }

            // The local time goes in, but the Date, Time and DateTime attributes are stored in
            // UTC.
            ExtensionHost.UpdateSystemClock(manager, DateTime.Now);
            // Single throws unless exactly one composed extension has this type.
            var system = extensions.OfType<SystemAttributeInternal>().Single();
            Console.WriteLine("MyViewApp.System.DateTime = " + system.DateTime + ", Hour = " + system.Hour);

            var settings = extensions.OfType<SettingsAttributeInternal>().Single();
            // Subscribing before the write below means any change notification that write raises
            // is printed.
            settings.PropertyChanged += (s, e) => Console.WriteLine("Changed: MyViewApp.Settings." + e.PropertyName);
            Console.WriteLine("MyViewApp.Settings.TrendDuration = " + settings.TrendDuration);
            settings.TrendDuration = 30;
            Console.WriteLine("MyViewApp.Settings.TrendDuration = " + settings.TrendDuration);

            var security = extensions.OfType<SecurityAttributeInternal>().Single();
            Console.WriteLine("MyViewApp.Security.LoggedIn = " + security.LoggedIn + ", roles = " + security.LoggedInUserRoles + ", access level = " + security.LoggedInAccessLevel);
            // Returns 0 on every completed run, because failures surface as exceptions.
            return 0;
        }
    }
}
