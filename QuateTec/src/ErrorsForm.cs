using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuateTec
{
    public partial class ErrorsForm : Form
    {
        /// <summary>
        /// The caller sets both before showing the form: the error flags seen, and the customer
        /// errors (mask, then category and message) of the encoder firmware.
        /// </summary>
        public uint Errors;
        public Dictionary<uint, List<string>> CustomerErrors;

        public ErrorsForm()
        {
            InitializeComponent();
        }

        private void ErrorsForm_Load(object sender, EventArgs e)
        {
            foreach (var Flag_and_InfoList in CustomerErrors)
            {
                if ((Errors & Flag_and_InfoList.Key) != 0)
                {
                    listBoxErrors.Items.Add(Flag_and_InfoList.Value[0] + ": " + Flag_and_InfoList.Value[1]);
                }
            }

            if (listBoxErrors.Items.Count == 0)
            {
                listBoxErrors.Items.Add("No errors");
            }
        }
    }
}
