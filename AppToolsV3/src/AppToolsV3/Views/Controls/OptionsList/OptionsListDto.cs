/*
 * Holds one option's data; the detail page receives it and returns one through OnSave.
 */
namespace AppToolsV3.Views.Controls.OptionsList
{
    public class OptionsListDto
    {
        public object Dto { get; set; }
        public string Bezeichnung { get; set; }
        public bool IsFavorite { get; set; }
        public bool IsShowWarning { get; set; }
        public string Subtitle { get; set; }
    }
}
