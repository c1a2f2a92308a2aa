/*
 * Drives the Web API in memory for the tests. One HttpServer, built once from
 * WebApiConfig.Register with full error details, receives every request through an HttpClient,
 * with no network involved. Send puts the token in the Authorization header, serialises any body
 * as JSON and blocks for the response. It throws on a non-success status so the test shows the
 * error text. Rows reads a store through the GetStorePaging endpoint with the requester token,
 * capped at 100 rows.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;
using System.Text;
using System.Web.Http;

namespace SoldeVex.Mobile.API.Tests
{
    public static class Api
    {
        public const string Requester = "token-requester";
        public const string Approver = "token-approver";

        private static readonly HttpServer server = CreateServer();

        private static HttpServer CreateServer()
        {
            var config = new HttpConfiguration();
            config.IncludeErrorDetailPolicy = IncludeErrorDetailPolicy.Always;
            WebApiConfig.Register(config);
            return new HttpServer(config);
        }

        public static JObject Get(string url, string token = Requester)
        {
            return Send(HttpMethod.Get, url, null, token);
        }

        public static JObject Post(string url, object body, string token = Requester)
        {
            return Send(HttpMethod.Post, url, body, token);
        }

        public static JArray Rows(string tableName, string param)
        {
            // param is escaped because it holds [=] and may hold commas.
            return (JArray)Get("api/user/GetStorePaging?tableName=" + tableName + "&param=" + Uri.EscapeDataString(param)
                + "&token=" + Requester + "&page=1&start=0&limit=100")["data"];
        }

        private static JObject Send(HttpMethod method, string url, object body, string token)
        {
            var request = new HttpRequestMessage(method, "http://localhost/" + url);
            request.Headers.TryAddWithoutValidation("Authorization", token);
            if (body != null)
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            }
            // Passing false keeps the shared server alive when each client is disposed.
            using (var client = new HttpClient(server, false))
            {
                var response = client.SendAsync(request).Result;
                var content = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode)
                {
                    throw new HttpRequestException(response.StatusCode + ": " + content);
                }
                return JObject.Parse(content);
            }
        }
    }
}
