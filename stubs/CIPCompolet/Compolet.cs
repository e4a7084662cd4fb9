// Stand-in for the vendor's CIP connection components (CIPCompolet.dll) and the controller behind
// them: a controller is a description file in a local folder, read when the connection opens.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

[assembly: AssemblyVersion("1.0.0.0")]

namespace OMRON.Compolet.CIP
{
    /// <summary>
    /// A connection to the controller at PeerAddress. Setting Active opens it: the controller
    /// answers when $CIPCOMPOLET_DEVICES (default /tmp/CIPCompoletDevices) holds
    /// "&lt;PeerAddress&gt;.txt", its variables and data types (see Controller).
    /// </summary>
    public abstract class Compolet
    {
        private bool _active;
        private Dictionary<string, VariableInfo> _variables;

        public string PeerAddress { get; set; }
        public bool UseRoutePath { get; set; }
        public int ConnectionType { get; set; }
        public bool IsConnected { get; set; }

        public bool Active
        {
            get { return _active; }
            set
            {
                _active = value;
                _variables = null;
                if (value)
                {
                    string folder = Environment.GetEnvironmentVariable("CIPCOMPOLET_DEVICES");
                    string file = Path.Combine(string.IsNullOrEmpty(folder) ? "/tmp/CIPCompoletDevices" : folder, PeerAddress + ".txt");
                    if (File.Exists(file))
                        _variables = Controller.Read(file);
                }
                IsConnected = _variables != null;
            }
        }

        /// <summary>
        /// The user variables; system variables start with '_'.
        /// </summary>
        public string[] VariableNames
        {
            get { return Variables.Keys.Where(n => !n.StartsWith("_")).ToArray(); }
        }

        public VariableInfo GetVariableInfo(string varName)
        {
            VariableInfo info;
            if (!Variables.TryGetValue(varName, out info))
                throw new ArgumentException("Unknown variable " + varName, "varName");
            return info;
        }

        protected Dictionary<string, VariableInfo> Variables
        {
            get
            {
                if (_variables == null)
                    throw new InvalidOperationException("Not connected to " + PeerAddress);
                return _variables;
            }
        }
    }

    public class NJCompolet : Compolet
    {
        public string[] SystemVariableNames
        {
            get { return Variables.Keys.Where(n => n.StartsWith("_")).ToArray(); }
        }
    }

    public class CJ2Compolet : Compolet
    {
    }

    public class NE1SCompolet : Compolet
    {
    }
}
