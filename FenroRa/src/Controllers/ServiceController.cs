using System.Net.Http;
using System.Web;
using System.Web.Http;
using FenroRa.Util;

namespace FenroRa.Controllers
{
    /// <summary>
    /// Provides HTTP service for requests.
    /// Supports ONLY POST method.
    /// </summary>
    public class ServiceController : ApiController
    {
        /// <summary>
        /// Handles a POST request.
        /// </summary>
        [AcceptVerbs("POST")]
        public HttpResponseMessage Service()
        {
            // Each call gets its own Requester, built from the incoming request message.
            Requester requester = new Requester(base.Request, false);

            // Whatever Do returns goes back to the caller unchanged.
            return requester.Do();
        }
    }
}
