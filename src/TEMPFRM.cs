/*
 * Lets the user enter a temperature for the active patient and queues it as a command packet. The
 * constructor closes at once unless there is an active patient and the peek id matches the empty
 * id. Each spinner change or OK press reruns the range check; OK sends the value only when it
 * passes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TorvoTro
{
    public partial class TempFrm : IPatientDialog
    {
        private const long classId = 47;
        private MainForm _mainForm;
        private CommandFactory _commandFactory;
        /// <summary>
        /// The allowed range is 85.0 to 110.4, narrower than the spinner's own 84.9 to 110.5, so
        /// the end values turn red.
        /// </summary>
        private decimal _minimum = (decimal)85.0;
        private decimal _maximum = (decimal)110.4;
        private bool _errorFree = true;

        public TempFrm(MainForm mainForm)
        {
            _mainForm = mainForm;
            _patient = _mainForm._patientContainer.GetPatientById(Patient.unique_id_active);

            if (_patient == null || !PatientContainer.CompareUniqueId(Patient.unique_id_peek, Patient.EMPTY_UNIQUE_ID))
            {
                _mainForm.DialogCloseReset();
                Close();
                return;
            }

            InitializeComponent();
            Location = _mainForm.Location;
            Initialize();
            _commandFactory = new CommandFactory();
            TopMost = true;
            this.Show();
        }

        #region Event Handlers

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            _mainForm.DialogCloseReset();
        }

        // If a temperature has already been set this is used in the diaplay
        private void Initialize()
        {            
            // A temperature of 0 or less leaves the default of 85.0 from the designer.
            if (_patient.temperature > 0)
                _numTemp.Value = (decimal)_patient.temperature;
        }

        private void CheckValueLimits()
        {
            bool flag = true;
            if (this._numTemp.Value < this._minimum || this._numTemp.Value > this._maximum)
            {
                this._numTemp.BackColor = Color.Red;
                flag = false;
            }
            else
            {
                this._numTemp.BackColor = Color.White;
            }
            this._errorFree = flag;
        }

        private void _btnOk_Click(object sender, EventArgs e)
        {
            CheckValueLimits();

            if (!this._errorFree)
            {
                return;
            }

            // Encodes tenths above 85.0: 98.6 becomes 136, and the checked range 85.0 to 110.4
            // maps to 0 to 254, which fits in a byte.
            byte p1 = (byte)((this._numTemp.Value * 10) - 850);
            this._patient.AddCommand(this._commandFactory.CreatePacketTemp(p1));
            this.Close();
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void _numTemp_ValueChanged(object sender, EventArgs e)
        {
            CheckValueLimits();
        }
        #endregion

    }
}
