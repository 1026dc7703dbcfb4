/*
 * Dialog for entering a respiratory rate for the active patient and sending it as a command. The
 * constructor looks up the patient and closes at once if none is found or the peek id check fails.
 * Otherwise it builds the controls, loads the patient's current rate into the spinner and shows
 * itself on top. A keystroke filter and CheckValueLimits keep the entry numeric and within
 * _minimum to _maximum, and OK queues the value on the patient through
 * CommandFactory.CreatePacketResp only when that check passes. Closing runs OnClosing, which
 * informs MainForm through DialogCloseReset.
 */
using System;
using System.Windows.Forms;

namespace TorvoTro
{
	public class RespFrm : IPatientDialog
	{
		private const long classId = 34;
		/// <summary>
		/// Accepted range checked by CheckValueLimits; the spinner itself allows up to 101.
		/// </summary>
		private decimal _minimum = (decimal)0.0;
		private decimal _maximum = (decimal)100.0;
		private MainForm _mainForm;
		private CommandFactory _commandFactory;


		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOk;
		private System.Windows.Forms.Label _lblBreathsPerMinute;
		private System.Windows.Forms.Label _lblEnterRespRate;
		private System.Windows.Forms.Label _lblRespiratoryRateEntry;
		private System.Windows.Forms.NumericUpDown _numRespRate;
		/// <summary>
		/// Result of the last CheckValueLimits; OK is refused while false.
		/// </summary>
		private bool _errorFree = true;
		/// <summary>
		/// Set by KeyDown and read by the KeyPress of the same keystroke.
		/// </summary>
		private bool _nonNumberEntered = false;

