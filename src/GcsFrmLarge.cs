/*
 * Lets the user set eyes, verbal and motor scores for the active patient on three touch up-down
 * controls and, on OK, queues one packet built by CommandFactory onto that patient. Each value
 * change reruns CheckValueLimits, which colours an out-of-range control red and clears _errorFree.
 * OK sends only when all three values are in range and a short click delay has passed. That delay
 * restarts when the dialog opens and whenever a control auto-corrects its value.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorvoTro
{
    /// <summary>
    /// 
    /// Class for entering glasgow coma scale data
    /// 
    /// </summary>
    public partial class GcsFrmLarge : IPatientDialog
    {
        private const long classId = 13;
        private const int TIME_TO_CLICK_MSEC = 500;

        MainForm _mainForm;
        CommandFactory _commandFactory;


        /// <summary>
        /// Accepted ranges; they match the SetMinMax calls in the constructor and the hint labels
        /// on the form.
        /// </summary>
        decimal _minimumE = 1;
        decimal _maximumE = 4;
        decimal _minimumV = 1;
        decimal _maximumV = 5;
        decimal _minimumM = 1;
        decimal _maximumM = 6;
        bool _errorFree = true;
        /// <summary>
        /// Earliest Environment.TickCount at which OK is accepted; set by setTimeToClick.
        /// </summary>
        int _timeToClick;

        public GcsFrmLarge(MainForm mainForm)
        {
            this._mainForm = mainForm;

            _patient = _mainForm._patientContainer.GetPatientById(Patient.unique_id_active);
            // The dialog opens only for an existing active patient while the peek id equals the
            // empty id; otherwise the main form is reset and construction stops before any control
            // is built.
            if (_patient == null || !PatientContainer.CompareUniqueId(Patient.unique_id_peek, Patient.EMPTY_UNIQUE_ID))
            {
                this._mainForm.DialogCloseReset();
                this.Close();
                return;
            }

            InitializeComponent();

            // Limits are set before the values so the first assignments fall inside the range.
            _numEyes.SetMinMax(1, 4);
            _numVerbal.SetMinMax(1, 5);
            _numMotor.SetMinMax(1, 6);
            _numEyes.Value = 1;
            _numVerbal.Value = 1;
            _numMotor.Value = 1;
            // Then the patient's current scores are loaded; a missing one stays at the minimum.
            Initialize();
            // Handlers are attached only after the loaded values are in place, so loading them
            // runs no range check and no delay reset.
            _numEyes.ValueChanged += _numEyes_ValueChanged;
            _numVerbal.ValueChanged += _numVerbal_ValueChanged;
            _numMotor.ValueChanged += _numMotor_ValueChanged;
            _numEyes.ValueAutoCorrectedEvent +=new CustomControls.TouchUpDown.ValueAutoCorrected(ValueAutoCorrectedEvent);
            _numVerbal.ValueAutoCorrectedEvent += new CustomControls.TouchUpDown.ValueAutoCorrected(ValueAutoCorrectedEvent);
            _numMotor.ValueAutoCorrectedEvent += new CustomControls.TouchUpDown.ValueAutoCorrected(ValueAutoCorrectedEvent);

            this.Location = this._mainForm.Location;

            _commandFactory = new CommandFactory();

            this.TopMost = true;

            setTimeToClick(TIME_TO_CLICK_MSEC);

            this.Show();
        }

        private void Initialize()
        {
            _numEyes.Value  = _patient.gcs_e;
            _numVerbal.Value = _patient.gcs_v;
            _numMotor.Value = _patient.gcs_m;
        }

        private void _btnOk_Click(object sender, EventArgs e)
        {

            // The values are read before the range check runs; an out-of-range value only blocks
            // the send below.
            byte E_selected = (byte)_numEyes.Value;
            byte M_selected = (byte)_numMotor.Value;
            byte V_selected = (byte)_numVerbal.Value;

            CheckValueLimits();

            // Example: opening at tick 10000 gives a ready time of 10500. An OK at 10300 does
            // nothing and the dialog stays open, while an OK at 10500 with all three values in
            // range sends and closes.
            if(_errorFree && canClickOk())
            {
                _patient.AddCommand(_commandFactory.CreatePacketGcs(E_selected, V_selected, M_selected));
                this.Close();
            }
        }

        /// <summary>
        /// All three controls are checked before the result is stored, so every bad control turns
        /// red, not only the first; a verbal value of 6 exceeds 5 and sets _errorFree to false.
        /// </summary>
        private void CheckValueLimits()
        {
            bool success = true;

            if ((decimal)_numEyes.Value < _minimumE || (decimal)_numEyes.Value > _maximumE)
            {
                _numEyes.BackColor = System.Drawing.Color.Red;
                success = false;
            }
            else _numEyes.BackColor = System.Drawing.Color.White;

            if ((decimal)_numVerbal.Value < _minimumV || (decimal)_numVerbal.Value > _maximumV)
            {
                _numVerbal.BackColor = System.Drawing.Color.Red;
                success = false;
            }
            else _numVerbal.BackColor = System.Drawing.Color.White;

            if ((decimal)_numMotor.Value < _minimumM || (decimal)_numMotor.Value > _maximumM)
            {
                _numMotor.BackColor = System.Drawing.Color.Red;
                success = false;
            }
            else _numMotor.BackColor = System.Drawing.Color.White;

            _errorFree = success;
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Resets all three scores to their minimum of 1.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            _numEyes.Value = 1;
            _numMotor.Value = 1;
            _numVerbal.Value = 1;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Runs for OK, Cancel and the window's own close alike, so the main form learns of
            // every close.
            this._mainForm.DialogCloseReset();
        }

        private void _numEyes_ValueChanged(object sender, EventArgs e)
        {
            CheckValueLimits();
        }

        private void _numVerbal_ValueChanged(object sender, EventArgs e)
        {
            CheckValueLimits();
        }

        private void _numMotor_ValueChanged(object sender, EventArgs e)
        {
            CheckValueLimits();
        }

        /// <summary>
        /// A correction by a control restarts the delay, so an OK pressed straight after it is
        /// ignored.
        /// </summary>
        private void ValueAutoCorrectedEvent(System.Object sender)
        {
            setTimeToClick(TIME_TO_CLICK_MSEC);
        }

        private void setTimeToClick(int mSecToWait)
        {
            _timeToClick = Environment.TickCount + mSecToWait;
        }

        private bool canClickOk()
        {
            int curTime = Environment.TickCount;

            if (_timeToClick <= curTime)
            {
                return true;
            }

            return false;
        }
    }
}
