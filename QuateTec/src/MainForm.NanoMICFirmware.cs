/*
 * Checks whether a connected NanoMIC needs new firmware and, if the user agrees, closes the
 * connection and runs the upgrader on the same serial port. It also keeps the reconnect and start
 * buttons coloured to match their enabled state, and disposes the form's components. The firmware
 * check reads the compatibility version from resources, and the port name comes from the
 * connection description.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using QuateTec.Properties;
using NetCom;
using BinaryDisplayControl;
using ZedGraph;
using Syncfusion.Windows.Forms.Grid;
using NanoMICUpgrader;

namespace QuateTec
{
    public partial class MainForm : Form
    {
        #region Wizard_handling_functions

        #region main_tab_functions

        /// <summary>
        /// Shared EnabledChanged handler. A disabled button falls back to the system Control colour
        /// and an enabled one takes CurrentGaugeCollor. The cast requires the sender to be a
        /// Button.
        /// </summary>
        private void Button_EnabledChanged(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            if (!button.Enabled)
            {
                button.BackColor = Color.FromName("Control");
                return;
            }
            button.BackColor = CurrentGaugeCollor;
        }

        /// <summary>
        /// Reapplies that colouring to the reconnect and start buttons by calling the handler
        /// directly, so each takes the colour matching its current Enabled state.
        /// </summary>
        private void setButtonCollors(Color color)
        {
            Button_EnabledChanged(ReconnectButton, EventArgs.Empty);
            Button_EnabledChanged(Operational_Mode__Start__button, EventArgs.Empty);
        }

        private void UpdateNanoMIC_FW_ifNeeded()
        {
            // This is an exact type comparison, so a subclass of NanoMIC would not match.
            if (parentConnection != null && parentConnection.GetType() == typeof(NanoMIC))
            {
                _NanoMIC = (NanoMIC)parentConnection;
                string compatibilityVersion = Resources.ResourceManager.GetString("NanoMICCompatibilityVersion");
                HWVer_FWVer_FwRev versionInfo;
                // A result of zero leads to the update prompt. Any other result skips it.
                if ((int)_NanoMIC.IsSupportedVersion(compatibilityVersion, out versionInfo) == 0)
                {
                    string portName;
                    try
                    {
                        portName = ((IMIC_Communication)_NanoMIC).getConnectionDescription();
                        if (portName.Contains("(COM"))
                        {
                            // Takes the text between the last pair of parentheses. For "USB Serial
                            // (COM3)", start is 11 and end is 16, so Substring(12, 4) gives
                            // "COM3".
                            int start = portName.LastIndexOf("(");
                            int end = portName.LastIndexOf(")");
                            portName = portName.Substring(start + 1, end - start - 1);
                        }
                        else
                        {
                            portName = null;
                        }
                    }
                    catch
                    {
                        portName = null;
                    }

                    if (MessageBox.Show("NanoMIC Firmware update required.\n\nUpdate firmware now?", "Firmware Update Required",
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                    {
                        ((IMIC_Communication)_NanoMIC).CloseConnection();
                        // portName may be null here, either when the description names no COM port
                        // or when reading it threw. versionInfo is null for an unlisted hardware
                        // revision, and the upgrader then opens without a bundled image.
                        using (UpgraderForm upgrader = new UpgraderForm(portName, versionInfo?.HW_Revision ?? -1))
                        {
                            // ShowDialog blocks until the upgrader closes, and the using block
                            // then disposes the form.
                            upgrader.ShowDialog();
                        }
                    }
                }
            }
        }

        #endregion

        #endregion

        #region Cleanup Code

        /// <summary>
        /// Disposes the designer's components only when called with disposing true, then defers to
        /// the base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Release any resources that have callback references
            // to prevent memory leaks and other problems.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
