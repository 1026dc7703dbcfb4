/*
 * Dialog for entering the active patient's temperature, in tenths of a degree, through a touch
 * up-down control. On OK it checks the range and a short click lock-out, then queues a temperature
 * command on the patient and closes. Cancel closes without changes. Either way, closing calls
 * DialogCloseReset on the main form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TorvoTro
{
    public partial class TempFrmLarge : IPatientDialog
    {
        private const long classId = 47;

        /// <summary>
        /// Tick count before which OK is ignored; set at startup and again whenever the up-down
        /// control auto-corrects its value.
        /// </summary>
        private int _timeToClick;
        private const int TIME_TO_CLICK_MSEC = 500;      //msec to ignore OK after using up/down button.

        private MainForm _mainForm;
        private CommandFactory _commandFactory;
         
        /// <summary>
        /// Range limits in tenths: 850 is 85.0 and 1104 is 110.4, matching the control's SetMinMax.
        /// </summary>
        private int _minimum = 850;
        private int _maximum = 1104;
        private bool _errorFree = true;

        public TempFrmLarge(MainForm mainForm)
        {
            _mainForm = mainForm;

            _patient = _mainForm._patientContainer.GetPatientById(Patient.unique_id_active);
            // The dialog only opens when an active patient exists and the peek id equals the empty
            // id. Otherwise it resets the main form's dialog state and closes before building any
            // controls.
            if (_patient == null || !PatientContainer.CompareUniqueId(Patient.unique_id_peek, Patient.EMPTY_UNIQUE_ID))
            {
                _mainForm.DialogCloseReset();
                Close(); 
                return;
            }

            InitializeComponent();
            Location = _mainForm.Location;

            // setup up-down button -> text
            _numTemp.SetIntervalHold(5);
            _numTemp.SetMinMax(850, 1104);
            _numTemp.SetDecimalPlaces(1);
            _numTemp.ValueAutoCorrectedEvent += new CustomControls.TouchUpDown.ValueAutoCorrected(ValueAutoCorrectedEvent);
            setTimeToClick(TIME_TO_CLICK_MSEC);

            Initialize();
            _commandFactory = new CommandFactory();

            TopMost = true;
            Show();
        }
 
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            _mainForm.DialogCloseReset();
        }

        private void Initialize()
        {
            // The stored temperature is scaled by ten and truncated to match the control, so 98.5
            // becomes 985; a value of zero or less starts at the minimum 850.
            if (_patient.temperature > 0)
            {
                _numTemp.Value = (int)(_patient.temperature * 10);
            }
            else
            {
                _numTemp.Value = 850;
            }
        }

        // Change color to red on bad entry
        private void CheckValueLimits()
        {
            bool stateOk = true;
            if (_numTemp.Value < _minimum || _numTemp.Value > _maximum)
            {
                _numTemp.BackColor = Color.Red;
                stateOk = false;
            }
            else
            {
                _numTemp.BackColor = Color.White;
            }

            _errorFree = stateOk;

        }

        private void _btnOk_Click(object sender, EventArgs e)
        {
            CheckValueLimits();
            if (!_errorFree || !canClickOk())
                return;

            // maintain current patient state, change only temperature
            byte ptemp = (byte)(_numTemp.Value - 850);
            // ptemp is the offset from the minimum, so the 0 to 254 range fits a byte: a reading
            // of 986 sends 136.
            _patient.AddCommand(_commandFactory.CreatePacketTemp(ptemp)); 

            Close();
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            // maintain patient's original temp.
            Close();
        }
        
        private void _numTemp_ValueChanged(object sender, EventArgs e)
        {
        }

        private void ValueAutoCorrectedEvent(object sender)
        {
            setTimeToClick(TIME_TO_CLICK_MSEC);
        }

        private void setTimeToClick(int mSecToWait)
        {
            _timeToClick = Environment.TickCount + mSecToWait;
        }

        private bool canClickOk()
        {
            int curTick = Environment.TickCount;
            // OK is accepted once the current tick reaches the deadline, so clicks are dropped for
            // 500 ms after opening or after an auto-correction.
            if (_timeToClick <= curTick) return true;
            else return false;
        }
    }  
}
