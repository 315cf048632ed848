// Stands in for the appearance parts of Infragistics' UltraGauge object model (Infragistics.UltraGauge.Resources),
// written from its callers in 001 only (GaugeColors, MainForm, MtCalibrationForm): brushes, strokes, shadows, dials,
// tickmarks, labels, axes and the enums they take.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GaugeControl = Infragistics.Win.UltraWinGauge.UltraGauge;

namespace Infragistics.UltraGauge.Resources
{
	public enum Gradient { BackwardDiagonal = LinearGradientMode.BackwardDiagonal }

	/// <summary>Widths and radii given in percent of the scale's radius.</summary>
	public enum Measure { Percent }

	public enum RadialLabelOrientation { Horizontal }

	public abstract class BrushElement
	{
		internal abstract Brush CreateBrush(RectangleF bounds);
		internal abstract Color MainColor { get; }
	}

	public class SolidFillBrushElement : BrushElement
	{
		public Color Color { get; set; }
		internal override Brush CreateBrush(RectangleF bounds) => new SolidBrush(Color);
		internal override Color MainColor => Color;
	}

	public class SimpleGradientBrushElement : BrushElement
	{
		public Color StartColor { get; set; }
		public Color EndColor { get; set; }
		public Gradient GradientStyle { get; set; }

		internal override Brush CreateBrush(RectangleF bounds) => new LinearGradientBrush(
			new RectangleF(bounds.X, bounds.Y, Math.Max(1, bounds.Width), Math.Max(1, bounds.Height)),
			StartColor, EndColor, (LinearGradientMode)GradientStyle);
		internal override Color MainColor => StartColor;
	}

	/// <summary>Brushes painted one over the other, in order.</summary>
	public class BrushElementCollection : Collection<BrushElement>
	{
		protected override void InsertItem(int index, BrushElement item) { base.InsertItem(index, item); GaugeControl.Changed(); }
		protected override void SetItem(int index, BrushElement item) { base.SetItem(index, item); GaugeControl.Changed(); }
		protected override void RemoveItem(int index) { base.RemoveItem(index); GaugeControl.Changed(); }
		protected override void ClearItems() { base.ClearItems(); GaugeControl.Changed(); }

		internal Color MainColor => Count > 0 ? this[0].MainColor : Color.Empty;

		internal void Fill(Graphics g, GraphicsPath path)
		{
			foreach (BrushElement element in this)
				using (Brush brush = element.CreateBrush(path.GetBounds()))
					g.FillPath(brush, path);
		}
	}

	public class StrokeElement
	{
		public BrushElementCollection BrushElements { get; } = new BrushElementCollection();

		/// <summary>The stroke's one brush: the first of BrushElements; setting it leaves it the only one.</summary>
		public BrushElement BrushElement
		{
			get => BrushElements.Count > 0 ? BrushElements[0] : null;
			set { BrushElements.Clear(); if (value != null) BrushElements.Add(value); }
		}

		public DashStyle DashStyle { get; set; }
		public double Thickness { get; set; } = 1;
		/// <summary>The stroke's colour when it has no brush.</summary>
		public Color Color { get; set; }

		internal void Draw(Graphics g, GraphicsPath path)
		{
			Color color = BrushElements.Count > 0 ? BrushElements.MainColor : Color;
			if (Thickness <= 0 || color.IsEmpty) return;
			using (Pen pen = new Pen(color, (float)Thickness) { DashStyle = DashStyle })
				g.DrawPath(pen, path);
		}
	}

	public class Shadow
	{
		public double Angle { get; set; }
		public int Depth { get; set; }
		public StrokeElement StrokeElement { get; set; } = new StrokeElement();
	}

	/// <summary>The round face of a radial gauge (Dial) or the ring laid over it (OverDial).</summary>
	public class RadialGaugeDial
	{
		public Rectangle Bounds { get; set; }
		public BrushElementCollection BrushElements { get; } = new BrushElementCollection();
		public double CornerExtent { get; set; }
		public double Expansion { get; set; }
		/// <summary>Percent of the radius left open in the middle.</summary>
		public double InnerExtent { get; set; }
		public StrokeElement StrokeElement { get; } = new StrokeElement();
		public Shadow Shadow { get; } = new Shadow();

		internal void Paint(Graphics g, Rectangle area)
		{
			Rectangle r = Bounds.IsEmpty ? area : new Rectangle(area.X + Bounds.X, area.Y + Bounds.Y, Bounds.Width, Bounds.Height);
			if (r.Width <= 0 || r.Height <= 0) return;
			using (GraphicsPath path = new GraphicsPath())
			{
				path.AddEllipse(r);
				if (InnerExtent > 0)
				{
					RectangleF inner = r;
					inner.Inflate(-(float)(r.Width * (100 - InnerExtent) / 200), -(float)(r.Height * (100 - InnerExtent) / 200));
					path.AddEllipse(inner);
				}
				BrushElements.Fill(g, path);
				StrokeElement.Draw(g, path);
				Shadow.StrokeElement?.Draw(g, path);
			}
		}
	}

	public class NeedleAnchor
	{
		public BrushElementCollection BrushElements { get; } = new BrushElementCollection();
		public Measure RadiusMeasure { get; set; }
		public StrokeElement StrokeElement { get; } = new StrokeElement();
	}

	/// <summary>Tick marks every Frequency units of the axis, from StartExtent to EndExtent (percent of the radius, or of
	/// the width across a linear gauge), StartWidth/EndWidth pixels wide, in the colour of their first brush.</summary>
	public class GaugeTickmarks
	{
		public double StartExtent { get; set; } = 90;
		public double EndExtent { get; set; } = 100;
		public int StartWidth { get; set; }
		public int EndWidth { get; set; }
		public double Frequency { get; set; } = 10;
		public Shadow Shadow { get; } = new Shadow();
		public StrokeElement StrokeElement { get; } = new StrokeElement();
		public BrushElementCollection BrushElements { get; } = new BrushElementCollection();

		internal void Paint(Graphics g, PointF from, PointF to)
		{
			Color color = BrushElements.Count > 0 ? BrushElements.MainColor : StrokeElement.Thickness > 0 ? StrokeElement.Color : Color.Empty;
			if (color.IsEmpty) return;
			using (Pen pen = new Pen(color, Math.Max(1, (StartWidth + EndWidth) / 2f)))
				g.DrawLine(pen, from, to);
		}
	}

	/// <summary>The axis values written every Frequency units at Extent percent of the radius (or across), in the
	/// colour of the first brush; no brush, no labels.</summary>
	public class GaugeLabels
	{
		public BrushElementCollection BrushElements { get; } = new BrushElementCollection();
		public double Extent { get; set; } = 80;
		public Font Font { get; set; } = Control.DefaultFont;
		public double Frequency { get; set; } = 10;
		public RadialLabelOrientation Orientation { get; set; }
		public double PreTerminal { get; set; }
		public double SpanMaximum { get; set; }

		internal void Paint(Graphics g, PointF at, double value)
		{
			if (BrushElements.Count == 0) return;
			string text = value.ToString();
			SizeF size = g.MeasureString(text, Font);
			using (Brush brush = new SolidBrush(BrushElements.MainColor))
				g.DrawString(text, Font, brush, at.X - size.Width / 2, at.Y - size.Height / 2);
		}
	}

	/// <summary>The scale's values run from 0 to EndValue.</summary>
	public class NumericAxis
	{
		public double EndValue { get; set; } = 100;
	}

	public class MarkerResponse
	{
		public TimeSpan RefreshRate { get; set; }
	}
}
