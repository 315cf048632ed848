namespace QuateTec
{
    partial class JitterTestForm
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
            this.Samples__label = new System.Windows.Forms.Label();
            this.Samples__numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.Start__button = new System.Windows.Forms.Button();
            this.Test__progressBar = new System.Windows.Forms.ProgressBar();
            this.Position__label = new System.Windows.Forms.Label();
            this.Amplitude__label = new System.Windows.Forms.Label();
            this.Sample__timer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.Samples__numericUpDown)).BeginInit();
            this.SuspendLayout();
            this.Samples__label.Location = new System.Drawing.Point(12, 17);
            this.Samples__label.Name = "Samples__label";
            this.Samples__label.Size = new System.Drawing.Size(80, 25);
            this.Samples__label.Text = "Samples:";
            this.Samples__numericUpDown.Location = new System.Drawing.Point(95, 15);
            this.Samples__numericUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.Samples__numericUpDown.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            this.Samples__numericUpDown.Name = "Samples__numericUpDown";
            this.Samples__numericUpDown.Size = new System.Drawing.Size(90, 24);
            this.Samples__numericUpDown.Value = new decimal(new int[] { 500, 0, 0, 0 });
            this.Start__button.Location = new System.Drawing.Point(200, 12);
            this.Start__button.Name = "Start__button";
            this.Start__button.Size = new System.Drawing.Size(110, 30);
            this.Start__button.Text = "Start";
            this.Start__button.Click += new System.EventHandler(this.Start__button_Click);
            this.Test__progressBar.Location = new System.Drawing.Point(12, 55);
            this.Test__progressBar.Name = "Test__progressBar";
            this.Test__progressBar.Size = new System.Drawing.Size(440, 20);
            this.Position__label.Location = new System.Drawing.Point(12, 88);
            this.Position__label.Name = "Position__label";
            this.Position__label.Size = new System.Drawing.Size(440, 25);
            this.Position__label.Text = "Position peak to peak:";
            this.Amplitude__label.Location = new System.Drawing.Point(12, 118);
            this.Amplitude__label.Name = "Amplitude__label";
            this.Amplitude__label.Size = new System.Drawing.Size(440, 25);
            this.Amplitude__label.Text = "Amplitude:";
            this.Sample__timer.Interval = 10;
            this.Sample__timer.Tick += new System.EventHandler(this.Sample__timer_Tick);
            this.ClientSize = new System.Drawing.Size(464, 155);
            this.Controls.Add(this.Samples__label);
            this.Controls.Add(this.Samples__numericUpDown);
            this.Controls.Add(this.Start__button);
            this.Controls.Add(this.Test__progressBar);
            this.Controls.Add(this.Position__label);
            this.Controls.Add(this.Amplitude__label);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JitterTestForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Jitter test";
            ((System.ComponentModel.ISupportInitialize)(this.Samples__numericUpDown)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label Samples__label;
        private System.Windows.Forms.NumericUpDown Samples__numericUpDown;
        private System.Windows.Forms.Button Start__button;
        private System.Windows.Forms.ProgressBar Test__progressBar;
        private System.Windows.Forms.Label Position__label;
        private System.Windows.Forms.Label Amplitude__label;
        private System.Windows.Forms.Timer Sample__timer;
    }
}
