using System;
using System.Linq;
using Android.App;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace BrameLor.Tests.Controls
{
    /// <summary>A toolkit control on the stand-in phone, shown as a caller shows it: in a page of its own.</summary>
    sealed class ControlScreen
    {
        class HostActivity : FormsAppCompatActivity
        {
            internal static Func<Page> Page;

            protected override void OnCreate(Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);
                Forms.Init(this, savedInstanceState);
                AppToolsV3.Droid.Initialize.Init(this);
                // A caller's app merges the toolkit's resources first, as the app does (App.ImportResources).
                var app = new Application();
                app.Resources.Add(new AppToolsV3.Resources.Xaml.Resources());
                app.MainPage = Page();
                LoadApplication(app);
            }
        }

        public readonly Screen Screen;

        ControlScreen(Screen screen) => Screen = screen;

        /// <summary>Starts the phone with the page made on its main thread.</summary>
        public static ControlScreen Start(Func<Page> page)
        {
            HostActivity.Page = page;
            var screen = Screen.Start(typeof(HostActivity));
            screen.Execute("wait 0.3");
            return new ControlScreen(screen);
        }

        /// <summary>Starts the phone with the view made on its main thread, in a ContentPage.</summary>
        public static ControlScreen Start(Func<View> view) => Start(() => new ContentPage { Content = view() });

        public string Show() => Screen.Execute("show");

        public string Do(string command)
        {
            var output = Screen.Execute(command);
            Screen.Execute("wait 0.3");
            return output;
        }

        /// <summary>The number of the first shown line holding the text (the last one with last: true).</summary>
        public string Find(string text, bool last = false)
        {
            var lines = Show().Split('\n').Where(l => l.Contains(text)).ToList();
            if (lines.Count == 0)
                throw new InvalidOperationException("not shown: " + text + "\n" + Show());
            return (last ? lines.Last() : lines.First()).Trim().Split(' ')[0];
        }

        public string Tap(string text, bool last = false) => Do("tap " + Find(text, last));

        public string Type(string placeholderOrText, string text) => Do("type " + Find(placeholderOrText) + " " + text);

        /// <summary>Runs the action on the phone's main thread and returns its result.</summary>
        public T Read<T>(Func<T> read)
        {
            return Device.InvokeOnMainThreadAsync(read).Result;
        }
    }
}
