using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace QuateTec.Tests
{
    /// <summary>The Tools, Calculators and Help menus and the hidden shortcuts of the main
    /// window. Each device is on a port of its own (70-79).</summary>
    public class ToolsJobsTests
    {
        /// <summary>
        /// Wraps the menu item's click in an Action, the form in which Use takes the opening step.
        /// </summary>
        static Action Item(MainWindow window, string name) => () => window.Get<ToolStripMenuItem>(name).PerformClick();

        static T Field<T>(object owner, string name) => Ui.Field<T>(owner, name);

        static MainWindow Connected(StandIn device)
        {
            var window = new MainWindow();
            Assert.True(window.WaitForSetupMode(device));
            // The caller owns the returned window and disposes it through its using block.
            return window;
        }

        [Fact]
        public void Signal_analyzer_plots_the_channel_and_saves_the_potentiometer()
        {
            using (var device = new StandIn(70, "--profile 4.5"))
            using (var window = Connected(device))
            {
                // The shaft turns before the analyzer opens, so the Lissajous curve traces a
                // circle.
                device.Send("speed 30");
                window.Use<SSiAnalyzerForm>(Item(window, "signalAnalyzerToolStripMenuItem"), analyzer =>
                {
                    var lissajous = analyzer.LissajousForm.zedGraphControl.GraphPane;
                    // The mean distance of the curve's points from the origin; with fewer than
                    // five points it counts as 0, so a curve just started does not pass for a
                    // circle.
                    Func<double> radius = () => lissajous.CurveList[0].Points.Count < 5 ? 0 :
                        Enumerable.Range(0, lissajous.CurveList[0].Points.Count).Select(i => lissajous.CurveList[0].Points[i]).Average(p => Math.Sqrt(p.X * p.X + p.Y * p.Y));
                    Assert.True(window.WaitFor(() => radius() > 0, 5000));
                    Assert.Equal("Fine, offsets compensated", lissajous.Title.Text);
                    // The fine channel's circle must have a radius between 300 and 500.
                    Assert.InRange(radius(), 300, 500);

                    var settings = Field<SettingsForm>(analyzer, "SettingsForm");
                    Field<RadioButton>(settings, "CoarseRadioButton").Checked = true;
                    // The title follows the radio button at once, before any new points arrive.
                    Assert.Equal("Coarse, offsets compensated", lissajous.Title.Text);
                    Assert.True(window.WaitFor(() => radius() > 0, 5000));
                    // The coarse circle, taken once points arrive, is the baseline for the
                    // potentiometer step.
                    double before = radius();

                    int level = int.Parse(settings.Potentiometer_Level__label.Text);
                    Field<Button>(settings, "Potentiometer_UP_button").PerformClick();
                    Assert.Equal((level + 1).ToString(), settings.Potentiometer_Level__label.Text);
                    // One potentiometer step up must widen the circle by more than 3.
                    Assert.True(window.WaitFor(() => radius() > before + 3, 5000));
                    Field<Button>(settings, "PotentiometerSave_button").PerformClick();
                    // Saving copies the level into the coarse value label. The encoder's
                    // PotentiometerValues must hold it in its third byte: (x >> 16) & 0xff, since
                    // >> binds tighter than &.
                    Assert.Equal((level + 1).ToString(), settings.PotentiometerValue_Coarse__label.Text);
                    // The encoder, read again, holds the saved value.
                    Assert.Equal(level + 1, window.Get<SSiNCP>("Encoder").PotentiometerValues >> 16 & 0xff);
                });
                // Closing the analyzer leaves the main window's sampling running.
                Assert.True(window.Get<Timer>("SampleTimer").Enabled);
                Assert.Empty(window.User.Boxes);
            }
        }

        [Fact]
        public void Jitter_test_shows_the_position_and_amplitude_spread()
        {
            using (var device = new StandIn(71, "--profile 4.5"))
            using (var window = Connected(device))
            {
                string position = null, amplitude = null;
                window.Use<JitterTestForm>(Item(window, "jitterTestToolStripMenuItem"), jitter =>
                {
                    // 20 samples keep the test short; the progress bar reaching 20 means all of
                    // them were taken.
                    Field<NumericUpDown>(jitter, "Samples__numericUpDown").Value = 20;
                    Field<Button>(jitter, "Start__button").PerformClick();
                    var progress = Field<ProgressBar>(jitter, "Test__progressBar");
                    Assert.True(window.WaitFor(() => progress.Value == 20, 10000));
                    position = Field<Label>(jitter, "Position__label").Text;
                    amplitude = Field<Label>(jitter, "Amplitude__label").Text;
                });
                Assert.True(window.Get<Timer>("SampleTimer").Enabled);
                // The shaft stands still: the position keeps within a few counts.
                Assert.Matches(@"^Position peak to peak: [0-9] counts, 0\.00[0-9]{2}°$", position);
                // Both ends of the amplitude range must lie between 300.0 and 499.9 mV, with one
                // decimal.
                Assert.Matches(@"^Amplitude: [34][0-9]{2}\.[0-9] to [34][0-9]{2}\.[0-9] mV, peak to peak [0-9]+\.[0-9] mV$", amplitude);
                Assert.Empty(window.User.Boxes);
            }
        }

        [Fact]
        public void Absolute_position_dial_follows_the_shaft()
        {
            using (var device = new StandIn(72, "--profile 4.5"))
            using (var window = Connected(device))
            {
                window.Use<AbsPosVerifForm>(Item(window, "absolutePositionVerificationToolStripMenuItem"), verification =>
                {
                    var dial = Field<Arrow>(verification, "Dial__arrow");
                    var label = Field<Label>(verification, "Position__label");
                    // The needle angle is read from the arrow's private field; the test takes
                    // double.MaxValue there to mean no angle drawn yet.
                    Func<double> needle = () => Field<double>(dial, "PrevAngleZero");
                    // The catalogue name on the form comes from the connected FW 4.5 encoder.
                    Assert.Equal("EVL-58-21-SE", Field<Label>(verification, "CatName__label").Text);
                    Assert.True(window.WaitFor(() => needle() != double.MaxValue, 5000));
                    double first = needle();

                    device.Send("angle 90");
                    Assert.True(window.WaitFor(() => Math.Abs(needle() - first) > 1, 5000));
                    // Adding 360 before the modulo keeps a turn across zero positive: from 300° to
                    // 30° gives (30 − 300 + 360) % 360 = 90.
                    double turned = (needle() - first + 360) % 360;
                    Assert.InRange(turned, 89.9, 90.1);
                    // The label shows the angle the needle points to.
                    string degrees = Functions.AP_degreess__2__Text_presentation(needle(), 21);
                    // The label's degrees must match the needle's angle formatted at 21 bits; the
                    // label text doubles as the failure message.
                    Assert.True(window.WaitFor(() => label.Text.EndsWith(" counts, " + degrees), 1000), label.Text);
                });
                Assert.True(window.Get<Timer>("SampleTimer").Enabled);
            }
        }

        [Fact]
        public void Position_logger_writes_a_line_per_sample()
        {
            // A fixed name in the temp folder, deleted first so that lines left by an earlier run
            // are not counted.
            string file = Path.Combine(Path.GetTempPath(), "ToolsJobsTests.log.txt");
            File.Delete(file);
            using (var device = new StandIn(73, "--profile 4.5"))
            using (var window = Connected(device))
            {
                string shown = null;
                window.Use<AbsPosLoggerForm>(Item(window, "absPosLoggerToolStripMenuItem"), logger =>
                {
                    Field<TextBox>(logger, "File__textBox").Text = file;
                    Field<Button>(logger, "Start__button").PerformClick();
                    var lines = Field<Label>(logger, "Lines__label");
                    Assert.True(window.WaitFor(() => lines.Text == "5 lines logged", 5000));
                    Field<Button>(logger, "Stop__button").PerformClick();
                    // The count is read again after Stop, since a sample may land between the wait
                    // and the click.
                    shown = lines.Text;
                });
                Assert.True(window.Get<Timer>("SampleTimer").Enabled);
                string[] log = File.ReadAllLines(file);
                Assert.Equal("Time\tPosition [counts]\tPosition", log[0]);
                // The file has one line more than the count shown, the header: six lines for 5
                // lines logged.
                Assert.Equal(shown, (log.Length - 1) + " lines logged");
                foreach (string line in log.Skip(1))
                {
                    string[] cells = line.Split('\t');
                    // ParseExact throws on a timestamp in any other form, which fails the test.
                    DateTime.ParseExact(cells[0], "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                    uint counts = uint.Parse(cells[1]);
                    // The third cell must be the count converted to degrees at 2^21 counts per
                    // turn and written as the program writes it.
                    Assert.Equal(Functions.AP_degreess__2__Text_presentation(Functions.counts_2_degrees(counts, 1U << 21), 21), cells[2]);
                }
            }
        }

        [Fact]
        public void Error_details_list_the_flags_the_encoder_raised()
        {
            using (var device = new StandIn(74, "--profile 4.2"))
            using (var window = Connected(device))
            {
                string[] listed = null;
                // The first time, the form is opened from the main window's button, with no error
                // raised yet.
                window.Use<ErrorsForm>(() => window.Click("button_ErrorDetails"), errors => listed = Field<ListBox>(errors, "listBoxErrors").Items.Cast<string>().ToArray());
                Assert.Equal(new[] { "No errors" }, listed);

                device.Send("error 0x900000");
                // This error raises two flags, and the single box names both.
                Assert.True(window.WaitFor(() => window.User.Boxes.Any(box => box.StartsWith("New BIT error: ") && box.Contains("Runtime") && box.Contains("Internal Error"))));
                // The second time, the form is opened from the menu item, so both ways in are
                // covered.
                window.Use<ErrorsForm>(Item(window, "showErrorFlagsToolStripMenuItem"), errors => listed = Field<ListBox>(errors, "listBoxErrors").Items.Cast<string>().ToArray());
                Assert.Equal(new[] { "Runtime: Amplitude out of range.", "Internal Error: Contact Fabrikam Support." }, listed);
                Assert.True(window.Get<Timer>("SampleTimer").Enabled);
            }
        }

        [Fact]
        public void Evaluation_encoder_options_apply_a_configuration_and_restore_the_default()
        {
            using (var device = new StandIn(75, "--profile 4.5"))
            using (var window = Connected(device))
            {
                var item = window.Get<ToolStripMenuItem>("toolsToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Evaluation Encoder Options");
                string applied = null, restored = null;
                window.Use<FormCustomConfig>(item.PerformClick, options =>
                {
                    var status = Field<Label>(options, "labelStatusIndicator");
                    var encoder = window.Get<SSiNCP>("Encoder");
                    // Shaft-turn on with 2 bits; another change that keeps it; then off, its count left at 2.
                    Func<(string, bool?, byte)> apply = () =>
                    {
                        Field<Button>(options, "Apply__button").PerformClick();
                        // Each apply is checked by reading the Multiturn_Flags parameter back from
                        // the encoder, not by trusting the form.
                        var turns = new MultiTurn_Cfg(encoder.QR__Get_Parameter__UINT("Multiturn_Flags").Value);
                        return (status.Text, turns.bit_07__SW_MultiTurn, turns.MT_Resolution_bits);
                    };
                    Field<CheckBox>(options, "SW_Multi_turn_Enabled___checkBox").Checked = true;
                    Field<NumericUpDown>(options, "MT_Resolution_Bit__numericUpDown").Value = 2;
                    Assert.Equal(("Succeeded", true, (byte)2), apply());
                    // Changing only the resolution must keep the multi-turn setting as it was.
                    Field<ComboBox>(options, "Resolution_Bit__comboBox").SelectedItem = 18;
                    Assert.Equal(("Succeeded", true, (byte)2), apply());
                    Field<CheckBox>(options, "SW_Multi_turn_Enabled___checkBox").Checked = false;
                    // With multi-turn off, the flags read back a count of 0.
                    Assert.Equal(("Succeeded", false, (byte)0), apply());

                    Field<RadioButton>(options, "BiSS__radioButton").Checked = true;
                    Field<ComboBox>(options, "WorkingFrequency__comboBox").SelectedItem = "30";
                    // The 30 kHz filter: the encoder's one (the 35 kHz default) is not on the list at 30 kHz.
                    Field<Syncfusion.Windows.Forms.Tools.MultiColumnComboBox>(options, "Filter__multiColumnComboBox").SelectedIndex = 0;
                    Field<Button>(options, "Apply__button").PerformClick();
                    // Held for the check after the form closes.
                    applied = status.Text;
                    // Read again after the encoder's reset.
                    Assert.Equal((1, 18, 1U), ((int)encoder.Protocol, (int)encoder.ResolutionInBits, encoder.QR__Get_Parameter__UINT("EXCITATION_FREQ").Value));

                    // Restoring the defaults brings back protocol 0, 21 bits and excitation 0, and
                    // disables its own button.
                    Field<Button>(options, "Restore_Factory_Defaults__button").PerformClick();
                    restored = status.Text;
                    Assert.Equal((0, 21, 0U), ((int)encoder.Protocol, (int)encoder.ResolutionInBits, encoder.QR__Get_Parameter__UINT("EXCITATION_FREQ").Value));
                    Assert.False(Field<Button>(options, "Restore_Factory_Defaults__button").Enabled);
                });
                Assert.Equal(("Succeeded", "Succeeded"), (applied, restored));
                // The main window shows the default 21 bits again: 2^21 = 2097152 counts per turn.
                Assert.Equal("2097152 CPR (21 bits)", window.Text("ResolutionLabel"));
                Assert.Empty(window.User.Boxes);
            }
        }

        [Fact]
        public void Units_calculator_converts_an_angle_and_refuses_a_word()
        {
            using (var window = new MainWindow())
            {
                string[] ninety = null, word = null;
                window.Use<AngleCalculatorForm>(Item(window, "unitsCalculatorToolStripMenuItem"), calculator =>
                {
                    // Presses Convert and returns the four labels in order, so each case is
                    // compared as one array.
                    Func<string[]> convert = () =>
                    {
                        Field<Button>(calculator, "buttonConvert").PerformClick();
                        return new[] { "labelDegrees", "labelRadians", "labelCounts", "labelMessage" }.Select(name => Field<Label>(calculator, name).Text).ToArray();
                    };
                    Field<NumericUpDown>(calculator, "numericUpDownResolutionBits").Value = 16;
                    Field<TextBox>(calculator, "textBoxAngle").Text = "90";
                    ninety = convert();
                    Field<TextBox>(calculator, "textBoxAngle").Text = "ninety";
                    word = convert();
                });
                // 90° at 16 bits is 90 / 360 × 65536 = 16384 counts, and π/2 = 1.57079633 rad.
                Assert.Equal(new[] { "90 deg", "1.57079633 rad", "16384 counts", "" }, ninety);
                // Text that is not a number blanks all three results and shows the message
                // instead.
                Assert.Equal(new[] { "", "", "", "Enter the angle as a number." }, word);
            }
        }

        [Fact]
        public void SSi_timings_calculator_follows_the_clock()
        {
            using (var window = new MainWindow())
            {
                string[] shown = null, tooFast = null;
                window.Use<SSiTimingsCalculatorForm>(Item(window, "sSiTimingsCalculatorToolStripMenuItem"), calculator =>
                {
                    var clock = Field<NumericUpDown>(calculator, "numericUpDownClockFrequency");
                    Func<string[]> labels = () => new[] { "labelMessageLength", "labelPositionBits", "labelClockPeriod", "labelMessageDuration", "labelMinimalInterval" }
                        .Select(name => Field<Label>(calculator, name).Text).ToArray();
                    // 2 MHz gives a 0.5 µs period, and 20 bits × 0.5 µs = 10 µs per message.
                    clock.Value = 2;
                    shown = labels();
                    // Typed past its top, the clock stops at 10 MHz.
                    clock.Text = "25";
                    // Setting Text alone does not change Value; validating parses the text and
                    // clamps 25 to the top of 10.
                    clock.Validate();
                    tooFast = labels();
                });
                // No encoder: 20 bits and position 0.
                Assert.Equal(new[] { "Message length: 20 bits", "Position: 00000000000000000000", "Clock period: 0.5 µs", "Message duration: 10 µs",
                    "Minimal SSi interval: 24 µs (FW 7), 36 µs (other FW)" }, shown);
                // At 10 MHz the period is 0.1 µs and 20 bits take 2 µs; only these two labels are
                // compared.
                Assert.Equal(new[] { "Clock period: 0.1 µs", "Message duration: 2 µs" }, tooFast.Skip(2).Take(2));
            }
        }

        [Fact]
        public void Resolutions_table_lists_14_to_25_bits()
        {
            using (var window = new MainWindow())
            {
                string[][] rows = null;
                // Each row is read as its cell texts, in column order.
                window.Use<ResolutionsTableForm>(Item(window, "resolutionsTableToolStripMenuItem"), table =>
                    rows = Field<ListView>(table, "listViewResolutions").Items.Cast<ListViewItem>().Select(row => row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(cell => cell.Text).ToArray()).ToArray());
                Assert.Equal(12, rows.Length);
                // 14 bits: 16384 counts, 360 / 16384 = 0.021972656° per count, and that step times
                // 3600, in seconds of arc, is 79.1016.
                Assert.Equal(new[] { "14", "16,384", "0.021972656", "79.1016" }, rows[0]);
                // The last of the 12 rows is 25 bits: 33,554,432 counts, with a step of 0.0386
                // seconds of arc.
                Assert.Equal(new[] { "25", "33,554,432", "0.000010729", "0.0386" }, rows[11]);
            }
        }

        [Fact]
        public void About_shows_the_version()
        {
            using (var window = new MainWindow())
            {
                string product = null, version = null;
                window.Use<AboutForm>(Item(window, "aboutToolStripMenuItem"), about =>
                {
                    product = Field<Label>(about, "labelProductName").Text;
                    version = Field<Label>(about, "labelVersion").Text;
                });
                Assert.Equal(("Electric Encoder Explorer", "Version 1.0"), (product, version));
            }
        }

        [Fact]
        public void Build_info_shows_the_software_and_firmware_versions()
        {
            using (var device = new StandIn(76, "--profile 4.5"))
            using (var window = Connected(device))
            {
                // Ctrl+Alt+V raises a single message box with the build information.
                window.Press(Keys.Control | Keys.Alt | Keys.V);
                // The pattern accepts a build stamp, SW version 1.0.0 with an optional hex suffix,
                // and the 4.5 profile's FW version with any last number.
                Assert.Matches(@"^Build Info: Build: \d{4}\.\d\d\.\d\d__\d\d\.\d\d\.\d\d\n\nSW Version: 1\.0\.0(\+[0-9a-f]+)?\n\nFW version: 4\.5\.3\.\d+$", window.User.Boxes.Single());
            }
        }

        [Fact]
        public void Selecting_the_NanoMIC_checks_its_firmware_against_the_compatibility_table()
        {
            using (var device = new StandIn(77, "--profile 4.5"))
            using (var window = Connected(device))
            {
                var nanoMIC = window.Get<NetCom.NanoMIC>("_NanoMIC");
                // Checked against the compatibility table in the resources, the NanoMIC's firmware
                // needs no update; the out details are discarded.
                Assert.Equal(HWVer_FWVer_FwRev_compare.No_FW_UpdateNeeded, nanoMIC.IsSupportedVersion(Properties.Resources.NanoMICCompatibilityVersion, out _));
                // So no update is offered.
                Assert.Empty(window.User.Boxes);
            }
        }

        [Fact]
        public void Custom_configuration_shortcut_opens_the_custom_configuration()
        {
            using (var device = new StandIn(78, "--profile 4.5"))
            using (var window = Connected(device))
            {
                string title = null;
                bool ssi = false;
                // Ctrl+Alt+C opens the same options form as the Tools menu item.
                window.Use<FormCustomConfig>(() => window.Press(Keys.Control | Keys.Alt | Keys.C), options =>
                {
                    title = options.Text;
                    ssi = Field<RadioButton>(options, "SSi__radioButton").Checked;
                });
                // With the FW 4.5 encoder, the form opens with SSi selected.
                Assert.Equal(("Evaluation Encoder Options", true), (title, ssi));
                Assert.Empty(window.User.Boxes);
                Assert.True(window.Get<Timer>("SampleTimer").Enabled);
            }
        }
    }
}
