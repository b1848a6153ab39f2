/*
 * Keeps a process-wide list of DATEN.BaseService objects so that a client or token change can be
 * passed to every registered service in one call.
 */
using System.Collections.Generic;
using System.Linq;

namespace AppToolsV3.Services
{
    public static class ServiceManager
    {
        static readonly List<DATEN.BaseService> _services = new List<DATEN.BaseService>();

        internal static void Register(DATEN.BaseService service) 
            => _services.Add(service);
        

        /// <summary>
        /// Removes the first matching entry and returns false if the service was not in the list.
        /// </summary>
        internal static bool Unregister(DATEN.BaseService service)
            => _services.Remove(service);
        

        public static void UpdateClientForAll() 
            => _services.ForEach(x => x.UpdateClient());
        

        public static void UpdateTokenForAll()
            => _services.ForEach(x => x.UpdateToken());
 

        /// <summary>
        /// ToList returns a copy, so callers do not iterate the live list.
        /// </summary>
        public static IEnumerable<DATEN.BaseService> GetServices() => _services.ToList();
    }
}
