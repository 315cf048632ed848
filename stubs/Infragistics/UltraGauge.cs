// Stands in for Infragistics' UltraGauge control (Infragistics.Win.UltraWinGauge.UltraGauge), written from its
// callers in 001 only (MainForm, MtCalibrationForm): a control that paints its gauges plainly and repaints when a
// value of one of them changes.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using Infragistics.UltraGauge.Resources;

namespace Infragistics.Win.UltraWinGauge
{
	public class UltraGauge : Control
	{
		// Every change of a value, a visibility or a brush counts here; a gauge that painted an older count repaints.
		private static int changes;
		private int painted = -1;
		private readonly System.Windows.Forms.Timer refresh = new System.Windows.Forms.Timer { Interval = 20 };

		public List<Gauge> Gauges { get; } = new List<Gauge>();

		public UltraGauge()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint
				| ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
			refresh.Tick += (sender, e) => { if (painted != changes) Invalidate(); };
			refresh.Start();
		}

		internal static void Changed() => Interlocked.Increment(ref changes);

		protected override void OnPaint(PaintEventArgs e)
		{
			painted = changes;
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			foreach (Gauge gauge in Gauges)
				gauge.Paint(e.Graphics, gauge.Bounds.IsEmpty ? ClientRectangle : gauge.Bounds);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) refresh.Dispose();
			base.Dispose(disposing);
		}
	}
}
