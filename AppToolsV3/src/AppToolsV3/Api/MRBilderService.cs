/*
 * Provides the one shared service instance against StaticValues.MRBackend, like MRService but with
 * a five-minute timeout; the private constructor prevents any other instance.
 */
using System;
using DATEN;
using System.Net.Http.Headers;
using ServiceStack;
using ServiceStack.Text;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;

namespace AppToolsV3.Api
{
    public sealed class MRBilderService : BaseService
    {
        private MRBilderService() : base(new Config() { Backend = StaticValues.MRBackend})
        {
            Timeout = TimeSpan.FromMinutes(5);
        }

        static MRBilderService _instance = new MRBilderService();
        public static MRBilderService Instance => _instance;
    }
}
