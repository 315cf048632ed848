using System;
using System.Linq;

namespace QuateTec
{
    /// <summary>
    /// Offsets calibration: the offsets of the sine and cosine of every channel, that is where
    /// their circle is centred (SSiNCP.CalculateOffsets), checked against the profile's offset
    /// limits. They are in the counts of the analog channels; the encoder takes them off its
    /// signals.
    /// </summary>
    public class OffsetsForm : Calibration_Step_Form
    {
        private readonly CalibrationProfile _CalibrationProfile;
        private int[] _Sine_Offsets, _Cosine_Offsets;

        /// <summary>
        /// Full_Calibration_Step: the dialog is a step of the full calibration, and Apply goes on
        /// to the next step.
        /// </summary>
        internal OffsetsForm(SSiNCP Encoder, CalibrationProfile CalibrationProfile, bool Full_Calibration_Step) : base(Encoder)
        {
            _CalibrationProfile = CalibrationProfile;
            Text = "Offsets calibration";
            if (Full_Calibration_Step)
                ApplyButton_Text = "Apply and continue";
        }

        private protected override string Calculate(out string Result)
        {
            bool Passed = true;
            Result = "";
            _Sine_Offsets = new int[Sampler.Channels.Length];
            _Cosine_Offsets = new int[Sampler.Channels.Length];
            for (int i = 0; i < Sampler.Channels.Length; i++)
            {
                // CalculateOffsets gives the shift that centres the samples, the offset with its
                // sign turned.
                double Sine_Shift, Cosine_Shift, Radius;
                SSiNCP.CalculateOffsets(
                    Sampler.Sine[i].Select(S => (double)S).ToArray(),
                    Sampler.Cosine[i].Select(C => (double)C).ToArray(),
                    0.5,
                    out Sine_Shift, out Cosine_Shift, out Radius);
                double Sine_Offset = -Sine_Shift, Cosine_Offset = -Cosine_Shift;
                _Sine_Offsets[i] = Functions.DoubleToNearestSignedInt(Sine_Offset);
                _Cosine_Offsets[i] = Functions.DoubleToNearestSignedInt(Cosine_Offset);

                uint Limit = "Fine" == Sampler.Channels[i] ? _CalibrationProfile.FineOffsetLimit__mV
                    : "Medium" == Sampler.Channels[i] ? _CalibrationProfile.MediumOffsetLimit__mV
                    : _CalibrationProfile.CoarseOffsetLimit__mV;
                double Sine_mV = Functions.cnt_2_mV(Sine_Offset, _CalibrationProfile.K);
                double Cosine_mV = Functions.cnt_2_mV(Cosine_Offset, _CalibrationProfile.K);
                bool Channel_Passed = Math.Abs(Sine_mV) <= Limit && Math.Abs(Cosine_mV) <= Limit;
                Passed &= Channel_Passed;
                Result += string.Format("{0}: sine {1:N1} mV, cosine {2:N1} mV (limit {3} mV) {4}\n",
                    Sampler.Channels[i], Sine_mV, Cosine_mV, Limit, Channel_Passed ? "PASS" : "FAIL");
            }
            return Passed ? null : "offsets out of limits, check the mechanical installation";
        }

        private protected override bool Write()
        {
            for (int i = 0; i < Sampler.Channels.Length; i++)
            {
                Parameter Sine = "Fine" == Sampler.Channels[i] ? Parameter.FineSineOffset
                    : "Medium" == Sampler.Channels[i] ? Parameter.MediumSineOffset : Parameter.CoarseSineOffset;
                Parameter Cosine = "Fine" == Sampler.Channels[i] ? Parameter.FineCosineOffset
                    : "Medium" == Sampler.Channels[i] ? Parameter.MediumCosineOffset : Parameter.CoarseCosineOffset;
                if (!Encoder.SetParametersToFlashAndRAM(Sine, _Sine_Offsets[i]) ||
                    !Encoder.SetParametersToFlashAndRAM(Cosine, _Cosine_Offsets[i]))
                    return false;
            }
            return true;
        }
    }
}
