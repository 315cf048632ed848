/*
 * Drives the main window's three firmware jobs end to end against a StandIn device started with a
 * profile and a flash file. Each test writes the files the user will pick into a temporary folder,
 * waits for setup mode, then installs a Hand callback that the window calls for each form it
 * shows. The callback reads the form's private controls through Ui.Field and advances a counter so
 * that each button is pressed once and in order. After the key press returns, the test checks the
 * last captured log and status, the message boxes and the bytes left in the flash file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace QuateTec.Tests
{
    /// <summary>The encoder's firmware update (Ctrl+Alt+F) and the NanoMIC's (Ctrl+Alt+N) from the main
    /// window, each checked in the log and in the stand-in's flash. Each device is on a port of its own (80-89).</summary>
    public class FirmwareJobsTests
    {
        /// <summary>A button pressed once the hand has let go: what it opens waits for the user's next look.</summary>
        static void Press(Button button) => button.BeginInvoke((Action)button.PerformClick);

        /// <summary>The user answers the file dialog with Open; the file is the one set in the dialog's FileName.</summary>
        static bool Open(Form form)
        {
            // Only the form's direct controls are searched, so an Open button nested in a panel
            // would not be found and this returns false.
            Button open = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Open");
            open?.PerformClick();
            // A true result tells every Hand callback to stop there, so a file dialog is never
            // mistaken for the update form.
            return open != null;
        }

        /// <summary>Runs a test with a folder of its own for the files the user picks and the stand-in's flash.</summary>
        static void InFolder(Action<string> test)
        {
            // A random name under the temp path keeps parallel or repeated runs from sharing
            // files.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                test(folder);
            }
            finally
            {
                // The recursive delete runs even when the test throws, so the flash file and the
                // picked files never outlive the test.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void Ctrl_Alt_F_burns_a_named_S_record_file_after_the_bootloader_and_reconnects() => InFolder(folder =>
        {
            // Both files get these same lines, so the only thing that can make the window refuse
            // the first pick is its file name.
            string[] firmware = { "S00600004844521B", "S005FFFD0000FE", "S1070100ABCD12347D", "S9030000FC" };
            string wrong = Path.Combine(folder, "SSiBit_370_1.s19"), right = Path.Combine(folder, "SSiBit_380_1.s19"), flash = Path.Combine(folder, "flash");
            File.WriteAllLines(wrong, firmware);
            File.WriteAllLines(right, firmware);
            using (var device = new StandIn(80, "--profile 3.x --flash " + flash))
            using (var window = new MainWindow())
            {
                Assert.True(window.WaitForSetupMode(device));
                string log = null, status = null;
                int picks = 0;
                DateTime burnt = DateTime.MaxValue;
                window.User.Hand = form =>
                {
                    // The counters advance only while the update form is visible, so calls made
                    // for other forms or for a hidden form change nothing.
                    if (Open(form) || !(form is UpdateFWForm update) || !update.Visible)
                        return;
                    // Log and status are copied on every call, so the asserts below see the values
                    // from the last time the form was shown.
                    log = Ui.Field<RichTextBox>(update, "Progress__richTextBox").Text;
                    status = Ui.Field<ToolStripStatusLabel>(update, "toolStripStatusLabel2").Text;
                    // First a file named for another version, then the right one once the first is refused.
                    if (picks == 0 || picks == 1 && window.User.Boxes.Count == 1)
                    {
                        // The post-increment compares the old value: with picks at 0 the wrong
                        // file is set and picks becomes 1, and the next qualifying call sets the
                        // right file and makes it 2.
                        Ui.Field<OpenFileDialog>(update, "openFileDialog").FileName = picks++ == 0 ? wrong : right;
                        Press(Ui.Field<Button>(update, "OpenFileButton"));
                    }
                    else if (picks == 2 && Ui.Field<Button>(update, "BurnButton").Enabled)
                    {
                        picks++;
                        // Until this line runs, burnt is DateTime.MaxValue, so Now minus burnt is
                        // negative and the one-minute close below can never fire before the burn.
                        burnt = DateTime.Now;
                        Press(Ui.Field<Button>(update, "BurnButton"));
                    }
                    // The window closes itself after a burn; one that is stuck is closed by the user.
                    else if (DateTime.Now - burnt > TimeSpan.FromMinutes(1))
                        update.Close();
                };
                window.Press(Keys.Control | Keys.Alt | Keys.F);
                // The key press returns only once the job is over; this second wait requires the
                // device to come back to setup mode after the burn.
                Assert.True(window.WaitForSetupMode(device));

                // The first message box must be the refusal of the file named for the other
                // version, which is what lets the second pick happen.
                Assert.Equal(": Please specify FW file for 3.8 version", window.User.Boxes[0]);
                Assert.StartsWith(": Finished updating the Firmware.", window.User.Boxes.Last());
                Assert.DoesNotContain(window.User.Boxes, box => box.StartsWith("Error!!!"));
                Assert.Equal("All done.", status);
                Assert.Contains("Comparing response of Bootstraper verification signal 3 out of 3.", log);
                Assert.Contains("Reading and verifying the response to the verification signal 4 out of 4.", log);
                Assert.EndsWith("All done :-)", log);
                // The bootloader's words went before the erase record; the firmware's two words are at 0x100.
                Assert.Equal(Enumerable.Repeat((byte)0xFF, 0x200).Concat(new byte[] { 0xAB, 0xCD, 0x12, 0x34 }), File.ReadAllBytes(flash));
            }
        });

        [Fact]
        public void Ctrl_Alt_F_burns_a_QuadRaw_image_through_the_flash_applet_and_reconnects() => InFolder(folder =>
        {
            string applet = Path.Combine(folder, "applet.bin"), image = Path.Combine(folder, "image.bin"), flash = Path.Combine(folder, "flash");
            var firmware = new byte[1024];
            // A fixed seed makes the image the same 1024 bytes on every run, so a failure can be
            // reproduced.
            new Random(28).NextBytes(firmware);
            File.WriteAllBytes(image, firmware);
            // The applet file is the first 300 bytes of the same random data.
            File.WriteAllBytes(applet, firmware.Take(300).ToArray());
            using (var device = new StandIn(81, "--profile 4.2 --flash " + flash))
            using (var window = new MainWindow())
            {
                Assert.True(window.WaitForSetupMode(device));
                string log = null, status = null;
                int picks = 0;
                window.User.Hand = form =>
                {
                    // With the 4.2 profile the hand acts only on the QuadRaw form, so an
                    // UpdateFWForm showing up instead would stall the job.
                    if (Open(form) || !(form is UpdateFWForm_QuadRaw update) || !update.Visible)
                        return;
                    log = Ui.Field<RichTextBox>(update, "Progress__richTextBox").Text;
                    status = Ui.Field<Label>(update, "Status__label").Text;
                    var dialog = Ui.Field<OpenFileDialog>(update, "openFileDialog");
                    if (picks == 0)
                    {
                        picks++;
                        dialog.FileName = applet;
                        Press(Ui.Field<Button>(update, "Applet__button"));
                    }
                    else if (picks == 1 && Ui.Field<TextBox>(update, "Applet__textBox").Text == applet)
                    {
                        picks++;
                        dialog.FileName = image;
                        Press(Ui.Field<Button>(update, "FW_File__button"));
                    }
                    else if (picks == 2 && Ui.Field<Button>(update, "BurnButton").Enabled)
                    {
                        picks++;
                        Press(Ui.Field<Button>(update, "BurnButton"));
                    }
                    else if (picks == 3 && update.ControlBox && status.StartsWith("Update"))
                        update.Close();
                };
                window.Press(Keys.Control | Keys.Alt | Keys.F);
                Assert.True(window.WaitForSetupMode(device));

                Assert.Equal("Update complete: the encoder is restarted when this window closes", status);
                Assert.Contains("Reading chip ID: Success" + Environment.NewLine + "Loading flash applet: Success" + Environment.NewLine + "Sending flash applet into SRAM: Success" + Environment.NewLine + "Initializing flash applet: Success" + Environment.NewLine, log);
                Assert.Contains("Comparing Sent & Read user file: Success" + Environment.NewLine + "Setting GPNVM bits: Success" + Environment.NewLine, log);
                Assert.EndsWith("Complete." + Environment.NewLine + "Reboot the Encoder.", log);
                // The whole 1024-byte image must be in flash, not just the 300 applet bytes sent
                // first.
                Assert.Equal(firmware, File.ReadAllBytes(flash));
                // No message box at all may appear on this path, errors included.
                Assert.Empty(window.User.Boxes);
            }
        });

        [Fact]
        public void Ctrl_Alt_N_upgrades_the_NanoMIC_which_then_connects_again() => InFolder(folder =>
        {
            string image = Path.Combine(folder, "nanomic.bin"), flash = Path.Combine(folder, "flash");
            var firmware = new byte[3000];
            // A different seed from the QuadRaw test gives 3000 bytes of other data.
            new Random(29).NextBytes(firmware);
            File.WriteAllBytes(image, firmware);
            using (var device = new StandIn(82, "--profile 4.2 --flash " + flash))
            using (var window = new MainWindow())
            {
                Assert.True(window.WaitForSetupMode(device));
                string log = null;
                int step = 0;
                window.User.Hand = form =>
                {
                    if (Open(form) || !(form is NanoMICUpgrader.UpgraderForm upgrader) || !upgrader.Visible)
                        return;
                    log = Ui.Field<TextBox>(upgrader, "textBoxLog").Text;
                    if (step == 0)
                    {
                        step++;
                        Ui.Field<OpenFileDialog>(upgrader, "openFileDialog").FileName = image;
                        Press(Ui.Field<Button>(upgrader, "buttonBrowse"));
                    }
                    else if (step == 1 && Ui.Field<Button>(upgrader, "buttonStart").Enabled)
                    {
                        step++;
                        Press(Ui.Field<Button>(upgrader, "buttonStart"));
                    }
                    else if (step == 2 && !log.EndsWith("File loaded successfully" + Environment.NewLine))
                        upgrader.Close();
                };
                window.Press(Keys.Control | Keys.Alt | Keys.N);
                // Once the upgrade is done, the window must report that no encoder is connected.
                Assert.StartsWith("No Encoder connected", window.Status);
                Assert.Contains("Found NanoMIC on boot mode" + Environment.NewLine + "Chip ID is matching" + Environment.NewLine, log);
                Assert.EndsWith("Binaries are equal" + Environment.NewLine + "Finished." + Environment.NewLine + "!!! REBOOT THE NANOMIC !!!" + Environment.NewLine, log);
                Assert.Equal(firmware, File.ReadAllBytes(flash));

                // The user picks the NanoMIC in the connections list again.
                var connections = window.Get<ComboBox>("comboBox_Connections");
                Assert.True(connections.Enabled);
                // Single throws unless exactly one entry carries the device's description, so a
                // missing or duplicated entry fails here.
                connections.SelectedItem = connections.Items.Cast<KeyValuePair<string, NetCom.IMIC_Communication>>().Single(item => item.Key == MainWindow.Description(device));
                // Setting SelectedItem from code does not raise SelectionChangeCommitted, so the
                // protected OnSelectionChangeCommitted is called through reflection to act as the
                // user's choice.
                typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(connections, new object[] { EventArgs.Empty });
                Assert.True(window.WaitForSetupMode(device));
                // Reconnecting must not raise any message box.
                Assert.Empty(window.User.Boxes);
            }
        });
    }
}
