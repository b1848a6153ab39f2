/*
 * Loads the Betrieb record from the server into the single-item cache in DBContext. When the
 * server returns an empty list, it creates a record with InitBetrieb and caches that one instead.
 */
using System;
using System.Collections.Generic;
using DATEN;
using AppToolsV3.Services;
using ServiceStack;
using System.Threading.Tasks;
using AppToolsV3.Data.LocalDB.LiteDB;
using AppToolsV3.LocalDB.LiteDB;

namespace AppToolsV3.Api
{
	public class BetriebController : BaseController
	{
		#region Construction
		public BetriebController() : base(MRService.Instance)
		{

		}
		#endregion

		#region Methods
		/// <summary>
		/// Returns false when offline, when the list request gives null, or when the init post
		/// gives null. Exceptions from either request are not caught here and reach the caller.
		/// </summary>
		public async Task<bool> LoadBetriebAsync()
		{
			if (ConnectionService.Instance.Connection != ConnectionState.Online)
			{
				return false;
			}

			List<stm_Betrieb> result = await _service.Get(new stm_BetriebAllRequest()).ConfigureAwait(false);

			if (result != null)
			{
				if (result.Count > 0)
				{
					// Only the first record is cached; any further entries are ignored.
					DBContext.Instance.Betrieb().Item = result[0];
					return true;
				}

				var betrieb = await _service.Post(new InitBetrieb()).ConfigureAwait(false);

				if (betrieb != null)
				{
					DBContext.Instance.Betrieb().Item = betrieb;
					return true;
				}
			}

			return false;
		}
		#endregion
	}
}
