namespace QuateTec
{
    partial class ResolutionsTableForm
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
            this.listViewResolutions = new System.Windows.Forms.ListView();
            this.columnHeaderBits = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCounts = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDegrees = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderArcSeconds = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // listViewResolutions
            // 
            this.listViewResolutions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderBits,
            this.columnHeaderCounts,
            this.columnHeaderDegrees,
            this.columnHeaderArcSeconds});
            this.listViewResolutions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewResolutions.FullRowSelect = true;
            this.listViewResolutions.GridLines = true;
            this.listViewResolutions.Name = "listViewResolutions";
            this.listViewResolutions.TabIndex = 0;
            this.listViewResolutions.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderBits
            // 
            this.columnHeaderBits.Text = "Resolution [bits]";
            this.columnHeaderBits.Width = 100;
            // 
            // columnHeaderCounts
            // 
            this.columnHeaderCounts.Text = "Counts per turn";
            this.columnHeaderCounts.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeaderCounts.Width = 110;
            // 
            // columnHeaderDegrees
            // 
            this.columnHeaderDegrees.Text = "Angle per count [deg]";
            this.columnHeaderDegrees.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeaderDegrees.Width = 140;
            // 
            // columnHeaderArcSeconds
            // 
            this.columnHeaderArcSeconds.Text = "Angle per count [arcsec]";
            this.columnHeaderArcSeconds.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeaderArcSeconds.Width = 150;
            // 
            // ResolutionsTableForm
            // 
            this.ClientSize = new System.Drawing.Size(524, 300);
            this.Controls.Add(this.listViewResolutions);
            this.Name = "ResolutionsTableForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Resolutions table";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListView listViewResolutions;
        private System.Windows.Forms.ColumnHeader columnHeaderBits;
        private System.Windows.Forms.ColumnHeader columnHeaderCounts;
        private System.Windows.Forms.ColumnHeader columnHeaderDegrees;
        private System.Windows.Forms.ColumnHeader columnHeaderArcSeconds;
    }
}
