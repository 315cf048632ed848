/*
 * Modal window that shows two caller-supplied strings, an issue description and a block of data
 * for customer support, under fixed headings. The Load handler copies the two fields into their
 * labels, so the fields must be set before ShowDialog, and later changes to them do not reach the
 * labels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuateTec.EEE_C__Auto_Calibration {
    /// <summary>
    /// Shows two caller-supplied texts. Set Issue_description and Data_For_Dallerel_Support before
    /// calling ShowDialog.
    /// </summary>
    public class Autocalibration_TextFailureData__Form : Form {
        /// <summary>
        /// Read only once, in the Load handler; the designer placeholder text stays only until
        /// then.
        /// </summary>
        internal string Issue_description = null;
        internal string Data_For_Dallerel_Support = null;

        private System.ComponentModel.IContainer components = null;
        private Label Issue_Description__label;
        private Label label9;
        private Label Dallerel_Data__label;
        private Label label2;

        public Autocalibration_TextFailureData__Form() => InitializeComponent();

        private void Autocalibration_TextFailureData__Form_Load(object sender, EventArgs e) {
            this.ShowIcon = false;

            MinimizeBox = false;
            MaximizeBox = false;

            this.FormBorderStyle = FormBorderStyle.Fixed3D;

            this.Text = "Failure Detailed Data";

            // Both labels are AutoSize, so multi-line text from the caller makes the label grow
            // rather than keeping its designer size.
            this.Issue_Description__label.Text = this.Issue_description;
            this.Dallerel_Data__label.Text = this.Data_For_Dallerel_Support;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.Issue_Description__label = new Label();
            this.label9 = new Label();
            this.Dallerel_Data__label = new Label();
            this.label2 = new Label();
            this.SuspendLayout();
            // 
            // Issue_Description__label
            // 
            this.Issue_Description__label.AutoSize = true;
            this.Issue_Description__label.Font = new Font("Calibri", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.Issue_Description__label.Location = new Point(13, 42);
            this.Issue_Description__label.Margin = new Padding(4, 0, 4, 0);
            this.Issue_Description__label.Name = "Issue_Description__label";
            this.Issue_Description__label.Size = new Size(138, 23);
            this.Issue_Description__label.TabIndex = 45;
            this.Issue_Description__label.Text = "Description text";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new Font("Calibri", 14.25F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new Point(13, 13);
            this.label9.Margin = new Padding(4, 0, 4, 0);
            this.label9.Name = "label9";
            this.label9.Size = new Size(142, 23);
            this.label9.TabIndex = 44;
            this.label9.Text = "Issue description";
            this.label9.TextAlign = ContentAlignment.TopCenter;
            // 
            // Dallerel_Data__label
            // 
            this.Dallerel_Data__label.AutoSize = true;
            this.Dallerel_Data__label.Font = new Font("Calibri", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Dallerel_Data__label.Location = new Point(13, 202);
            this.Dallerel_Data__label.Margin = new Padding(4, 0, 4, 0);
            this.Dallerel_Data__label.Name = "Dallerel_Data__label";
            this.Dallerel_Data__label.Size = new Size(79, 23);
            this.Dallerel_Data__label.TabIndex = 47;
            this.Dallerel_Data__label.Text = "Data text";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Calibri", 14.25F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(13, 173);
            this.label2.Margin = new Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(351, 23);
            this.label2.TabIndex = 46;
            this.label2.Text = "Additional data for Dallerel customer support";
            this.label2.TextAlign = ContentAlignment.TopCenter;
            // 
            // Autocalibration_TextFailureData__Form
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(543, 364);
            this.Controls.Add(this.Dallerel_Data__label);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.Issue_Description__label);
            this.Controls.Add(this.label9);
            this.Name = "Autocalibration_Jitter__Form";
            this.Text = "Autocalibration_Jitter__Form";
            this.Load += new EventHandler(this.Autocalibration_TextFailureData__Form_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
