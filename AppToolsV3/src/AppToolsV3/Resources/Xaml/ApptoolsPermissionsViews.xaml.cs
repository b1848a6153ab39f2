using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using FormsControls.Base;

using P42.Utils;

namespace AppToolsV3.Resources.Xaml
{
    public partial class Resources : ResourceDictionary
    {
	}
}
