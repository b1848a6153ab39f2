/*
 * Opens as a flyout tied to the main page instance, binds its XAML to the supplied view model, and
 * closes itself when its close button is clicked.
 */
using System;

using AppToolsV3.Helpers;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Logging;
using AppToolsV3.Views.Controls;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Werbung
{
	[XamlCompilation( XamlCompilationOptions.Compile )]
	public partial class WerbungView : FlyoutControl
	{
		private static readonly Logger _logger = new Logger( "D:\\a\\1\\s\\BrameLor\\BrameLor\\Views\\Controls\\Werbung\\WerbungView.xaml.cs" );

		public WerbungView( WerbungViewVm vm )
		: base( "Werbung", Pages.MainPage.Instance )
		{
			InitializeComponent();

			// This is set after InitializeComponent so the bindings in the loaded XAML resolve
			// against the view model.
			BindingContext = vm;
		}

		void ButtonClose_Clicked( System.Object sender, System.EventArgs e )
		{
			this.CloseAsync();
		}


		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
		}
	}
}
