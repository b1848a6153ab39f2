/*
 * A Xamarin.Forms view for a filter menu. On construction it lifts its content above the bottom
 * safe-area inset. After the first layout it scales two grids to 80% on narrow screens and shrinks
 * the spacers on short ones. Rescale reads measured Width and Height, so it is handed to
 * DoOnFirstLayout instead of running in the constructor.
 */
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Logging;
using AppToolsV3.Services;
using AppToolsV3.Views.Extensions;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Menu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilterMenuView : ContentView
    {
        /// <summary>
        /// Below this measured BoxViewThreshold width, both grids are scaled down.
        /// </summary>
        private const int _widthThreshold = 375;
        /// <summary>
        /// Below this view height, the two spacer boxes are reduced to 10.
        /// </summary>
        private const int _heightSE = 550;
        private static readonly Logger _logger = new Logger(
            @"D:\a\1\s\BrameLor\BrameLor\Views\Controls\Menu\FilterMenuView.xaml.cs");

        public FilterMenuView()
        {
            InitializeComponent();
            InitSafeArea();
            this.DoOnFirstLayout(() => {
                Rescale();
            });
        }

        private void InitSafeArea()
        {
            var safeAreaInsets = SafeAreaService.Instance?.GetSafeAreaInsets();
            // With no service instance or no insets, the content margin stays unchanged.
            if (safeAreaInsets == null){
                return;
            }
            StackLayoutContent.Margin = new Thickness(0, 0, 0, safeAreaInsets.Value.Bottom);
        }

        private void Rescale()
        {
            void ScaleGridAuswahl()
            {
                var newHeightAuswahl = GridAuswahl.Height * 0.8;
                // Scale shrinks the grid around its centre without changing its layout size. With
                // Height 100, the new height is 80, so margin is 10 and negative top and bottom
                // margins of 10 reclaim the freed space.
                var marginTopAuswahl = (GridAuswahl.Height - newHeightAuswahl) / 2;
                GridAuswahl.Scale = 0.8;
                GridAuswahl.Margin = new Thickness(0, -marginTopAuswahl);
            }

            void ScaleGridDaumenMenu()
            {
                var newWidth = GridDaumenMenu.Width * 0.8;
                // With Width 200, the visual width becomes 160 and deltaX is 20, which shifts the
                // grid left by 20.
                var deltaX = (GridDaumenMenu.Width - newWidth) / 2;

                var newHeight = GridDaumenMenu.Height * 0.8;
                var deltaY = GridDaumenMenu.Height - newHeight;
                var deltaYHalf = deltaY / 2;

                GridDaumenMenu.TranslationX -= deltaX;
                GridDaumenMenu.TranslationY += deltaYHalf;

                GridDaumenMenu.Scale = 0.8;
                GridDaumenMenu.Margin = GridDaumenMenu.Margin.SetTop(-deltaY);
            }

            //On Smaller Screens
            if (BoxViewThreshold.Width < _widthThreshold || BoxViewThreshold.Height < 1)
            {
                // This also runs when the threshold box height is below 1.
                ScaleGridAuswahl();
                ScaleGridDaumenMenu();
            }

            //On real SmallScreens
            if (Height < _heightSE)
            {
                BoxViewSpacing1.HeightRequest =
                BoxViewSpacing2.HeightRequest = 10;
            }

        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
        }
    }
}
