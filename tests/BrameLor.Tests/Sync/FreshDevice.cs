using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

namespace BrameLor.Tests.Sync
{
    static class FreshDevice
    {
        /// <summary>
        /// The app keeps its LiteDB under the user's ApplicationData folder: tests get a fresh one.
        /// </summary>
        [ModuleInitializer]
        internal static void Init()
        {
            if (Environment.GetEnvironmentVariable("XDG_CONFIG_HOME") == null)
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateTempSubdirectory("bramelor-tests").FullName);
        }
    }

    /// <summary>
    /// Tests of the stored data share one database and the debug settings: they run one at a time,
    /// alone.
    /// </summary>
    [CollectionDefinition("LocalDB", DisableParallelization = true)]
    public class LocalDBCollection
    {
    }
}
