namespace QuateTec
{
    partial class MtCalibrationForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.UltraGauge.Resources.RadialGauge radialGauge1 = new Infragistics.UltraGauge.Resources.RadialGauge();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement1 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement2 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.StrokeElement strokeElement1 = new Infragistics.UltraGauge.Resources.StrokeElement();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement3 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.RadialGaugeScale radialGaugeScale1 = new Infragistics.UltraGauge.Resources.RadialGaugeScale();
            Infragistics.UltraGauge.Resources.NumericAxis numericAxis1 = new Infragistics.UltraGauge.Resources.NumericAxis();
            Infragistics.UltraGauge.Resources.RadialGaugeRange radialGaugeRange1 = new Infragistics.UltraGauge.Resources.RadialGaugeRange();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement4 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.RadialGaugeScale radialGaugeScale2 = new Infragistics.UltraGauge.Resources.RadialGaugeScale();
            Infragistics.UltraGauge.Resources.NumericAxis numericAxis2 = new Infragistics.UltraGauge.Resources.NumericAxis();
            Infragistics.UltraGauge.Resources.StrokeElement strokeElement2 = new Infragistics.UltraGauge.Resources.StrokeElement();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement5 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.RadialGaugeScale radialGaugeScale3 = new Infragistics.UltraGauge.Resources.RadialGaugeScale();
            Infragistics.UltraGauge.Resources.NumericAxis numericAxis3 = new Infragistics.UltraGauge.Resources.NumericAxis();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement6 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement7 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.RadialGaugeBarMarker radialGaugeBarMarker1 = new Infragistics.UltraGauge.Resources.RadialGaugeBarMarker();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement8 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.RadialGaugeBarMarker radialGaugeBarMarker2 = new Infragistics.UltraGauge.Resources.RadialGaugeBarMarker();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement9 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.RadialGaugeNeedle radialGaugeNeedle1 = new Infragistics.UltraGauge.Resources.RadialGaugeNeedle();
            Infragistics.UltraGauge.Resources.SimpleGradientBrushElement simpleGradientBrushElement1 = new Infragistics.UltraGauge.Resources.SimpleGradientBrushElement();
            Infragistics.UltraGauge.Resources.SimpleGradientBrushElement simpleGradientBrushElement2 = new Infragistics.UltraGauge.Resources.SimpleGradientBrushElement();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement10 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.StrokeElement strokeElement3 = new Infragistics.UltraGauge.Resources.StrokeElement();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MtCalibrationForm));
            this.userCommandLabel = new System.Windows.Forms.Label();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.zeroBarTimer = new System.Windows.Forms.Timer(this.components);
            this.Radial_ultraGauge = new Infragistics.Win.UltraWinGauge.UltraGauge();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelOneDirection = new System.Windows.Forms.Label();
            this.labelSecondDirection = new System.Windows.Forms.Label();
            this.doneImgOneDir = new System.Windows.Forms.PictureBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.doneImgSecDir = new System.Windows.Forms.PictureBox();
            this.applyBt = new System.Windows.Forms.Button();
            this.statusStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.doneImgOneDir)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.doneImgSecDir)).BeginInit();
            this.SuspendLayout();
            // 
            // userCommandLabel
            // 
            this.userCommandLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.userCommandLabel.AutoSize = true;
            this.userCommandLabel.BackColor = System.Drawing.Color.Lime;
            this.userCommandLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 21F);
            this.userCommandLabel.Location = new System.Drawing.Point(19, 26);
            this.userCommandLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.userCommandLabel.Name = "userCommandLabel";
            this.userCommandLabel.Size = new System.Drawing.Size(427, 32);
            this.userCommandLabel.TabIndex = 5;
            this.userCommandLabel.Text = "Start rotating the shaft                   ";
            this.userCommandLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // statusStrip
            // 
            this.statusStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip.Location = new System.Drawing.Point(0, 545);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Padding = new System.Windows.Forms.Padding(2, 0, 24, 0);
            this.statusStrip.Size = new System.Drawing.Size(767, 22);
            this.statusStrip.TabIndex = 24;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(125, 17);
            this.toolStripStatusLabel1.Text = "Start rotating the shaft";
            // 
            // Radial_ultraGauge
            // 
            this.Radial_ultraGauge.BackColor = System.Drawing.Color.Transparent;
            this.Radial_ultraGauge.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            radialGauge1.Bounds = new System.Drawing.Rectangle(0, 0, 420, 420);
            radialGauge1.Dial.Bounds = new System.Drawing.Rectangle(10, 10, 400, 400);
            solidFillBrushElement1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(188)))), ((int)(((byte)(222)))));
            radialGauge1.Dial.BrushElements.Add(solidFillBrushElement1);
            radialGauge1.Dial.CornerExtent = 0D;
            radialGauge1.Dial.Expansion = 0D;
            radialGauge1.Dial.InnerExtent = 0D;
            solidFillBrushElement2.Color = System.Drawing.Color.Silver;
            radialGauge1.Dial.StrokeElement.BrushElements.Add(solidFillBrushElement2);
            radialGauge1.Dial.StrokeElement.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            radialGauge1.OverDial.Bounds = new System.Drawing.Rectangle(5, 5, 410, 410);
            radialGauge1.OverDial.CornerExtent = 100D;
            radialGauge1.OverDial.Expansion = 62D;
            radialGauge1.OverDial.InnerExtent = 0D;
            radialGauge1.OverDial.Shadow.Angle = 0D;
            radialGauge1.OverDial.Shadow.Depth = 0;
            solidFillBrushElement3.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(188)))), ((int)(((byte)(222)))));
            strokeElement1.BrushElements.Add(solidFillBrushElement3);
            radialGauge1.OverDial.Shadow.StrokeElement = strokeElement1;
            radialGaugeScale1.Axes.Add(numericAxis1);
            radialGaugeScale1.EndAngle = 270D;
            solidFillBrushElement4.Color = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(209)))), ((int)(((byte)(224)))));
            radialGaugeRange1.BrushElements.Add(solidFillBrushElement4);
            radialGaugeRange1.EndValue = 360D;
            radialGaugeRange1.InnerExtentEnd = 0D;
            radialGaugeRange1.InnerExtentStart = 0D;
            radialGaugeRange1.OuterExtent = 59D;
            radialGaugeRange1.StartValue = 0D;
            radialGaugeRange1.Visible = false;
            radialGaugeScale1.Ranges.Add(radialGaugeRange1);
            numericAxis2.EndValue = 360D;
            radialGaugeScale2.Axes.Add(numericAxis2);
            radialGaugeScale2.EndAngle = 270D;
            radialGaugeScale2.MajorTickmarks.EndExtent = 95D;
            radialGaugeScale2.MajorTickmarks.EndWidth = 0;
            strokeElement2.Thickness = 0D;
            radialGaugeScale2.MajorTickmarks.Shadow.StrokeElement = strokeElement2;
            radialGaugeScale2.MajorTickmarks.StartExtent = 64D;
            radialGaugeScale2.MajorTickmarks.StartWidth = 0;
            radialGaugeScale2.MajorTickmarks.StrokeElement.Color = System.Drawing.Color.Black;
            radialGaugeScale2.MajorTickmarks.StrokeElement.Thickness = 0D;
            solidFillBrushElement5.Color = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(30)))), ((int)(((byte)(30)))));
            radialGaugeScale2.MinorTickmarks.BrushElements.Add(solidFillBrushElement5);
            radialGaugeScale2.MinorTickmarks.EndExtent = 95D;
            radialGaugeScale2.MinorTickmarks.Frequency = 0.5D;
            radialGaugeScale2.StartAngle = -90D;
            numericAxis3.EndValue = 360D;
            radialGaugeScale3.Axes.Add(numericAxis3);
            radialGaugeScale3.EndAngle = 270D;
            solidFillBrushElement6.Color = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(64)))), ((int)(((byte)(66)))));
            radialGaugeScale3.Labels.BrushElements.Add(solidFillBrushElement6);
            radialGaugeScale3.Labels.Extent = 71D;
            radialGaugeScale3.Labels.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            radialGaugeScale3.Labels.Frequency = 30D;
            radialGaugeScale3.Labels.Orientation = Infragistics.UltraGauge.Resources.RadialLabelOrientation.Horizontal;
            radialGaugeScale3.Labels.PreTerminal = 1D;
            radialGaugeScale3.Labels.SpanMaximum = 18D;
            solidFillBrushElement7.Color = System.Drawing.Color.White;
            radialGaugeScale3.MajorTickmarks.BrushElements.Add(solidFillBrushElement7);
            radialGaugeScale3.MajorTickmarks.EndExtent = 90D;
            radialGaugeScale3.MajorTickmarks.EndWidth = 3;
            radialGaugeScale3.MajorTickmarks.Frequency = 30D;
            radialGaugeScale3.MajorTickmarks.StartExtent = 80D;
            radialGaugeScale3.MajorTickmarks.StartWidth = 3;
            solidFillBrushElement8.Color = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(209)))), ((int)(((byte)(224)))));
            radialGaugeBarMarker1.BrushElements.Add(solidFillBrushElement8);
            radialGaugeBarMarker1.InnerExtent = 10D;
            radialGaugeBarMarker1.OuterExtent = 59D;
            radialGaugeBarMarker1.Precision = 0D;
            radialGaugeBarMarker1.StartAngle = -90D;
            radialGaugeBarMarker1.StrokeElement.Thickness = 0D;
            radialGaugeBarMarker1.Value = 360D;
            solidFillBrushElement9.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(188)))), ((int)(((byte)(222)))));
            radialGaugeBarMarker2.BrushElements.Add(solidFillBrushElement9);
            radialGaugeBarMarker2.InnerExtent = 10D;
            radialGaugeBarMarker2.OuterExtent = 59D;
            radialGaugeBarMarker2.Precision = 0D;
            radialGaugeBarMarker2.StartAngle = -90D;
            radialGaugeBarMarker2.StrokeElement.Thickness = 0D;
            radialGaugeBarMarker2.Value = 360D;
            radialGaugeNeedle1.AllowDrag = true;
            simpleGradientBrushElement1.EndColor = System.Drawing.Color.Black;
            simpleGradientBrushElement1.GradientStyle = Infragistics.UltraGauge.Resources.Gradient.BackwardDiagonal;
            simpleGradientBrushElement1.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            radialGaugeNeedle1.Anchor.BrushElements.Add(simpleGradientBrushElement1);
            radialGaugeNeedle1.Anchor.RadiusMeasure = Infragistics.UltraGauge.Resources.Measure.Percent;
            radialGaugeNeedle1.Anchor.StrokeElement.Thickness = 2D;
            simpleGradientBrushElement2.EndColor = System.Drawing.Color.Black;
            simpleGradientBrushElement2.GradientStyle = Infragistics.UltraGauge.Resources.Gradient.BackwardDiagonal;
            simpleGradientBrushElement2.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            radialGaugeNeedle1.BrushElements.Add(simpleGradientBrushElement2);
            radialGaugeNeedle1.EndExtent = 80D;
            radialGaugeNeedle1.MidExtent = 0D;
            radialGaugeNeedle1.MidWidth = 3D;
            radialGaugeNeedle1.Precision = 1D;
            radialGaugeNeedle1.StartWidth = 5D;
            radialGaugeNeedle1.StrokeElement.Thickness = 0D;
            radialGaugeNeedle1.Value = 0D;
            radialGaugeNeedle1.WidthMeasure = Infragistics.UltraGauge.Resources.Measure.Percent;
            radialGaugeScale3.Markers.Add(radialGaugeBarMarker1);
            radialGaugeScale3.Markers.Add(radialGaugeBarMarker2);
            radialGaugeScale3.Markers.Add(radialGaugeNeedle1);
            solidFillBrushElement10.Color = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            radialGaugeScale3.MinorTickmarks.BrushElements.Add(solidFillBrushElement10);
            radialGaugeScale3.MinorTickmarks.EndExtent = 90D;
            radialGaugeScale3.MinorTickmarks.Frequency = 5D;
            strokeElement3.Thickness = 0D;
            radialGaugeScale3.MinorTickmarks.Shadow.StrokeElement = strokeElement3;
            radialGaugeScale3.MinorTickmarks.StartExtent = 85D;
            radialGaugeScale3.StartAngle = -90D;
            radialGauge1.Scales.Add(radialGaugeScale1);
            radialGauge1.Scales.Add(radialGaugeScale2);
            radialGauge1.Scales.Add(radialGaugeScale3);
            this.Radial_ultraGauge.Gauges.Add(radialGauge1);
            this.Radial_ultraGauge.Location = new System.Drawing.Point(12, 90);
            this.Radial_ultraGauge.Name = "Radial_ultraGauge";
            this.Radial_ultraGauge.Size = new System.Drawing.Size(439, 436);
            this.Radial_ultraGauge.TabIndex = 63;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(467, 448);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(233, 50);
            this.buttonCancel.TabIndex = 69;
            this.buttonCancel.Text = "Cancel ";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelOneDirection
            // 
            this.labelOneDirection.AutoSize = true;
            this.labelOneDirection.Location = new System.Drawing.Point(471, 138);
            this.labelOneDirection.Name = "labelOneDirection";
            this.labelOneDirection.Size = new System.Drawing.Size(219, 18);
            this.labelOneDirection.TabIndex = 70;
            this.labelOneDirection.Text = "Finding MTAA in one direction ...";
            // 
            // labelSecondDirection
            // 
            this.labelSecondDirection.AutoSize = true;
            this.labelSecondDirection.Location = new System.Drawing.Point(471, 172);
            this.labelSecondDirection.Name = "labelSecondDirection";
            this.labelSecondDirection.Size = new System.Drawing.Size(247, 18);
            this.labelSecondDirection.TabIndex = 71;
            this.labelSecondDirection.Text = "Finding MTAA in opposite direction...";
            // 
            // doneImgOneDir
            // 
            this.doneImgOneDir.ErrorImage = null;
            this.doneImgOneDir.Image = ((System.Drawing.Image)(resources.GetObject("doneImgOneDir.Image")));
            this.doneImgOneDir.InitialImage = null;
            this.doneImgOneDir.Location = new System.Drawing.Point(440, 138);
            this.doneImgOneDir.Name = "doneImgOneDir";
            this.doneImgOneDir.Size = new System.Drawing.Size(25, 21);
            this.doneImgOneDir.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.doneImgOneDir.TabIndex = 72;
            this.doneImgOneDir.TabStop = false;
            this.doneImgOneDir.Visible = false;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // doneImgSecDir
            // 
            this.doneImgSecDir.ErrorImage = null;
            this.doneImgSecDir.Image = ((System.Drawing.Image)(resources.GetObject("doneImgSecDir.Image")));
            this.doneImgSecDir.InitialImage = null;
            this.doneImgSecDir.Location = new System.Drawing.Point(440, 172);
            this.doneImgSecDir.Name = "doneImgSecDir";
            this.doneImgSecDir.Size = new System.Drawing.Size(25, 21);
            this.doneImgSecDir.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.doneImgSecDir.TabIndex = 73;
            this.doneImgSecDir.TabStop = false;
            this.doneImgSecDir.Visible = false;
            // 
            // applyBt
            // 
            this.applyBt.Location = new System.Drawing.Point(467, 378);
            this.applyBt.Name = "applyBt";
            this.applyBt.Size = new System.Drawing.Size(233, 50);
            this.applyBt.TabIndex = 74;
            this.applyBt.Text = "Apply and continue";
            this.applyBt.UseVisualStyleBackColor = true;
            this.applyBt.Click += new System.EventHandler(this.applyBt_Click);
            // 
            // MtCalibrationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(767, 567);
            this.Controls.Add(this.applyBt);
            this.Controls.Add(this.doneImgSecDir);
            this.Controls.Add(this.doneImgOneDir);
            this.Controls.Add(this.labelSecondDirection);
            this.Controls.Add(this.labelOneDirection);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.userCommandLabel);
            this.Controls.Add(this.Radial_ultraGauge);
            this.Controls.Add(this.statusStrip);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1681, 1541);
            this.MinimizeBox = false;
            this.Name = "MtCalibrationForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Multiturn calibration";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MtCalibrationForm_FormClosed);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.doneImgOneDir)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.doneImgSecDir)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label userCommandLabel;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Timer zeroBarTimer;
        private Infragistics.Win.UltraWinGauge.UltraGauge Radial_ultraGauge;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelOneDirection;
        private System.Windows.Forms.Label labelSecondDirection;
        private System.Windows.Forms.PictureBox doneImgOneDir;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.PictureBox doneImgSecDir;
        private System.Windows.Forms.Button applyBt;
    }
}
