// Stand-in for the entry point an Android build generates for the app (added by stubs/Android/Android.targets):
// it starts the activity marked MainLauncher on the stand-in phone.
internal static class AndroidEntry
{
    static int Main() => Android.App.Launcher.Run(typeof(AndroidEntry).Assembly);
}
