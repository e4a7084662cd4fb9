/*
 * Runs a set of local network checks (adapter presence, internet connectivity, default gateway,
 * name resolution and HTTP reachability) and reports each one as a NetworkDiagnosticResult holding
 * a success flag and a resource-formatted error message. Each Check method builds its failure text
 * before it probes. It logs a trace on entry and on success, logs an error on failure, and turns
 * caught exceptions into a failed result instead of rethrowing; the one exception is the
 * null-argument check in CheckWebAccessTo. The public Get helpers draw adapters from
 * GetValidNetworkAdapters and return null on failure, which CheckGateway and CheckDns rely on
 * instead of catching. The methods share no state and can be called in any order.
 */
namespace ElleLix.Historian.NetworkDiagnostics
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using ElleLix.Diagnostics;

    /// <summary>
    /// Service class that contains all the helper methods to do the network diagnostics.
    /// </summary>
    public static class NetworkDiagnosticService
    {
        #region Public methods

        /// <summary>
        /// Tests the web access.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <returns>Diagnostic information object.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We don't want any unexpected error to flow back to the user.")]
        public static NetworkDiagnosticResult CheckWebAccessTo(Uri url)
        {
            // The null check sits before the try, so a missing URL reaches the caller as
            // ArgumentNullException rather than being reported as an unreachable site.
            if (url == null)
            {
                throw new ArgumentNullException("url");
            }

            var diagnosticResult = new NetworkDiagnosticResult();

            // Formatted once up front so the non-200 branch and the exception handler report
            // identical text; the resource string receives the URL as its only argument.
            var errorMessage = string.Format(
                                  CultureInfo.InvariantCulture,
                                  Resources.ErrorMessageNotAbleToAccessWebsite,
                                  url);
            try
            {
                Logger.LogTrace("Checking if " + url.ToString() + " can be accessed.");

                // For http and https URLs WebRequest.Create yields an HttpWebRequest. Other
                // schemes produce a response that the HttpWebResponse cast below rejects with
                // InvalidCastException, which lands in the catch as a failure.
                var request = WebRequest.Create(url);
                // GetResponse throws WebException for error statuses such as 404 or 500, so those
                // reach the catch rather than the else branch; the using block disposes the
                // response on every path.
                using (var webResponse = (HttpWebResponse)request.GetResponse())
                {
                    if (webResponse.StatusCode == HttpStatusCode.OK)
                    {
                        diagnosticResult.Succeeded = true;
                        Logger.LogTrace(url.ToString() + " can be accessed.");
                    }
                    else
                    {
                        // Only statuses that GetResponse does not throw on, for example 204,
                        // arrive here, and they still count as a failure because only 200 is
                        // accepted.
                        diagnosticResult.Succeeded = false;
                        diagnosticResult.ErrorMessage = errorMessage;
                        Logger.LogError(url.ToString() + " cannot be accessed. Status Code: " + webResponse.StatusCode);
                    }
                }
            }
            catch (Exception exc)
            {
                // Any exception from creating the request, connecting, casting or reading the
                // status ends here with the same shared message, and the exception details go only
                // to the log.
                diagnosticResult.Succeeded = false;
                diagnosticResult.ErrorMessage = errorMessage;
                Logger.LogError("Error while checking if " + url.ToString() + " can be accessed: " + exc.ToString());
            }

            return diagnosticResult;
        }


        /// <summary>
        /// Checks if the network adapter is available.
        /// </summary>
        /// <returns>Diagnostic information object.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We don't want any unexpected error to flow back to the user.")]
        public static NetworkDiagnosticResult CheckNetworkAdapter()
        {
            var diagnosticResult = new NetworkDiagnosticResult();

            Logger.LogTrace("Checking if network adapters are available.");

            // Environment.NewLine is the only format argument, so this message carries no
            // machine-specific detail.
            string errorMessage = string.Format(
                                      CultureInfo.InvariantCulture,
                                      Resources.ErrorMessageNoNetworkAdaptor,
                                      Environment.NewLine);
            try
            {
                // IsNetworkAdapterAvailable has no handler of its own, so an exception from
                // enumerating interfaces is caught below and reported with the same message as the
                // no-adapter case.
                if (IsNetworkAdapterAvailable() == true)
                {
                    diagnosticResult.Succeeded = true;
                    Logger.LogTrace("Network adapter available.");
                }
                else
                {
                    diagnosticResult.Succeeded = false;
                    diagnosticResult.ErrorMessage = errorMessage;
                    // The user-facing message itself is logged here, whereas the exception path
                    // logs a fixed text plus the exception.
                    Logger.LogError(errorMessage);
                }
            }
            catch (Exception exc)
            {
                diagnosticResult.Succeeded = false;
                diagnosticResult.ErrorMessage = errorMessage;
                Logger.LogError("Error while checking if network adapters are available. " + exc.ToString());
            }
            
            return diagnosticResult;
        }


        /// <summary>
        /// Checks the network connectivity.
        /// </summary>
        /// <returns>Diagnostic information object.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We don't want any unexpected error to flow back to the user.")]
        public static NetworkDiagnosticResult CheckNetworkConnectivity()
        {
            var diagnosticResult = new NetworkDiagnosticResult();

            Logger.LogTrace("Checking if network adapters has connectivity.");

            string errorMessage = string.Format(
                                      CultureInfo.InvariantCulture,
                                      Resources.ErrorMessageNetworkAdaptorNotConnected,
                                      Environment.NewLine);
            try
            {
                // RetrieveHasConnectivity returns the WinINet connected-state answer; a false
                // answer and an exception from the native call both end as Succeeded false with
                // the same message.
                if (RetrieveHasConnectivity() == true)
                {
                    diagnosticResult.Succeeded = true;
                    Logger.LogTrace("Network adapter has connectivity.");
                }
                else
                {
                    diagnosticResult.Succeeded = false;
                    diagnosticResult.ErrorMessage = errorMessage;
                    Logger.LogError("Network adapter has no connectivity.");   
                }
            }
            catch (Exception exc)
            {
                diagnosticResult.Succeeded = false;
                diagnosticResult.ErrorMessage = errorMessage;
                Logger.LogError("Error while checking if network adapter has connectivity. " + exc.ToString());
            }

            return diagnosticResult;
        }


        /// <summary>
        /// Check if gateway is configured on the system.
        /// </summary>
        /// <returns>Diagnostic information object.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We don't want any unexpected error to flow back to the user.")]
        public static NetworkDiagnosticResult CheckGateway()
        {
            Logger.LogTrace("Checking for a valid gateway.");

            // No try is needed because GetGatewayIPAddress catches its own exceptions and returns
            // null, so a probe error and a machine without a gateway both yield Succeeded false.
            var diagnosticResult = new NetworkDiagnosticResult
            {
                Succeeded = GetGatewayIPAddress() == null ? false : true
            };

            if (diagnosticResult.Succeeded == true)
            {
                Logger.LogTrace("Valid gateway found.");
            }
            else
            {
                // ErrorMessage is set only on failure; on success it keeps the empty string from
                // the constructor.
                diagnosticResult.ErrorMessage = string.Format(
                                                    CultureInfo.InvariantCulture,
                                                    Resources.ErrorMessageGatewayConfiguration,
                                                    Environment.NewLine);
                Logger.LogError("There is no valid gateway.");
            }

            return diagnosticResult;
        }


        /// <summary>
        /// Check if the specified host name is resolving to a IP address. 
        /// And show local FQDN and Local IP address information in error message to the user.
        /// </summary>
        /// <param name="hostName">Name of the host.</param>
        /// <returns>Diagnostic information object.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We don't want any unexpected error to flow back to the user.")]
        public static NetworkDiagnosticResult CheckDns(string hostName)
        {
            Logger.LogTrace("Resolving IP address for following host name: " + hostName);

            // Built before the lookup, so GetFullyQualifiedDomainName and GetLocalIPAddress run
            // even when resolution succeeds, and the FQDN lookup happens twice because
            // GetLocalIPAddress calls it again. Either helper may return null, which string.Format
            // renders as empty text. The format arguments are a newline, the host name, the FQDN
            // and the local address.
            var errorMessage = string.Format(
                                             CultureInfo.InvariantCulture,
                                             Resources.ErrorMessageDnsConfiguration,
                                             Environment.NewLine,
                                             hostName,
                                             GetFullyQualifiedDomainName(),
                                             GetLocalIPAddress());

            var diagnosticResult = new NetworkDiagnosticResult();
            // A null hostName makes Dns.GetHostAddresses throw ArgumentNullException and an
            // unresolvable name throws SocketException; both are handled by the catch with the
            // prebuilt message.
            try
            {
                // Check DNS configuration to ensure that the destination name can be resolved.
                diagnosticResult.Succeeded = Dns.GetHostAddresses(hostName).Count() > 0 ? true : false;
                
                if (diagnosticResult.Succeeded == true)
                {
                    Logger.LogTrace("Resolving of the IP address for the host '" + hostName + "' succeeded.");    
                }
                else
                {
                    // Reached only when resolution returns an empty array without throwing.
                    diagnosticResult.ErrorMessage = errorMessage;
                    Logger.LogError(errorMessage);
                }
            }
            catch (Exception exc)
            {
                diagnosticResult.Succeeded = false;
                diagnosticResult.ErrorMessage = errorMessage;
                Logger.LogError("Error while resolving the IP address for the host '" + hostName + "'. " + exc.ToString());
            }

            return diagnosticResult;
        }


        /// <summary>
        /// Gets the fully qualified domain name based on the local machine.
        /// </summary>
        /// <returns>Fully qualified domain name of the local machine.</returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "It is more appropriate to have a function.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We don't want any unexpected error to flow back to the user.")]
        public static string GetFullyQualifiedDomainName()
        {
            try
            {
                // Resolving "localhost" through Dns.GetHostEntry yields the entry's HostName,
                // which is returned as the machine's fully qualified name; resolver errors are
                // logged and become null.
                return Dns.GetHostEntry("localhost").HostName;
            }
            catch (Exception exc)
            {
                Logger.LogError("Error while trying to get the Fully Qualified Domain name (FQDN) of the local machine. " + exc.ToString());
                return null;
            }
        }


        /// <summary>
        /// Gets local IP address of the local machine.
        /// </summary>
        /// <returns>Local IP address of the local machine.</returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "It is more appropriate to have a function.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We don't want any unexpected error to flow back to the user.")]
        public static string GetLocalIPAddress()
        {
            try
            {
                string ipAddress;

                // Retrieve addresses of the local machine through its FQDN.
                var hostAddresses = Dns.GetHostAddresses(GetFullyQualifiedDomainName());

                // Get IPv4 address for local machine.
                var ipv4Address = hostAddresses.FirstOrDefault(ip => ip.AddressFamily == AddressFamily.InterNetwork);

                // If there is a valid IPv4 address, get subnetmask using that IPv4 address.
                if (ipv4Address != null)
                {
                    // GetValidNetworkAdapters returns null when it fails; the foreach then throws,
                    // and the catch makes the whole call return null.
                    var adapters = GetValidNetworkAdapters();

                    string ipv4Mask = null;

                    foreach (var adapter in adapters)
                    {
                        var unicastAddresses = adapter.GetIPProperties().UnicastAddresses;

                        // Equals compares address values, so the resolved IPv4 address matches the
                        // adapter's unicast entry even though the two are separate objects; the
                        // first adapter carrying it supplies the mask.
                        var ipv4AddressInfo = unicastAddresses.FirstOrDefault(x => x.Address.Equals(ipv4Address));

                        if (ipv4AddressInfo != null)
                        {
                            ipv4Mask = ipv4AddressInfo.IPv4Mask.ToString();
                            break;
                        }
                    }

                    ipAddress = ipv4Address.ToString() + "/" + ipv4Mask;
                }
                else
                {
                    // If there is no valid IPv4 address, get ipv6 address for local machine.
                    var ipv6Address = hostAddresses.FirstOrDefault(ip => ip.AddressFamily == AddressFamily.InterNetworkV6);

                    if (ipv6Address != null)
                    {
                        // IPv6 is used only when no IPv4 address resolved, and it is returned
                        // without any prefix length.
                        ipAddress = ipv6Address.ToString();
                    }
                    else
                    {
                        Logger.LogError("Not able to find local IPV4 or IPV6 address.");

                        return null;
                    }
                }

                return ipAddress;
            }
            catch (Exception exc)
            {
                Logger.LogError("Error while trying to get the local IP address. " + exc.ToString());
                return null;
            }        
        }


        /// <summary>
        /// Gets the IP address of the gateway from a local network adapters information.
        /// </summary>
        /// <returns>IP address of the gateway as a string.</returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "It is more appropriate to have a function.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We don't want any unexpected error to flow back to the user.")]
        public static string GetGatewayIPAddress()
        {
            // Stays null unless a gateway is found, so both "no gateway" and a caught exception
            // return null, which CheckGateway reads as failure.
            string gateWayIPAddress = null;
            try
            {
                // A null result here makes the foreach throw, and the catch below then leaves the
                // return value null.
                var networkAdapters = GetValidNetworkAdapters();

                foreach (var adapter in networkAdapters)
                {
                    var gateWayAddresses = adapter.GetIPProperties().GatewayAddresses;
                    // Adapters are scanned in the order GetAllNetworkInterfaces reports them, and
                    // the first gateway entry passing the filter wins, even if later adapters also
                    // have gateways.
                    var gatewayAddressInfo =
                        gateWayAddresses.FirstOrDefault(
                            y => (y.Address != IPAddress.Loopback) && (y.Address != IPAddress.None));

                    if (gatewayAddressInfo != null)
                    {
                        gateWayIPAddress = gatewayAddressInfo.Address.ToString();
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.LogError("Error while retrieving the gateway address. " + exc.ToString());
            }

            return gateWayIPAddress;
        }


        /// <summary>
        /// Gets a valid networks adapters based on the local machine system.
        /// </summary>
        /// <returns>Array of network interfaces.</returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "It is more appropriate to have a function.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We don't want any unexpected error to flow back to the user.")]        
        public static NetworkInterface[] GetValidNetworkAdapters()
        {
            try
            {
                // Keeps adapters that are neither loopback nor tunnel and whose OperationalStatus
                // is Up; adapters that are down are dropped here but still count in
                // IsNetworkAdapterAvailable.
                var properAdapters =
                    from a in NetworkInterface.GetAllNetworkInterfaces()
                    where (a.NetworkInterfaceType != NetworkInterfaceType.Loopback) && (a.NetworkInterfaceType != NetworkInterfaceType.Tunnel) && (a.OperationalStatus == OperationalStatus.Up)
                    select a;

                // ToArray runs the deferred query inside the try so enumeration errors are caught
                // here. No matching adapter gives an empty array, which callers loop over
                // harmlessly, while an exception gives null.
                return properAdapters.ToArray();
            }
            catch (Exception exc)
            {
                Logger.LogError("Error while retrieving network adapters " + exc.ToString());
                return null;
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Determines whether that correct network adapter is available on the local machine.
        /// </summary>
        private static bool IsNetworkAdapterAvailable()
        {
            // Unlike GetValidNetworkAdapters, this ignores OperationalStatus, so a disabled or
            // unplugged adapter still counts. It has no try and lets exceptions reach the catch in
            // CheckNetworkAdapter.
            return NetworkInterface.GetAllNetworkInterfaces().Any(x => x.NetworkInterfaceType != NetworkInterfaceType.Loopback && x.NetworkInterfaceType != NetworkInterfaceType.Tunnel);
        }

        /// <summary>
        /// Determines whether network adapter has a connectivity.
        /// </summary>
        private static bool RetrieveHasConnectivity()
        {
            uint flags;

            // InternetGetConnectedState receives 0 as its reserved argument; the connection-type
            // flags it writes into flags are discarded and only the boolean result is used.
            return SafeNativeMethods.InternetGetConnectedState(out flags, 0);
        }
        #endregion
    }
}
