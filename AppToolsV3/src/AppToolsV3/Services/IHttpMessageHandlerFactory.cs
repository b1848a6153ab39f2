/*
 * Declares a factory method that creates an HttpMessageHandler.
 */
using System.Net.Http;

namespace AppToolsV3.Services
{
    public interface IHttpMessageHandlerFactory
    {
        HttpMessageHandler CreateHttpMessageHandler();
    }
}
