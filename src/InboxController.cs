/*
 * Lists a user's workflow items for the mobile inbox and supplies the workflow names a client can
 * filter by. GetInbox resolves the user from the Authorization header and loads rows for the
 * requested list type via GetPagingData. It narrows non-inbox lists by workflow category, keeps
 * only rows IsInboxProc accepts, and maps each through ProcessInbox into WorkFlowMain.
 * Request-number and date-range filters follow, then SetPagingInfo cuts the result into pages of
 * ten and writes paging totals onto the response. Errors, warnings and empty results come back as
 * distinct message_type values.
 */
using SoldeVex.SolreraES.Data.Core;
using SoldeVex.SolreraES.Data.Element;
using SolreraESMobile.API.Common;
using SolreraESMobileAPI.Contracts;
using SoldeVex.Mobile.API.Contracts;
using SoldeVex.Mobile.DataAccess;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Routing;
using static System.Net.WebRequestMethods;

namespace SoldeVex.Mobile.API.Controllers
{
    [RoutePrefix("api/inbox")]
    public class InboxController : BaseController
    {
        [Route("wfinbox")]
        [HttpPost]
        public ResponseContract<WorkFlowMain[]> GetInbox([FromBody] WfSearch request)
        {
            ResponseContract<WorkFlowMain[]> result = new ResponseContract<WorkFlowMain[]>();
            var token = Request.Headers.Contains("Authorization") ? Request.Headers.GetValues("Authorization").ToArray()[0] : null;

            var user = UserData.GetByToken(token);

            List<Dictionary<string, string>> _conData = new List<Dictionary<string, string>>();
            var count = 0;
            // The token reaches the data layer as a Token[=] parameter; Outbox and Archive append
            // ResultType[=]1 to it after a comma.
            var param = "Token[=]" + token;
            if (user == null)
            {
                result.message_type = message_type.ERROR;
                result.message = Message.Unauthorized;
                return result;
            }
            else
            {
                //ini is temporary, when the data on server is  still lacking (still testing for 1st release)
                switch (request.list_type)
                {
                    // Inbox rows are taken as returned, with no category filter. The other three
                    // lists are appended to _conData through FilterBasedOnCategory using
                    // request.workflow_name. Any other list_type leaves _conData empty, which ends
                    // in the no data response unless only one date was supplied.
                    case "Inbox":
                        // count goes in by value, so the total the helper receives through its ref
                        // parameter never reaches this method; count is set again from _conData
                        // below.
                        _conData = GetPagingData("PDSWFINBOX0002M", param, count);
                        break;
                    case "Outbox":
                        param += ",ResultType[=]1";
                        var outbox = GetPagingData("PDSWFOUTBOX0002M", param, count);
                        FilterBasedOnCategory(request, outbox, _conData);
                        break;
                    case "Archive":
                        param += ",ResultType[=]1";
                        var archives = GetPagingData("PDSWFARCHIVE0002M", param, count);
                        FilterBasedOnCategory(request, archives, _conData);
                        break;
                    case "Draft":
                        var drafts = GetPagingData("PDSWFDRAFT0002M", param, count);
                        FilterBasedOnCategory(request, drafts, _conData);
                        break;
                }

                //initialize result data
                count = _conData.Count();
                var _data = new WorkFlowMain[count];
                //used to check if there is missing data from attendance parsing
                var listUnderProcessingCount = -1;

                var dataCount = 0;

                if (count > 0)
                {

                    for (int i = 0; i < count; i++)
                    {
                        var listItem = _conData[i];
                        // Accepted rows are written to consecutive slots from 0, because
                        // listUnderProcessingCount starts at -1 and is raised before use. For
                        // example, if rows 1 and 3 of five pass, they fill _data[0] and _data[1]
                        // and dataCount ends at 2.
                        if (IsInboxProc(listItem))
                        {
                            listUnderProcessingCount++;
                            dataCount++;
                            ProcessInbox(listItem, _data, listUnderProcessingCount);
                        }
                    }
                }

                //process actual data count with default value which is "0"
                var actualData = new WorkFlowMain[dataCount];
                // Check if the array contains null value (parsing error or missing data)
                // Remove empty array so it won"t give wrong response
                for (var i = 0; i < dataCount; i++)
                {
                    // Copies only the filled prefix, so the trailing null slots left by rejected
                    // rows never reach the filters below, which dereference each item.
                    actualData[i] = _data[i];
                }

                if (request.request_no > 0)
                {
                    actualData = actualData.Where(a => a.request_no == request.request_no).ToArray();
                }

                // The range filter applies only when both dates are present, and both bounds are
                // inclusive. Each item's date is turned into a string and run through the same
                // Utility.strDatetimeToLong conversion as the bounds.
                if (!string.IsNullOrWhiteSpace(request.start_date) && !string.IsNullOrWhiteSpace(request.end_date))
                {
                    var startDate = Utility.strDatetimeToLong(request.start_date);
                    var endDate = Utility.strDatetimeToLong(request.end_date);
                    actualData = actualData.Where(a =>
                         Utility.strDatetimeToLong(a.date.ToString()) >= startDate &&
                         Utility.strDatetimeToLong(a.date.ToString()) <= endDate)
                         .ToArray();
                }
                else if (!string.IsNullOrWhiteSpace(request.start_date) || !string.IsNullOrWhiteSpace(request.end_date))
                {
                    // Supplying just one of the two dates returns a warning with message_code 2
                    // and no data, before the empty check.
                    return new ResponseContract<WorkFlowMain[]>
                    {
                        message = "please enter Start date & End date ",
                        message_code = 2,
                        message_type = message_type.WARNING
                    };
                }

                if (actualData.Any() == false)
                {
                    // An empty result after filtering is reported as INFO with message_code 1
                    // rather than as SUCCESS with an empty array.
                    return new ResponseContract<WorkFlowMain[]>()
                    {
                        message = "no data",
                        message_code = 1,
                        message_type = message_type.INFO
                    };
                }

                //process the paging / send to the client
                actualData = SetPagingInfo(request, result, actualData);

                result.data = actualData;
                result.message_type = message_type.SUCCESS;

                return result;
            }
        }

