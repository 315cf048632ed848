/*
 * Start opens the chosen file, writes a header line and starts the 100 ms timer. Each tick reads
 * the encoder's absolute position and appends the time, the raw counts and the angle as text. Stop
 * halts the timer and closes the file. A failed read, or closing the form, runs the same Stop
 * path.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace QuateTec
{
    /// <summary>
    /// Logs the absolute position with the time, one tab-separated line per sample, to a file the
    /// user picks, from Start to Stop. The lines written are counted on screen.
    /// </summary>
    public partial class AbsPosLoggerForm : Form
    {
        private SSiNCP Encoder;
        private StreamWriter Log;
        private int Lines;

        public AbsPosLoggerForm(SSiNCP Encoder)
        {
            InitializeComponent();
            this.Encoder = Encoder;
        }

        private void Browse__button_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog Dialog = new SaveFileDialog { Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*" })
            {
                if (Dialog.ShowDialog(this) == DialogResult.OK)
                {
                    File__textBox.Text = Dialog.FileName;
                }
            }
        }

        private void Start__button_Click(object sender, EventArgs e)
        {
            if (File__textBox.Text == "")
            {
                MessageBox.Show("Please choose the file to log to.", Text);
                return;
            }
            // The StreamWriter(string) constructor overwrites an existing file. AutoFlush pushes
            // each line to the file as soon as it is written.
            Log = new StreamWriter(File__textBox.Text) { AutoFlush = true };
            Log.WriteLine("Time\tPosition [counts]\tPosition");
            // The counter restarts for each logging session.
            Lines = 0;
            // While Log is open, Start and Browse stay disabled, so the file cannot change and a
            // second writer cannot be opened.
            Start__button.Enabled = Browse__button.Enabled = false;
            Stop__button.Enabled = true;
            Log__timer.Start();
        }

        private void Stop__button_Click(object sender, EventArgs e)
        {
            Log__timer.Stop();
            Log.Close();
            Log = null;
            Start__button.Enabled = Browse__button.Enabled = true;
            Stop__button.Enabled = false;
        }

        private void Log__timer_Tick(object sender, EventArgs e)
        {
            int Counts;
            if (!Encoder.ReadAbsolutePosition(out Counts))
            {
                // Stopping first halts the timer and closes the file before the message box opens;
                // otherwise ticks would keep firing during the box's message loop.
                Stop__button_Click(sender, e);
                MessageBox.Show("Communication with the Encoder was lost.", Text);
                // Close raises FormClosed, which finds Log already null and does nothing more.
                Close();
                return;
            }
            // The counts are converted to degrees with the encoder's resolution, then formatted as
            // text using the resolution in bits.
            Log.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff}\t{1}\t{2}", DateTime.Now, Counts,
                Functions.AP_degreess__2__Text_presentation(Functions.counts_2_degrees((uint)Counts, (uint)Encoder.ResolutionInHumanTerms), (byte)Encoder.ResolutionInBits));
            Lines__label.Text = string.Format("{0} lines logged", ++Lines);
        }

        private void AbsPosLoggerForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Log is non-null only while logging, and Stop__button_Click closes Log without
            // checking it, so it is called only in that case.
            if (Log != null)
            {
                Stop__button_Click(sender, e);
            }
        }
    }
}
