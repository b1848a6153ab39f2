/*
 * A view model with no state or behaviour beyond its base class.
 */
using AppToolsV3.Views;

namespace BrameLor.Views.Controls.MeineOrte
{
    public class BlankVm : ViewModelBase
    {
        public BlankVm()
        {

        }

    }
}
