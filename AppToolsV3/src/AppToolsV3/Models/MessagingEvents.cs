/*
 * Holds the app-wide message channels as static MessageEvent instances, each named after its own
 * property via nameof. The static constructor bridges device sources into two of these channels:
 * connectivity changes are re-sent on ConnectivityChanged, and keyboard show and hide on
 * KeyboardChanged. Those bridges exist only once the static constructor has run.
 */
using System.Net.Http;
using AppToolsV3.Api;
using AppToolsV3.Commanding;
using AppToolsV3.Models.Parameters;
using AppToolsV3.Sync;
using AppToolsV3.Views.Navigation.PageTransitions;
using Forms9Patch;
using P42.Utils;
using Xamarin.Essentials;
using Xamarin.Forms;


namespace AppToolsV3.Models
{
    public static class MessagingEvents
    {
        /// <summary>
        /// The body is empty on purpose: calling any static member makes the runtime run the static
        /// initializers and constructor first, so calling Init hooks up the connectivity and
        /// keyboard handlers at a chosen moment.
        /// </summary>
        public static void Init() { }
        public static MessageEvent<object, PageTransition> PageTransitionEvent { get; }
            = new MessageEvent<object, PageTransition>(nameof(PageTransitionEvent));
            
        public static MessageEvent<object> LoginEvent { get; }
            = new MessageEvent<object>(nameof(LoginEvent));
            
        public static MessageEvent<SessionHelper> LogoutEvent { get; }
            = new MessageEvent<SessionHelper>(nameof(LogoutEvent));
            
        public static MessageEvent<Application> StartEvent { get; }
            = new MessageEvent<Application>(nameof(StartEvent));
            
        public static MessageEvent<Application> SleepEvent { get; }
            = new MessageEvent<Application>(nameof(SleepEvent));
            
        public static MessageEvent<Application> ResumeEvent { get; }
            = new MessageEvent<Application>(nameof(ResumeEvent));

        public static MessageEvent<object, ConnectivityChangedEventArgs> ConnectivityChanged { get; }
            = new MessageEvent<object, ConnectivityChangedEventArgs>(nameof(ConnectivityChanged));

        public static MessageEvent<object, KeyboardChangedArgs> KeyboardChanged { get; }
            = new MessageEvent<object, KeyboardChangedArgs>(nameof(KeyboardChanged));

        public static MessageEvent<SyncController> ReloadStartedEvent { get; }
            = new MessageEvent<SyncController>(nameof(ReloadStartedEvent));

        public static MessageEvent<SyncController, SyncController.SyncResult> ReloadFinishedEvent { get; }
            = new MessageEvent<SyncController, SyncController.SyncResult>(nameof(ReloadFinishedEvent));

        public static MessageEvent<object> AppIconsLoadedEvent { get; }
            = new MessageEvent<object>(nameof(AppIconsLoadedEvent));

        static MessagingEvents()
        {
            // A fresh object is sent as the sender instead of the platform's sender, so receivers
            // cannot rely on who raised the change.
            Connectivity.ConnectivityChanged += (s, e) => ConnectivityChanged.Send(new object(), e);
            // The height is read from KeyboardService at the moment the Shown event fires.
            KeyboardService.Shown += (sender, args) => KeyboardChanged.Send(new object(), new KeyboardChangedArgs(true, KeyboardService.Height));
            // A hidden keyboard is reported with height -1, so receivers should check IsDisplayed
            // before using KeyboardHeight.
            KeyboardService.Hidden += (sender, args) => KeyboardChanged.Send(new object(), new KeyboardChangedArgs(false, -1));
            KeyboardService.Activate();
        }
    }
}
