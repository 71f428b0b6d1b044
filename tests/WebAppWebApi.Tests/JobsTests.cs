/*
 * Runs the credit API end to end over HTTP against the app that ServedApp starts, which xUnit
 * builds once for this class and hands to every test. Each test makes its own credits through
 * Create and reads them back through Send, which fails the test at once on any status other than
 * 200. The running app keeps all credits made by all tests, so tests find their records by the
 * returned Id or by a unique tag, never by counts. The last test checks the CORS headers added by
 * the message handler.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WebAppWebApi.Tests
{
    /// <summary>
    /// The five jobs of api/v1/my and its CORS, over HTTP on the served app.
    /// </summary>
    public class JobsTests : IClassFixture<ServedApp>
    {
        /// <summary>
        /// Set once from the fixture; its base address ends in api/v1/, so the relative "my"
        /// resolves to api/v1/my.
        /// </summary>
        private HttpClient _client;

        public JobsTests(ServedApp app)
        {
            _client = app.Client;
        }

        /// <summary>
        /// Returns a JToken because the API answers with an array, an object or a bare JSON null,
        /// depending on the call.
        /// </summary>
        private async Task<JToken> Send(HttpMethod method, string uri, object body = null)
        {
            var request = new HttpRequestMessage(method, uri);
            if (body != null)
            {
                // JObject.FromObject keeps the anonymous object's property names, so the JSON keys
                // are exactly Description, DateCreated and DateUpdated.
                request.Content = new StringContent(JObject.FromObject(body).ToString(), Encoding.UTF8, "application/json");
            }
            HttpResponseMessage response = await _client.SendAsync(request);
            // A lookup of a missing credit must still answer 200; only its body is null.
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // A body of null parses to a token of type Null, which the get and delete tests check.
            return JToken.Parse(await response.Content.ReadAsStringAsync());
        }

        private Task<JToken> Create(string description)
        {
            return Send(HttpMethod.Post, "my", new { Description = description, DateCreated = "2026-12-01", DateUpdated = "2026-12-02" });
        }

        [Fact]
        public async Task ListGivesEveryCreditOrderedByDescription()
        {
            // Creating " b" before " a" makes order by description differ from creation order, so
            // the check proves sorting; if b gets Id 7 and a gets Id 8, the expected list is 8, 7.
            // The tag filters out credits from other tests.
            string tag = Guid.NewGuid().ToString("N");
            int second = (int)(await Create(tag + " b"))["Id"];
            int first = (int)(await Create(tag + " a"))["Id"];

            var listed = (await Send(HttpMethod.Get, "my")).Where(c => ((string)c["Description"]).StartsWith(tag));

            Assert.Equal(new[] { first, second }, listed.Select(c => (int)c["Id"]));
        }

        [Fact]
        public async Task GetGivesTheCreditOrNull()
        {
            int id = (int)(await Create("House loan"))["Id"];

            JToken credit = await Send(HttpMethod.Get, "my/" + id);

            Assert.Equal("House loan", (string)credit["Description"]);
            Assert.Equal(new DateTime(2026, 12, 1), (DateTime)credit["DateCreated"]);
            Assert.Equal(new DateTime(2026, 12, 2), (DateTime)credit["DateUpdated"]);
            // Holds only while no credit has Id 0; the create test asserts that new ids are above
            // zero.
            Assert.Equal(JTokenType.Null, (await Send(HttpMethod.Get, "my/0")).Type);
        }

        [Fact]
        public async Task CreateGivesTheCreditWithItsNewId()
        {
            JToken created = await Create("Car loan");

            Assert.True((int)created["Id"] > 0);
            Assert.Equal("Car loan", (string)created["Description"]);

            // Sent without dates, the credit is expected to be stored with both dates at midnight
            // of the local date, the value of DateTime.Today.
            JToken undated = await Send(HttpMethod.Post, "my", new { Description = "Van loan" });
            JToken stored = await Send(HttpMethod.Get, "my/" + (int)undated["Id"]);
            Assert.Equal(DateTime.Today, (DateTime)stored["DateCreated"]);
            Assert.Equal(DateTime.Today, (DateTime)stored["DateUpdated"]);
        }

        [Fact]
        public async Task UpdateChangesTheCreditThatTheRouteNames()
        {
            int id = (int)(await Create("Boat loan"))["Id"];

            JToken updated = await Send(HttpMethod.Put, "my/" + id + "/edit", new { Description = "Boat loan 2", DateCreated = "2026-12-01", DateUpdated = "2026-12-09" });

            Assert.Equal(id, (int)updated["Id"]);
            JToken credit = await Send(HttpMethod.Get, "my/" + id);
            Assert.Equal("Boat loan 2", (string)credit["Description"]);
            Assert.Equal(new DateTime(2026, 12, 9), (DateTime)credit["DateUpdated"]);

            // An update without dates must keep DateCreated and set DateUpdated to today.
            await Send(HttpMethod.Put, "my/" + id + "/edit", new { Description = "Boat loan 3" });
            credit = await Send(HttpMethod.Get, "my/" + id);
            Assert.Equal(new DateTime(2026, 12, 1), (DateTime)credit["DateCreated"]);
            Assert.Equal(DateTime.Today, (DateTime)credit["DateUpdated"]);
        }

        [Fact]
        public async Task DeleteRemovesTheCreditOnce()
        {
            int id = (int)(await Create("Bike loan"))["Id"];

            Assert.True((bool)(await Send(HttpMethod.Delete, "my/" + id + "/delete"))["delete"]);
            Assert.Equal(JTokenType.Null, (await Send(HttpMethod.Get, "my/" + id)).Type);
            // Deleting a credit that is gone is expected to answer 200 with false, not an error
            // status.
            Assert.False((bool)(await Send(HttpMethod.Delete, "my/" + id + "/delete"))["delete"]);
        }

        [Fact]
        public async Task AnyOriginMayCallTheApi()
        {
            // The handler answers this preflight itself, before any controller runs, so credit 1
            // need not exist.
            var preflight = new HttpRequestMessage(HttpMethod.Options, "my/1/edit");
            preflight.Headers.Add("Origin", "http://other.example");
            preflight.Headers.Add("Access-Control-Request-Method", "PUT");
            HttpResponseMessage response = await _client.SendAsync(preflight);

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // All three "*" values hold only if the controller's policy allows any origin, header
            // and method, since the handler copies Methods and Headers as they stand.
            Assert.Equal("*", response.Headers.GetValues("Access-Control-Allow-Origin").Single());
            Assert.Equal("*", response.Headers.GetValues("Access-Control-Allow-Methods").Single());
            Assert.Equal("*", response.Headers.GetValues("Access-Control-Allow-Headers").Single());

            // A plain request is passed on to the controller, and the handler then adds only the
            // allowed origin.
            var get = new HttpRequestMessage(HttpMethod.Get, "my");
            get.Headers.Add("Origin", "http://other.example");
            response = await _client.SendAsync(get);

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal("*", response.Headers.GetValues("Access-Control-Allow-Origin").Single());
        }
    }
}
