/*
 * Draws a round dial on an inner panel and shows up to two needles on it, the first in blue and
 * the second in red. Each needle points at an angle in degrees, with 0 at the top and angles
 * growing clockwise. UpdateAngle draws a needle at once on the panel's graphics, paints over the
 * old needle in the face colour, and stores the angle; Panel_Paint redraws the face, ticks, labels
 * and any stored needles from those angles. A stored angle of double.MaxValue means that needle is
 * not shown, and Clear sets it back to that value and forces a repaint. The size handlers keep the
 * panel the same size as the control and recompute the dial size from it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace QuateTec
{
    public class Arrow : UserControl
    {
        /// <summary>
        /// Last angle drawn for the blue needle; double.MaxValue marks it as absent, so Panel_Paint
        /// and UpdateAngle skip it.
        /// </summary>
        double PrevAngleZero = double.MaxValue;

        double PrevAngleOne = double.MaxValue;

        /// <summary>
        /// Needle lengths as fractions of half the diameter: with the default diameter of 382, each
        /// needle is 191 * 0.88 ≈ 168 px long.
        /// </summary>
        double ArrowLengthZero = 0.88;
        double ArrowLengthOne = 0.88;

        /// <summary>
        /// The ticks are spaced 360 / 8 = 45 degrees apart.
        /// </summary>
        double NumberOfTicks = 8;
        /// <summary>
        /// Taken once from the panel in the constructor and used by every drawing method,
        /// Panel_Paint included.
        /// </summary>
        Graphics PanelGraphics;
        /// <summary>
        /// Despite its name, this holds the dial's diameter in pixels, and half of it is used as
        /// the radius. With the default size 581x448: 448 - 66 = 382, so the centre is at 33 + 191 =
        /// 224.
        /// </summary>
        double Radius;
        /// <summary>
        /// Total space left around the dial for the labels; half of it, 33 px, is the offset of the
        /// dial's bounding box from the panel's top-left corner.
        /// </summary>
        double MyMargin = 66;

        /// <summary>
        /// Width of the tick ring as a fraction of the diameter: 0.05 * 382 ≈ 19 px.
        /// </summary>
        double ScaleWidthInPercents = 0.05f;


        public Arrow()
        {
            // Must run first, because the next two lines read Panel, which InitializeComponent
            // creates.
            InitializeComponent();

            Radius = Math.Min(Panel.Width, Panel.Height) - MyMargin;

            PanelGraphics = Panel.CreateGraphics();


            SizeF LabelWidth = new SizeF(0, 0);

            LabelWidth = PanelGraphics.MeasureString("0", new Font("Microsoft Sans Serif", 11));
        }
        /// <summary>
        /// Painting order matters. The full face comes first, then ticks drawn from the centre out
        /// to the rim. A smaller disc in the face colour then hides the inner part of each tick, so
        /// only a ring-wide stub stays. The rim outline, labels and stored needles come last so
        /// they are on top.
        /// </summary>
        private void Panel_Paint(object sender, PaintEventArgs e)
        {
            PanelGraphics.FillEllipse(new SolidBrush(Color.FromArgb(212, 244, 227)), (float)MyMargin / 2, (float)MyMargin /2, (int)Radius, (int)Radius);


            // DrawTicks
            for (double Index = 0.0; Index < NumberOfTicks; Index += 1)
            {
                // Each tick ends on the rim. Adding 270 degrees puts index 0 straight up, and
                // multiplying by 0.017453292519943295 turns degrees into radians. With diameter
                // 382 and index 2 the angle is 360, so the end is (224 + 191, 224) = (415, 224).
                double x1 = MyMargin / 2 + Radius / 2 + Math.Cos((360.0 / NumberOfTicks * Index + 270.0) * 0.017453292519943295) * (Radius / 2);
                double y1 = MyMargin / 2 + Radius / 2 + Math.Sin((360.0 / NumberOfTicks * Index + 270.0) * 0.017453292519943295) * (Radius / 2);

                PanelGraphics.DrawLine(new Pen(System.Drawing.Color.Black, 1), (float)MyMargin / 2 + (float)Radius / 2, (float)MyMargin / 2 + (float)Radius / 2, (float)x1, (float)y1);
            }


            // For diameter 382 the inner disc is inset by 19.1 px on each side: it starts at 52.1
            // and is 343.8 px wide, so the visible ticks are about 19 px long.
            PanelGraphics.FillEllipse(new SolidBrush(Color.FromArgb(212, 244, 227)), (float)MyMargin / 2 + (float)ScaleWidthInPercents * (float)Radius, (float)MyMargin / 2 + (float)ScaleWidthInPercents * (float)Radius, (float)Radius - (float)ScaleWidthInPercents * (float)2 * (float)Radius, (float)Radius - (float)ScaleWidthInPercents * (float)2 * (float)Radius);


            PanelGraphics.DrawEllipse(new Pen(Color.Black), (float)MyMargin / 2, (float)MyMargin / 2, (int)Radius - 1, (int)Radius - 1);


            SizeF LabelWidth = new SizeF(0, 0);

            LabelWidth = PanelGraphics.MeasureString("0", new Font("Microsoft Sans Serif", 11));
            // The 0° label sits roughly centred just above the top of the rim. The other three are
            // placed just outside the right, bottom and left of the rim, centred on the other
            // axis.
            PanelGraphics.DrawString("0°", new Font("Microsoft Sans Serif", 11), new SolidBrush(Color.Black), (float)(Radius + MyMargin) / 2 - LabelWidth.Width / 2, (float)MyMargin / 2 - LabelWidth.Height);
            LabelWidth = PanelGraphics.MeasureString("90", new Font("Microsoft Sans Serif", 11));
            PanelGraphics.DrawString("90°", new Font("Microsoft Sans Serif", 11), new SolidBrush(Color.Black), (float)(Radius + MyMargin / 2), (float)(Radius + MyMargin) / 2 - LabelWidth.Height / 2);
            LabelWidth = PanelGraphics.MeasureString("180", new Font("Microsoft Sans Serif", 11));
            PanelGraphics.DrawString("180°", new Font("Microsoft Sans Serif", 11), new SolidBrush(Color.Black), (float)(Radius + MyMargin) / 2 - LabelWidth.Width / 2, (float)(Radius + MyMargin / 2));
            LabelWidth = PanelGraphics.MeasureString("270°", new Font("Microsoft Sans Serif", 11));
            PanelGraphics.DrawString("270°", new Font("Microsoft Sans Serif", 11), new SolidBrush(Color.Black), (float)MyMargin / 2 - LabelWidth.Width, (float)(Radius + MyMargin) / 2 - LabelWidth.Height / 2);

            // Needles are drawn only for stored angles, so a needle set by UpdateAngle comes back
            // after any repaint.
            if (PrevAngleZero != double.MaxValue)
                DrawArrow(PrevAngleZero, ArrowLengthZero, Color.Blue);
            if (PrevAngleOne != double.MaxValue)
                DrawArrow(PrevAngleOne, ArrowLengthOne, Color.Red);
        }

        /// <summary>
        /// Index 0 selects the blue needle and any other value selects the red one. The old needle
        /// is erased by drawing over it, 3 px wide, in the face colour. Angle is measured in
        /// degrees clockwise from the top: with diameter 382, Angle 90 gives an end at about (392,
        /// 224).
        /// </summary>
        public void UpdateAngle(double Angle, double Index)
        {
            double x1, y1;
            // old Arrow
            if (Index == 0)
            {

                if (PrevAngleZero != double.MaxValue)
                {


                    // Erase previous arrow
                    x1 = (MyMargin) / 2 + Radius / 2 + Math.Cos((PrevAngleZero + 270.0) * 0.017453292519943295) * ((Radius / 2) * ArrowLengthZero);
                    y1 = (MyMargin) / 2 + Radius / 2 + Math.Sin((PrevAngleZero + 270.0) * 0.017453292519943295) * ((Radius / 2) * ArrowLengthZero);

                    PanelGraphics.DrawLine(new Pen(System.Drawing.Color.FromArgb(212, 244, 227), 3), (float)MyMargin / 2 + (float)Radius / 2, (float)MyMargin / 2 + (float)Radius / 2, (float)x1, (float)y1);

                    // Erasing the blue needle can cut through the red one, so the red needle is
                    // drawn again at its stored angle before the new blue one.
                    if (PrevAngleOne != double.MaxValue)
                        DrawArrow(PrevAngleOne, ArrowLengthOne, Color.Red);





                    // Draw new arrow
                    x1 = (MyMargin) / 2 + Radius / 2 + Math.Cos((Angle + 270.0) * 0.017453292519943295) * ((Radius / 2) * ArrowLengthZero);
                    y1 = (MyMargin) / 2 + Radius / 2 + Math.Sin((Angle + 270.0) * 0.017453292519943295) * ((Radius / 2) * ArrowLengthZero);

                    PanelGraphics.DrawLine(new Pen(System.Drawing.Color.Blue, 3), (float)MyMargin / 2 + (float)Radius / 2, (float)MyMargin / 2 + (float)Radius / 2, (float)x1, (float)y1);
                }
                else
                {
                    // Draw new arrow
                    x1 = (MyMargin) / 2 + Radius / 2 + Math.Cos((Angle + 270.0) * 0.017453292519943295) * ((Radius / 2) * ArrowLengthZero);
                    y1 = (MyMargin) / 2 + Radius / 2 + Math.Sin((Angle + 270.0) * 0.017453292519943295) * ((Radius / 2) * ArrowLengthZero);

                    PanelGraphics.DrawLine(new Pen(System.Drawing.Color.Blue, 3), (float)MyMargin / 2 + (float)Radius / 2, (float)MyMargin / 2 + (float)Radius / 2, (float)x1, (float)y1);
                }

                // Stored so Panel_Paint can redraw the needle and the next call knows which line
                // to erase.
                PrevAngleZero = Angle;

            }
            // New arrow
            else
            {
                if (PrevAngleOne != double.MaxValue)
                {


                    // Erase previous arrow
                    x1 = (MyMargin) / 2 + Radius / 2 + Math.Cos((PrevAngleOne + 270.0) * 0.017453292519943295) * ((Radius / 2) * ArrowLengthOne);
                    y1 = (MyMargin) / 2 + Radius / 2 + Math.Sin((PrevAngleOne + 270.0) * 0.017453292519943295) * ((Radius / 2) * ArrowLengthOne);

                    PanelGraphics.DrawLine(new Pen(System.Drawing.Color.FromArgb(212, 244, 227), 3), (float)MyMargin / 2 + (float)Radius / 2, (float)MyMargin / 2 + (float)Radius / 2, (float)x1, (float)y1);





                    // Draw new arrow
                    x1 = (MyMargin) / 2 + Radius / 2 + Math.Cos((Angle + 270.0) * 0.017453292519943295) * ((Radius / 2) * ArrowLengthOne);
                    y1 = (MyMargin) / 2 + Radius / 2 + Math.Sin((Angle + 270.0) * 0.017453292519943295) * ((Radius / 2) * ArrowLengthOne);

                    PanelGraphics.DrawLine(new Pen(System.Drawing.Color.Red, 3), (float)MyMargin / 2 + (float)Radius / 2, (float)MyMargin / 2 + (float)Radius / 2, (float)x1, (float)y1);
                }
                else
                {
                    // Draw new arrow
                    x1 = (MyMargin) / 2 + Radius / 2 + Math.Cos((Angle + 270.0) * 0.017453292519943295) * ((Radius / 2) * ArrowLengthOne);
                    y1 = (MyMargin) / 2 + Radius / 2 + Math.Sin((Angle + 270.0) * 0.017453292519943295) * ((Radius / 2) * ArrowLengthOne);

                    PanelGraphics.DrawLine(new Pen(System.Drawing.Color.Red, 3), (float)MyMargin / 2 + (float)Radius / 2, (float)MyMargin / 2 + (float)Radius / 2, (float)x1, (float)y1);
                }

                PrevAngleOne = Angle;



            }
        }

        /// <summary>
        /// Uses the same endpoint formula as UpdateAngle, with Length scaling half the diameter.
        /// </summary>
        private void DrawArrow(double Angle, double Length, Color ArrowColor)
        {
            double x1 = (MyMargin) / 2 + Radius / 2 + Math.Cos((Angle + 270.0) * 0.017453292519943295) * ((Radius / 2) * Length);
            double y1 = (MyMargin) / 2 + Radius / 2 + Math.Sin((Angle + 270.0) * 0.017453292519943295) * ((Radius / 2) * Length);

            PanelGraphics.DrawLine(new Pen(ArrowColor, 3), (float)MyMargin / 2 + (float)Radius / 2, (float)MyMargin / 2 + (float)Radius / 2, (float)x1, (float)y1);
        }

        /// <summary>
        /// Only forgets the angle. The needle disappears because Refresh repaints the control and
        /// its panel, and Panel_Paint then skips the cleared needle.
        /// </summary>
        public void Clear(double ArrowIndex)
        {
            // old Arrow
            if (ArrowIndex == 0)
            {
                PrevAngleZero = double.MaxValue;
            }
            // New arrow
            else
            {
                PrevAngleOne = double.MaxValue;
            }


            this.Update();
            this.Refresh();
            this.Invalidate();
        }

        private void Arrow_SizeChanged(object sender, EventArgs e)
        {
            // The panel always fills the control. The diameter follows the smaller of the width
            // and the height.
            Panel.Width = this.Width;
            Panel.Height = this.Height;

            Radius = Math.Min(Panel.Width, Panel.Height) - MyMargin;
        }

        /// <summary>
        /// Mirrors Arrow_SizeChanged, so the dial size stays in step whichever of the two is
        /// resized.
        /// </summary>
        private void Panel_SizeChanged(object sender, EventArgs e)
        {
            Panel.Width = this.Width;
            Panel.Height = this.Height;

            Radius = Math.Min(Panel.Width, Panel.Height) - MyMargin;
        }
        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Panel Panel;
        /// <summary>
        /// The panel starts at the control's own size, and its Paint and SizeChanged events are
        /// wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.Panel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // Panel
            // 
            this.Panel.Location = new System.Drawing.Point(0, 0);
            this.Panel.Name = "Panel";
            this.Panel.Size = new System.Drawing.Size(581, 448);
            this.Panel.TabIndex = 0;
            this.Panel.Paint += new System.Windows.Forms.PaintEventHandler(this.Panel_Paint);
            this.Panel.SizeChanged += new System.EventHandler(this.Panel_SizeChanged);
            // 
            // Arrow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.Controls.Add(this.Panel);
            this.Name = "Arrow";
            this.Size = new System.Drawing.Size(581, 448);
            this.SizeChanged += new System.EventHandler(this.Arrow_SizeChanged);
            this.ResumeLayout(false);

        }
        #endregion


    }
}
