/*
 * Normalizes a colon-separated station string made of an IP, a device ID and a port.
 * ValidateStation splits the input and passes the IP and port to ValidateIpAndPort and the device
 * ID to ValidateDeviceID. It then rejoins only the parts that survived, in their original order.
 * The boolean result reports only whether the IP parsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
namespace ADPROTagProvider
{
    internal class Validations
    {
        internal static bool ValidateStation(string inputIP, out string validatedStation)
        {
            string[] inputList = inputIP.Split(':');
            string ip = inputList[0];
            // Parts are positional: the second is the device ID, the third is the port, and any
            // further parts are ignored.
            string deviceId = inputList.Length >= 2 ? inputList[1] : null;
            string port = inputList.Length >= 3 ? inputList[2] : null;
            string validatedIP;
            string validatedPort;
            string validatedDeviceId;
            bool ipValid = ValidateIpAndPort(ip, port, out validatedIP, out validatedPort);
            // The boolean this returns is not used; an invalid ID shows up only as an empty
            // validatedDeviceId.
            ValidateDeviceID(deviceId, out validatedDeviceId);
            List<String> stationList = new List<string>();
            if (!String.IsNullOrEmpty(validatedIP))
            {
                stationList.Add(validatedIP);
                // A port is kept only after a valid device ID, so each part keeps its fixed
                // position.
                if (!String.IsNullOrEmpty(validatedDeviceId))
                {
                    stationList.Add(validatedDeviceId);
                    if (!String.IsNullOrEmpty(validatedPort))
                    {
                        stationList.Add(validatedPort);
                    }
                }
            }
            validatedStation = String.Join(":", stationList.ToArray());
            // True whenever the IP parses, even if the device ID or port was dropped; when the IP
            // fails, validatedStation is empty.
            return ipValid;
        }
        private static bool ValidateDeviceID(string deviceId, out string validatedDeviceId)
        {
            bool valid;
            int deviceNumber;
            // A null or missing ID fails TryParse here, so the method returns false.
            valid = int.TryParse(deviceId, out deviceNumber);
            validatedDeviceId = "";
            if (valid)
            {
                // A device ID that is missing, non-numeric or outside 1 to 255 yields an empty
                // string.
                if ((deviceNumber >= 1) &&
                    (deviceNumber <= 255))
                    validatedDeviceId = deviceNumber.ToString();
                else
                    valid = false;
            }
            return valid;
        }
        private static bool ValidateIpAndPort(string ip, string port, out string validatedIP, out string validatedPort)
        {
            IPAddress address;
            bool validIP;
            // Any address form that IPAddress.TryParse accepts passes this check.
            validIP = IPAddress.TryParse(ip, out address);
            // The IP is returned in IPAddress.ToString form, not as typed.
            if (validIP)
                validatedIP = address.ToString();
            else
            {
                validatedIP = "";
                validatedPort = "";
            }
            // The port is read only when the IP parses. Out-of-range numbers are clamped to 1 or
            // 65535 rather than dropped, and non-numeric ports become empty.
            if (validIP && !String.IsNullOrEmpty(port))
            {
                int portNumber;
                bool validPort;
                validPort = int.TryParse(port, out portNumber);
                if (validPort)
                {
                    // For instance, "-5" and "0" both become "1", and "70000" becomes "65535".
                    if ((portNumber < 1) || (portNumber > 65535))
                    {
                        if (portNumber <= 0)
                            validatedPort = "1";
                        else
                            validatedPort = "65535";
                    }
                    else
                        validatedPort = portNumber.ToString();
                }
                else
                    validatedPort = "";
                if (validIP)
                    validatedIP = address.ToString();
                else
                    validatedIP = "";
            }
            else
                validatedPort = "";
            // Port validity never affects this result; only the IP does.
            return validIP;
        }
    }
}
