/*
 * Declares ServiceStack request DTOs for an OAuth2 authorize and callback pair, and for reading
 * Firmierung entries beneath /seltefen/{mrnr}; each binds route and query values into its
 * properties and names its response type through IReturn<T>.
 */
using System;
using System.Collections.Generic;
using ServiceStack;

namespace DATEN
{
    #region Request auth
    [ServiceStack.Route("/oauth2/authorize/", "GET", Summary = "AuthorizeRequest", Notes = "Gets authoriziation data.")]
    public class AuthorizeRequest : IReturn<OAuth2Authorization>
    {
    }

    [ServiceStack.Route("/oauth2/callback/", "GET", Summary = "CallbackRequest", Notes = "Performs Callback.")]
    public class CallbackRequest : IReturn<Boolean>
    {
        #region Authentification Details

        /// <summary>
        /// The lower-case names match the code and state query parameters of an OAuth 2.0
        /// authorization-code redirect, which bind here on this GET.
        /// </summary>
        public string code { get; set; }

        public string state { get; set; }


        #endregion
    }


    #endregion

    #region Request Firmierung

    [ServiceStack.Route("/seltefen/{mrnr}/firmierung", "GET", Summary = "GetAllSeltefenFirmierungen", Notes = "Get all firmierungen for a MR. ")]
    public class GetAllSeltefenFirmierungen : IReturn<List<SeltefenFirmierung>> { public string mrnr { get; set; } }

    [ServiceStack.Route("/seltefen/{mrnr}/firmierung/{id}", "GET", Summary = "GetSeltefenFirmierung", Notes = "Get all firmierungen for a MR. ")]
    public class GetSeltefenFirmierung : IReturn<SeltefenFirmierung>
    {
        public string mrnr { get; set; }
        /// <summary>
        /// mrnr stays a string, while id must parse as an int.
        /// </summary>
        public int id { get; set; }
    }

    #endregion
}
