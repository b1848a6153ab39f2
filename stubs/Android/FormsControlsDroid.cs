// Stand-in for the Android half of FormsControls (FormsControls.Droid.Main): started by the head with its activity.
using Android.App;

namespace FormsControls.Droid
{
    public static class Main
    {
        public static Activity Activity { get; private set; }

        public static void Init(Activity activity) => Activity = activity;
    }
}
