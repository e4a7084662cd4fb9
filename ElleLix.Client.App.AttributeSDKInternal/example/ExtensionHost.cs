using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using ElleLix.Client.App.AttributeSDKInternal;
using ElleLix.Client.HostContracts;
using ElleLix.Visualization.AttributeExtension;
using ElleLix.Visualization.AttributeManager;
using ElleLix.Visualization.AttributeSecurityExtension;
using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;

namespace AttributeHostExample
{
    /// <summary>
    /// The host's part for the attribute extensions: the attribute manager with the application's attributes, the
    /// extensions composed against it, and the clock that keeps the MyViewApp.System attributes.
    /// </summary>
    public static class ExtensionHost
    {
        /// <summary>
        /// An attribute manager with the attributes of the definitions file: one line an attribute,
        /// "Group.Name Type [initial value]", the type one of the attribute editor's types.
        /// </summary>
        public static AttributeManagerRuntime LoadAttributes(string definitionsFile)
        {
            var manager = new AttributeManagerRuntime();
            var groups = new Dictionary<string, AttributeGroupRuntime>();
            foreach (var line in File.ReadAllLines(definitionsFile).Where(l => l.Trim().Length > 0))
            {
                var fields = line.Trim().Split(new[] { ' ' }, 3);
                var separator = fields[0].LastIndexOf('.');
                var groupName = fields[0].Substring(0, separator);
                if (!groups.TryGetValue(groupName, out var group))
                {
                    group = new AttributeGroupRuntime(groupName);
                    groups.Add(groupName, group);
                    manager.AddAttributeGroup(group);
                }

                var type = (SimpleAttributeType)Enum.Parse(typeof(SimpleAttributeType), fields[1]);
                var attribute = new AttributeRuntime(fields[0].Substring(separator + 1)) { AttributeType = AttributeHelper.GetRuntimeDataType(type) };
                attribute.SetDataValueConfigTime(fields.Length > 2 ? fields[2] : string.Empty, true);
                group.AddAttribute(attribute);
            }

            return manager;
        }

        /// <summary>
        /// Hands the attribute manager, with its security extension, to the extensions and composes them.
        /// </summary>
        public static IExtension[] Compose(AttributeManagerRuntime manager)
        {
            AttributeLoader.AttributeManager = manager;
            manager.RegisterExtension("Security", new SecurityExtension(manager));
            var container = new CompositionContainer(new AssemblyCatalog(typeof(SecurityAttributeInternal).Assembly));
            return container.GetExportedValues<IExtension>().ToArray();
        }

        /// <summary>
        /// Sets the MyViewApp.System attributes to the local time; the date and time values are kept in UTC.
        /// </summary>
        public static void UpdateSystemClock(AttributeManagerRuntime manager, DateTime now)
        {
            Set(manager, "Msec", now.Millisecond, DataType.Integer);
            Set(manager, "Second", now.Second, DataType.Integer);
            Set(manager, "Minute", now.Minute, DataType.Integer);
            Set(manager, "Hour", now.Hour, DataType.Integer);
            Set(manager, "Day", now.Day, DataType.Integer);
            Set(manager, "Month", now.Month, DataType.Integer);
            Set(manager, "Year", now.Year, DataType.Integer);
            Set(manager, "Date", now.Date.ToUniversalTime(), DataType.DateTime);
            Set(manager, "Time", now.ToUniversalTime(), DataType.DateTime);
            Set(manager, "DateTime", now.ToUniversalTime(), DataType.DateTime);
            Set(manager, "DateString", now.ToShortDateString(), DataType.Text);
            Set(manager, "TimeString", now.ToLongTimeString(), DataType.Text);
        }

        private static void Set(AttributeManagerRuntime manager, string name, object value, DataType dataType)
        {
            IAttributeData attribute = manager.GetAttribute("System." + name);
            attribute.SetValue(new VTS(new DataValue(value, dataType)), false);
        }
    }
}
