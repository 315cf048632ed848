/*
 * Shows a dialog with the logo, the application's product name and the version string the caller
 * passes in.
 */
using System;
using System.Windows.Forms;

namespace QuateTec
{
    public partial class AboutForm : Form
    {
        public AboutForm(string version)
        {
            InitializeComponent();
            this.pictureBoxLogo.Image = Properties.Resources.Logo;
            this.labelProductName.Text = Application.ProductName;
            this.labelVersion.Text = "Version " + version;
        }
    }
}
