using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorvoTro
{
	/// <summary>
	/// Progress shown while the program closes. UpdateStatus(percent, text) sets the bar and the
	/// text; UpdateStatus(percent) adds to the bar, so FileClosing's calls add up to its share.
	/// </summary>
	public class ClosingFrm : Form
	{
		// ----------------------------------------Constants
		private const long classId = 50;
		// ----------------------------------------Components
		private System.Windows.Forms.Label _lblStatus;
		private System.Windows.Forms.ProgressBar _pbProgress;
		// ----------------------------------------End of Components

		private void InitializeComponent()
		{
			this._lblStatus = new System.Windows.Forms.Label();
			this._pbProgress = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			//
			// _lblStatus
			//
			this._lblStatus.Dock = System.Windows.Forms.DockStyle.Fill;
			this._lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F);
			this._lblStatus.Name = "_lblStatus";
			this._lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// _pbProgress
			//
			this._pbProgress.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._pbProgress.Height = 40;
			this._pbProgress.Maximum = 100;
			this._pbProgress.Name = "_pbProgress";
			//
			// ClosingFrm
			//
			this.Controls.Add(this._lblStatus);
			this.Controls.Add(this._pbProgress);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.ControlBox = false;
			this.Name = "ClosingFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Closing";
			this.ResumeLayout(false);
		}

		// -----------------------------------------Constructors
		public ClosingFrm(Size size, Point location)
		{
			InitializeComponent();
			Size = size;
			Location = location;
			TopMost = true;
		}

		public void UpdateStatus(int percent, string text)
		{
			_pbProgress.Value = Math.Min(percent, _pbProgress.Maximum);
			_lblStatus.Text = text;
			// The form lives on the closing thread, which has no message loop: paint now.
			Application.DoEvents();
		}

		public void UpdateStatus(int percent)
		{
			_pbProgress.Value = Math.Min(_pbProgress.Value + percent, _pbProgress.Maximum);
			Application.DoEvents();
		}
	}
}
