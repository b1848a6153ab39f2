// Stand-in for Forms9Patch.Toast (Forms9Patch package): shows the notice as the current page's alert.
using System;
using Xamarin.Forms;

namespace Forms9Patch
{
    public class Toast : IDisposable
    {
        public string Title { get; }
        public string Text { get; }

        Toast(string title, string text)
        {
            Title = title;
            Text = text;
        }

        public static Toast Create(string title, string text)
        {
            var toast = new Toast(title, text);
            var page = Application.Current?.MainPage;
            if (page != null)
                Device.BeginInvokeOnMainThread(() => page.DisplayAlert(title, text, "OK"));
            return toast;
        }

        public void Dispose()
        {
        }
    }
}
