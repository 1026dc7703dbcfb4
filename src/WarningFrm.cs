/*
 * Shows a fixed notice as a modal dialog centred on the screen. ShowBox is the only way to create
 * it, because the constructor is private, and ShowBox disposes the form once the dialog is closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorvoTro
{
	/// <summary>
	/// The notice shown once before the main window opens; OK (or Enter) closes it.
	/// </summary>
	public class WarningFrm : Form
	{
		// ----------------------------------------Constants
		private const long classId = 48;
		// ----------------------------------------Components
		private System.Windows.Forms.Label _lblWarning;
		private System.Windows.Forms.Button _btnOk;
		// ----------------------------------------End of Components

		private void InitializeComponent()
		{
			this._lblWarning = new System.Windows.Forms.Label();
			this._btnOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// _lblWarning
			//
			this._lblWarning.Location = new System.Drawing.Point(12, 12);
			this._lblWarning.Name = "_lblWarning";
			this._lblWarning.Size = new System.Drawing.Size(376, 90);
			this._lblWarning.Text = "The RALLENOR Management Suite shows the data that the bedside monitors send. " +
				"It does not replace the monitors or their alarms: always check the patient and the monitor itself.";
			//
			// _btnOk
			//
			this._btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOk.Location = new System.Drawing.Point(164, 110);
			this._btnOk.Name = "_btnOk";
			this._btnOk.Size = new System.Drawing.Size(72, 30);
			this._btnOk.Text = "OK";
			this._btnOk.UseVisualStyleBackColor = true;
			//
			// WarningFrm
			//
			this.AcceptButton = this._btnOk;
			this.ClientSize = new System.Drawing.Size(400, 152);
			this.Controls.Add(this._lblWarning);
			this.Controls.Add(this._btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WarningFrm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "RALLENOR Management Suite";
			this.ResumeLayout(false);
		}

		private WarningFrm()
		{
			InitializeComponent();
		}

		public static void ShowBox()
		{
			using (WarningFrm warning = new WarningFrm())
			{
				warning.ShowDialog();
			}
		}
	}
}
