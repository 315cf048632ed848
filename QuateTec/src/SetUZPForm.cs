using System;
using System.Windows.Forms;

namespace QuateTec
{
    /// <summary>
    /// Shows the live absolute position. Apply makes the present position the user zero point
    /// (UZP register) and returns OK; Cancel returns Cancel and writes nothing.
    /// </summary>
    public partial class SetUZPForm : Form
    {
        private SSiNCP Encoder;

        public SetUZPForm(SSiNCP Encoder)
        {
            InitializeComponent();
            this.Encoder = Encoder;
        }

        private void Position__timer_Tick(object sender, EventArgs e)
        {
            int Counts;
            if (!Encoder.ReadAbsolutePosition(out Counts))
            {
                Position__timer.Stop();
                MessageBox.Show("Communication with the Encoder was lost.", Text);
                Close();
                return;
            }
            Position__label.Text = string.Format("Position: {0} counts, {1}", Counts,
                Functions.AP_degreess__2__Text_presentation(Functions.counts_2_degrees((uint)Counts, (uint)Encoder.ResolutionInHumanTerms), (byte)Encoder.ResolutionInBits));
        }

        private void Apply__button_Click(object sender, EventArgs e)
        {
            Position__timer.Stop();
            int Counts;
            // The position counts from the present zero point, so the new zero point is the one
            // stored now moved on by the present position, within one turn.
            if (Encoder.ReadAbsolutePosition(out Counts) &&
                Encoder.SetParametersToFlashAndRAM(Parameter.UZP, (int)((Encoder.UZP + (long)Counts) % Encoder.ResolutionInHumanTerms)))
            {
                DialogResult = DialogResult.OK;
                return;
            }
            MessageBox.Show("Failed to set the user zero point.", Text);
            Position__timer.Start();
        }
    }
}
