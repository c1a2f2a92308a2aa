/*
 * Accepts medical requests at api/medical/request by reusing the travel request model and
 * TravelReqManager. It follows the travel submit flow: token lookup, Unauthorized on an unknown
 * user, then Request and mapping of its result.
 */
using SoldeVex.SolreraES.Data.Core;
using SolreraESMobile.API.Common;
using SoldeVex.Mobile.API.Contracts;
using SoldeVex.Mobile.API.Models;
using System.Linq;
using System.Web.Http;
using SoldeVex.Mobile.Business;

namespace SoldeVex.Mobile.API.Controllers
{
    [RoutePrefix("api/medical")]
    public class MedicalController : BaseController
    {
        [Route("request")]
        [HttpPost]
        public IHttpActionResult SubmitRequest(TravelRequest request)
        {
            TravelReqResponse response = new TravelReqResponse();
            var token = Request.Headers.Contains("Authorization") ? Request.Headers.GetValues("Authorization").ToArray()[0] : null;
            var user = UserData.GetByToken(token);
            if (user == null)
            {
                response.Message = Message.Unauthorized;
                response.Acknowledge = AcknowledgeType.Failed;
                return Ok(response);
            }

            // Header, routes, accommodation and cost come from the request body together with the
            // resolved user. Result is copied into the response after Request runs, whatever the
            // outcome.
            ITravelReqManager business = new TravelReqManager(request.Header, request.Routes, request.Accommodation, request.Cost, user, request.WorkflowName, request.RequestNo, request.Action);

            IResult result = business.Request();
            response.Data = business.Result;
            response.Message = result.Message;
            response.Acknowledge = result.IsSuccess ? AcknowledgeType.Success : AcknowledgeType.Failed;
            return Ok(response);
        }
    }
}
