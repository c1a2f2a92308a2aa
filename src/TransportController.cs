/*
 * Exposes transport class and transport type lookups under api/transport. Each endpoint creates
 * its manager, calls GetAll and copies the manager's Domains into Data, with Success or Failed
 * taken from the result. Neither endpoint checks the Authorization header.
 */
using SoldeVex.SolreraES.Data.Core;
using SolreraESMobile.API.Common;
using SoldeVex.Mobile.API.Contracts;
using SoldeVex.Mobile.API.Models;
using SoldeVex.Mobile.Business;
using System.Threading.Tasks;
using System.Web.Http;
using SoldeVex.Mobile.Business.Business;

namespace SoldeVex.Mobile.API.Controllers
{
    [RoutePrefix("api/transport")]
    public class TransportController : BaseController
    {
        #region Transport Class
        /// <summary>
        /// Declared async but contains no await, so it runs synchronously and returns an already
        /// completed task.
        /// </summary>
        [Route("class")]
        public async Task<IHttpActionResult> GetTransportClass()
        {
            TransportClassResponse response = new TransportClassResponse();

            ITransportClassManager business = new TransportClassManager();
            // Domains is read only after GetAll has run and is copied even when the result reports
            // failure.
            IResult result = business.GetAll();
            response.Data = business.Domains;
            response.Message = result.Message;
            response.Acknowledge = result.IsSuccess ? AcknowledgeType.Success : AcknowledgeType.Failed;
            return Ok(response);
        }
        #endregion

        #region Transport Type
        [Route("type")]
        public async Task<IHttpActionResult> GetTransportType()
        {
            TransportTypeResponse response = new TransportTypeResponse();

            ITransportTypeManager business = new TransportTypeManager();
            IResult result = business.GetAll();
            response.Data = business.Domains;
            response.Message = result.Message;
            response.Acknowledge = result.IsSuccess ? AcknowledgeType.Success : AcknowledgeType.Failed;
            return Ok(response);
        }
        #endregion
    }
}
