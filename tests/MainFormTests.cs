/*
 * Drives the main window from outside. Two tests start the program through its own Main and act on
 * the windows it opens from a callback. The other tests open a MainWindow next to a StandIn device
 * on a port of its own, then poll the window's controls with WaitFor until the expected text, Tag
 * colour or enabled state appears. Values read inside callbacks are held in locals and asserted
 * only after Run returns. Commands sent to the device, such as speed, angle and error, take effect
 * while the window runs, so every check that depends on them waits instead of reading at once.
 * Culture and console changes are undone in finally blocks so later tests start from the defaults.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.UltraGauge.Resources;
using Infragistics.Win.UltraWinGauge;
using Xunit;

namespace QuateTec.Tests
{
    /// <summary>The program's start, the device list and the Setup and Operational modes of the main window.
    /// Each device is on a port of its own: a box plugged in where another was a moment ago would be taken for it.</summary>
    public class MainFormTests
    {
        /// <summary>Runs Program.Main, the way the program starts, with a user whose hand acts on the windows that open.</summary>
        internal static void Run(params string[] args) =>
            typeof(MainForm).Assembly.GetType("QuateTec.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { args });

        /// <summary>
        /// Collects the captions of a menu's drop-down items in order, so a whole menu can be
        /// compared with one array.
        /// </summary>
        static string[] Menu(ToolStripMenuItem menu) => menu.DropDownItems.Cast<ToolStripItem>().Select(item => item.Text).ToArray();

        [Fact]
        public void Start_up_shows_the_main_window_without_an_encoder()
        {
            // These are filled from inside the hand and asserted only after Run has returned, so a
            // failed check is never thrown from within the program's own event handling.
            string title = null, status = null;
            string[] menus = null, file = null, tools = null;
            int identifierLines = 0;
            MainForm main = null;
            using (var user = new User())
            {
                user.Hand = form =>
                {
                    // The guard lets the hand act once: any later call, a form of another kind, or
                    // a main window not yet shown is left alone.
                    if (main != null || !(form is MainForm) || !form.Visible)
                        return;
                    main = (MainForm)form;
                    title = main.Text;
                    // Status, menus and identifier lines are read from private fields, as they
                    // stand just after the window first shows.
                    status = Ui.Field<ToolStripStatusLabel>(main, "toolStripStatusLabel1").Text;
                    menus = Ui.Field<MenuStrip>(main, "menuStrip").Items.Cast<ToolStripItem>().Select(item => item.Text).ToArray();
                    file = Menu(Ui.Field<ToolStripMenuItem>(main, "fileToolStripMenuItem"));
                    tools = Menu(Ui.Field<ToolStripMenuItem>(main, "toolsToolStripMenuItem"));
                    // The identifier file must already be loaded once the window is visible; the
                    // length only has to be above zero.
                    identifierLines = Ui.Field<string[]>(main, "IdentifierFileLines").Length;
                    // The window is closed as soon as it has been read, so nothing else happens in
                    // this run.
                    main.Close();
                };
                Run();
            }
            // Called after the User is disposed, with whatever main was caught; main is still null
            // if no main window ever showed.
            MainWindow.Leave(main);

            Assert.Equal("Electric Encoder Explorer v1.0", title);
            // The ampersands mark each menu's access key, so they are part of the expected
            // captions.
            Assert.Equal(new[] { "&File", "&Calibration", "&Tools", "C&alculators", "&Help" }, menus);
            Assert.Equal(new[] { "Save encoder data", "Open log folder", "Exit" }, file);
            Assert.Equal(new[] { "Signal analyzer", "Jitter test", "Absolute position verification", "Position logger", "Error flags" }, tools);
            // With no encoder, the status line asks for one to be connected; the quotes round
            // Connect are part of the text.
            Assert.Equal("No Encoder connected. Connect an Encoder and press \"Connect\" button.", status);
            Assert.True(identifierLines > 0);
            // Starting and closing the program must leave no tmp.txt in the per-user application
            // data folder.
            Assert.False(File.Exists(Path.Combine(Application.LocalUserAppDataPath, "tmp.txt")));
        }

        [Fact]
        public void Engineer_mode_opens_only_with_the_right_password()
        {
            // Holds the wrong-password label text; its being null also separates the first sight
            // of the dialog from later ones.
            string wrong = null;
            bool mainWindow = false;
            MainForm main = null;
            // Kept so the console can be put back after the second run redirects it.
            TextWriter console = Console.Out;
            var output = new StringWriter();
            using (var user = new User())
            {
                // A wrong password keeps the dialog open; Cancel then ends the program.
                user.Hand = form =>
                {
                    // Any main window counts, shown or not, so the check after the first run
                    // proves that none ever reached the hand.
                    if (form is MainForm)
                        mainWindow = true;
                    else if (form is EnterPredefinedPassword_Form password && form.Visible)
                    {
                        // On the first sight of the dialog, a wrong password is typed and OK
                        // pressed; the dialog stays up, so the next call lands in the else branch
                        // and cancels.
                        if (wrong == null)
                        {
                            Ui.Field<TextBox>(password, "textBoxPassword").Text = "PASSWORD";
                            Ui.Field<Button>(password, "buttonOK").PerformClick();
                            // Read straight after the click, so the message must be set by the OK
                            // handler itself.
                            wrong = Ui.Field<Label>(password, "labelWrongPassword").Text;
                        }
                        else
                            Ui.Field<Button>(password, "buttonCancel").PerformClick();
                    }
                };
                // The /e switch is what brings up the password dialog, in this run and the next.
                Run("/e");
                Assert.Equal("Wrong password.", wrong);
                Assert.False(mainWindow);

                // The right one says Welcome on the console and opens the main window.
                user.Hand = form =>
                {
                    // Only the password dialog and the main window matter here: the password is
                    // typed each time the dialog is seen, and the main window is closed as soon as
                    // it shows.
                    if (form is EnterPredefinedPassword_Form password && form.Visible)
                    {
                        Ui.Field<TextBox>(password, "textBoxPassword").Text = "ENGINEER-MODE-PASSWORD";
                        Ui.Field<Button>(password, "buttonOK").PerformClick();
                    }
                    else if (form is MainForm && form.Visible)
                    {
                        main = (MainForm)form;
                        main.Close();
                    }
                };
                // The Welcome line goes to the console during the run, so Console.Out is swapped
                // for a StringWriter just before it.
                Console.SetOut(output);
                try
                {
                    Run("/e");
                }
                finally
                {
                    // Restored in finally, so a failed run does not leave later tests writing into
                    // this StringWriter.
                    Console.SetOut(console);
                }
            }
            MainWindow.Leave(main);
            // A main window showing up proves the right password was accepted.
            Assert.NotNull(main);
            Assert.Contains("Welcome", output.ToString());
        }

        [Fact]
        public void A_box_that_appears_is_listed_and_connects_by_itself_and_goes_when_it_vanishes()
        {
            using (var window = new MainWindow())
            {
                // The connection list holds pairs of a display name and its communication object;
                // only the key is compared.
                var connections = window.Get<ComboBox>("comboBox_Connections");
                // The lambda reads the list afresh on each call, so WaitFor can poll it until the
                // box appears and again until it is gone.
                Func<bool> listed = () => connections.Items.Cast<System.Collections.Generic.KeyValuePair<string, NetCom.IMIC_Communication>>()
                    .Any(item => item.Key == "NanoMIC (/dev/ttyUSB60)");
                // Port 60 shows up in the entry's name as /dev/ttyUSB60, next to the box type.
                using (var device = new StandIn(60, "--profile 4.2"))
                {
                    Assert.True(window.WaitFor(listed));
                    // No Connect click is made: the box being listed is enough for the window to
                    // reach Setup mode on its own.
                    Assert.True(window.WaitForSetupMode(device));
                }
                // Disposing the device removes it, and its entry must then leave the list while
                // the window stays open.
                Assert.True(window.WaitFor(() => !listed()));
            }
        }

        [Fact]
        public void Setup_mode_connect_reads_the_firmware_version_under_a_decimal_comma()
        {
            // The connect runs on a worker thread, which takes the machine's culture, not the program's.
            var culture = CultureInfo.DefaultThreadCurrentCulture;
            // Under de-DE the dot is the group separator, so a version such as 4.5 parsed with the
            // thread's culture instead of an invariant one would come out as 45.
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
            try
            {
                using (var device = new StandIn(67, "--profile 4.5"))
                using (var window = new MainWindow())
                {
                    Assert.True(window.WaitForSetupMode(device));
                    // The version is read back from the window's encoder object, so a culture slip
                    // shows up as a wrong number here and not only in a label.
                    Assert.Equal(4.5, window.Get<SSiNCP>("Encoder").FirmwareVersion);
                }
            }
            finally
            {
                // Restored in finally, since the default culture is process-wide and would
                // otherwise reach the worker threads of every later test.
                CultureInfo.DefaultThreadCurrentCulture = culture;
            }
        }

        [Theory]
        [InlineData(61, "--profile 7.0", "NanoMIC", "QC-70-17-CRC-SF", "700001234", "131072 CPR (17 bits)", "7.0.1", null)]
        [InlineData(62, "--profile 4.2 --box bluebox", "BlueBox M9", "QR-58-17-MT-SF", "420001234", "131072 CPR (17 bits)", "4.2.2", "4096 rev. (12 bits)")]
        public void Setup_mode_connect_shows_the_encoder_and_disconnect_clears_it(int port, string options, string box, string type, string serial, string resolution, string firmware, string turns)
        {
            using (var device = new StandIn(port, options))
            using (var window = new MainWindow())
            {
                // The status names the box and its port through Description; once it appears, the
                // connect has finished and the labels are filled.
                Assert.True(window.WaitFor(() => window.Status == "Encoder detected on " + MainWindow.Description(device, box) + ". SETUP MODE"));
                // The four labels are compared as one tuple, so a failure shows all of them at
                // once.
                Assert.Equal((type, serial, resolution, firmware), (window.Text("EncoderTypeLabel"), window.Text("SNLabel"), window.Text("ResolutionLabel"), window.Text("EncoderFW_label")));
                // A hidden multi-turn label counts as null.
                Assert.Equal(turns, window.Get<Label>("MT_resolution__label").Visible ? window.Text("MT_resolution__label") : null);
                Assert.True(window.Get<GroupBox>("BIT_status__groupBox").Visible);
                Assert.Equal("Disconnect", window.Text("ReconnectButton"));

                // While connected the button reads Disconnect, so this click disconnects.
                window.Click("ReconnectButton");
                // The caption holds a newline, which splits it over two lines on the button.
                Assert.True(window.WaitFor(() => window.Text("ReconnectButton") == "Connect \nSetup Mode"));
                // Disconnecting empties every encoder label instead of leaving the last values in
                // place.
                Assert.Equal(("", "", "", ""), (window.Text("EncoderTypeLabel"), window.Text("SNLabel"), window.Text("ResolutionLabel"), window.Text("EncoderFW_label")));
                Assert.StartsWith("No Encoder connected", window.Status);

                // The same button now connects again; the serial coming back shows the encoder was
                // read anew.
                window.Click("ReconnectButton");
                Assert.True(window.WaitFor(() => window.Text("SNLabel") == serial && window.Text("ReconnectButton") == "Disconnect"));
                // No message box may have appeared through the whole connect, disconnect and
                // reconnect.
                Assert.Empty(window.User.Boxes);
            }
        }

        [Fact]
        public void Setup_mode_shows_the_turning_shaft_and_a_new_BIT_error()
        {
            using (var device = new StandIn(63, "--profile 4.2"))
            using (var window = new MainWindow())
            {
                Assert.True(window.WaitForSetupMode(device));
                // The first marker of the radial gauge's first scale is the shaft needle; the
                // linear gauge's second scale holds the amplitude markers.
                var needle = ((RadialGauge)window.Get<UltraGauge>("Radial_ultraGauge").Gauges[0]).Scales[0].Markers[0];
                var amplitude = ((LinearGauge)window.Get<UltraGauge>("Linear_ultraGauge").Gauges[0]).Scales[1].Markers;
                // Markers 1 and 2 are the amplitude bounds, 300 and 500; marker 0, the live
                // amplitude, must fall between them once readings arrive.
                Assert.Equal((300.0, 500.0), (amplitude[1].Value, amplitude[2].Value));
                // An empty count label means no position has been read yet.
                Assert.True(window.WaitFor(() => window.Text("AbsPosCountsLabel") != ""));
                Assert.InRange(amplitude[0].Value, 300, 500);

                device.Send("speed 90");
                // Taken after the shaft starts turning, so a later, different value proves the
                // position is being refreshed.
                string first = window.Text("AbsPosCountsLabel");
                Assert.True(window.WaitFor(() => window.Text("AbsPosCountsLabel") != first));
                // The degrees label must use a dot as its decimal point, hence the invariant
                // parse.
                double degrees = double.Parse(window.Text("AbsPosDegreesLabel"), CultureInfo.InvariantCulture);
                // The needle must agree with the label to within a hundredth of a degree.
                Assert.InRange(needle.Value, degrees - 0.01, degrees + 0.01);
                // The light's colour is kept in its Tag; Green means no BIT error so far.
                Assert.Equal("Green", window.Get<PictureBox>("pictureBox_NCP_Err").Tag);

                device.Send("error 0x100000");
                // The new error is reported in a message box naming the Runtime flag, and the
                // light then turns red.
                Assert.True(window.WaitFor(() => window.User.Boxes.Any(box => box.StartsWith("New BIT error: ") && box.Contains("Runtime"))));
                // Tag is an object, so the check goes through string Equals; an == between objects
                // would compare references.
                Assert.True(window.WaitFor(() => "Red".Equals(window.Get<PictureBox>("pictureBox_NCP_Err").Tag)));
            }
        }

        [Theory]
        [InlineData(64, "--profile 4.2", "SSi", false)]
        [InlineData(65, "--profile 7.0", "SSi_CRC", true)]
        public void Operational_mode_reads_the_position_word_and_its_lights(int port, string options, string protocol, bool crc)
        {
            // Port 64 runs FW 4.2 with plain SSi and port 65 runs FW 7.0 with SSi_CRC; only the
            // CRC row shows a CRC light.
            using (var device = new StandIn(port, options))
            using (var window = new MainWindow())
            {
                Assert.True(window.WaitForSetupMode(device));
                // Disconnecting from Setup mode is what enables the operational mode group.
                window.Click("ReconnectButton");
                Assert.True(window.WaitFor(() => window.Get<GroupBox>("Encoder_Mode__groupBox").Enabled));
                // In the CRC row the interval limits follow the chosen clock: picking 1.5 sets the
                // minimum to 25 and leaves the value at 30, and one up-step adds exactly 1.
                if (crc)
                {
                    // A clock and an interval chosen before the first connect: the minimum is the FW 7 one,
                    // 24 bits at 1.5 MHz in 16.3 us and 14 us of delay.
                    var interval = window.Get<NumericUpDown>("Operational_Mode__SSi_timeinterval__numericUpDown");
                    window.Get<ComboBox>("Operational_Mode__Clock_Frequency__comboBox").SelectedItem = "1.5";
                    Assert.Equal((25m, 30m), (interval.Minimum, interval.Value));
                    interval.UpButton();
                    Assert.Equal(31m, interval.Value);
                }

                // The status, protocol and button text are checked straight after the click,
                // before any word has arrived.
                window.Click("Operational_Mode__Start__button");
                Assert.Equal(("OPERATIONAL MODE", protocol, "Disconnect"), (window.Status, window.Text("label_ProtocolType_Value"), window.Text("Operational_Mode__Start__button")));
                // A word of all zeros or an empty count label means no reading has come in yet.
                Assert.True(window.WaitFor(() => window.Text("Operational_Mode_SSiData__label") != "0x00000000" && window.Text("AbsPosCountsLabel") != ""));
                // The label shows the word as 0x followed by eight hex digits; with the prefix
                // dropped and the rest parsed in base 16 (0x0001ABCD gives 0x1ABCD), it must equal
                // the value held by the bit display.
                Assert.Equal(Convert.ToUInt32(window.Text("Operational_Mode_SSiData__label").Substring(2), 16), Ui.Field<uint>(window.Get<BinaryDisplayControl.BitDisplay>("bitDisplay1"), "_Value"));
                var bit = window.Get<PictureBox>("pictureBox_BISS_Err");
                var check = window.Get<PictureBox>("pictureBox_BISS_CRC");
                // The BIT light is always shown, the CRC light only where the protocol carries a
                // CRC, and both start green.
                Assert.Equal((true, "Green", crc, "Green"), (bit.Visible, bit.Tag, check.Visible, check.Tag));

                // The encoder's BIT flag rides in the word.
                device.Send("error 0x100000");
                // Only the BIT light turns red: the word's CRC still matches, so the CRC light
                // stays green.
                Assert.True(window.WaitFor(() => "Red".Equals(bit.Tag)));
                Assert.Equal("Green", check.Tag);

                device.Send("speed 90");
                string word = window.Text("Operational_Mode_SSiData__label");
                // A turning shaft must change the raw word, which proves the timer keeps reading.
                Assert.True(window.WaitFor(() => window.Text("Operational_Mode_SSiData__label") != word));

                // A second click on the start button disconnects: its caption returns and the
                // polling timer stops.
                window.Click("Operational_Mode__Start__button");
                Assert.Equal("Connect \nOperational Mode", window.Text("Operational_Mode__Start__button"));
                Assert.False(window.Get<Timer>("Operational_Mode__timer").Enabled);
                // No message box may show for either protocol.
                Assert.Empty(window.User.Boxes);
            }
        }

        [Fact]
        public void Operational_mode_reads_with_the_protocol_applied_in_the_evaluation_options()
        {
            using (var device = new StandIn(66, "--profile 4.5"))
            using (var window = new MainWindow())
            {
                Assert.True(window.WaitForSetupMode(device));
                var item = window.Get<ToolStripMenuItem>("toolsToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Evaluation Encoder Options");
                // The options form is opened from the menu item and set, while open, to a 20-bit
                // resolution and BiSS, which are then applied to the encoder.
                window.Use<FormCustomConfig>(item.PerformClick, options =>
                {
                    Ui.Field<ComboBox>(options, "Resolution_Bit__comboBox").SelectedItem = 20;
                    Ui.Field<RadioButton>(options, "BiSS__radioButton").Checked = true;
                    Ui.Field<Button>(options, "Apply__button").PerformClick();
                });
                // Disconnecting from Setup mode enables the operational group.
                window.Click("ReconnectButton");
                Assert.True(window.WaitFor(() => window.Get<GroupBox>("Encoder_Mode__groupBox").Enabled));
                // The angle is set before starting, so the first reading already carries it.
                device.Send("angle 270.5");

                window.Click("Operational_Mode__Start__button");
                // The protocol label follows what the encoder was set to, not the SSi it had
                // before.
                Assert.Equal("BiSS", window.Text("label_ProtocolType_Value"));
                Assert.True(window.WaitFor(() => window.Text("AbsPosCountsLabel") != ""));
                // 270.5° at 20 bits is 270.5 / 360 × 1048576 = 787888.35, shown as 787888; a green
                // CRC light means the BiSS CRC checked out.
                Assert.Equal(("787888", "Green"), (window.Text("AbsPosCountsLabel"), window.Get<PictureBox>("pictureBox_BISS_CRC").Tag));
                Assert.Empty(window.User.Boxes);
            }
        }

        [Fact]
        public void Operational_mode_refuses_SSi_CRC_below_FW_7_and_stays_ready_to_connect()
        {
            using (var device = new StandIn(68, "--profile 4.5"))
            using (var window = new MainWindow())
            {
                Assert.True(window.WaitForSetupMode(device));
                // The protocol is written straight into the FW 4.5 encoder, bypassing the options
                // form, so the refusal must come from the start button itself.
                window.Get<SSiNCP>("Encoder").QR__Burn_Parameter(64, (uint)Constants.PROTOCOLS.SSi_CRC, true);
                window.Click("ReconnectButton");
                Assert.True(window.WaitFor(() => window.Get<GroupBox>("Encoder_Mode__groupBox").Enabled));

                window.Click("Operational_Mode__Start__button");
                // Exactly one box is shown, the FW 7 note; the leading colon and the blank line
                // are part of its text.
                Assert.Equal(new[] { ": NOTE:\n\nAt this time, SSi_CRC protocol must be used only with FW 7" }, window.User.Boxes);
                // After the refusal, the window stays as it was before the click: the button still
                // offers to connect, and the menu and the Setup group stay usable.
                Assert.Equal(("Connect \nOperational Mode", true, true), (window.Text("Operational_Mode__Start__button"), window.Get<MenuStrip>("menuStrip").Enabled, window.Get<GroupBox>("SetupMode_GroupBox").Enabled));
                Assert.False(window.Get<Timer>("Operational_Mode__timer").Enabled);
            }
        }
    }
}
