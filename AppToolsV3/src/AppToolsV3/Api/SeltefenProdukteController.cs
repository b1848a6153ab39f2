/*
 * Asks the backend, through the shared MRService, about the product for StaticValues.SKU and the
 * stored MRNR, and loads lists into the local DBContext stores. IsAppAvailableForMR and
 * LoadMRProduct both check the connection first. Both then build the same GetProductForMR request
 * from the stored service info and write the product into DBContext.Instance.MRProdukt(). They
 * differ only in how they report failure. LoadParticipatingMRs also records a success flag in
 * AppSettings under IsParticipantsLoadedKey.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using AppToolsV3.Api;
using AppToolsV3.Data.LocalDB.LiteDB;
using AppToolsV3.LocalDB.LiteDB;
using AppToolsV3.Logging;
using AppToolsV3.Services;
using DATEN;
using ServiceStack;


namespace AppToolsV3.Api
{
    public class SeltefenProdukteController : BaseController
    {

        public const string IsParticipantsLoadedKey = "IsParticipantsLoaded";

        private static readonly Logger _logger = new Logger();

        public SeltefenProdukteController() : base(MRService.Instance)
        {
        }

        public enum IsAppAvailableForMRResult
        {
            Available,
            NotAvailable,
            Error,
            Offline
        }

        /// <summary>
        /// Maps the outcome to a state. Offline comes before any request. NotAvailable means HTTP
        /// 403 or a null parsed result. Error means a missing response, another non-success status
        /// or any exception. Anything else is Available.
        /// </summary>
        public async Task<IsAppAvailableForMRResult> IsAppAvailableForMR()
        {
            if (ConnectionService.Instance.Connection != ConnectionState.Online)
            {
                return IsAppAvailableForMRResult.Offline;
            }

            try
            {
                GetProductForMR request = new GetProductForMR
                {
                    SKU = StaticValues.SKU,
                    MRNR = int.Parse(DBContext.Instance.MRServiceInfo().Item.MRNR)
                };

                HttpResponseMessage httpResponseMessage = (await GetDataWithResultAsync(
                            getRequest: request)
                        .ConfigureAwait(false))
                    .Message;

                if (httpResponseMessage == null)
                {
                    return IsAppAvailableForMRResult.Error;
                }

                // Forbidden is checked before IsSuccessStatusCode so that a 403 reads as
                // NotAvailable rather than Error.
                if (httpResponseMessage.StatusCode == HttpStatusCode.Forbidden)
                {
                    return IsAppAvailableForMRResult.NotAvailable;
                }

                if (!httpResponseMessage.IsSuccessStatusCode)
                {
                    return IsAppAvailableForMRResult.Error;
                }

                var result = await httpResponseMessage.ParseResult(request)
                    .ConfigureAwait(false);

                // The result is assigned before the null check, so a null result is also written
                // to MRProdukt.
                DBContext.Instance.MRProdukt().Item = result;
                
                return (result != null)
                    ? IsAppAvailableForMRResult.Available
                    : IsAppAvailableForMRResult.NotAvailable;
            }
            catch (Exception e)
            {
                _logger.Error(e);
                return IsAppAvailableForMRResult.Error;
            }
        }

        public async Task<bool> LoadParticipatingMRs()
        {
            // The flag is set only when LoadListAsync reports success; a failure leaves any
            // earlier flag value as it was.
            if (await LoadListAsync(
                    DBContext.Instance.TeilnehmendeMRs(),
                    new GetProducts())
                .ConfigureAwait(false))
            {
                DBContext.Instance.AppSettings[IsParticipantsLoadedKey] = bool.TrueString;
                return true;
            }

            return false;
        }
        

        public Task<bool> LoadMRRechtlicheDokumente()
        {

            // The request passes the stored MRNR as a string and the company type as the uppercase
            // enum name, GMBH.
            return LoadListAsync(
                DBContext.Instance.MRRechtlicheDokumente(),
                new GetAllSelteFenRechtlicheDokumente
                {
                    mrnr = DBContext.Instance.MRServiceInfo().Item.MRNR,
                    unternehmenstypArt = UnternehmenstypArt.GMBH.ToString().ToUpper()

                }); 
        }

        public async Task<bool> LoadMRProduct()
        {
            if (ConnectionService.Instance.Connection != ConnectionState.Online)
            {
                return false;
            }

            try
            {
                GetProductForMR request = new GetProductForMR
                {
                    SKU = StaticValues.SKU,
                    MRNR = int.Parse(DBContext.Instance.MRServiceInfo().Item.MRNR)
                };

                // Unlike IsAppAvailableForMR, this uses Get with no status inspection, so offline,
                // null and exception paths all give false.
                MRProdukt result = await MRService.Instance.Get<MRProdukt>(request)
                    .ConfigureAwait(false);

                if (result == null)
                {
                    return false;
                }

                DBContext.Instance.MRProdukt().Item = result;

                return true;
            }
            catch (Exception e)
            {
                _logger.Error(e);
                return false;
            }
        }
    }
}
