/*
 * Shows SSi timing figures for a message whose length equals the encoder resolution, along with
 * the current position as a binary string. The constructor stores the length and writes the fixed
 * labels. Calculate_Timings then rebuilds the period, duration and interval labels from the
 * clock-frequency control, once at construction and again each time the value changes.
 */
using System;
using System.Windows.Forms;

namespace QuateTec
{
    public partial class SSiTimingsCalculatorForm : Form
    {
        /// <summary>
        /// Set once in the constructor and reused by every recalculation.
        /// </summary>
        private readonly byte _Message_Length;

        public SSiTimingsCalculatorForm(int resolutionInBits, uint position)
        {
            InitializeComponent();

            // A plain SSi message carries the position bits only.
            this._Message_Length = (byte)resolutionInBits;
            this.labelMessageLength.Text = string.Format("Message length: {0} bits", resolutionInBits);

            // The first bit clocked out stands on the left.
            this.labelPositionBits.Text = "Position: " + Convert.ToString(position, 2).PadLeft(resolutionInBits, '0');

            // The timing labels have no text from the designer, so computing them here keeps them
            // from showing blank on first display.
            this.Calculate_Timings();
        }

        private void numericUpDownClockFrequency_ValueChanged(object sender, EventArgs e)
        {
            this.Calculate_Timings();
        }

        private void Calculate_Timings()
        {
            // The control's value is in MHz; for example, 1.5 MHz becomes 1,500,000 Hz.
            uint Clock_Frequency__Hz = Functions.DoubleToNearestUnsignedInt(1000000 * (double)this.numericUpDownClockFrequency.Value);

            // 1,000,000 divided by the frequency in Hz gives the period in µs, for example 1 µs at
            // 1 MHz. The duration line multiplies the period by the bit count, so 25 bits at 1 MHz
            // gives 25 µs.
            this.labelClockPeriod.Text = "Clock period: " + Functions.double_2_string(1000000.0 / Clock_Frequency__Hz, "0.###") + " µs";
            this.labelMessageDuration.Text = "Message duration: " + Functions.double_2_string(1000000.0 * this._Message_Length / Clock_Frequency__Hz, "0.###") + " µs";

            // The delay before the clock-out is shorter on encoder firmware 7 than on any other.
            this.labelMinimalInterval.Text = string.Format("Minimal SSi interval: {0} µs (FW 7), {1} µs (other FW)",
                MainForm.Calculate_Minimal_SSi_Time_Interval__uSec(Clock_Frequency__Hz, this._Message_Length, 7),
                MainForm.Calculate_Minimal_SSi_Time_Interval__uSec(Clock_Frequency__Hz, this._Message_Length, 0));
        }
    }
}
