/*
 * Maps an input from MinInput..MaxInput to a progress between 0 and 1. It also produces a result
 * interpolated linearly between MinResult and MaxResult, and raises ProgressChanged each time the
 * pair is recomputed. Repeated inputs at or beyond a bound return the stored pair without raising
 * the event again.
 */
using System;
using Xamarin.Forms.Internals;

namespace AppToolsV3.Helpers
{
    public class ProgressAnimationHelper
    {
        public double Progress { get; private set; }

        public double MinInput { get; }
        public double MaxInput { get; }
        public double MinResult { get; }
        public double MaxResult { get; }

        private readonly double _deltaInput;
        private readonly double _deltaResult;

        /// <summary>
        /// Holds the last computed result. It starts at MinResult, so a first input at or below
        /// MinInput returns (0, MinResult) with no event.
        /// </summary>
        private double _lastResult;

        public event EventHandler<(double progress, double result)> ProgressChanged;
        public ProgressAnimationHelper(double minInput, double maxInput, double minResult, double maxResult)
        {
            MinInput = minInput;
            MaxInput = maxInput;
            _deltaInput = maxInput - minInput;

            MinResult = minResult;
            MaxResult = maxResult;
            _deltaResult = maxResult - minResult;

            _lastResult = MinResult;
        }

        public (double progress, double result) OnInputChanged(double input)
        {
            if (input <= MinInput)
            {

                if (Progress == 0)
                    return (Progress, _lastResult);

                Progress = 0;

            }
            else if (input >= MaxInput)
            {

                if (Progress == 1)
                    return (Progress, _lastResult);

                Progress = 1;

            }
            else
            {
                // For inputs 0..200 and results 10..20, input 50 gives progress 0.25 and result
                // 12.5.
                Progress = ((input - MinInput) / _deltaInput).Clamp(0, 1);
            }

            var result = MinResult + (_deltaResult * Progress);
            _lastResult = result;

            var progressAndResult = (Progress, result);
            ProgressChanged?.Invoke(this, progressAndResult);

            return progressAndResult;
        }
    }
}
