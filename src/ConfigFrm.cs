/*
 * Edits the active patient's monitor settings. The constructor shows the form only when there is
 * an existing active patient and no peek is in progress; otherwise it resets the main form's
 * dialog state and closes. Initialize fills the controls from the values the patient last
 * reported. OK turns the controls into bytes in SETTING_NAMES and FLAG_NAMES order and queues
 * command packets on the patient, and closing calls DialogCloseReset through OnClosing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorvoTro
{
	/// <summary>
	/// The active patient's monitor configuration. OK queues the configuration and alarm-limit
	/// commands, and the medical id command when the id was changed.
	/// </summary>
	public class ConfigFrm : IPatientDialog
	{
		// ----------------------------------------Constants
		private const long 			classId = 8;
		/// <summary>
		/// Order of _numSettings: the first three go into the configuration packet, the rest into
		/// the alarm packet.
		/// </summary>
		private static readonly string[] SETTING_NAMES = { "NIBP Interval", "ECG Scale", "NIBP Mode",
			"HR Low Yellow", "HR Low Red", "HR High Yellow", "HR High Red", "SpO2 Yellow", "SpO2 Red",
			"SBP Low Yellow", "SBP Low Red", "SBP High Yellow", "SBP High Red",
			"DBP Low Yellow", "DBP Low Red", "DBP High Yellow", "DBP High Red" };
		/// <summary>
		/// Order of _chkFlags. "Save As Default" has no patient field, so Initialize always leaves
		/// it unchecked, and its byte goes into both packets.
		/// </summary>
		private static readonly string[] FLAG_NAMES = { "Auto BP", "HR Source ECG", "ECG Gain Control",
			"ECG Filter Control", "Filter ECG", "Save As Default" };
		// ----------------------------------------Components
		private System.Windows.Forms.Label _lblDeviceId;
		private System.Windows.Forms.TextBox _txtDeviceId;
		private System.Windows.Forms.Label _lblMedicalId;
		private System.Windows.Forms.TextBox _txtMedicalId;
		private System.Windows.Forms.CheckBox[] _chkFlags;
		private System.Windows.Forms.NumericUpDown[] _numSettings;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOk;
		private MainForm 		_mainForm;
		private CommandFactory	_commandFactory;
		// ----------------------------------------End of Components

		private void InitializeComponent() {
			this._lblDeviceId = new System.Windows.Forms.Label ();
			this._txtDeviceId = new System.Windows.Forms.TextBox ();
			this._lblMedicalId = new System.Windows.Forms.Label ();
			this._txtMedicalId = new System.Windows.Forms.TextBox ();
			this._chkFlags = new System.Windows.Forms.CheckBox [FLAG_NAMES.Length];
			this._numSettings = new System.Windows.Forms.NumericUpDown [SETTING_NAMES.Length];
			this._btnCancel = new System.Windows.Forms.Button ();
			this._btnOk = new System.Windows.Forms.Button ();
			this.SuspendLayout ();
			//
			// _lblDeviceId, _txtDeviceId, _lblMedicalId, _txtMedicalId
			//
			this._lblDeviceId.Location = new System.Drawing.Point (12, 12);
			this._lblDeviceId.Size = new System.Drawing.Size (120, 20);
			this._lblDeviceId.Text = "Device ID";
			this._txtDeviceId.Location = new System.Drawing.Point (140, 10);
			this._txtDeviceId.MaxLength = 2;
			this._txtDeviceId.Name = "_txtDeviceId";
			this._txtDeviceId.Size = new System.Drawing.Size (80, 20);
			this._lblMedicalId.Location = new System.Drawing.Point (12, 38);
			this._lblMedicalId.Size = new System.Drawing.Size (120, 20);
			this._lblMedicalId.Text = "Medical ID";
			this._txtMedicalId.Location = new System.Drawing.Point (140, 36);
			this._txtMedicalId.MaxLength = 8;
			this._txtMedicalId.Name = "_txtMedicalId";
			this._txtMedicalId.Size = new System.Drawing.Size (80, 20);
			//
			// _chkFlags: left column, below the ids
			//
			for (int i = 0; i < this._chkFlags.Length; i++)
			{
				this._chkFlags [i] = new System.Windows.Forms.CheckBox ();
				this._chkFlags [i].Location = new System.Drawing.Point (12, 64 + i * 26);
				this._chkFlags [i].Name = "_chkFlags" + i;
				this._chkFlags [i].Size = new System.Drawing.Size (200, 20);
				this._chkFlags [i].Text = FLAG_NAMES [i];
				this.Controls.Add (this._chkFlags [i]);
			}
			//
			// _numSettings: the configuration values under the flags, the limits in the right
			// column
			//
			for (int i = 0; i < this._numSettings.Length; i++)
			{
				int x = i < 3 ? 12 : 240;
				int y = i < 3 ? 64 + (this._chkFlags.Length + i) * 26 : 12 + (i - 3) * 26;
				Label label = new System.Windows.Forms.Label ();
				label.Location = new System.Drawing.Point (x, y + 2);
				label.Size = new System.Drawing.Size (120, 20);
				label.Text = SETTING_NAMES [i];
				this._numSettings [i] = new System.Windows.Forms.NumericUpDown ();
				this._numSettings [i].Location = new System.Drawing.Point (x + 128, y);
				this._numSettings [i].Maximum = 255;
				this._numSettings [i].Name = "_numSettings" + i;
				this._numSettings [i].Size = new System.Drawing.Size (80, 20);
				this.Controls.Add (label);
				this.Controls.Add (this._numSettings [i]);
			}
			//
			// _btnCancel
			//
			this._btnCancel.Location = new System.Drawing.Point (376, 390);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size (72, 30);
			this._btnCancel.Text = "Cancel";
			this._btnCancel.UseVisualStyleBackColor = true;
			this._btnCancel.Click += new System.EventHandler (this._btnCancel_Click);
			//
			// _btnOk
			//
			this._btnOk.Location = new System.Drawing.Point (12, 390);
			this._btnOk.Name = "_btnOk";
			this._btnOk.Size = new System.Drawing.Size (72, 30);
			this._btnOk.Text = "OK";
			this._btnOk.UseVisualStyleBackColor = true;
			this._btnOk.Click += new System.EventHandler (this._btnOk_Click);
			//
			// ConfigFrm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size (460, 432);
			this.Controls.Add (this._lblDeviceId);
			this.Controls.Add (this._txtDeviceId);
			this.Controls.Add (this._lblMedicalId);
			this.Controls.Add (this._txtMedicalId);
			this.Controls.Add (this._btnCancel);
			this.Controls.Add (this._btnOk);
			this.Name = "ConfigFrm";
			this.Text = "RALLENOR Configuration";
			this.ResumeLayout (false);
			this.PerformLayout ();
		}

		// -----------------------------------------Constructors
		public ConfigFrm (MainForm mainForm)
		{
			_mainForm = mainForm;
			_patient = _mainForm._patientContainer.GetPatientById (Patient.unique_id_active);
			// Opens only for an existing active patient while no peek is in progress.
			if (_patient == null || !PatientContainer.CompareUniqueId (Patient.unique_id_peek, Patient.EMPTY_UNIQUE_ID))
			{
				_mainForm.DialogCloseReset ();
				Close ();
				return;
			}
			InitializeComponent ();
			Location = _mainForm.Location;
			Initialize ();
			_commandFactory = new CommandFactory ();
			TopMost = true;
			Show ();
		}
		// ------------------------------------------End of constructors

		protected override void OnClosing (System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing (e);
			_mainForm.DialogCloseReset ();
		}

		/// <summary>
		/// Shows the settings the monitor last reported.
		/// </summary>
		private void Initialize ()
		{
			int[] settings = { _patient.bp_interval, _patient.ecg_auto_scale, _patient.bp_mode,
				_patient.hr_low_yellow, _patient.hr_low_red, _patient.hr_high_yellow, _patient.hr_high_red,
				_patient.spo2_yellow, _patient.spo2_red,
				_patient.sbp_low_yellow, _patient.sbp_low_red, _patient.sbp_high_yellow, _patient.sbp_high_red,
				_patient.dbp_low_yellow, _patient.dbp_low_red, _patient.dbp_high_yellow, _patient.dbp_high_red };
			int[] flags = { _patient.bp_auto, _patient.hr_source, _patient.ecg_gain_control,
				_patient.ecg_filter_control, _patient.filter_ecg, 0 };
			for (int i = 0; i < settings.Length; i++)
			{
				// Clamps each value to 0..255, the range of every NumericUpDown, because setting
				// Value outside Minimum..Maximum throws. For example, a reported 300 shows as 255
				// and -1 shows as 0.
				_numSettings [i].Value = Math.Max (0, Math.Min (255, settings [i]));
			}
			for (int i = 0; i < flags.Length; i++)
			{
				_chkFlags [i].Checked = flags [i] > 0;
			}
			_txtDeviceId.Text = new string (_patient.device_id);
			_txtMedicalId.Text = new string (_patient.medical_id);
		}

		private void _btnOk_Click (object sender, System.EventArgs e)
		{
			byte[] v = new byte [_numSettings.Length];
			byte[] f = new byte [_chkFlags.Length];
			for (int i = 0; i < v.Length; i++)
			{
				// Each control is limited to 0..255, so the cast to byte cannot overflow.
				v [i] = (byte)_numSettings [i].Value;
			}
			for (int i = 0; i < f.Length; i++)
			{
				f [i] = _chkFlags [i].Checked ? (byte)1 : (byte)0;
			}
			// The configuration packet takes the flags and the first three settings in this
			// interleaved order. The device id is padded with spaces to its two-character
			// MaxLength, so "7" becomes "7 ".
			_patient.AddCommand (_commandFactory.CreatePacketConfig (_txtDeviceId.Text.PadRight (2).ToCharArray (),
				f [0], v [0], v [1], f [1], v [2], f [2], f [3], f [4], f [5]));
			// The alarm packet takes settings 3 to 16, the limits, in SETTING_NAMES order,
			// followed by the Save As Default flag.
			_patient.AddCommand (_commandFactory.CreatePacketAlarm (v [3], v [4], v [5], v [6], v [7], v [8],
				v [9], v [10], v [11], v [12], v [13], v [14], v [15], v [16], f [5]));
			// The medical id command is queued only when the text differs from the stored id. A
			// shorter id is padded with '?' to eight characters, so "AB12" becomes "AB12????".
			if (_txtMedicalId.Text != new string (_patient.medical_id))
			{
				_patient.AddCommand (_commandFactory.CreatePacketMedicalId (_txtMedicalId.Text.PadRight (8, '?').ToCharArray ()));
			}
			Close ();
		}

		private void _btnCancel_Click (object sender, System.EventArgs e)
		{
			Close ();
		}
	}
}
