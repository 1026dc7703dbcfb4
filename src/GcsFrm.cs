/*
 * Dialog that takes the three GCS parts (eyes, verbal, motor) for the active patient and sends
 * them as one command. The constructor checks the patient state, builds the controls, wires key
 * filtering and shows the form itself, topmost. Each spinner change reruns CheckValueLimits, which
 * paints any value outside 1-4, 1-5 or 1-6 red and sets _errorFree. OK sends only while that flag
 * holds. Closing the form calls MainForm.DialogCloseReset through OnClosing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TorvoTro
{
	public class GcsFrm : IPatientDialog
	{
		private const long classId = 13L;

		private IContainer components;

		private Label _lblGcsEntry;

		private Label _lblEyes;

		private Label _lblMotor;

		private Label _lblVerbal;

		private Button _btnCancel;

		private Button _btnOk;

		private Label _lbl14;

		private Label _lbl16;

		private Label _lbl15;

		private NumericUpDown _numEyes;

		private NumericUpDown _numVerbal;

		private NumericUpDown _numMotor;

		private Button button1;

		private MainForm _mainForm;

		private CommandFactory _commandFactory;

		/// <summary>
		/// Valid score ranges, matching the (1-4), (1-5) and (1-6) labels; the spinners themselves
		/// allow 0 to 10, so these limits are what keeps OK from sending a bad score.
		/// </summary>
		private decimal _minimumE = new decimal(1);

		private decimal _maximumE = new decimal(4);

		private decimal _minimumV = new decimal(1);

		private decimal _maximumV = new decimal(5);

		private decimal _minimumM = new decimal(1);

		private decimal _maximumM = new decimal(6);

		/// <summary>
		/// Result of the latest CheckValueLimits run; OK reruns the check before reading it.
		/// </summary>
		private bool _errorFree = true;

		/// <summary>
		/// Carries the KeyDown verdict to the KeyPress that follows for the same key.
		/// </summary>
		private bool _nonNumberEntered;

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this._lblGcsEntry = new Label();
			this._lblEyes = new Label();
			this._lblMotor = new Label();
			this._lblVerbal = new Label();
			this._btnCancel = new Button();
			this._btnOk = new Button();
			this._lbl14 = new Label();
			this._lbl16 = new Label();
			this._lbl15 = new Label();
			this._numEyes = new NumericUpDown();
			this._numVerbal = new NumericUpDown();
			this._numMotor = new NumericUpDown();
			this.button1 = new Button();
			((ISupportInitialize)this._numEyes).BeginInit();
			((ISupportInitialize)this._numVerbal).BeginInit();
			((ISupportInitialize)this._numMotor).BeginInit();
			this.SuspendLayout();
			this._lblGcsEntry.AutoSize = true;
			this._lblGcsEntry.BorderStyle = BorderStyle.FixedSingle;
			this._lblGcsEntry.Location = new Point(80, 9);
			this._lblGcsEntry.Name = "_lblGcsEntry";
			this._lblGcsEntry.Size = new Size(58, 15);
			this._lblGcsEntry.TabIndex = 10;
			this._lblGcsEntry.Text = "GCS Entry";
			this._lblEyes.AutoSize = true;
			this._lblEyes.Location = new Point(12, 57);
			this._lblEyes.Name = "_lblEyes";
			this._lblEyes.Size = new Size(33, 13);
			this._lblEyes.TabIndex = 10;
			this._lblEyes.Text = "Eyes:";
			this._lblMotor.AutoSize = true;
			this._lblMotor.Location = new Point(12, 110);
			this._lblMotor.Name = "_lblMotor";
			this._lblMotor.Size = new Size(37, 13);
			this._lblMotor.TabIndex = 10;
			this._lblMotor.Text = "Motor:";
			this._lblVerbal.AutoSize = true;
			this._lblVerbal.Location = new Point(12, 84);
			this._lblVerbal.Name = "_lblVerbal";
			this._lblVerbal.Size = new Size(40, 13);
			this._lblVerbal.TabIndex = 10;
			this._lblVerbal.Text = "Verbal:";
			this._btnCancel.Location = new Point(115, 179);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(72, 30);
			this._btnCancel.TabIndex = 5;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.UseVisualStyleBackColor = true;
			this._btnCancel.Click += new EventHandler(this._btnCancel_Click);
			this._btnOk.Location = new Point(25, 179);
			this._btnOk.Name = "_btnOk";
			this._btnOk.Size = new System.Drawing.Size(72, 30);
			this._btnOk.TabIndex = 4;
			this._btnOk.Text = "OK";
			this._btnOk.UseVisualStyleBackColor = true;
			this._btnOk.Click += new EventHandler(this._btnOk_Click);
			this._lbl14.AutoSize = true;
			this._lbl14.Location = new Point(129, 57);
			this._lbl14.Name = "_lbl14";
			this._lbl14.Size = new Size(28, 13);
			this._lbl14.TabIndex = 16;
			this._lbl14.Text = "(1-4)";
			this._lbl16.AutoSize = true;
			this._lbl16.Location = new Point(129, 110);
			this._lbl16.Name = "_lbl16";
			this._lbl16.Size = new Size(28, 13);
			this._lbl16.TabIndex = 17;
			this._lbl16.Text = "(1-6)";
			this._lbl15.AutoSize = true;
			this._lbl15.Location = new Point(129, 84);
			this._lbl15.Name = "_lbl15";
			this._lbl15.Size = new Size(28, 13);
			this._lbl15.TabIndex = 18;
			this._lbl15.Text = "(1-5)";
			this._numEyes.Location = new Point(51, 55);
			this._numEyes.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
			this._numEyes.Name = "_numEyes";
			this._numEyes.Size = new Size(60, 20);
			this._numEyes.TabIndex = 1;
			this._numEyes.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this._numEyes.ValueChanged += new EventHandler(this._numEyes_ValueChanged);
			this._numVerbal.Location = new Point(51, 82);
			this._numVerbal.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
			this._numVerbal.Name = "_numVerbal";
			this._numVerbal.Size = new Size(60, 20);
			this._numVerbal.TabIndex = 2;
			this._numVerbal.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this._numVerbal.ValueChanged += new EventHandler(this._numVerbal_ValueChanged);
			this._numMotor.Location = new Point(51, 108);
			this._numMotor.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
			this._numMotor.Name = "_numMotor";
			this._numMotor.Size = new Size(60, 20);
			this._numMotor.TabIndex = 3;
			this._numMotor.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this._numMotor.ValueChanged += new EventHandler(this._numMotor_ValueChanged);
			this.button1.Location = new Point(25, 215);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(162, 22);
			this.button1.TabIndex = 6;
			this.button1.Text = "Clear";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new EventHandler(this.button1_Click);
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(210, 241);
			base.Controls.Add(this.button1);
			base.Controls.Add(this._numMotor);
			base.Controls.Add(this._numVerbal);
			base.Controls.Add(this._numEyes);
			base.Controls.Add(this._lbl15);
			base.Controls.Add(this._lbl16);
			base.Controls.Add(this._lbl14);
			base.Controls.Add(this._btnCancel);
			base.Controls.Add(this._btnOk);
			base.Controls.Add(this._lblVerbal);
			base.Controls.Add(this._lblMotor);
			base.Controls.Add(this._lblEyes);
			base.Controls.Add(this._lblGcsEntry);
			this.Name = "GcsFrm";
			this.Text = "GCS";
			((ISupportInitialize)this._numEyes).EndInit();
			((ISupportInitialize)this._numVerbal).EndInit();
			((ISupportInitialize)this._numMotor).EndInit();
			this.ResumeLayout(false);
			base.PerformLayout();
		}

		public GcsFrm(MainForm mainForm)
		{
			this._mainForm = mainForm;
			this._patient = this._mainForm._patientContainer.GetPatientById(Patient.unique_id_active);
			// Gives up before building any controls when no active patient is found or a peek id
			// is set (not equal to EMPTY_UNIQUE_ID), telling MainForm to reset its dialog state
			// first.
			if (this._patient == null || !PatientContainer.CompareUniqueId(Patient.unique_id_peek, Patient.EMPTY_UNIQUE_ID))
			{
				this._mainForm.DialogCloseReset();
				base.Close();
				return;
			}
			this.InitializeComponent();
			base.Location = this._mainForm.Location;
			this._commandFactory = new CommandFactory();
			this.Initialize();
			// TopMost keeps the dialog above the main form, and Show opens it modelessly, so the
			// constructor returns while the dialog stays open.
			base.TopMost = true;
			base.Show();
		}

		/// <summary>
		/// Runs after InitializeComponent, since the spinners must exist; all three share one pair
		/// of key filters.
		/// </summary>
		private void Initialize()
		{
			this._numEyes.KeyDown += new KeyEventHandler(this.DataDownValidation);
			this._numEyes.KeyPress += new KeyPressEventHandler(this.DataPressValidation);
			this._numVerbal.KeyDown += new KeyEventHandler(this.DataDownValidation);
			this._numVerbal.KeyPress += new KeyPressEventHandler(this.DataPressValidation);
			this._numMotor.KeyDown += new KeyEventHandler(this.DataDownValidation);
			this._numMotor.KeyPress += new KeyPressEventHandler(this.DataPressValidation);
		}

		/// <summary>
		/// Flags every key other than the top-row and keypad digits and Backspace, and any key
		/// pressed with only Shift held, so Shift+digit symbols are caught too.
		/// </summary>
		private void DataDownValidation(object sender, KeyEventArgs e)
		{
			this._nonNumberEntered = false;
			if ((e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9) && (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9) && e.KeyCode != Keys.Back)
			{
				this._nonNumberEntered = true;
			}
			if (Control.ModifierKeys == Keys.Shift)
			{
				this._nonNumberEntered = true;
			}
		}

		/// <summary>
		/// Swallowing the character only stops typed input; keys that raise no KeyPress, such as
		/// arrows, still reach the spinner.
		/// </summary>
		private void DataPressValidation(object sender, KeyPressEventArgs e)
		{
			if (this._nonNumberEntered)
			{
				e.Handled = true;
			}
		}

		private void _btnOk_Click(object sender, EventArgs e)
		{
			byte eyes = (byte)this._numEyes.Value;
			byte motor = (byte)this._numMotor.Value;
			byte verbal = (byte)this._numVerbal.Value;
			// If any value is out of range the method returns with the form left open and the bad
			// spinner red, and nothing is sent.
			this.CheckValueLimits();
			if (!this._errorFree)
			{
				return;
			}
			// Arguments go in eyes, verbal, motor order, not the order they were read in.
			this._patient.AddCommand(this._commandFactory.CreatePacketGcs(eyes, verbal, motor));
			base.Close();
		}

		/// <summary>
		/// Each spinner is checked against its own range and coloured red or white, and the flag is
		/// written once at the end, so one bad value fails the whole form: eyes at 5 turns that
		/// spinner red and _errorFree false even with valid verbal and motor.
		/// </summary>
		private void CheckValueLimits()
		{
			bool errorFree = true;
			if (this._numEyes.Value < this._minimumE || this._numEyes.Value > this._maximumE)
			{
				this._numEyes.BackColor = Color.Red;
				errorFree = false;
			}
			else
			{
				this._numEyes.BackColor = Color.White;
			}
			if (this._numVerbal.Value < this._minimumV || this._numVerbal.Value > this._maximumV)
			{
				this._numVerbal.BackColor = Color.Red;
				errorFree = false;
			}
			else
			{
				this._numVerbal.BackColor = Color.White;
			}
			if (this._numMotor.Value < this._minimumM || this._numMotor.Value > this._maximumM)
			{
				this._numMotor.BackColor = Color.Red;
				errorFree = false;
			}
			else
			{
				this._numMotor.BackColor = Color.White;
			}
			this._errorFree = errorFree;
		}

		private void _btnCancel_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		/// <summary>
		/// Setting all three back to 1 fires ValueChanged for each one that changes, and each rerun
		/// of CheckValueLimits clears the red marks.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			this._numEyes.Value = new decimal(1);
			this._numMotor.Value = new decimal(1);
			this._numVerbal.Value = new decimal(1);
		}

		/// <summary>
		/// Runs for OK, Cancel and the window's own close box alike, so MainForm is told each time.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			this._mainForm.DialogCloseReset();
		}

		private void _numEyes_ValueChanged(object sender, EventArgs e)
		{
			this.CheckValueLimits();
		}

		private void _numVerbal_ValueChanged(object sender, EventArgs e)
		{
			this.CheckValueLimits();
		}

		private void _numMotor_ValueChanged(object sender, EventArgs e)
		{
			this.CheckValueLimits();
		}
	}
}
