using AppToolsV3;
using AppToolsV3.Logging;
using ServiceStack;
using ServiceStack.Text;
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace DATEN
{
    /// <summary>
    /// Sends ServiceStack request DTOs over the service's HttpClient as JSON: the route and verb
    /// come from the DTO's [Route], GET and DELETE carry the other properties as query string,
    /// POST, PUT and PATCH the whole DTO as body. Non-2xx answers do not throw; they give default
    /// with the response, which stays buffered so callers can read it again.
    /// </summary>
    public class CustomJsonHttpClient
    {
        public enum ReturnCode
        {
            Success,
            HttpError,
            Timeout,
            Exception
        }

        private static readonly Logger _logger = new Logger();

        public HttpClient Client { get; }

        public CustomJsonHttpClient(BaseService owner, HttpClient client)
        {
            Client = client;
        }

        public Task<(T, HttpResponseMessage)> GetAsync<T>(IReturn<T> req) => SendAsync<T>(HttpMethod.Get, req);
        public Task<(T, HttpResponseMessage)> PostAsync<T>(IReturn<T> req) => SendAsync<T>(HttpMethod.Post, req);
        public Task<(T, HttpResponseMessage)> PutAsync<T>(IReturn<T> req) => SendAsync<T>(HttpMethod.Put, req);
        public Task<(T, HttpResponseMessage)> DeleteAsync<T>(IReturn<T> req) => SendAsync<T>(HttpMethod.Delete, req);
        public Task<(T, HttpResponseMessage)> PatchAsync<T>(IReturn<T> req) => SendAsync<T>(new HttpMethod("PATCH"), req);

        public Task<(bool, HttpResponseMessage)> GetAsync(IReturn req) => SendAsync(HttpMethod.Get, req);
        public Task<(bool, HttpResponseMessage)> PostAsync(IReturn req) => SendAsync(HttpMethod.Post, req);
        public Task<(bool, HttpResponseMessage)> PutAsync(IReturn req) => SendAsync(HttpMethod.Put, req);
        public Task<(bool, HttpResponseMessage)> DeleteAsync(IReturn req) => SendAsync(HttpMethod.Delete, req);
        public Task<(bool, HttpResponseMessage)> PatchAsync(IReturn req) => SendAsync(new HttpMethod("PATCH"), req);

        /// <summary>
        /// Sends with the verb of the DTO's first route and never throws: on an exception the
        /// message is null.
        /// </summary>
        public async Task<(HttpResponseMessage message, ReturnCode code, T result)> SendSafeAsync<T>(IReturn<T> req)
        {
            try
            {
                var verb = req.GetType().GetCustomAttributes<RouteAttribute>(true).First().Verbs.Split(',')[0].Trim();
                var (result, message) = await SendAsync<T>(new HttpMethod(verb.ToUpperInvariant()), req).ConfigureAwait(false);
                return (message, message.IsSuccessStatusCode ? ReturnCode.Success : ReturnCode.HttpError, result);
            }
            catch (TaskCanceledException)
            {
                return (null, ReturnCode.Timeout, default);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return (null, ReturnCode.Exception, default);
            }
        }

        private async Task<(T, HttpResponseMessage)> SendAsync<T>(HttpMethod method, IReturn req)
        {
            var response = await SendRequestAsync(method, req).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
                return (default, response);

            // File requests hand back the body as it is.
            if (typeof(T) == typeof(Stream))
                return ((T)(object)await response.Content.ReadAsStreamAsync().ConfigureAwait(false), response);

            return (await response.ParseResult<T>().ConfigureAwait(false), response);
        }

        private async Task<(bool, HttpResponseMessage)> SendAsync(HttpMethod method, IReturn req)
        {
            var response = await SendRequestAsync(method, req).ConfigureAwait(false);
            var body = (await response.Content.ReadAsStringAsync().ConfigureAwait(false)).Trim();
            if (response.IsSuccessStatusCode && bool.TryParse(body, out bool value))
                return (value, response);

            return (response.IsSuccessStatusCode, response);
        }

        private async Task<HttpResponseMessage> SendRequestAsync(HttpMethod method, IReturn req)
        {
            var url = req.ToUrl(method.Method).Trim();
            var request = new HttpRequestMessage(method, ToUri(url));
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            string json = null;
            if (method != HttpMethod.Get && method != HttpMethod.Delete)
            {
                json = JsonSerializer.SerializeToString(req, req.GetType());
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            }

            var response = await Client.SendAsync(request).ConfigureAwait(false);
            // Buffers the body, so it can be read more than once.
            await response.Content.LoadIntoBufferAsync().ConfigureAwait(false);

            // Debug page switch: logs the JSON received (at Info, the level debug mode logs at).
            if (StaticValues.IsPrintRequestJson && response.Content.Headers.ContentType?.MediaType?.Contains("json") == true)
                _logger.Info($"{method} {request.RequestUri} {json}: {await response.Content.ReadAsStringAsync().ConfigureAwait(false)}");
            return response;
        }

        /// <summary>
        /// An absolute http(s) route is used as it is; any other route is appended to the base
        /// address, keeping its path.
        /// </summary>
        private Uri ToUri(string url)
        {
            if (Uri.TryCreate(url, UriKind.Absolute, out Uri absolute) && (absolute.Scheme == Uri.UriSchemeHttp || absolute.Scheme == Uri.UriSchemeHttps))
                return absolute;

            if (Client.BaseAddress == null)
                return new Uri(url, UriKind.Relative);

            return new Uri(Client.BaseAddress.ToString().TrimEnd('/') + "/" + url.TrimStart('/'));
        }
    }

    public static class HttpResponseMessageExtensions
    {
        /// <summary>
        /// Reads the body as the request's response type; an empty body gives default.
        /// </summary>
        public static Task<T> ParseResult<T>(this HttpResponseMessage message, IReturn<T> request) => message.ParseResult<T>();

        internal static async Task<T> ParseResult<T>(this HttpResponseMessage message)
        {
            var body = await message.Content.ReadAsStringAsync().ConfigureAwait(false);
            if (string.IsNullOrWhiteSpace(body))
                return default;

            // DTOs that name their fields and converters with Newtonsoft attributes (the forecast,
            // geocoder and sayings DTOs of BrameLor.Sync) are read with Newtonsoft.
            if (UsesNewtonsoft(typeof(T)))
                return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(body);

            return JsonSerializer.DeserializeFromString<T>(body);
        }

        private static bool UsesNewtonsoft(Type type) =>
            type.GetProperties().Any(p => p.IsDefined(typeof(Newtonsoft.Json.JsonPropertyAttribute), true) || p.IsDefined(typeof(Newtonsoft.Json.JsonConverterAttribute), true))
            || (type.IsGenericType && type.GetGenericArguments().Any(UsesNewtonsoft));
    }
}
