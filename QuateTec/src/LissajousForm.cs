/*
 * A Windows Forms window that plots sine/cosine sample pairs as a scatter of points inside two
 * reference circles, beside a group of offset labels. The constructor stores the encoder, a scale
 * factor and a background colour. On load, ClearLissajous rebuilds the graph pane with an empty
 * point curve followed by two green circles. AddPoint then appends each new pair both to the
 * stored arrays and to that first curve. The radius and circle setters only take effect the next
 * time ClearLissajous runs.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
namespace QuateTec {
	public class LissajousForm : Form {
		/// <summary>
		/// Raw, unscaled points in the order AddPoint received them; ClearLissajous resets both
		/// arrays to empty.
		/// </summary>
		public double[] XAxisData=new double[0];
		public double[] YAxisData=new double[0];
		public Label Fine_Sine__label;
		public Label Fine_Cosine__label;
		public Label Coarse_Sine__label;
		public Label Coarse_Cosine__label;
		private Label label11;
		private Label label14;
		internal ZedGraph.ZedGraphControl zedGraphControl;
		private SSiNCP Encoder;
		private Label Medium__label;
		public Label Medium_Cosine__label;
		public Label Medium_Sine__label;
		private GroupBox Offsets__groupBox;
		private Label label4;
		private Label label3;
		/// <summary>
		/// Sets the axis range to plus or minus this value. This setter and the two below do not
		/// redraw the graph.
		/// </summary>
		private double maximumRadius=600;
		public double MaximumRadius {
			set {
				maximumRadius=value;
			}
		}
		private double maximumNominal=550;
		public double MaximumNominal {
			set {
				maximumNominal=value;
			}
		}
		private double minimumNominal=450;
		public double MinimumNominal {
			set {
				minimumNominal=value;
			}
		}
		/// <summary>
		/// Multiplied together with 1000 into every plotted coordinate in AddPoint.
		/// </summary>
		private double _K;
		private bool gridON;
		public bool GridON {
			set {
				// Unlike the other setters, this applies to the existing pane at once and
				// invalidates it so the grid change is repainted.
				gridON=value;
				((ZedGraph.MinorGrid)zedGraphControl.GraphPane.XAxis.MajorGrid).IsVisible=((ZedGraph.MinorGrid)zedGraphControl.GraphPane.YAxis.MajorGrid).IsVisible=gridON;
				zedGraphControl.Invalidate();
			}
		}
		private System.Drawing.Color _ZedGraphsBackGroundColor;
		internal LissajousForm(SSiNCP Value,double K,System.Drawing.Color ZedGraphsBackGroundColor) {
			InitializeComponent();
			Encoder=Value;
			_K=K;
			_ZedGraphsBackGroundColor=ZedGraphsBackGroundColor;
		}
		private System.ComponentModel.IContainer components=null;
		//------------------------------------------------------------------
		// Windows Forms code
		//------------------------------------------------------------------
		private void LissajousForm_Load(object sender, System.EventArgs e) {
			ClearLissajous();
			// The medium row is shown only in tri-speed mode. The offsets group is disabled when
			// the mode is fine-only.
			Medium_Cosine__label.Visible=Medium_Sine__label.Visible=Medium__label.Visible=Encoder.TriSpeedMode;
			if (Encoder.APMode==APMode.FineOnly) {
				Offsets__groupBox.Enabled=false;
			}
		}
		public void ClearLissajous() {
			// Calls that arrive after the form is closed return here instead of touching disposed
			// controls.
			if (IsDisposed) {
				return;
			}
			this.XAxisData=new double[0];
			this.YAxisData=new double[0];
			zedGraphControl.GraphPane.Title.Text="";
			zedGraphControl.GraphPane.YAxis.Title.Text="Sine [mV]";
			zedGraphControl.GraphPane.XAxis.Title.Text="Cosine [mV]";
			zedGraphControl.GraphPane.XAxis.Title.IsTitleAtCross=false;
			zedGraphControl.GraphPane.YAxis.Title.IsTitleAtCross=false;
			zedGraphControl.GraphPane.Chart.Fill=new ZedGraph.Fill(_ZedGraphsBackGroundColor);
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
			zedGraphControl.GraphPane.XAxis.Scale.Max=zedGraphControl.GraphPane.YAxis.Scale.Max=maximumRadius;
			zedGraphControl.GraphPane.XAxis.Scale.Min=zedGraphControl.GraphPane.YAxis.Scale.Min=-maximumRadius;
			zedGraphControl.GraphPane.XAxis.Scale.MajorStep=zedGraphControl.GraphPane.YAxis.Scale.MajorStep=200;
			zedGraphControl.GraphPane.XAxis.Scale.MinorStep=zedGraphControl.GraphPane.YAxis.Scale.MinorStep=100;
			// This curve is added first so it sits at CurveList index 0, which AddPoint writes to.
			// Its line is hidden, so samples appear as separate 3-size circles.
			ZedGraph.LineItem CurveLine=zedGraphControl.GraphPane.AddCurve("",null,System.Drawing.Color.Blue,ZedGraph.SymbolType.Circle);
			CurveLine.Line.IsVisible=false;
			CurveLine.Symbol.Size=3;
			// These locals shadow the fields. They hold 360 samples at one-degree steps; for
			// example, I=90 gives (0, maximumNominal).
			double [] XAxisData=new double[360];
			double [] YAxisData=new double[360];
			for (int I=0;I<XAxisData.Length;I++) {
				XAxisData[I]=maximumNominal*Math.Cos(I/360.0*2.0*Math.PI);
				YAxisData[I]=maximumNominal*Math.Sin(I/360.0*2.0*Math.PI);
			}
			zedGraphControl.GraphPane.AddCurve("",XAxisData,YAxisData,System.Drawing.Color.Green,ZedGraph.SymbolType.Default);
			for (int I=0;I<XAxisData.Length;I++) {
				XAxisData[I]=minimumNominal*Math.Cos(I/360.0*2.0*Math.PI);
				YAxisData[I]=minimumNominal*Math.Sin(I/360.0*2.0*Math.PI);
			}
			zedGraphControl.GraphPane.AddCurve("",XAxisData,YAxisData,System.Drawing.Color.Green,ZedGraph.SymbolType.Default);
			// Both axes cross at zero, so the circles are centred on the origin.
			zedGraphControl.GraphPane.XAxis.Cross=zedGraphControl.GraphPane.YAxis.Cross=0;
			((ZedGraph.MinorGrid)zedGraphControl.GraphPane.XAxis.MajorGrid).IsVisible=((ZedGraph.MinorGrid)zedGraphControl.GraphPane.XAxis.MajorGrid).IsVisible=gridON;
			// Recomputes the axes after the scale changes above, before the repaint.
			zedGraphControl.GraphPane.AxisChange();
			zedGraphControl.Invalidate();
		}
		public void AddPoint(double X, double Y) {
			if (IsDisposed) {
				return;
			}
			// Each call grows both arrays by exactly one element.
			Array.Resize(ref XAxisData,XAxisData.Length+1);
			XAxisData[XAxisData.Length-1]=X;
			Array.Resize(ref YAxisData,YAxisData.Length+1);
			// Only the plotted copy is scaled. For example, X=0.25 and _K=2 give 0.25×2×1000 =
			// 500, which falls between the default 450 and 550 circles.
			YAxisData[YAxisData.Length-1]=Y;
			((ZedGraph.PointPairList)((ZedGraph.CurveList)zedGraphControl.GraphPane.CurveList)[0].Points).Add(X*_K*1000,Y*_K*1000);
			zedGraphControl.Invalidate();
		}
		protected override void Dispose(bool disposing) {
			// The components container is released only on an explicit dispose, not from a
			// finalizer.
			if (disposing) {
				if (components!=null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Places the graph at the top and the offsets group below it. The medium row starts hidden
		/// until Load decides whether to show it.
		/// </summary>
		private void InitializeComponent() {
			this.components=new System.ComponentModel.Container();
			this.Fine_Sine__label=new System.Windows.Forms.Label();
			this.Fine_Cosine__label=new System.Windows.Forms.Label();
			this.Coarse_Sine__label=new System.Windows.Forms.Label();
			this.Coarse_Cosine__label=new System.Windows.Forms.Label();
			this.label11=new System.Windows.Forms.Label();
			this.label14=new System.Windows.Forms.Label();
			this.zedGraphControl=new ZedGraph.ZedGraphControl();
			this.Medium__label=new System.Windows.Forms.Label();
			this.Medium_Cosine__label=new System.Windows.Forms.Label();
			this.Medium_Sine__label=new System.Windows.Forms.Label();
			this.Offsets__groupBox=new System.Windows.Forms.GroupBox();
			this.label3=new System.Windows.Forms.Label();
			this.label4=new System.Windows.Forms.Label();
			this.Offsets__groupBox.SuspendLayout();
			this.SuspendLayout();
			this.Fine_Sine__label.Font=new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.Fine_Sine__label.Location=new System.Drawing.Point(108, 42);
			this.Fine_Sine__label.Name="Fine_Sine__label";
			this.Fine_Sine__label.Size=new System.Drawing.Size(58, 18);
			this.Fine_Sine__label.TabIndex=7;
			this.Fine_Sine__label.Text="0.00";
			this.Fine_Sine__label.TextAlign=System.Drawing.ContentAlignment.MiddleLeft;
			this.Fine_Cosine__label.Font=new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.Fine_Cosine__label.Location=new System.Drawing.Point(193, 42);
			this.Fine_Cosine__label.Name="Fine_Cosine__label";
			this.Fine_Cosine__label.Size=new System.Drawing.Size(58, 18);
			this.Fine_Cosine__label.TabIndex=8;
			this.Fine_Cosine__label.Text="0.00";
			this.Fine_Cosine__label.TextAlign=System.Drawing.ContentAlignment.MiddleLeft;
			this.Coarse_Sine__label.Font=new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.Coarse_Sine__label.Location=new System.Drawing.Point(108, 66);
			this.Coarse_Sine__label.Name="Coarse_Sine__label";
			this.Coarse_Sine__label.Size=new System.Drawing.Size(58, 18);
			this.Coarse_Sine__label.TabIndex=9;
			this.Coarse_Sine__label.Text="0.00";
			this.Coarse_Sine__label.TextAlign=System.Drawing.ContentAlignment.MiddleLeft;
			this.Coarse_Cosine__label.Font=new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.Coarse_Cosine__label.Location=new System.Drawing.Point(193, 66);
			this.Coarse_Cosine__label.Name="Coarse_Cosine__label";
			this.Coarse_Cosine__label.Size=new System.Drawing.Size(58, 18);
			this.Coarse_Cosine__label.TabIndex=10;
			this.Coarse_Cosine__label.Text="0.00";
			this.Coarse_Cosine__label.TextAlign=System.Drawing.ContentAlignment.MiddleLeft;
			this.label11.AutoSize=true;
			this.label11.Font=new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.label11.Location=new System.Drawing.Point(6, 42);
			this.label11.Name="label11";
			this.label11.Size=new System.Drawing.Size(36, 18);
			this.label11.TabIndex=13;
			this.label11.Text="Fine";
			this.label14.AutoSize=true;
			this.label14.Font=new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.label14.Location=new System.Drawing.Point(6, 66);
			this.label14.Name="label14";
			this.label14.Size=new System.Drawing.Size(57, 18);
			this.label14.TabIndex=15;
			this.label14.Text="Coarse";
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
			this.zedGraphControl.Size=new System.Drawing.Size(467, 453);
			this.zedGraphControl.TabIndex=19;
			this.Medium__label.AutoSize=true;
			this.Medium__label.Font=new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.Medium__label.Location=new System.Drawing.Point(6, 92);
			this.Medium__label.Name="Medium__label";
			this.Medium__label.Size=new System.Drawing.Size(61, 18);
			this.Medium__label.TabIndex=22;
			this.Medium__label.Text="Medium";
			this.Medium__label.Visible=false;
			this.Medium_Cosine__label.Font=new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.Medium_Cosine__label.Location=new System.Drawing.Point(193, 92);
			this.Medium_Cosine__label.Name="Medium_Cosine__label";
			this.Medium_Cosine__label.Size=new System.Drawing.Size(58, 18);
			this.Medium_Cosine__label.TabIndex=21;
			this.Medium_Cosine__label.Text="0.00";
			this.Medium_Cosine__label.TextAlign=System.Drawing.ContentAlignment.MiddleLeft;
			this.Medium_Cosine__label.Visible=false;
			this.Medium_Sine__label.Font=new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.Medium_Sine__label.Location=new System.Drawing.Point(108, 92);
			this.Medium_Sine__label.Name="Medium_Sine__label";
			this.Medium_Sine__label.Size=new System.Drawing.Size(58, 18);
			this.Medium_Sine__label.TabIndex=20;
			this.Medium_Sine__label.Text="0.00";
			this.Medium_Sine__label.TextAlign=System.Drawing.ContentAlignment.MiddleLeft;
			this.Medium_Sine__label.Visible=false;
			this.Offsets__groupBox.Controls.Add(this.label4);
			this.Offsets__groupBox.Controls.Add(this.label3);
			this.Offsets__groupBox.Controls.Add(this.label11);
			this.Offsets__groupBox.Controls.Add(this.Medium_Cosine__label);
			this.Offsets__groupBox.Controls.Add(this.Fine_Sine__label);
			this.Offsets__groupBox.Controls.Add(this.Medium__label);
			this.Offsets__groupBox.Controls.Add(this.Medium_Sine__label);
			this.Offsets__groupBox.Controls.Add(this.label14);
			this.Offsets__groupBox.Controls.Add(this.Coarse_Sine__label);
			this.Offsets__groupBox.Controls.Add(this.Coarse_Cosine__label);
			this.Offsets__groupBox.Controls.Add(this.Fine_Cosine__label);
			this.Offsets__groupBox.Font=new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.Offsets__groupBox.Location=new System.Drawing.Point(12, 481);
			this.Offsets__groupBox.Name="Offsets__groupBox";
			this.Offsets__groupBox.Size=new System.Drawing.Size(270, 123);
			this.Offsets__groupBox.TabIndex=24;
			this.Offsets__groupBox.TabStop=false;
			this.Offsets__groupBox.Text="Offsets [mV]";
			this.label3.AutoSize=true;
			this.label3.Font=new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Underline);
			this.label3.Location=new System.Drawing.Point(108, 18);
			this.label3.Name="label3";
			this.label3.Size=new System.Drawing.Size(37, 18);
			this.label3.TabIndex=24;
			this.label3.Text="Sine";
			this.label4.AutoSize=true;
			this.label4.Font=new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Underline);
			this.label4.Location=new System.Drawing.Point(193, 18);
			this.label4.Name="label4";
			this.label4.Size=new System.Drawing.Size(55, 18);
			this.label4.TabIndex=25;
			this.label4.Text="Cosine";
			this.AutoScaleDimensions=new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize=new System.Drawing.Size(493, 617);
			this.Controls.Add(this.Offsets__groupBox);
			this.Controls.Add(this.zedGraphControl);
			this.FormBorderStyle=System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox=false;
			this.MaximumSize=new System.Drawing.Size(999, 999);
			this.MinimizeBox=false;
			this.Name="LissajousForm";
			this.ShowIcon=false;
			this.ShowInTaskbar=false;
			this.StartPosition=System.Windows.Forms.FormStartPosition.Manual;
			this.Text="Lissajous";
			this.Load+=new System.EventHandler(this.LissajousForm_Load);
			this.Offsets__groupBox.ResumeLayout(false);
			this.Offsets__groupBox.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
