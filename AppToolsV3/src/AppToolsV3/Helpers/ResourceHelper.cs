#nullable enable
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using P42.Utils;
using System.Linq;

namespace AppToolsV3.Helpers
{
    public static class ResourceHelper
    {
        /// <summary>
        /// Gibt alle Ressourcen zurück die sich im angegebenen Ordner Pfad befinden
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="assembly">die Quell Assembly der Ressourcen. 
        /// Wenn NULL dann wird versucht die Assembly zu ermitteln indem der Ordner Pfad der Ressourcen durchsucht wird, oder
        /// wenn diese nicht Gefunden wird oder die Methode nicht in der obigen angeführten Form aufgerufen wird dann wird versucht die Assembly aus dem Aufruf stack zu ermitteln.</param>
        /// <returns></returns>
        public static IEnumerable<string> GetAllResourcesInFolder(string folderPath, Assembly? assembly = null)
        {
            if (folderPath == null)
                throw new ArgumentNullException(nameof(folderPath));

            // Lookup order is the explicit assembly, then the assembly named before ".Resources.",
            // then the caller of this method.
            assembly ??= ExtractAssemblyFromResource(folderPath) ?? Assembly.GetCallingAssembly();

            return assembly
                .GetManifestResourceNames()
                .Where(x => x.StartsWith(folderPath));
        }

        public static Stream? GetResourceStream(string resourceId, Assembly? assembly = null)
        {
            if (resourceId == null)
                throw new ArgumentNullException(nameof(resourceId));

            assembly ??= ExtractAssemblyFromResource(resourceId) ?? Assembly.GetCallingAssembly();

            // Returns null instead of throwing when the name is not a resource of the assembly.
            return assembly.GetManifestResourceInfo(resourceId) != null
                ? assembly.GetManifestResourceStream(resourceId)
                : null;
        }

        public static Assembly? ExtractAssemblyFromResource(string resourceId)
        {
            if (resourceId == null)
                throw new ArgumentNullException(nameof(resourceId));

            // Example: "MyApp.Resources.Images.logo.png" yields the name "MyApp". No match, or a
            // match at index 0, gives null.
            var resourcesIndex = resourceId.IndexOf(".Resources.", StringComparison.Ordinal);
            if (resourcesIndex > 0)
                return resourceId.Substring(0, resourcesIndex).GetAssemblyByName();

            return null;
        }
    }
}
