/*
 * A Xamarin.Forms grid control that shows an upper-cased title and a back button. A small view
 * model, set as its binding context, supplies a command that pops the enclosing page off the
 * navigation stack. Property-changed callbacks push each new value straight into the named child
 * elements Lbl and BackButton. The command's can-execute check reads HasBackButton.
 */
using System;
using System.Threading.Tasks;
using AppToolsV3.Commanding;
using AppToolsV3.Logging;
using AppToolsV3.Views.Extensions;
using Forms9Patch;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;



namespace AppToolsV3.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TopBar : Grid
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create
            (
            "Title",
            typeof(string),
            typeof(TopBar),
            null, 
            BindingMode.OneWay,
            null,
            (bindable, _, newvalue) => {
                if (bindable is TopBar self)
                {
                    // A null or non-string value clears the label; invariant casing turns
                    // "settings" into "SETTINGS" under any culture.
                    self.Lbl.Text = (newvalue as string)?.ToUpperInvariant();
                }
            }
            );
        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public static readonly BindableProperty HasBackButtonProperty = BindableProperty.Create
            (
            "HasBackButton",
            typeof(bool),
            typeof(TopBar),
            true,
            BindingMode.OneWay,
            null,
            OnHasBackButtonChanged
            );

        private static void OnHasBackButtonChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Non-bool values are ignored; the callback does not run for the default true, so the
            // initial visibility comes from the XAML.
            if (bindable is TopBar self && newValue is bool b)
                self.BackButton.IsVisible = b;
        }

        public bool HasBackButton
        {
            get => (bool)GetValue(HasBackButtonProperty);
            set => SetValue(HasBackButtonProperty, value);
        }
        

        public TopBar()
        {
            InitializeComponent();
            // This must follow InitializeComponent; the view model keeps the control to reach its
            // page and HasBackButton.
            BindingContext = new TopBarVm(this);
        }

    }

    internal class TopBarVm
    {
        private static readonly Logger Logger = new Logger();

        private readonly TopBar _control;

        public TopBarVm(TopBar control)
        {
            _control = control;
        }

        public OccupyingCommand BackCommand
        {
            get
            {
                // Each read of the property builds a new command instance.
                return new OccupyingCommand(async () =>
                {
                    try
                    {
                        var page = _control.GetParentPage();
                        // With no enclosing page there is nothing to pop, so the command just
                        // ends.
                        if (page == null)
                            return;
                        // The continuation may resume off the UI thread, which is fine because
                        // only logging can follow.
                        await page.Navigation.PopAsync().ConfigureAwait(false);
                    }
                    catch (Exception e)
                    {
                        // Navigation failures are logged and swallowed, so the command's task
                        // still completes normally.
                        Logger.Error(e);
                    }
                }, () => _control.HasBackButton);
            }
        }
    }
}
