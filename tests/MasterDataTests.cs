/*
 * Checks that each master-data endpoint answers with Acknowledge 0 (Success) and the expected
 * first Description. Also checks that the task field endpoint returns exactly the expected labels,
 * in store order.
 */
using System.Linq;
using Xunit;

namespace SoldeVex.Mobile.API.Tests
{
    public class MasterDataTests
    {
        [Theory]
        [InlineData("api/travel/status", "Planned")]
        [InlineData("api/travel/type", "Domestic")]
        [InlineData("api/transport/class", "Economy")]
        [InlineData("api/transport/type", "Plane")]
        [InlineData("api/goodsservice/type", "Barang")]
        [InlineData("api/goodsservice/matname", "Lampu Senter")]
        [InlineData("api/goodsservice/unit", "Pcs")]
        public void MasterDataIsListed(string url, string firstDescription)
        {
            var result = Api.Get(url);
            Assert.Equal(0, (int)result["Acknowledge"]);
            // The check depends on stored row order, since GetStorePaging keeps rows in the order
            // they are stored.
            Assert.Equal(firstDescription, (string)result["Data"][0]["Description"]);
        }

        [Fact]
        public void TaskFieldsAreThoseOfTheTaskInEnglish()
        {
            var result = Api.Get("api/travel/fieldTask?bizProcId=TravelRequest&taskId=T01&tableRef=Header");
            Assert.Equal(new[] { "Destination", "Departure date" }, result["Data"].Select(f => (string)f["Label"]));
        }
    }
}
