/*
 * Answers GET requests routed to this controller with a health probe, handing all the work to
 * Requester with probe mode on.
 */
using System.Net.Http;
using System.Web.Http;
using FenroRa.Util;

namespace FenroRa.Controllers
{
    public class ProbeHealthController : ApiController
    {
        [AcceptVerbs("GET")]
        public HttpResponseMessage ProbeHealth()
        {
            FenroRa.Util.Requester requester = new FenroRa.Util.Requester(Request, true);
            return requester.Do();
        }
    }
}
