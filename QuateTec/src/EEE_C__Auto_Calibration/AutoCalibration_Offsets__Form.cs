/*
 * Plots one channel's sine and cosine samples as a point cloud, with two circles marking the
 * allowed amplitude range. The caller sets the fields before the form loads. The Load handler
 * titles the window with the channel name, copies K from the calibration profile into _K, sets up
 * the axes, plots the points and then adds the limit circles. While _Display_In_mV is true, counts
 * are converted to millivolts with Functions.cnt_2_mV and K; otherwise raw counts are shown.
 */
using System;
using System.Drawing;
using System.Linq;

using System.Windows.Forms;
using ZedGraph;

namespace QuateTec.EEE_C__Auto_Calibration
{
    public partial class AutoCalibration_Offsets__Form : Form
    {
        /// <summary>
        /// Selects millivolts over raw counts for both the points and the circles.
        /// </summary>
        private Boolean _Display_In_mV = true;
        internal String Issue_description;
        internal String Channel_str;
        internal CalibrationProfile CalibrationProfile;
        internal Int32[] Sine;
        internal Int32[] Cosine;
        /// <summary>
        /// Squared radius limits in counts; Load takes their square roots, so 250000 becomes a
        /// radius of 500 counts before any mV conversion.
        /// </summary>
        internal UInt32 Radii_Max_Limit;
        internal UInt32 Radii_Min_Limit;
        /// <summary>
        /// The point plot reads K from here rather than taking it as an argument, so Load must set
        /// it before plotting the points.
        /// </summary>
        private Double _K;

        public AutoCalibration_Offsets__Form()
        {
            InitializeComponent();
            ShowIcon = false; MinimizeBox = false; MaximizeBox = false; FormBorderStyle = FormBorderStyle.Fixed3D;
        }

        private void AutoCalibration_Offsets__Form_Load(Object sender, EventArgs e)
        {
            Text = Channel_str + " offsets";
            Issue_Description__label.Text = Issue_description;
            Double K = CalibrationProfile.K;
            _K = CalibrationProfile.K;
            // Order matters: the point plot sets symmetric axis bounds from the data, and the
            // circles are added afterwards on the same pane.
            Initialize_ZedGraphs();
            ZedGraph__Display_Separate_Points(FineZedGraphControl, Cosine, Sine, Color.Blue);

            if (_Display_In_mV)
                ZedGraph__Draw_AmplitudeLimit_Circles(
                    Functions.cnt_2_mV(Math.Sqrt(Radii_Min_Limit), K),
                    Functions.cnt_2_mV(Math.Sqrt(Radii_Max_Limit), K),
                    FineZedGraphControl);
            else
                ZedGraph__Draw_AmplitudeLimit_Circles(
                    Math.Sqrt(Radii_Min_Limit),
                    Math.Sqrt(Radii_Max_Limit),
                    FineZedGraphControl);
        }

        /// <summary>
        /// Adds two 360-point curves tracing circles about the origin in one-degree steps, the
        /// outer at maximumNominal and the inner at minimumNominal, both green.
        /// </summary>
        private void ZedGraph__Draw_AmplitudeLimit_Circles(Double minimumNominal, Double maximumNominal, ZedGraphControl zedGraphControl)
        {
            Double[] CircleX = new Double[360], CircleY = new Double[360];

            for (Int32 Theta = 0; Theta < CircleX.Length; Theta++)
            {
                // Theta / 360 * 2π turns the index into radians, e.g. Theta 90 gives π/2, so the
                // point lands at (0, radius).
                CircleX[Theta] = maximumNominal * Math.Cos((Double)Theta / 360 * 2 * Math.PI);
                CircleY[Theta] = maximumNominal * Math.Sin((Double)Theta / 360 * 2 * Math.PI);
            }

            zedGraphControl.GraphPane.AddCurve("", CircleX, CircleY, Color.Green, SymbolType.Default);

            // The same arrays are refilled for the inner circle after the outer one has been
            // added.
            for (Int32 Theta = 0; Theta < CircleX.Length; Theta++)
            {
                CircleX[Theta] = minimumNominal * Math.Cos((Double)Theta / 360 * 2 * Math.PI);
                CircleY[Theta] = minimumNominal * Math.Sin((Double)Theta / 360 * 2 * Math.PI);
            }

            zedGraphControl.GraphPane.AddCurve("", CircleX, CircleY, Color.Green, SymbolType.Default);
        }

