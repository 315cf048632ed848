using System;
using System.Windows.Forms;

namespace QuateTec
{
    /// <summary>
    /// Samples the absolute position and the signal amplitude of the present channel, the given
    /// number of times, and shows their spread: position peak to peak in counts and in degrees,
    /// amplitude range in mV (counts times K).
    /// </summary>
    public partial class JitterTestForm : Form
    {
        private SSiNCP Encoder;
        private double K;
        private int First_Position;
        private long Min_Delta, Max_Delta;
        private double Min_Amplitude, Max_Amplitude;

        public JitterTestForm(SSiNCP Encoder, double K)
        {
            InitializeComponent();
            this.Encoder = Encoder;
            this.K = K;
        }

        private void Start__button_Click(object sender, EventArgs e)
        {
            Start__button.Enabled = Samples__numericUpDown.Enabled = false;
            Test__progressBar.Maximum = (int)Samples__numericUpDown.Value;
            Test__progressBar.Value = 0;
            Sample__timer.Start();
        }

        private void Sample__timer_Tick(object sender, EventArgs e)
        {
            int Position, Sine, Cosine;
            if (!Encoder.ReadAbsolutePosition(out Position) || !Encoder.ReadAnalogChannels(out Sine, out Cosine))
            {
                Sample__timer.Stop();
                MessageBox.Show("Communication with the Encoder was lost.", Text);
                Close();
                return;
            }
            int CPR = Encoder.ResolutionInHumanTerms;
            double Amplitude = Functions.cnt_2_mV(Math.Sqrt(Sine * Sine + Cosine * Cosine), K);
            if (Test__progressBar.Value == 0)
            {
                First_Position = Position;
                Min_Delta = Max_Delta = 0;
                Min_Amplitude = Max_Amplitude = Amplitude;
            }
            // Each position counts from the first one, within half a turn either way, so a
            // spread across the zero point stays a few counts and not a whole turn.
            long Delta = ((long)Position - First_Position + CPR + CPR / 2) % CPR - CPR / 2;
            Min_Delta = Math.Min(Min_Delta, Delta);
            Max_Delta = Math.Max(Max_Delta, Delta);
            Min_Amplitude = Math.Min(Min_Amplitude, Amplitude);
            Max_Amplitude = Math.Max(Max_Amplitude, Amplitude);
            Test__progressBar.Value++;

            Position__label.Text = string.Format("Position peak to peak: {0} counts, {1}°", Max_Delta - Min_Delta,
                Functions.double_2_string(360.0 * (Max_Delta - Min_Delta) / CPR, "N4"));
            Amplitude__label.Text = string.Format("Amplitude: {0} to {1} mV, peak to peak {2} mV",
                Functions.double_2_string(Min_Amplitude, "N1"), Functions.double_2_string(Max_Amplitude, "N1"),
                Functions.double_2_string(Max_Amplitude - Min_Amplitude, "N1"));
            if (Test__progressBar.Value == Test__progressBar.Maximum)
            {
                Sample__timer.Stop();
                Start__button.Enabled = Samples__numericUpDown.Enabled = true;
            }
        }
    }
}
