using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The tests share the serial ports, the display and the per-user data folder: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuateTec.Tests
{
    /// <summary>Reaches the controls a user would click: the forms keep them in private fields.</summary>
    static class Ui
    {
        public static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        /// <summary>Pumps the message loop until the condition holds or the time runs out.</summary>
        public static bool PumpUntil(Func<bool> condition, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return true;
        }
    }
}
