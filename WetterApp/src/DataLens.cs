/*
 * Holds chart values that ease from their current state toward targets. Update or UpdateDay sets
 * the targets from a filter, FillUpData pads both lists to eight entries, and each Animate call
 * moves the current max, min and values a fraction closer.
 */
using System.Linq;
using SkiaSharp;
using System.Collections.Generic;

namespace WetterApp
{
    public class DataLens
    {
        public float TargetMax { get; set; }
        public float CurrentMax { get; set; }

        public float TargetMin { get; set; }
        public float CurrentMin { get; set; }

        public List<float> TargetVals { get; set; }
        public List<float> CurrentVals { get; set; }

        public int Skip { get; set; }
        public int Take { get; set; }

        public System.Func<IEnumerable<float>> Filter { get; set; }

        public DataLens() { }

        public void Update(int skip, int take, System.Func<IEnumerable<float>> filter)
        {
            Skip = skip;
            Take = take;
            Filter = filter;

            TargetVals = Filter().Skip(Skip).Take(Take).ToList();
            // Max and Min span the whole filtered sequence, not only the skipped and taken window.
            TargetMax = Filter().Max();
            TargetMin = Filter().Min();

            // Zero-filled only on first use, so later updates animate from the previous values.
            if (CurrentVals == null)
                CurrentVals = new List<float>(new float[TargetVals.Count]);

            FillUpData();
        }

        public void UpdateDay(System.Func<IEnumerable<float>> filter)
        {
            Filter = filter;

            TargetVals = Filter().ToList();
            TargetMax = Filter().Max();
            TargetMin = Filter().Min();

            if (CurrentVals == null)
                CurrentVals = new List<float>(new float[TargetVals.Count]);

            FillUpData();
        }

        public void FillUpData()
        {
            while (TargetVals.Count < 8)
                TargetVals.Add(0);

            while (CurrentVals.Count < 8)
                CurrentVals.Add(0);
        }

        public void Animate(float Animin)
        {
            CurrentMax = Lerp(CurrentMax, TargetMax, Animin);
            CurrentMin = Lerp(CurrentMin, TargetMin, Animin);

            // Bounded by both counts, since the two lists may differ in length.
            for (int i = 0; i < CurrentVals.Count && i < TargetVals.Count; i++)
            {
                CurrentVals[i] = Lerp(CurrentVals[i], TargetVals[i], Animin);
            }
        }

        /// <summary>
        /// With f1 = 0, f2 = 10 and by = 0.25, the result is 0 × 0.75 + 10 × 0.25 = 2.5.
        /// </summary>
        public float Lerp(float f1, float f2, float by)
        {
            return f1 * (1 - by) + f2 * by;
        }

    }
}
