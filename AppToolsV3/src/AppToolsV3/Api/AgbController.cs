/*
 * Fetches the legal documents the current user still has to accept, records an acceptance on the
 * server, and resolves a download URL for a document file. Each public method first checks
 * ConnectionService for Online. When offline it returns a fallback: an empty list, null or false.
 * It logs any exception raised inside its try block and returns that same fallback. The user's
 * MRNR and email are read from the cached user data in DBContext, so that data has to be present
 * before these calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DATEN;
using ServiceStack;
using AppToolsV3.Services;
using AppToolsV3.Logging;
using AppToolsV3.LocalDB.LiteDB;
using AppToolsV3.Data.LocalDB.LiteDB;

namespace AppToolsV3.Api
{
	public class AgbController : BaseController
	{
		#region Fields
		public const string DokumentArtAGB = "AGB";
		public const string DokumentArtPrivacy = "Datenschutzerklaerung";

		private static readonly Logger _logger = new Logger();
		#endregion

		#region Construction
		public AgbController() : base(MRService.Instance)
		{

		}
		#endregion

		#region Methods
		/// <summary>
		/// Returns an empty list, never null, when offline, when the product has no required
		/// documents, or when the request or MRNR parsing fails.
		/// </summary>
		public async Task<List<RechtlichesDokument>> LoadAllUncommittedMRDocumentsAsync()
		{
			if (ConnectionService.Instance.Connection != ConnectionState.Online)
			{
				return new List<RechtlichesDokument>();
			}

			try
			{
				MRProdukt result = await _service.Get<MRProdukt>(new GetProductForMR
				{
					SKU = StaticValues.SKU,
					MRNR = int.Parse(DBContext.Instance.UserData().Item.MRNR)
				}).ConfigureAwait(false);

				return result?.NotwendigeDokumente ?? new List<RechtlichesDokument>();
			}
			catch (System.Exception ex)
			{
				_logger.Error(ex);

				return new List<RechtlichesDokument>();
			}
		}

		/// <summary>
		/// Returns the server's consent record, or null when offline or on failure. A dokument
		/// whose ID has no value makes ID.Value throw inside the try, which also ends in null.
		/// Unlike the load method above, MRNR is sent here as the stored string, not parsed to int.
		/// </summary>
		public async Task<RechtlichesDokumentZustimmung> AcceptDocument(RechtlichesDokument dokument)
		{
			if (ConnectionService.Instance.Connection != ConnectionState.Online)
			{
				return null;
			}

			try
			{
				UserCompleteData userData = DBContext.Instance.UserData().Item;

				return await _service.Post<RechtlichesDokumentZustimmung>(new SubscribeToRechtlicheDokumente
				{
					Anwendung = StaticValues.SKU,
					MRNR = userData.MRNR,
					RechtlichesDokument = dokument.ID.Value,
					UserEmail = userData.Email
				}).ConfigureAwait(false);
			}
			catch (System.Exception ex)
			{
				_logger.Error(ex);

				return null;
			}
		}

		/// <summary>
		/// The resolved URL is written into fileData.URL as a side effect, and true means exactly
		/// that this assignment happened. A response that is not a string makes the cast throw,
		/// which is caught and gives false.
		/// </summary>
		public async Task<bool> LoadUrlForFile(FileMetaData fileData)
		{
			if (ConnectionService.Instance.Connection != ConnectionState.Online)
			{
				return false;
			}

			try
			{
				object url = await _service.Get<object>(new DownloadFileSelteFenRechlichesDokument
				{
					id = fileData.ID.Value,
					type = "URL"
				}).ConfigureAwait(false);

				if (url == null)
				{
					return false;
				}

				// The response is treated as text containing "URL:", for example "{URL:abc}" gives
				// "abc".
				fileData.URL = CutUrl((string)url);

				return true;
			}
			catch (System.Exception ex)
			{
				_logger.Error(ex);

				return false;
			}
		}

		/// <summary>
		/// Takes the text after the first "URL:" up to the first following ',' or '}'. For example,
		/// in "{URL:abc,x:1}" start is 1 + 4 = 5, the comma is at 8 and the brace at 12. So
		/// lastIndex is 7 and the length is 7 - 5 + 1 = 3, giving "abc". Spaces or quotes around
		/// the value are kept as they are.
		/// </summary>
		private static string CutUrl(string text)
		{
			int start = text.IndexOf("URL:") + "URL:".Length;
			int commaIndex = text.IndexOf(',', start);

			if (commaIndex == -1)
			{
				commaIndex = int.MaxValue;
			}

			int braceIndex = text.IndexOf('}', start);

			if (braceIndex == -1)
			{
				braceIndex = int.MaxValue;
			}

			// If neither ',' nor '}' follows, lastIndex is int.MaxValue - 1 and Substring throws; the
			// caller's catch turns that into false.
			int lastIndex = Math.Min(commaIndex, braceIndex) - 1;

			return text.Substring(start, lastIndex - start + 1);
		}

		#endregion
	}
}
