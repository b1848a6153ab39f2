using System;

namespace AppToolsV3.Views.Controls.OptionsList
{
    /// <summary>
    /// How an options list behaves: single or multiple choice, the names shown in its title and
    /// footer, an optional detail editor and an optional info entry.
    /// </summary>
    public class OptionsListConfig
    {
        public enum SelectionModes { Single, Multi }

        public SelectionModes SelectionMode { get; set; }

        /// <summary>Name of one option, e.g. "Sorte" ("Sorte auswählen", "1 Sorte übernehmen").</summary>
        public string SingleName { get; set; }

        /// <summary>Name of several options, e.g. "Sorten".</summary>
        public string MultipleName { get; set; }

        /// <summary>Opens the detail editor for a selected option; null means no editor.</summary>
        public Action<OpenDetailsConfig> OpenDetails { get; set; }

        public string Infotext { get; set; }

        public Action OnInfoClicked { get; set; }

        /// <summary>A predefined collection ("Mischung") of options.</summary>
        public class CollectionItem
        {
            public string Name { get; set; }
            public bool IsFavorite { get; set; }
        }

        public class OpenDetailsConfig
        {
            public OptionsListDto Dto { get; set; }
            public Action<OptionsListDto> OnSave { get; set; }
            public Action OnCancel { get; set; }
        }
    }
}
