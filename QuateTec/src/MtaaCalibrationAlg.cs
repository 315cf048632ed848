using System;

namespace QuateTec
{
    /// <summary>
    /// MTAA is the single-turn angle of the middle of the multi-turn counter's zero state (the
    /// counter taken modulo 3), in fine counts (FineECR * 2^15 a turn), on the shaft itself:
    /// before the user zero point and before reverse rotation. MtCalibrationForm records where
    /// the counter enters that state once turning one way and once the other way; halfway
    /// between the two lies its middle, whatever the counter's hysteresis.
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
