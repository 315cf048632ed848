/*
 * Handlers in this part of MainForm open the tool dialogs, keep the encoder-dependent controls in
 * step with the connection state, and load the calibration profile for the connected encoder.
 * Almost every handler first stops SampleTimer and pumps messages until Sample_backgroundWorker is
 * idle, so that no sample read runs while a dialog uses the encoder. Dialogs that talk to the
 * encoder catch USBDisconnectedException and switch the form to its no-encoder state. The
 * calibration profile is read from the decrypted identifiers file by identifier and compared by
 * revision with the limits stored in the encoder. The result is either kept from the encoder or
 * burned into it.
 */
using QuateTec.Properties;
using Infragistics.UltraGauge.Resources;
using NetCom;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace QuateTec
{
	public partial class MainForm : Form
	{
		private void jitterTestToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The timer is stopped before the wait so no new sample starts. DoEvents keeps the UI
			// thread processing messages, which lets the worker's completion be handled here so
			// IsBusy can turn false.
			this.SampleTimer.Stop();
			while (this.Sample_backgroundWorker.IsBusy)
			{
				Application.DoEvents();
			}
			// The dialog gets the encoder and the K factor from the current customer profile,
			// converted to double.
			JitterTestForm jitterTestForm = new JitterTestForm(this.Encoder, (double)this._Customer_CalibrationProfile.K);
			try
			{
				jitterTestForm.ShowDialog();
			}
			catch (USBDisconnectedException)
			{
				jitterTestForm.Dispose();
				this.SetEncoderConnected(false);
				this.ChangeGUIToNoEncoderConnected();
				return;
			}
			jitterTestForm.Dispose();
			this.UpdateMainForm();
			// If the dialog left the encoder in HighSpeed AP mode, it is switched back to coarse
			// before sampling resumes.
			if (this.Encoder.APMode == APMode.HighSpeed)
			{
				this.Encoder.ChangeToCoarse();
			}
		}

		private void absolutePositionVerificationToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.SampleTimer.Stop();
			while (this.Sample_backgroundWorker.IsBusy)
			{
				Application.DoEvents();
			}
			string encoderType = this._Customer_CalibrationProfile.EncoderType;
			// When IsFirmware__3_7 returns true, the profile's encoder type is passed as is.
			// Otherwise a catalog name is built from that type and the encoder's two catalog
			// postfixes.
			string ENCODER_CAT_NAME = this.IsFirmware__3_7() ? encoderType : Functions.Generate_CAT_name(encoderType, this.Encoder.Catalog_Num_Postfix__1, this.Encoder.Catalog_Num_Postfix__2);
			AbsPosVerifForm absPosVerifForm = new AbsPosVerifForm(this.Encoder, ENCODER_CAT_NAME);
			try
			{
				absPosVerifForm.ShowDialog();
			}
			catch (USBDisconnectedException)
			{
				absPosVerifForm.Dispose();
				this.SetEncoderConnected(false);
				this.ChangeGUIToNoEncoderConnected();
				return;
			}
			absPosVerifForm.Dispose();
			this.UpdateMainForm();
		}

		private void unitsCalculatorToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.SampleTimer.Stop();
			while (this.Sample_backgroundWorker.IsBusy)
			{
				Application.DoEvents();
			}
			// This calculator does not use the encoder, so there is no disconnect handling. The
			// timer restarts only if an encoder is connected.
			AngleCalculatorForm angleCalculatorForm = new AngleCalculatorForm();
			angleCalculatorForm.ShowDialog();
			angleCalculatorForm.Dispose();
			if (this.EncoderConnected)
			{
				this.SampleTimer.Start();
			}
		}

		private void sSiTimingsCalculatorToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.SampleTimer.Stop();
			while (this.Sample_backgroundWorker.IsBusy)
			{
				Application.DoEvents();
			}
			// These are the fallbacks used when there is no encoder or no NanoMIC: 20 bits and a
			// position of 0.
			int resolutionInBits = 20;
			uint num = 0U;
			if (this.Encoder != null && this._NanoMIC != null)
			{
				// The checked cast throws OverflowException if ResolutionInBits does not fit in an
				// int.
				resolutionInBits = checked((int)this.Encoder.ResolutionInBits);
				// Only for Protocol 1 is the current position read from the NanoMIC buffer. Its
				// first four bytes are taken as a UInt32 in machine byte order. Any failure,
				// including a short buffer, is swallowed and num stays 0.
				if (this.Encoder.Protocol == 1)
				{
					try
					{
						byte[] array;
						this._NanoMIC.ReadUUTPositionBuffer(1, out array);
						num = BitConverter.ToUInt32(array, 0);
					}
					catch
					{
					}
				}
			}
			SSiTimingsCalculatorForm ssiTimingsCalculatorForm = new SSiTimingsCalculatorForm(resolutionInBits, num);
			ssiTimingsCalculatorForm.ShowDialog();
			ssiTimingsCalculatorForm.Dispose();
			if (this.EncoderConnected)
			{
				this.SampleTimer.Start();
			}
		}

		private void resolutionsTableToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.SampleTimer.Stop();
			while (this.Sample_backgroundWorker.IsBusy)
			{
				Application.DoEvents();
			}
			ResolutionsTableForm resolutionsTableForm = new ResolutionsTableForm();
			resolutionsTableForm.ShowDialog();
			resolutionsTableForm.Dispose();
			if (this.EncoderConnected)
			{
				this.SampleTimer.Start();
			}
		}

		private void absPosLoggerToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.SampleTimer.Stop();
			while (this.Sample_backgroundWorker.IsBusy)
			{
				Application.DoEvents();
			}
			// Unlike the jitter and verification tools, this one restarts the timer itself after a
			// normal close instead of calling UpdateMainForm.
			AbsPosLoggerForm absPosLoggerForm = new AbsPosLoggerForm(this.Encoder);
			try
			{
				absPosLoggerForm.ShowDialog();
			}
			catch (USBDisconnectedException)
			{
				absPosLoggerForm.Dispose();
				this.SetEncoderConnected(false);
				this.ChangeGUIToNoEncoderConnected();
				return;
			}
			absPosLoggerForm.Dispose();
			if (this.EncoderConnected)
			{
				this.SampleTimer.Start();
			}
		}

		private void button_ErrorDetails_Click(object sender, EventArgs e)
		{
			// The error-details button reuses the menu handler, passing a null sender.
			this.showErrorFlagsToolStripMenuItem_Click(null, EventArgs.Empty);
		}

		private void showErrorFlagsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.SampleTimer.Stop();
			while (this.Sample_backgroundWorker.IsBusy)
			{
				Application.DoEvents();
			}
			// The dialog shows all error flags seen since the start, with customer error texts
			// chosen by firmware version. The timer is restarted afterwards without checking
			// EncoderConnected.
			new ErrorsForm
			{
				Errors = this.Encoder.ErrorFlags__Occured_FromBegin,
				CustomerErrors = NCP_protocol.CustomerErrors(this.Encoder.FirmwareVersion)
			}.ShowDialog();
			this.SampleTimer.Start();
		}

		private void Invoke__UpdateFW_Form()
		{
			// The sampler is paused only when connected, because the update dialog can also open
			// without a live encoder.
			if (this.EncoderConnected)
			{
				this.SampleTimer.Stop();
				while (this.Sample_backgroundWorker.IsBusy)
				{
					Application.DoEvents();
				}
			}
			bool flag;
			// The dialog is chosen by firmware version. Below 4.0 the legacy form is used. From
			// 4.0 to below 6.0, or exactly 7.0, the QuadRaw form is used. Any 6.x version gets an
			// unsupported message. Everything else, for example 7.2, hits the debug message. For
			// example, 6.5 truncates to 6 and is refused, while 7.0 opens the QuadRaw form.
			if (this.Encoder.FirmwareVersion < 4.0)
			{
				UpdateFWForm updateFWForm = new UpdateFWForm(this.Encoder, this.EncoderConnected);
				updateFWForm.ShowDialog();
				flag = updateFWForm.WasBurnButtonPressed;
				updateFWForm.Dispose();
			}
			else if (this.Encoder.FirmwareVersion < 6.0 || this.Encoder.FirmwareVersion == 7.0)
			{
				UpdateFWForm_QuadRaw updateFWForm_QuadRaw = new UpdateFWForm_QuadRaw
				{
					EncoderBridge = this.Encoder.encoderBridge,
					FirmwareVersion = this.Encoder.FirmwareVersion,
					FirmwareRevision = this.Encoder.FirmwareRevision,
					NanoMIC = this._NanoMIC,
					ParentConnection = this.parentConnection
				};
				updateFWForm_QuadRaw.ShowDialog();
				flag = updateFWForm_QuadRaw.WasBurnButtonPressed;
				if (flag)
				{
					_ = updateFWForm_QuadRaw.IsFasterBurn;
				}
				updateFWForm_QuadRaw.Dispose();
			}
			else if ((int)this.Encoder.FirmwareVersion == 6)
			{
				MessageBox.Show(string.Format("Updating of FW {0:N1} does not support", this.Encoder.FirmwareVersion), "FW Updating");
				if (this.EncoderConnected)
				{
					this.SampleTimer.Start();
				}
				return;
			}
			else
			{
				MessageBox.Show("Wrong FW", "DEBUG TRAP");
				if (this.EncoderConnected)
				{
					this.SampleTimer.Start();
				}
				return;
			}
			// If nothing was burned, the encoder is still in its previous state, so sampling just
			// resumes.
			if (!flag)
			{
				if (this.EncoderConnected)
				{
					this.SampleTimer.Start();
				}
				return;
			}
			// After a burn the encoder is marked disconnected and the link is dropped before the
			// power sequence, so no sample or command uses the old session.
			this.SetEncoderConnected(false);
			this.Encoder.Disconnect();
			if (this._NanoMIC != null)
			{
				// When a NanoMIC is present, encoder power is cycled: off for 1 s, on for 1.5 s,
				// off for 0.25 s, then on for 0.25 s, before reconnecting. Without a NanoMIC the
				// code reconnects at once.
				this._NanoMIC.setEncoderPower(0);
				Thread.Sleep(1000);
				this._NanoMIC.setEncoderPower(1);
				Thread.Sleep(1500);
				this._NanoMIC.setEncoderPower(0);
				Thread.Sleep(250);
				this._NanoMIC.setEncoderPower(1);
				Thread.Sleep(250);
			}
			// NCP_Connect re-establishes the session and is expected to bring the GUI back to its
			// connected state.
			this.NCP_Connect();
		}

		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The about box does not use the encoder; the timer is only paused and resumed when an
			// encoder is connected.
			if (this.EncoderConnected)
			{
				this.SampleTimer.Stop();
				while (this.Sample_backgroundWorker.IsBusy)
				{
					Application.DoEvents();
				}
			}
			AboutForm aboutForm = new AboutForm(this._Displayed_Version);
			aboutForm.ShowDialog();
			aboutForm.Dispose();
			if (this.EncoderConnected)
			{
				this.SampleTimer.Start();
			}
		}

		private void Enable__NCP_GUI()
		{
			bool flag = true;
			this.Set__NCP_GUI__Enable_OR_Disable(flag);
		}

		private void Disable__NCP_GUI()
		{
			bool flag = false;
			this.Set__NCP_GUI__Enable_OR_Disable(flag);
		}

		/// <summary>
		/// One switch covers every control that needs a live NCP encoder, so enable and disable
		/// always act on the same set. A control added to the GUI that needs the encoder must be
		/// added here too.
		/// </summary>
		private void Set__NCP_GUI__Enable_OR_Disable(bool Set_Enable)
		{
			this.MechInsVerifButton.Enabled = Set_Enable;
			this.FullCalibrationButton.Enabled = Set_Enable;
			this.Auto_Calibration__button.Enabled = Set_Enable;
			this.Parameters__button.Enabled = Set_Enable;
			this.saveEncoderDataToolStripMenuItem.Enabled = Set_Enable;
			this.setUZPToolStripMenuItem.Enabled = Set_Enable;
			this.signalAnalyzerToolStripMenuItem.Enabled = Set_Enable;
			this.jitterTestToolStripMenuItem.Enabled = Set_Enable;
			this.absolutePositionVerificationToolStripMenuItem.Enabled = Set_Enable;
			this.absPosLoggerToolStripMenuItem.Enabled = Set_Enable;
			this.showErrorFlagsToolStripMenuItem.Enabled = Set_Enable;
		}

		private void ChangeGUIToNoEncoderConnected()
		{
			// Resetting the previous error-flag value makes the next connection compare its flags
			// against zero rather than the old encoder's.
			this._ErrorFlags__Occured_FromBegin__Previous = 0U;
			this.SetEncoderConnected(false);
			this.Disable__NCP_GUI();
			this.toolStripStatusLabel1.Text = "No Encoder connected. Connect an Encoder and press \"Connect\" button.";
			this.toolStripStatusLabel2.Text = "";
			this.ReconnectButton.Text = NCP_Connect_Button_Connect;
			this.Operational_Mode__Start__button.Text = Operationalmode_Connect_Button_Connect;
			this.AbsPosCountsLabel.Text = (this.AbsPosDegreesLabel.Text = "");
			((GaugeMarker)((RadialGauge)this.Radial_ultraGauge.Gauges[0]).Scales[0].Markers[0]).Value = 0;
			this.CurrentGaugeCollor = GaugeColors.Set_preQuadRaw_Colors((RadialGauge)this.Radial_ultraGauge.Gauges[0]);
			this.EncoderTypeLabel.Text = (this.ResolutionLabel.Text = (this.SNLabel.Text = (this.EncoderFW_label.Text = "")));
			this.MT_revolutions__label.Text = null;
			this.MT_revolutions__label.Visible = (this.MT_revolutions__Caption__label.Visible = false);
			this.MT_resolution__label.Text = null;
			this.MT_resolution__Caption__label.Visible = (this.MT_resolution__label.Visible = false);
			// With a NanoMIC, the mode and setup boxes stay usable so a mode can be chosen before
			// connecting. The protocol and resolution readouts and the BISS indicators are
			// disabled or hidden until a connection fills them.
			if (this._NanoMIC != null)
			{
				this.Encoder_Mode__groupBox.Enabled = true;
				this.SetupMode_GroupBox.Enabled = true;
				this.Operational_Mode__Start__button.Text = Operationalmode_Connect_Button_Connect;
				this.label_ProtocolType.Enabled = false;
				this.label_ProtocolType_Value.Enabled = false;
				this.label_Resolution.Enabled = false;
				this.label_Resolution_Value.Enabled = false;
				this.label1.Enabled = false;
				this.pictureBox_BISS_Err.Visible = false;
				this.pictureBox_BISS_Warn.Visible = false;
				this.pictureBox_BISS_CRC.Visible = false;
				this.label_BISS_Err.Visible = false;
				this.label_BISS_Warn.Visible = false;
				this.label_BISS_CRC.Visible = false;
			}
			this.bitDisplay1.Enabled = false;
			this.BIT_status__groupBox.Visible = false;
			// The connection list is unlocked here; it is locked again after a successful
			// connection in comboBox_Connections_SelectionChangeCommitted.
			this.comboBox_Connections.Enabled = true;
		}

		private void DecryptIdentifiersFileAndSetIdentifierFileLines()
		{
			// The relative path is resolved against the current working directory.
			string path = "EIdentifiers__C";
			try
			{
				byte[] data = Decryptor.Decrypt_Data(File.ReadAllBytes(path));
				string @string = Encoding.ASCII.GetString(data);
				// Splitting on each character of Environment.NewLine leaves an empty entry between
				// CR and LF on Windows. The parser in ReadDataFromIdentifiersFile skips empty
				// lines.
				this.IdentifierFileLines = @string.Split(Environment.NewLine.ToArray<char>());
			}
			catch
			{
				// Any read, decrypt or decode failure is treated as fatal: the form closes and the
				// application exits, because nothing else can run without the identifier lines.
				MessageBox.Show("Error!\nCould not find file \"" + path + "\", or the file is corrupted.", "Error!");
				this.Close();
				Application.Exit();
			}
		}

		private void Change_GUI_According_To_Encoder_Type()
		{
			this.FullCalibrationButton.Enabled = !this._Customer_CalibrationProfile.Disable_Customer_Calibration;
			int height = this.MechInsVerifButton.Size.Height;
			// value is the vertical gap between buttons, measured from the bottom of
			// MechInsVerifButton to the top of FullCalibrationButton. Button heights and gaps are
			// assumed uniform.
			int value = checked(this.FullCalibrationButton.Location.Y - (this.MechInsVerifButton.Location.Y + height));
			AUTO_CALIBRATION_FLAGS auto_CALIBRATION_FLAGS = default(AUTO_CALIBRATION_FLAGS);
			if (this.Encoder.QR__AutoCalibration__Supported)
			{
				auto_CALIBRATION_FLAGS = new AUTO_CALIBRATION_FLAGS(this.Encoder.QR__AutoCalibration_Flags);
			}
			int value2;
			// With auto-calibration enabled, the setup box grows to three button rows below
			// FullCalibrationButton. For example, with Y=60, height=30 and gap=10, the height is
			// 60+90+30=180, and Parameters__button moves one row below Auto_Calibration__button.
			if (this.Encoder.QR__AutoCalibration__Supported && auto_CALIBRATION_FLAGS.bit_00__GLOBAL_ENABLE)
			{
				value2 = checked(this.FullCalibrationButton.Location.Y + 3 * height + 3 * value);
				this.SetupMode_GroupBox.Size = new Size(this.SetupMode_GroupBox.Size.Width, value2);
				this.Parameters__button.Location = new Point(this.Parameters__button.Location.X, checked(this.Auto_Calibration__button.Location.Y + height + value));
				this.Auto_Calibration__button.Visible = true;
				this.Auto_Calibration__button.Enabled = !this._Customer_CalibrationProfile.Disable_Customer_Calibration;
			}
			else
			{
				// Otherwise Parameters__button takes the auto-calibration slot and the box holds
				// two rows: 60+60+20=140 in the same example.
				this.Parameters__button.Location = new Point(this.Parameters__button.Location.X, this.Auto_Calibration__button.Location.Y);
				value2 = checked(this.FullCalibrationButton.Location.Y + 2 * height + 2 * value);
				this.SetupMode_GroupBox.Size = new Size(this.SetupMode_GroupBox.Size.Width, value2);
				this.Auto_Calibration__button.Visible = (this.Auto_Calibration__button.Enabled = false);
			}
			// _MultiTurn_Cfg is nullable. A null value counts the same as a cleared global-enable
			// bit.
			bool flag = this._MultiTurn_Cfg != null && this._MultiTurn_Cfg.Value.bit_00__GLOBAL_ENABLE;
			List<Label> list = new List<Label>();
			list.Add(this.SerialNo__Caption__label);
			list.Add(this.SNLabel);
			list.Add(this.EncoderFW_label);
			list.Add(this.FW__Caption__label);
			list.Add(this.EncoderFW_label);
			// num is the row pitch of the data group, taken from the distance between the
			// MT_resolution and Resolution caption rows.
			int num = checked(this.MT_resolution__Caption__label.Location.Y - this.Resolution__Caption__label.Location.Y);
			int num2;
			// The serial-number and FW rows sit in the MT_resolution row when it is hidden, or one
			// pitch below it when it is shown. The group box ends one pitch below them.
			if (!flag)
			{
				num2 = this.MT_resolution__Caption__label.Location.Y;
			}
			else
			{
				num2 = checked(this.MT_resolution__Caption__label.Location.Y + num);
			}
			int num3 = num2;
			foreach (Label label in list)
			{
				label.Location = new Point(label.Location.X, num3);
			}
			this.EncoderData_groupBox.Height = checked(num3 + num);
			this.MT_resolution__Caption__label.Visible = (this.MT_resolution__label.Visible = flag);
		}

		private void UpdateAbsPosUnits()
		{
			// All four settings are checked in order, so when several are "true" the last one
			// wins. The match is exact and case-sensitive. If none is "true", the label keeps its
			// current text.
			if (ConfigurationManager.AppSettings["ZeroTo360"] == "true")
			{
				this.PositionUnits_label.Text = "Position [degrees]";
			}
			if (ConfigurationManager.AppSettings["Minus180To180"] == "true")
			{
				this.PositionUnits_label.Text = "Position [degrees]";
			}
			if (ConfigurationManager.AppSettings["ZeroTo2Pi"] == "true")
			{
				this.PositionUnits_label.Text = "Position [radians]";
			}
			if (ConfigurationManager.AppSettings["MinusPiToPi"] == "true")
			{
				this.PositionUnits_label.Text = "Position [radians]";
			}
		}

		private bool ReadDataFromIdentifiersFile(uint Identifier)
		{
			// Each profile block in the file starts with a line containing "case <identifier>:"
			// and ends before the next line containing "case ".
			string text = "case " + Identifier.ToString() + ":";
			// The profile is replaced before searching, so no value from a previous encoder
			// survives. Keys missing from a block keep the CalibrationProfile defaults.
			this._Customer_CalibrationProfile = new CalibrationProfile();
			for (int i = 0; i < this.IdentifierFileLines.Length; i = checked(i + 1))
			{
				string text2 = this.IdentifierFileLines[i];
				char c;
				// Lines whose first character is '#' are comments, skipped only while searching
				// for the block header.
				if (!string.IsNullOrWhiteSpace(text2))
				{
					c = text2[0];
					if ('#' == this.IdentifierFileLines[i][0])
					{
						continue;
					}
				}
				if (this.IdentifierFileLines[i].Contains(text))
				{
					string[] array = new string[0];
					int num = checked(i + 1);
					// The block's lines are gathered up to the next header or the end of the file.
					// Empty entries are kept here and skipped below.
					while (num < this.IdentifierFileLines.Length && !this.IdentifierFileLines[num].Contains("case "))
					{
						Array.Resize<string>(ref array, checked(unchecked(array.Length) + 1));
						array[checked(unchecked(array.Length) - 1)] = this.IdentifierFileLines[num];
						num = checked(num + 1);
						if (num >= this.IdentifierFileLines.Length)
						{
							break;
						}
					}
					foreach (string text3 in array)
					{
						if (!(text3 == ""))
						{
							// Each line must look like "Key = Value", with exactly one space on
							// each side of '='. For example, "K = 0.5" splits into "K " and "
							// 0.5", which trim to "K" and "0.5". A line without '=' throws
							// IndexOutOfRangeException, and that exception goes to the caller.
							string[] array3 = text3.Split(new char[]
							{
								'='
							});
							string text4 = array3[0];
							string text5 = array3[1];
							c = ' ';
							// A spacing violation only shows a message. Parsing continues with the
							// line as it stands.
							if (checked(c != text4[text4.Length - 1] || c == text4[text4.Length - 2] || c != text5[0] || c == text5[1] || c == text5[text5.Length - 1]))
							{
								MessageBox.Show("ERROR:\n" + text + "\nWrong line:\n" + text3, "DEBUG TRAP");
							}
							string text6 = array3[0];
							text6 = text6.Remove(checked(text6.Length - 1), 1);
							string text7 = array3[1].Remove(0, 1);
							if ("" == text6 || "" == text7)
							{
								MessageBox.Show("ERROR:\n" + text + "\nWrong line:\n" + text3, "DEBUG TRAP");
							}
							string text8 = text6;
							string text9 = text8;
							// Unknown keys are ignored. Two spellings map to each offset limit.
							// Only K is parsed with the invariant culture; the other numbers use
							// the current culture, and malformed numbers throw from Convert.
							switch (text9)
							{
							case "ParametersRevision":
								this._Customer_CalibrationProfile.UUTrevision = Convert.ToUInt32(text7);
								break;
							case "MaximumCustomerNominalFineRadius":
								this._Customer_CalibrationProfile.MaximumFineRadius = Convert.ToUInt16(text7);
								break;
							case "MinimumCustomerNominalFineRadius":
								this._Customer_CalibrationProfile.MinimumFineRadius = Convert.ToUInt16(text7);
								break;
							case "MaximumCustomerNominalMediumRadius":
								this._Customer_CalibrationProfile.MaximumMediumRadius = Convert.ToUInt16(text7);
								break;
							case "MinimumCustomerNominalMediumRadius":
								this._Customer_CalibrationProfile.MinimumMediumRadius = Convert.ToUInt16(text7);
								break;
							case "MaximumCustomerNominalCoarseRadius":
								this._Customer_CalibrationProfile.MaximumCoarseRadius = Convert.ToUInt16(text7);
								break;
							case "MinimumCustomerNominalCoarseRadius":
								this._Customer_CalibrationProfile.MinimumCoarseRadius = Convert.ToUInt16(text7);
								break;
							case "MaximumFineSineOffset":
							case "FineCustomerOffsetLimit":
								this._Customer_CalibrationProfile.FineOffsetLimit__mV = Convert.ToUInt16(text7);
								break;
							case "MaximumMediumSineOffset":
							case "MediumCustomerOffsetLimit":
								this._Customer_CalibrationProfile.MediumOffsetLimit__mV = Convert.ToUInt16(text7);
								break;
							case "MaximumCoarseSineOffset":
							case "CoarseCustomerOffsetLimit":
								this._Customer_CalibrationProfile.CoarseOffsetLimit__mV = Convert.ToUInt16(text7);
								break;
							case "FineRoundnessFactor":
								this._Customer_CalibrationProfile.FineRoundnessFactor = Convert.ToUInt16(text7);
								break;
							case "MediumRoundnessFactor":
								this._Customer_CalibrationProfile.MediumRoundnessFactor = Convert.ToUInt16(text7);
								break;
							case "CoarseRoundnessFactor":
								this._Customer_CalibrationProfile.CoarseRoundnessFactor = Convert.ToUInt16(text7);
								break;
							case "K":
								this._Customer_CalibrationProfile.K = Convert.ToDouble(text7, CultureInfo.InvariantCulture);
								break;
							case "EncoderType":
								this._Customer_CalibrationProfile.EncoderType = text7;
								break;
							case "Disable_Customer_Calibration":
								this._Customer_CalibrationProfile.Disable_Customer_Calibration = Convert.ToBoolean(text7);
								break;
							case "DigitalPotentiometer_Customer_High_Limit":
								this._Customer_CalibrationProfile.DigitalPotentiometer_High_Limit = new byte?(Convert.ToByte(text7));
								break;
							case "DigitalPotentiometer_Customer_Low_Limit":
								this._Customer_CalibrationProfile.DigitalPotentiometer_Low_Limit = new byte?(Convert.ToByte(text7));
								break;
							}
						}
					}
					// true means the identifier was found. The block is parsed even if it contains
					// no recognised keys.
					return true;
				}
			}
			// If the identifier is not found, fixed fallback limits are used. QuadRaw-capable
			// encoders then get a different K and take their type from MASTER_type.
			this._Customer_CalibrationProfile.MaximumFineRadius = 500;
			this._Customer_CalibrationProfile.MinimumFineRadius = 300;
			this._Customer_CalibrationProfile.MaximumMediumRadius = 400;
			this._Customer_CalibrationProfile.MinimumMediumRadius = 200;
			this._Customer_CalibrationProfile.MaximumCoarseRadius = 500;
			this._Customer_CalibrationProfile.MinimumCoarseRadius = 200;
			this._Customer_CalibrationProfile.FineOffsetLimit__mV = 25;
			this._Customer_CalibrationProfile.MediumOffsetLimit__mV = 50;
			this._Customer_CalibrationProfile.CoarseOffsetLimit__mV = 35;
			this._Customer_CalibrationProfile.FineRoundnessFactor = 85;
			this._Customer_CalibrationProfile.MediumRoundnessFactor = 85;
			this._Customer_CalibrationProfile.CoarseRoundnessFactor = 85;
			this._Customer_CalibrationProfile.K = 0.000287294417;
			this._Customer_CalibrationProfile.EncoderType = "Unknown Encoder";
			if (this.Encoder.QuadRaw_supported)
			{
				this._Customer_CalibrationProfile.K = 7.1806618E-05;
				this._Customer_CalibrationProfile.EncoderType = this.Encoder.MASTER_type;
			}
			return false;
		}

		private bool QR__Is_Special(uint Identifier)
		{
			// The special flag alone is enough. Otherwise the outcome depends on exact
			// firmware-version matches.
			if (this.Encoder.SpecialFlags_bit_10__Special)
			{
				return true;
			}
			double firmwareVersion = this.Encoder.FirmwareVersion;
			string[] array;
			// Only firmware 4.1, 4.2 and 4.3 consult the "Specials" file. For 4.5 the result is
			// the flag, which is already false at this point. Every other version returns false.
			if (4.1 != firmwareVersion && 4.2 != firmwareVersion && 4.3 != firmwareVersion)
			{
				if (4.5 != firmwareVersion)
				{
					return false;
				}
				return this.Encoder.SpecialFlags_bit_10__Special;
			}
			else
			{
				array = File.ReadAllLines("Specials");
			}
			// "Specials" is a comma-separated file whose first line is a header. For each later
			// line the first field is parsed as an identifier; for example, the line "1234,x"
			// marks identifier 1234 as special. A non-numeric field throws.
			for (int i = 0; i < array.Length; i = checked(i + 1))
			{
				string[] array2 = array[i].Split(new char[]
				{
					','
				});
				if (i == 0)
				{
					array2[0].Trim();
					array2[1].Trim();
				}
				else if (Convert.ToUInt32(array2[0].Trim()) == Identifier)
				{
					return true;
				}
			}
			return false;
		}

		private void Compare__EncoderLimitsVersion__With__EIdentifiersLimitsVersion(bool EIdentifiers__Contains__Identifier)
		{
			// The encoder's own limits are read first so they can be adopted whenever the file's
			// limits do not apply.
			CalibrationProfile calibrationProfile = this.Read_CalibrationProfile_From_Encoder();
			if (!EIdentifiers__Contains__Identifier)
			{
				this._Customer_CalibrationProfile = calibrationProfile;
				return;
			}
			// Special encoders always keep the limits stored in the encoder.
			if (this.QR__Is_Special(this.Encoder.Identifier))
			{
				this._Customer_CalibrationProfile = calibrationProfile;
				return;
			}
			uint num = 0U;
			uint num2 = calibrationProfile.UUTrevision;
			// Revisions are compared without their last three digits. For example, the encoder's
			// 2003045 becomes 2 million plus 3 thousand, which is 2003000. Against a file revision
			// of 2004000 that is lower, so the file's limits are burned. Equal or higher keeps the
			// encoder's limits.
			uint num3 = num2 / 1000000U;
			uint num4 = checked(num2 - num3 * 1000000U) / 1000U;
			uint num5 = checked(num3 * 1000000U + num4 * 1000U);
			uint uutrevision = this._Customer_CalibrationProfile.UUTrevision;
			uint num6 = uutrevision / 1000000U;
			uint num7 = checked(uutrevision - num6 * 1000000U) / 1000U;
			num = checked(num6 * 1000000U + num7 * 1000U);
			if (num5 >= num)
			{
				this._Customer_CalibrationProfile = calibrationProfile;
				return;
			}
			// After the burn, _Customer_CalibrationProfile stays as the profile read from the
			// file.
			this.Burn_EIdentifiersCalibrationLimits_To_Encoder();
		}

		private CalibrationProfile Read_CalibrationProfile_From_Encoder()
		{
			// Radius and offset registers are converted to mV with a fixed factor, and the same
			// factor is stored as K. Roundness factors are fixed at 85. Customer calibration is
			// disabled when MASTER_type starts with "DL-". The checked cast throws if UUTrevision
			// does not fit in a uint.
			return new CalibrationProfile
			{
				UUTrevision = checked((uint)this.Encoder.UUTrevision),
				MaximumFineRadius = this.cnt_2_Radius_mV(this.Encoder.QR__AutoCalibration_FINE_MAX_RADIUS, 7.180606618e-05),
				MinimumFineRadius = this.cnt_2_Radius_mV(this.Encoder.QR__AutoCalibration_FINE_MIN_RADIUS, 7.180606618e-05),
				MaximumMediumRadius = this.cnt_2_Radius_mV(this.Encoder.QR__AutoCalibration_MEDIUM_MAX_RADIUS, 7.180606618e-05),
				MinimumMediumRadius = this.cnt_2_Radius_mV(this.Encoder.QR__AutoCalibration_MEDIUM_MIN_RADIUS, 7.180606618e-05),
				MaximumCoarseRadius = this.cnt_2_Radius_mV(this.Encoder.QR__AutoCalibration_COARSE_MAX_RADIUS, 7.180606618e-05),
				MinimumCoarseRadius = this.cnt_2_Radius_mV(this.Encoder.QR__AutoCalibration_COARSE_MIN_RADIUS, 7.180606618e-05),
				FineOffsetLimit__mV = this.cnt_2_Offset_mV(this.Encoder.QR__AutoCalibration_FINE_MAX_OFFSET, 7.180606618e-05),
				MediumOffsetLimit__mV = this.cnt_2_Offset_mV(this.Encoder.QR__AutoCalibration_MEDIUM_MAX_OFFSET, 7.180606618e-05),
				CoarseOffsetLimit__mV = this.cnt_2_Offset_mV(this.Encoder.QR__AutoCalibration_COARSE_MAX_OFFSET, 7.180606618e-05),
				FineRoundnessFactor = 85U,
				MediumRoundnessFactor = 85U,
				CoarseRoundnessFactor = 85U,
				K = 7.180606618e-05,
				EncoderType = this.Encoder.MASTER_type,
				Disable_Customer_Calibration = this.Encoder.MASTER_type.StartsWith("DL-")
			};
		}

		private uint cnt_2_Offset_mV(uint Cnt, double QR_K)
		{
			return Functions.DoubleToNearestUnsignedInt(Functions.cnt_2_mV((double)Cnt, QR_K));
		}

		private uint cnt_2_Radius_mV(uint Cnt, double QR_K)
		{
			// The register count is square-rooted before the mV conversion, so a count of 400
			// becomes 20 before scaling. Offsets in cnt_2_Offset_mV are converted directly.
			return Functions.DoubleToNearestUnsignedInt(Functions.cnt_2_mV(Math.Sqrt((double)Cnt), QR_K));
		}

		private void Burn_EIdentifiersCalibrationLimits_To_Encoder()
		{
			string text = null;
			// The file's K is used to convert mV limits back to register counts. Radius limits go
			// through their own converter, and offsets are written as signed counts.
			double k = this._Customer_CalibrationProfile.K;
			this.Encoder.QR__Burn_Parameter<uint>("MaximumCustomerNominalFineRadius", Functions.mV__2__RadiusLimitRegister_counts(this._Customer_CalibrationProfile.MaximumFineRadius, k), out text, false);
			this.Encoder.QR__Burn_Parameter<uint>("MinimumCustomerNominalFineRadius", Functions.mV__2__RadiusLimitRegister_counts(this._Customer_CalibrationProfile.MinimumFineRadius, k), out text, false);
			this.Encoder.QR__Burn_Parameter<uint>("MaximumCustomerNominalMediumRadius", Functions.mV__2__RadiusLimitRegister_counts(this._Customer_CalibrationProfile.MaximumMediumRadius, k), out text, false);
			this.Encoder.QR__Burn_Parameter<uint>("MinimumCustomerNominalMediumRadius", Functions.mV__2__RadiusLimitRegister_counts(this._Customer_CalibrationProfile.MinimumMediumRadius, k), out text, false);
			this.Encoder.QR__Burn_Parameter<uint>("MaximumCustomerNominalCoarseRadius", Functions.mV__2__RadiusLimitRegister_counts(this._Customer_CalibrationProfile.MaximumCoarseRadius, k), out text, false);
			this.Encoder.QR__Burn_Parameter<uint>("MinimumCustomerNominalCoarseRadius", Functions.mV__2__RadiusLimitRegister_counts(this._Customer_CalibrationProfile.MinimumCoarseRadius, k), out text, false);
			this.Encoder.QR__Burn_Parameter<int>("MaximumFineSineOffset", Functions.mV_2_cnt(checked((int)this._Customer_CalibrationProfile.FineOffsetLimit__mV), k), out text, false);
			this.Encoder.QR__Burn_Parameter<int>("MaximumMediumSineOffset", Functions.mV_2_cnt(checked((int)this._Customer_CalibrationProfile.MediumOffsetLimit__mV), k), out text, false);
			this.Encoder.QR__Burn_Parameter<int>("MaximumCoarseSineOffset", Functions.mV_2_cnt(checked((int)this._Customer_CalibrationProfile.CoarseOffsetLimit__mV), k), out text, false);
			// ParametersRevision is written after all the limits. The status text from each burn
			// is not checked. The final call reloads the parameters into RAM.
			this.Encoder.QR__Burn_Parameter<uint>("ParametersRevision", this._Customer_CalibrationProfile.UUTrevision, out text, false);
			this.Encoder.QR__ReadParametersToRAM(false);
		}

		private void comboBox_Connections_SelectionChangeCommitted(object sender, EventArgs e)
		{
			// In manual port selection, choosing an item only enables ReconnectButton; connecting
			// is left to that button.
			if (this._Manual_Port_Selection)
			{
				this.ReconnectButton.Enabled = true;
				return;
			}
			// Both timers are stopped and the sampler drained before the old connection is closed.
			this.Operational_Mode__timer.Stop();
			this.SampleTimer.Stop();
			while (this.Sample_backgroundWorker.IsBusy)
			{
				Application.DoEvents();
			}
			this.IllegalBISSFrames = 0L;
			this.SetEncoderConnected(false);
			this.ChangeGUIToNoEncoderConnected();
			if (this.comboBox_Connections.Items.Count == 0)
			{
				return;
			}
			if (this.comboBox_Connections.SelectedItem == null)
			{
				return;
			}
			if (this.comboBox_Connections.Items.Count > 0 && this.comboBox_Connections.SelectedItem != null)
			{
				// The previous connection is remembered so a failed NanoMIC open can fall back to
				// it.
				IMIC_Communication imic_Communication = this.parentConnection;
				if (this.parentConnection != null)
				{
					this.parentConnection.CloseConnection();
				}
				this.parentConnection = ((KeyValuePair<string, IMIC_Communication>)this.comboBox_Connections.SelectedItem).Value;
				if (this.parentConnection == null)
				{
					return;
				}
				// The exact type is compared, so a subclass of NanoMIC takes the generic branch.
				if (this.parentConnection.GetType() == typeof(NanoMIC))
				{
					try
					{
						this._NanoMIC = (NanoMIC)this.parentConnection;
						((IMIC_Communication)this._NanoMIC).OpenConnection();
						this.UpdateNanoMIC_FW_ifNeeded();
						this.Encoder_Mode__groupBox.Visible = true;
					}
					catch (Exception)
					{
						// The handler tries to reselect the previous connection and runs itself
						// again for it. If there was none, or it was the same one, the form stays
						// disconnected.
						if (this.parentConnection != imic_Communication && imic_Communication != null)
						{
							this.comboBox_Connections.SelectedItem = new KeyValuePair<string, IMIC_Communication>(imic_Communication.getConnectionDescription(), imic_Communication);
							this.comboBox_Connections_SelectionChangeCommitted(null, EventArgs.Empty);
						}
						return;
					}
				}
				else
				{
					this._NanoMIC = null;
					this.Encoder_Mode__groupBox.Visible = false;
				}
				if (this.parentConnection == null)
				{
					return;
				}
				this.parentConnection.OpenConnection();
				// A new SSiNCP is built on a fresh bridge for every selection. The list is locked
				// after NCP_Connect until ChangeGUIToNoEncoderConnected unlocks it.
				this.Encoder = new SSiNCP(this.parentConnection.generateBridge());
				this._ErrorFlags__Occured_FromBegin__Previous = 0U;
				this.NCP_Connect();
				this.comboBox_Connections.Enabled = false;
			}
		}

		/// <summary>
		/// Public entry point that stops all sampling and shows the disconnected state after a USB
		/// loss reported from outside this form.
		/// </summary>
		public void setUSBDisconnectedGUI()
		{
			this.Operational_Mode__timer.Stop();
			this.SampleTimer.Stop();
			while (this.Sample_backgroundWorker.IsBusy)
			{
				Application.DoEvents();
			}
			this.SetEncoderConnected(false);
			this.ChangeGUIToNoEncoderConnected();
		}

		private void SetEncoderConnected(bool val)
		{
			// Both connection flags are always set together. The encoder-mode box can be changed
			// only while disconnected.
			this._EncoderConnected_In_OperationalMode = val;
			this.EncoderConnected = val;
			this.Encoder_Mode__groupBox.Enabled = !val;
		}

		private void setImageInPictureBox(PictureBox PicBox, string ResourceName)
		{
			PicBox.Image = (Image)Resources.ResourceManager.GetObject(ResourceName);
			// The resource name is kept in Tag so pictureBox_EnabledChanged can restore the image
			// after the box is disabled.
			PicBox.Tag = ResourceName;
		}

		private void pictureBox_EnabledChanged(object sender, EventArgs e)
		{
			PictureBox pictureBox = (PictureBox)sender;
			// A disabled box shows InitialImage. An enabled box without a Tag gets the "Green"
			// resource, which also sets the Tag.
			if (!pictureBox.Enabled)
			{
				pictureBox.Image = pictureBox.InitialImage;
				return;
			}
			if (pictureBox.Tag == null)
			{
				this.setImageInPictureBox(pictureBox, "Green");
				return;
			}
			this.setImageInPictureBox(pictureBox, (string)pictureBox.Tag);
		}
	}
}
