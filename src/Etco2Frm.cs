using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace TorvoTro
{
    /// <summary>
    /// The EtCO2 entry window, the user enters the EtCO2 value which is sent to the RALLENOR.
    /// </summary>
    public class Etco2Frm : IPatientDialog
    {
        private const long classId = 12;

        /// <summary>
        /// Container for the designer components.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Button used to exit without entering any value.
        /// </summary>
        private Button _btnCancel;
        /// <summary>
        /// Button that is used to enter the value.
        /// </summary>
        private Button _btnOk;
        /// <summary>
        /// Label stating the value is in mmHg.
        /// </summary>
        private Label _lblMmhg;
        /// <summary>
        /// Label stating to enter the value below.
        /// </summary>
        private Label _lblEnterEtco2;
        /// <summary>
        /// Label describes the value is in the entry.
        /// </summary>
        private Label _lblEtco2Entry;
        /// <summary>
        /// Numeric box used for the entry of the value.
        /// </summary>
        private NumericUpDown _numEtco2;

        /// <summary>
        /// Reference to the main form.
        /// </summary>
        private MainForm _mainForm = null;

        /// <summary>
        /// Command factory.
        /// </summary>
        private CommandFactory _commandFactory = null;

        /// <summary>
        /// Diposes of all components whe the class is disposed.  Motivation for the class is 
        /// to not have memory leaks, ensure proper use of memory.
        /// </summary>
        /// <param name="disposing">Disposing the class?</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Initialize the components in the class.
        /// </summary>
        private void InitializeComponent()
        {
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOk = new System.Windows.Forms.Button();
            this._lblMmhg = new System.Windows.Forms.Label();
            this._lblEnterEtco2 = new System.Windows.Forms.Label();
            this._lblEtco2Entry = new System.Windows.Forms.Label();
            this._numEtco2 = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this._numEtco2)).BeginInit();
            this.SuspendLayout();
            // 
            // _btnCancel
            // 
            this._btnCancel.Location = new System.Drawing.Point(110, 125);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(72, 30);
            this._btnCancel.TabIndex = 2;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _btnOk
            // 
            this._btnOk.Location = new System.Drawing.Point(20, 125);
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = new System.Drawing.Size(72, 30);
            this._btnOk.TabIndex = 1;
            this._btnOk.Text = "OK";
            this._btnOk.UseVisualStyleBackColor = true;
            this._btnOk.Click += new System.EventHandler(this._btnOk_Click);
            // 
            // _lblMmhg
            // 
            this._lblMmhg.AutoSize = true;
            this._lblMmhg.Location = new System.Drawing.Point(107, 68);
            this._lblMmhg.Name = "_lblMmhg";
            this._lblMmhg.Size = new System.Drawing.Size(43, 13);
            this._lblMmhg.TabIndex = 29;
            this._lblMmhg.Text = "(mmHg)";
            // 
            // _lblEnterEtco2
            // 
            this._lblEnterEtco2.AutoSize = true;
            this._lblEnterEtco2.Location = new System.Drawing.Point(5, 40);
            this._lblEnterEtco2.Name = "_lblEnterEtco2";
            this._lblEnterEtco2.Size = new System.Drawing.Size(121, 13);
            this._lblEnterEtco2.TabIndex = 27;
            this._lblEnterEtco2.Text = "Please enter the EtCO2:";
            // 
            // _lblEtco2Entry
            // 
            this._lblEtco2Entry.AutoSize = true;
            this._lblEtco2Entry.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblEtco2Entry.Location = new System.Drawing.Point(51, 9);
            this._lblEtco2Entry.Name = "_lblEtco2Entry";
            this._lblEtco2Entry.Size = new System.Drawing.Size(71, 15);
            this._lblEtco2Entry.TabIndex = 26;
            this._lblEtco2Entry.Text = "ETCO2 Entry";
            // 
            // _numEtco2
            // 
            this._numEtco2.Location = new System.Drawing.Point(20, 66);
            this._numEtco2.Name = "_numEtco2";
            this._numEtco2.Size = new System.Drawing.Size(72, 20);
            this._numEtco2.TabIndex = 0;
            // 
            // Etco2Frm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(212, 184);
            this.Controls.Add(this._numEtco2);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOk);
            this.Controls.Add(this._lblMmhg);
            this.Controls.Add(this._lblEnterEtco2);
            this.Controls.Add(this._lblEtco2Entry);
            this.Name = "Etco2Frm";
            this.Text = "EtCO2";
            ((System.ComponentModel.ISupportInitialize)(this._numEtco2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
         
        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="mainForm">Reference to MainForm.</param>
        public Etco2Frm(MainForm mainForm)
        {
            _mainForm = mainForm;
            // _patient must be declared on IPatientDialog, since this class does not declare it.
            _patient = _mainForm._patientContainer.GetPatientById(Patient.unique_id_active);

            // The form opens only when there is an active patient and the peek ID is empty;
            // otherwise it closes before any controls are built.
            if (!(_patient != null && PatientContainer.CompareUniqueId(Patient.unique_id_peek, Patient.EMPTY_UNIQUE_ID)))
            {
                // No active patient
                _mainForm.DialogCloseReset();
                Close();
                return;
            }

            InitializeComponent();
            this.Location = _mainForm.Location;
            _commandFactory = new CommandFactory();

            Initialize();

            this.TopMost = true;
            this.Show();
        }

        /// <summary>
        /// Event which occurs when the dialog closes.
        /// </summary>
        /// <param name="e">The event that occured.</param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // The main form is reset on every close, including cancel.
            _mainForm.DialogCloseReset();
        }

        /// <summary>
        /// Initialize the class, and incomming information.
        /// </summary>
        private void Initialize()
        {
            // Only a positive stored value is preloaded; otherwise the box keeps its default.
            if (_patient.etco2 > 0)
            {
                // The control keeps its default 0 to 100 range, so a stored value above the maximum
                // is shown as the maximum.
                _numEtco2.Value = Math.Min((decimal)_patient.etco2, _numEtco2.Maximum);
            }
        }

        /// <summary>
        /// Event that occurs when the user hits Okay, the value is then recorded and the user is returned to the main screen.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event that occurs.</param>
        private void _btnOk_Click(object sender, EventArgs e)
        {
            // The entry is cast to a byte, so fractions are cut off; the value is queued as a
            // command, not written to the patient directly.
            _patient.AddCommand(_commandFactory.CreatePacketCo2((byte)_numEtco2.Value));
            Close();
        }

        /// <summary>
        /// Event that occurs when the user hits cancel and returns to the main screen.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event that occurs.</param>
        private void _btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }

}