        /// <summary>
        /// Sets titles and tick steps; the axes cross at zero so they pass through the origin,
        /// where the circles are centred.
        /// </summary>
        private void Initialize_ZedGraphs()
        {
            FineZedGraphControl.ZoomStepFraction = 0.0;
            GraphPane Pane = FineZedGraphControl.GraphPane;
            Pane.Title.Text = Channel_str + " amplitudes";
            Pane.YAxis.Title.Text = "Sine [mV]";
            Pane.XAxis.Title.Text = "Cosine [mV]";
            Pane.XAxis.Scale.MajorStep = Pane.YAxis.Scale.MajorStep = 100;
            Pane.XAxis.Scale.MinorStep = Pane.YAxis.Scale.MinorStep = 25;
            Pane.YAxis.MajorTic.IsOpposite = Pane.YAxis.MinorTic.IsOpposite = false;
            Pane.XAxis.MajorTic.IsOpposite = Pane.XAxis.MinorTic.IsOpposite = false;
            Pane.X2Axis.IsVisible = Pane.Y2Axis.IsVisible = false;
            Pane.XAxis.Title.IsTitleAtCross = Pane.YAxis.Title.IsTitleAtCross = false;
            Pane.YAxis.Cross = Pane.XAxis.Cross = 0;
            Pane.XAxis.MajorGrid.IsVisible = Pane.YAxis.MajorGrid.IsVisible = true;
            FineZedGraphControl.AxisChange();
            FineZedGraphControl.Refresh();
        }

        private void ZedGraph__Display_Separate_Points<T>(
          ZedGraphControl ZedGraphControl, T[] X, T[] Y, Color PointColor)
        {
            GraphPane Pane = ZedGraphControl.GraphPane;

            Int32 Length = X.Length;
            if (Length != Y.Length)
                throw new Exception(String.Format(
                    "ZedGraph__Display_Separate_Points() wrong arguments:\nX length {0}; Y length {1}",
                    Length, Y.Length));

            if (Length == 0)
                return;

            Double Max_X;
            Double Max_Y;
            // Finds the largest magnitude on each axis from that axis's minimum and maximum,
            // converted the same way as the points.
            if (_Display_In_mV)
            {
                Max_X = Math.Max(Math.Abs(Functions.cnt_2_mV(Convert.ToDouble(X.Max()), _K)),
                                 Math.Abs(Functions.cnt_2_mV(Convert.ToDouble(X.Min()), _K)));
                Max_Y = Math.Max(Math.Abs(Functions.cnt_2_mV(Convert.ToDouble(Y.Max()), _K)),
                                 Math.Abs(Functions.cnt_2_mV(Convert.ToDouble(Y.Min()), _K)));
            }
            else
            {
                Max_X = Math.Max(Math.Abs(Convert.ToDouble(X.Max())), Math.Abs(Convert.ToDouble(X.Min())));
                Max_Y = Math.Max(Math.Abs(Convert.ToDouble(Y.Max())), Math.Abs(Convert.ToDouble(Y.Min())));
            }

            // Both axes use the larger of the two, giving a square range centred on zero; e.g.
            // Max_X 900 and Max_Y 850 mV give 900, and the 100 margin makes both axes span
            // -1000..1000.
            Double Max = Max_X > Max_Y ? Max_X : Max_Y;

            Max += _Display_In_mV ? 100 : 1000;
            Pane.XAxis.Scale.Max = Pane.YAxis.Scale.Max = Max;
            Pane.XAxis.Scale.Min = Pane.YAxis.Scale.Min = -Max;
            Pane.AxisChange();

            Double[] Xsignal = new Double[Length], Ysignal = new Double[Length];

            if (_Display_In_mV)
            {
                for (Int32 Ind = 0; Ind < Length; Ind++)
                {
                    Xsignal[Ind] = Functions.cnt_2_mV(Convert.ToDouble(X[Ind]), _K);
                    Ysignal[Ind] = Functions.cnt_2_mV(Convert.ToDouble(Y[Ind]), _K);
                }
            }
            else
            {
                for (Int32 Ind = 0; Ind < Length; Ind++)
                {
                    Xsignal[Ind] = Convert.ToDouble(X[Ind]);
                    Ysignal[Ind] = Convert.ToDouble(Y[Ind]);
                }
            }

            // Starts with no label and no data; the line is hidden and the symbols are tiny
            // circles, so the samples show as a scatter.
            LineItem pointsCurve = Pane.AddCurve(null, null, PointColor, SymbolType.Circle);
            pointsCurve.Line.IsVisible = false;
            pointsCurve.Symbol.Size = 0.5f;

            for (Int32 Ind = 0; Ind < X.Length; Ind++)
                pointsCurve.AddPoint(Xsignal[Ind], Ysignal[Ind]);

            ZedGraphControl.Refresh();
        }
    }
}
