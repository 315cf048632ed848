namespace QuateTec
{
    partial class AbsPosLoggerForm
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
            this.File__textBox = new System.Windows.Forms.TextBox();
            this.Browse__button = new System.Windows.Forms.Button();
            this.Start__button = new System.Windows.Forms.Button();
            this.Stop__button = new System.Windows.Forms.Button();
            this.Lines__label = new System.Windows.Forms.Label();
            this.Log__timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            this.File__textBox.Location = new System.Drawing.Point(12, 14);
            this.File__textBox.Name = "File__textBox";
            this.File__textBox.ReadOnly = true;
            this.File__textBox.Size = new System.Drawing.Size(380, 24);
            this.Browse__button.Location = new System.Drawing.Point(400, 11);
            this.Browse__button.Name = "Browse__button";
            this.Browse__button.Size = new System.Drawing.Size(90, 30);
            this.Browse__button.Text = "Browse...";
            this.Browse__button.Click += new System.EventHandler(this.Browse__button_Click);
            this.Start__button.Location = new System.Drawing.Point(12, 52);
            this.Start__button.Name = "Start__button";
            this.Start__button.Size = new System.Drawing.Size(90, 30);
            this.Start__button.Text = "Start";
            this.Start__button.Click += new System.EventHandler(this.Start__button_Click);
            this.Stop__button.Enabled = false;
            this.Stop__button.Location = new System.Drawing.Point(110, 52);
            this.Stop__button.Name = "Stop__button";
            this.Stop__button.Size = new System.Drawing.Size(90, 30);
            this.Stop__button.Text = "Stop";
            this.Stop__button.Click += new System.EventHandler(this.Stop__button_Click);
            this.Lines__label.Location = new System.Drawing.Point(215, 55);
            this.Lines__label.Name = "Lines__label";
            this.Lines__label.Size = new System.Drawing.Size(275, 25);
            this.Lines__label.Text = "0 lines logged";
            this.Log__timer.Interval = 100;
            this.Log__timer.Tick += new System.EventHandler(this.Log__timer_Tick);
            this.ClientSize = new System.Drawing.Size(502, 95);
            this.Controls.Add(this.File__textBox);
            this.Controls.Add(this.Browse__button);
            this.Controls.Add(this.Start__button);
            this.Controls.Add(this.Stop__button);
            this.Controls.Add(this.Lines__label);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AbsPosLoggerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Absolute position logger";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AbsPosLoggerForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox File__textBox;
        private System.Windows.Forms.Button Browse__button;
        private System.Windows.Forms.Button Start__button;
        private System.Windows.Forms.Button Stop__button;
        private System.Windows.Forms.Label Lines__label;
        private System.Windows.Forms.Timer Log__timer;
    }
}
