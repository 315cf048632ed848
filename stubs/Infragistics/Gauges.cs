// Stands in for the gauges of Infragistics' UltraGauge object model (Infragistics.UltraGauge.Resources), written from
// its callers in 001 only (GaugeColors, MainForm, MtCalibrationForm): radial and linear gauges, their scales, ranges
// and markers (needles and bars), each painted plainly where its value puts it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using GaugeControl = Infragistics.Win.UltraWinGauge.UltraGauge;

namespace Infragistics.UltraGauge.Resources
{
	public abstract class Gauge
	{
		/// <summary>Where the gauge sits in its control; empty = the whole control.</summary>
		public Rectangle Bounds { get; set; }

		internal abstract void Paint(Graphics g, Rectangle area);
	}

	public abstract class GaugeScale
	{
		public List<NumericAxis> Axes { get; } = new List<NumericAxis>();
		public List<GaugeMarker> Markers { get; } = new List<GaugeMarker>();
		public GaugeTickmarks MajorTickmarks { get; } = new GaugeTickmarks();
		public GaugeTickmarks MinorTickmarks { get; } = new GaugeTickmarks();
		public GaugeLabels Labels { get; } = new GaugeLabels();

		internal double EndValue => Axes.Count > 0 ? Axes[0].EndValue : 100;

		/// <summary>The point of a value on the axis, at an extent in percent (of the radius, or across a bar).</summary>
		internal abstract PointF Point(double value, double extent);

		/// <summary>True when the end of the axis falls on its start (a full circle), so no mark is drawn there twice.</summary>
		internal abstract bool Closed { get; }

		private IEnumerable<double> Steps(double frequency)
		{
			for (int i = 0; frequency > 0 && i * frequency <= EndValue * (1 + 1e-9); i++)
				if (!(Closed && i > 0 && Math.Abs(i * frequency - EndValue) < 1e-9 * Math.Max(1, EndValue)))
					yield return i * frequency;
		}

		protected void PaintMarks(Graphics g)
		{
			foreach (GaugeTickmarks ticks in new[] { MinorTickmarks, MajorTickmarks })
				foreach (double value in Steps(ticks.Frequency))
					ticks.Paint(g, Point(value, ticks.StartExtent), Point(value, ticks.EndExtent));
			foreach (double value in Steps(Labels.Frequency))
				Labels.Paint(g, Point(value, Labels.Extent), value);
			foreach (GaugeMarker marker in Markers)
				if (marker.Visible) marker.Paint(g, this);
		}
	}

	public abstract class GaugeMarker
	{
		private double value;
		private bool visible = true;

		public double Value { get => value; set { this.value = value; GaugeControl.Changed(); } }
		public bool Visible { get => visible; set { visible = value; GaugeControl.Changed(); } }
		/// <summary>The marker is drawn at its value rounded to a multiple of this; 0 = unrounded.</summary>
		public double Precision { get; set; }
		public MarkerResponse Response { get; } = new MarkerResponse();
		public BrushElementCollection BrushElements { get; } = new BrushElementCollection();
		public StrokeElement StrokeElement { get; } = new StrokeElement();

		internal double ShownValue => Precision > 0 ? Math.Round(value / Precision) * Precision : value;

		internal abstract void Paint(Graphics g, GaugeScale scale);

		protected void Paint(Graphics g, GraphicsPath path)
		{
			BrushElements.Fill(g, path);
			StrokeElement.Draw(g, path);
		}
	}

	public class RadialGauge : Gauge
	{
		public RadialGaugeDial Dial { get; } = new RadialGaugeDial();
		public RadialGaugeDial OverDial { get; } = new RadialGaugeDial();
		public List<RadialGaugeScale> Scales { get; } = new List<RadialGaugeScale>();

		internal override void Paint(Graphics g, Rectangle area)
		{
			Dial.Paint(g, area);
			Rectangle dial = Dial.Bounds.IsEmpty ? area : new Rectangle(area.X + Dial.Bounds.X, area.Y + Dial.Bounds.Y, Dial.Bounds.Width, Dial.Bounds.Height);
			foreach (RadialGaugeScale scale in Scales)
				scale.Paint(g, dial);
			OverDial.Paint(g, area);
		}
	}

	/// <summary>Values run clockwise from StartAngle to EndAngle, in degrees (0 = three o'clock, -90 = top).</summary>
	public class RadialGaugeScale : GaugeScale
	{
		private PointF center;
		private float radius;

