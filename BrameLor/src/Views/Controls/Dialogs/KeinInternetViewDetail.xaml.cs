/*
 * Plain ContentPage whose whole layout comes from its compiled XAML; the constructor only loads
 * that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Dialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class KeinInternetViewDetail : ContentPage
    {
        public KeinInternetViewDetail()
        {
            InitializeComponent();
        }
    }
}
