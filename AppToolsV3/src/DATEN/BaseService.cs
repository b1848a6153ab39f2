/*
 * Sends typed requests to a backend over HTTP and logs each call. GetHttpClient builds one
 * HttpClient on first use, with the base address from Config, a bearer token, app headers and the
 * static CustomHeaders, and wraps it on each call. Every verb method passes its request task
 * through Execute, which times the call and logs it. On an exception, Execute logs and returns the
 * default tuple instead of throwing. UpdateClient swaps in a new client and disposes the old one
 * later.
 */
using AppToolsV3;
using AppToolsV3.Api;
using AppToolsV3.Logging;
using AppToolsV3.Services;
using ServiceStack;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DATEN
{
    public class BaseService : IDisposable
    {
        /// <summary>
        /// Holds the Backend whose ServerAddress becomes the base address of each client this
        /// service creates.
        /// </summary>
        public class Config
        {
            public Backend Backend { get; set; }
        }

        private static readonly Logger _logger = new Logger();
        /// <summary>
        /// Null until the first GetHttpClient call; after that it is replaced only by UpdateClient.
        /// </summary>
        private HttpClient                   _client;
        private HttpMessageHandler?          _httpMessageHandler;
        private readonly Config              _config;

        /// <summary>
        /// Read only when a client is built, so a change reaches requests once a new client exists;
        /// UpdateClient also waits this long before disposing the replaced client.
        /// </summary>
        public TimeSpan Timeout        { get; set; } = TimeSpan.FromSeconds(30);

        /// <summary>
        /// Shared by every instance and read only in CreateClient, so headers added after a client
        /// exists apply only to clients built later.
        /// </summary>
        public static List<(string key, string value)> CustomHeaders { get; } = new List<(string key, string value)>();
        public BaseService(Config config)
        {
            _config = config;
            ServiceManager.Register(this);
        }

        public CustomJsonHttpClient GetHttpClient()
        {
            // Each call returns a new wrapper, but all wrappers share the one cached HttpClient.
            if (_client is null)
            {
                _client = CreateClient();
            }

            return new CustomJsonHttpClient(this, _client);

        }

        private HttpClient CreateClient()
        {
            // Throws if the server address is not an absolute URI, before any handler is made.
            var baseAddress = new Uri(_config.Backend.ServerAddress);
            // Each new client gets its own platform handler; passing it to this HttpClient
            // constructor makes the client dispose it.
            _httpMessageHandler = Xamarin.Forms.DependencyService.Get<IHttpMessageHandlerFactory>().CreateHttpMessageHandler();

            var client      = new HttpClient(_httpMessageHandler)
            {
                BaseAddress = baseAddress,
                Timeout     = this.Timeout
            };
            // The token is read only at creation; a blank token leaves no Authorization header
            // until UpdateToken sets one.
            if (!string.IsNullOrWhiteSpace(SessionHelper.SSTOK))
            {
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", SessionHelper.SSTOK);
            }

            client.DefaultRequestHeaders.Add("AppVersion", AppInfo.Version.ToString());
            client.DefaultRequestHeaders.Add("AppSKU", StaticValues.SKU);
            foreach((string key, string value) in CustomHeaders)
                client.DefaultRequestHeaders.Add(key, value);

            return client;
        }

        /// <summary>
        /// New requests get the current token, headers and Timeout at once, while requests still
        /// running on the old client have up to Timeout to finish. Wrappers already handed out keep
        /// using the old client.
        /// </summary>
        internal void UpdateClient()
        {
            var old = _client;
            Task.Delay(this.Timeout).ContinueWith(_ =>
            {
                try
                {
                    old?.Dispose();
                }
                catch (Exception ex)
                {
                    // The continuation is never awaited, so a failed Dispose is logged here rather
                    // than lost.
                    _logger.Error(ex);
                }
            });
            _client = CreateClient();
        }

        /// <summary>
        /// Changes the header on the existing client in place; a service without a client yet
        /// takes the token when CreateClient builds it.
        /// </summary>
        internal void UpdateToken()
        {
            // A blank token throws instead of clearing the header.
            if(string.IsNullOrWhiteSpace(SessionHelper.SSTOK))
                throw new InvalidOperationException("SSTOK ist null");

            _client?.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", SessionHelper.SSTOK);
        }

        public void Dispose()
        {
            // A client already queued by UpdateClient for delayed disposal is not touched here.
            _client?.Dispose();
            ServiceManager.Unregister(this);
        }

        /// <summary>
        /// Elapsed milliseconds are padded to six digits, e.g. 1234.4 prints as 001234. A count is
        /// logged for collections and a short form for other results.
        /// </summary>
        private static void WriteDebugInfo(IReturn req, DateTime startTime, object res, string type, string method)
        {
            var msTotal = StaticValues.DateTimeNow.Subtract(startTime);
            var path = req.ToUrl(method);

            if (res is System.Collections.ICollection seq)
            {
                _logger.Debug($"{method}: [{msTotal.TotalMilliseconds:000000}] ({seq?.Count.ToString() ?? "null"}) {type} ({path})", lineNumber: 148);
            }
            else
            {
                _logger.Debug($"{method}: [{msTotal.TotalMilliseconds:000000}] ({ToString(res)}) {type} ({path})", lineNumber: 150);
            }
        }

        /// <summary>
        /// Keeps response contents out of the log: only "null", the bool text or "obj" is written.
        /// </summary>
        private static string? ToString(object? res)
        {
            if (res == null)
                return "null";
            if (res is bool b)
                return b.ToString();
            return "obj";
        }

        /// <summary>
        /// The task is started by the caller before this runs, so timing begins mid-flight and
        /// exceptions from building the client reach the caller. Exceptions while awaiting are
        /// logged with the URL and become default(T) with a null response.
        /// </summary>
        private static async Task<(T, HttpResponseMessage)> Execute<T>(IReturn<T> req, Task<(T, HttpResponseMessage)> task, [CallerMemberName] string? method = null)
        {
            try
            {
                var dt = StaticValues.DateTimeNow;
                var result = await task.ConfigureAwait(false);
                WriteDebugInfo(req, dt, result.Item1, req.GetType().ExpandTypeName(), method!);
                return result;
            }
            catch(Exception ex)
            {
                _logger.Error("Fehler in Execute", ex, "Pfad", req.ToUrl(method));
                return default;
            }
        }

        /// <summary>
        /// Same handling for requests without a typed response; a failure yields false and a null
        /// response.
        /// </summary>
        private static async Task<(bool, HttpResponseMessage)> Execute(IReturn req, Task<(bool, HttpResponseMessage)> task, [CallerMemberName] string? method = null)
        {
            try
            {
                var dt = StaticValues.DateTimeNow;
                var result = await task.ConfigureAwait(false);
                WriteDebugInfo(req, dt, result.Item1, req.GetType().ExpandTypeName(), method!);
                return result;
            }

            catch(Exception ex)
            {
                _logger.Error("Fehler in Execute", ex, "Pfad", req.ToUrl(method));
                return default;
            }
        }

		#region Methoden

		/// <summary>
		/// CallerMemberName makes the logged method name "Get" here, and that name is also passed
		/// to ToUrl. Failures come back as default(T), not exceptions.
		/// </summary>
		public async Task<T> Get<T>(IReturn<T> req)
		{
			return (await Execute(req, GetHttpClient().GetAsync(req)).ConfigureAwait(false)).Item1;
		}
		public async Task<T> Post<T>(IReturn<T> req)
		{
			return (await Execute(req, GetHttpClient().PostAsync(req)).ConfigureAwait(false)).Item1;
		}
		public async Task<T> Delete<T>(IReturn<T> req)
		{
			return (await Execute(req, GetHttpClient().DeleteAsync(req)).ConfigureAwait(false)).Item1;
		}
		public async Task<T> Put<T>(IReturn<T> req)
		{
			return (await Execute(req, GetHttpClient().PutAsync(req)).ConfigureAwait(false)).Item1;
		}
		public async Task<T> Patch<T>(IReturn<T> req)
		{
			return (await Execute(req, GetHttpClient().PatchAsync(req)).ConfigureAwait(false)).Item1;
		}

		/// <summary>
		/// False here means either that the call reported false or that it failed; the two cannot
		/// be told apart.
		/// </summary>
		public async Task<bool> Get(IReturn req)
		{
			return (await Execute(req, GetHttpClient().GetAsync(req)).ConfigureAwait(false)).Item1;
		}
		public async Task<bool> Post(IReturn req)
		{
			return (await Execute(req, GetHttpClient().PostAsync(req)).ConfigureAwait(false)).Item1;
		}
		public async Task<bool> Delete(IReturn req)
		{
			return (await Execute(req, GetHttpClient().DeleteAsync(req)).ConfigureAwait(false)).Item1;
		}
		public async Task<bool> Put(IReturn req)
		{
			return (await Execute(req, GetHttpClient().PutAsync(req)).ConfigureAwait(false)).Item1;
		}
		public async Task<bool> Patch(IReturn req)
		{
			return (await Execute(req, GetHttpClient().PatchAsync(req)).ConfigureAwait(false)).Item1;
		}


		//mit ergebnis
		public async Task<RequestResult<T>> GetWithResult<T>(IReturn<T> req)
		{
			// The HttpResponseMessage is kept so callers can inspect the response; after a failure
			// it is null.
			return ToRequestResult(await Execute(req, GetHttpClient().GetAsync(req), "Get").ConfigureAwait(false));
		}
		public async Task<RequestResult<T>> PostWithResult<T>(IReturn<T> req)
		{
			return ToRequestResult(await Execute(req, GetHttpClient().PostAsync(req), "Post").ConfigureAwait(false));
		}
		public async Task<RequestResult<T>> DeleteWithResult<T>(IReturn<T> req)
		{
			return ToRequestResult(await Execute(req, GetHttpClient().DeleteAsync(req), "Delete").ConfigureAwait(false));
		}
		public async Task<RequestResult<T>> PutWithResult<T>(IReturn<T> req)
		{
			return ToRequestResult(await Execute(req, GetHttpClient().PutAsync(req), "Put").ConfigureAwait(false));
		}
		public async Task<RequestResult<T>> PatchWithResult<T>(IReturn<T> req)
		{
			return ToRequestResult(await Execute(req, GetHttpClient().PatchAsync(req), "Patch").ConfigureAwait(false));
		}

		/// <summary>
		/// The verb is passed explicitly here as well, so the method is e.g. "Get" rather than the wrapper name.
		/// </summary>
		public async Task<RequestResult<bool>> GetWithResult(IReturn req)
		{
			return ToRequestResult(await Execute(req, GetHttpClient().GetAsync(req), "Get").ConfigureAwait(false));
		}
		public async Task<RequestResult<bool>> PostWithResult(IReturn req)
		{
			return ToRequestResult(await Execute(req, GetHttpClient().PostAsync(req), "Post").ConfigureAwait(false));
		}
		public async Task<RequestResult<bool>> DeleteWithResult(IReturn req)
		{
			return ToRequestResult(await Execute(req, GetHttpClient().DeleteAsync(req), "Delete").ConfigureAwait(false));
		}
		public async Task<RequestResult<bool>> PutWithResult(IReturn req)
		{
			return ToRequestResult(await Execute(req, GetHttpClient().PutAsync(req), "Put").ConfigureAwait(false));
		}
		public async Task<RequestResult<bool>> PatchWithResult(IReturn req)
		{
			return ToRequestResult(await Execute(req, GetHttpClient().PatchAsync(req), "Patch").ConfigureAwait(false));
		}


		/// <summary>
		/// Copies both tuple parts into a RequestResult without checking either.
		/// </summary>
		private static RequestResult<T> ToRequestResult<T>((T, HttpResponseMessage) p)
		{
			return new RequestResult<T>(p.Item1, p.Item2);
		}

		#endregion

	}
}
