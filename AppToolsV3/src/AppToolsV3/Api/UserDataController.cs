/*
 * Loads the user's data from the backend through MRService and stores it in
 * DBContext.Instance.UserData(). LoadUserDataCheckTokenAsync also classifies the session token. It
 * judges expiry from the previous SessionHelper.SSTOK and only then replaces it with the token
 * from the response. It then pushes the new token to all services through ServiceManager.
 */
using AppToolsV3.LocalDB.LiteDB;
using AppToolsV3.Logging;
using AppToolsV3.Services;
using DATEN;
using ServiceStack;
using System;
using System.Net;
using System.Threading.Tasks;
using AppToolsV3.Api;
using AppToolsV3.Data.LocalDB.LiteDB;

namespace AppToolsV3.Api
{
    public class UserDataController : BaseController
    {
        private static readonly Logger _logger = new Logger();

        public UserDataController() : base(MRService.Instance)
        {

        }



        public Task<bool> LoadUserDataAsync()
        {
            return LoadItemAsync(
                DBContext.Instance.UserData(),
                new UserDataRequest());
        }

        public enum TokenValidity
        {
            Valid,
            Invalid,
            Unknown,
            Renewed
        }

        /// <summary>
        /// When not online, returns the cached UserData with Unknown. Otherwise it returns null
        /// with Invalid on HTTP 403, an empty JSON object or a missing token. Other failures give
        /// null with Unknown, and success gives the data with Renewed or Valid.
        /// </summary>
        public async Task<(UserCompleteData userData, TokenValidity tokenValidity)> LoadUserDataCheckTokenAsync()
        {
#pragma warning disable CS0168
#pragma warning disable CS0219
            // Collects progress markers that are attached to the error log on an exception,
            // showing how far the call got.
            var log = new System.Text.StringBuilder();
#pragma warning restore CS0219
#pragma warning restore CS0168

            try
            {
                if (ConnectionService.Instance.Connection != ConnectionState.Online)
                {
                    return (DBContext.Instance.UserData().Item, TokenValidity.Unknown);
                }

                UserDataWithTokenRequest request = new UserDataWithTokenRequest();

                var (message, code, _) = await _service
                    .GetHttpClient()
                    .SendSafeAsync<UserDataWithTokenRequest.UserDataWithToken>(request)
                    .ConfigureAwait(false);
                log.Append("Request,");
                if (code != CustomJsonHttpClient.ReturnCode.Success)
                {
                    if (message?.StatusCode == HttpStatusCode.Forbidden)
                    {
                        return (null, TokenValidity.Invalid);
                    }

                    return (null, TokenValidity.Unknown);
                }

                log.Append("Success,");

                var temp = await message.Content.ReadAsStringAsync().ConfigureAwait(false);
                // A body of exactly {} is treated as an invalid token before any parsing.
                if (temp == "{}")
                {
                    return (null, TokenValidity.Invalid);
                }
                log.Append("HasContent,");

                var result = await message.ParseResult(request)
                    .ConfigureAwait(false);

                if (result.Token == null)
                {
                    return (null, TokenValidity.Invalid);
                }

                log.Append("HasToken,");
                // Expiry must be read from the old token before the next line overwrites it;
                // Renewed means that token was expired or within five minutes of expiry.
                bool tokenExpired = IsTokenExpired(SessionHelper.SSTOK);
                SessionHelper.SSTOK = result.Token;
                DBContext.Instance.UserData().Item = result;
                ServiceManager.UpdateTokenForAll();
                log.Append("Assigned,");
                if (tokenExpired)
                {
                    return (result, TokenValidity.Renewed);
                }
                return (result, TokenValidity.Valid);

            }

            catch (Exception e)
            {
                _logger.Error(e, "Log", log.ToString());
                return (null, TokenValidity.Unknown);
            }
        }

        private bool IsTokenExpired(string token)
        {
            var handler = new System.IdentityModel.Tokens.Jwt.JwtSecurityTokenHandler();

            var jsonToken = handler.ReadToken(token);

            // Expired means valid-to is under five minutes after UTC now; for example, a token
            // valid to 12:04 counts as expired at 12:00.
            return jsonToken.ValidTo < StaticValues.DateTimeUTCNow.AddMinutes(5);
        }

    }

}
