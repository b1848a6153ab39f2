/*
 * Builds a 44-by-44 tappable view around one 22-by-22 image. The image source follows the Type
 * property through a static lookup from enum value to embedded SVG resource name.
 * Bindable-property change callbacks keep the image and the background colour in step with Type
 * and IsSelected. A tap recognizer added in the constructor sends every tap through OnTapped,
 * which checks IsEnabled first, then raises Clicked, then runs Command.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace AppToolsV3.Views.Controls.Buttons
{
    /// <summary>
    /// A round icon button; Type picks the icon. A tap raises Clicked and runs Command; a selected
    /// button is drawn on a green circle.
    /// </summary>
    public class IconButton : ContentView
    {
        public enum Types { MultiselectWithArrow, Submit, Delete, Cancel, CancelGray, Filter, Search, Close }

        /// <summary>
        /// Changing Type swaps the image through IconSource. The callback runs only on an actual
        /// change, so the default Close value is covered by the image's initial source instead.
        /// </summary>
        public static readonly BindableProperty TypeProperty = BindableProperty.Create(nameof(Type), typeof(Types), typeof(IconButton), Types.Close,
            propertyChanged: (b, o, n) => ((IconButton)b)._image.SharedSource = IconSource((Types)n));
        /// <summary>
        /// Selecting sets the MRGreen fill behind the icon and deselecting sets Transparent. The
        /// initial false never triggers this callback, so a never-selected button keeps its
        /// constructed background.
        /// </summary>
        public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(IconButton), false,
            propertyChanged: (b, o, n) => ((IconButton)b).BackgroundColor = (bool)n ? StaticValues.MRGreen : Color.Transparent);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(IconButton), null);

        public Types Type { get => (Types)GetValue(TypeProperty); set => SetValue(TypeProperty, value); }
        public bool IsSelected { get => (bool)GetValue(IsSelectedProperty); set => SetValue(IsSelectedProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

        public event EventHandler Clicked;

        /// <summary>
        /// Starts on the Close icon to match TypeProperty's default, because no change callback
        /// fires for a Type that is never set.
        /// </summary>
        readonly SharedSourceImage _image = new SharedSourceImage
        {
            WidthRequest = 22,
            HeightRequest = 22,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            SharedSource = IconSource(Types.Close)
        };

        public IconButton()
        {
            WidthRequest = 44;
            HeightRequest = 44;
            Content = _image;
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(OnTapped) });
        }

        void OnTapped()
        {
            if (!IsEnabled)
                return;
            // Clicked is raised before Command and whatever CanExecute returns; a null Command
            // only skips the execute step, not the event.
            Clicked?.Invoke(this, EventArgs.Empty);
            if (Command?.CanExecute(null) ?? false)
                Command.Execute(null);
        }

        static string IconSource(Types type)
        {
            switch (type)
            {
                case Types.MultiselectWithArrow: return "AppToolsV3.Resources.Svg.multiselect_arrow_black.svg";
                case Types.Submit: return "AppToolsV3.Resources.Svg.submit_white_black.svg";
                case Types.Delete: return "AppToolsV3.Resources.Svg.delete_black.svg";
                case Types.CancelGray: return "AppToolsV3.Resources.Svg.x_gray.svg";
                case Types.Filter: return "AppToolsV3.Resources.Svg.filter_black.svg";
                case Types.Search: return "AppToolsV3.Resources.Svg.search_black.svg";
                // Cancel has no case of its own, so Cancel, Close and any other value all land on
                // this default icon.
                default: return "AppToolsV3.Resources.Svg.x_black_white.svg";
            }
        }
    }
}
