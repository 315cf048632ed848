using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuateTec
{
    /// <summary>
    /// A step of the full calibration (OffsetsForm, LANLEBEXForm): Start samples every channel
    /// over a full turn, the step works out its result and checks it, and Apply writes it to the
    /// encoder and closes with OK; Cancel closes with Cancel and writes nothing.
    /// </summary>
    public abstract partial class Calibration_Step_Form : Form
    {
        private protected readonly SSiNCP Encoder;
        private protected readonly Channels_Sampler Sampler;

        private protected Calibration_Step_Form(SSiNCP Encoder)
        {
            InitializeComponent();
            this.Encoder = Encoder;
            Sampler = new Channels_Sampler(Encoder, Sampling__timer, Turn__progressBar, Sampling_Finished);
        }

        internal string ApplyButton_Text { set { Apply__button.Text = value; } }

        /// <summary>
        /// Works out the result from the samples into the lines shown to the user; returns null
        /// when it may be written, else why not.
        /// </summary>
        private protected abstract string Calculate(out string Result);

        /// <summary>
        /// Writes the result to the encoder; false when the encoder refused.
        /// </summary>
        private protected abstract bool Write();

        private void Start__button_Click(object sender, EventArgs e)
        {
            Start__button.Enabled = Apply__button.Enabled = false;
            Result__label.Text = "";
            Status__label.ForeColor = SystemColors.ControlText;
            Status__label.Text = "Turn the shaft one full turn";
            Sampler.Start(true);
        }

        private void Sampling_Finished(bool Succeed)
        {
            Start__button.Enabled = true;
            if (!Succeed)
            {
                Status__label.ForeColor = Color.Red;
                Status__label.Text = "Reading the encoder failed";
                return;
            }

            string Result;
            string Failure = Calculate(out Result);
            Result__label.Text = Result;
            Apply__button.Enabled = null == Failure;
            Status__label.ForeColor = null == Failure ? Color.Green : Color.Red;
            Status__label.Text = null == Failure ? "Click \"" + Apply__button.Text + "\" to write it to the encoder" : "Failed: " + Failure;
        }

        private void Apply__button_Click(object sender, EventArgs e)
        {
            // The backup copy is kept beside the working one; the service mode also re-reads the
            // encoder's properties.
            if (!Write() || !Encoder.ServiceMode(ServiceModeOptions.SaveOffsetsAndLANLEBEXToBackUpMemory))
            {
                Status__label.ForeColor = Color.Red;
                Status__label.Text = "Writing to the encoder failed";
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
