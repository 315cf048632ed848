namespace QuateTec.EEE_C__Auto_Calibration
{
    partial class AutoCalibration_LANLEBEX__Form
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
            this.LANLEBEXZedGraphControl = new ZedGraph.ZedGraphControl();
            this.Issue_Description__label = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // LANLEBEXZedGraphControl
            // 
            this.LANLEBEXZedGraphControl.Location = new System.Drawing.Point(13, 233);
            this.LANLEBEXZedGraphControl.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.LANLEBEXZedGraphControl.Name = "LANLEBEXZedGraphControl";
            this.LANLEBEXZedGraphControl.Padding = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.LANLEBEXZedGraphControl.ScrollGrace = 0D;
            this.LANLEBEXZedGraphControl.ScrollMaxX = 0D;
            this.LANLEBEXZedGraphControl.ScrollMaxY = 0D;
            this.LANLEBEXZedGraphControl.ScrollMaxY2 = 0D;
            this.LANLEBEXZedGraphControl.ScrollMinX = 0D;
            this.LANLEBEXZedGraphControl.ScrollMinY = 0D;
            this.LANLEBEXZedGraphControl.ScrollMinY2 = 0D;
            this.LANLEBEXZedGraphControl.Size = new System.Drawing.Size(1262, 534);
            this.LANLEBEXZedGraphControl.TabIndex = 41;
            // 
            // Issue_Description__label
            // 
            this.Issue_Description__label.AutoSize = true;
            this.Issue_Description__label.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Issue_Description__label.Location = new System.Drawing.Point(13, 38);
            this.Issue_Description__label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Issue_Description__label.Name = "Issue_Description__label";
            this.Issue_Description__label.Size = new System.Drawing.Size(138, 23);
            this.Issue_Description__label.TabIndex = 50;
            this.Issue_Description__label.Text = "Description text";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(13, 9);
            this.label9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(142, 23);
            this.label9.TabIndex = 49;
            this.label9.Text = "Issue description";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // AutoCalibration_LANLEBEX__Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1292, 781);
            this.Controls.Add(this.Issue_Description__label);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.LANLEBEXZedGraphControl);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "AutoCalibration_LANLEBEX__Form";
            this.Text = "Auto-calibration LANLEBEX";
            this.Load += new System.EventHandler(this.AutoCalibration_LANLEBEX__Form_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ZedGraph.ZedGraphControl LANLEBEXZedGraphControl;
        private System.Windows.Forms.Label Issue_Description__label;
        private System.Windows.Forms.Label label9;
    }
}
