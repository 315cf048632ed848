/*
 * Shows a small fixed-size dialog holding two lines of definition text. The constructor runs
 * InitializeComponent first, which creates and places both labels with placeholder text, then sets
 * the window chrome and replaces the title and label text.
 */
using System.Windows.Forms;

namespace QuateTec.CustomConfiguration
{
    // Provides a definitions window.
    public class FilterTip_Form : Form
    {
        #region Class Fields

        /// <summary>
        /// Designer components container.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Label displaying the definition of V0.
        /// </summary>
        private Label V0__label;

        /// <summary>
        /// Label displaying the definition of N0.
        /// </summary>
        private Label N0__label;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes the definitions form.
        /// </summary>
        public FilterTip_Form()
        {
            // This must come first because the labels are created inside InitializeComponent, so
            // setting their text earlier would throw NullReferenceException.
            this.InitializeComponent();

            // Disable minimize and maximize buttons.
            this.MaximizeBox = false;
            this.MinimizeBox = false;

            // Disable form icon.
            this.ShowIcon = false;

            // Disable form border resizing.
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            // Replaces the designer title "FilterTip_Form".
            this.Text = "Definitions";

            // AutoSize is on, so each label resizes to this text rather than keeping its designer
            // size.
            this.V0__label.Text = "Vø – Maximum velocity as specified in the datasheet";
            this.N0__label.Text = "Nø – Encoder noise under default filter settings";
        }

        #endregion

        #region Controls Created by Windows Form Designer

        protected override void Dispose(bool disposing)
        {
            // Only disposes the container when called with disposing true, not from a finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// SuspendLayout batches the control changes until ResumeLayout and PerformLayout.
        /// </summary>
        private void InitializeComponent()
        {
            this.V0__label = new Label();
            this.N0__label = new Label();
            this.SuspendLayout();

            // 
            // V0__label
            // 
            this.V0__label.AutoSize = true;
            this.V0__label.Location = new System.Drawing.Point(12, 9);
            this.V0__label.Name = "V0__label";
            this.V0__label.Size = new System.Drawing.Size(35, 13);
            this.V0__label.TabIndex = 2;
            this.V0__label.Text = "label3";

            // 
            // N0__label
            // 
            this.N0__label.AutoSize = true;
            this.N0__label.Location = new System.Drawing.Point(12, 35);
            this.N0__label.Name = "N0__label";
            this.N0__label.Size = new System.Drawing.Size(35, 13);
            this.N0__label.TabIndex = 3;
            this.N0__label.Text = "label4";

            // 
            // FilterTip_Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(321, 58);
            this.Controls.Add(this.N0__label);
            this.Controls.Add(this.V0__label);
            this.Name = "FilterTip_Form";
            this.Text = "FilterTip_Form";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
