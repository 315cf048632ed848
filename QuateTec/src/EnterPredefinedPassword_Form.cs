/*
 * Password dialog: the OK button compares the typed text exactly, case included, with the password
 * given to the constructor, and closes with OK only on a match.
 */
using System;
using System.Windows.Forms;

namespace QuateTec
{
    public partial class EnterPredefinedPassword_Form : Form
    {
        /// <summary>
        /// Protected so EnterRandomPassword_Form can show the password it drew.
        /// </summary>
        protected readonly string _Password;

        public EnterPredefinedPassword_Form(string password)
        {
            InitializeComponent();
            this._Password = password;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // A wrong password keeps the dialog open; only the right one closes it with OK.
            if (this.textBoxPassword.Text == this._Password)
            {
                this.DialogResult = DialogResult.OK;
                return;
            }

            this.labelWrongPassword.Text = "Wrong password.";
            // Selecting and focusing the wrong entry lets the user type over it at once.
            this.textBoxPassword.SelectAll();
            this.textBoxPassword.Focus();
        }
    }
}
