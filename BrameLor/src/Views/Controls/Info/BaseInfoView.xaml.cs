/*
 * Wraps a caller-supplied view in a shared frame of named child elements from this control's
 * markup and exposes four bindable properties to configure it. Values arrive through bindings or
 * setters, land in the bindable property store, and the OnPropertyChanged override copies three of
 * them onto the child elements: the inner view becomes the content of one child, and the two flags
 * show or hide the top and bottom elements. The named children must exist before any of these
 * properties change, which is why the constructor builds the markup first.
 */
using AppToolsV3;
using AppToolsV3.Views.Markup;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AppToolsV3.Views.Controls;

namespace BrameLor.Views.Controls.Info
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseInfoView : ContentView
    {
        #region InnerContent bindable property

        /// <summary>
        ///  The InnerContent bindable property.
        /// </summary>
        /// 
        public static readonly BindableProperty InnerContentProperty = BindableProperty.Create(nameof(InnerContent),
                                                                                                                        typeof(View),
                                                                                                                        typeof(BaseInfoView),
                                                                                                                        default(View),
                                                                                                                        BindingMode.OneWay);

        /// <summary>
        /// InnerContent
        /// </summary>
        public View InnerContent
        {
            get { return (View)GetValue(InnerContentProperty); }
            // Going through SetValue is what triggers OnPropertyChanged below with "InnerContent"
            // as the name; assigning a value equal to the current one raises no change.
            set { SetValue(InnerContentProperty, value); }

        }
        #endregion
        #region Name bindable property

        /// <summary>
        ///  The Name bindable property.
        /// </summary>
        /// 
        public static readonly BindableProperty NameProperty = BindableProperty.Create(nameof(Name),
                                                                                                                        typeof(string),
                                                                                                                        typeof(BaseInfoView),
                                                                                                                        default(string),
                                                                                                                        BindingMode.OneWay);

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            // Name is only stored here; OnPropertyChanged has no case for it, so reading it back
            // or binding to it from markup is how it gets used.
            set { SetValue(NameProperty, value); }

        }
        #endregion
        #region HasTopReifenspur bindable property

        /// <summary>
        ///  The HasTopReifenspur bindable property.
        /// </summary>
        /// 
        public static readonly BindableProperty HasTopReifenspurProperty = BindableProperty.Create(nameof(HasTopReifenspur),
                                                                                                                        typeof(bool),
                                                                                                                        typeof(BaseInfoView),
                                                                                                                        true,
                                                                                                                        BindingMode.OneWay);

        /// <summary>
        /// HasTopReifenspur
        /// </summary>
        public bool HasTopReifenspur
        {
            // With no value ever set, this returns the registered default true rather than the
            // visibility the top element actually has.
            get { return (bool)GetValue(HasTopReifenspurProperty); }
            set { SetValue(HasTopReifenspurProperty, value); }

        }
        #endregion
        #region HasBottomReifenspur bindable property

        /// <summary>
        ///  The HasBottomReifenspur bindable property.
        /// </summary>
        /// 
        public static readonly BindableProperty HasBottomReifenspurProperty = BindableProperty.Create(nameof(HasBottomReifenspur),
                                                                                                                        typeof(bool),
                                                                                                                        typeof(BaseInfoView),
                                                                                                                        true,
                                                                                                                        BindingMode.OneWay);

        /// <summary>
        /// HasBottomReifenspur
        /// </summary>
        public bool HasBottomReifenspur
        {
            get { return (bool)GetValue(HasBottomReifenspurProperty); }
            // Setting true while the property still holds its default true is no change, so the
            // bottom element keeps its visibility from markup until the flag actually changes.
            set { SetValue(HasBottomReifenspurProperty, value); }
        }
        #endregion

        public BaseInfoView()
        {
            // Creates the named children that OnPropertyChanged writes to; a property change
            // handled there before this call would find those fields still null.
            InitializeComponent();
        }

        /// <summary>
        /// The CallerMemberName default lets a call without arguments pass the caller's own member
        /// name, while bindable property changes pass the registered property name.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The base call runs first so bindings and PropertyChanged subscribers are told about
            // the change before the child elements are updated.
            base.OnPropertyChanged(propertyName);
            // Names without a case, Name among them, fall through and change no child element.
            switch (propertyName)
            {
                case nameof(InnerContent):
                    // For example, binding InnerContent to a Label puts that Label inside
                    // ViewInnerContent, and setting null clears it.
                    ViewInnerContent.Content = InnerContent;
                    break;
                case nameof(HasTopReifenspur):
                    // Setting HasTopReifenspur to false hides ContentViewTopReifenspur; setting it
                    // back to true shows it again.
                    ContentViewTopReifenspur.IsVisible = HasTopReifenspur;
                    break;
                case nameof(HasBottomReifenspur):
                    // Works like the top case but drives ContentViewBottomReifenspur, so the two
                    // edges can be toggled independently.
                    ContentViewBottomReifenspur.IsVisible = HasBottomReifenspur;
                    break;
            }

        }
    }
}
