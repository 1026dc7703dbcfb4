/*
 * Lets the user choose what to print for the main window's active patient and how far apart
 * printed vital signs are, then prints. Without an active patient it releases the main window's
 * dialog state and closes at once; otherwise it opens non-modal and topmost at the main window's
 * location. OK builds a PrintData from the choices, lets the user pick a printer and prints only
 * on confirmation. Both the OK and Cancel paths end in DialogCloseReset through OnClosing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorvoTro
{
	public class PrintingFrm : IPatientDialog
	{
		// -----------------------------------Constants
		private const long 			classId = 37;
		// -------------------------------components
		private System.ComponentModel.IContainer components;
		
		private System.Windows.Forms.Label _lblPrinterSettingsOptions;
		private System.Windows.Forms.GroupBox _gbxPrintingOptions;
		private System.Windows.Forms.CheckBox _cbxPrintEcgChart;
		private System.Windows.Forms.CheckBox _cbxPrintVitals;
		private System.Windows.Forms.GroupBox _gbxPrintingTimeInterval;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton _rbtn5Min;
		private System.Windows.Forms.RadioButton _rbtn10Min;
		private System.Windows.Forms.RadioButton _rbtn1Min;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOk;
		private MainForm 				_mainForm;
		
		private PrintData 			_printData;
    /// <summary>
    /// Shared configuration instance; only its edition is used here, and it is passed to PrintData.
    /// </summary>
    private MivarelConfig  _info;
		// -------------------------------------End of Components
		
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
			this._lblPrinterSettingsOptions = new System.Windows.Forms.Label ();
			this._gbxPrintingOptions = new System.Windows.Forms.GroupBox ();
			this._cbxPrintEcgChart = new System.Windows.Forms.CheckBox ();
			this._cbxPrintVitals = new System.Windows.Forms.CheckBox ();
			this._gbxPrintingTimeInterval = new System.Windows.Forms.GroupBox ();
			this._rbtn5Min = new System.Windows.Forms.RadioButton ();
			this._rbtn10Min = new System.Windows.Forms.RadioButton ();
			this._rbtn1Min = new System.Windows.Forms.RadioButton ();
			this.label1 = new System.Windows.Forms.Label ();
			this._btnCancel = new System.Windows.Forms.Button ();
			this._btnOk = new System.Windows.Forms.Button ();
			this._gbxPrintingOptions.SuspendLayout ();
			this._gbxPrintingTimeInterval.SuspendLayout ();
			this.SuspendLayout ();
			//
			// _lblPrinterSettingsOptions
			//
			this._lblPrinterSettingsOptions.AutoSize = true;
			this._lblPrinterSettingsOptions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._lblPrinterSettingsOptions.Location = new System.Drawing.Point (36, 16);
			this._lblPrinterSettingsOptions.Name = "_lblPrinterSettingsOptions";
			this._lblPrinterSettingsOptions.Size = new System.Drawing.Size (140, 15);
			this._lblPrinterSettingsOptions.TabIndex = 0;
			this._lblPrinterSettingsOptions.Text = "Printer Settings and Options";
			//
			// _gbxPrintingOptions
			//
			this._gbxPrintingOptions.Controls.Add (this._cbxPrintEcgChart);
			this._gbxPrintingOptions.Controls.Add (this._cbxPrintVitals);
			this._gbxPrintingOptions.Location = new System.Drawing.Point (9, 39);
			this._gbxPrintingOptions.Name = "_gbxPrintingOptions";
			this._gbxPrintingOptions.Size = new System.Drawing.Size (182, 90);
			this._gbxPrintingOptions.TabIndex = 1;
			this._gbxPrintingOptions.TabStop = false;
			this._gbxPrintingOptions.Text = "Printing Options";
			//
			// _cbxPrintEcgChart
			//
			this._cbxPrintEcgChart.AutoSize = true;
			this._cbxPrintEcgChart.Location = new System.Drawing.Point (8, 54);
			this._cbxPrintEcgChart.Name = "_cbxPrintEcgChart";
			this._cbxPrintEcgChart.Size = new System.Drawing.Size (100, 17);
			this._cbxPrintEcgChart.TabIndex = 1;
			this._cbxPrintEcgChart.Text = "Print ECG Chart";
			this._cbxPrintEcgChart.UseVisualStyleBackColor = true;
			this._cbxPrintEcgChart.Visible = true;
			//
			// _cbxPrintVitals
			//
			this._cbxPrintVitals.AutoSize = true;
			this._cbxPrintVitals.Location = new System.Drawing.Point (8, 31);
			this._cbxPrintVitals.Name = "_cbxPrintVitals";
			this._cbxPrintVitals.Size = new System.Drawing.Size (123, 17);
			this._cbxPrintVitals.TabIndex = 0;
			this._cbxPrintVitals.Text = "Print Vitals (text only)";
			this._cbxPrintVitals.UseVisualStyleBackColor = true;
			//
			// _gbxPrintingTimeInterval
			//
			this._gbxPrintingTimeInterval.Controls.Add (this._rbtn5Min);
			this._gbxPrintingTimeInterval.Controls.Add (this._rbtn10Min);
			this._gbxPrintingTimeInterval.Controls.Add (this._rbtn1Min);
			this._gbxPrintingTimeInterval.Controls.Add (this.label1);
			this._gbxPrintingTimeInterval.Location = new System.Drawing.Point (9, 169);
			this._gbxPrintingTimeInterval.Name = "_gbxPrintingTimeInterval";
			this._gbxPrintingTimeInterval.Size = new System.Drawing.Size (182, 151);
			this._gbxPrintingTimeInterval.TabIndex = 2;
			this._gbxPrintingTimeInterval.TabStop = false;
			this._gbxPrintingTimeInterval.Text = "Printing Time Interval";
			//
			// _rbtn5Min
			//
			this._rbtn5Min.AutoSize = true;
			this._rbtn5Min.Location = new System.Drawing.Point (15, 92);
			this._rbtn5Min.Name = "_rbtn5Min";
			this._rbtn5Min.Size = new System.Drawing.Size (71, 17);
			this._rbtn5Min.TabIndex = 3;
			this._rbtn5Min.TabStop = true;
			this._rbtn5Min.Text = "5 Minutes";
			this._rbtn5Min.UseVisualStyleBackColor = true;
			//
			// _rbtn10Min
			//
			this._rbtn10Min.AutoSize = true;
			this._rbtn10Min.Location = new System.Drawing.Point (15, 115);
			this._rbtn10Min.Name = "_rbtn10Min";
			this._rbtn10Min.Size = new System.Drawing.Size (77, 17);
			this._rbtn10Min.TabIndex = 2;
			this._rbtn10Min.TabStop = true;
			this._rbtn10Min.Text = "10 Minutes";
			this._rbtn10Min.UseVisualStyleBackColor = true;
			//
			// _rbtn1Min
			//
			this._rbtn1Min.AutoSize = true;
			this._rbtn1Min.Location = new System.Drawing.Point (15, 69);
			this._rbtn1Min.Name = "_rbtn1Min";
			this._rbtn1Min.Size = new System.Drawing.Size (66, 17);
			this._rbtn1Min.TabIndex = 1;
			this._rbtn1Min.TabStop = true;
			this._rbtn1Min.Text = "1 Minute";
			this._rbtn1Min.UseVisualStyleBackColor = true;
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point (6, 25);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size (140, 41);
			this.label1.TabIndex = 0;
			this.label1.Text = "Please select the desired time interval between vital signs to be printed:";
			//
			// _btnCancel
			//
			this._btnCancel.Location = new System.Drawing.Point (102, 335);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size (72, 30);
			this._btnCancel.TabIndex = 13;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.UseVisualStyleBackColor = true;
			this._btnCancel.Click += new System.EventHandler (this._btnCancel_Click);
			//
			// _btnOk
			//
			this._btnOk.Location = new System.Drawing.Point (12, 335);
			this._btnOk.Name = "_btnOk";
			this._btnOk.Size = new System.Drawing.Size (72, 30);
			this._btnOk.TabIndex = 12;
			this._btnOk.Text = "OK";
			this._btnOk.UseVisualStyleBackColor = true;
			this._btnOk.Click += new System.EventHandler (this._btnOk_Click);
			//
			// PrintingFrm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size (211, 382);
			this.Controls.Add (this._btnCancel);
			this.Controls.Add (this._btnOk);
			this.Controls.Add (this._gbxPrintingTimeInterval);
			this.Controls.Add (this._gbxPrintingOptions);
			this.Controls.Add (this._lblPrinterSettingsOptions);
			this.Name = "PrintingFrm";
			this.Text = "Print";
			this._gbxPrintingOptions.ResumeLayout (false);
			this._gbxPrintingOptions.PerformLayout ();
			this._gbxPrintingTimeInterval.ResumeLayout (false);
			this._gbxPrintingTimeInterval.PerformLayout ();
			this.ResumeLayout (false);
			this.PerformLayout ();
		}
		#endregion

		
		// ----------------------------------End of Components
		
		// -------------------------------------Constructors
		public PrintingFrm (MainForm mainForm)
		{
			_mainForm = mainForm;
			_patient = _mainForm.GetActivePatient ();
			
      _info = MivarelConfig.GET_INSTANCE ();
			
			// InitializeComponent is skipped on this path, so no controls exist when the form
			// closes.
			if (null == _patient)
			{
				_mainForm.DialogCloseReset ();
				Close ();
				return; //then theres nothing to print
			}
			
			// Required for Windows Form Designer support
			InitializeComponent();
			Location = _mainForm.Location;
			// One minute is pre-checked, and the three radio buttons share a group box, so one
			// interval is always selected when OK is pressed.
			_rbtn1Min.Checked = true;
			TopMost = true;
			Show();
		}
		// --------------------------------------End of constructors
		
		// ---------------------------------------Event Handlers
		
		protected override void OnClosing (System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing (e);
			_mainForm.DialogCloseReset ();
		}
		
		private void _btnOk_Click (object sender, System.EventArgs e)
		{
			_printData = new PrintData (_patient, _info._edition);
			
			_printData.PRINT_VITALS = _cbxPrintVitals.Checked;
			_printData.PRINT_WAVEFORM = _cbxPrintEcgChart.Checked;
			// The interval is stored in seconds matching the label, for example 5 Minutes gives 5
			// × 60 = 300.
			if (_rbtn1Min.Checked)
			{
				_printData.PRINT_INTERVAL = 60;
			}
			else if (_rbtn5Min.Checked)
			{
				_printData.PRINT_INTERVAL = 300;
			}
			else if (_rbtn10Min.Checked)
			{
				_printData.PRINT_INTERVAL = 600;
			}
			if (_cbxPrintEcgChart.Checked)
			{
			  _printData.PRINT_WAVEFORM = true;
			}
			_printData.CreateDocument ();
		
			PrintDialog pd = new PrintDialog ();
			
			pd.Document = _printData; 
			
			// Printing happens only when the user confirms the dialog; the form closes whether or
			// not it printed.
			if (pd.ShowDialog (this) == DialogResult.OK)
			{
				_printData.Print ();
			}
			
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
