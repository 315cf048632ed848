/*
 * Start locks the range choice and starts a Channels_Sampler, which the form built with its timer,
 * progress bar and the Sampling_Finished callback. For a full turn the button is disabled, so only
 * the sampler can end the run. For a limited section the button becomes Stop. When sampling ends,
 * each channel's sine and cosine samples become radii in mV, checked against the profile's limits
 * for that channel.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace QuateTec
{
    /// <summary>
    /// Mechanical installation verification: while the user turns the shaft, the amplitude
    /// (radius) of every channel is measured and compared with the profile's radius limits.
    /// </summary>
    public partial class AmplitudeCalibrationForm : Form
    {
        private readonly SSiNCP _Encoder;
        private readonly CalibrationProfile _CalibrationProfile;
        private readonly Channels_Sampler _Sampler;

        /// <summary>
        /// Set before the form is shown: the measurement then covers a limited section of a turn
        /// by default, for installations where the shaft cannot turn a whole turn.
        /// </summary>
        internal bool Set_LimitedSection_AsDefault { private get; set; }

        internal AmplitudeCalibrationForm(ref SSiNCP Encoder, CalibrationProfile CalibrationProfile)
        {
            InitializeComponent();
            _Encoder = Encoder;
            _CalibrationProfile = CalibrationProfile;
            // The sampler drives Sampling__timer and Turn__progressBar and reports through
            // Sampling_Finished, where all results are evaluated.
            _Sampler = new Channels_Sampler(Encoder, Sampling__timer, Turn__progressBar, Sampling_Finished);
        }

        private void AmplitudeCalibrationForm_Load(object sender, EventArgs e)
        {
            // As in AutoCalibration_Form: the limited section when asked for, else what the
            // encoder's own auto-calibration is set to.
            if (Set_LimitedSection_AsDefault ||
                (_Encoder.QR__AUTO_CALIBRATION_FLAGS__02__Supported && _Encoder.QR__AutoCalibration_Flags__02 != 0))
                SpecificRotationRadioButton.Checked = true;
            else
                FullRotationRadioButton.Checked = true;
        }

        private void Start__button_Click(object sender, EventArgs e)
        {
            // In limited-section mode the button reads Stop, so a second click ends sampling
            // instead of starting a new run.
            if (_Sampler.IsRunning)
            {
                _Sampler.Stop();
                return;
            }

            Result__label.Text = "";
            Status__label.ForeColor = SystemColors.ControlText;
            // The range stays locked during the measurement, and Sampling_Finished unlocks it.
            MeasurmentRangeGroupBox.Enabled = false;
            if (FullRotationRadioButton.Checked)
            {
                Status__label.Text = "Turn the shaft one full turn";
                Start__button.Enabled = false;
            }
            else
            {
                Status__label.Text = "Turn the shaft over its section, then click \"Stop\"";
                Start__button.Text = "Stop";
            }
            _Sampler.Start(FullRotationRadioButton.Checked);
        }

        private void Sampling_Finished(bool Succeed)
        {
            // The button is restored for both modes, whatever the outcome.
            Start__button.Text = "Start";
            Start__button.Enabled = MeasurmentRangeGroupBox.Enabled = true;

            // An empty first channel counts as a failure, so Min and Max below are never called on
            // its empty array, which would throw.
            if (!Succeed || _Sampler.Sine[0].Count == 0)
            {
                Status__label.ForeColor = Color.Red;
                Status__label.Text = "Reading the encoder failed";
                return;
            }

            bool Passed = true;
            string Result = "";
            for (int i = 0; i < _Sampler.Channels.Length; i++)
            {
                // Each sine/cosine pair gives the radius sqrt(S² + C²) in counts, converted to mV
                // with the profile's K. For example, S = 3000 and C = 4000 give 5000 counts before
                // conversion. The squares are taken in double, so large samples cannot overflow an
                // integer product.
                double[] Radius_mV = _Sampler.Sine[i].Zip(_Sampler.Cosine[i],
                    (S, C) => Functions.cnt_2_mV(Math.Sqrt((double)S * S + (double)C * C), _CalibrationProfile.K)).ToArray();
                uint Minimum, Maximum;
                // Any channel name other than Fine or Medium gets the coarse limits.
                switch (_Sampler.Channels[i])
                {
                    case "Fine":
                        Minimum = _CalibrationProfile.MinimumFineRadius;
                        Maximum = _CalibrationProfile.MaximumFineRadius;
                        break;
                    case "Medium":
                        Minimum = _CalibrationProfile.MinimumMediumRadius;
                        Maximum = _CalibrationProfile.MaximumMediumRadius;
                        break;
                    default:
                        Minimum = _CalibrationProfile.MinimumCoarseRadius;
                        Maximum = _CalibrationProfile.MaximumCoarseRadius;
                        break;
                }
                // Both limits are inclusive. A single sample outside them fails the channel, and
                // through the &= below, the whole test.
                bool Channel_Passed = Radius_mV.Min() >= Minimum && Radius_mV.Max() <= Maximum;
                Passed &= Channel_Passed;
                // N0 rounds only the displayed values. A minimum radius of 999.6 mV against a
                // limit of 1000 shows as 1,000 yet is marked FAIL.
                Result += string.Format("{0}: {1:N0} ... {2:N0} mV (limits {3} ... {4} mV) {5}\n",
                    _Sampler.Channels[i], Radius_mV.Min(), Radius_mV.Max(), Minimum, Maximum, Channel_Passed ? "PASS" : "FAIL");
            }
            Result__label.Text = Result;

            // Green and Passed appear only when every channel stayed within its limits.
            Status__label.ForeColor = Passed ? Color.Green : Color.Red;
            Status__label.Text = Passed ? "Passed" : "Failed: amplitude out of limits, check the mechanical installation";
        }
    }
}
