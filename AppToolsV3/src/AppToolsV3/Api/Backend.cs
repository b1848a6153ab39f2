/*
 * Holds a server address plus a default username and password for a backend.
 */
namespace AppToolsV3.Api
{
    public class Backend
    {
        public string ServerAddress { get; set; }
        public string DefaultUsername { get; set; }
        public string DefaultPassword { get; set; }
    }
}
