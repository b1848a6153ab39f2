/*
 * Holds an error page's title, text and close callback, and exposes the callback as a command.
 */
using System;
using System.Threading.Tasks;
using AppToolsV3.Commanding;
using Forms9Patch;

namespace AppToolsV3.Views.Pages.Error
{
    public class ErrorPageVm : ViewModelBase
    {
        public Func<Task> CloseAction { get; set; }
        /// <summary>
        /// Each read builds a new command around whatever CloseAction holds at that moment.
        /// </summary>
        public OccupyingCommand CloseCommand => new OccupyingCommand(CloseAction);

        public string Title { get; set; } = "{{Titel}}";
        public string Text { get; set; } = "{{Text}}";
    }
}
