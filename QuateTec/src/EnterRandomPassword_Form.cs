using System;
using System.Text;

namespace QuateTec
{
    /// <summary>
    /// The password dialog with a password drawn at random each time it is created; the user
    /// types back the one shown.
    /// </summary>
    public class EnterRandomPassword_Form : EnterPredefinedPassword_Form
    {
        private const string PasswordCharacters = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
        private const int PasswordLength = 6;

        public EnterRandomPassword_Form() : base(Draw_Password())
        {
            this.labelPassword.Text = "Type this password:  " + this._Password;
        }

        private static string Draw_Password()
        {
            Random random = new Random();
            StringBuilder password = new StringBuilder();
            for (int i = 0; i < PasswordLength; i++)
            {
                password.Append(PasswordCharacters[random.Next(PasswordCharacters.Length)]);
            }
            return password.ToString();
        }
    }
}
