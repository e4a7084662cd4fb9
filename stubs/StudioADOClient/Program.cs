// Stand-in for the runtime's client of the database gateway (007): runs SQL through it from the command line.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace StudioADOClient
{
    /// <summary>
    /// StudioADOClient host port "connection string" user password SQL [@name=value ...] [SQL ...]
    /// A SELECT prints its rows (tab-separated, the column names first); any other SQL prints the
    /// rows it affected. A value that reads as an integer or a number goes as one, else as text.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            using (var client = new GatewayClient(args[0], int.Parse(args[1])))
            {
                Console.WriteLine(client.Open(args[2], args[3], args[4]) ? "Connection open" : "Connection not open");
                for (int i = 5; i < args.Length; )
                {
                    string sql = args[i++];
                    var pars = new List<GatewayParam>();
                    for (; i < args.Length && args[i].StartsWith("@"); i++)
                    {
                        string[] pair = args[i].Split(new[] { '=' }, 2);
                        pars.Add(new GatewayParam(pair[0], Value(pair[1])));
                    }
                    if (sql.TrimStart().StartsWith("SELECT", StringComparison.OrdinalIgnoreCase))
                        foreach (object[] row in client.Query(sql, pars.ToArray()))
                            Console.WriteLine(string.Join("\t", Array.ConvertAll(row, v => Convert.ToString(v, CultureInfo.InvariantCulture))));
                    else
                        Console.WriteLine(client.Execute(sql, pars.ToArray()) + " row(s) affected");
                }
                client.Close();
            }
            return 0;
        }

        private static object Value(string text)
        {
            if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out long n))
                return n;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double d))
                return d;
            return text;
        }
    }
}
