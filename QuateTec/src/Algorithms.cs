/*
 * Scores how round a set of measurements is by comparing their spread to their midpoint, and
 * reports whether that score beats a threshold.
 */
using System;
using System.Linq;

namespace QuateTec
{
    static class Algorithms
    {
        /// <summary>
        /// 判断某个点集合是否符合圆度
        /// </summary>
        public static Boolean IsCircle(Double[] Data, Double K, Double Percentage, out Double OutPercentage)
        {
            Double RefValue = (Data.Max() + Data.Min()) / 2 * K * 1000;
            Double Max = Data.Max() * K * 1000;
            Double Min = Data.Min() * K * 1000;
            // K and 1000 scale every term alike and cancel; e.g. max 10, min 9 gives 100 -
            // 1/9.5*100 ≈ 89.47.
            Double percentage = 100 - ((Max - Min) / RefValue * 100);
            OutPercentage = percentage;
            // A score equal to the threshold returns false.
            if (percentage > Percentage)
            {
                return true;
            }
            return false;
        }
    }
}
