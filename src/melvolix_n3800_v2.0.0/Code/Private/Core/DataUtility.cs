using System;

namespace MelviRix.Data.Core
{
    public class DataUtility
    {
        // A scale that covers min..max, rounded outward to the power of ten just below their span.
        public static void CalcScaleMinMax(double min, double max, out double scaleMin, out double scaleMax)
        {
            // Equal bounds give span 0, whose Log10 is negative infinity, so they widen by 1.
            if (min == max)
            {
                min -= 1;
                max += 1;
            }
            // Span 5.03 gives step 1, so -0.83..4.2 becomes -1..5.
            double step = Math.Pow(10, Math.Floor(Math.Log10(max - min)));
            scaleMin = Math.Floor(min / step) * step;
            scaleMax = Math.Ceiling(max / step) * step;
        }
    }
}
