// Stand-in for the graphics host program that runs the model proxy services (053) on its UI thread.
using System;
using System.IO;
using System.ServiceModel;
using AlarmMgrDataProviderCOM;
using ElleLix.Visualization.Graphics.MAContractsLib;
using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;
using ElleLix.Visualization.Graphics.ModelProxyLibrary;

namespace ModelProxyHost
{
    /// <summary>
    /// Starts the alarm and security model services as the graphics host does, from its UI thread (here a
    /// ThreadSynchronizationContext), and moves them to net.tcp without transport security on the given
    /// address, the alarm service on the port and the security service on the next one (Mono's net.tcp
    /// listeners do not share a port). Alarms listed in a file are raised in the stand-in alarm manager
    /// first, one "provider group name priority value" a line. It runs until its input ends.
    /// Usage: ModelProxyHost [host] [port] [alarms file]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string host = args.Length > 0 ? args[0] : "127.0.0.1";
            int port = args.Length > 1 ? int.Parse(args[1]) : 55701;
            if (args.Length > 2)
            {
                foreach (string line in File.ReadAllLines(args[2]))
                {
                    string[] fields = line.Split((char[])null, 5, StringSplitOptions.RemoveEmptyEntries);
                    if (fields.Length == 5)
                    {
                        Console.WriteLine("Raised " + fields[2] + ": " + AlarmMgrDataProvider.RaiseAlarm(fields[0], fields[1], fields[2], short.Parse(fields[3]), fields[4]));
                    }
                }
            }

            using (var ui = new ThreadSynchronizationContext())
            {
                bool started = false;
                ui.Send(
                    _ =>
                    {
                        started = ServiceFactory.CreateProxyServices();
                        Move<IAlarmControlViewModel>(host, port);
                        Move<ISecurityProxy>(host, port + 1);
                    },
                    null);
                Console.WriteLine(started ? "Model proxy services started on " + host + ":" + port : "Model proxy services failed to start");
                Console.In.ReadToEnd();
                ServiceFactory.RemoveProxyServices();
            }

            return 0;
        }

        private static void Move<T>(string host, int port)
            where T : IDisposable
        {
            var binding = (NetTcpBinding)ServiceFactoryImplement.GetDefaultNetTcpBinding();
            binding.Security.Mode = SecurityMode.None;
            var address = new EndpointAddress("net.tcp://" + host + ":" + port + "/ModelProxy/" + typeof(T).Name);
            ServiceFactoryImplement.CreateProxyService<T>().ChangeBindingAndAddress(binding, address);
            Console.WriteLine(typeof(T).Name + " at " + address.Uri);
        }
    }
}
