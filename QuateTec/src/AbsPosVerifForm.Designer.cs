namespace QuateTec
{
    partial class AbsPosVerifForm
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
            this.CatName__label = new System.Windows.Forms.Label();
            this.Position__label = new System.Windows.Forms.Label();
            this.Dial__arrow = new QuateTec.Arrow();
            this.Position__timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            this.CatName__label.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.CatName__label.Location = new System.Drawing.Point(12, 9);
            this.CatName__label.Name = "CatName__label";
            this.CatName__label.Size = new System.Drawing.Size(430, 25);
            this.CatName__label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Position__label.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.Position__label.Location = new System.Drawing.Point(12, 37);
            this.Position__label.Name = "Position__label";
            this.Position__label.Size = new System.Drawing.Size(430, 25);
            this.Position__label.Text = "Position:";
            this.Position__label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // The dial's circle is its width less 66 px of margin, so 430 px wide fits its 430 px
            // height. It keeps the default font, so its own font scaling leaves that size alone.
            this.Dial__arrow.Location = new System.Drawing.Point(12, 70);
            this.Dial__arrow.Name = "Dial__arrow";
            this.Dial__arrow.Size = new System.Drawing.Size(430, 430);
            this.Position__timer.Enabled = true;
            this.Position__timer.Interval = 100;
            this.Position__timer.Tick += new System.EventHandler(this.Position__timer_Tick);
            this.ClientSize = new System.Drawing.Size(454, 510);
            this.Controls.Add(this.CatName__label);
            this.Controls.Add(this.Position__label);
            this.Controls.Add(this.Dial__arrow);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AbsPosVerifForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Absolute position verification";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label CatName__label;
        private System.Windows.Forms.Label Position__label;
        private QuateTec.Arrow Dial__arrow;
        private System.Windows.Forms.Timer Position__timer;
    }
}
