using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NanoMICUpgrader;
using Xunit;

namespace QuateTec.Tests
{
    public class NanoMICUpgraderTests
    {
        [Fact]
        public void Start_without_a_NanoMIC_aborts_and_Clear_empties_the_log()
        {
            using (var form = new UpgraderForm())
            {
                form.Show();
                var start = Ui.Field<Button>(form, "buttonStart");
                var log = Ui.Field<TextBox>(form, "textBoxLog");
                // PerformClick only raises Click on a button that can be selected, which needs it
                // enabled and its form shown.
                start.Enabled = true;
                start.PerformClick();
                Assert.EndsWith("Failed to find NanoMIC. Aborted" + Environment.NewLine, log.Text);

                Ui.Field<Button>(form, "button1").PerformClick();
                Assert.Equal("", log.Text);
            }
        }

        static System.Collections.Generic.IEnumerable<Control> All(Control control) =>
            new[] { control }.Concat(control.Controls.Cast<Control>().SelectMany(All));

        [Fact]
        public void Start_writes_the_image_into_the_NanoMICs_flash_and_reads_it_back()
        {
            string image = Path.GetTempFileName(), flash = Path.GetTempFileName();
            var firmware = new byte[10000];
            // A fixed seed gives the same 10000 bytes on every run.
            new Random(32).NextBytes(firmware);
            File.WriteAllBytes(image, firmware);
            try
            {
                using (var device = new StandIn(32, "--flash " + flash))
                using (var form = new UpgraderForm(device.PortName))
                {
                    // A box scanner left running by an earlier test asks a new port once what it is; let it be done.
                    System.Threading.Thread.Sleep(1500);
                    form.Show();
                    var log = Ui.Field<TextBox>(form, "textBoxLog");
                    // The user picks the image in the file dialog and presses its Open button.
                    Ui.Field<OpenFileDialog>(form, "openFileDialog").FileName = image;
                    var timer = new Timer { Interval = 100 };
                    // The timer's ticks still run while the modal Browse keeps pumping messages,
                    // so they can press an Open button on any form other than the upgrader. Until
                    // such a button exists, FirstOrDefault gives null and the tick does nothing.
                    // Replace drops the access-key ampersand.
                    timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f != form).SelectMany(All).OfType<Button>()
                        .FirstOrDefault(b => b.Text.Replace("&", "") == "Open")?.PerformClick();
                    timer.Start();
                    Ui.Field<Button>(form, "buttonBrowse").PerformClick();
                    timer.Stop();
                    Assert.Equal("File loaded successfully" + Environment.NewLine, log.Text);

                    Ui.Field<Button>(form, "buttonStart").PerformClick();
                    Assert.Contains("Found NanoMIC on boot mode" + Environment.NewLine + "Chip ID is matching", log.Text);
                    Assert.Contains("Binaries are equal" + Environment.NewLine, log.Text);
                    Assert.EndsWith("Finished." + Environment.NewLine + "!!! REBOOT THE NANOMIC !!!" + Environment.NewLine, log.Text);

                    Ui.Field<Button>(form, "button1").PerformClick();
                    Assert.Equal("", log.Text);
                }
                // Compared only after both the form and the device have been disposed.
                Assert.Equal(firmware, File.ReadAllBytes(flash));
            }
            finally
            {
                // Deleted in finally, so a failed run leaves no temp files behind.
                File.Delete(image);
                File.Delete(flash);
            }
        }
    }
}
