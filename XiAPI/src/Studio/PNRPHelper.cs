using System;
using System.Collections.Generic;
using System.Net.PeerToPeer;

namespace Studio.Libraries
{
    /// <summary>
    /// Finds services that publish themselves in a peer name cloud (Windows' Peer Name Resolution
    /// Protocol).
    /// </summary>
    public static class PNRPHelper
    {
        /// <summary>
        /// Resolves the unsecured peer name meshName and returns the comment of each record found,
        /// which is where a service publishes its address.
        /// </summary>
        public static List<string> ResolveServices(string meshName)
        {
            List<string> services = new List<string>();
            PeerNameResolver resolver = new PeerNameResolver();
            foreach (PeerNameRecord record in resolver.Resolve(new PeerName(meshName, PeerNameType.Unsecured)))
            {
                if (!String.IsNullOrEmpty(record.Comment))
                    services.Add(record.Comment);
            }
            return services;
        }
    }
}
