/*
 * Xamarin.Forms control with a bindable IsDeleteHidden flag, inverted onto the visibility of its
 * GridDelete element each time the flag changes.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.MeineOrte
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class OrtControl
	{
		public static readonly BindableProperty IsDeleteHiddenProperty = BindableProperty.Create(
			"IsDeleteHidden", typeof(bool), typeof(OrtControl));

		public bool IsDeleteHidden
		{
			get => (bool)GetValue(IsDeleteHiddenProperty);
			set => SetValue(IsDeleteHiddenProperty, value);
		}

		public OrtControl()
		{
			InitializeComponent();
		}

		protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			base.OnPropertyChanged(propertyName);

			// SetValue raises this override whenever the value actually changes, whether set from
			// a binding or from code: true hides GridDelete, false shows it.
			if (propertyName == nameof(IsDeleteHidden))
				GridDelete.IsVisible = !IsDeleteHidden;
		}
	}
}
