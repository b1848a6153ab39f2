/*
 * Hosts a caller-supplied view and can replace it with a rendered image of that view. Setting
 * InnerContent places it in ViewInnerContent. ConvertToImage then passes the view to the
 * ViewToImage delegate, shows the returned stream in ImgInnerContent at the live view's size, and
 * hides the live view.
 */
using System;
using System.ComponentModel;
using System.IO;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppToolsV3.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UIToImageView : ContentView
    {
        public UIToImageView()
        {
            InitializeComponent();
        }


        /// <summary>Bindable Property InnerContent</summary>
        public static readonly BindableProperty InnerContentProperty = BindableProperty.Create
            (
                propertyName: "InnerContent",
                returnType: typeof(View),
                declaringType: typeof(UIToImageView),
                defaultValue: default(View)
            );
        public View InnerContent
        {
            get { return (View)GetValue(InnerContentProperty); }
            set { SetValue(InnerContentProperty, value); }
        }

        /// <summary>
        /// This must be set before ConvertToImage is called, or the conversion returns without
        /// changing anything.
        /// </summary>
        public Func<View, Stream> ViewToImage { get; set; }

        public void ConvertToImage()
        {
            if (InnerContent == null)
                return;
            if (ViewToImage == null)
                return;
            var imageStream = ViewToImage(InnerContent);
            ImgInnerContent.Source = ImageSource.FromStream(() => imageStream);
            // The image takes the live view's current size so that the swap keeps the same
            // footprint in the layout.
            ImgInnerContent.WidthRequest = ViewInnerContent.Width;
            ImgInnerContent.HeightRequest = ViewInnerContent.Height;
            ImgInnerContent.IsVisible = true;
            ViewInnerContent.IsVisible = false;
        }

        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // The property is created without a change callback, so this override is what puts new
            // InnerContent on screen.
            if (propertyName == InnerContentProperty.PropertyName)
                ViewInnerContent.Content = InnerContent;
        }
    }
}
