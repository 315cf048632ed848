namespace QuateTec.EEE_C__Auto_Calibration
{
    partial class AutoCalibration_Offsets__Form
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.FineZedGraphControl = new ZedGraph.ZedGraphControl();
            this.Issue_Description__label = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // FineZedGraphControl
            // 
            this.FineZedGraphControl.Location = new System.Drawing.Point(458, 15);
            this.FineZedGraphControl.Margin = new System.Windows.Forms.Padding(6);
            this.FineZedGraphControl.Name = "FineZedGraphControl";
            this.FineZedGraphControl.Padding = new System.Windows.Forms.Padding(9, 8, 9, 8);
            this.FineZedGraphControl.ScrollGrace = 0D;
            this.FineZedGraphControl.ScrollMaxX = 0D;
            this.FineZedGraphControl.ScrollMaxY = 0D;
            this.FineZedGraphControl.ScrollMaxY2 = 0D;
            this.FineZedGraphControl.ScrollMinX = 0D;
            this.FineZedGraphControl.ScrollMinY = 0D;
            this.FineZedGraphControl.ScrollMinY2 = 0D;
            this.FineZedGraphControl.Size = new System.Drawing.Size(406, 367);
            this.FineZedGraphControl.TabIndex = 35;
            // 
            // Issue_Description__label
            // 
            this.Issue_Description__label.AutoSize = true;
            this.Issue_Description__label.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Issue_Description__label.Location = new System.Drawing.Point(13, 44);
            this.Issue_Description__label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Issue_Description__label.Name = "Issue_Description__label";
            this.Issue_Description__label.Size = new System.Drawing.Size(138, 23);
            this.Issue_Description__label.TabIndex = 41;
            this.Issue_Description__label.Text = "Description text";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(13, 15);
            this.label9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(142, 23);
            this.label9.TabIndex = 40;
            this.label9.Text = "Issue description";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // AutoCalibration_Offsets__Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(874, 394);
            this.Controls.Add(this.Issue_Description__label);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.FineZedGraphControl);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "AutoCalibration_Offsets__Form";
            this.Text = "Auto-calibration offsets";
            this.Load += new System.EventHandler(this.AutoCalibration_Offsets__Form_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ZedGraph.ZedGraphControl FineZedGraphControl;
        private System.Windows.Forms.Label Issue_Description__label;
        private System.Windows.Forms.Label label9;
    }
}
