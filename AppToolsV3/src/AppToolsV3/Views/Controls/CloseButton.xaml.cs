using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppToolsV3.Views.Controls
{
  /// <summary>
  /// A circular button with a white background and an x-symbol in the middle.
  /// Typical usage is in the bottom middle of a modal view for closing the modal view.
  ///
  /// The BindingContext for the CloseButton View is set to the CloseButton viewModel.
  /// Tapping the button executes the CloseCommand bound in the view model.
  ///
  /// In Xaml, include:  <clu:CloseButton IsAnimated="True" HorizontalOptions="Center" VerticalOptions="End" Margin="0,0,0,48" />
  /// IsAnimated defaults to true, but can be set to false to inhibit animations.
  ///
  /// In addition to CloseButton.xaml.cs, related code includes CloseButtonVm.cs.
  /// </summary>
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class CloseButton : Frame
  {
    /// <summary>
    /// Used by CloseButtonVm.
    /// </summary>  
    public static readonly BindableProperty IsAnimatedProperty = BindableProperty.Create(
      nameof(IsAnimated), typeof(bool), typeof(CloseButton), true, BindingMode.TwoWay, null, null, null );
    public bool IsAnimated
    {
      get { return (bool)GetValue(IsAnimatedProperty); }
      set { SetValue(IsAnimatedProperty, value ); }
    }

    /// <summary>
    /// Defaults to 1. No range is enforced here, so zero or negative values reach the view model
    /// unchanged.
    /// </summary>
    public static readonly BindableProperty PageCountProperty = BindableProperty.Create(
      nameof(PageCount), typeof(int), typeof(CloseButton), 1, BindingMode.TwoWay );
    public int PageCount {
      get { return (int) GetValue(PageCountProperty); }
      set { SetValue(PageCountProperty, value ); }
    }



    /// <summary>
    /// Constructor for CloseButton
    /// </summary>
    public CloseButton()
    {
      InitializeComponent();
      // Setting BindingContext here replaces any context inherited from the page, so the XAML
      // CloseCommand binding resolves against this view model. It is set after InitializeComponent
      // so the bindings exist when the context arrives.
      BindingContext = new CloseButtonVm(this);
    }
  }
}
