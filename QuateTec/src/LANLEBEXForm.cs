using System;
using System.Linq;

namespace QuateTec
{
    /// <summary>
    /// LANLEBEX calibration (and MAA on a tri-speed encoder): the electrical angles of the
    /// channels over a turn are matched with SSiNCP's NM calculations. LANLEBEX is the coarse
    /// channel's shift and MAA the medium channel's, each in its own electrical degrees and
    /// written in counts of that channel's resolution.
    /// </summary>
    public class LANLEBEXForm : Calibration_Step_Form
    {
        private double _LANLEBEX, _MAA;

        internal LANLEBEXForm(SSiNCP Encoder) : base(Encoder)
        {
            Text = Encoder.TriSpeedMode ? "LANLEBEX / MAA calibration" : "LANLEBEX calibration";
        }

        private protected override string Calculate(out string Result)
        {
            // The electrical angle is the angle of the signal once the encoder's offsets are
            // taken off it, in degrees.
            int[] Sine_Offsets = { Encoder.FineSineOffset, Encoder.MediumSineOffset, Encoder.CoarseSineOffset };
            int[] Cosine_Offsets = { Encoder.FineCosineOffset, Encoder.MediumCosineOffset, Encoder.CoarseCosineOffset };
            double[][] EA = new double[Sampler.Channels.Length][];
            for (int i = 0; i < Sampler.Channels.Length; i++)
            {
                int Channel = Array.IndexOf(new[] { "Fine", "Medium", "Coarse" }, Sampler.Channels[i]);
                EA[i] = Sampler.Sine[i].Zip(Sampler.Cosine[i],
                    (S, C) => (Math.Atan2(S - Sine_Offsets[Channel], C - Cosine_Offsets[Channel]) * 180 / Math.PI + 360) % 360).ToArray();
            }

            // The angles go in as degrees, with a resolution of 360 to an electrical turn: the
            // one unit that CalculateLANLEBEXAndMAAUsingNMTwice keeps the same through its passes.
            bool Overflow, Overflow_MAA = false;
            if (Encoder.TriSpeedMode)
                SSiNCP.CalculateLANLEBEXAndMAAUsingNMTwice(false, EA[0], EA[1], EA[2],
                    out _, out _, out _, out _, out _, out _, out _, out Overflow, out Overflow_MAA, out _LANLEBEX, out _MAA,
                    out _, out _, out _, Encoder.FineECR, Encoder.MediumECR, Encoder.CoarseECR, 360, 360, 360, out _, out _);
            else
                SSiNCP.CalculateLANLEBEXUsingNM(false, EA[0], EA[1],
                    out _, out _, out _, out _, out Overflow, out _LANLEBEX,
                    out _, out _, Encoder.FineECR, Encoder.CoarseECR, 360, 360, out _);

            Result = string.Format("LANLEBEX: {0:N2}°\n", _LANLEBEX) +
                (Encoder.TriSpeedMode ? string.Format("MAA: {0:N2}°\n", _MAA) : "");
            return Overflow || Overflow_MAA ? "the channels could not be matched over the turn" : null;
        }

        private protected override bool Write()
        {
            return Encoder.SetParametersToFlashAndRAM(Parameter.LANLEBEX, Functions.DoubleToNearestSignedInt(_LANLEBEX * Encoder.CoarseResolution / 360)) &&
                (!Encoder.TriSpeedMode ||
                Encoder.SetParametersToFlashAndRAM(Parameter.MAA, Functions.DoubleToNearestSignedInt(_MAA * Encoder.MediumResolution / 360)));
        }
    }
}
