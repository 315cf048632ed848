/*
 * Displays a single scrolling trace of angle values in degrees on a fixed 0 to 360 Y scale, inside
 * a small fixed-size window with a current-value label. The constructor only stores the chart
 * background colour. The Load handler then calls ClearEAGraph, which configures the pane, locks
 * zoom and pan, and creates the one curve. AddPoint appends values to that curve and keeps a
 * window of Buffer points, while GridON toggles the Y major grid. AddPoint reads CurveList[0], so
 * ClearEAGraph must have run before it is called.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
namespace QuateTec {
	public class EAForm : Form {
		private Label label1;
		public Label Current_EAvalue__label;
		private ZedGraph.ZedGraphControl zedGraphControl;
		/// <summary>
		/// Sets both how many points the trace holds and the X axis maximum. AddPoint converts it
		/// to int, so it is used as a whole count.
		/// </summary>
		private double Buffer=100.0;
		/// <summary>
		/// Stored so that ClearEAGraph can reapply the grid state when it rebuilds the pane. It is
		/// false until the setter runs.
		/// </summary>
		private bool gridON;
		public bool GridON {
			set {
				gridON=value;
				((ZedGraph.MinorGrid)(zedGraphControl.GraphPane.YAxis.MajorGrid)).IsVisible=gridON;
				zedGraphControl.Invalidate();
			}
		}
		private System.Drawing.Color _ZedGraphsBackGroundColor;
		/// <summary>
		/// The background colour is only stored here. It takes effect when ClearEAGraph runs on
		/// Load.
		/// </summary>
		public EAForm(System.Drawing.Color ZedGraphsBackGroundColor) {
			InitializeComponent();
			_ZedGraphsBackGroundColor=ZedGraphsBackGroundColor;
		}
		private System.ComponentModel.IContainer components=null;
		//------------------------------------------------------------------
		// Windows Forms code
		//------------------------------------------------------------------
		private void EAForm_Load(object sender, System.EventArgs e) {
			ClearEAGraph();
		}
		/// <summary>
		/// Rebuilds the pane from scratch, so calling it again drops every plotted angle. Returns
		/// early once the form is disposed, so late calls after closing do nothing.
		/// </summary>
		public void ClearEAGraph() {
			if (IsDisposed) {
				return;
			}
			zedGraphControl.GraphPane.Title.Text="";
			zedGraphControl.GraphPane.YAxis.Title.Text="EA [Degrees]";
			zedGraphControl.GraphPane.Chart.Fill=new ZedGraph.Fill(_ZedGraphsBackGroundColor);
			// Mouse zoom and pan are switched off so the user cannot change the fixed axis ranges
			// set below.
			zedGraphControl.ZoomButtons=System.Windows.Forms.MouseButtons.None;
			zedGraphControl.ZoomButtons2=System.Windows.Forms.MouseButtons.None;
			zedGraphControl.ZoomStepFraction=0;
			zedGraphControl.PanButtons2=System.Windows.Forms.MouseButtons.None;
			((ZedGraph.CurveList)zedGraphControl.GraphPane.CurveList).Clear();
			((ZedGraph.GraphObjList)zedGraphControl.GraphPane.GraphObjList).Clear();
			((ZedGraph.MinorTic)zedGraphControl.GraphPane.YAxis.MajorTic).IsOpposite=false;
			zedGraphControl.GraphPane.YAxis.MinorTic.IsOpposite=false;
			((ZedGraph.MinorTic)zedGraphControl.GraphPane.XAxis.MajorTic).IsOpposite=false;
			zedGraphControl.GraphPane.XAxis.MinorTic.IsOpposite=false;
			zedGraphControl.GraphPane.X2Axis.IsVisible=false;
			zedGraphControl.GraphPane.Y2Axis.IsVisible=false;
			// The Y range is fixed to a full turn, 0 to 360 degrees, with a 30-degree major step.
			zedGraphControl.GraphPane.YAxis.Scale.Min=0;
			zedGraphControl.GraphPane.YAxis.Scale.Max=360;
			zedGraphControl.GraphPane.YAxis.Scale.MajorStep=30;
			zedGraphControl.GraphPane.YAxis.Scale.MinorStep=10;
			zedGraphControl.GraphPane.XAxis.Scale.Min=0;
			zedGraphControl.GraphPane.XAxis.Scale.Max=Buffer;
			// This must stay the only curve. AddPoint always writes to CurveList[0].
			zedGraphControl.GraphPane.AddCurve("",null,System.Drawing.Color.Blue,ZedGraph.SymbolType.Default);
			zedGraphControl.GraphPane.XAxis.IsVisible=false;
			((ZedGraph.MinorGrid)zedGraphControl.GraphPane.YAxis.MajorGrid).IsVisible=gridON;
			// AxisChange recomputes the pane layout after the scale changes, and Invalidate then
			// schedules a repaint.
			zedGraphControl.GraphPane.AxisChange();
			zedGraphControl.Invalidate();
		}
		/// <summary>
		/// Keeps at most Buffer points. While filling, X equals the point count. Once full, the
		/// oldest point is dropped and the rest are renumbered from 0, so the trace scrolls left
		/// inside the fixed X range of 0 to Buffer.
		/// </summary>
		public void AddPoint(float Point) {
			if (IsDisposed) {
				return;
			}
			ZedGraph.PointPairList PPL=(ZedGraph.PointPairList)((ZedGraph.CurveList)zedGraphControl.GraphPane.CurveList)[0].Points;
			if (PPL.Count>=Buffer) {
				PPL.RemoveAt(0);
				// The length Buffer-1 matches the count left after RemoveAt. For a Buffer of 100
				// that is 99, so the remaining points get X values 0 to 98.
				double[] X=new double[System.Convert.ToInt32(Buffer)-1];
				for (int I=0;I<X.Length;I++) {
					X[I]=I;
				}
				PPL.SetX(X);
				PPL.Add(Buffer,Point);
			}
			else {
				PPL.Add(PPL.Count-1+1,Point);
			}
			zedGraphControl.AxisChange();
			zedGraphControl.Invalidate();
		}
		/// <summary>
		/// Releases the designer components when disposing. After this, IsDisposed makes any later
		/// ClearEAGraph or AddPoint call do nothing.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components!=null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent() {
			this.components=new System.ComponentModel.Container();
			this.label1=new System.Windows.Forms.Label();
			this.Current_EAvalue__label=new System.Windows.Forms.Label();
			this.zedGraphControl=new ZedGraph.ZedGraphControl();
			this.SuspendLayout();
			this.label1.AutoSize=true;
			this.label1.Font=new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.label1.Location=new System.Drawing.Point(177, 263);
			this.label1.Name="label1";
			this.label1.Size=new System.Drawing.Size(99, 18);
			this.label1.TabIndex=1;
			this.label1.Text="Current value:";
			this.Current_EAvalue__label.Font=new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.Current_EAvalue__label.Location=new System.Drawing.Point(285, 265);
			this.Current_EAvalue__label.Name="Current_EAvalue__label";
			this.Current_EAvalue__label.Size=new System.Drawing.Size(252, 18);
			this.Current_EAvalue__label.TabIndex=12;
			this.Current_EAvalue__label.Text="0.00 ° ";
			this.Current_EAvalue__label.TextAlign=System.Drawing.ContentAlignment.MiddleLeft;
			this.zedGraphControl.Location=new System.Drawing.Point(13, 13);
			this.zedGraphControl.Margin=new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.zedGraphControl.Name="zedGraphControl";
			this.zedGraphControl.Padding=new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.zedGraphControl.ScrollGrace=0;
			this.zedGraphControl.ScrollMaxX=0;
			this.zedGraphControl.ScrollMaxY=0;
			this.zedGraphControl.ScrollMaxY2=0;
			this.zedGraphControl.ScrollMinX=0;
			this.zedGraphControl.ScrollMinY=0;
			this.zedGraphControl.ScrollMinY2=0;
			this.zedGraphControl.Size=new System.Drawing.Size(524, 246);
			this.zedGraphControl.TabIndex=19;
			this.AutoScaleDimensions=new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize=new System.Drawing.Size(550, 290);
			this.Controls.Add(this.zedGraphControl);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.Current_EAvalue__label);
			this.FormBorderStyle=System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox=false;
			this.MinimizeBox=false;
			this.Name="EAForm";
			this.ShowIcon=false;
			this.ShowInTaskbar=false;
			this.Text="Electric Angle";
			this.Load+=new System.EventHandler(this.EAForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
