/*
 * Shows a fixed-size about dialog with two zoomed resource images and the product name with
 * Application.ProductVersion. OK closes it, and it is also the accept button, so Enter closes it
 * too.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorvoTro
{
	/// <summary>
	/// The program's name and version with the about images.
	/// </summary>
	public class AboutFrm : Form
	{
		// ----------------------------------------Constants
		private const long classId = 51;
		// ----------------------------------------Components
		private System.Windows.Forms.PictureBox _pbLogo;
		private System.Windows.Forms.PictureBox _pbAbout;
		private System.Windows.Forms.Label _lblName;
		private System.Windows.Forms.Button _btnOk;
		// ----------------------------------------End of Components

		private void InitializeComponent()
		{
			this._pbLogo = new System.Windows.Forms.PictureBox();
			this._pbAbout = new System.Windows.Forms.PictureBox();
			this._lblName = new System.Windows.Forms.Label();
			this._btnOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// _pbLogo
			//
			this._pbLogo.Image = Properties.Resources.about_logo;
			this._pbLogo.Location = new System.Drawing.Point(12, 12);
			this._pbLogo.Name = "_pbLogo";
			this._pbLogo.Size = new System.Drawing.Size(96, 96);
			this._pbLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			//
			// _pbAbout
			//
			this._pbAbout.Image = Properties.Resources.about;
			this._pbAbout.Location = new System.Drawing.Point(120, 12);
			this._pbAbout.Name = "_pbAbout";
			this._pbAbout.Size = new System.Drawing.Size(268, 96);
			this._pbAbout.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			//
			// _lblName
			//
			this._lblName.Location = new System.Drawing.Point(12, 120);
			this._lblName.Name = "_lblName";
			this._lblName.Size = new System.Drawing.Size(376, 40);
			this._lblName.Text = String.Format("RALLENOR Management Suite\nVersion {0}", Application.ProductVersion);
			//
			// _btnOk
			//
			this._btnOk.Location = new System.Drawing.Point(164, 170);
			this._btnOk.Name = "_btnOk";
			this._btnOk.Size = new System.Drawing.Size(72, 30);
			this._btnOk.Text = "OK";
			this._btnOk.UseVisualStyleBackColor = true;
			this._btnOk.Click += new System.EventHandler(this._btnOk_Click);
			//
			// AboutFrm
			//
			this.AcceptButton = this._btnOk;
			this.ClientSize = new System.Drawing.Size(400, 212);
			this.Controls.Add(this._pbLogo);
			this.Controls.Add(this._pbAbout);
			this.Controls.Add(this._lblName);
			this.Controls.Add(this._btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutFrm";
			this.Text = "About";
			this.ResumeLayout(false);
		}

		public AboutFrm()
		{
			InitializeComponent();
			TopMost = true;
		}

		private void _btnOk_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
