/*
 * Shows a chart of electrical-angle samples for a calibration issue. The caller fills the fields
 * after construction and before the form is shown, because the Load handler reads them. That
 * handler sets the window style and title, puts the issue text in the label, sets up the chart
 * axes and then plots the angle arrays against sample index. Fine and Coarse are plotted together,
 * and Medium only when its array is not null.
 */
using System;
using System.Drawing;
using System.Linq;

using System.Windows.Forms;
using ZedGraph;

namespace QuateTec.EEE_C__Auto_Calibration
{
    public partial class AutoCalibration_LANLEBEX__Form : Form
    {
        internal string Issue_description;
        /// <summary>
        /// Only chooses the window title: the tri-speed title when true.
        /// </summary>
        public bool TriSpeedMode;
        /// <summary>
        /// Angle samples, one per index; Fine_EA and Coarse_EA must have the same length, and
        /// Medium_EA may be null.
        /// </summary>
        internal Int32[] Fine_EA;
        internal Int32[] Medium_EA;
        internal Int32[] Coarse_EA;
        internal UInt32 InterChannel_1_Error;
        internal UInt32 InterChannel_2_Error;

        public AutoCalibration_LANLEBEX__Form()
        {
            InitializeComponent();
        }

        private void AutoCalibration_LANLEBEX__Form_Load(Object sender, EventArgs e)
        {
            ShowIcon = false; MinimizeBox = false; MaximizeBox = false; FormBorderStyle = FormBorderStyle.Fixed3D;
            Text = TriSpeedMode ? "LANLEBEX / MAA calibration" : "LANLEBEX calibration";

            Issue_Description__label.Text = Issue_description;
            // Axes are set up before drawing; the draw step then replaces the X and Y step sizes
            // and sets fixed bounds for the data.
            Initialize_ZedGraphs(LANLEBEXZedGraphControl);

            ZedGraph__Draw_EA(Fine_EA, Medium_EA, Coarse_EA);
        }

        /// <summary>
        /// Sets generic titles, ticks and grid; both axes cross at zero and the secondary axes are
        /// hidden, so only the bottom and left axes show.
        /// </summary>
        private void Initialize_ZedGraphs(ZedGraphControl ZedGraphControl)
        {
            LANLEBEXZedGraphControl.ZoomStepFraction = 0.0;
            GraphPane Pane = ZedGraphControl.GraphPane;
            Pane.Title.Text = "Electrical Angles";
            Pane.YAxis.Title.Text = "EA [cnt]";
            Pane.XAxis.Title.Text = "Samples";
            Pane.XAxis.Scale.MajorStep = Pane.YAxis.Scale.MajorStep = 100;
            Pane.XAxis.Scale.MinorStep = Pane.YAxis.Scale.MinorStep = 25;
            Pane.YAxis.MajorTic.IsOpposite = Pane.YAxis.MinorTic.IsOpposite = false;
            Pane.XAxis.MajorTic.IsOpposite = Pane.XAxis.MinorTic.IsOpposite = false;
            Pane.X2Axis.IsVisible = Pane.Y2Axis.IsVisible = false;
            Pane.XAxis.Title.IsTitleAtCross = Pane.YAxis.Title.IsTitleAtCross = false;
            Pane.YAxis.Cross = Pane.XAxis.Cross = 0;
            Pane.XAxis.MajorGrid.IsVisible = Pane.YAxis.MajorGrid.IsVisible = true;
            ZedGraphControl.AxisChange();
            ZedGraphControl.Refresh();
        }

        /// <summary>
        /// Throws if Coarse_EA and Fine_EA differ in length, and returns on empty input before
        /// Max(), which would throw on an empty array; in that case the chart keeps whatever curves
        /// it had.
        /// </summary>
        private void ZedGraph__Draw_EA(Int32[] Fine_EA, Int32[] Medium_EA, Int32[] Coarse_EA)
        {
            Int32 Length = Fine_EA.Length;
            if (Coarse_EA.Length != Length)
                throw new Exception(String.Format(
                    "ZedGraph__Draw_EA() wrong arguments:\nFine_EA length {0}; Coarse_EA length {1}",
                    Fine_EA.Length, Coarse_EA.Length));

            if (Length == 0)
                return;

            SymbolType SymbolType = SymbolType.Default;

            GraphPane LANLEBEXGraphPane = LANLEBEXZedGraphControl.GraphPane;
            LANLEBEXGraphPane.CurveList.Clear();
            LANLEBEXGraphPane.GraphObjList.Clear();
            // X spans 0 to the sample count, e.g. 200 samples give 0..200 with major ticks every
            // 10.
            LANLEBEXGraphPane.XAxis.Scale.Max = Fine_EA.Length;
            LANLEBEXGraphPane.XAxis.Scale.Min = 0;
            LANLEBEXGraphPane.XAxis.Scale.MajorStep = 10; LANLEBEXGraphPane.XAxis.Scale.MinorStep = 5;
            // Y runs from 0 to 1000 above the largest fine angle, e.g. a maximum of 64500 gives
            // 65500; the bounds come from Fine_EA alone.
            LANLEBEXGraphPane.YAxis.Scale.Max = Fine_EA.Max() + 1000; LANLEBEXGraphPane.YAxis.Scale.Min = 0;
            LANLEBEXGraphPane.YAxis.Scale.MajorStep = 10000; LANLEBEXGraphPane.YAxis.Scale.MinorStep = 1000;
            // Recomputes the axis layout with these bounds before the curves are added.
            LANLEBEXZedGraphControl.AxisChange();
            PointPairList Fine_PointPairList = new PointPairList();
            // Stays null when there is no medium array; both the loop and the curve step test for
            // that.
            PointPairList Medium_PointPairList = null;
            if (Medium_EA != null)
                Medium_PointPairList = new PointPairList();
            PointPairList Coarse_PointPairList = new PointPairList();
            for (Int32 Ind = 0; Ind < Fine_EA.Length; Ind++)
            {
                Fine_PointPairList.Add(Ind, Fine_EA[Ind]);
                if (Medium_EA != null)
                    Medium_PointPairList.Add(Ind, Medium_EA[Ind]);
                Coarse_PointPairList.Add(Ind, Coarse_EA[Ind]);
            }

            // Curves are added as Fine, Coarse, then Medium, which sets their legend order;
            // Refresh then repaints the control.
            LANLEBEXGraphPane.AddCurve("Fine", Fine_PointPairList, Color.Blue, SymbolType);
            LANLEBEXGraphPane.AddCurve("Coarse", Coarse_PointPairList, Color.Red, SymbolType);
            if (Medium_PointPairList != null)
                LANLEBEXGraphPane.AddCurve("Medium", Medium_PointPairList, Color.Green, SymbolType);

            LANLEBEXZedGraphControl.Refresh();
        }
    }
}
