/*
 * Serves travel lookups, travel request submission and task field data under api/travel. The
 * status and type lookups run their manager's GetAll without a token check. The submit and
 * fieldTask endpoints first resolve the user from the first Authorization header value and return
 * Failed with Unauthorized when none is found, still as HTTP 200. Submission hands the body parts
 * and user to TravelReqManager and maps its IResult onto the response.
 */
using SoldeVex.SolreraES.Data.Core;
using SolreraESMobile.API.Common;
using SoldeVex.Mobile.API.Contracts;
using SoldeVex.Mobile.API.Models;
using SoldeVex.Mobile.Business;
using SoldeVex.Mobile.DataAccess;
using SoldeVex.Mobile.Element;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;

namespace SoldeVex.Mobile.API.Controllers
{
    [RoutePrefix("api/travel")]
    public class TravelController : BaseController
    {
        #region Travel Status
        [Route("status")]
        public async Task<IHttpActionResult> GetTravelStatus()
        {
            TravelStatusResponse response = new TravelStatusResponse();

            ITravelStatusManager business = new TravelStatusManager();
            // No token check here; Domains are copied after GetAll whether or not it succeeded.
            IResult result = business.GetAll();
            response.Data = business.Domains;
            response.Message = result.Message;
            response.Acknowledge = result.IsSuccess ? AcknowledgeType.Success : AcknowledgeType.Failed;
            return Ok(response);
        }
        #endregion

        #region Travel Type
        [Route("type")]
        public async Task<IHttpActionResult> GetTravelType()
        {
            TravelTypeResponse response = new TravelTypeResponse();

            ITravelTypeManager business = new TravelTypeManager();
            IResult result = business.GetAll();
            response.Data = business.Domains;
            response.Message = result.Message;
            response.Acknowledge = result.IsSuccess ? AcknowledgeType.Success : AcknowledgeType.Failed;
            return Ok(response);
        }
        #endregion

        [Route("request")]
        [HttpPost]
        public async Task<IHttpActionResult> SubmitTravelRequest(TravelRequest request)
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

            // Same construction as the medical endpoint: the body parts plus the user go into the
            // manager, and Request works from that state.
            ITravelReqManager business = new TravelReqManager(request.Header, request.Routes, request.Accommodation, request.Cost, user, request.WorkflowName, request.RequestNo, request.Action);

            IResult result = business.Request();
            response.Data = business.Result;
            response.Message = result.Message;
            response.Acknowledge = result.IsSuccess ? AcknowledgeType.Success : AcknowledgeType.Failed;
            return Ok(response);
        }

        /// <summary>
        /// bizProcId, taskId and tableRef are simple types, so Web API binds them from the query
        /// string; the Get prefix makes this a GET route.
        /// </summary>
        [Route("fieldTask")]
        public IHttpActionResult GetTravelField(string bizProcId, string taskId, string tableRef)
        {
            ResponseListBase<Dictionary<string, object>> response = new ResponseListBase<Dictionary<string, object>>();
            var token = Request.Headers.Contains("Authorization") ? Request.Headers.GetValues("Authorization").ToArray()[0] : null;
            var user = UserData.GetByToken(token);
            if (user == null)
            {
                response.Message = Message.Unauthorized;
                response.Acknowledge = AcknowledgeType.Failed;
                return Ok(response);
            }

            // The language argument is fixed to "en". On success only Data is assigned, so Message
            // and Acknowledge keep whatever ResponseListBase initialises them to.
            response.Data = GetData.Instance.GetDefBizDataByTaskId(bizProcId, taskId, tableRef, "en");

            return Ok(response);
        }
    }
}
