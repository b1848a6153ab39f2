/*
 * Exposes a command that runs the asynchronous callback its owner assigns to OnAddOrt, so the add
 * action itself lives outside this view model.
 */
using AppToolsV3.Commanding;
using AppToolsV3.Views;
using System;
using System.Threading.Tasks;

namespace BrameLor.Views.Controls.MeineOrte
{
    public class AddOrtControlVm : ViewModelBase
    {

        #region OnAddOrt Func<Task>
        public System.Func<Task> OnAddOrt { get; set; }
        #endregion


        #region AddOrtCommand Command

        public OccupyingCommand AddOrtCommand
        {
            get
            {
                // Each read builds a new command; OnAddOrt must be set before it runs, or Invoke
                // throws.
                return new OccupyingCommand(() =>
                {
                    return OnAddOrt.Invoke();
                });
            }
        }
        #endregion

    }
}
