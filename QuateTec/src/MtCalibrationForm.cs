/*
 * Runs a two-pass multiturn calibration of an encoder while its shaft turns, driven either by the
 * optional start/stop callbacks or by hand. StartSampling starts a long-running task for each
 * pass: it detects the rotation direction, turns until the multiturn counter reaches a multiple of
 * three and leaves it again, then stores the raw absolute position at the next entry into a
 * multiple of three. The first pass hands off to the second through CalibInSecondDir, and the
 * second pass must turn the other way. After the second pass, Apply computes the result from both
 * stored positions and burns it. The static token source is shared by every instance, and
 * background code reaches the gauge and labels through Invoke.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Threading;
using System.Drawing.Drawing2D;
using System.IO.Ports;
using Syncfusion.Windows.Forms.Tools;
using QuateTec;

namespace QuateTec
{
    public partial class MtCalibrationForm : Form
    {

		#region Properties

		/// <summary>
		/// Device link used for every position read, counter read, parameter burn, reset and
		/// reconnect in this form.
		/// </summary>
		private SSiNCP encoder;
        /// <summary>
        /// Raw absolute-position counts stored when the multiturn counter entered a multiple of
        /// three, indexed by calibrationNum; -1 means that pass has not found it yet.
        /// </summary>
        private int[] apInZeroMt;
        /// <summary>
        /// 0 during the first pass and 1 during the second; it selects the slot in apInZeroMt, the
        /// motor direction, the label that animates and what happens when a pass ends.
        /// </summary>
        private uint calibrationNum;
        /// <summary>
        /// Result of MtaaCalibrationAlg.CalculateMtaa, written to the encoder by
        /// BurnMtaaCalibrationResult.
        /// </summary>
        private uint mtaaRes;
        /// <summary>
        /// Static, so every instance of this form shares the same task and token source; a new form
        /// sees whatever the last pass left here.
        /// </summary>
        public static Task SamplingTask;
        public static CancellationTokenSource cToken;
        /// <summary>
        /// Rotation sign (+1 or -1) accepted in the first pass; it starts at 1 and is replaced once
        /// the first pass detects a direction, and the second pass is rejected while its direction
        /// equals this value.
        /// </summary>
        private int direction = 1;
        private int currentDirection;
        /// <summary>
        /// Counts timer ticks so TimeEventDot can cycle the dot animation.
        /// </summary>
        private int timerCounter;
        /// <summary>
        /// Degrees of travel added up while sampling, capped at 720 in the main loop and at 360 in
        /// ReadMtAndUpdateProgressBar.
        /// </summary>
        private int progressBarSamplingValue;
        /// <summary>
        /// Counts per turn used to convert absolute positions to degrees; it stays 1 until
        /// StartSampling derives it from the encoder.
        /// </summary>
        private int reducedResolution = 1;
        /// <summary>
        /// Gauge angle in degrees where this pass started, shifted a few degrees by FindDirection;
        /// RadiusAndAP_task plots the bar markers relative to it.
        /// </summary>
        private int startAngle;

        /// <summary>
        /// Optional motor start callback taking the direction sign; when it is null the shaft is
        /// turned by hand and the second pass waits for the message box.
        /// </summary>
        public DelegateWithParam CallbackStartElmo { get; private set; }
        public DelegateFunc CallbackStopElmo { get; private set; }

        #endregion

        /// <summary>
        /// Both callbacks are optional; the encoder link is kept for the life of the form.
        /// </summary>
        internal MtCalibrationForm(SSiNCP SSiNCPValue, DelegateWithParam callbackStart = null, DelegateFunc callbackStop = null)
        {
            InitializeComponent();
            ((Infragistics.UltraGauge.Resources.RadialGauge)this.Radial_ultraGauge.Gauges[0]).Scales[2].Markers[0].Response.RefreshRate = TimeSpan.FromMilliseconds(20);
            ((Infragistics.UltraGauge.Resources.RadialGauge)this.Radial_ultraGauge.Gauges[0]).Scales[2].Markers[1].Response.RefreshRate = TimeSpan.FromMilliseconds(20);
            ((Infragistics.UltraGauge.Resources.RadialGauge)this.Radial_ultraGauge.Gauges[0]).Scales[2].Markers[2].Response.RefreshRate = TimeSpan.FromMilliseconds(20);

            doneImgSecDir.Visible = false;
            doneImgOneDir.Visible = false;
            labelOneDirection.Visible = false;
            labelSecondDirection.Visible = false;
            encoder = SSiNCPValue;
            CallbackStartElmo = callbackStart;
            CallbackStopElmo = callbackStop;
            // Defaults the result to Cancel, so any close other than a successful burn reports
            // Cancel to the caller.
            DialogResult = DialogResult.Cancel;
            // -1 in both slots marks that neither zero crossing has been found.
            apInZeroMt = new int[] { -1, -1 };
            currentDirection = -1;
            timerCounter = 0;
            // The 500 ms tick only animates the dots on the active direction label; it is started
            // in UpdateGuiForRotateTillZeroPosition and stopped when the second pass completes.
            zeroBarTimer.Tick += TimeEventDot;
            zeroBarTimer.Interval = 500;
            this.applyBt.Visible = false; 
            // Sampling starts on Shown, so the form's window handle exists before the background
            // task calls Invoke.
            this.Shown += (s, e) => this.StartSampling();
        }

        #region Menu/Dropdown Control Event Handlers

        /// <summary>
        /// Moves the needle (marker 2) to the raw angle and sets both bar markers to the same angle
        /// kept above startAngle. Called from the sampling thread, it re-enters itself on the UI
        /// thread.
        /// </summary>
        private void RadiusAndAP_task(int AP_degrees)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => { this.RadiusAndAP_task(AP_degrees); }));
                return;
            }

            ((Infragistics.UltraGauge.Resources.RadialGauge)this.Radial_ultraGauge.Gauges[0]).Scales[2].Markers[2].Value = AP_degrees;
            int AP_startToPlotAngle = AP_degrees;
            // Values at or below the start angle are lifted by one turn, so the bar keeps growing
            // past the wrap: with startAngle 350, a reading of 10 degrees is plotted as 370.
            if(AP_startToPlotAngle <= startAngle)
            {
                AP_startToPlotAngle += 360;
            }
            ((Infragistics.UltraGauge.Resources.RadialGauge)this.Radial_ultraGauge.Gauges[0]).Scales[2].Markers[0].Value = AP_startToPlotAngle;
            ((Infragistics.UltraGauge.Resources.RadialGauge)this.Radial_ultraGauge.Gauges[0]).Scales[2].Markers[1].Value = AP_startToPlotAngle;
        }

        /// <summary>
        /// Stops the motor callback, then cancels any running pass; when cancelled through
        /// buttonCancel_Click both steps run a second time, and StopSampling then does nothing
        /// because the token is already cancelled.
        /// </summary>
        private async void MtCalibrationForm_FormClosed(object sender, FormClosedEventArgs e)
		{
            CallbackStopElmo?.Invoke();
            await this.StopSampling();
        }

        /// <summary>
        /// Starts one calibration pass when no pass is live; when a live token exists, the call
        /// cancels that pass instead.
        /// </summary>
        private void StartSampling()
        {
            if (cToken == null || cToken.IsCancellationRequested)
            {
                // Each pass gets its own source; the task captures its token in ct, so a later
                // replacement of the static cToken does not change which token this task checks.
                cToken = new CancellationTokenSource(); // reset token
                CancellationToken ct = cToken.Token;
                // LongRunning gives the sampling loop its own thread, since it polls the encoder
                // in tight loops with short sleeps.
                SamplingTask = Task.Factory.StartNew(async () =>
                {
                    ct.ThrowIfCancellationRequested();
                    this.UpdateStatusLabelText("Start rotating the shaft");
                    bool Read_Succeeded = true;

                    // Without a live encoder the pass is abandoned: sampling is stopped, an error
                    // is shown and the form closes.
                    if (encoder == null || !encoder.IsEncoderAlive)
                    {
                        await StopSampling();
                        this.Invoke((MethodInvoker)(() =>
                        { MessageBox.Show("Check communication with the encoder", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error); Close(); }));
                        return;
                    }

                    int resolution;

                    try
                    {
                        // Counts per turn in human terms; FindDirection uses it for its detection
                        // threshold and half-turn check.
                        resolution = encoder.ResolutionInHumanTerms;
                        uint fine = (uint)((encoder.FineECR) * Math.Pow(2, 15));
                        // Counts per turn used for degrees: FineECR is scaled by 2^15 and shifted
                        // right by the register resolution. With a result of 4096, an absolute
                        // position of 1024 converts to 1024 * 360 / 4096 = 90 degrees.
                        reducedResolution = ((int)fine) >> (encoder.ResolutionInRegisterTerms);
                        SetRadialGaugeScales();
                        // The first pass asks the motor for -1 and the second pass for +1.
                        int moveDirection = calibrationNum == 0 ? -1 : 1;
                        CallbackStartElmo?.Invoke(moveDirection);
                        currentDirection = FindDirection(resolution, ref ct);

                        if (calibrationNum > 0)
                        {
							// Second pass only: it repeats direction detection, with an error box
							// each time, until the shaft turns opposite to the first pass.
							while (true)
							{
                                if(currentDirection != direction)
                                {
                                    break;
                                }
                                this.Invoke((MethodInvoker)(() =>
                                { MessageBox.Show("You need to change rotation direction, please try again", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error); }));
                                currentDirection = FindDirection(resolution, ref ct);
                            }
                        }

                        // From here on direction holds this pass's sign;
                        // UpdateGuiForRotateTillZeroPosition and the zero-crossing check both read
                        // it.
                        direction = currentDirection;

                        // Positions the shaft just past a multiple-of-three counter value, so the
                        // loop below catches the next fresh entry into it instead of one already
                        // in progress.
                        RotateTillZeroPosition();

                        int APPosition;
                        encoder.ReadAbsolutePosition(out APPosition);
                        // Baseline angle for the first step of the loop.
                        int apCountesInDegreePrev = (int)(APPosition * 360) / reducedResolution;
                        int returnStatus = -1;
                        bool zeroFound = false;
                        int apCountesInDegree;

                        while (true)
                        {
                            ct.ThrowIfCancellationRequested();
                            /// Read MT position
                            Read_Succeeded = encoder.ReadAbsolutePosition(out APPosition);
                            int mtPosition;
                            Read_Succeeded = encoder.MtGetCounter(out mtPosition);
                            System.Threading.Thread.Sleep(1);
                            // Zero marks a counter value that is a multiple of three; C# keeps the
                            // sign of the dividend, so negative counters give 0, -1 or -2.
                            int MtStat = mtPosition % 3;

                            apCountesInDegree = (int)(APPosition * 360) / reducedResolution;
                            /// Update progress bar
                            int diff = Math.Abs(apCountesInDegree - apCountesInDegreePrev);

                            // Samples with no angular change are skipped entirely, so prev and
                            // returnStatus only advance on movement.
                            if (diff != 0)
                            {
                                // Corrects steps that cross the 0/360 seam: a jump from 358 to 2
                                // gives a raw diff of 356, counted as 4 degrees.
                                if (Math.Abs(diff) > 180)
                                    diff = 360 - diff;

                                // Caps the running total at two turns.
                                progressBarSamplingValue = Math.Min(progressBarSamplingValue + (int)diff, 720);
                                this.RadiusAndAP_task(apCountesInDegree);

                                // Triggers only on the transition into a multiple of three;
                                // returnStatus starts at -1 so the first zero sample also counts.
                                if (MtStat == 0 && returnStatus != 0)
                                {
                                    int moveDir = apCountesInDegree > apCountesInDegreePrev ? 1 : -1;
                                    // Raw comparison gives the sign, flipped when the step crosses
                                    // the seam: prev 359, current 1 gives -1 at first, then +1
                                    // because the jump is 358.
                                    if (Math.Abs(apCountesInDegree - apCountesInDegreePrev) > 180)
                                        moveDir *= -1;
                                    if (moveDir != direction)
                                    {
                                        // A zero crossing in the wrong direction is ignored; prev
                                        // and returnStatus are not updated, so the next sample is
                                        // still compared with the old angle.
                                        continue;
                                    }
                                    // Stores the raw counts, not degrees, in the slot for this
                                    // pass; CalculateMtaa receives these counts.
                                    apInZeroMt[calibrationNum] = APPosition;
                                    
                                    this.Invoke((MethodInvoker)(() =>
                                    {
                                        labelOneDirection.Visible = true;}));
                                        zeroFound = true;
                                        break;
                                }
                                apCountesInDegreePrev = apCountesInDegree;
                                returnStatus = MtStat;

                                // These checks sit inside the diff != 0 branch; the token is also
                                // checked at the start of every sample. ct is the token captured
                                // when this task started, while cToken is static and may already
                                // point to a newer source.
                                if (ct.IsCancellationRequested)
                                {
                                    ct.ThrowIfCancellationRequested();
                                }
                                // The static source may have been cancelled by StopSampling or by
                                // another StartSampling call, which ends the loop without a zero
                                // found.
                                if ((cToken != null) && (cToken.IsCancellationRequested))
                                {
                                    break;
                                }
                            }
                        }
                        // Leaving the loop without a crossing means it was stopped through cToken;
                        // the pass ends quietly.
                        if (!zeroFound)
                        {
                            cToken.Cancel();
                            return;
                        }
                        // Completion handling runs on the UI thread; the lambda is async, so
                        // Invoke returns once it reaches its first await.
                        this.Invoke((MethodInvoker)(async () =>
                        {
                            // Turns the command label black on green-yellow to mark the finished
                            // pass.
                            this.Set__StatusLabel_BackColor__According_to_ProgressBar_BackColor();
                            this.userCommandLabel.Refresh();

                            CallbackStopElmo?.Invoke();

                            if (calibrationNum == 0)
                            {
                                // finished first side calibration
                                doneImgOneDir.Visible = true;
                                // With a motor callback the second pass starts at once; without
                                // one the user must confirm by hand in ShowMessageBoxFirstRun.
                                if(CallbackStartElmo != null)
                                {
                                    await CalibInSecondDir();
                                    // updating the results panel will happen in the (new) task started by the former
                                }
                                else
                                {
                                    ShowMessageBoxFirstRun();
                                }
                                labelOneDirection.Text = "Finding MTAA in one direction. Done";
                            }
                            else
                            {
                                // finished second side calibration
                                doneImgSecDir.Visible = true;
                                labelSecondDirection.Text = "Finding MTAA in opposite direction. Done";
                                this.UpdateStatusLabelText("MTAA calculation completed");
                                zeroBarTimer.Stop();
                                // Apply only becomes visible here, so FinishCalibration runs only
                                // after both slots of apInZeroMt have been filled.
                                this.applyBt.Visible = true;
                            }
                        }));
                    }
                    catch (Exception ex)
                    {
                        // This also catches the three-turn limit thrown by RotateTillZeroPosition
                        // and any OperationCanceledException. A cancellation ends the pass without
                        // a message; any other failure is reported and closes the form.
                        if (cToken != null)
                        {
                            cToken.Cancel();
                            cToken.Dispose();
                        }
                        if (!(ex is OperationCanceledException))
                        {
                            CallbackStopElmo?.Invoke();
                            this.Invoke((MethodInvoker)(() =>
                            { MessageBox.Show("MTAA Calibration Failed", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error); Close(); }));
                        }
                        //failure
                        return;
                    }

                    // Holds the result of the last MtGetCounter call made in the sampling loop.
                    if (!Read_Succeeded)
                    {
                        cToken.Cancel();
                        cToken.Dispose();
                        //failure
                        return;
                    }

                    // After the hand-off to the second pass, ct belongs to the cancelled first
                    // source, so the first task ends here by throwing.
                    if (ct.IsCancellationRequested)
                    {
                        ct.ThrowIfCancellationRequested();
                    }

                }, TaskCreationOptions.LongRunning);
            } // if cancellation token
            else
            {
                // A call while a pass is live acts as a stop: the token is cancelled and no new
                // task starts.
                if ((cToken != null) && !(cToken.IsCancellationRequested))
                {
                    cToken.Cancel();
                }
            }
        }

        /// <summary>
        /// Hides both bar markers and the range on scale 0 before direction detection, so only the
        /// needle shows until the direction is known.
        /// </summary>
        private void SetRadialGaugeScales()
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => { this.SetRadialGaugeScales(); }));
                return;
            }
            ((Infragistics.UltraGauge.Resources.RadialGauge)this.Radial_ultraGauge.Gauges[0]).Scales[2].Markers[0].Visible = false;
            ((Infragistics.UltraGauge.Resources.RadialGauge)this.Radial_ultraGauge.Gauges[0]).Scales[2].Markers[1].Visible = false;
            ((Infragistics.UltraGauge.Resources.RadialGauge)this.Radial_ultraGauge.Gauges[0]).Scales[0].Ranges[0].Visible = false;
        }

        /// <summary>
        /// Switches to the second slot, cancels the current token and starts a new pass;
        /// StopSampling leaves the source cancelled, which is what lets StartSampling create a new
        /// one.
        /// </summary>
        private async Task CalibInSecondDir()
        {
            calibrationNum = 1;
            await StopSampling();
            StartSampling();
        }

        // we reach here only if CallbackStartElmo==null
        private void ShowMessageBoxFirstRun()
        {
            // OK starts the second pass, not awaited; Cancel leaves the form open with the first
            // pass done and no sampling running.
            MessageBoxButtons buttons = MessageBoxButtons.OKCancel;
            string strMessage = "Please start rotating the shaft in the opposite direction";
            string strCaption = "Finished MTAA calibration in one direction";

            if (MessageBox.Show(strMessage, strCaption, buttons) == System.Windows.Forms.DialogResult.OK)
            {
                this.CalibInSecondDir();
            }
        }

        /// <summary>
        /// Reached only through Apply. It hides Cancel, computes the result from both stored
        /// positions and the encoder settings, then burns it.
        /// </summary>
        private void FinishCalibration()
        {
            buttonCancel.Visible = false;

            mtaaRes = MtaaCalibrationAlg.CalculateMtaa(apInZeroMt[0], apInZeroMt[1], encoder.UZP, encoder.FineECR, reducedResolution, encoder.ReverseRotationEnabled);
            BurnMtaaCalibrationResult();
            Close();
        }

        private void Set__StatusLabel_BackColor__According_to_ProgressBar_BackColor()
        {
            userCommandLabel.ForeColor = System.Drawing.Color.Black;
            userCommandLabel.BackColor = System.Drawing.Color.GreenYellow;
        }

        

        /// <summary>
        /// Update forces an immediate repaint, so the new text appears even while the UI thread is
        /// busy with other work.
        /// </summary>
        private void UpdateStatusLabelText(string text)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => { this.UpdateStatusLabelText(text); }));
                return;
            }
            userCommandLabel.Text = text;
            userCommandLabel.Update();
        }


        /// <summary>
        /// Blocks until the shaft has moved a set fraction of a turn from its starting reading,
        /// then returns +1 or -1 by the sign of that movement. It also sets startAngle and aligns
        /// the bar markers with it.
        /// </summary>
        private int FindDirection(int countsInRound, ref CancellationToken ct)
        {
            int APPosition;
            encoder.ReadAbsolutePosition(out APPosition);
            int apCountesInDegreePrev = APPosition;
            // One sixty-fourth of a turn: with 4096 counts per turn the shaft must move 64 counts.
            // With fewer than 64 counts the threshold is 0, the loop never runs and -1 is
            // returned.
            int stripsForDetection = countsInRound / 64;
            int AP_Degrees = 0;

            // Keeps sampling while the movement is too small, or while it exceeds half a turn,
            // which is treated as a seam jump rather than real motion.
            while (Math.Abs(APPosition - apCountesInDegreePrev) < stripsForDetection || Math.Abs(APPosition - apCountesInDegreePrev) > countsInRound/2)
            {
                if (ct.IsCancellationRequested)
                {
                    ct.ThrowIfCancellationRequested();
                }

                encoder.ReadAbsolutePosition(out APPosition);
                AP_Degrees = (int)(APPosition * 360) / reducedResolution;
                
                if (Math.Abs(APPosition - apCountesInDegreePrev) > (countsInRound/2))       // spurious change in AP counts
                {
                    apCountesInDegreePrev = APPosition;
                }

                this.RadiusAndAP_task(AP_Degrees);
            }

            // Counts rising means +1 and counts falling means -1; the baseline was reset after any
            // half-turn jump, so the comparison does not cross the seam.
            int rotationDirection = APPosition > apCountesInDegreePrev ? 1 : -1;
            startAngle = AP_Degrees;

            if (rotationDirection < 0)
            {
                startAngle += 3;        // represent angular accuracy near (3 - 5 degrees is ok)
            }
            else
            {
                startAngle -= 2;        // represent angular accuracy near (3 - 5 degrees is ok)
            }

            // The scale's StartAngle is -90 degrees, so subtracting 90 places the bar start at the
            // same point on the dial as startAngle on the scale.
            this.Invoke((MethodInvoker)(() =>
            { (((Infragistics.UltraGauge.Resources.RadialGauge)this.Radial_ultraGauge.Gauges[0]).Scales[2].Markers[0] as Infragistics.UltraGauge.Resources.RadialGaugeBarMarker).StartAngle = startAngle - 90;
                (((Infragistics.UltraGauge.Resources.RadialGauge)this.Radial_ultraGauge.Gauges[0]).Scales[2].Markers[1] as Infragistics.UltraGauge.Resources.RadialGaugeBarMarker).StartAngle = startAngle - 90; 
            }));

            return rotationDirection;
        }



        /// <summary>
        /// Read MT and calculate progress bar.
        /// </summary>
        private int ReadMtAndUpdateProgressBar(int mtPositionPrev, ref int apCountsInDegreePrev, out int difPos)
        {
            // Returns the counter modulo 3 (zero at a multiple of three) and reports the wrapped
            // step in degrees through difPos, which is 0 when the angle did not change.
            int mtPosition;
            encoder.MtGetCounter(out mtPosition);
            
            int MtStat = mtPosition % 3;
            difPos = 0;
            int APPosition;
            encoder.ReadAbsolutePosition(out APPosition);  
            int apCountsInDegree = (int)(APPosition * 360) / reducedResolution;
            
            int diff = Math.Abs(apCountsInDegree - apCountsInDegreePrev);
            // With no angular change, prev is kept and nothing is redrawn.
            if (diff == 0) return MtStat;

            if (diff > 180)
                diff = 360 - diff;

            // Caps the total at one turn here, unlike the two turns in the main sampling loop.
            progressBarSamplingValue = Math.Min(progressBarSamplingValue + (int)diff, 360);
            RadiusAndAP_task(apCountsInDegree);
            apCountsInDegreePrev = apCountsInDegree;
            difPos = diff;
            return MtStat;
        }

        /// <summary>
        /// Turns until the counter reaches a multiple of three and then until it leaves it again,
        /// updating the gauge throughout. It throws if more than three turns pass without reaching
        /// one.
        /// </summary>
        private void RotateTillZeroPosition()
        {
            int APPosition;
            encoder.ReadAbsolutePosition(out APPosition);
            int apCountsInDegreePrev = (int)(APPosition * 360) / reducedResolution;
            progressBarSamplingValue = 0;
            UpdateGuiForRotateTillZeroPosition(apCountsInDegreePrev);

            int returnStatus = -1;
            int missCounter = 0;
            int difPos = 0;
            // returnStatus starts at -1, so at least one sample is taken.
            while (returnStatus != 0)
            {
                returnStatus = ReadMtAndUpdateProgressBar(returnStatus, ref apCountsInDegreePrev, out difPos);
                
                // Checks the static source rather than a captured token, so any cancellation of
                // the current pass ends the wait; the source is cancelled and disposed here.
                if ((cToken != null) && (cToken.IsCancellationRequested))
                {
                    cToken.Cancel();
                    cToken.Dispose();
                    return;
                }
                missCounter += difPos;

                // 360 * 3 = 1080 degrees of travel without reaching a multiple of three raises an
                // exception, which the catch in StartSampling reports as a failed calibration.
                if (missCounter > 360 * 3)
                {
                    throw new Exception("MTAA Calibration Failed");
                }
            }

            // Waits until the counter moves off the multiple of three, so the caller starts just
            // past it.
            while (returnStatus == 0)
            {
                returnStatus = ReadMtAndUpdateProgressBar(returnStatus, ref apCountsInDegreePrev, out difPos);
                if ((cToken != null) && (cToken.IsCancellationRequested))
                {
                    cToken.Cancel();
                    cToken.Dispose();
                    return;
                }
            }
            Thread.Sleep(10);
        }

        /// <summary>
        /// Prepares the gauge for the rotation phase by showing the bar marker and range that match
        /// direction, moves the needle, starts the dot timer and shows the label for the current
        /// pass.
        /// </summary>
        private void UpdateGuiForRotateTillZeroPosition(int apCountsInDegreePrev)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => { this.UpdateGuiForRotateTillZeroPosition(apCountsInDegreePrev); }));
                return;
            }

            // Positive direction uses marker 0 alone; negative uses marker 1 together with the
            // range on scale 0.
            if (direction > 0)
            {
                ((Infragistics.UltraGauge.Resources.RadialGauge)this.Radial_ultraGauge.Gauges[0]).Scales[2].Markers[0].Visible = true;
                ((Infragistics.UltraGauge.Resources.RadialGauge)this.Radial_ultraGauge.Gauges[0]).Scales[2].Markers[1].Visible = false;
                ((Infragistics.UltraGauge.Resources.RadialGauge)this.Radial_ultraGauge.Gauges[0]).Scales[0].Ranges[0].Visible = false;
            }
            else
            {
                ((Infragistics.UltraGauge.Resources.RadialGauge)this.Radial_ultraGauge.Gauges[0]).Scales[2].Markers[1].Visible = true;
                ((Infragistics.UltraGauge.Resources.RadialGauge)this.Radial_ultraGauge.Gauges[0]).Scales[2].Markers[0].Visible = false;
                ((Infragistics.UltraGauge.Resources.RadialGauge)this.Radial_ultraGauge.Gauges[0]).Scales[0].Ranges[0].Visible = true;
            }

            this.RadiusAndAP_task(apCountsInDegreePrev);
            this.UpdateStatusLabelText("Continue rotating the shaft in the same direction");
            zeroBarTimer.Start();
            toolStripStatusLabel1.Text = ("Sampling"); ;

            if (calibrationNum == 0)
            {
                labelOneDirection.Visible = true;
            }
            else
            {
                labelSecondDirection.Visible = true;
            }
        }

        /// <summary>
        /// Cycles the active label through one, two, three and no dots: counter 5 gives index 1 and
        /// two dots.
        /// </summary>
        private void TimeEventDot(Object sender, EventArgs e)
        {
            int dotIndex = Math.Abs(timerCounter) % 4;
            timerCounter++;
            
            if (calibrationNum == 0)
            {
                switch (dotIndex)
                {
                    case 0:
                        labelOneDirection.Text = "Finding MTAA in one direction .";
                        break;
                    case 1:
                        labelOneDirection.Text = "Finding MTAA in one direction ..";
                        break;
                    case 2:
                        labelOneDirection.Text = "Finding MTAA in one direction ...";
                        break;
                    case 3:
                        labelOneDirection.Text = "Finding MTAA in one direction ";
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (dotIndex)
                {
                    case 0:
                        labelSecondDirection.Text = "Finding MTAA in opposite direction .";
                        break;
                    case 1:
                        labelSecondDirection.Text = "Finding MTAA in opposite direction ..";
                        break;
                    case 2:
                        labelSecondDirection.Text = "Finding MTAA in opposite direction ...";
                        break;
                    case 3:
                        labelSecondDirection.Text = "Finding MTAA in opposite direction ";
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Cancels and disposes only a live source; the static field keeps pointing at the
        /// cancelled source. No awaits inside, so it completes synchronously.
        /// </summary>
        private async Task StopSampling()
        {
            if ((cToken != null) && !(cToken.IsCancellationRequested))
            {
                cToken.Cancel();
                cToken.Dispose();
            }
        }

        /// <summary>
        /// Stops the motor and any pass before closing; the DialogResult left at Cancel is what the
        /// caller receives.
        /// </summary>
        private async void buttonCancel_Click(object sender, EventArgs e)
        {
            CallbackStopElmo?.Invoke();

            await StopSampling();
			Close();
        }
        #endregion


        #region Sending commands to the encoder



        /// <summary>
        /// Burns the Multiturn_MTAA parameter to the encoder.
        /// Please see Quad register names
        /// </summary>
        public bool BurnMtaaCalibrationResult()
        {
            // Stays null on success; string concatenation onto null yields just the appended text,
            // so any error turns it non-null.
            string errorStringStatusForBurningOperations = null;

            // Disables the form and repaints so the saving state shows while the burn and resets
            // block the UI thread.
            this.Enabled = false;
            this.Refresh();
            toolStripStatusLabel1.Text = ("Saving data...");
            statusStrip.Refresh();
            uint burningRetries;

            try
            {
                bool opCorrect = true;
                string errTxt;
                // Errors come back through errTxt or as an exception; both paths append a message.
                encoder.QR__Burn_Parameter<uint>("Multiturn_MTAA", mtaaRes, out errTxt, opCorrect);
                
                if ((!string.IsNullOrWhiteSpace(errTxt)))
                {
                    errorStringStatusForBurningOperations +=
                     string.Format("Burning {0} to MultitunMTAA failed. {1}\n", mtaaRes, errTxt);
                }
            }
            catch (Exception)
            {
                errorStringStatusForBurningOperations +=
                    ("Burning " + mtaaRes.ToString() + " to MultitunMTAA failed\n");
            }

            // A failed burn closes with Cancel and skips the reset and reconnect.
            if (errorStringStatusForBurningOperations != null)
            {
                System.Windows.Forms.MessageBox.Show(errorStringStatusForBurningOperations);
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
                Close();
                return false;
            }

            encoder.ReadErrorAndUpdateTheErrorFlagsProperty();

            // Tries the reset up to four times, waiting two seconds after each attempt; the first
            // success ends the loop.
            for (burningRetries = 1; burningRetries <= 4; burningRetries++)
            {
                CommandStatus commStatusVal;
                string errorString;
                uint commandCode;

                bool writeOperationResult = encoder.SpecialSoftwareReset_Only_QQQQQ(out commStatusVal, out errorString, out commandCode);

                System.Threading.Thread.Sleep(2000);         // Delay
                if (writeOperationResult == true)
                {
                    break;
                }
                {
                    // On the fourth failed attempt the user is told to reconnect the encoder and
                    // the application is asked to exit.
                    if (burningRetries == 4)
                    {
                        System.Windows.Forms.MessageBox.Show("Please disconnect and reconnect the encoder then restart the application");
                        System.Windows.Forms.Application.Exit();        // the return form parameter no longer relevant
                    }
                }
            }
            
            // The form closes with Cancel if the encoder cannot be reconnected after the reset.
            if (!encoder.Connect__RALROTRA(true))
            {
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
                Close();
                return false;
            }

            // OK is returned only after the burn, a reset attempt and a reconnect have all gone
            // through.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
            return true;
        }

        #endregion

        /// <summary>
        /// Apply is shown only after the second pass, so both calibration positions exist here.
        /// </summary>
        private void applyBt_Click(object sender, EventArgs e)
        {
            this.FinishCalibration();
        }
    }
}
