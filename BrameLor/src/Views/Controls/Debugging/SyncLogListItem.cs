/*
 * Displays one sync log line as a bordered label, and lets the user copy the entry to the
 * clipboard. The label's text colour and border colour follow the log level found in the text.
 * Setting Text runs OnPropertyChanged, which picks a level from the text and passes it to the two
 * colour lookups.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;
using AppToolsV3.Logging;
using static AppToolsV3.Views.Extensions.ElementExtensions;
using System.Resources;
namespace BrameLor.Views.Controls.Debugging
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class SyncLogListItem : ContentView
    {
        /// <summary>
        /// Backing store for Text; each change reaches OnPropertyChanged, which restyles the item.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SyncLogListItem));


        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public SyncLogListItem()
        {
            InitializeComponent();
        }

        private void BtnCopy_Clicked(object sender, EventArgs e)
        {
            // The copy uses the binding context, not Text, and does nothing unless that context is
            // a string.
            var text = BindingContext as string;
            if (text == null) return;
            Clipboard.SetTextAsync(text);
            this.GetParentPage().DisplayAlert("Kopieren erfolgreich", "Meldung in die Zwischenablage kopiert", "Ok").ConfigureAwait(false);

        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {

            base.OnPropertyChanged(propertyName);
            // Levels are tested in a fixed order and the first marker found wins; for example a
            // line containing ': Error: [' gets red text and a red border. A non-null text with no
            // marker leaves the colours as they were.
            if (propertyName == nameof(Text))
            {
                LblText.Text = Text;
                if (Text == null) { Init(null); return; }
                if (Text.Contains(": Debug: [")) { Init(LogLevel.Debug); return; }
                if (Text.Contains(": Info: [")) { Init(LogLevel.Info); return; }
                if (Text.Contains(": Error: [")) { Init(LogLevel.Error); return; }
                if (Text.Contains(": Fatal: [")) { Init(LogLevel.Fatal); return; }
                if (Text.Contains(": Warn: [")) { Init(LogLevel.Warn); return; }
                void Init(LogLevel? logLevel)
                {
                    LblText.TextColor = this.GetTextColor(logLevel);
                    this.PancakeView.Border = new Border { Color = this.GetBorderColor(logLevel) };
                }
            }
        }

        /// <summary>
        /// Only Error and Fatal change the text colour; every other level and null stay black.
        /// </summary>
        private Color GetTextColor(LogLevel? logLevel)
        {
            return logLevel switch
            {
                LogLevel.Error => Color.Red,
                LogLevel.Fatal => Color.DarkRed,
                _ => Color.Black
            };
        }
        /// <summary>
        /// Debug and null both fall through to dark gray.
        /// </summary>
        private Color GetBorderColor(LogLevel? logLevel)
        {
            return logLevel switch
            {
                LogLevel.Info => Color.Blue,
                LogLevel.Warn => Color.Orange,
                LogLevel.Error => Color.Red,
                LogLevel.Fatal => Color.DarkRed,
                _ => Color.DarkGray
            };
        }
    }
}