		public double StartAngle { get; set; }
		public double EndAngle { get; set; } = 360;
		public List<RadialGaugeRange> Ranges { get; } = new List<RadialGaugeRange>();

		internal double Angle(double value) => StartAngle + value / EndValue * (EndAngle - StartAngle);

		internal override PointF Point(double value, double extent) => At(Angle(value), extent);

		internal override bool Closed => Math.Abs(Math.Abs(EndAngle - StartAngle) - 360) < 1e-9;

		/// <summary>The point at an angle and an extent, moved sideways by across (both in percent of the radius).</summary>
		internal PointF At(double angle, double extent, double across = 0)
		{
			double a = angle * Math.PI / 180, r = radius / 100;
			return new PointF(center.X + (float)(r * (extent * Math.Cos(a) - across * Math.Sin(a))),
				center.Y + (float)(r * (extent * Math.Sin(a) + across * Math.Cos(a))));
		}

		internal float Length(double percent) => (float)(radius * percent / 100);

		/// <summary>The ring piece from angle over sweep degrees, between two extents; a pie when inner is 0.</summary>
		internal GraphicsPath Sector(double angle, double sweep, double inner, double outer)
		{
			GraphicsPath path = new GraphicsPath();
			float ro = Length(outer), ri = Length(inner), s = (float)Math.Max(-360, Math.Min(360, sweep));
			if (ro <= 0 || s == 0) return path;
			if (ri <= 0)
				path.AddPie(center.X - ro, center.Y - ro, 2 * ro, 2 * ro, (float)angle, s);
			else
			{
				path.AddArc(center.X - ro, center.Y - ro, 2 * ro, 2 * ro, (float)angle, s);
				path.AddArc(center.X - ri, center.Y - ri, 2 * ri, 2 * ri, (float)angle + s, -s);
				path.CloseFigure();
			}
			return path;
		}

		internal void Paint(Graphics g, RectangleF dial)
		{
			center = new PointF(dial.X + dial.Width / 2, dial.Y + dial.Height / 2);
			radius = Math.Min(dial.Width, dial.Height) / 2;
			foreach (RadialGaugeRange range in Ranges)
				if (range.Visible) range.Paint(g, this);
			PaintMarks(g);
		}
	}

	public abstract class GaugeRange
	{
		private bool visible = true;

		public BrushElementCollection BrushElements { get; } = new BrushElementCollection();
		public double StartValue { get; set; }
		public double EndValue { get; set; }
		public double OuterExtent { get; set; } = 100;
		public bool Visible { get => visible; set { visible = value; GaugeControl.Changed(); } }
	}

	public class RadialGaugeRange : GaugeRange
	{
		public double InnerExtentStart { get; set; }
		public double InnerExtentEnd { get; set; }

		internal void Paint(Graphics g, RadialGaugeScale scale)
		{
			double start = scale.Angle(StartValue);
			using (GraphicsPath path = scale.Sector(start, scale.Angle(EndValue) - start, InnerExtentStart, OuterExtent))
				BrushElements.Fill(g, path);
		}
	}

	/// <summary>A ring bar from StartAngle (degrees, as the scale's) to the marker's value.</summary>
	public class RadialGaugeBarMarker : GaugeMarker
	{
		private double startAngle;

		public double InnerExtent { get; set; }
		public double OuterExtent { get; set; } = 100;
		public double StartAngle { get => startAngle; set { startAngle = value; GaugeControl.Changed(); } }

		internal override void Paint(Graphics g, GaugeScale scale)
		{
			RadialGaugeScale radial = (RadialGaugeScale)scale;
			using (GraphicsPath path = radial.Sector(StartAngle, radial.Angle(ShownValue) - StartAngle, InnerExtent, OuterExtent))
				Paint(g, path);
		}
	}

	/// <summary>A needle from the centre to EndExtent, StartWidth wide at the centre and MidWidth at MidExtent, on a
	/// round anchor StartWidth in radius (all in percent of the radius).</summary>
	public class RadialGaugeNeedle : GaugeMarker
	{
		public bool AllowDrag { get; set; }
		public NeedleAnchor Anchor { get; } = new NeedleAnchor();
		public double EndExtent { get; set; } = 80;
		public double MidExtent { get; set; }
		public double MidWidth { get; set; } = 3;
		public double StartWidth { get; set; } = 5;
		public Measure WidthMeasure { get; set; }

