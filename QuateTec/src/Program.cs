using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using NetCom;
using Syncfusion.Licensing;

namespace QuateTec
{
    static class Program
    {
        static MainForm mForm = null;
        [DllImport("kernel32.dll")]
        static extern bool AttachConsole(int dwProcessId);
        const int ATTACH_PARENT_PROCESS = -1;

        /// <summary>
        /// A USB disconnect that escapes to this handler switches the form to its disconnected
        /// state instead of reporting an error. The handler runs on the thread that threw, so the
        /// form is switched on its own thread; legacyUnhandledExceptionPolicy in App.config keeps
        /// the runtime from ending the process after a worker thread's exception.
        /// </summary>
        static void UnhandledException_Handler(object sender, UnhandledExceptionEventArgs args)
        {
            // This is an exact type match, so exceptions derived from USBDisconnectedException
            // fall through to the generic message.
            if (args.ExceptionObject.GetType() == typeof(USBDisconnectedException) && mForm != null) 
            {
                mForm.BeginInvoke((MethodInvoker)delegate { mForm.setUSBDisconnectedGUI(); mForm.Show(); });
                return;
            }
            Exception e = (Exception)args.ExceptionObject;
            MessageBox.Show("Unhandled Exception:\n" + e.Message + "\n\n" + e.ToString(), "Electric Encoder Explorer");
            // Any other exception still ends the program, as it would without that policy.
            if (!args.IsTerminating)
                Environment.Exit(1);
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Invariant culture keeps numeric parsing, such as the MHz combo text, independent of
            // the PC's regional settings.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledException_Handler);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
			
			SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            // "/e" as the first argument opens the password prompt. Cancelling it exits the
            // program.
            if (null != args && args.Length > 0 && "/e" == args[0])
            {
                EnterPredefinedPassword_Form engineerModeForm = new EnterPredefinedPassword_Form("ENGINEER-MODE-PASSWORD");
                engineerModeForm.ShowDialog();
                DialogResult result = engineerModeForm.DialogResult;
                if (DialogResult.OK != result)
                    return;
                // Attach to the launching console so that Functions.Echo output appears there.
                AttachConsole(ATTACH_PARENT_PROCESS);
                Functions.Echo("\nWelcome\n");
            }


            #region Check write permissions to %LOCALAPPDATA%
            string path = null;

            try
            {
                path = Functions.Get_Path_for_Save_data();

                // Make sure that user have write permission to %localappdata%
                string tmpFile = path + "\\tmp.txt";
                // This is a real write and delete test in the save folder. Any failure in getting
                // the path, writing or deleting stops the program before the main form is created.
                File.AppendAllText(tmpFile, "Check user write permission ..." + Environment.NewLine);
                Thread.Sleep(500);
                File.Delete(tmpFile);
            }
            catch (Exception exc)
            {
                MessageBox.Show("WARNING:\nYou have not \"write\" permissions to LOCALAPPDATA folder.\nPlease contact your system administrator.\n\n\n\nInformation for customer support:\n" + exc.Message, "Electric Encoder Explorer");
                return;
            }
            #endregion Check write permissions to %LOCALAPPDATA%


            // Assigned before Run so the unhandled-exception handler can reach the form.
            mForm = new MainForm();
            Application.Run(mForm);
        }
    }

}
