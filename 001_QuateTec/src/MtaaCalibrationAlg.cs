using System;

namespace QuateTec
{
    /// <summary>
    /// MTAA is the single-turn angle at which the multi-turn counter steps, in fine counts
    /// (FineECR * 2^15 a turn), taken on the shaft itself: before the user zero point and before
    /// reverse rotation. MtCalibrationForm records the position where the counter enters zero
    /// once in each direction; the two differ by the counter's hysteresis, and the step itself
    /// lies halfway between them.
    /// </summary>
    internal static class MtaaCalibrationAlg
    {
        /// <summary>
        /// ap0 and ap1 are positions as ReadAbsolutePosition gives them, reducedResolution counts
        /// a turn; UZP is the user zero point, whose single-turn part is in the same counts.
        /// </summary>
        internal static uint CalculateMtaa(int ap0, int ap1, uint UZP, uint FineECR, int reducedResolution, bool reverseRotation)
        {
            // The midpoint is taken the short way round: 4000 and 100 of 4096 lie 196 counts
            // apart across zero, so their midpoint is 4098, that is 2.
            if (Math.Abs(ap0 - ap1) > reducedResolution / 2)
            {
                if (ap0 < ap1)
                    ap0 += reducedResolution;
                else
                    ap1 += reducedResolution;
            }
            double midpoint = (ap0 + ap1) / 2.0;

            // The encoder reports the shaft angle less the UZP, mirrored when reverse rotation is
            // on; undoing both gives the angle on the shaft.
            double shaft = (midpoint + UZP % (uint)reducedResolution) % reducedResolution;
            if (reverseRotation)
                shaft = (reducedResolution - shaft) % reducedResolution;

            double fineCountsPerTurn = FineECR * Math.Pow(2, 15);
            return Functions.DoubleToNearestUnsignedInt(shaft * fineCountsPerTurn / reducedResolution) % (uint)fineCountsPerTurn;
        }
    }
}
