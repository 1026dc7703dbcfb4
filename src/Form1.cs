/*
 * Shows a small window with a seven-button image toolbar and a caption label, where two pairs of
 * buttons trade places when clicked. Take and Nurse start visible while Stop and Trauma Bay start
 * hidden. Each click handler makes its partner available and itself unavailable, so one button of
 * each pair is on the strip at a time.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms;
using TorvoTro;

namespace TorvoTro
{
	public class Form1 : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton _tsbSettings;
		private System.Windows.Forms.ToolStripButton _tsbLocate;
		private System.Windows.Forms.ToolStripButton _tsbPrint;
		private System.Windows.Forms.ToolStripButton _tsbStop;
		private System.Windows.Forms.ToolStripButton _tsbTake;
		private System.Windows.Forms.ToolStripButton _tsbTrauma;
		private System.Windows.Forms.ToolStripButton _tsbNurse;
		private System.Windows.Forms.Label label1;
		
		public Form1 ()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clicking Trauma Bay brings Nurse back and removes itself; _tsbNurse_Click does the
		/// reverse.
		/// </summary>
		void _tsbTrauma_Click (object sender, System.EventArgs e)
		{
			_tsbNurse.Available = true;
			_tsbTrauma.Available = false;
		}

		void _tsbNurse_Click (object sender, System.EventArgs e)
		{
			_tsbTrauma.Available = true;
			_tsbNurse.Available = false;
		}

		/// <summary>
		/// Stop and Take toggle the same way: pressing Take shows Stop, and pressing Stop restores
		/// Take.
		/// </summary>
		void _tsbStop_Click (object sender, System.EventArgs e)
		{
			_tsbTake.Available = true;
			_tsbStop.Available = false;
		}

		void _tsbTake_Click (object sender, System.EventArgs e)
		{
			_tsbStop.Available = true;
			_tsbTake.Available = false;
		}

		protected override void Dispose (bool disposing)
		{
			// The designer container is released only on an explicit dispose, not on the finalizer
			// path.
			if (disposing)
				if (components != null)
					components.Dispose ();
			base.Dispose (disposing);
		}
		
		#region Windows Form Designer generated code
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (Form1));
			this.toolStrip1 = new System.Windows.Forms.ToolStrip ();
			this._tsbSettings = new System.Windows.Forms.ToolStripButton ();
			this._tsbPrint = new System.Windows.Forms.ToolStripButton ();
			this._tsbLocate = new System.Windows.Forms.ToolStripButton ();
			this._tsbStop = new System.Windows.Forms.ToolStripButton ();
			this._tsbTake = new System.Windows.Forms.ToolStripButton ();
			this._tsbTrauma = new System.Windows.Forms.ToolStripButton ();
			this._tsbNurse = new System.Windows.Forms.ToolStripButton ();
			this.label1 = new System.Windows.Forms.Label ();
			this.toolStrip1.SuspendLayout ();
			this.SuspendLayout ();
			//
			// toolStrip1
			//
			this.toolStrip1.Items.AddRange (new System.Windows.Forms.ToolStripItem[] {
				this._tsbSettings,
				this._tsbPrint,
				this._tsbLocate,
				this._tsbStop,
				this._tsbTake,
				this._tsbTrauma,
				this._tsbNurse});
			this.toolStrip1.Location = new System.Drawing.Point (0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size (285, 25);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";
			//
			// _tsbSettings
			//
			this._tsbSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._tsbSettings.Image = ((System.Drawing.Image)(resources.GetObject ("_tsbSettings.Image")));
			this._tsbSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._tsbSettings.Name = "_tsbSettings";
			this._tsbSettings.Size = new System.Drawing.Size (23, 22);
			this._tsbSettings.Text = "Settings";
			//
			// _tsbPrint
			//
			this._tsbPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._tsbPrint.Image = ((System.Drawing.Image)(resources.GetObject ("_tsbPrint.Image")));
			this._tsbPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._tsbPrint.Name = "_tsbPrint";
			this._tsbPrint.Size = new System.Drawing.Size (23, 22);
			this._tsbPrint.Text = "Print";
			//
			// _tsbLocate
			//
			this._tsbLocate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._tsbLocate.Image = ((System.Drawing.Image)(resources.GetObject ("_tsbLocate.Image")));
			this._tsbLocate.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._tsbLocate.Name = "_tsbLocate";
			this._tsbLocate.Size = new System.Drawing.Size (23, 22);
			this._tsbLocate.Text = "Locate";
			//
			// _tsbStop
			//
			this._tsbStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._tsbStop.Image = ((System.Drawing.Image)(resources.GetObject ("_tsbStop.Image")));
			this._tsbStop.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._tsbStop.Name = "_tsbStop";
			this._tsbStop.Size = new System.Drawing.Size (23, 22);
			this._tsbStop.Text = "Stop";
			this._tsbStop.Visible = false;
			this._tsbStop.Click += new System.EventHandler (this._tsbStop_Click);
			//
			// _tsbTake
			//
			this._tsbTake.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._tsbTake.Image = ((System.Drawing.Image)(resources.GetObject ("_tsbTake.Image")));
			this._tsbTake.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._tsbTake.Name = "_tsbTake";
			this._tsbTake.Size = new System.Drawing.Size (23, 22);
			this._tsbTake.Text = "Take";
			this._tsbTake.Click += new System.EventHandler (this._tsbTake_Click);
			//
			// _tsbTrauma
			//
			this._tsbTrauma.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._tsbTrauma.Image = ((System.Drawing.Image)(resources.GetObject ("_tsbTrauma.Image")));
			this._tsbTrauma.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._tsbTrauma.Name = "_tsbTrauma";
			this._tsbTrauma.Size = new System.Drawing.Size (23, 22);
			this._tsbTrauma.Text = "Trauma Bay";
			this._tsbTrauma.Visible = false;
			this._tsbTrauma.Click += new System.EventHandler (this._tsbTrauma_Click);
			//
			// _tsbNurse
			//
			this._tsbNurse.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._tsbNurse.Image = ((System.Drawing.Image)(resources.GetObject ("_tsbNurse.Image")));
			this._tsbNurse.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._tsbNurse.Name = "_tsbNurse";
			this._tsbNurse.Size = new System.Drawing.Size (23, 22);
			this._tsbNurse.Text = "Nurse";
			this._tsbNurse.Click += new System.EventHandler (this._tsbNurse_Click);
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.label1.Font = new System.Drawing.Font ("Arial Black", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label1.Location = new System.Drawing.Point (61, 80);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size (105, 18);
			this.label1.TabIndex = 1;
			this.label1.Text = "Form1 HELLo";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// Form1
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size (285, 246);
			this.Controls.Add (this.label1);
			this.Controls.Add (this.toolStrip1);
			this.Name = "Form1";
			this.Text = "Form1 HELLo";
			this.toolStrip1.ResumeLayout (false);
			this.toolStrip1.PerformLayout ();
			this.ResumeLayout (false);
			this.PerformLayout ();
		}
		#endregion
	}
}
