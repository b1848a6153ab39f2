/*
 * A collapsible search header. Tapping the search button fades the button and subtitle out and
 * fades the search field in, optionally focusing the entry; cancel reverses this and clears the
 * entry. The bindable properties Text and IsSearchFieldVisible stay in sync with the entry and the
 * visual state in both directions. OnPropertyChanged pushes outside changes into the controls,
 * while the entry handler and ToggleSearch write back through DoPreventLoop so the write-back does
 * not re-enter them. Each toggle and each text change is reported through both a .NET event and a
 * bound command.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using AppToolsV3.Views.Controls.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppToolsV3.Views.Controls.OptionsList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OptionsListSearch : ContentView
    {
        /// <summary>
        /// Used both as the fade length and as the delay before the final visibility and enablement
        /// flips, so those flips land when the fades finish.
        /// </summary>
        private const int _animationDurationMs = 500;
        private const int _minHeight           = 32;
        private const int _maxHeight           = 54;


        /// <summary>
        /// True only while DoPreventLoop runs its action; any nested DoPreventLoop call made during
        /// that time is dropped, not queued.
        /// </summary>
        private bool _loopLock;



        public bool IsSearchFocused => EntrySearch.IsFocused;



        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(OptionsListSearch),
                                    defaultBindingMode: BindingMode.TwoWay);



        public string Subtitle
        {
            get => (string)GetValue(SubtitleProperty);
            set => SetValue(SubtitleProperty, value);
        }
        public static readonly BindableProperty SubtitleProperty =
            BindableProperty.Create(nameof(Subtitle), typeof(string), typeof(OptionsListSearch),
                                    defaultBindingMode: BindingMode.TwoWay);



        public ICommand TextChangedCommand
        {
            get => (ICommand)GetValue(TextChangedCommandProperty);
            set => SetValue(TextChangedCommandProperty, value);
        }
        public static readonly BindableProperty TextChangedCommandProperty =
            BindableProperty.Create(nameof(TextChangedCommand), typeof(ICommand), typeof(OptionsListSearch),
                                    defaultBindingMode: BindingMode.TwoWay);
        public event EventHandler<TextChangedEventArgs> TextChanged;



        public ICommand SearchToggledCommand
        {
            get => (ICommand)GetValue(SearchToggledCommandProperty);
            set => SetValue(SearchToggledCommandProperty, value);
        }
        public static readonly BindableProperty SearchToggledCommandProperty =
            BindableProperty.Create(nameof(SearchToggledCommand), typeof(ICommand), typeof(OptionsListSearch),
                                    defaultBindingMode: BindingMode.TwoWay);
        /// <summary>
        /// The argument is the new visibility of the search field: true when opened, false when
        /// closed.
        /// </summary>
        public event EventHandler<bool> SearchToggled;



        public bool IsSearchFieldVisible
        {
            get => (bool)GetValue(IsSearchFieldVisibleProperty);
            set => SetValue(IsSearchFieldVisibleProperty, value);
        }
        public static readonly BindableProperty IsSearchFieldVisibleProperty =
            BindableProperty.Create(nameof(IsSearchFieldVisible), typeof(bool), typeof(OptionsListSearch), false, defaultBindingMode: BindingMode.TwoWay);



        public bool IsAutoFocus
        {
            get => (bool)GetValue(IsAutoFocusProperty);
            set => SetValue(IsAutoFocusProperty, value);
        }
        /// <summary>
        /// Defaults to true, so the entry takes focus once the opening fade completes.
        /// </summary>
        public static readonly BindableProperty IsAutoFocusProperty =
            BindableProperty.Create(nameof(IsAutoFocus), typeof(bool), typeof(OptionsListSearch), true, defaultBindingMode: BindingMode.TwoWay);





        public OptionsListSearch()
        {
            InitializeComponent();
        }



        #region Methods


        /// <summary>
        /// Does not check the current state, so calling it with the value already shown replays the
        /// fades and raises the event and command again.
        /// </summary>
        void ToggleSearch(bool isVisible)
        {
            if (isVisible)
            {
                // The button is disabled at once so taps during the fade cannot start another
                // toggle. The field is made visible before fading in but stays disabled until the
                // fade ends.
                SearchButton.IsEnabled = false;
                SearchField.IsVisible = true;

                this.SearchButton.FadeTo(0, _animationDurationMs, Easing.Linear);
                this.SearchField .FadeTo(1, _animationDurationMs, Easing.Linear);

                this.LblSubtitle .FadeTo(0, _animationDurationMs, Easing.Linear);


				// The delay continuation runs on a pool thread, so the control updates are
				// marshalled back to the main thread.
				_ = Task.Delay(_animationDurationMs).ContinueWith(_ =>
				{
					Device.BeginInvokeOnMainThread(() =>
                    {
                        SearchButton.IsVisible = false;
                        SearchField.IsEnabled = true;
                        LblSubtitle.IsVisible = false;

                        if (IsAutoFocus)
                            EntrySearch.Focus();
                    });
				}, TaskScheduler.Default);
            }
            else
            {
                SearchButton.IsVisible = true;
                SearchField.IsEnabled = false;

                this.SearchButton.FadeTo(1, _animationDurationMs, Easing.Linear);
                this.SearchField .FadeTo(0, _animationDurationMs, Easing.Linear);

                // The subtitle is brought back only when it has non-whitespace text, the same rule
                // OnPropertyChanged applies.
                if (!String.IsNullOrWhiteSpace(this.Subtitle))
                {
                    LblSubtitle.IsVisible = true;
                    LblSubtitle.FadeTo(1, _animationDurationMs, Easing.Linear);
                }

                EntrySearch.Unfocus();
                // Clears the entry 50 ms after unfocusing it. That fires EntrySearch_TextChanged,
                // so Text is emptied and text-change listeners are notified.
                _ = Task.Delay(50).ContinueWith(_ => Device.BeginInvokeOnMainThread(() => EntrySearch.Text = ""), TaskScheduler.Default);                


				_ = Task.Delay(_animationDurationMs).ContinueWith(_ =>
				{
					Device.BeginInvokeOnMainThread(() =>
                    {
                        SearchField.IsVisible = false;
                        SearchButton.IsEnabled = true;
                    });
				}, TaskScheduler.Default);
            }

            // Wrapped so the resulting OnPropertyChanged does not call ToggleSearch again. When
            // ToggleSearch was itself started from OnPropertyChanged, the lock is already held and
            // this write is skipped, since the property already has the value.
            DoPreventLoop(() => IsSearchFieldVisible = isVisible);

            // Listeners are notified when the animation starts, not when it ends.
            SearchToggled?.Invoke(this, isVisible);
            if (SearchToggledCommand?.CanExecute(isVisible) == true)
                SearchToggledCommand.Execute(isVisible);
        }

        void DoPreventLoop(Action action)
        {
            if (_loopLock) return;

            _loopLock = true;
            action();
            _loopLock = false;
        }


        public void FocusSearch()   => EntrySearch.Focus();
        public void UnfocusSearch() { if (EntrySearch.IsFocused) EntrySearch.Unfocus(); }
        #endregion



		#region Xaml-Bound Event Handlers
        void TapGestureRecognizerSearch_Tapped(object sender,  EventArgs e) => ToggleSearch(true);
        void TapGestureRecognizerCancel_Tapped(object sender,  EventArgs e) => ToggleSearch(false);
        void EntrySearch_TextChanged(object sender, TextChangedEventArgs e)
		{
            // When the entry change came from OnPropertyChanged pushing Text into it, the lock is
            // held and this write-back is skipped. The event and command below are raised in
            // either case.
            DoPreventLoop(() => Text = e.NewTextValue);

            TextChanged?.Invoke(this, e);
            // The command receives the full TextChangedEventArgs, holding both the old and new
            // text, as its parameter.
            if (TextChangedCommand?.CanExecute(e) == true)
                TextChangedCommand.Execute(e);
		}

        #endregion

		protected override void OnPropertyChanged(string propertyName)
		{
			base.OnPropertyChanged(propertyName);

			// The label text is only updated for a non-blank subtitle, so a blank one leaves the
			// previous text in the now hidden label.
			if (propertyName == nameof(Subtitle))
			{
				if (String.IsNullOrWhiteSpace(Subtitle))
					LblSubtitle.IsVisible = false;
				else
				{
					LblSubtitle.IsVisible = true;
					LblSubtitle.Text = Subtitle;
				}
			}
            else if (propertyName == nameof(IsSearchFieldVisible))
                DoPreventLoop(() => ToggleSearch(IsSearchFieldVisible));
            else if (propertyName == nameof(Text))
                DoPreventLoop(() => EntrySearch.Text = Text);
		}
    }
}
