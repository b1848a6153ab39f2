using System.Net.Http;

namespace DATEN
{
    /// <summary>
    /// The answer of a request: the parsed item and the response it came from. Message is null
    /// when no response arrived (offline or an exception).
    /// </summary>
    public class RequestResult<T>
    {
        public RequestResult(T responseItem, HttpResponseMessage message)
        {
            ResponseItem = responseItem;
            Message = message;
        }

        public T ResponseItem { get; }
        public HttpResponseMessage Message { get; }
    }
}
