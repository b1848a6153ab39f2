/*
 * Runs CustomJsonHttpClient against the loopback server through a handler that sends any request
 * for another host back to that server. Each test puts into LoopbackServer.Answers the exact "VERB
 * path?query" key that it expects the client to produce. If route filling, query building or
 * base-address handling goes wrong, the server's 404 fallback shows it. The tests cover route
 * templates with extra properties, a JSON body on POST, a route given as an absolute address, and
 * how a 404 comes back from GetAsync and SendSafeAsync. Every test gets a new server and client,
 * and Dispose closes the server.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using DATEN;
using ServiceStack;
using Xunit;

namespace BrameLor.Tests.Toolkit
{
    public class CustomJsonHttpClientTests : IDisposable
    {
        readonly LoopbackServer _server = new LoopbackServer();
        readonly RedirectHandler _handler;
        readonly CustomJsonHttpClient _client;

        public CustomJsonHttpClientTests()
        {
            // The base address carries a path of its own, which the routes must keep.
            _handler = new RedirectHandler(_server.BaseAddress);
            // The client's first argument is null here, so only the HttpClient is used. The base
            // address ends in "api/", which is why every expected path starts with /api/.
            _client = new CustomJsonHttpClient(null, new HttpClient(_handler) { BaseAddress = new Uri(_server.BaseAddress + "api/") });
        }

        public void Dispose() => _server.Dispose();

        [Fact]
        public async Task Get_fills_the_route_and_sends_the_other_properties_as_query()
        {
            // mrnr fills the route segment. unternehmenstypArt is not part of the route, so it
            // must appear as the query string for this key to match.
            _server.Answers["GET /api/seltefen/12/rechtlichedokumente?unternehmenstypArt=GMBH"] = (200, "[{\"ID\":5,\"MRNR\":\"12\",\"Art\":\"AGB\"}]");

            var (list, response) = await _client.GetAsync(new GetAllSelteFenRechtlicheDokumente { mrnr = "12", unternehmenstypArt = "GMBH" });

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal(5, Assert.Single(list).ID);
            Assert.Equal("AGB", list[0].Art);
        }

        [Fact]
        public async Task Post_sends_the_dto_as_json_body()
        {
            _server.Answers["POST /api/seltefen/rechtlichedokumente/user"] = (200, "{\"ID\":1,\"UserEmail\":\"a@b.de\",\"RechtlichesDokument\":5}");

            var (result, _) = await _client.PostAsync(new SubscribeToRechtlicheDokumente { UserEmail = "a@b.de", Anwendung = "Wetter", MRNR = "12", RechtlichesDokument = 5 });

            // Exactly one request reached the server, so the POST was neither retried nor preceded
            // by another call.
            var request = Assert.Single(_server.Requests);
            Assert.Equal("POST", request.method);
            Assert.StartsWith("application/json", request.contentType);
            Assert.Contains("\"UserEmail\":\"a@b.de\"", request.body);
            Assert.Contains("\"RechtlichesDokument\":5", request.body);
            Assert.Equal(5, result.RechtlichesDokument);
        }

        /// <summary>
        /// The route string starts with a space. The test below checks that it is still treated as
        /// an absolute address.
        /// </summary>
        [Route(" https://forecast.example/api/app-api.php", "GET")]
        class AbsoluteRequest : IReturn<List<int>>
        {
            public int i { get; set; }
        }

        [Fact]
        public async Task An_absolute_route_with_leading_space_ignores_the_base_address()
        {
            _server.Answers["GET /api/app-api.php?i=7"] = (200, "[1,2]");

            var (result, _) = await _client.GetAsync(new AbsoluteRequest { i = 7 });

            // The handler records only requests whose host differs from the server's. This single
            // entry therefore shows that the client used the route's own address and not the base
            // address. The path and query are then forwarded, so the seeded answer still matches.
            Assert.Equal(new[] { "https://forecast.example/api/app-api.php?i=7" }, _handler.Sent);
            Assert.Equal(new List<int> { 1, 2 }, result);
        }

        [Fact]
        public async Task A_404_gives_default_and_keeps_the_response()
        {
            _server.Answers["GET /api/seltefen/12/produkte/de.test"] = (404, "{\"Message\":\"nicht gefunden\"}");
            var request = new GetProductForMR { MRNR = 12, SKU = "de.test" };

            var (result, response) = await _client.GetAsync(request);
            // The same request sent through SendSafeAsync reports the 404 as ReturnCode.HttpError
            // and returns the response message with it.
            var (message, code, _) = await _client.SendSafeAsync(request);

            Assert.Null(result);
            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
            Assert.Contains("nicht gefunden", await response.Content.ReadAsStringAsync());
            Assert.Equal(CustomJsonHttpClient.ReturnCode.HttpError, code);
            Assert.Equal(HttpStatusCode.NotFound, message.StatusCode);
        }

        /// <summary>
        /// Sends every request to the loopback server, path and query kept, and records the
        /// address it was meant for.
        /// </summary>
        sealed class RedirectHandler : DelegatingHandler
        {
            public List<string> Sent { get; } = new List<string>();
            readonly Uri _target;

            public RedirectHandler(string target) : base(new HttpClientHandler())
            {
                _target = new Uri(target);
            }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // Requests already aimed at the loopback host pass through unchanged and are not
                // recorded.
                if (request.RequestUri.Host != _target.Host)
                {
                    Sent.Add(request.RequestUri.ToString());
                    // Resolving the path and query against the server's base address keeps them
                    // and replaces scheme, host and port.
                    request.RequestUri = new Uri(_target, request.RequestUri.PathAndQuery);
                }
                return base.SendAsync(request, cancellationToken);
            }
        }
    }
}
