namespace OpcDaHostExample
{
    using System;
    using System.Globalization;
    using System.Threading;
    using StudioOpcManaged;
    using StudioOpcManaged.DaClient;

    /// <summary>The driver's callbacks: each report of the group printed as one line.</summary>
    internal class DriverCallBacks : IStudioOpcClientCallBacks
    {
        public void OnDataChange(int nGroup, int nItem, OpcValue value, bool isDataChange, string itemPath)
        {
            Console.WriteLine("value row {0} {1} = {2} (quality {3:X2})", nItem, itemPath, value.Value, value.StatusCode);
        }

        public void OnCompleteAddItems(int nGroup, int itemsAdded)
        {
            Console.WriteLine("{0} items added", itemsAdded);
        }

        public void OnUpdateStatus(int nGroup, StatusType type, IStudioOpcStatus status)
        {
            Console.WriteLine("{0}: {1}", type, status.Description);
        }

        public void OnCompleteRead(int nGroup)
        {
        }

        public void OnCompleteWrite(int nGroup)
        {
        }

        /// <summary>Errors only; the lines of the maximum verbosity tell each step.</summary>
        public void Trace(int traceOption, int traceVerbosity, string message)
        {
            if (traceVerbosity != (int)TraceVerbosity.MAX_VERBOSITY)
                Console.WriteLine("trace: " + message);
        }
    }

    /// <summary>
    /// The driver's part: one group with a row for each item (the in-process server holds those given a value),
    /// subscribed every 100 ms, then the commands of stdin; the end of input removes the group.
    /// </summary>
    public static class Program
    {
        private const int UpdateRate = 100;

        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("OpcDaHostExample <item>[[<index>]][=<value>[,<value>...]]...   then on stdin: read | change <item> <value> | write <row> <value>");
                return 2;
            }
            using (Opc.Da.Server server = new Opc.Da.Server())
            using (StudioOpcDaClient client = new StudioOpcDaClient(server, Opc.Specification.COM_DA_30.Description, new DriverCallBacks()))
            {
                client.AddGroup(0, args.Length, false, "");
                for (int row = 0; row < args.Length; row++)
                {
                    string[] item = args[row].Split(new[] { '=' }, 2);
                    string[] path = item[0].TrimEnd(']').Split('[');
                    if (item.Length == 2)
                        Change(server, path[0], item[1]);
                    client.SetItem(0, row, row, path[0], path.Length > 1 ? path[1] : "", true);
                }
                client.SetSubscription(0, true, UpdateRate, 0);
                client.EnableGroup(0, true);
                Thread.Sleep(3 * UpdateRate);

                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                    if (words.Length == 1 && words[0] == "read")
                        client.ReadItemValues(0, 10, 0, false);
                    else if (words.Length == 3 && words[0] == "change")
                        Change(server, words[1], words[2]);
                    else if (words.Length == 3 && words[0] == "write")
                        client.WriteItemValues(0, new[] { int.Parse(words[1]) }, new[] { new OpcValue { Value = words[2] } }, 10, false);
                    else if (words.Length > 0)
                        Console.WriteLine("read | change <item> <value> | write <row> <value>");
                    // The reports of the subscription arrive within an update.
                    Thread.Sleep(3 * UpdateRate);
                }
                client.RemoveGroup(0);
                Console.WriteLine("group removed");
            }
            return 0;
        }

        /// <summary>
        /// The server's item takes a new value (a number, true/false or text, or an array of them split by commas), as
        /// its device gives it.
        /// </summary>
        private static void Change(Opc.Da.Server server, string item, string text)
        {
            object[] values = Array.ConvertAll(text.Split(','), element =>
            {
                double number;
                bool truth;
                return double.TryParse(element, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number
                    : bool.TryParse(element, out truth) ? (object)truth : element;
            });
            server.Write(new[] { new Opc.Da.ItemValue { ItemName = item, Value = values.Length > 1 ? values : values[0] } });
        }
    }
}