        [Route("wf_names")]
        [HttpGet]
        public ResponseContract<ListItem[]> getWfNames()
        {
            var token = Request.Headers.Contains("Authorization") ? Request.Headers.GetValues("Authorization").ToArray()[0] : null;
            var user = UserData.GetByToken(token);

            if (user == null)
            {
                return new ResponseContract<ListItem[]>()
                {
                    message_type = message_type.ERROR,
                    message = Message.Unauthorized
                };
            }

            var data = new ListItem[]
            {
                new ListItem()
                {
                    id_str = "Overtime",
                    text = "Overtime",
                    selected = true
                },
                new ListItem()
                {
                    id_str = "Leave",
                    text = "Leave"
                },
                new ListItem()
                {
                    id_str = "Attendance",
                    text = "Attendance"
                }
            };

            ResponseContract<ListItem[]> result = new ResponseContract<ListItem[]>();
            result.data = data;
            result.message_type = message_type.SUCCESS;
            return result;
        }

        /// <summary>
        /// Writes one WorkFlowMain into slot j of data. CreateDate must hold at least fourteen
        /// digits: year (4), then month, day, hour, minute and second (2 each). A shorter or
        /// non-numeric value throws from Substring or short.Parse, and an impossible date throws
        /// from the DateTime constructor. A RegID that fails to parse leaves request_no at 0, so a
        /// request_no filter can never select that row.
        /// </summary>
        private static void ProcessInbox(Dictionary<String, String> listItem, WorkFlowMain[] data, int j)
        {
            int reqNo;
            int.TryParse(listItem["RegID"], out reqNo);
            int year = short.Parse(listItem["CreateDate"].Substring(0, 4));
            int month = short.Parse(listItem["CreateDate"].Substring(4, 2));
            int day = short.Parse(listItem["CreateDate"].Substring(6, 2));
            int hour = short.Parse(listItem["CreateDate"].Substring(8, 2));
            int minute = short.Parse(listItem["CreateDate"].Substring(10, 2));
            int second = short.Parse(listItem["CreateDate"].Substring(12, 2));
            data[j] = new WorkFlowMain
            {
                request_no = reqNo,
                workflow_name = listItem["BizProcID"],
                bizproc_name = listItem["BizFlowName"],
                requester_name = listItem["RequesterIDName"],
                subject = listItem["Subject"],
                description = listItem["Description"],
                date = new DateTime(year, month, day, hour, minute, second),
                requester_profile_picture = "staticfiles/marty-avatar.png"
            };
        }



