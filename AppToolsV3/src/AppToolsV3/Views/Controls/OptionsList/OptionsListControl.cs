/*
 * Code-behind for a Xamarin.Forms view whose XAML layout is compiled at build time.
 */
using AppToolsV3.Views.Behaviors;
using AppToolsV3.Views.Controls.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppToolsV3.Views.Controls.OptionsList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OptionsListControl 
        : ContentView
    {
        public OptionsListControl()
        {
            // Builds the XAML-defined children; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
