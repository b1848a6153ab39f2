/*
 * Builds a weather-type legend inside GridMain. It adds one row per WetterType value, each showing
 * a day image, the type's title and a night image. Every second row then gets a tinted background.
 * The constructor order matters, because the banding counts the rows that InitZeilen has just
 * added.
 */
using System;
using System.Linq;
using BrameLor.Sync.Api;
using BrameLor.ViewModels.Weather;
using WetterApp.Draw;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Help
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WetterzustandView : ContentView
    {
        //==========================================================================================
        // Contructor

        public WetterzustandView()
        {
            // Must run first so that GridMain exists before rows and children are added to it.
            InitializeComponent();

            InitZeilen();
            InitGebaenderteZeilen();
        }

        //==========================================================================================
        // Privates

        void InitZeilen()
        {
            // Enum.GetValues orders the values by their underlying numbers, so that is the row
            // order.
            var wetterArten = Enum.GetValues(typeof(WetterType)).Cast<WetterType>().ToList();
            // Für jede Zeile eine Zeilendefinition
            wetterArten.ForEach(_ => GridMain.RowDefinitions.Add(new RowDefinition() { Height = 60 }));

            var resourceLoader = new ResourceLoader();
            for (int i = 0; i < wetterArten.Count; i++)
            {
                var zeile = wetterArten[i];
                // Example: the third enum value (i = 2) goes into grid row 3, and its image name
                // uses the enum's integer value, e.g. 5 gives "semrw_5.png".
                var zeileIndex = i + 1; // 1, wegen der Überschriften

                // Wetter am Tage
                GridMain.Children.Add(new Image() { Source = ImageSource.FromStream(() => resourceLoader.GetWeatherImageStream($"semrw_{(Int32)zeile}.png", "day", "large")), Margin = new Thickness(26, 0, 0, 0)}, 0, zeileIndex);

                // WetterType 
                GridMain.Children.Add(new Label { Text = zeile.GetWetterItem().Title, LineBreakMode = LineBreakMode.TailTruncation }, 1, zeileIndex);

                // Wetter in der Nacht
                GridMain.Children.Add(new Image() { Source = ImageSource.FromStream(() => resourceLoader.GetWeatherImageStream($"semrw_{(Int32)zeile}.png", "night", "large")), Margin = new Thickness(0, 0, 26, 0) }, 2, zeileIndex);
            }
        }

        /// <summary>
        /// Rows 0, 2, 4 and so on each get a BoxView spanning every column.
        /// </summary>
        void InitGebaenderteZeilen()
        {
            // The eight-digit hex is read as ARGB, so the leading 10 makes a mostly transparent
            // tint.
            var color = Color.FromHex("#10293D4F");

            // Für jede zweite Zeile den Hintergrund setzen
            for (int i = 0; i < GridMain.RowDefinitions.Count; i = i + 2)
            {
                var boxView = new BoxView() { BackgroundColor = color };

                // An Index 0 fügen, damit der Hintergrund unter dem Inhalt gezeichnet wird
                GridMain.Children.Insert(0, boxView);
                Grid.SetColumnSpan(boxView, GridMain.ColumnDefinitions.Count);
                Grid.SetRow(boxView, i);
            }
        }
    }
}
