/*
 * Shows legal menu items whose click handlers each open a fixed legal web page in the browser
 * through Xamarin.Essentials. Each command property builds a new OccupyingCommand on every read,
 * so nothing held by a command carries over from one click to the next.
 */
using AppToolsV3.Commanding;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Menu.Items
{
    /// <summary>
    /// Rechtliches, Impressum, Datenschutz & Nutzungsvereinbarung
    /// </summary>

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RechtlichesView : Xamarin.Forms.ContentView
    {
		///<summary>Impressum</summary>
		OccupyingCommand ImpressumCommand => new OccupyingCommand(async () => await Browser.OpenAsync("https://www.weatherpublisher.example/impressum.html"));

		///<summary>Datenschutz</summary>
		OccupyingCommand DatenschutzCommand => new OccupyingCommand(async () => await Browser.OpenAsync("https://www.weatherpublisher.example/datenschutz.html"));

		///<summary>Nutzungsbedingungen</summary>
		OccupyingCommand NutzungsbedingungenCommand => new OccupyingCommand(async () => await Browser.OpenAsync("https://www.weatherpublisher.example/agb.html"));

		/// <summary>
		/// ctor
		/// </summary>
		public RechtlichesView()
        {
            // Builds the view's controls from its compiled XAML; it must run before the view is
            // shown.
            InitializeComponent();
        }

		#region Impressum-Datenschutz-Nutzungsbedigungenen

		/// <summary>
		/// Reading the property makes a fresh command; Execute is called without waiting for the
		/// browser to open.
		/// </summary>
		private void BtnImpressum_Clicked(object sender, System.EventArgs e) => ImpressumCommand.Execute();
		/// <summary>
		/// Opens the privacy page the same way.
		/// </summary>
		private void BtnDatenschutz_Clicked(object sender, System.EventArgs e) => DatenschutzCommand.Execute();
		/// <summary>
		/// Opens the terms-of-use page the same way.
		/// </summary>
		private void BtnNutzungsbedigungen_Clicked(object sender, System.EventArgs e) => NutzungsbedingungenCommand.Execute();
		#endregion Impressum-Datenschutz-Nutzungsbedigungenen
	}
}
