/*
 * Edits the radial pulse strength of the active patient, looked up by the static active id in the
 * main window's patient container. It opens only when that patient exists and the static peek id
 * equals the empty id; otherwise it releases the main window's dialog state and closes. The
 * patient's stored byte preselects a radio button. OK sends the chosen byte back as a command,
 * built by CommandFactory and queued on the patient.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorvoTro
{
	public class RadialFrm : IPatientDialog
	{
		// ----------------------------------------Constants
		private const long 			classId = 35;
		// ----------------------------------------Components
		private System.ComponentModel.IContainer components;
		
		private System.Windows.Forms.Label _lblRadialPulseEntry;
		private System.Windows.Forms.RadioButton _rbtnNormal;
		private System.Windows.Forms.RadioButton _rbtnNone;
		private System.Windows.Forms.RadioButton _rbtnWeak;
		private System.Windows.Forms.Label _lblPulseStrength;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOk;
		private System.Windows.Forms.RadioButton _rbtnNoReading;
		private MainForm 		_mainForm;
		private CommandFactory	_commandFactory;
		// ----------------------------------------End of Components
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null) 
					components.Dispose();
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent() {
			this._lblRadialPulseEntry = new System.Windows.Forms.Label ();
			this._rbtnNormal = new System.Windows.Forms.RadioButton ();
			this._rbtnNone = new System.Windows.Forms.RadioButton ();
			this._rbtnWeak = new System.Windows.Forms.RadioButton ();
			this._lblPulseStrength = new System.Windows.Forms.Label ();
			this._btnCancel = new System.Windows.Forms.Button ();
			this._btnOk = new System.Windows.Forms.Button ();
			this._rbtnNoReading = new System.Windows.Forms.RadioButton ();
			this.SuspendLayout ();
			//
			// _lblRadialPulseEntry
			//
			this._lblRadialPulseEntry.AutoSize = true;
			this._lblRadialPulseEntry.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._lblRadialPulseEntry.Location = new System.Drawing.Point (53, 9);
			this._lblRadialPulseEntry.Name = "_lblRadialPulseEntry";
			this._lblRadialPulseEntry.Size = new System.Drawing.Size (95, 15);
			this._lblRadialPulseEntry.TabIndex = 10;
			this._lblRadialPulseEntry.Text = "Radial Pulse Entry";
			//
			// _rbtnNormal
			//
			this._rbtnNormal.AutoSize = true;
			this._rbtnNormal.Location = new System.Drawing.Point (15, 93);
			this._rbtnNormal.Name = "_rbtnNormal";
			this._rbtnNormal.Size = new System.Drawing.Size (58, 17);
			this._rbtnNormal.TabIndex = 1;
			this._rbtnNormal.TabStop = true;
			this._rbtnNormal.Text = "Normal";
			this._rbtnNormal.UseVisualStyleBackColor = true;
			//
			// _rbtnNone
			//
			this._rbtnNone.AutoSize = true;
			this._rbtnNone.Location = new System.Drawing.Point (15, 116);
			this._rbtnNone.Name = "_rbtnNone";
			this._rbtnNone.Size = new System.Drawing.Size (51, 17);
			this._rbtnNone.TabIndex = 2;
			this._rbtnNone.TabStop = true;
			this._rbtnNone.Text = "None";
			this._rbtnNone.UseVisualStyleBackColor = true;
			//
			// _rbtnWeak
			//
			this._rbtnWeak.AutoSize = true;
			this._rbtnWeak.Location = new System.Drawing.Point (15, 70);
			this._rbtnWeak.Name = "_rbtnWeak";
			this._rbtnWeak.Size = new System.Drawing.Size (54, 17);
			this._rbtnWeak.TabIndex = 0;
			this._rbtnWeak.TabStop = true;
			this._rbtnWeak.Text = "Weak";
			this._rbtnWeak.UseVisualStyleBackColor = true;
			//
			// _lblPulseStrength
			//
			this._lblPulseStrength.AutoSize = true;
			this._lblPulseStrength.Location = new System.Drawing.Point (12, 46);
			this._lblPulseStrength.Name = "_lblPulseStrength";
			this._lblPulseStrength.Size = new System.Drawing.Size (79, 13);
			this._lblPulseStrength.TabIndex = 10;
			this._lblPulseStrength.Text = "Pulse Strength:";
			//
			// _btnCancel
			//
			this._btnCancel.Location = new System.Drawing.Point (124, 190);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size (72, 30);
			this._btnCancel.TabIndex = 5;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.UseVisualStyleBackColor = true;
			this._btnCancel.Click += new System.EventHandler (this._btnCancel_Click);
			//
			// _btnOk
			//
			this._btnOk.Location = new System.Drawing.Point (12, 190);
			this._btnOk.Name = "_btnOk";
			this._btnOk.Size = new System.Drawing.Size (72, 30);
			this._btnOk.TabIndex = 4;
			this._btnOk.Text = "OK";
			this._btnOk.UseVisualStyleBackColor = true;
			this._btnOk.Click += new System.EventHandler (this._btnOk_Click);
			//
			// _rbtnNoReading
			//
			this._rbtnNoReading.AutoSize = true;
			this._rbtnNoReading.Location = new System.Drawing.Point (15, 139);
			this._rbtnNoReading.Name = "_rbtnNoReading";
			this._rbtnNoReading.Size = new System.Drawing.Size (82, 17);
			this._rbtnNoReading.TabIndex = 3;
			this._rbtnNoReading.TabStop = true;
			this._rbtnNoReading.Text = "No Reading";
			this._rbtnNoReading.UseVisualStyleBackColor = true;
			//
			// RadialFrm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size (208, 232);
			this.Controls.Add (this._rbtnNoReading);
			this.Controls.Add (this._btnCancel);
			this.Controls.Add (this._btnOk);
			this.Controls.Add (this._rbtnNormal);
			this.Controls.Add (this._rbtnNone);
			this.Controls.Add (this._rbtnWeak);
			this.Controls.Add (this._lblPulseStrength);
			this.Controls.Add (this._lblRadialPulseEntry);
			this.Name = "RadialFrm";
			this.Text = "Radial Pulse";
			this.ResumeLayout (false);
			this.PerformLayout ();
		}
		#endregion
		
		// -----------------------------------------End of Components
		
		// -----------------------------------------Constructors
		public RadialFrm (MainForm mainForm)
		{
			_mainForm = mainForm;
			_patient = _mainForm._patientContainer.GetPatientById (Patient.unique_id_active);
			// Either failed check skips InitializeComponent, so the form closes without controls.
			if (_patient == null || !PatientContainer.CompareUniqueId (Patient.unique_id_peek, Patient.EMPTY_UNIQUE_ID))
			{
				_mainForm.DialogCloseReset ();
				Close ();
				return;
			}
			
			// Required for Windows Form Designer support
			InitializeComponent();
			Location = _mainForm.Location;
			Initalize ();
			// Only the OK handler uses the factory, so creating it after the controls are set up
			// is enough.
			_commandFactory = new CommandFactory ();
			TopMost = true;
			Show();
		}
		// ------------------------------------------End of constructors

		// -----------------------------------------Event Handlers
		protected override void OnClosing (System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing (e);
			_mainForm.DialogCloseReset ();
		}
		
		/// <summary>
		/// Maps the same three codes as Initalize, but for any other value it leaves the radio
		/// buttons as they are instead of choosing No Reading.
		/// </summary>
		private void Initialize ()
		{
			if (_patient.radial_pulse == ( byte ) 0x02)
			{
				_rbtnWeak.Checked = true;
				_rbtnNormal.Checked = false;
				_rbtnNone.Checked = false;
			}
			else if (_patient.radial_pulse == ( byte ) 0x03)
			{
				_rbtnWeak.Checked = false;
				_rbtnNormal.Checked = true;
				_rbtnNone.Checked = false;
			}
			else if (_patient.radial_pulse == ( byte ) 0x01)
			{
				_rbtnWeak.Checked = false;
				_rbtnNormal.Checked = false;
				_rbtnNone.Checked = true;
			}
		}
		
		/// <summary>
		/// Codes are 0x01 None, 0x02 Weak and 0x03 Normal; anything else, for example 0xFF, checks
		/// No Reading.
		/// </summary>
		private void Initalize()
		{
			if (_patient.radial_pulse == (byte) 0x1)
			{
				_rbtnNone.Checked = true;
			}
			else if (_patient.radial_pulse == (byte)0x02)
			{
				_rbtnWeak.Checked = true;
			}
			else if (_patient.radial_pulse == (byte)0x03)
			{
				_rbtnNormal.Checked = true;
			}
			else
			{
				_rbtnNoReading.Checked = true;
			}
		}

		private void _btnOk_Click (object sender, System.EventArgs e)
		{
			// 0xFF stays when No Reading is checked, so the sent byte is one that Initalize maps
			// back to No Reading; for example, a patient at 0x02 opens on Weak, and an unchanged
			// OK sends 0x02.
			byte radial = 0xFF;
			if (_rbtnNone.Checked)
			{
				radial = 0x01;
			}
			else if (_rbtnWeak.Checked)
			{
				radial = 0x02;
			}
			else if (_rbtnNormal.Checked)
			{
				radial = 0x03;
			}
			// The new value goes out as a queued command packet rather than being written into the
			// patient's field here.
			_patient.AddCommand (_commandFactory.CreatePacketRadial (radial));
			Close ();
			return;
		}
		
		private void _btnCancel_Click (object sender, System.EventArgs e)
		{
			Close ();
			return;
		}
	}
}
