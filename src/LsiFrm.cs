/*
 * Lets the user pick one life-saving intervention for the active patient and queues it as a
 * command. The constructor opens the form only when there is an existing active patient and no
 * peek is in progress; otherwise it resets the main form's dialog state and closes. One radio
 * button is made for each Lsi id from 1 to Lsi.PERICARD, and the first starts checked, so one is
 * always selected when OK is pressed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorvoTro
{
	/// <summary>
	/// Life-saving intervention entry. OK queues the chosen intervention (Lsi ids 1 to 10) as an
	/// ADD_LSI command.
	/// </summary>
	public class LsiFrm : IPatientDialog
	{
		// ----------------------------------------Constants
		private const long 			classId = 28;
		// ----------------------------------------Components
		private System.Windows.Forms.Label _lblLsiEntry;
		private System.Windows.Forms.RadioButton[] _rbtnLsi;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOk;
		private MainForm 		_mainForm;
		private CommandFactory	_commandFactory;
		// ----------------------------------------End of Components

		private void InitializeComponent() {
			Lsi lsi = new Lsi ();
			this._lblLsiEntry = new System.Windows.Forms.Label ();
			this._rbtnLsi = new System.Windows.Forms.RadioButton [Lsi.PERICARD];
			this._btnCancel = new System.Windows.Forms.Button ();
			this._btnOk = new System.Windows.Forms.Button ();
			this.SuspendLayout ();
			//
			// _lblLsiEntry
			//
			this._lblLsiEntry.AutoSize = true;
			this._lblLsiEntry.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._lblLsiEntry.Location = new System.Drawing.Point (53, 9);
			this._lblLsiEntry.Name = "_lblLsiEntry";
			this._lblLsiEntry.Text = "Life Saving Intervention";
			//
			// _rbtnLsi: one per intervention, Lsi.ANGIOE (1) to Lsi.PERICARD (10)
			//
			for (int i = 0; i < this._rbtnLsi.Length; i++)
			{
				this._rbtnLsi [i] = new System.Windows.Forms.RadioButton ();
				this._rbtnLsi [i].AutoSize = true;
				this._rbtnLsi [i].Location = new System.Drawing.Point (15, 40 + i * 23);
				this._rbtnLsi [i].Name = "_rbtnLsi" + (i + 1);
				this._rbtnLsi [i].TabIndex = i;
				this._rbtnLsi [i].Text = lsi.GetStringById (i + 1);
				this._rbtnLsi [i].UseVisualStyleBackColor = true;
				this.Controls.Add (this._rbtnLsi [i]);
			}
			this._rbtnLsi [0].Checked = true;
			//
			// _btnCancel
			//
			this._btnCancel.Location = new System.Drawing.Point (124, 280);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size (72, 30);
			this._btnCancel.TabIndex = 11;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.UseVisualStyleBackColor = true;
			this._btnCancel.Click += new System.EventHandler (this._btnCancel_Click);
			//
			// _btnOk
			//
			this._btnOk.Location = new System.Drawing.Point (12, 280);
			this._btnOk.Name = "_btnOk";
			this._btnOk.Size = new System.Drawing.Size (72, 30);
			this._btnOk.TabIndex = 10;
			this._btnOk.Text = "OK";
			this._btnOk.UseVisualStyleBackColor = true;
			this._btnOk.Click += new System.EventHandler (this._btnOk_Click);
			//
			// LsiFrm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size (208, 322);
			this.Controls.Add (this._btnCancel);
			this.Controls.Add (this._btnOk);
			this.Controls.Add (this._lblLsiEntry);
			this.Name = "LsiFrm";
			this.Text = "LSI";
			this.ResumeLayout (false);
			this.PerformLayout ();
		}

		// -----------------------------------------Constructors
		public LsiFrm (MainForm mainForm)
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

		private void _btnOk_Click (object sender, System.EventArgs e)
		{
			for (int i = 0; i < _rbtnLsi.Length; i++)
			{
				if (_rbtnLsi [i].Checked)
				{
					// Index i holds Lsi id i + 1, so the third button sends id 3.
					_patient.AddCommand (_commandFactory.CreatePacketLsi ((byte)(i + 1)));
				}
			}
			Close ();
		}

		private void _btnCancel_Click (object sender, System.EventArgs e)
		{
			Close ();
		}
	}
}
