using System;
using System.Windows.Forms;
using NanoMICUpgrader;
using Xunit;

namespace QuateTec.Tests
{
    public class NanoMICUpgraderTests
    {
        [Fact]
        public void Start_without_a_NanoMIC_aborts_and_Clear_empties_the_log()
        {
            using (var form = new UpgraderForm())
            {
                form.Show();
                var start = Ui.Field<Button>(form, "buttonStart");
                var log = Ui.Field<TextBox>(form, "textBoxLog");
                start.Enabled = true;
                start.PerformClick();
                Assert.EndsWith("Failed to find NanoMIC. Aborted" + Environment.NewLine, log.Text);

                Ui.Field<Button>(form, "button1").PerformClick();
                Assert.Equal("", log.Text);
            }
        }
    }
}
