using System;
using System.Windows.Forms;

namespace QuateTec
{
    /// <summary>
    /// Shows the live absolute position of the encoder named by its catalog name, in counts, in
    /// the configured units and on the dial (0° at the top, clockwise).
    /// </summary>
    public partial class AbsPosVerifForm : Form
    {
        private SSiNCP Encoder;

        public AbsPosVerifForm(SSiNCP Encoder, string catName)
        {
            InitializeComponent();
            this.Encoder = Encoder;
            CatName__label.Text = catName;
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
            double Degrees = Functions.counts_2_degrees((uint)Counts, (uint)Encoder.ResolutionInHumanTerms);
            Position__label.Text = string.Format("Position: {0} counts, {1}", Counts,
                Functions.AP_degreess__2__Text_presentation(Degrees, (byte)Encoder.ResolutionInBits));
            Dial__arrow.UpdateAngle(Degrees, 0);
        }
    }
}
