namespace QuateTec
{
    partial class SSiAnalyzerForm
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
            this.Sample__timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            this.Sample__timer.Interval = 100;
            this.Sample__timer.Tick += new System.EventHandler(this.Sample__timer_Tick);
            this.IsMdiContainer = true;
            this.Name = "SSiAnalyzerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Signal analyzer";
            this.Load += new System.EventHandler(this.SSiAnalyzerForm_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Timer Sample__timer;
    }
}
