using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace QuateTec.Tests
{
    /// <summary>
    /// The calibrations, the parameters and the File and Calibration menus of the main window, each with
    /// its devices on ports 90 to 99 and once with a harmless mistake that the program checks for.
    /// </summary>
    public class CalibrationJobsTests
    {
        // The physical offsets of the stand-in's 4.2 signals: fine sine and cosine, coarse sine and cosine.
        static readonly Parameter[] Offsets = { Parameter.FineSineOffset, Parameter.FineCosineOffset, Parameter.CoarseSineOffset, Parameter.CoarseCosineOffset };
        /// <summary>
        /// Same order as Offsets. Full calibration must find each within 4 counts (fine sine 16 to
        /// 24), and restoring the factory settings must bring the fine sine back to 20.
        /// </summary>
        static readonly int[] Physical = { 20, -15, -12, 9 };

        /// <summary>
        /// Find searches nested controls too and the first match is taken; an unknown name gives an
        /// empty array, so [0] throws IndexOutOfRangeException.
        /// </summary>
        static T C<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        static string Label(Control form, string name) => C<Label>(form, name).Text;

        /// <summary>Clicks once the user's look is over, so that the boxes the click opens are answered too.</summary>
        static void Press(Button button)
        {
            // A Tag of "pressed" means a click is already posted; without this check every call of
            // the handler before the click runs would post another one.
            if ("pressed".Equals(button.Tag))
                return;
            button.Tag = "pressed";
            // The click is posted, so the handler returns before any dialog the click opens. The
            // Tag is cleared before the click so that the same button can be pressed again later,
            // as Start__button is after a failed calibration.
            button.BeginInvoke((Action)(() => { button.Tag = null; button.PerformClick(); }));
        }

        /// <summary>
        /// A failed read fails the test; the value is the first four bytes as an Int32 in the
        /// machine's byte order.
        /// </summary>
        static int Read(SSiNCP encoder, Parameter parameter)
        {
            Assert.True(encoder.ReadParameter(parameter, out byte[] value));
            return BitConverter.ToInt32(value, 0);
        }

        /// <summary>Acts on the encoder between two samples of the main window, as its own handlers do.</summary>
        static void BetweenSamples(MainWindow window, Action action)
        {
            // The timer is stopped first so that no new sample starts, and the wait lets the
            // sample in flight finish; the action thus never overlaps the window's own traffic.
            // The restart keeps later checks of SampleTimer.Enabled true.
            var timer = window.Get<Timer>("SampleTimer");
            timer.Stop();
            window.WaitFor(() => !window.Get<BackgroundWorker>("Sample_backgroundWorker").IsBusy);
            action();
            timer.Start();
        }

        /// <summary>
        /// A step of the full calibration as a user works it: Start, the shaft turned while the dialog samples it (a
        /// turn in 3 s, as a hand turns it: faster, the samples of the fine channel bunch up on a few angles of its
        /// period and its offsets come out wrong), stopped once the turn is sampled, Apply.
        /// </summary>
        static void Step(Form form, StandIn device, ref bool turning)
        {
            // The status text picks one move per call. The shaft's speed comes first: a "Turn"
            // prompt starts it at 120 deg/s (360 / 3 s) and any other prompt stops it, but only
            // when that differs from turning. Otherwise Start or Apply is pressed, so a press
            // waits for a call where the speed already matches.
            var status = C<Label>(form, "Status__label").Text;
            bool sampling = status.StartsWith("Turn");
            if (sampling != turning)
            {
                device.Send(sampling ? "speed 120" : "speed 0");
                turning = sampling;
            }
            else if (status.StartsWith("Click \"Start"))
                Press(C<Button>(form, "Start__button"));
            else if (status.StartsWith("Click"))
                Press(C<Button>(form, "Apply__button"));
        }

        /// <summary>
        /// Multi-turn calibration as a user does it: turn the shaft, turn it back when the box asks for it (with
        /// sameWayFirst only when told that it still turns the same way), stop, Apply.
        /// </summary>
        static void MultiTurn(MainWindow window, StandIn device, bool sameWayFirst)
        {
            // 0: nothing sent yet; 1: turning, waiting for Apply to show; 2: stopped, Apply to
            // press; 3 and up: done.
            int stage = 0;
            // Replaces any Answer the test set. && binds tighter than ||: a "change rotation
            // direction" box always reverses the shaft, while an "opposite direction" box reverses
            // it only when sameWayFirst is false. With sameWayFirst the first request is ignored,
            // the dialog refuses, and its error box reverses the shaft.
            window.User.Answer = box =>
            {
                if (box.Contains("change rotation direction") || box.Contains("opposite direction") && !sameWayFirst)
                    device.Send("speed -720");
                return null;
            };
            // Added with += so that it runs beside the Hand the test set; a test that assigns Hand
            // after calling this drops it.
            window.User.Hand += form =>
            {
                if (!(form is MtCalibrationForm))
                    return;
                var apply = C<Button>(form, "applyBt");
                // 720 deg/s is two turns a second, and -720 above turns the shaft back at the same
                // rate.
                if (stage == 0)
                    device.Send("speed 720");
                else if (stage == 1 && apply.Visible)
                    device.Send("speed 0");
                else if (stage == 2)
                    Press(apply);
                // The stage moves on only when its move was made, so stage 1 waits through calls
                // until Apply becomes visible.
                if (stage == 0 || stage == 1 && apply.Visible || stage == 2)
                    stage++;
            };
        }

        /// <summary>
        /// The folders that Explorer (its stand-in on PATH) was asked to show: it hands each to the desktop's opener,
        /// which here notes it in a file.
        /// </summary>
        static readonly string Desktop = Path.Combine(Path.GetTempPath(), "CalibrationJobsTests.desktop");

        /// <summary>
        /// Runs once before any test of the class.
        /// </summary>
        static CalibrationJobsTests()
        {
            Directory.CreateDirectory(Desktop);
            // The script appends its arguments as one line to "shown" in its own folder, found
            // through $0, so the log lands in Desktop whatever the working directory.
            File.WriteAllText(Path.Combine(Desktop, "xdg-open"), "#!/bin/sh\necho \"$@\" >> \"$(dirname \"$0\")/shown\"\n");
            // The wait makes the script executable before any test can ask for a folder to be
            // shown.
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(Desktop, "xdg-open")).WaitForExit();
            // Desktop goes first and StandIn.Root's stubs folder second, so both are found before
            // the system's programs; child processes inherit this PATH.
            Environment.SetEnvironmentVariable("PATH", Desktop + ":" + Path.Combine(StandIn.Root, "stubs") + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        static string[] Shown()
        {
            string file = Path.Combine(Desktop, "shown");
            // No log yet means nothing has been shown: an empty array.
            return File.Exists(file) ? File.ReadAllLines(file) : new string[0];
        }

        /// <summary>
        /// File.Delete does not throw for a missing file, so a test may clear the log before
        /// anything was ever shown.
        /// </summary>
        static void Clear() => File.Delete(Path.Combine(Desktop, "shown"));

        /// <summary>The folder dialog of Mono's FolderBrowserDialog: its folder chosen and OK, or Cancel.</summary>
        static void Folder(Form dialog, string folder)
        {
            // Sets SelectedPath on the FolderBrowserDialog that owns this form, through its
            // non-public owner field, before OK is pressed, so OK returns that path.
            if (folder != null)
                ((FolderBrowserDialog)dialog.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).SelectedPath = folder;
            // With a null folder Cancel is pressed; First throws when the form has no button with
            // that text.
            Press(dialog.Controls.OfType<Button>().First(button => button.Text == (folder != null ? "OK" : "Cancel")));
        }

        /// <summary>
        /// The auto-calibration dialog as a user works it: Start with the shaft standing (or turning, the mistake),
        /// a few turns when asked to rotate it, then standing again; the result shown once it is there.
        /// </summary>
        static void AutoCalibration(Form form, StandIn device, bool turnDuringJitterTest, ref DateTime turned)
        {
            var start = C<Button>(form, "Start__button");
            string status = C<Label>(form, "Status__label").Text;
            // Start is pressed only while it is enabled and the prompt asks for a still shaft; 30
            // deg/s is the mistake of a turning shaft during the jitter test.
            if (start.Enabled && status.StartsWith("Make sure shaft is standing still"))
            {
                device.Send(turnDuringJitterTest ? "speed 30" : "speed 0");
                Press(start);
            }
            else if (status == "Rotate the shaft continuously" && turned == default)
            {
                device.Send("speed 360");
                // turned records when the rotation began; the default value means not yet, so the
                // turn starts only once. Two seconds after it began (two turns at 360 deg/s),
                // every further call stops the shaft, because turned is never reset.
                turned = DateTime.Now;
            }
            else if (turned != default && DateTime.Now > turned.AddSeconds(2))
                device.Send("speed 0");
        }

        [Fact]
        public void Mechanical_installation_verification_checks_the_amplitude_over_a_turn()
        {
            using (var device = new StandIn(90, "--profile 4.2"))
            using (var window = new MainWindow())
            {
                Assert.True(window.WaitForSetupMode(device), window.Status);
                var encoder = window.Get<SSiNCP>("Encoder");
                string result = null;
                bool raise = false;
                // The dialog's prompt drives the hand: a "Click" prompt starts a full turn at 360
                // deg/s and presses Start, and a Passed or Failed status stops the shaft and
                // records the status and the result before closing.
                window.User.Hand = form =>
                {
                    if (!(form is AmplitudeCalibrationForm) || !form.Visible)
                        return;
                    string status = C<Label>(form, "Status__label").Text;
                    if (status.StartsWith("Click"))
                    {
                        // The mistake: the fine potentiometer turned up to its end, the amplitude 600 mV.
                        for (int i = 0; raise && i < 32; i++)
                            encoder.Potentiometer_ChangeAnalogAmplitude(0, 0);
                        // Cleared so that the potentiometer is raised only once, at the first
                        // prompt after raise is set.
                        raise = false;
                        device.Send("speed 360");
                        Press(C<Button>(form, "Start__button"));
                    }
                    else if (status.StartsWith("Passed") || status.StartsWith("Failed"))
                    {
                        device.Send("speed 0");
                        result = status + "\n" + C<Label>(form, "Result__label").Text;
                        form.Close();
                    }
                };

                window.Click("MechInsVerifButton");
                // (3[89]\d|4[01]\d) takes 380 to 419 mV for both the lowest and the highest fine
                // amplitude, inside the 300 to 500 mV limits.
                Assert.Matches(@"^Passed\nFine: (3[89]\d|4[01]\d) \.\.\. (3[89]\d|4[01]\d) mV \(limits 300 \.\.\. 500 mV\) PASS\nCoarse: .* PASS\n$", result);
                // Sampling must be running again after the dialog closes.
                Assert.True(window.Get<Timer>("SampleTimer").Enabled);

                raise = true;
                window.Click("MechInsVerifButton");
                // After 32 raises both fine amplitudes must fall in 580 to 619 mV, over the 500 mV
                // limit, so the fine channel fails while the coarse one passes.
                Assert.Matches(@"^Failed: amplitude out of limits, check the mechanical installation\nFine: (5[89]\d|6[01]\d) \.\.\. (5[89]\d|6[01]\d) mV \(limits 300 \.\.\. 500 mV\) FAIL\nCoarse: .* PASS\n$", result);
                // Neither run may show a message box.
                Assert.Empty(window.User.Boxes);
            }
        }

        [Fact]
        public void Full_calibration_writes_offsets_LANLEBEX_MTAA_and_UZP()
        {
            using (var device = new StandIn(91, "--profile 4.2"))
            using (var window = new MainWindow())
            {
                Assert.True(window.WaitForSetupMode(device), window.Status);
                var encoder = window.Get<SSiNCP>("Encoder");
                // Zeroes the four offsets, so that the calibrated values read later can only come
                // from the calibration.
                BetweenSamples(window, () => { foreach (var offset in Offsets) Assert.True(encoder.SetParametersToFlashAndRAM(offset, 0)); });

                // The mistake: the offsets dialog cancelled; nothing is written, sampling goes on.
                window.User.Hand = form => { if (form is OffsetsForm && form.Visible) Press(C<Button>(form, "Cancel__button")); };
                window.Click("FullCalibrationButton");
                // The cancelled dialog must leave every offset at 0.
                Assert.Equal(new[] { 0, 0, 0, 0 }, Offsets.Select(offset => Read(encoder, offset)));
                Assert.True(window.Get<Timer>("SampleTimer").Enabled);

                // Offsets, LANLEBEX, MTAA (turning the same way twice first, which the dialog refuses), UZP.
                bool turning = false;
                window.User.Hand = form =>
                {
                    if (form is Calibration_Step_Form && form.Visible)
                        Step(form, device, ref turning);
                    else if (form is SetUZPForm)
                        Press(C<Button>(form, "Apply__button"));
                };
                // Called after Hand is assigned, so its handler is added to the one above.
                MultiTurn(window, device, true);
                window.Click("FullCalibrationButton");

                // Distinct collapses repeated boxes into the request to turn the other way
                // followed by the refusal that sameWayFirst provokes.
                Assert.Equal(new[] { "Finished MTAA calibration in one direction: Please start rotating the shaft in the opposite direction",
                    "Error: You need to change rotation direction, please try again" }, window.User.Boxes.Distinct());
                int[] offsets = Offsets.Select(offset => Read(encoder, offset)).ToArray();
                for (int i = 0; i < offsets.Length; i++)
                    Assert.InRange(offsets[i], Physical[i] - 4, Physical[i] + 4);
                // The multi-turn counter of the stand-in is in its zero state from 0 to 120 degrees: MTAA is about 60
                // degrees in fine counts (32 x 2^15 a turn), as near as samples of a fast turning shaft find it.
                Assert.InRange((int)encoder.QR__Get_Parameter__UINT("Multiturn_MTAA").Value, 1048576 * 45 / 360, 1048576 * 75 / 360);
                // The UZP written at the end makes the present position read 0.
                Assert.True(window.WaitFor(() => window.Text("AbsPosCountsLabel") == "0"));
            }
        }

        [Fact]
        public void Auto_calibration_writes_the_offsets_and_shows_them_before_and_after()
        {
            using (var device = new StandIn(92, "--profile 4.2"))
            using (var window = new MainWindow())
            {
                Assert.True(window.WaitForSetupMode(device), window.Status);
                var encoder = window.Get<SSiNCP>("Encoder");
                // Only the fine sine is zeroed, so its "before" label reads 0.00 while the coarse
                // offsets keep their values.
                BetweenSamples(window, () => Assert.True(encoder.SetParametersToFlashAndRAM(Parameter.FineSineOffset, 0)));

                string[] result = null;
                var turned = default(DateTime);
                window.User.Hand = form =>
                {
                    if (form is EEE_C__Auto_Calibration.AutoCalibration_Form && form.Visible)
                    {
                        // Once the result is captured the dialog is closed. Otherwise the result
                        // is opened as soon as its button is enabled, and until then the dialog is
                        // driven as a user would.
                        if (result != null)
                            form.Close();
                        else if (C<Button>(form, "Result__button").Enabled)
                            Press(C<Button>(form, "Result__button"));
                        else
                            AutoCalibration(form, device, false, ref turned);
                    }
                    else if (form is EEE_C__Auto_Calibration.AutoCalibration_Result__Form && form.Visible)
                    {
                        result = new[] { "FineSineBeforeLabel", "FineSineAfterLabel", "CoarseSineBeforeLabel", "CoarseSineAfterLabel" }.Select(name => Label(form, name)).ToArray();
                        form.Close();
                    }
                };
                // sameWayFirst is false, so the first request reverses the shaft and only one box
                // is shown (checked below).
                MultiTurn(window, device, false);
                window.Click("Auto_Calibration__button");

                // Before: the fine sine offset at 0; after: the 20 counts the stand-in finds, 1.44 mV.
                Assert.Equal("0.00", result[0]);
                // At 1.44 mV for 20 counts, 0.072 mV a count, the 16 to 24 counts allowed give
                // 1.15 to 1.73 mV, inside 1.1 to 1.8.
                Assert.InRange(double.Parse(result[1], System.Globalization.CultureInfo.InvariantCulture), 1.1, 1.8);
                // The coarse sine offset was not zeroed, so it reads the same before and after.
                Assert.Equal(result[2], result[3]);
                Assert.InRange(Read(encoder, Parameter.FineSineOffset), 16, 24);
                Assert.NotEqual(0u, encoder.QR__Get_Parameter__UINT("Multiturn_MTAA"));
                Assert.Equal(new[] { "Finished MTAA calibration in one direction: Please start rotating the shaft in the opposite direction" }, window.User.Boxes);
                Assert.True(window.Get<Timer>("SampleTimer").Enabled);
            }
        }

        [Fact]
        public void Auto_calibration_that_fails_opens_the_troubleshooter_and_its_detail_window()
        {
            using (var device = new StandIn(93, "--profile 4.2 --autocal-fail FINE_OFFSETS:FAILED_RADII_LIMITS"))
            using (var window = new MainWindow())
            {
                Assert.True(window.WaitForSetupMode(device), window.Status);
                var advice = new System.Collections.Generic.List<string>();
                string detail = null;
                var turned = default(DateTime);
                window.User.Hand = form =>
                {
                    if (form is EEE_C__Auto_Calibration.AutoCalibration_Form && form.Visible)
                    {
                        // The advice count keeps the runs apart. At 0, the first run is driven
                        // with the shaft turning during the jitter test; at 1, Start is pressed
                        // again after "Calibration failed" for a run that meets the set failure;
                        // at 2, the dialog is closed.
                        if (advice.Count == 2)
                            form.Close();
                        else if (C<Button>(form, "Start__button").Enabled && Label(form, "Status__label") == "Calibration failed")
                            Press(C<Button>(form, "Start__button"));
                        else
                            AutoCalibration(form, device, advice.Count == 0, ref turned);
                    }
                    else if (form is EEE_C__Auto_Calibration.Recommendation_Form && form.Visible)
                    {
                        if (advice.Count == 0)
                        {
                            // The mistake's advice; the shaft stops.
                            device.Send("speed 0");
                            // Closing the first advice leads back to the dialog, where Start is
                            // pressed again.
                            advice.Add(Label(form, "Recommendation__label"));
                            form.Close();
                        }
                        else if (detail == null && advice.Count == 1)
                        {
                            advice.Add(Label(form, "Recommendation__label"));
                            // The detail window opens from the second advice, and that advice is
                            // closed once detail is set.
                            Press(C<Button>(form, "Detailed_Data__button"));
                        }
                        else if (detail != null)
                            form.Close();
                    }
                    else if (form is EEE_C__Auto_Calibration.AutoCalibration_Offsets__Form && form.Visible)
                    {
                        detail = form.Text + ": " + Label(form, "Issue_Description__label");
                        form.Close();
                    }
                };
                window.Click("Auto_Calibration__button");

                Assert.Equal(new[] { "1. Make sure shaft is standing still\n2. Improve grounding\nThen restart calibration",
                    "1. Correct mechanical installation\n2. Add or remove shims\nThen restart calibration" }, advice);
                // The fine amplitude must be 159.xx or 160.xx mV, below the 300 mV low limit.
                Assert.Matches(@"^Fine offsets: Fine offsets calibration failed\nFine amplitude is too low\nAmplitude is 1(59|60)\.\d\d mV\nLow limit is 300\.00 mV$", detail);
                Assert.True(window.Get<Timer>("SampleTimer").Enabled);
            }
        }

        [Fact]
        public void Parameters_are_shown_reverse_rotation_is_applied_and_they_are_exported()
        {
            // The export folder starts empty, so Single below finds just the exported file, and
            // the log is cleared for the Shown check.
            string folder = Path.Combine(Path.GetTempPath(), "CalibrationJobsTests.export");
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            Clear();
            using (var device = new StandIn(94, "--profile 3.x"))
            using (var window = new MainWindow())
            {
                Assert.True(window.WaitForSetupMode(device), window.Status);
                var encoder = window.Get<SSiNCP>("Encoder");
                string[] shown = null;
                window.User.Hand = form =>
                {
                    if (form is ParametersForm_C && form.Visible && shown == null)
                    {
                        shown = new[] { "EncoderTypeLabel", "SNLabel", "EncoderFW_label", "FineECRLabel", "FineSineOffsetLabel", "CoarseCosineOffsetLabel" }.Select(name => Label(form, name)).ToArray();
                        // Reverse rotation is checked and applied; the encoder must then report it
                        // and hold 1 in the parameter.
                        C<CheckBox>(form, "ReverseRotationCheckBox").Checked = true;
                        Press(C<Button>(form, "ApplyButton"));
                    }
                };
                window.Click("Parameters__button");
                Assert.Equal(new[] { "RL-58-16-SF", "380001234", "3.8.6", "32", "4.60 mV", "2.01 mV" }, shown);
                Assert.Equal(new[] { ": Please calibrate after rotation direction change" }, window.User.Boxes);
                Assert.True(encoder.ReverseRotationEnabled);
                Assert.Equal(1, Read(encoder, Parameter.ReverseRotation));

                // Export: the folder dialog cancelled first (the mistake), then a folder chosen.
                bool? reversed = null;
                // 0 presses Export and 1 cancels the folder dialog. At 2, after the "not saved"
                // box (the second box), Export is pressed again, and 3 chooses the folder. At 4,
                // after the third box, the form is closed.
                int step = 0;
                window.User.Hand = form =>
                {
                    if (form is ParametersForm_C && form.Visible)
                    {
                        // Taken the first time the reopened form is seen: the checkbox must come
                        // back checked from the encoder.
                        reversed = reversed ?? C<CheckBox>(form, "ReverseRotationCheckBox").Checked;
                        if (step == 0 || step == 2 && window.User.Boxes.Count == 2)
                        {
                            Press(C<Button>(form, "ExportParameters_button"));
                            step++;
                        }
                        else if (step == 4 && window.User.Boxes.Count == 3)
                            form.Close();
                    }
                    else if (form.GetType().Name == "DialogForm" && form.Visible && (step == 1 || step == 3))
                    {
                        Folder(form, step == 1 ? null : folder);
                        step++;
                    }
                };
                window.Click("Parameters__button");

                Assert.True(reversed);
                Assert.Equal("Export parameters: Encoder data was not saved", window.User.Boxes[1]);
                string file = Directory.GetFiles(folder).Single();
                // The name is date__time__serial__3801.xls, with the serial number as the
                // parameters form showed it.
                Assert.Matches(@"^\d{4}\.\d\d\.\d\d__\d\d\.\d\d\.\d\d__380001234__3801\.xls$", Path.GetFileName(file));
                Assert.StartsWith("Encoder data: Encoder data was sucessfully saved.\nFile:\n" + Path.GetFileName(file) + "\nFolder:\n" + folder, window.User.Boxes[2]);
                string[] lines = File.ReadAllLines(file);
                Assert.Contains("Serial number\t380001234", lines);
                Assert.Contains("Fine Sine Offset\t4.60 mV", lines);
                Assert.Contains("Reverse rotation\tTrue", lines);
                // Exporting must also ask the desktop to show the folder; the wait allows 5000.
                Assert.True(window.WaitFor(() => Shown().Contains(folder), 5000));
            }
        }

        [Fact]
        public void Save_encoder_data_writes_a_dump_in_the_data_folder()
        {
            Clear();
            using (var device = new StandIn(95, "--profile 3.x"))
            using (var window = new MainWindow())
            {
                Assert.True(window.WaitForSetupMode(device), window.Status);
                var item = window.Get<ToolStripMenuItem>("saveEncoderDataToolStripMenuItem");
                // Dumps already in the folder are excluded, so only this test's files are counted
                // and deleted.
                string[] before = Directory.GetFiles(Application.LocalUserAppDataPath, "*.dmp");

                // Declining to see the file first; then seeing it in its folder.
                window.User.Answer = box => "No";
                item.PerformClick();
                string first = Directory.GetFiles(Application.LocalUserAppDataPath, "*.dmp").Except(before).Single();
                Assert.Matches(@"^\d{4}\.\d\d\.\d\d__\d\d\.\d\d\.\d\d__3801__380001234\.dmp$", Path.GetFileName(first));
                Assert.Equal("Open file location: Data was sucessfully saved.\n\nFile:\n" + Path.GetFileName(first) + "\n\nFolder:\n" + Application.LocalUserAppDataPath + "\n\nWould you like to open file location?", window.User.Boxes.Single());
                Assert.True(new FileInfo(first).Length > 100);

                // The file is named to the second.
                System.Threading.Thread.Sleep(1000);
                // With no Answer the box takes its usual answer, which must show the folder.
                window.User.Answer = null;
                item.PerformClick();
                // Both dumps are deleted before the count is checked, so a failed check still
                // leaves the folder clean.
                string[] dumps = Directory.GetFiles(Application.LocalUserAppDataPath, "*.dmp").Except(before).ToArray();
                foreach (string dump in dumps)
                    File.Delete(dump);
                Assert.Equal(2, dumps.Length);
                Assert.True(window.WaitFor(() => Shown().Contains(Application.LocalUserAppDataPath), 5000));
                // Only the second save may show the folder, since the first was declined.
                Assert.Single(Shown());
                Assert.True(window.Get<Timer>("SampleTimer").Enabled);
            }
        }

        [Fact]
        public void Open_log_folder_shows_the_data_folder()
        {
            Clear();
            using (var window = new MainWindow())
            {
                // Needs no device: the data folder is shown either way.
                window.Get<ToolStripMenuItem>("openLogFolderToolStripMenuItem").PerformClick();
                Assert.True(window.WaitFor(() => Shown().Length > 0, 5000));
                Assert.Equal(new[] { Application.LocalUserAppDataPath }, Shown());
            }
        }

        [Fact]
        public void Exit_stops_sampling_and_ends_the_program()
        {
            using (var device = new StandIn(96, "--profile 4.2"))
            {
                // File > Exit, and the window closed by its X.
                foreach (bool menu in new[] { true, false })
                {
                    MainForm main = null;
                    Timer sampling = null;
                    bool exited = false;
                    using (var user = new User())
                    {
                        user.Hand = form =>
                        {
                            // The hand acts once per run, and only when the window is sampling and
                            // its status ends in SETUP MODE.
                            if (main != null || !(form is MainForm) || !form.Visible)
                                return;
                            sampling = Ui.Field<Timer>(form, "SampleTimer");
                            if (!sampling.Enabled || !Ui.Field<ToolStripStatusLabel>(form, "toolStripStatusLabel1").Text.EndsWith("SETUP MODE"))
                                return;
                            main = (MainForm)form;
                            // Posted, so that the hand returns before the window closes.
                            if (menu)
                                main.BeginInvoke((Action)(() => Ui.Field<ToolStripMenuItem>(main, "exitToolStripMenuItem").PerformClick()));
                            else
                                main.BeginInvoke((Action)main.Close);
                        };
                        MainFormTests.Run();
                        // Set only when Run returns, that is when the program has ended.
                        exited = true;
                    }
                    MainWindow.Leave(main);
                    Assert.True(exited);
                    Assert.True(main.IsDisposed);
                    // Ending the program must stop the sampling timer.
                    Assert.False(sampling.Enabled);
                }
            }
        }

        [Fact]
        public void Set_UZP_makes_the_present_position_zero()
        {
            using (var device = new StandIn(97, "--profile 4.2"))
            using (var window = new MainWindow())
            {
                Assert.True(window.WaitForSetupMode(device), window.Status);
                var encoder = window.Get<SSiNCP>("Encoder");
                device.Send("angle 90");
                // 90 degrees reads 32768 counts, a quarter of 131072 counts a turn.
                Assert.True(window.WaitFor(() => window.Text("AbsPosCountsLabel") == "32768"));
                var item = window.Get<ToolStripMenuItem>("setUZPToolStripMenuItem");

                // Cancel first: nothing is written and sampling goes on.
                string position = null;
                window.User.Hand = form =>
                {
                    // Waits until the dialog has filled the label after "Position:".
                    if (form is SetUZPForm && form.Visible && C<Label>(form, "Position__label").Text != "Position:")
                    {
                        position = C<Label>(form, "Position__label").Text;
                        Press(C<Button>(form, "Cancel__button"));
                    }
                };
                item.PerformClick();
                // The text is cut three characters after its last '.', leaving "90.000" whatever
                // digits follow.
                Assert.Equal("Position: 32768 counts, 90.000", position.Substring(0, position.LastIndexOf('.') + 4));
                Assert.Equal(0, Read(encoder, Parameter.UZP));
                Assert.True(window.WaitFor(() => window.Get<Timer>("SampleTimer").Enabled && window.Text("AbsPosCountsLabel") == "32768"));

                window.User.Hand = form =>
                {
                    if (form is SetUZPForm && form.Visible)
                        Press(C<Button>(form, "Apply__button"));
                };
                item.PerformClick();
                // The present position of 32768 counts becomes the UZP, so the position then reads
                // 0.
                Assert.Equal(32768, Read(encoder, Parameter.UZP));
                Assert.True(window.WaitFor(() => window.Text("AbsPosCountsLabel") == "0"));
                Assert.Empty(window.User.Boxes);
            }
        }

        [Fact]
        public void Restore_factory_settings_after_Ctrl_Alt_R_and_the_password()
        {
            using (var device = new StandIn(98, "--profile 4.2"))
            using (var window = new MainWindow())
            {
                Assert.True(window.WaitForSetupMode(device), window.Status);
                var encoder = window.Get<SSiNCP>("Encoder");
                BetweenSamples(window, () => Assert.True(encoder.SetParametersToFlashAndRAM(Parameter.FineSineOffset, 0)));
                var item = window.Get<ToolStripMenuItem>("restoreFactorySettingsToolStripMenuItem");
                // The restore item is hidden until the key combination.
                Assert.False(item.Available);

                // The user types in the password that the dialog shows.
                window.Press(Keys.Control | Keys.Alt | Keys.R);
                Assert.True(item.Available && item.Enabled);

                // "No" first: nothing is restored.
                window.User.Answer = box => box.StartsWith("Warning!") ? "No" : null;
                item.PerformClick();
                Assert.Equal(0, Read(encoder, Parameter.FineSineOffset));

                window.User.Answer = null;
                item.PerformClick();
                // Skip(2) leaves the two boxes of the second, accepted run.
                Assert.Equal(new[] { "Warning!: Are You sure You want to restore vital parameters from back up memory?",
                    "Load Factory Defaults: Successfully loaded vital parameters from back up memory.\nPress OK to continue" }, window.User.Boxes.Skip(2));
                Assert.Equal(20, Read(encoder, Parameter.FineSineOffset));
                // The encoder object's own FineSineOffset value must follow the restored parameter
                // too.
                Assert.Equal(20, encoder.FineSineOffset);
                Assert.True(window.Get<Timer>("SampleTimer").Enabled);
            }
        }
    }
}
