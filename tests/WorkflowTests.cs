/*
 * Exercises the workflow list endpoint, the workflow-name list and the raw store endpoints against
 * the seeded store, mostly as the approver. The list returns ten items a page, with total_data and
 * total_page. It filters by list type, workflow name and a date range. It reports an empty result,
 * a half-given range or a refused token through message_type and message_code in a successful
 * response, since Api.Send would throw on an HTTP error.
 */
using Newtonsoft.Json.Linq;
using System.Linq;
using Xunit;

namespace SoldeVex.Mobile.API.Tests
{
    public class WorkflowTests
    {
        private static JObject List(object search, string token = Api.Approver)
        {
            return Api.Post("api/inbox/wfinbox", search, token);
        }

        [Fact]
        public void InboxListsTheApproversInboxProcessesTenAPage()
        {
            var first = List(new { list_type = "Inbox", page = 1 });
            Assert.Equal(0, (int)first["message_type"]);
            // 11 items at ten a page give total_page 2, with item 11 alone on the second page.
            Assert.Equal(11, (int)first["total_data"]);
            Assert.Equal(2, (int)first["total_page"]);
            Assert.Equal(10, first["data"].Count());
            Assert.Equal(1, (int)first["data"][0]["request_no"]);
            Assert.Equal("Rina Requester", (string)first["data"][0]["requester_name"]);

            var second = List(new { list_type = "Inbox", page = 2 });
            Assert.Equal(new[] { 11 }, second["data"].Select(d => (int)d["request_no"]));
        }

        [Fact]
        public void OutboxArchiveAndDraftKeepTheChosenCategory()
        {
            // The filter value Car Reservation differs from the workflow_name the item reports,
            // LeaseCar.
            var archive = List(new { list_type = "Archive", workflow_name = "Car Reservation" }, Api.Requester);
            Assert.Equal(new[] { "LeaseCar" }, archive["data"].Select(d => (string)d["workflow_name"]));

            var outbox = List(new { list_type = "Outbox", workflow_name = "Office Stationary" }, Api.Requester);
            Assert.Equal(new[] { 23 }, outbox["data"].Select(d => (int)d["request_no"]));

            var draft = List(new { list_type = "Draft", workflow_name = "Leave" }, Api.Requester);
            Assert.Contains(41, draft["data"].Select(d => (int)d["request_no"]));
            // RegID 40 must be left out by this filter even though 41 is kept.
            Assert.DoesNotContain(40, draft["data"].Select(d => (int)d["request_no"]));

            var overtime = List(new { list_type = "Archive", workflow_name = "Overtime" }, Api.Requester);
            Assert.Equal(new[] { 31 }, overtime["data"].Select(d => (int)d["request_no"]));
        }

        [Fact]
        public void DateRangeKeepsRequestsCreatedWithinIt()
        {
            var result = List(new { list_type = "Inbox", start_date = "2026-03-01", end_date = "2026-05-31" });
            Assert.Equal(new[] { 3, 4, 5 }, result["data"].Select(d => (int)d["request_no"]));

            var none = List(new { list_type = "Inbox", start_date = "2025-01-01", end_date = "2025-12-31" });
            // A range with no requests in it is reported as INFO (1).
            Assert.Equal(1, (int)none["message_type"]);
        }

        [Fact]
        public void OneDateAloneAsksForBoth()
        {
            var result = List(new { list_type = "Inbox", start_date = "2026-03-01" });
            // A single date gives WARNING (2) with message_code 2.
            Assert.Equal(2, (int)result["message_type"]);
            Assert.Equal(2, (int)result["message_code"]);
        }

        [Fact]
        public void UnknownTokenIsRefused()
        {
            // Each endpoint refuses in its own shape: message_type ERROR (3), success false, or
            // Acknowledge Failed (1).
            Assert.Equal(3, (int)List(new { list_type = "Inbox" }, "unknown")["message_type"]);
            Assert.Equal(3, (int)Api.Get("api/inbox/wf_names", "unknown")["message_type"]);
            Assert.False((bool)Api.Get("api/user/GetStorePaging?tableName=PTRVTYPE&param=&token=unknown&page=1&start=0&limit=10")["success"]);
            Assert.Equal(1, (int)Api.Post("api/travel/request", new { WorkflowName = "TravelRequest", Action = "Draft" }, "unknown")["Acknowledge"]);
        }

        [Fact]
        public void WorkflowNamesAreListed()
        {
            var result = Api.Get("api/inbox/wf_names");
            Assert.Equal(new[] { "Overtime", "Leave", "Attendance" }, result["data"].Select(d => (string)d["id_str"]));
        }

        [Fact]
        public void StorePagingFiltersAndPages()
        {
            // start 1 skips the first Overtime inbox row and leaves only RegID 8.
            var result = Api.Get("api/user/GetStorePaging?tableName=PDSWFINBOX0002M&param=" + System.Uri.EscapeDataString("BizProcID[=]Overtime")
                + "&token=" + Api.Requester + "&page=1&start=1&limit=10");
            Assert.True((bool)result["success"]);
            Assert.Equal(new[] { "8" }, result["data"].Select(d => (string)d["RegID"]));

            var missing = Api.Get("api/user/GetStorePaging?tableName=NOSUCHSTORE&param=&token=" + Api.Requester + "&page=1&start=0&limit=10");
            // An unknown store comes back as success false rather than as an HTTP error.
            Assert.False((bool)missing["success"]);
        }

        [Fact]
        public void StorePagingAuthKeepsTheTokensRows()
        {
            // %5B%3D%5D is the escaped [=], so the filter is ResultType[=]1. GetStorePagingAuth
            // adds the token condition, so the approver sees none of the requester's three rows.
            var url = "api/user/GetStorePagingAuth?tableName=PDSWFARCHIVE0002M&param=ResultType%5B%3D%5D1&page=1&start=0&limit=10&token=";
            Assert.Equal(3, Api.Get(url + Api.Requester)["data"].Count());
            Assert.Empty(Api.Get(url + Api.Approver)["data"]);
        }
    }
}