		internal override void Paint(Graphics g, GaugeScale scale)
		{
			RadialGaugeScale radial = (RadialGaugeScale)scale;
			double a = radial.Angle(ShownValue);
			using (GraphicsPath path = new GraphicsPath())
			{
				path.AddPolygon(new[] { radial.At(a, 0, StartWidth / 2), radial.At(a, MidExtent, MidWidth / 2), radial.At(a, EndExtent),
					radial.At(a, MidExtent, -MidWidth / 2), radial.At(a, 0, -StartWidth / 2) });
				Paint(g, path);
			}
			float r = radial.Length(StartWidth);
			if (r <= 0) return;
			PointF c = radial.At(a, 0);
			using (GraphicsPath anchor = new GraphicsPath())
			{
				anchor.AddEllipse(c.X - r, c.Y - r, 2 * r, 2 * r);
				Anchor.BrushElements.Fill(g, anchor);
				Anchor.StrokeElement.Draw(g, anchor);
			}
		}
	}

	/// <summary>A bar gauge: horizontal when wider than high (values left to right), else vertical (bottom to top).</summary>
	public class LinearGauge : Gauge
	{
		public List<LinearGaugeScale> Scales { get; } = new List<LinearGaugeScale>();

		internal override void Paint(Graphics g, Rectangle area)
		{
			foreach (LinearGaugeScale scale in Scales)
				scale.Paint(g, area);
		}
	}

	/// <summary>The axis runs from StartExtent to EndExtent percent along the gauge; extents across are percent of its
	/// width, from the bottom (horizontal) or the left (vertical).</summary>
	public class LinearGaugeScale : GaugeScale
	{
		private RectangleF area;

		public double StartExtent { get; set; }
		public double EndExtent { get; set; } = 100;
		public List<LinearGaugeRange> Ranges { get; } = new List<LinearGaugeRange>();

		internal override bool Closed => false;

		internal override PointF Point(double value, double extent)
		{
			double along = (StartExtent + Math.Max(0, Math.Min(1, value / EndValue)) * (EndExtent - StartExtent)) / 100;
			return area.Width >= area.Height
				? new PointF(area.Left + (float)(along * area.Width), area.Bottom - (float)(extent / 100 * area.Height))
				: new PointF(area.Left + (float)(extent / 100 * area.Width), area.Bottom - (float)(along * area.Height));
		}

		/// <summary>The rectangle between two values and two extents across.</summary>
		internal GraphicsPath Box(double fromValue, double toValue, double inner, double outer)
		{
			PointF a = Point(fromValue, inner), b = Point(toValue, outer);
			GraphicsPath path = new GraphicsPath();
			path.AddRectangle(RectangleF.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y)));
			return path;
		}

		internal void Paint(Graphics g, RectangleF area)
		{
			this.area = area;
			foreach (LinearGaugeRange range in Ranges)
				if (range.Visible)
					using (GraphicsPath path = Box(range.StartValue, range.EndValue, range.InnerExtent, range.OuterExtent))
						range.BrushElements.Fill(g, path);
			PaintMarks(g);
		}
	}

	public class LinearGaugeRange : GaugeRange
	{
		public double InnerExtent { get; set; }
	}

	/// <summary>A bar from the start of the axis to the marker's value, between two extents across.</summary>
	public class LinearGaugeBarMarker : GaugeMarker
	{
		public double InnerExtent { get; set; }
		public double OuterExtent { get; set; } = 100;

		internal override void Paint(Graphics g, GaugeScale scale)
		{
			using (GraphicsPath path = ((LinearGaugeScale)scale).Box(0, ShownValue, InnerExtent, OuterExtent))
				Paint(g, path);
		}
	}

	/// <summary>A line three pixels wide across the gauge at the marker's value, from StartExtent to EndExtent, in the
	/// colour of its first brush.</summary>
	public class LinearGaugeNeedle : GaugeMarker
	{
		public double StartExtent { get; set; }
		public double EndExtent { get; set; } = 100;

		internal override void Paint(Graphics g, GaugeScale scale)
		{
			if (BrushElements.Count == 0) return;
			using (Pen pen = new Pen(BrushElements.MainColor, 3))
				g.DrawLine(pen, scale.Point(ShownValue, StartExtent), scale.Point(ShownValue, EndExtent));
		}
	}
}
