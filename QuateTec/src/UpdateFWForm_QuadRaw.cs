using System;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace QuateTec
{
    /// <summary>
    /// Firmware update of QuadRaw encoders (FW 4.x, 5.x and 7.0): the user picks the flash applet
    /// and the firmware image, and Burn runs QuadRawFWUpdater on a worker thread, its progress,
    /// status and completion shown here. The caller power-cycles and reconnects the encoder once
    /// the dialog closes after a burn.
    /// </summary>
    public partial class UpdateFWForm_QuadRaw : Form
    {
        internal NetCom.IEncoderBridge EncoderBridge { private get; set; }
        internal double FirmwareVersion { private get; set; }
        internal uint FirmwareRevision { private get; set; }
        internal NetCom.NanoMIC NanoMIC { private get; set; }
        internal NetCom.IMIC_Communication ParentConnection { private get; set; }

        /// <summary>
        /// Set by Burn, whether or not the update succeeds.
        /// </summary>
        internal bool WasBurnButtonPressed { get; private set; }

        /// <summary>
        /// Burns only the first 64 KiB of the image (QuadRawFWUpdater's partial burn).
        /// </summary>
        internal bool IsFasterBurn { get { return FasterBurn__checkBox.Checked; } }

        public UpdateFWForm_QuadRaw()
        {
            InitializeComponent();
        }

        private void UpdateFWForm_QuadRaw_Load(object sender, EventArgs e)
        {
            Current_FW__label.Text = string.Format("Encoder FW {0}.{1}", FirmwareVersion, FirmwareRevision);
        }

        private void Applet__button_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == openFileDialog.ShowDialog())
                Applet__textBox.Text = openFileDialog.FileName;
        }

        private void FW_File__button_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == openFileDialog.ShowDialog())
                FW_File__textBox.Text = openFileDialog.FileName;
        }

        private void File__textBox_TextChanged(object sender, EventArgs e)
        {
            BurnButton.Enabled = File.Exists(Applet__textBox.Text) && File.Exists(FW_File__textBox.Text);
        }

        private void BurnButton_Click(object sender, EventArgs e)
        {
            WasBurnButtonPressed = true;
            // Nothing may be changed, and the dialog may not be closed, until the burn ends.
            Applet__textBox.Enabled = Applet__button.Enabled = FW_File__textBox.Enabled = FW_File__button.Enabled = false;
            FasterBurn__checkBox.Enabled = BurnButton.Enabled = ControlBox = false;
            Status__label.Text = "Do not close the program or power down the encoder until the update ends";

            QuadRawFWUpdater Updater = new QuadRawFWUpdater(
                Progress => BeginInvoke((Action)(() => progressBar1.Value = Math.Min(progressBar1.Maximum, Progress))),
                Status => BeginInvoke((Action)(() => Progress__richTextBox.AppendText(Status))),
                Success => BeginInvoke((Action)(() =>
                {
                    Status__label.ForeColor = Success ? Color.Green : Color.Red;
                    Status__label.Text = Success ? "Update complete: the encoder is restarted when this window closes" : "Update failed";
                })));
            string Applet = Applet__textBox.Text, Image = FW_File__textBox.Text;
            bool Partial = IsFasterBurn;
            Task.Factory.StartNew(() => Updater.UpgradeFirmware(EncoderBridge, Applet, Image, NanoMIC, ParentConnection, Partial))
                .ContinueWith(Burn => BeginInvoke((Action)(() =>
                {
                    if (Burn.IsFaulted)
                    {
                        Status__label.ForeColor = Color.Red;
                        Status__label.Text = "Update failed: " + Burn.Exception.InnerException.Message;
                    }
                    ControlBox = true;
                })));
        }
    }
}
