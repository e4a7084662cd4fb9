using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System;

namespace ElleLix.Visualization.Graphics.AlarmControlModel
{
    /// <summary>
    /// QueryAndFilterHelper class.
    /// </summary>
    public static class QueryAndFilterHelper
    {
        /// <summary>
        /// The dict distribute mapping.
        /// </summary>
        private static Dictionary<string, DistributedAlarmConfig> distributeMapping = new Dictionary<string, DistributedAlarmConfig>(StringComparer.CurrentCultureIgnoreCase);

        /// <summary>
        /// The distribute mapping lock.
        /// </summary>
        private static object distributeMappingLock = new object();

        /// <summary>
        /// The function to resolve query and filter.
        /// </summary>
        /// <param name="query">
        /// string query.
        /// </param>
        /// <param name="filter">
        /// string filter
        /// </param>
        /// <param name="distributeAlarmConfigFilePath">
        /// the distribute alarm config file path.
        /// </param>
        /// <returns>
        /// is it a distribute.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")]
        public static bool ResolveQueryAndFilter(ref string query, ref string filter, string distributeAlarmConfigFilePath)
        {
            // One DistributedAlarmConfig is kept per file path (case-insensitive) and is only ever
            // added, so its cache lasts for the life of the process. A null or empty path gives no
            // config, and query and filter stay unchanged.
            DistributedAlarmConfig distributeConfig = QueryAndFilterHelper.GetDistributedAlarmConfig(distributeAlarmConfigFilePath);
            return ResolveQuery(ref query, ref filter, distributeConfig);
        }

        /// <summary>
        /// Resolve distribute query.
        /// </summary>
        /// <param name="query">
        /// query string.
        /// </param>
        /// <param name="filter">
        /// filter
        /// </param>
        /// <param name="distributeConfig">
        /// distribute alarm configuration
        /// </param>
        /// <returns>
        /// is distribute alarm config
        /// </returns>
        private static bool ResolveQuery(ref string query, ref string filter, DistributedAlarmConfig distributeConfig)
        {
            if (string.IsNullOrEmpty(query) || distributeConfig == null)
            {
                return false;
            }

            // Split keeps empty entries: "DistA, Local" gives "DistA", "" and "Local", and each
            // entry, the empty one too, is looked up.
            string[] queryStrings = SplitQuerys(query);
            bool isDistribute = false;
            string tempQueryString = string.Empty;
            for (int index = 0; index < queryStrings.Length; index++)
            {
                DistributeAlarmConfigData data = distributeConfig.GetMappingData(queryStrings[index].Trim());
                if (data.Metadata != null && !string.IsNullOrEmpty(data.QueryString))
                {
                    // The filter is rewritten for each server name that expands, using the name
                    // before it is replaced by its provider list.
                    UpdateFilterWithDistributeAlarmConfig(queryStrings[index].Trim(), ref filter);
                    queryStrings[index] = data.QueryString;
                    isDistribute = true;
                }

                // Worked example: with DistA mapped to "P1 P2", the query "DistA, Local" becomes
                // "P1 P2  Local"; the empty entry keeps its extra space.
                tempQueryString += queryStrings[index] + " ";
            }

            if (isDistribute)
            {
                // The query is replaced only when at least one name expanded; otherwise the
                // caller's string stays as it was, separators included.
                query = tempQueryString.TrimEnd();
            }

            return isDistribute;
        }

        /// <summary>
        /// replace filter logic to fetch all providers to store into cached list.
        /// </summary>
        /// <param name="currentDistName">
        /// Distribute name
        /// </param>
        /// <param name="filter">
        /// filter string.
        /// </param>
        private static void UpdateFilterWithDistributeAlarmConfig(string currentDistName, ref string filter)
        {
            // Only the exact text Provider = 'name' is replaced, with single spaces and the name
            // as trimmed from the query, and the match is case-sensitive. For example, Provider =
            // 'DistA' becomes Provider <> '', which lets alarms from every provider through.
            if (string.IsNullOrEmpty(filter))
            {
                return;
            }

            // probably the filter would contain Provider = \'Provider1\'
            filter = filter.Replace("Provider = '" + currentDistName + "'", "Provider <> ''");
        }

        /// <summary>
        /// Get the distribute alarm configuration.
        /// </summary>
        /// <param name="path">
        /// the configuration path.
        /// </param>
        /// <returns>
        /// the distribute alarm configuration.
        /// </returns>
        private static DistributedAlarmConfig GetDistributedAlarmConfig(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            DistributedAlarmConfig distributedAlarmConfig = null;

            lock (distributeMappingLock)
            {
                // Lookup and insert share the lock, so two callers with the same path never create
                // two configs.
                if (distributeMapping.ContainsKey(path))
                {
                    distributedAlarmConfig = distributeMapping[path];
                }
                else
                {
                    distributedAlarmConfig = new DistributedAlarmConfig(path);
                    distributeMapping.Add(path, distributedAlarmConfig);
                }
            }

            return distributedAlarmConfig;
        }

        /// <summary>
        /// Split string with split char.
        /// </summary>
        /// <param name="querys">
        /// query string
        /// </param>
        /// <returns>
        /// query string array
        /// </returns>
        private static string[] SplitQuerys(string querys)
        {
            char[] splitChar = new char[] { '\t', '\r', '\n', ' ', ',' };
            return querys.Split(splitChar);
        }
    }
}
