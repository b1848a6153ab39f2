using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppToolsV3.Resources.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class Resources : ResourceDictionary
    {
        public Resources()
		{
			// Without this call the dictionary holds none of its markup-defined entries.
			InitializeComponent();
		}


	}
}
