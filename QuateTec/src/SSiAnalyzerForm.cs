using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuateTec
{
    /// <summary>
    /// Signal analyzer: hosts the Lissajous, electric-angle and settings windows. A timer reads
    /// the selected channel's sine and cosine into the Lissajous plot (less the stored offsets
    /// while offsets compensation is on) and the encoder's electric angle into the trend.
    /// </summary>
    public partial class SSiAnalyzerForm : Form
    {
        private SSiNCP Encoder;
        private CalibrationProfile Profile;
        /// <summary>
        /// SettingsForm clears this plot after it changes the amplitude.
        /// </summary>
        internal LissajousForm LissajousForm;
        private EAForm EAForm;
        private SettingsForm SettingsForm;
        private string Mode;
        private int SineOffset, CosineOffset;
        private bool Use_OffsetsCompensation;
        private bool GridON = true;

        public SSiAnalyzerForm(SSiNCP Encoder, CalibrationProfile Profile)
        {
            InitializeComponent();
            this.Encoder = Encoder;
            this.Profile = Profile;

            // The windows close only with the analyzer: the sampling and SettingsForm use all three.
            LissajousForm = new LissajousForm(Encoder, Profile.K, MainForm.ZedGraphsBackGroundColor) { MdiParent = this, ControlBox = false };
            EAForm = new EAForm(MainForm.ZedGraphsBackGroundColor) { MdiParent = this, ControlBox = false, StartPosition = FormStartPosition.Manual };
            SettingsForm = new SettingsForm(this, Encoder, Profile.EncoderType) { MdiParent = this, ControlBox = false, StartPosition = FormStartPosition.Manual };
            // SettingsForm opens with the grid on.
            LissajousForm.GridON = EAForm.GridON = GridON;
            // SettingsForm reports the offsets compensation state as it loads.
            SettingsForm.Set_OffsetsCompensation(Set_OffsetsCompensation);

            LissajousForm.Fine_Sine__label.Text = Offset_mV(Encoder.FineSineOffset);
            LissajousForm.Fine_Cosine__label.Text = Offset_mV(Encoder.FineCosineOffset);
            LissajousForm.Medium_Sine__label.Text = Offset_mV(Encoder.MediumSineOffset);
            LissajousForm.Medium_Cosine__label.Text = Offset_mV(Encoder.MediumCosineOffset);
            LissajousForm.Coarse_Sine__label.Text = Offset_mV(Encoder.CoarseSineOffset);
            LissajousForm.Coarse_Cosine__label.Text = Offset_mV(Encoder.CoarseCosineOffset);
        }

        private string Offset_mV(int Counts)
        {
            return Functions.double_2_string(Functions.cnt_2_mV(Counts, Profile.K), "N2");
        }

        private void SSiAnalyzerForm_Load(object sender, EventArgs e)
        {
            // Each window is placed once the one before it is shown, at its final size: the
            // Lissajous on the left, the electric angle and the settings below it on the right.
            LissajousForm.Show();
            EAForm.Location = new Point(LissajousForm.Width, 0);
            EAForm.Show();
            SettingsForm.Location = new Point(LissajousForm.Width, EAForm.Height);
            // SettingsForm opens with Fine selected.
            ChangeMode("Fine");
            SettingsForm.Show();
            ClientSize = new Size(LissajousForm.Width + Math.Max(EAForm.Width, SettingsForm.Width) + 4,
                                  Math.Max(LissajousForm.Height, EAForm.Height + SettingsForm.Height) + 4);
            Sample__timer.Start();
        }

        /// <summary>
        /// Switches the encoder to the channel, "Fine", "Medium" or "Coarse", and restarts both
        /// plots with that channel's nominal radii and offsets.
        /// </summary>
        public void ChangeMode(string Mode)
        {
            bool Changed = Mode switch
            {
                "Medium" => Encoder.ChangeToMedium(),
                "Coarse" => Encoder.ChangeToCoarse(),
                // A fine-only encoder refuses the switch; it has no other channel.
                _ => Encoder.APMode == APMode.FineOnly || Encoder.ChangeToFine(),
            };
            if (!Changed)
            {
                // The encoder stays on its channel, and so do the plots.
                MessageBox.Show("Failed to change the channel to " + Mode + ".", Text);
                return;
            }
            this.Mode = Mode;
            switch (Mode)
            {
                case "Medium":
                    LissajousForm.MaximumNominal = Profile.MaximumMediumRadius;
                    LissajousForm.MinimumNominal = Profile.MinimumMediumRadius;
                    SineOffset = Encoder.MediumSineOffset;
                    CosineOffset = Encoder.MediumCosineOffset;
                    break;
                case "Coarse":
                    LissajousForm.MaximumNominal = Profile.MaximumCoarseRadius;
                    LissajousForm.MinimumNominal = Profile.MinimumCoarseRadius;
                    SineOffset = Encoder.CoarseSineOffset;
                    CosineOffset = Encoder.CoarseCosineOffset;
                    break;
                default:
                    LissajousForm.MaximumNominal = Profile.MaximumFineRadius;
                    LissajousForm.MinimumNominal = Profile.MinimumFineRadius;
                    SineOffset = Encoder.FineSineOffset;
                    CosineOffset = Encoder.FineCosineOffset;
                    break;
            }
            ClearGraphs();
        }

        public void GridChange()
        {
            GridON = !GridON;
            LissajousForm.GridON = EAForm.GridON = GridON;
        }

        private void Set_OffsetsCompensation(bool Use_OffsetsCompensation)
        {
            this.Use_OffsetsCompensation = Use_OffsetsCompensation;
            ClearGraphs();
        }

        private void ClearGraphs()
        {
            LissajousForm.ClearLissajous();
            LissajousForm.zedGraphControl.GraphPane.Title.Text = Mode + (Use_OffsetsCompensation ? ", offsets compensated" : "");
            EAForm.ClearEAGraph();
        }

        private void Sample__timer_Tick(object sender, EventArgs e)
        {
            int Sine, Cosine, ElectricAngle;
            if (!Encoder.ReadAnalogChannels(out Sine, out Cosine) || !Encoder.ReadElectricAngle(out ElectricAngle))
            {
                Sample__timer.Stop();
                MessageBox.Show("Communication with the Encoder was lost.", Text);
                Close();
                return;
            }
            if (Use_OffsetsCompensation)
            {
                Sine -= SineOffset;
                Cosine -= CosineOffset;
            }
            LissajousForm.AddPoint(Cosine, Sine);

            // The electric angle counts a full electrical period in the channel resolution.
            double EA = 360.0 * ElectricAngle / Encoder.FineBinaryResolution;
            EAForm.AddPoint((float)EA);
            EAForm.Current_EAvalue__label.Text = Functions.double_2_string(EA, "N2") + " °";
        }
    }
}
