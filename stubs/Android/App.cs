// Stand-in for Mono.Android: Android.App (Activity, ActivityAttribute) and the launcher that starts the activity marked MainLauncher.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.OS;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public string RoundIcon { get; set; }
        public string Theme { get; set; }
        public Content.PM.ConfigChanges ConfigurationChanges { get; set; }
        public Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public bool NoHistory { get; set; }
    }

    public class Activity : Context
    {
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        public virtual void OnBackPressed() => Finish();

        public bool IsFinishing { get; private set; }

        public void Finish()
        {
            if (IsFinishing)
                return;
            IsFinishing = true;
            Screen.Print("[device] activity finished");
            OnPause();
        }

        internal void Create(Bundle bundle) => OnCreate(bundle);

        internal void Start() => OnStart();

        internal void Resume() => OnResume();

        internal void Pause() => OnPause();
    }

    /// <summary>What an Android build adds to the app: start the activity marked MainLauncher and hand the screen its input.</summary>
    public static class Launcher
    {
        public static Type FindMainLauncher(Assembly assembly)
            => assembly.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
               ?? throw new InvalidOperationException("No activity marked MainLauncher in " + assembly.GetName().Name);

        /// <summary>Loads the app's assemblies, as Android does when it starts an app, so that their resources are found from the start.</summary>
        internal static void LoadAssemblies(Assembly appAssembly)
        {
            var seen = new HashSet<string> { appAssembly.GetName().Name };
            var pending = new Queue<Assembly>(new[] { appAssembly });
            while (pending.Count > 0)
                foreach (var reference in pending.Dequeue().GetReferencedAssemblies().Where(r => seen.Add(r.Name)))
                    pending.Enqueue(Assembly.Load(reference));
        }

        /// <summary>Starts the app's launcher activity and runs the text screen on standard input/output until quit or end of input.</summary>
        public static int Run(Assembly appAssembly)
        {
            var screen = Screen.Start(FindMainLauncher(appAssembly), Console.Out);
            // A driving program (the tests) may ask for a line that ends each command's output.
            var mark = Environment.GetEnvironmentVariable("STANDIN_SCREEN_MARK");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var output = screen.Execute(line);
                if (output.Length > 0)
                    Console.Write(output);
                if (mark != null)
                    Console.WriteLine(mark);
                if (screen.HasQuit)
                    break;
            }
            return 0;
        }
    }
}
