/*
 * Base class for controllers that call a remote service through a BaseService and, for list loads,
 * copy the result into a LiteDB collection. Every request method first checks the shared
 * ConnectionService singleton. When not online it returns a neutral value (false, default, null or
 * an empty RequestResult) without calling the service. The collection loaders go through the
 * callback form of GetDataAsync, which runs the callback only for a non-null result and logs and
 * swallows exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DATEN;
using AppToolsV3.LocalDB.LiteDB;
using AppToolsV3.Services;
using ServiceStack;
using LiteDB;
using AppToolsV3.Logging;

namespace AppToolsV3.Api
{
	public class BaseController
	{
		#region Fields
		/// <summary>
		/// Injected through the constructor and used by every request method below.
		/// </summary>
		protected readonly BaseService _service;

		private static readonly Logger _logger = new Logger();
		#endregion

		#region Construction
		public BaseController(BaseService service)
		{
			_service = service;
		}
		#endregion

		#region Methods

		#region Collections
		/// <summary>
		/// Resolves to true only when online and the fetched item is non-null; only then is it
		/// assigned to collection.Item.
		/// </summary>
		protected Task<bool> LoadItemAsync<T>(SingleItemCollection<T> collection, IReturn<T> getRequest)
		{
			return GetDataAsync(getRequest, result =>
			{
				collection.Item = result;
			});
		}

		protected Task<bool> LoadListAsync<T>(ILiteCollection<T> collection, IReturn<List<T>> getRequest)
		{
			return GetDataAsync(getRequest, result =>
			{
				try
				{
					// Existing documents are removed before inserting, so the collection then
					// holds just the latest server list. An exception here is logged and not
					// rethrown, so the returned task still yields true.
					collection.DeleteAll();
					collection.Insert(result);
				}
				catch (Exception ex)
				{
					_logger.Error(ex, "Typ", nameof(T));
				}
			});
		}

		protected Task<bool> LoadListAsync<T>(ILiteCollection<T> collection, IReturn<List<T>> getRequest, Func<T, bool> validate)
		{
			return GetDataAsync(getRequest, result =>
			{
				try
				{
					collection.DeleteAll();
					// Only items passing validate are stored; for example, 10 fetched items with 3
					// rejected leave 7 documents.
					collection.Insert(result.Where(validate));
				}
				catch (Exception ex)
				{
					_logger.Error(ex, "Typ", nameof(T));
				}
			});
		}
		#endregion

		#region Request
		/// <summary>
		/// Resolves to false when offline, on a null result, or when the service call or onResult
		/// throws; true only after onResult has run.
		/// </summary>
		protected async Task<bool> GetDataAsync<T>(IReturn<T> getRequest, Action<T> onResult)
		{
			try
			{
				if (ConnectionService.Instance.Connection != ConnectionState.Online)
				{
					return false;
				}

				T result = await _service.Get<T>(getRequest).ConfigureAwait(false);

				// A null result skips the callback, so local data stays as it was.
				if (result == null)
				{
					return false;
				}

				onResult(result);

				return true;
			}
			catch (Exception ex)
			{
				_logger.Error(ex);

				return false;
			}
		}

		/// <summary>
		/// Unlike the callback form, this and the other typed helpers catch nothing, so service
		/// exceptions reach the caller.
		/// </summary>
		protected async Task<T> GetDataAsync<T>(IReturn<T> getRequest)
		{
			if (ConnectionService.Instance.Connection != ConnectionState.Online)
			{
				return default;
			}

			return await _service.Get(getRequest).ConfigureAwait(false);
		}

		protected async Task<RequestResult<T>> GetDataWithResultAsync<T>(IReturn<T> getRequest)
		{
			if (ConnectionService.Instance.Connection != ConnectionState.Online)
			{
				// Offline yields null here, whereas the Post and Put result variants return a
				// RequestResult holding default; callers of this method must check for null.
				return null;
			}

			return await _service.GetWithResult(getRequest).ConfigureAwait(false);
		}

		protected async Task<T> PostDataAsync<T>(IReturn<T> postRequest)
		{
			if (ConnectionService.Instance.Connection != ConnectionState.Online)
			{
				return default;
			}

			return await _service.Post(postRequest).ConfigureAwait(false);
		}

		protected async Task<RequestResult<T>> PostDataWithResultAsync<T>(IReturn<T> postRequest)
		{
			if (ConnectionService.Instance.Connection != ConnectionState.Online)
			{
				return new RequestResult<T>(default, null);
			}

			return await _service.PostWithResult(postRequest).ConfigureAwait(false);
		}

		protected async Task<T> PutDataAsync<T>(IReturn<T> putRequest)
		{
			if (ConnectionService.Instance.Connection != ConnectionState.Online)
			{
				return default;
			}

			return await _service.Put(putRequest).ConfigureAwait(false);
		}

		protected async Task<RequestResult<T>> PutDataWithResultAsync<T>(IReturn<T> putRequest)
		{
			if (ConnectionService.Instance.Connection != ConnectionState.Online)
			{
				return new RequestResult<T>(default, null);
			}

			return await _service.PutWithResult(putRequest).ConfigureAwait(false);
		}

		protected async Task<T> DeleteDataAsync<T>(IReturn<T> deleteRequest)
		{
			if (ConnectionService.Instance.Connection != ConnectionState.Online)
			{
				return default;
			}

			return await _service.Delete(deleteRequest).ConfigureAwait(false);
		}

		/// <summary>
		/// The non-generic overloads pass through the service's bool and yield false when offline.
		/// </summary>
		protected async Task<bool> GetDataAsync(IReturn getRequest)
		{
			if (ConnectionService.Instance.Connection != ConnectionState.Online)
			{
				return false;
			}

			return await _service.Get(getRequest).ConfigureAwait(false);
		}

		protected async Task<bool> PostDataAsync(IReturn postRequest)
		{
			if (ConnectionService.Instance.Connection != ConnectionState.Online)
			{
				return false;
			}

			return await _service.Post(postRequest).ConfigureAwait(false);
		}

		protected async Task<bool> PutDataAsync(IReturn putRequest)
		{
			if (ConnectionService.Instance.Connection != ConnectionState.Online)
			{
				return false;
			}

			return await _service.Put(putRequest).ConfigureAwait(false);
		}

		protected async Task<bool> DeleteDataAsync(IReturn deleteRequest)
		{
			if (ConnectionService.Instance.Connection != ConnectionState.Online)
			{
				return false;
			}

			return await _service.Delete(deleteRequest).ConfigureAwait(false);
		}
		#endregion

		#endregion
	}
}
