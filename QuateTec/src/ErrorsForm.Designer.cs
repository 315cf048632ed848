namespace QuateTec
{
    partial class ErrorsForm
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
            this.listBoxErrors = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // listBoxErrors
            // 
            this.listBoxErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxErrors.Name = "listBoxErrors";
            this.listBoxErrors.TabIndex = 0;
            // 
            // ErrorsForm
            // 
            this.ClientSize = new System.Drawing.Size(480, 160);
            this.Controls.Add(this.listBoxErrors);
            this.Name = "ErrorsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Error flags";
            this.Load += new System.EventHandler(this.ErrorsForm_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListBox listBoxErrors;
    }
}
