/*
 * Forwards one HTTP request to the native proxy and turns its JSON answer into an HTTP response.
 * Do takes the request body, or a fixed login check in probe mode, and pins it as UTF-8 bytes. It
 * sends session details first when the native side asks for them, then issues the request and
 * reads back a null-terminated UTF-8 string. The answer's resultCode picks the HTTP status through
 * Codes, and in probe mode a successful answer is replaced by a short health summary. The native
 * output and the pinned buffer are released in finally on every path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Runtime.InteropServices;
using System.Web;
using System.Web.Http;
using FenroRa.Models;
using FenroRa.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Security.Policy;

namespace FenroRa.Util
{
    public class Requester
    {
        enum ResultCodes
        {
            LicenseLimit = 61,
            ProcessMemoryLimit = 77,
            Initializationfailed = 201,
            ErrorConnect = 205,
            ProbeHealthNotOk = 305
        }

        /// <summary>
        /// Built on first use. Codes 61 and 77 map to 503, codes 201, 205 and 305 map to 500, and
        /// any other code, including a missing one read as 0, leads to 200.
        /// </summary>
        private Dictionary<int, HttpStatusCode> Codes
        {
            get
            {
                if (_codes == null)
                {
                    _codes = new Dictionary<int, HttpStatusCode>();
                    _codes.Add((int)ResultCodes.LicenseLimit, HttpStatusCode.ServiceUnavailable);
                    _codes.Add((int)ResultCodes.ProcessMemoryLimit, HttpStatusCode.ServiceUnavailable);
                    _codes.Add((int)ResultCodes.Initializationfailed, HttpStatusCode.InternalServerError);
                    _codes.Add((int)ResultCodes.ErrorConnect, HttpStatusCode.InternalServerError);
                    _codes.Add((int)ResultCodes.ProbeHealthNotOk, HttpStatusCode.InternalServerError);
                }

                return _codes;
            }
        }

        private Dictionary<int, HttpStatusCode> _codes = null;
        private HttpRequestMessage _request = null;
        private bool _is_probe_health = false;

        public Requester(HttpRequestMessage request, bool is_probe_health)
        {
            _request = request;
            _is_probe_health = is_probe_health;
        }

        public HttpResponseMessage Do()
        {
            byte[] json = null;
            IntPtr json_ret = IntPtr.Zero;
            IntPtr json_ptr = IntPtr.Zero;
            GCHandle handle = new GCHandle();
            HttpResponseMessage response = null;
            HttpStatusCode status;
            string content = string.Empty;

            try
            {
                var request = HttpContext.Current.Request;
                var session_id = HttpContext.Current.Session.SessionID;

                // A probe ignores any body. A normal request with no body returns early with a
                // fixed JSON message and status 200, and finally still runs with nothing to free.
                if (request.ContentLength > 0 && !_is_probe_health)
                {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(request.InputStream, request.ContentEncoding))
                    {
                        content = sr.ReadToEnd();
                    }
                }
                else
                {
                    if (_is_probe_health)
                    {
                        // Asks the native side whether the session is logged in, with the
                        // checkHealth flag set.
                        content = "{\"id\": 0, \"function\": \"isLogged\", \"data\": {\"checkHealth\": 1} }";
                    }
                    else if (request.ContentLength <= 0)
                    {
                        response = _request.CreateResponse(HttpStatusCode.OK);
                        response.Content = new StringContent("{ \"id\":0,\"resultCode\":0,\"message\":\"Invalid request: possible attack!\",\"data\":{} }", Encoding.UTF8, "application/json");
                        return response;
                    }
                }

                json = System.Text.Encoding.UTF8.GetBytes(content);
                // Pinning keeps the array from moving while native code reads through json_ptr,
                // and the handle is freed in finally.
                handle = GCHandle.Alloc(json, GCHandleType.Pinned);
                json_ptr = handle.AddrOfPinnedObject();

                if (FenroRa.Models.WebProxy.RequireSetSessionInfo(json_ptr))
                {
                    // The port comes from SERVER_PORT through Convert.ToInt32, and https is passed
                    // as 1 only when the URL scheme is exactly "https".
                    FenroRa.Models.WebProxy.SetSessionInfo(
                        session_id,
                        request.UserHostName,
                        request.UserHostAddress,
                        request.ServerVariables["SERVER_PROTOCOL"],
                        Convert.ToInt32(request.ServerVariables["SERVER_PORT"]),
                        request.Url.Scheme == "https" ? 1 : 0,
                        request.UserAgent
                    );
                }

                FenroRa.Models.WebProxy.Request(session_id, json_ptr, ref json_ret);
                string json_ret_s = StringFromNativeUtf8(json_ret);

                int result_code = 0;
                // A JSON answer that is not an object makes this cast throw, and a resultCode that
                // cannot convert to int throws at the cast below; both end in the catch with
                // status 500.
                JObject jsonObj = (JObject)JsonConvert.DeserializeObject(json_ret_s);
                if (jsonObj != null && jsonObj["resultCode"] != null)
                {
                    result_code = (int)jsonObj["resultCode"];
                }

                // Example: an answer with resultCode 77 is returned unchanged with status 503,
                // while resultCode 0 gives status 200 with the native body.
                if (Codes.Keys.Contains(result_code))
                {
                    status = Codes[result_code];
                }
                else
                {
                    status = HttpStatusCode.OK;
                    // Reached only when the code is not in Codes. The native body is then replaced
                    // by a summary whose isLogged copies data.isLogged.
                    if (_is_probe_health)
                    {
                        // Throws if data or isLogged is missing; the catch then returns an
                        // error response.
                        if (!(bool)jsonObj["data"]["isLogged"])
                        {
                            json_ret_s = "{\"id\":0,\"resultCode\":0,\"message\":\"\",\"data\":{\"probeHealth\":\"Ok!\", \"isLogged\": false} }";
                        }
                        else
                        {
                            json_ret_s = "{\"id\":0,\"resultCode\":0,\"message\":\"\",\"data\":{\"probeHealth\":\"Ok!\", \"isLogged\": true} }";
                        }
                    }
                }

                response = _request.CreateResponse(status);
                response.Content = new StringContent(json_ret_s, Encoding.UTF8, "application/json");
            }
            catch (Exception)
            {
                // Any failure yields a 500 response with no body.
                response = _request.CreateResponse(HttpStatusCode.InternalServerError);
            }
            finally
            {
                if (json_ret != IntPtr.Zero)
                {
                    FenroRa.Models.WebProxy.Free(ref json_ret);
                }

                if (handle.IsAllocated)
                {
                    handle.Free();
                }

                // A full garbage collection is forced after every call, successful or not.
                GC.Collect();
            }

            return response;
        }

        public static string StringFromNativeUtf8(IntPtr nativeUtf8)
        {
            // Counts bytes up to the first zero byte, copies exactly that many and decodes them as
            // UTF-8, e.g. three bytes followed by a zero give length 3.
            int len = 0;
            while (Marshal.ReadByte(nativeUtf8, len) != 0) ++len;
            byte[] buffer = new byte[len];
            Marshal.Copy(nativeUtf8, buffer, 0, buffer.Length);
            return Encoding.UTF8.GetString(buffer);
        }
    }
}
