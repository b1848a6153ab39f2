/*
 * Counts taps and invokes a callback once the required number arrive, each within the tolerance of
 * the one before. A slower tap starts a new count at one.
 */
using System;

namespace AppToolsV3.Helpers
{
    public class TapGestureHelper
    {
        DateTime? LastTap;
        byte _numberOfTaps;

        readonly int _numberOfTapsRequired;
        readonly TimeSpan _tolerance;
        readonly Action _onTapped;
        public TapGestureHelper(int numberOfTapsRequired, TimeSpan tolerance, Action onTapped)
        {
            _numberOfTapsRequired = numberOfTapsRequired;
            _tolerance = tolerance;
            _onTapped = onTapped;
        }



        public void Tap()
        {

            // With 3 taps required and a 300 ms tolerance, taps at 0, 200 and 350 ms fire on the
            // third tap and reset the count to 0. With 1 required, every tap fires.
            if (LastTap == null || (StaticValues.DateTimeNow - LastTap) < _tolerance)
            {

                if (_numberOfTaps == (_numberOfTapsRequired - 1))
                {
                    _onTapped?.Invoke();
                    _numberOfTaps = 0;
                    LastTap = null;
                }
                else
                {
                    _numberOfTaps++;
                    LastTap = StaticValues.DateTimeNow;
                }


            }
            else
            {
                _numberOfTaps = 1;
                LastTap = StaticValues.DateTimeNow;
            }

        }
    }
}
