// Stand-in for Forms9Patch.KeyboardService (Forms9Patch package): the soft keyboard. The stand-in
// platform calls Show when an input takes the focus; Hide reports the keyboard hidden.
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

        public static void Show(double height)
        {
            Height = height;
            if (IsActive)
                Shown?.Invoke(null, EventArgs.Empty);
        }

        public static void Hide()
        {
            Height = 0;
            if (IsActive)
                Hidden?.Invoke(null, EventArgs.Empty);
        }
    }
}
