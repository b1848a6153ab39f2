using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppToolsV3.Resources.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class Resources : ResourceDictionary
    {
        /// <summary>
        /// Code-behind for the compiled XAML dictionary of shared colours, fonts and styles.
        /// </summary>
        public Resources()
		{
			// Must run first; it loads every keyed resource from the XAML.
			// Without this call the dictionary holds none of its markup-defined entries.
			InitializeComponent();
		}


	}
}
