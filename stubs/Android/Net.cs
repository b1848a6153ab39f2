// Stand-in for Mono.Android's Xamarin.Android.Net.AndroidClientHandler: every request of the app goes to the stand-in
// server (STANDIN_SERVER, default http://127.0.0.1:5080), path and query kept, whatever host the code names.
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Android.Net
{
    public class AndroidClientHandler : HttpClientHandler
    {
        static Uri Server => new Uri(Environment.GetEnvironmentVariable("STANDIN_SERVER") is string s && s.Length > 0 ? s : "http://127.0.0.1:5080");

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (global::Xamarin.Essentials.StandinDevice.Offline)
                throw new HttpRequestException("Network is unreachable (the stand-in phone is offline).");
            var server = Server;
            request.RequestUri = new UriBuilder(request.RequestUri) { Scheme = server.Scheme, Host = server.Host, Port = server.Port }.Uri;
            return base.SendAsync(request, cancellationToken);
        }
    }
}
