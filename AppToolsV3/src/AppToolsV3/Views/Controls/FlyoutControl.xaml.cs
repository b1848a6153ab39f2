/*
 * Provides a slide-in or fade-in panel that a page shows and hides by toggling IsExpanded.
 * Changing IsExpanded runs OnPropertyChanged, which starts Animate; Animate moves or fades the
 * control, attaches or detaches it through the parent callbacks, and finally raises the private
 * Completed event, then ExpandedChanged and ExpandedChangedCommand. SetIsExpandedAsync and
 * RequestAndAwaitClose wait for those events to report that the animation finished. RecalcSafeArea
 * sizes the header and footer boxes from Direction and SafeAreaMode and reruns whenever either one
 * changes.
 */
using System;
using System.Threading.Tasks;
using AppToolsV3.Services;
using AppToolsV3.Views.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WindowsInput = System.Windows.Input;

namespace AppToolsV3.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlyoutControl : ContentView
    {
        static readonly Logging.Logger _logger = new Logging.Logger();

        /// <summary>
        /// Supplied by the parent page; both stay null with the parameterless constructor, and
        /// every call to them is null-conditional.
        /// </summary>
        readonly Action<FlyoutControl> _addToParent;
        readonly Action<FlyoutControl> _removeFromParent;

        #region VIEW PROPERTIES

        public static readonly BindableProperty IsExpandedProperty = BindableProperty.Create(nameof(FlyoutControl.IsExpanded), typeof(bool), typeof(FlyoutControl), false, BindingMode.TwoWay);
        /// <summary>
        /// Animation length in seconds, converted to milliseconds for TranslateTo and FadeTo, so
        /// the default of 0.3 gives 300 ms.
        /// </summary>
        public static readonly BindableProperty DurationProperty = BindableProperty.Create(nameof(FlyoutControl.Duration), typeof(double), typeof(FlyoutControl), 0.3d, BindingMode.TwoWay);
        public static readonly BindableProperty ExpandedChangedCommandProperty =  BindableProperty.Create(nameof(FlyoutControl.ExpandedChangedCommand), typeof(WindowsInput.ICommand), typeof(FlyoutControl), default(WindowsInput.ICommand), BindingMode.TwoWay);
        /// <summary>
        /// Without an explicit value this is Bottom, the first member of Directions.
        /// </summary>
        public static readonly BindableProperty DirectionProperty = BindableProperty.Create(nameof(FlyoutControl.Direction), typeof(Directions), typeof(FlyoutControl), default(Directions), BindingMode.TwoWay);
        public static readonly BindableProperty InnerContentProperty = BindableProperty.Create(nameof(FlyoutControl.InnerContent), typeof(View), typeof(FlyoutControl), default(View), BindingMode.TwoWay);
        public static readonly BindableProperty NameProperty = BindableProperty.Create(nameof(FlyoutControl.Name), typeof(string), typeof(FlyoutControl), "Unbenannt", BindingMode.TwoWay);
        public static readonly BindableProperty SafeAreaModeProperty = BindableProperty.Create(nameof(FlyoutControl.SafeAreaMode), typeof(SafeAreaModes), typeof(FlyoutControl), SafeAreaModes.None, BindingMode.TwoWay);
        public static readonly BindableProperty HasInputTransparentBackgroundProperty = BindableProperty.Create(nameof(FlyoutControl.HasInputTransparentBackground), typeof(bool), typeof(FlyoutControl), false, BindingMode.TwoWay);

        public bool IsExpanded { get { return (bool)GetValue(IsExpandedProperty); } set { SetValue(IsExpandedProperty, value); } }
        public double Duration { get { return (double)GetValue(DurationProperty); } set { SetValue(DurationProperty, value); } }
        public WindowsInput.ICommand ExpandedChangedCommand { get { return (WindowsInput.ICommand)GetValue(ExpandedChangedCommandProperty); } set { SetValue(ExpandedChangedCommandProperty, value); } }
        public Directions Direction { get { return (Directions)GetValue(DirectionProperty); } set { SetValue(DirectionProperty, value); } }
        public View InnerContent { get { return (View)GetValue(InnerContentProperty); } set { SetValue(InnerContentProperty, value); } }
        /// <summary>
        /// The null-to-default substitution happens only through this CLR setter; a binding or a
        /// direct SetValue call writes the property without it.
        /// </summary>
        public string Name { get { return (string)GetValue(NameProperty); } set { SetValue(NameProperty, value ?? "Unbenannt"); } }
        public SafeAreaModes SafeAreaMode { get { return (SafeAreaModes)GetValue(SafeAreaModeProperty); } set { SetValue(SafeAreaModeProperty, value); } }
        public bool HasInputTransparentBackground { get { return (bool)GetValue(HasInputTransparentBackgroundProperty); } set { SetValue(HasInputTransparentBackgroundProperty, value); } }




        #endregion
        #region EVENTS

        /// <summary>
        /// Private signal raised once at the end of each Animate run; SetIsExpandedAsync subscribes
        /// to it to learn when the animation has finished.
        /// </summary>
        event EventHandler Completed;

        public event EventHandler<bool> ExpandedChanged;

        public event EventHandler<bool> BeforeExpandedChanged;

        #endregion
        #region FUNCTIONS

        /// <summary>
        /// Replaceable close policy, called by taps and by RequestAndAwaitClose; the default set in
        /// each constructor returns whether the flyout was open.
        /// </summary>
        public Func<bool> RequestClose { get; set; }

        public Func<Task<bool>> RequestAndAwaitClose => async () =>
        {
            var tcs = new TaskCompletionSource<object>();

            // The handler is attached before RequestClose runs so that the ExpandedChanged raised
            // at the end of the closing animation cannot be missed.
            ExpandedChanged += HandleExpandedChanged;

            var closing = RequestClose();

            // Waits only when RequestClose reports that a close is under way; otherwise no
            // ExpandedChanged would come and the await would never end.
            if (closing)
                await tcs.Task.ConfigureAwait(false);

            ExpandedChanged -= HandleExpandedChanged;
            return closing;

            void HandleExpandedChanged(object sender, bool e)
            {
                tcs.SetResult(null);
            }
        };

        #endregion
        #region INIT

        public FlyoutControl()
        {
            this.InitializeComponent();

            // Parks the control far below the visible area until its first animation places it.
            TranslationY = 10000;

            RequestClose = new Func<bool>(() =>
            {
                var closing = this.IsExpanded;
                // The returned task is not awaited, so this lambda reports whether a close started
                // and not whether it has finished.
                this.SetIsExpandedAsync(false);
                return closing;
            });
        }


        /// <summary>
        /// Hooks the flyout to the page's AddFlyout and RemoveFlyout methods.
        /// </summary>
        public FlyoutControl(string name, Pages.Interfaces.IFlyoutPage flyoutPage)
            : this(name, flyoutPage.AddFlyout, flyoutPage.RemoveFlyout)
        {

        }


        public FlyoutControl(string name, Action<FlyoutControl> addToParent, Action<FlyoutControl> removeFromParent)
        {
            Name = name;
            _addToParent = addToParent;
            _removeFromParent = removeFromParent;

            this.InitializeComponent();

            // Same off-screen placement as the parameterless constructor, which this overload does
            // not chain to.
            TranslationY = 10000;

            RequestClose = new Func<bool>(() =>
            {
                var closing = this.IsExpanded;
                this.SetIsExpandedAsync(false);
                return closing;
            });

        }

        #endregion
        #region METHODS

        public async Task SetIsExpandedAsync(bool expand)
        {
            // Returns at once when nothing would change, because setting the same value raises no
            // property change and Completed would never fire.
            if (this.IsExpanded == expand)
                return;

            var tcs = new TaskCompletionSource<object>();

            // Subscribed before IsExpanded is assigned because the assignment starts Animate
            // through OnPropertyChanged, and Animate raises Completed when it ends.
            this.Completed += HandleFlyoutCompleted;

            this.IsExpanded = expand;

            // ConfigureAwait(false) means code after an await of this method may resume off the UI
            // thread.
            await tcs
                .Task
                .ConfigureAwait(false);
 
            void HandleFlyoutCompleted (object sender, EventArgs e)
            {
                // The handler removes itself, so each call completes its own task exactly once.
                this.Completed -= HandleFlyoutCompleted;
                tcs.SetResult(null);
            }
        }

        async Task Animate(bool expand)
        {
            // Raised before any movement, with the target state, so listeners can react before the
            // flyout appears or leaves.
            this.BeforeExpandedChanged?.Invoke(this, expand);
            if (expand)
            {
                _addToParent?.Invoke(this);

                this.IsVisible = true;

                switch (this.Direction)
                {
                    case Directions.Top:
                    case Directions.Bottom:
                        // Starts from the off-screen offset and slides to its laid-out position
                        // with CubicOut easing, which decelerates toward the end.
                        this.TranslationY = this.GetOffsetY();
                        await this
                            .TranslateTo(0, 0, (uint)(Duration * 1000), Easing.CubicOut)
                            .ConfigureAwait(true);
                        break;

                    case Directions.Fade:
                        // The fade starts fully transparent, because the control may still hold an
                        // opacity from an earlier run.
                        Opacity = 0;
                        await this
                            .FadeTo(1, (uint)(Duration * 1000))
                            .ConfigureAwait(true);
                        break;

                    default:
                        throw new NotImplementedException(Direction.ToString());
                }
            }
            else if (this.IsVisible == true)
            {
                switch (this.Direction)
                {
                    case Directions.Top:
                    case Directions.Bottom:
                        // Slides from its resting position back out by the same offset used when
                        // opening, at a constant (linear) speed.
                        this.TranslationY = 0;
                        await this
                            .TranslateTo(0, this.GetOffsetY(), (uint)(Duration * 1000), Easing.Linear)
                            .ConfigureAwait(true);
                        break;

                    case Directions.Fade:
                        Opacity = 1;
                        await this
                            .FadeTo(0, (uint)(Duration * 1000))
                            .ConfigureAwait(true);
                        break;

                    default:
                        throw new NotImplementedException(Direction.ToString());
                }


                // Hidden only after the animation, so the slide-out or fade-out stays visible
                // while it runs.
                this.IsVisible = false;

                _removeFromParent?.Invoke(this);
            }

            _logger.Info("Flyout " + (expand ? "geöffnet" : "geschlossen"), null, "Type", this.GetType().Name, "Name", Name);

            // Completed comes first so that a waiting SetIsExpandedAsync is released before
            // outside listeners run; the events and the command receive the current IsExpanded
            // rather than the requested value.
            this.Completed?.Invoke(this, EventArgs.Empty);
            this.ExpandedChanged?.Invoke(this, this.IsExpanded);
            if (this.ExpandedChangedCommand?.CanExecute(this.IsExpanded) ?? false)
                this.ExpandedChangedCommand.Execute(this.IsExpanded);
        }


        /// <summary>
        /// Returns how far to translate the control vertically so it sits just outside the visible
        /// area, and is used only for Top and Bottom.
        /// </summary>
        double GetOffsetY()
        {
            switch (this.Direction)
            {
                case Directions.Bottom:
                    var parentPage = this.GetParentPage();

                    if (parentPage == null)
                        throw new InvalidOperationException("Das Flyout hat keine Parent-Page. Type: " + this.GetType().Name);

                    // Distance from the control's top edge to the bottom of the page; with a page
                    // height of 800 and a screen Y of 500, the offset is 300 downward.
                    return parentPage.Height - this.GetScreenCoordinates().Y;

                case Directions.Top:
                    // Moves the control up by its own top position plus its height; with a Y of 50
                    // and a height of 200, the offset is -250, so its bottom edge reaches the top
                    // of the screen.
                    return -(this.GetScreenCoordinates().Y + this.Height);

                default:
                    throw new NotImplementedException($"Die Richtung '{this.Direction}' wurde noch nicht implementiert.");
            }
        }

        void RecalcSafeArea()
        {
            switch (this.Direction)
            {
                // A fading flyout uses no padding boxes, so the SafeAreaMode is ignored for it.
                case Directions.Fade:
                    NoSafeArea();
                    return;

                case Directions.Bottom:
                    // The edge that touches the screen border gets the white padding box, and the
                    // opposite edge gets the rounded corners.
                    this.BoxViewHeader.BackgroundColor = Color.Transparent;
                    this.BoxViewFooter.BackgroundColor = Color.White;
                    this.PancakeView.CornerRadius = new CornerRadius(20, 20, 0, 0);
                    break;

                case Directions.Top:
                    this.BoxViewHeader.BackgroundColor = Color.White;
                    this.BoxViewFooter.BackgroundColor = Color.Transparent;
                    this.PancakeView.CornerRadius = new CornerRadius(0, 0, 20, 20);
                    break;
            }

            // Applied after the Direction colors; an unknown mode throws NotImplementedException.
            switch (this.SafeAreaMode)
            {
                case SafeAreaModes.None:
                    NoSafeArea();
                    break;

                case SafeAreaModes.Top:
                    TopSafeArea();
                    break;

                case SafeAreaModes.Both:
                    BothSafeArea();
                    break;

                default:
                    throw new NotImplementedException(this.SafeAreaMode + " ist nicht implementiert");
            }

            void NoSafeArea()
            {
                this.BoxViewHeader.HeightRequest = 0;
                this.BoxViewFooter.HeightRequest = 0;
            }

            void BothSafeArea()
            {
                // If no ISafeAreaService is registered, the insets default to zero, so each box is
                // still 10 high; with a top inset of 44, the header becomes 54.
                var insets = DependencyService.Get<ISafeAreaService>()?.GetSafeAreaInsets() ?? default(Thickness);
                this.BoxViewHeader.HeightRequest = insets.Top + 10;
                this.BoxViewFooter.HeightRequest = insets.Bottom + 10;
            }

            void TopSafeArea()
            {
                var insets = DependencyService.Get<ISafeAreaService>()?.GetSafeAreaInsets() ?? default(Thickness);

                // Sets only one box, the one on the screen-edge side, and leaves the other box at
                // whatever height it already had.
                if (this.Direction == Directions.Top)
                    this.BoxViewFooter.HeightRequest = insets.Bottom + 10;
                else
                    this.BoxViewHeader.HeightRequest = insets.Top + 10;
            }


        }

        #endregion
        #region EVENT HANDLERS



        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(FlyoutControl.IsExpanded):
                    {
                        // Attaches the control to the parent before the animation starts, so it is
                        // in the visual tree when the movement begins.
                        if (this.IsExpanded)
                            _addToParent?.Invoke(this);

                        // Not awaited; the continuation runs on the UI synchronization context
                        // after the animation ends and detaches the control only if the flyout is
                        // still collapsed at that point.
                        this.Animate(this.IsExpanded)
                            .ContinueWith(_ =>
                            {
                                if (!this.IsExpanded)
                                    _removeFromParent?.Invoke(this);
                            }, TaskScheduler.FromCurrentSynchronizationContext());
                    }
                    break;

                case nameof(FlyoutControl.Direction):
                    {
                        switch (this.Direction)
                        {
                            case Directions.Top:
                            case Directions.Bottom:
                                // An open flyout keeps its position; only a collapsed one is moved
                                // off screen for the new direction.
                                if (IsExpanded == false)
                                    TranslationY = 10000;
                                break;

                            case Directions.Fade:
                                // Fade flyouts hide by opacity, so they stay at their laid-out
                                // position.
                                TranslationY = 0;
                                break;

                            default:
                                throw new NotImplementedException(this.Direction.ToString());
                        }
                    }
                    this.RecalcSafeArea();
                    break;

                case nameof(FlyoutControl.SafeAreaMode):
                    {
                        this.RecalcSafeArea();
                    }
                    break;

                case nameof(InnerContent):
                    {
                        // Puts the new content into the inner host; for a collapsed flyout the
                        // control becomes visible but stays parked according to Direction.
                        this.ContentViewInnerContent.Content = this.InnerContent;

                        if (this.IsExpanded == false)
                        {
                            this.IsVisible = true;

                            switch (this.Direction)
                            {
                                case Directions.Top:
                                case Directions.Bottom:
                                    TranslationY = 10000;
                                    break;

                                case Directions.Fade:
                                    TranslationY = 0;
                                    break;

                                default:
                                    throw new NotImplementedException(this.Direction.ToString());
                            }
                        }

                    }
                    break;

                case nameof(HasInputTransparentBackground):
                    {
                        // The background setting maps directly onto Xamarin's InputTransparent for
                        // the whole control.
                        this.InputTransparent = this.HasInputTransparentBackground;
                    }
                    break;
            }
        }

        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Taps go through RequestClose, so a replaced close policy also governs what a tap
            // does.
            this.RequestClose();
        }







        #endregion
        #region ENUMS

        /// <summary>
        /// Bottom and Top slide the control vertically, and Fade animates its opacity.
        /// </summary>
        public enum Directions
        {
            Bottom, Top, Fade
        }

        /// <summary>
        /// Chooses which padding boxes RecalcSafeArea sizes from the device's safe-area insets.
        /// </summary>
        public enum SafeAreaModes
        {
            None, Top, Both
        }
        #endregion
    }
}
