/*
 * Tests whether the configured registration URL answers an HTTP request with status OK, logging
 * the attempt, the status received and any failure. Every outcome is folded into a single boolean,
 * so callers cannot tell an unreachable host from an unexpected status.
 */
using System;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using ElleLix.Historian.CloudConfigurator.ViewModels;
using ElleLix.Diagnostics;

namespace ElleLix.Historian.CloudConfigurator.Services
{
    /// <summary>
    /// Class that handles the Network Diagnostics
    /// </summary>
    /// <exclude />
    public static class DiagnosticsService
    {
        /// <summary>
        /// Returns true only for an exact OK status; any other status that reaches the check, or
        /// any exception raised while creating or sending the request, yields false.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "This is temporary, should remove this method in next checkin ")]
        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings", Justification = "This is temporary, should remove this method in next checkin ")]
        public static bool CanAccessGalletoOnline()
        {
            try
            {
                Logger.LogTrace("Checking if Galleto Online can be accessed.");
                WebRequest request = WebRequest.Create(ConfigurationManager.AppSettings["DataSourceRegistrationUrl"]);
                // Disposing the response releases its connection even though the method returns
                // from inside the block.
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    Logger.LogTrace("Finished checking if Galleto Online can be accessed. Status Code: " + response.StatusCode);
                    return response.StatusCode == HttpStatusCode.OK;
                }
            }
            catch (Exception ex)
            {
                // ToString records the exception type and stack trace, not just the message.
                Logger.LogError("Error while checking if Galleto Online can be accessed: " + ex.ToString());
                return false;
            }
        }
    }
}
