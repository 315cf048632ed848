/*
 * Shows an encoder's calibration offsets and two angle values side by side, before and after
 * calibration. The caller must set Encoder, CalibrationProfile and the *_Before counts before the
 * form loads. Load then reads the "after" values straight from the encoder. Offsets are raw counts
 * turned into millivolts with the profile's K. Angles are counts scaled by 360 over a resolution.
 * The medium and MAA rows are only active in tri-speed mode.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace QuateTec.EEE_C__Auto_Calibration
{
    public partial class AutoCalibration_Result__Form : Form
    {
        /// <summary>
        /// Load dereferences this without a null check, so it must be set before the form is shown.
        /// </summary>
        SSiNCP _Encoder;
        /// <summary>
        /// Supplies K, the counts-to-millivolt factor used for every offset row.
        /// </summary>
        private CalibrationProfile _CalibrationProfile;

        /// <summary>
        /// Raw counts captured by the caller before calibration; any field left unset displays as a
        /// converted zero.
        /// </summary>
        public int Fine_Sine_offset_Before = 0;
        public int Fine_Cosine_offset_Before = 0;
        public int Medium_Sine_offset_Before = 0;
        public int Medium_Cosine_offset_Before = 0;
        public int Coarse_Sine_offset_Before = 0;
        public int Coarse_Cosine_offset_Before = 0;
        public int LANLEBEX_Before = 0;
        public int MAA_Before = 0;

        /// <summary>
        /// Write-only, so the form cannot hand the encoder back out.
        /// </summary>
        public SSiNCP Encoder
        {
            set
            {
                this._Encoder = value;
            }
        }

        public CalibrationProfile CalibrationProfile
        {
            set
            {
                this._CalibrationProfile = value;
            }
        }

        /// <summary>
        /// A fixed 3D border and no minimize or maximize buttons keep the results window at its
        /// designed size.
        /// </summary>
        public AutoCalibration_Result__Form()
        {
            InitializeComponent();
            this.ShowIcon = false;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
        }

        private void AutoCalibration_Result__Form_Load(object sender, EventArgs e)
        {
            double K = _CalibrationProfile.K;
            bool Tri_Speed = _Encoder.TriSpeedMode;

            // These rows are disabled when not in tri-speed mode. Their text is then never
            // written, so the after labels keep the designer's "N/A" and the before labels stay
            // blank.
            Label[] Process_IDLE_Labels = new Label[] { MediumSineOffsetTitle_label, MediumSineBeforeLabel, MediumSineAfterLabel, 
                                                        MediumCosineOffsetTitle_label, MediumCosineBeforeLabel, MediumCosineAfterLabel, 
                                                        MAA_title__label, MAABeforeLabel, MAAAfterLabel };
            foreach (Label lbl in Process_IDLE_Labels) lbl.Enabled = Tri_Speed;

            //  > Before calibration
            FineSineBeforeLabel.Text = Functions.double_2_string(Functions.cnt_2_mV(Fine_Sine_offset_Before, K), "N2");
            FineCosineBeforeLabel.Text = Functions.double_2_string(Functions.cnt_2_mV(Fine_Cosine_offset_Before, K), "N2");
            if (Tri_Speed)
            {
                MediumSineBeforeLabel.Text = Functions.double_2_string(Functions.cnt_2_mV(Medium_Sine_offset_Before, K), "N2");
                MediumCosineBeforeLabel.Text = Functions.double_2_string(Functions.cnt_2_mV(Medium_Cosine_offset_Before, K), "N2");
            }
            CoarseSineBeforeLabel.Text = Functions.double_2_string(Functions.cnt_2_mV(Coarse_Sine_offset_Before, K), "N2");
            CoarseCosineBeforeLabel.Text = Functions.double_2_string(Functions.cnt_2_mV(Coarse_Cosine_offset_Before, K), "N2");

            // For example, with 256 counts and a CoarseResolution of 4096, this is 256 * 360 /
            // 4096 = 22.5 before formatting.
            LANLEBEXBeforeLabel.Text = Functions.double_2_string((double)LANLEBEX_Before * 360.0 / (double)_Encoder.CoarseResolution, "N2");
            if (Tri_Speed) MAABeforeLabel.Text = Functions.double_2_string((double)MAA_Before * 360.0 / (double)_Encoder.MediumResolution, "N2");

            //  > After calibration
            FineSineAfterLabel.Text = Functions.double_2_string(Functions.cnt_2_mV(_Encoder.FineSineOffset, K), "N2");
            FineCosineAfterLabel.Text = Functions.double_2_string(Functions.cnt_2_mV(_Encoder.FineCosineOffset, K), "N2");
            if (Tri_Speed)
            {
                MediumSineAfterLabel.Text = Functions.double_2_string(Functions.cnt_2_mV(_Encoder.MediumSineOffset, K), "N2");
                MediumCosineAfterLabel.Text = Functions.double_2_string(Functions.cnt_2_mV(_Encoder.MediumCosineOffset, K), "N2");
            }
            CoarseSineAfterLabel.Text = Functions.double_2_string(Functions.cnt_2_mV(_Encoder.CoarseSineOffset, K), "N2");
            CoarseCosineAfterLabel.Text = Functions.double_2_string(Functions.cnt_2_mV(_Encoder.CoarseCosineOffset, K), "N2");

            LANLEBEXAfterLabel.Text = Functions.double_2_string((double)_Encoder.LANLEBEX * 360 / (double)_Encoder.CoarseResolution, "N2");
            if (Tri_Speed) MAAAfterLabel.Text = Functions.double_2_string((double)_Encoder.MAA * 360 / (double)_Encoder.MediumResolution, "N2");
        }
    }
}
