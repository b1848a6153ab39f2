/*
 * Exposes a command that runs the asynchronous callback its owner assigns to OnDone, so the
 * completion action itself lives outside this view model.
 */
using AppToolsV3.Commanding;
using AppToolsV3.Views;
using System;
using System.Threading.Tasks;

namespace BrameLor.Views.Controls.MeineOrte
{
    public class DoneControlVm : ViewModelBase
    {

        #region OnDone Func<Task>
        public System.Func<Task> OnDone { get; set; }
        #endregion


        #region DoneCommand Command

        public OccupyingCommand DoneCommand
        {
            get
            {
                // Each read builds a new command; OnDone must be set before it runs, or Invoke
                // throws.
                return new OccupyingCommand(() =>
                {
                    return OnDone.Invoke();
                });
            }
        }
        #endregion
    }
}
