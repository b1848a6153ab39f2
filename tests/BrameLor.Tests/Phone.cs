using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Standin.Server;

namespace BrameLor.Tests
{
    /// <summary>
    /// The app started the way a user starts it: BrameLor.Droid's head run as its own program on the stand-in Android, one device
    /// (data folder) per phone, driven through its text screen. The server stand-in runs in this test process.
    /// </summary>
    public sealed class Phone : IDisposable
    {
        const string Mark = "<<end of command>>";
        static readonly Lazy<WebApplication> server = new(() => StandinServer.Start("http://127.0.0.1:0"));

        public static string ServerUrl => server.Value.Urls.First();
        public static StandinState ServerState => server.Value.Services.GetRequiredService<StandinState>();

        readonly Process process;
        /// <summary>What the commands since the last <see cref="Show"/> printed (device lines).</summary>
        readonly StringBuilder printed = new StringBuilder();

        /// <summary>The device's data folder; hand it to a new phone to start the app again on the same device.</summary>
        public string DataFolder { get; }

        /// <summary>Lines of the last <c>show</c>.</summary>
        public string[] Screen { get; private set; } = new string[0];

        public Phone(string dataFolder = null, IDictionary<string, string> settings = null)
        {
            DataFolder = dataFolder ?? Directory.CreateTempSubdirectory("phone").FullName;
            var start = new ProcessStartInfo("dotnet", Quote(HeadPath()))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                StandardOutputEncoding = Encoding.UTF8,
            };
            start.Environment["XDG_CONFIG_HOME"] = DataFolder;
            start.Environment["STANDIN_SERVER"] = ServerUrl;
            start.Environment["STANDIN_SCREEN_MARK"] = Mark;
            start.Environment["NETWORKLOGGER_ADDRESS"] = "127.0.0.1";
            foreach (var setting in settings ?? new Dictionary<string, string>())
                start.Environment[setting.Key] = setting.Value;
            process = Process.Start(start);
            process.ErrorDataReceived += (s, e) => { };
            process.BeginErrorReadLine();
        }

        /// <summary>
        /// Runs one screen command (or several, one a line, sent at once: quick taps) and returns what the screen printed for it.
        /// </summary>
        public string Do(string command)
        {
            process.StandardInput.WriteLine(command);
            process.StandardInput.Flush();
            var output = new StringBuilder();
            string line;
            for (var left = command.Split('\n').Length; (line = process.StandardOutput.ReadLine()) != null && (line != Mark || --left > 0);)
                if (line != Mark)
                    output.AppendLine(line);
            if (line == null)
                throw new InvalidOperationException("The app ended: " + output);
            if (command != "show")
                printed.Append(output);
            return output.ToString();
        }

        /// <summary>Waits (running the app's main loop), then lists the screen.</summary>
        public string Show(double waitSeconds = 0.5)
        {
            Do(FormattableString.Invariant($"wait {waitSeconds}"));
            printed.Clear();
            return List();
        }

        string List()
        {
            var shown = Do("show");
            Screen = shown.Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
            return shown;
        }

        /// <summary>
        /// Shows the screen every quarter second until it, or a line the phone printed since the last <see cref="Show"/> (the
        /// tap before included), holds the text (meets the condition); returns the last <c>show</c> followed by those lines. For what the app does in
        /// the background (requests, debounces, page changes, work it queues on the main thread).
        /// </summary>
        public string ShowUntil(string text, double timeoutSeconds = 30) => ShowUntil(seen => seen.Contains(text), timeoutSeconds);

        public string ShowUntil(Func<string, bool> done, double timeoutSeconds = 30)
        {
            var until = DateTime.UtcNow.AddSeconds(timeoutSeconds);
            while (true)
            {
                Do("wait 0.25");
                var seen = List() + printed;
                if (done(seen))
                {
                    printed.Clear();
                    return seen;
                }
                if (DateTime.UtcNow > until)
                    throw new TimeoutException($"What the test waits for did not show within {timeoutSeconds} s:\n" + seen);
            }
        }

        /// <summary>The number of the first element of the last <c>show</c> whose line contains the text.</summary>
        public int Find(string text)
        {
            var line = Screen.FirstOrDefault(l => l.Contains(text))
                ?? throw new InvalidOperationException($"'{text}' is not on the screen:\n" + string.Join("\n", Screen));
            return int.Parse(Regex.Match(line, @"#(\d+)").Groups[1].Value);
        }

        /// <summary>Waits for the text, then taps its element that many times at once (quick taps, e.g. the logo's seven).</summary>
        public void TapQuickly(string text, int taps)
        {
            ShowUntil(text);
            Do(string.Join("\n", Enumerable.Repeat("tap " + Find(text), taps)));
        }

        /// <summary>Shows the screen (waiting for the text) and taps the first element whose line contains the text.</summary>
        public string Tap(string text)
        {
            Show();
            if (!Screen.Any(l => l.Contains(text)))
                ShowUntil(text);
            return Do("tap " + Find(text));
        }

        public void Dispose()
        {
            try
            {
                process.StandardInput.WriteLine("quit");
                process.StandardInput.Close();
                if (!process.WaitForExit(10000))
                    process.Kill(true);
            }
            catch (InvalidOperationException)
            {
            }
            process.Dispose();
        }

        static string Quote(string path) => "\"" + path + "\"";

        /// <summary>BrameLor.Droid's build output beside this test build (same configuration).</summary>
        static string HeadPath()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            var configuration = dir.Parent.Name;
            while (!File.Exists(Path.Combine(dir.FullName, "BrameLor.sln")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "BrameLor.Droid", "bin", configuration, "net10.0", "BrameLor.Droid.dll");
        }
    }
}
