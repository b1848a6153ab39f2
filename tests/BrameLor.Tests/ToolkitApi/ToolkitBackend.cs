using System;
using System.Text;
using AppToolsV3;
using AppToolsV3.Droid.Services;
using Xamarin.Forms;

namespace BrameLor.Tests.ToolkitApi
{
    /// <summary>
    /// The toolkit's calls in this process go to the tests' in-process server stand-in, through the platform's
    /// HTTP handler that AppToolsV3.Droid registers with DependencyService (as the app's start does).
    /// </summary>
    public sealed class ToolkitBackend
    {
        public ToolkitBackend()
        {
            Environment.SetEnvironmentVariable("STANDIN_SERVER", Phone.ServerUrl);
            Forms.Init(null, null);
            ServiceRegistry.InitServices();
            StaticValues.SKU = "de.syterio.wetterapp";
        }

        /// <summary>An unsigned session token (JWT) that expires after the given minutes.</summary>
        public static string Token(double minutes)
        {
            static string Part(string json) => Convert.ToBase64String(Encoding.UTF8.GetBytes(json)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            long exp = DateTimeOffset.UtcNow.AddMinutes(minutes).ToUnixTimeSeconds();
            return Part("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." + Part("{\"sub\":\"4711\",\"exp\":" + exp + "}") + ".";
        }
    }
}
