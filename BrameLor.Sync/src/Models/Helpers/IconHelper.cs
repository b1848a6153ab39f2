/*
 * Picks an icon file name for a numeric value from threshold definitions sorted by ascending
 * Limit. The result is the Id of the definition with the largest Limit not above the value, with
 * ".svg" appended and, when a prefix is given, an embedded-resource path in front. Values below
 * every limit fall back to the lowest definition.
 */
using AppToolsV3;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrameLor.Sync.Models.Helpers
{
    public class IconHelper
    {
        private readonly string _prefix;

        public IconDefinition[] Definitions { get; }

        public IconHelper(IEnumerable<IconDefinition> definitions)
        {
            // Empty input is refused here, so GetIcon can always fall back to Definitions[0].
            if (!definitions.Any()) throw new ArgumentException("Definitions muss mindestens einen Wert enthalten.", nameof(definitions));

            Definitions = definitions.OrderBy(x => x.Limit).ToArray();
        }

        public IconHelper(string prefix, IEnumerable<IconDefinition> definitions) : this(definitions)
        {
            _prefix = "resource://" + StaticValues.AssemblyName + ".Resources.Svg." + prefix + ".";
        }

        public string GetIcon(double value)
        {
            // Example: with limits 0, 10 and 20 and a value of 15, the scan from the top rejects
            // 20 and matches 10. When limits are equal, the one later after the stable sort wins.
            for (int i = Definitions.Length - 1; i >= 0; i--)
            {
                if (Definitions[i].Limit <= value)
                {
                    return _prefix != null ?
                        _prefix + Definitions[i].Id + ".svg" :
                        Definitions[i].Id + ".svg";
                }
            }
            return _prefix != null ?
                _prefix + Definitions[0].Id + ".svg" :
                Definitions[0].Id + ".svg";
        }

        public class IconDefinition
        {
            public string Id { get; }
            public double Limit { get; }
            public IconDefinition(string id, double limit = 0)
            {
                Id = id;
                Limit = limit;
            }
        }
    }
}
