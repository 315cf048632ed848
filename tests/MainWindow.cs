using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NetCom;

namespace QuateTec.Tests
{
    /// <summary>
    /// A user at the screen: every message box that opens is noted as "title: text" and answered with its first button
    /// (OK, Yes); a password dialog that shows its password gets it typed in; every other window that is open is shown to
    /// <see cref="Hand"/> at each look, ten times a second.
    /// </summary>
    sealed class User : IDisposable
    {
        static readonly Type Box = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic);
        static readonly FieldInfo BoxText = Box.GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);

        readonly Timer timer = new Timer { Interval = 100 };
        readonly Dictionary<Form, string> answers = new Dictionary<Form, string>();
        public readonly List<string> Boxes = new List<string>();
        public Action<Form> Hand;
        /// <summary>Given a box as "title: text", the button to answer it with ("No", "Cancel"); null: the first.</summary>
        public Func<string, string> Answer;

        public User()
        {
            timer.Tick += (sender, e) => Look();
            timer.Start();
        }

        /// <remarks>Mono drops a click on a dialog that another modal dialog stands over (its forms are disabled): a
        /// dialog is answered again at each look while it stays open, and a box is noted and asked of Answer once.</remarks>
        void Look()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form is EnterRandomPassword_Form password)
                {
                    if (password.Visible)
                    {
                        Ui.Field<TextBox>(password, "textBoxPassword").Text = Ui.Field<Label>(password, "labelPassword").Text.Split(' ').Last();
                        Ui.Field<Button>(password, "buttonOK").PerformClick();
                    }
                }
                else if (form.GetType() != Box)
                    Hand?.Invoke(form);
                else if (form.Visible)
                {
                    if (!answers.TryGetValue(form, out string answer))
                    {
                        Boxes.Add(form.Text + ": " + BoxText.GetValue(form));
                        answers[form] = answer = Answer?.Invoke(Boxes.Last());
                    }
                    form.Controls.OfType<Button>().OrderBy(b => b.Left).First(b => answer == null || b.Text.Replace("&", "") == answer).PerformClick();
                }
            }
        }

        public void Dispose() => timer.Dispose();
    }

    /// <summary>
    /// The program's main window, open for one test, and a user answering its message boxes. The program makes one
    /// main window in its life; a test run makes many, so a closed one is also taken off NetCom's device events.
    /// </summary>
    sealed class MainWindow : IDisposable
    {
        public readonly MainForm Form;
        public readonly User User = new User();

        public MainWindow()
        {
            // NetCom notices an unplugged box at its next scan, a second later; the window waits for it, so that it
            // doesn't take the last test's box for one that is plugged in.
            System.Threading.Thread.Sleep(1200);
            Form = new MainForm();
            Form.Show();
        }

        public T Get<T>(string name) => Ui.Field<T>(Form, name);

        public string Text(string label) => Get<Control>(label).Text;

        public string Status => Get<ToolStripStatusLabel>("toolStripStatusLabel1").Text;

        public void Click(string button) => Get<Button>(button).PerformClick();

        /// <summary>Keys pressed on the main window, as its KeyDown sees them.</summary>
        public void Press(Keys keys) =>
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, new object[] { new KeyEventArgs(keys) });

        public bool WaitFor(Func<bool> condition, int milliseconds = 30000) => Ui.PumpUntil(condition, milliseconds);

        /// <summary>Waits until the box on the given port is in the connections list and the encoder on it is connected.</summary>
        public bool WaitForSetupMode(StandIn device) =>
            WaitFor(() => Status == "Encoder detected on " + Description(device) + ". SETUP MODE" && Get<Timer>("SampleTimer").Enabled);

        public static string Description(StandIn device, string box = "NanoMIC") => box + " (" + device.PortName + ")";

        /// <summary>Opens a dialog through the main window (<paramref name="open"/> returns when it closes) and lets
        /// <paramref name="use"/> work it once it shows, then closes it. The dialog is worked outside the user's look, so
        /// that the user answers the message boxes it raises.</summary>
        public void Use<T>(Action open, Action<T> use) where T : Form
        {
            bool used = false;
            Exception failure = null;
            User.Hand = form =>
            {
                if (used || !(form is T dialog) || !dialog.Visible)
                    return;
                used = true;
                dialog.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        use(dialog);
                    }
                    catch (Exception e)
                    {
                        failure = e;
                    }
                    dialog.Close();
                }));
            };
            open();
            User.Hand = null;
            if (failure != null)
                throw new Exception("in " + typeof(T).Name, failure);
            if (!used)
                throw new Exception(typeof(T).Name + " did not show");
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
            User.Dispose();
            Leave(Form);
        }

        /// <summary>Takes a closed main window's handlers off NetCom's device events.</summary>
        public static void Leave(MainForm form)
        {
            foreach (string name in new[] { "DeviceAdded", "DeviceRemoved" })
            {
                FieldInfo field = typeof(Factory).GetField(name, BindingFlags.Static | BindingFlags.NonPublic);
                Delegate handlers = (Delegate)field.GetValue(null);
                foreach (Delegate handler in handlers?.GetInvocationList() ?? new Delegate[0])
                    if (handler.Target == form)
                        handlers = Delegate.Remove(handlers, handler);
                field.SetValue(null, handlers);
            }
        }
    }
}
