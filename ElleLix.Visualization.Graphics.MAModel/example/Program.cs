using System;
using System.Linq;
using Asb.Runtime.V3;
using AlarmMgrDataProviderCOM;
using ElleLix.Visualization.Graphics.MAModel;

namespace MASessionHostExample
{
    /// <summary>
    /// One client session over a display, driven from standard input:
    /// MASessionHostExample &lt;display folder&gt; &lt;display&gt; [edge]
    /// Without "edge" the references without a connection are items of the data service "Plant"
    /// (started here, with Tank1.Level = 12.5 and Pump1.Running = false); with "edge" they are items of the edge data client ("hmi").
    /// Commands: read|sub|exec &lt;locator&gt;, write &lt;locator&gt; &lt;value&gt;, update &lt;reference&gt; &lt;value&gt; (edge:
    /// the edge daemon's value), alarm &lt;provider&gt; &lt;group&gt; &lt;name&gt; &lt;priority&gt; &lt;value&gt;, ack &lt;control&gt;
    /// &lt;alarm id&gt; &lt;comment&gt;. The lines the model sends the client are written as they come; the input's
    /// end stops the session.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            bool edge = args.Length > 2 && args[2] == "edge";
            DataService plant = edge ? null : DataService.Start("Plant");
            plant?.SetValue("Tank1.Level", 12.5);
            plant?.SetValue("Pump1.Running", false);

            var host = new SessionHost(args[0], edge ? "hmi" : "Plant", edge);
            host.Sent += line => Console.WriteLine(line);
            host.Open(args[1]);

            string command;
            while ((command = Console.ReadLine()) != null)
            {
                string[] words = command.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
                switch (words.FirstOrDefault())
                {
                    case "read":
                        ExpressionData data = host.Proxy.ReadData(words[1]);
                        Console.WriteLine("read " + data.Locator + " = " + data.Value + " (" + data.IwsDataType + ")");
                        break;
                    case "sub":
                        host.Proxy.Subscribe(words[1]);
                        break;
                    case "write":
                        WriteOperationResult result = host.Proxy.WriteData(words[1], new ExpressionData(words[1], words[2], true, 192, DateTime.Now, IwsDataType.String));
                        Console.WriteLine("write " + result.Message);
                        break;
                    case "update":
                        Console.WriteLine("update " + host.Proxy.WriteReference(words[1], new ExpressionData(words[1], words[2], true, 192, DateTime.Now, IwsDataType.Real)).Message);
                        break;
                    case "exec":
                        host.Proxy.ExecuteAnimation(words[1]);
                        break;
                    case "alarm":
                        string[] alarm = command.Split(' ');
                        Console.WriteLine("raised " + AlarmMgrDataProvider.RaiseAlarm(alarm[1], alarm[2], alarm[3], short.Parse(alarm[4]), alarm[5]));
                        break;
                    case "ack":
                        Console.WriteLine("ack " + host.Proxy.AckAlarm(words[1], words[2], words.Length > 3 ? words[3] : null, null, null));
                        break;
                }
            }

            host.Proxy.Stop();
            plant?.Stop();
        }
    }
}
