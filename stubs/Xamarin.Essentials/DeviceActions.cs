// Stand-in for Xamarin.Essentials (the device): what the phone does outside the app (open the
// browser, share, write a mail, copy to the clipboard) is printed as one "[device] ..." line.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum BrowserLaunchMode
    {
        SystemPreferred,
        External
    }

    public static class Browser
    {
        public static Task OpenAsync(string uri) => OpenAsync(uri, BrowserLaunchMode.SystemPreferred);

        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            // A missing or malformed address cannot be opened (throws).
            new Uri(uri);
            StandinDevice.Print("browser " + uri + (launchMode == BrowserLaunchMode.External ? " (external)" : ""));
            return Task.CompletedTask;
        }
    }

    public class ShareTextRequest
    {
        public ShareTextRequest(string text)
        {
            Text = text;
        }

        public string Title { get; set; }

        public string Subject { get; set; }

        public string Text { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            // Only Text is printed here, and Title and Subject are ignored. The package passes
            // them to the platform share sheet.
            StandinDevice.Print("share " + request.Text);
            return Task.CompletedTask;
        }
    }

    public class EmailMessage
    {
        public EmailMessage(string subject, string body, params string[] to)
        {
            Subject = subject;
            Body = body;
            To = to;
        }

        public string Subject { get; set; }

        public string Body { get; set; }

        public string[] To { get; set; }
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            // The body is not printed in this stub. The package opens a mail composer that holds
            // it.
            StandinDevice.Print("email to=" + string.Join(",", message.To) + " subject=" + message.Subject);
            return Task.CompletedTask;
        }
    }

    public static class Clipboard
    {
        public static Task SetTextAsync(string text)
        {
            StandinDevice.Print("clipboard " + text);
            return Task.CompletedTask;
        }
    }
}
