// Stand-in for Forms9Patch.KeyboardService (Forms9Patch package): the soft keyboard. The stand-in phone
// takes text without a soft keyboard, so Shown never fires and Height stays 0; Hide reports the
// keyboard hidden once the service is active.
using System;

namespace Forms9Patch
{
    public static class KeyboardService
    {
        public static event EventHandler Shown;
        public static event EventHandler Hidden;

        public static double Height { get; private set; }

        static bool IsActive;

        public static void Activate()
        {
            IsActive = true;
        }

        public static void Hide()
        {
            Height = 0;
            if (IsActive)
                Hidden?.Invoke(null, EventArgs.Empty);
        }
    }
}
