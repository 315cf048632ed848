namespace QuateTec
{
    partial class SetUZPForm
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
            this.Position__label = new System.Windows.Forms.Label();
            this.Apply__button = new System.Windows.Forms.Button();
            this.Cancel__button = new System.Windows.Forms.Button();
            this.Position__timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            this.Position__label.Location = new System.Drawing.Point(12, 20);
            this.Position__label.Name = "Position__label";
            this.Position__label.Size = new System.Drawing.Size(400, 25);
            this.Position__label.Text = "Position:";
            this.Apply__button.Location = new System.Drawing.Point(112, 65);
            this.Apply__button.Name = "Apply__button";
            this.Apply__button.Size = new System.Drawing.Size(140, 32);
            this.Apply__button.Text = "Apply";
            this.Apply__button.Click += new System.EventHandler(this.Apply__button_Click);
            this.Cancel__button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel__button.Location = new System.Drawing.Point(272, 65);
            this.Cancel__button.Name = "Cancel__button";
            this.Cancel__button.Size = new System.Drawing.Size(140, 32);
            this.Cancel__button.Text = "Cancel";
            this.Position__timer.Enabled = true;
            this.Position__timer.Interval = 100;
            this.Position__timer.Tick += new System.EventHandler(this.Position__timer_Tick);
            this.CancelButton = this.Cancel__button;
            this.ClientSize = new System.Drawing.Size(424, 112);
            this.Controls.Add(this.Position__label);
            this.Controls.Add(this.Apply__button);
            this.Controls.Add(this.Cancel__button);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetUZPForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Set UZP: make the present position zero";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label Position__label;
        private System.Windows.Forms.Button Apply__button;
        private System.Windows.Forms.Button Cancel__button;
        private System.Windows.Forms.Timer Position__timer;
    }
}
