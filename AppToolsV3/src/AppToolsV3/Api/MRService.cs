/*
 * Holds the one shared service instance for StaticValues.MRBackend; the private constructor makes
 * callers, such as the controllers, go through Instance.
 */
using DATEN;
using System.Net.Http.Headers;
using ServiceStack;
using ServiceStack.Text;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using System.Net.Http;

namespace AppToolsV3.Api
{
    public sealed class MRService : BaseService
    {
        
        private MRService() : base(new Config() { Backend = StaticValues.MRBackend})
        {
        }

        static MRService _instance = new MRService();
        public static MRService Instance => _instance;

    }
}
