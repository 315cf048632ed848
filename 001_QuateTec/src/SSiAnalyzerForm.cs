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

            LissajousForm = new LissajousForm(Encoder, Profile.K, MainForm.ZedGraphsBackGroundColor) { MdiParent = this, Location = new Point(0, 0) };
            EAForm = new EAForm(MainForm.ZedGraphsBackGroundColor) { MdiParent = this, StartPosition = FormStartPosition.Manual, Location = new Point(LissajousForm.Width, 0) };
            SettingsForm = new SettingsForm(this, Encoder, Profile.EncoderType) { MdiParent = this, StartPosition = FormStartPosition.Manual, Location = new Point(LissajousForm.Width, EAForm.Height) };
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
            LissajousForm.Show();
            EAForm.Show();
            // SettingsForm opens with Fine selected.
            ChangeMode("Fine");
            SettingsForm.Show();
            Sample__timer.Start();
        }

        /// <summary>
        /// Switches the encoder to the channel, "Fine", "Medium" or "Coarse", and restarts both
        /// plots with that channel's nominal radii and offsets.
        /// </summary>
        public void ChangeMode(string Mode)
        {
            bool Changed;
            this.Mode = Mode;
            switch (Mode)
            {
                case "Medium":
                    Changed = Encoder.ChangeToMedium();
                    LissajousForm.MaximumNominal = Profile.MaximumMediumRadius;
                    LissajousForm.MinimumNominal = Profile.MinimumMediumRadius;
                    SineOffset = Encoder.MediumSineOffset;
                    CosineOffset = Encoder.MediumCosineOffset;
                    break;
                case "Coarse":
                    Changed = Encoder.ChangeToCoarse();
                    LissajousForm.MaximumNominal = Profile.MaximumCoarseRadius;
                    LissajousForm.MinimumNominal = Profile.MinimumCoarseRadius;
                    SineOffset = Encoder.CoarseSineOffset;
                    CosineOffset = Encoder.CoarseCosineOffset;
                    break;
                default:
                    // A fine-only encoder refuses the switch; it has no other channel.
                    Changed = Encoder.APMode == APMode.FineOnly || Encoder.ChangeToFine();
                    LissajousForm.MaximumNominal = Profile.MaximumFineRadius;
                    LissajousForm.MinimumNominal = Profile.MinimumFineRadius;
                    SineOffset = Encoder.FineSineOffset;
                    CosineOffset = Encoder.FineCosineOffset;
                    break;
            }
            if (!Changed)
            {
                MessageBox.Show("Failed to change the channel to " + Mode + ".", Text);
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