        #region helper method
        private static List<Dictionary<String, String>> GetPagingData(String tableName, String param, int listCount)
        {
            // Fetches rows from the named source through GetData.Instance.GetStorePaging with
            // fixed remaining arguments and materialises them as a list.
            return GetData.Instance.GetStorePaging(tableName, param, "", 1, 0, 200, ref listCount).ToList();
        }



        /// <summary>
        /// Every row must contain BizProcID, or the dictionary indexer throws KeyNotFoundException.
        /// "AttMobile" and "Overtime" must match exactly, and "Leave" is a case-sensitive substring
        /// test. Travel, atk and lease go through Utility.CompareBizProcId.
        /// </summary>
        private bool IsInboxProc(Dictionary<string, string> listItem)
        {
            return listItem["BizProcID"] == "AttMobile" ||
                   listItem["BizProcID"].Contains("Leave") ||
                   listItem["BizProcID"] == "Overtime" ||
                   Utility.CompareBizProcId(listItem["BizProcID"], "travel") ||
                   Utility.CompareBizProcId(listItem["BizProcID"], "atk") ||
                   Utility.CompareBizProcId(listItem["BizProcID"], "lease");
        }

        /// <summary>
        /// Fixes the page size at 10 and sets per_page, total_data and total_page before slicing.
        /// For 23 items, total_page is ceiling(2.3) = 3, and page 3 skips 20 and returns the last
        /// 3. A page of 1 or less gives the first ten; a page past the end gives an empty array.
        /// </summary>
        private WorkFlowMain[] SetPagingInfo(WfSearch request, ResponseContract<WorkFlowMain[]> result,
            WorkFlowMain[] _data)
        {
            result.per_page = 10;
            result.total_data = _data.Count();
            var count = Convert.ToDecimal(result.total_data) / Convert.ToDecimal(10);
            result.total_page = (int)Math.Ceiling(count);

            int take, skip;
            take = 10;
            skip = request.page > 1 ? (request.page - 1) * 10 : 0;
            _data = _data.Skip(skip).Take(take).ToArray();
            return _data;
        }

        /// <summary>
        /// Appends matching rows to resultList without clearing it, testing the BizProcessName key
        /// rather than the BizProcID key that IsInboxProc reads. An unlisted or null workflow_name
        /// falls to default and selects leave rows, the same as "Leave".
        /// </summary>
        protected void FilterBasedOnCategory(WfSearch request, List<Dictionary<string, string>> sourceList, List<Dictionary<string, string>> resultList)
        {
            switch(request.workflow_name){
                    case "Leave":
                        resultList.AddRange(sourceList.Where(obj =>
                        Utility.CompareBizProcId(obj["BizProcessName"], "leave")));
                        break;
                    case "Attendance":
                        resultList.AddRange(sourceList.Where(obj =>
                        Utility.CompareBizProcId(obj["BizProcessName"], "Mobile Attendance")));
                        break;
                    case "Travel":
                        resultList.AddRange(sourceList.Where(obj =>
                        Utility.CompareBizProcId(obj["BizProcessName"], "travel")));
                        break;
                    case "Office Stationary":
                        resultList.AddRange(sourceList.Where(obj =>
                        Utility.CompareBizProcId(obj["BizProcessName"], "atk")));
                        break;
                    case "Car Reservation":
                        resultList.AddRange(sourceList.Where(obj =>
                        Utility.CompareBizProcId(obj["BizProcessName"], "lease")));
                        break;
                    case "Overtime":
                        resultList.AddRange(sourceList.Where(obj =>
                        Utility.CompareBizProcId(obj["BizProcessName"], "overtime")));
                        break;
                    default:
                        resultList.AddRange(sourceList.Where(obj =>
                        Utility.CompareBizProcId(obj["BizProcessName"], "leave")));
                        break;
                }
        }
        #endregion
    }


}
