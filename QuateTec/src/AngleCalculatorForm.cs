/*
 * Converts one angle typed in degrees, radians or encoder counts into all three units, with
 * degrees as the common value that every output is derived from; the counts resolution is two to
 * the power of the chosen bit count.
 */
using System;
using System.Windows.Forms;

namespace QuateTec
{
    public partial class AngleCalculatorForm : Form
    {
        public AngleCalculatorForm()
        {
            InitializeComponent();
            // Index 0 is the degrees case in the switch below, so the form opens with degree
            // input.
            comboBoxUnit.SelectedIndex = 0;
        }

        private void buttonConvert_Click(object sender, EventArgs e)
        {
            // Cleared first so a rejected entry leaves no results from an earlier click.
            labelDegrees.Text = labelRadians.Text = labelCounts.Text = labelMessage.Text = "";

            double angle;
            if (!double.TryParse(textBoxAngle.Text, out angle))
            {
                labelMessage.Text = "Enter the angle as a number.";
                return;
            }

            // For example, 12 bits gives 4096 counts per turn.
            uint resolution = 1U << (int)numericUpDownResolutionBits.Value;
            double degrees;
            try
            {
                switch (comboBoxUnit.SelectedIndex)
                {
                    case 0:
                        degrees = angle;
                        break;
                    case 1:
                        degrees = angle * 180 / Math.PI;
                        break;
                    default:
                        // Counts must be below the resolution, or counts_2_degrees throws.
                        degrees = Functions.counts_2_degrees(angle, resolution);
                        break;
                }
            }
            catch (Exception exc)
            {
                labelMessage.Text = exc.Message;
                return;
            }

            labelDegrees.Text = Functions.double_2_string(degrees, "0.######") + " deg";
            labelRadians.Text = Functions.double_2_string(degrees * Math.PI / 180, "0.########") + " rad";
            // Counts are worked back from degrees with the same resolution, so 90 degrees at 4096
            // gives 1024.
            labelCounts.Text = Functions.double_2_string(Functions.degrees_2_doublecounts(degrees, resolution), "0.###") + " counts";
        }
    }
}
