using System;
using System.Windows.Forms;

namespace NanoMICUpgrader
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // No port is given here, so Start probes every serial port in turn.
            Application.Run(new UpgraderForm());
        }
    }
}
