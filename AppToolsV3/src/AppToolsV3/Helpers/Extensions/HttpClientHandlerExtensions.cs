/*
 * Writes and reads cookies in an HttpClientHandler's CookieContainer for a given base URI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace AppToolsV3.Helpers.Extensions
{
    public static  class HttpClientHandlerExtensions
    {
        /// <summary>
        /// Überschreibt Cookies
        /// </summary>
        public static void AddCookie(this HttpClientHandler handler, Uri baseUri, string name, string value)
        {
            // The container is created on demand. Adding a cookie whose name, domain and path
            // match an existing one replaces that cookie.
            if (handler.CookieContainer == null)
                handler.CookieContainer = new CookieContainer();

            handler.CookieContainer.Add(baseUri, new Cookie(name, value));
        }

        /// <summary>
        /// ToDictionary keys by cookie name, so two matching cookies with the same name, for
        /// example on different paths, make it throw.
        /// </summary>
        public static Dictionary<string, string> GetCookies(this HttpClientHandler handler, Uri baseUri) =>
            handler.CookieContainer
                .GetCookies(baseUri)
                .Cast<Cookie>()
                .ToDictionary(x => x.Name, x => x.Value);

        /// <summary>
        /// Returns the first cookie for baseUri whose name matches exactly, compared
        /// case-sensitively, or null if none matches.
        /// </summary>
        public static Cookie GetCookie(this HttpClientHandler handler, Uri baseUri, string name)
        {
            foreach (Cookie cookie in handler.CookieContainer.GetCookies(baseUri))
                if (cookie.Name == name)
                    return cookie;

            return null;
        }
    }
}
