using System;

namespace TorvoTro
{
    /// <summary>
    /// Calculates current HRC and new average HRC
    /// </summary>
    public class HRC
    {
        private const long classId = 24;

        private const int totalSize = 200;

        /// <summary>
        /// Compute HRC from R-R intervals as the sum of the absolute differences of successive R-R intervals.
        /// </summary>
        /// <param name="rrIntervals">The R-R intervals, in ms</param>
        /// <param name="percent">True to return as a percent.</param>
        /// <returns>The calculated HRC.</returns>
        public double ComputeHrc(int[] rrIntervals, bool percent)
        {
            // The sum is taken over Length - 1 differences, so an empty or single-element array
            // returns 0.
            double returndData = 0.0;

            for (int i = 1; i < rrIntervals.Length; ++i)
            {
                returndData += Math.Abs(rrIntervals[i] - rrIntervals[i - 1]);
            }
            if (percent)
            {
                // Dividing by Length and 1024 then multiplying by 100 expresses the mean step as a
                // percent of 1024 ms; for 200 intervals summing to 20480, the result is 20480 /
                // 200 / 1024 * 100 = 10.
                returndData = (returndData / rrIntervals.Length) / 1024 * 100;
            }
            return returndData;
        }
    }
}
