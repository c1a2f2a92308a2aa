/*
 * Posts travel, medical and goods/service requests through the API, then reads the stores back to
 * check what Request wrote. All tests share one in-memory store, so numbers are taken from each
 * response rather than fixed, except that a new draft must follow the existing RegID 41. The last
 * test calls the profile image actions directly and checks the PNG signature bytes.
 */
using SoldeVex.Mobile.API.Controllers;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Xunit;

namespace SoldeVex.Mobile.API.Tests
{
    public class RequestTests
    {
        /// <summary>
        /// The body has two Routes, one Cost and no Accommodation, which AddParts skips, so a
        /// request stores four part rows.
        /// </summary>
        private static object Travel(string action, int requestNo = 0)
        {
            return new
            {
                WorkflowName = "TravelRequest",
                RequestNo = requestNo,
                Action = action,
                Header = new { Subject = "Trip to Surabaya", Description = "Audit" },
                Routes = new[] { new { From = "Jakarta", To = "Surabaya" }, new { From = "Surabaya", To = "Jakarta" } },
                Cost = new[] { new { Amount = "1500000" } }
            };
        }

        [Fact]
        public void TravelRequestIsSubmittedWithItsParts()
        {
            var result = Api.Post("api/travel/request", Travel("Submit"));
            Assert.Equal(0, (int)result["Acknowledge"]);
            var regId = (int)result["Data"];

            var outbox = Api.Rows("PDSWFOUTBOX0002M", "RegID[=]" + regId).Single();
            Assert.Equal("Trip to Surabaya", (string)outbox["Subject"]);
            Assert.Equal("Rina Requester", (string)outbox["RequesterIDName"]);
            Assert.Equal("1", (string)outbox["ResultType"]);
            var parts = Api.Rows("PDSWFREQDATA", "RegID[=]" + regId).Select(r => (string)r["Part"]);
            // The order follows the constructor: header first, then Routes and Cost, with no
            // Accommodation row.
            Assert.Equal(new[] { "Header", "Routes", "Routes", "Cost" }, parts);
        }

        [Fact]
        public void MedicalRequestIsSavedAsDraft()
        {
            var result = Api.Post("api/medical/request", new { WorkflowName = "MedicalClaim", Action = "Draft", Header = new { Subject = "Dental" } });
            Assert.Equal(0, (int)result["Acknowledge"]);
            // New numbers are one above the highest RegID in any workflow store, so they exceed
            // 41.
            Assert.True((int)result["Data"] > 41);
            Assert.Single(Api.Rows("PDSWFDRAFT0002M", "RegID[=]" + (int)result["Data"]));
        }

        [Fact]
        public void GoodsServiceRequestIsSubmitted()
        {
            var result = Api.Post("api/goodsservice/request", new
            {
                WorkflowName = "GoodsService",
                Action = "Submit",
                Main = new { Subject = "Lamps" },
                Detail = new[] { new { MaterialID = "00000001", Quantity = "2" } }
            });
            Assert.Equal(0, (int)result["Acknowledge"]);
            var detail = Api.Rows("PDSWFREQDATA", "RegID[=]" + (int)result["Data"] + ",Part[=]Detail").Single();
            Assert.Equal("00000001", (string)detail["MaterialID"]);
        }

        [Fact]
        public void RequestWithoutHeaderOrWithAWrongActionSavesNothing()
        {
            var noHeader = Api.Post("api/travel/request", new { WorkflowName = "TravelRequest", Action = "Submit" });
            Assert.Equal(1, (int)noHeader["Acknowledge"]);
            // A rejected request leaves Result at 0, and the response carries that as Data.
            Assert.Equal(0, (int)noHeader["Data"]);

            var wrongAction = Api.Post("api/goodsservice/request", new { WorkflowName = "GoodsService", Action = "Approve", Main = new { Subject = "x" } });
            Assert.Equal(1, (int)wrongAction["Acknowledge"]);
            // Subject x appears only in this test, so an empty match shows nothing was written to
            // the outbox.
            Assert.Empty(Api.Rows("PDSWFOUTBOX0002M", "Subject[=]x"));
        }

        [Fact]
        public void DraftSubmittedAgainKeepsItsNumber()
        {
            var regId = (int)Api.Post("api/travel/request", Travel("Draft"))["Data"];
            // Submitting with the draft's number deletes its draft, outbox and part rows and
            // writes them again. The number therefore stays and the parts are not doubled: 4 rows,
            // not 8.
            var result = Api.Post("api/travel/request", Travel("Submit", regId));

            Assert.Equal(regId, (int)result["Data"]);
            Assert.Empty(Api.Rows("PDSWFDRAFT0002M", "RegID[=]" + regId));
            Assert.Single(Api.Rows("PDSWFOUTBOX0002M", "RegID[=]" + regId));
            Assert.Equal(4, Api.Rows("PDSWFREQDATA", "RegID[=]" + regId).Count);
        }

        [Fact]
        public void ProfileImagesArePng()
        {
            var controller = new UserProfileController();
            // Cast throws if either action returns anything but a FileContentResult.
            foreach (var image in new[] { controller.GetImageFromByteArray("1"), controller.GetImageFromAttachment("1") }.Cast<FileContentResult>())
            {
                Assert.Equal("image/png", image.ContentType);
                Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, image.FileContents.Take(4));
            }
        }
    }
}
