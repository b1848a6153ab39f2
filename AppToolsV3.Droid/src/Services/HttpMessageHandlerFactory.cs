using System.Net.Http;
using AppToolsV3.Services;
using Xamarin.Android.Net;

namespace AppToolsV3.Droid.Services
{
    public class HttpMessageHandlerFactory : IHttpMessageHandlerFactory
    {
        /// <summary>
        /// The native Android handler, one per client.
        /// </summary>
        public HttpMessageHandler CreateHttpMessageHandler() => new AndroidClientHandler();
    }
}
