/*
 * Serves a mobile goods-and-services request endpoint plus three lookup endpoints under
 * api/goodsservice. SubmitRequest resolves the caller from the Authorization header through
 * UserData.GetByToken. It then hands the request parts to GoodsServiceReqManager and maps the
 * IResult that comes back onto a GoodsServiceResponse. The type, matname and unit endpoints need
 * no token and build their lists in code on every call, reporting a Success acknowledgement. Every
 * endpoint answers through Ok, so the outcome is carried in the Acknowledge field rather than the
 * HTTP status.
 */
using SoldeVex.SolreraES.Data.Core;
using SolreraESMobile.API.Common;
using SoldeVex.Mobile.API.Contracts;
using SoldeVex.Mobile.API.Models;
using SoldeVex.Mobile.Business;
using SoldeVex.Mobile.Element;
using SoldevexConnection;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace SoldeVex.Mobile.API.Controllers
{
    /// <summary>
    /// Every route below carries the api/goodsservice prefix; for example, the POST endpoint is
    /// api/goodsservice/request.
    /// </summary>
    [RoutePrefix("api/goodsservice")]
    public class GoodsServiceController : BaseController
    {
        [Route("request")]
        [HttpPost]
        public IHttpActionResult SubmitRequest(GoodsServiceRequest request)
        {
            GoodsServiceResponse response = new GoodsServiceResponse();
            // Only the first value of the Authorization header is used as the token. When the
            // header is absent the token is null and is still passed to UserData.GetByToken; a
            // null user from that lookup leads to the Unauthorized branch below.
            var token = Request.Headers.Contains("Authorization") ? Request.Headers.GetValues("Authorization").ToArray()[0] : null;
            var user = UserData.GetByToken(token);
            if (user == null)
            {
                response.Message = Message.Unauthorized;
                response.Acknowledge = AcknowledgeType.Failed;
                // An unknown token still returns HTTP 200, so clients must check Acknowledge,
                // which is Failed here, together with the Unauthorized message.
                return Ok(response);
            }

            // The manager receives the whole request plus the resolved user at construction, so
            // Request takes no arguments and works from that state.
            IGoodsServiceReqManager business = new GoodsServiceReqManager(request.WorkflowName, request.RequestNo, request.Action, user, request.Main, request.Detail);

            IResult result = business.Request();
            // Result is read after Request has run and is copied into Data whether or not the call
            // succeeded; the success flag alone picks Success or Failed.
            response.Data = business.Result;
            response.Message = result.Message;
            response.Acknowledge = result.IsSuccess ? AcknowledgeType.Success : AcknowledgeType.Failed;
            return Ok(response);
        }

        [Route("type")]
        public IHttpActionResult GetType()
        {
            // Returns four item types coded "0" to "3", all with the same start and end date
            // strings, rebuilt on each call without touching the data layer.
            ResponseListBase<PCMLOGITEMTYPE> response = new ResponseListBase<PCMLOGITEMTYPE>();
            response.Data = new List<PCMLOGITEMTYPE>()
            {
                new PCMLOGITEMTYPE()
                {
                    StartDate = "20160101",
                    EndDate = "99991231",
                    ItemType = "0",
                    Description = "Barang",
                },
                new PCMLOGITEMTYPE()
                {
                    StartDate = "20160101",
                    EndDate = "99991231",
                    ItemType = "1",
                    Description = "Jasa",
                },
                new PCMLOGITEMTYPE()
                {
                    StartDate = "20160101",
                    EndDate = "99991231",
                    ItemType = "2",
                    Description = "Asset",
                },
                new PCMLOGITEMTYPE()
                {
                    StartDate = "20160101",
                    EndDate = "99991231",
                    ItemType = "3",
                    Description = "Others",
                }
            };

            response.Message = "hardcoded data from server";
            response.Acknowledge = AcknowledgeType.Success;

            return Ok(response);
        }

        [Route("matname")]
        public IHttpActionResult GetMaterialName()
        {

            MaterialResponse response = new MaterialResponse();
            // Three sample materials; the second sets only ID, description and external ID, so its
            // other properties keep their type defaults.
            List<PMDMAT0001> data = new List<PMDMAT0001>()
            {
                new PMDMAT0001()
                {
                    MaterialID = "00000001",
                    Description = "Lampu Senter",
                    ExternalID = "ASBDV-1287",
                    MAP = 0,
                    MaterialType = "1",
                    ProductGroup = "01",
                    UnitMeasurement = 1,
                    Photo = "633hat.jpg",
                    Weight = 0,
                    UnitWeight = 1,
                    Volume = 0,
                    UnitVolume = 1,
                    BinType = 1,
                    ContainerType = 1,
                    DeliveryType = 1,
                    PackagingType = 1,
                    UnitDimension = 1
                },
                new PMDMAT0001()
                {
                    MaterialID = "00000002",
                    Description = "Lampu Oceram Package 10 WT",
                    ExternalID = "JDF-37490-JK"
                },
                new PMDMAT0001()
                {
                    MaterialID = "00000003",
                    Description = "Lampu Oceram Package 10 WT11",
                    ExternalID = "JDF-37490-JK1",
                    MAP = 0,
                    MaterialType = "1",
                    ProductGroup = "01",
                    UnitMeasurement = 1,
                    Photo = "633hat.jpg",
                    Weight = 0,
                    UnitWeight = 1,
                    Volume = 0,
                    UnitVolume = 1,
                    BinType = 1,
                    ContainerType = 1,
                    DeliveryType = 1,
                    PackagingType = 1,
                    UnitDimension = 1
                }
            };

            response.Data = data;

            response.Message = "hardcoded data from server";
            response.Acknowledge = AcknowledgeType.Success;

            return Ok(response);
        }

        [Route("unit")]
        public IHttpActionResult GetUnitMeasure()
        {
            ResponseListBase<PCMFILOUNITMEASURE> response = new ResponseListBase<PCMFILOUNITMEASURE>();
            // Four units, each tagged with its unit group; UnitMeasurement is a string code here,
            // while the material entries above assign UnitMeasurement a number.
            List<PCMFILOUNITMEASURE> data = new List<PCMFILOUNITMEASURE>()
            {
                new PCMFILOUNITMEASURE()
                {
                    Description = "Pcs",
                    UnitMeasurement = "1",
                    UnitGroup = "KUANTITAS"
                },
                new PCMFILOUNITMEASURE()
                {
                    Description = "Ton",
                    UnitMeasurement = "10",
                    UnitGroup = "WEIGHT"
                },
                new PCMFILOUNITMEASURE()
                {
                    Description = "mm",
                    UnitMeasurement = "19",
                    UnitGroup = "DIMENSION"
                },
                new PCMFILOUNITMEASURE()
                {
                    Description = "Liter",
                    UnitMeasurement = "2",
                    UnitGroup = "VOLUME"
                }
            };

            response.Data = data;

            response.Message = "hardcoded data from server";
            response.Acknowledge = AcknowledgeType.Success;

            return Ok(response);
        }
    }
}
