/*
 * Fetches the MR service info list and caches its first entry as the single MRServiceInfo item in
 * DBContext.
 */
using System;
using System.Collections.Generic;
using DATEN;
using System.Threading.Tasks;
using ServiceStack;
using System.Linq;
using AppToolsV3.Services;
using AppToolsV3.Data.LocalDB.LiteDB;
using AppToolsV3.LocalDB.LiteDB;

namespace AppToolsV3.Api
{
	public class SeltefenController : BaseController
	{
		#region Construction
		public SeltefenController() : base(MRService.Instance)
		{

		}
		#endregion

		#region Methods
		/// <summary>
		/// False when offline or when the list is null, empty or starts with null, and in those
		/// cases the previously cached info is kept. Request exceptions reach the caller.
		/// </summary>
		public async Task<bool> LoadSeltefenData()
		{
			if (ConnectionService.Instance.Connection != ConnectionState.Online)
			{
				return false;
			}

			List<MRServiceInfoResponse> infos = await _service.Get(new MRServiceInfoRequest()).ConfigureAwait(false);
			MRServiceInfoResponse info = infos?.FirstOrDefault();

			if (info == null)
			{
				return false;
			}

			DBContext.Instance.MRServiceInfo().Item = info;

			return true;
		}
		#endregion
	}
}