		public RespFrm(MainForm mainForm)
		{
			this._mainForm = mainForm;
			this._patient = this._mainForm._patientContainer.GetPatientById(Patient.unique_id_active);
			// When this check fails the constructor returns before InitializeComponent, so no
			// controls are built.
			if (this._patient == null || (!PatientContainer.CompareUniqueId(Patient.unique_id_peek, Patient.EMPTY_UNIQUE_ID)))
			{
				this._mainForm.DialogCloseReset();
				this.Close();
				return;
			}

			InitializeComponent();

			this.Location = this._mainForm.Location;

			this.Initialize();
			this._commandFactory = new CommandFactory();
			this.TopMost = true;
			this.Show();
		}


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOk = new System.Windows.Forms.Button();
			this._lblBreathsPerMinute = new System.Windows.Forms.Label();
			this._lblEnterRespRate = new System.Windows.Forms.Label();
			this._lblRespiratoryRateEntry = new System.Windows.Forms.Label();
			this._numRespRate = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this._numRespRate)).BeginInit();
			this.SuspendLayout();
			// 
			// _btnCancel
			// 
			this._btnCancel.Location = new System.Drawing.Point(116, 125);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(72, 30);
			this._btnCancel.TabIndex = 2;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.UseVisualStyleBackColor = true;
			this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);

			// 
			// _btnOk
			// 
			this._btnOk.Location = new System.Drawing.Point(26, 125);
			this._btnOk.Name = "_btnOk";
			this._btnOk.Size = new System.Drawing.Size(72, 30);
			this._btnOk.TabIndex = 1;
			this._btnOk.Text = "OK";
			this._btnOk.UseVisualStyleBackColor = true;
			this._btnOk.Click += new System.EventHandler(this._btnOk_Click);
			// 
			// _lblBreathsPerMinute
			// 
			this._lblBreathsPerMinute.AutoSize = true;
			this._lblBreathsPerMinute.Location = new System.Drawing.Point(83, 68);
			this._lblBreathsPerMinute.Name = "_lblBreathsPerMinute";
			this._lblBreathsPerMinute.Size = new System.Drawing.Size(0x5f, 13);
			this._lblBreathsPerMinute.TabIndex = 0x11;
			this._lblBreathsPerMinute.Text = "Breaths per minute";
			// 
			// _lblEnterRespRate
			// 
			this._lblEnterRespRate.AutoSize = true;
			this._lblEnterRespRate.Location = new System.Drawing.Point(11, 40);
			this._lblEnterRespRate.Name = "_lblEnterRespRate";
			this._lblEnterRespRate.Size = new System.Drawing.Size(0x9f, 13);
			this._lblEnterRespRate.TabIndex = 15;
			this._lblEnterRespRate.Text = "Please enter the respiratory rate:";
			// 
			// _lblRespiratoryRateEntry
			// 
			this._lblRespiratoryRateEntry.AutoSize = true;
			this._lblRespiratoryRateEntry.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._lblRespiratoryRateEntry.Location = new System.Drawing.Point(57, 9);
			this._lblRespiratoryRateEntry.Name = "_lblRespiratoryRateEntry";
			this._lblRespiratoryRateEntry.Size = new System.Drawing.Size(0x73, 15);
			this._lblRespiratoryRateEntry.TabIndex = 14;
			this._lblRespiratoryRateEntry.Text = "Respiratory Rate Entry";
			// 
			// _numRespRate
			// 
			this._numRespRate.Location = new System.Drawing.Point(26, 66);
			this._numRespRate.Maximum = new decimal(new int[] {
            101,
            0,
            0,
            0});
			this._numRespRate.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
			this._numRespRate.Name = "_numRespRate";
			this._numRespRate.Size = new System.Drawing.Size(51, 20);
			this._numRespRate.TabIndex = 0;
			this._numRespRate.ValueChanged += new System.EventHandler(this._numRespRate_ValueChanged);
			// 
			// RespFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(224, 184);
			this.Controls.Add(this._numRespRate);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._btnOk);
			this.Controls.Add(this._lblBreathsPerMinute);
			this.Controls.Add(this._lblEnterRespRate);
			this.Controls.Add(this._lblRespiratoryRateEntry);
			this.Name = "RespFrm";
			this.Text = "Respiratory Rate";
			((System.ComponentModel.ISupportInitialize)(this._numRespRate)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
            base.OnClosing(e);
            this._mainForm.DialogCloseReset();
		}

        private void Initialize()
        {
            // Setting Value raises ValueChanged, so CheckValueLimits runs at once: a stored rate
            // of 150 is clamped to the spinner maximum 101, which is above _maximum, so the box
            // turns red and OK is refused until the value changes. Negative rates load as 0.
            if ((decimal)this._patient.respiration_rate >= this._minimum)
            {
                _numRespRate.Value = Math.Min((decimal)this._patient.respiration_rate, _numRespRate.Maximum);
            }
            else
            {
                _numRespRate.Value = (decimal)0;
            }

            this._numRespRate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataDownValidation);
            this._numRespRate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DataPressValidation);
        }

        private void DataDownValidation(Object sender, System.Windows.Forms.KeyEventArgs e)
        {
			_nonNumberEntered = false;
                // Flags any key that is not a top-row or keypad digit or Backspace; KeyDown fires
                // before KeyPress, so DataPressValidation sees this flag for the same key.
                if (e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9)
			{

                    if (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9)
					{

                        if (e.KeyCode != Keys.Back)
						{
							_nonNumberEntered = true;
						}
					}
			}
			// Back = 8, D0 = 48, ..., D9 = 57
			if (Control.ModifierKeys == Keys.Shift)
			{
				// Shift with a top-row digit gives a symbol, so it is flagged too.
				_nonNumberEntered = true;
			}
	}

		private void DataPressValidation(object sender, System.Windows.Forms.KeyPressEventArgs e)
			{
				if(_nonNumberEntered)
				{
					// Marking the press handled stops the character from reaching the spinner's
					// text.
					e.Handled = true;
				}
			}

		private void CheckValueLimits()
		{
            bool checkPassed = true;

            // Bounds are inclusive: 0 and 100 pass, 101 fails.
            if (_numRespRate.Value < this._minimum || _numRespRate.Value > this._maximum)
            {
                _numRespRate.BackColor = System.Drawing.Color.Red;
                checkPassed = false;
            }
            else
            {
                _numRespRate.BackColor = System.Drawing.Color.White;
            }

            this._errorFree = checkPassed;
        }

        private void _btnOk_Click(object sender, System.EventArgs e)
        {
            this.CheckValueLimits();
            if (!this._errorFree)
                return;

            // The check above keeps the value within 0 to 100, inside the byte range.
            this._patient.AddCommand(this._commandFactory.CreatePacketResp((byte)_numRespRate.Value));
            // Closing runs OnClosing, which calls DialogCloseReset.
            this.Close();
        }
        private void _btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        private void _numRespRate_ValueChanged(object sender, System.EventArgs e)
        {
            this.CheckValueLimits();
        }
	}
}
