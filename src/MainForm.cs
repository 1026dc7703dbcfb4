/*
 * Main window of the monitoring suite. It sets its toolbar and title by edition, shows one
 * swappable patient panel above a 100‑pixel patient list strip, and starts background threads for
 * serial auto‑connect and, on the server edition, a file server. A one‑second timer drives the
 * refresh cycle. Each tick it reloads the active patients from the shared PatientContainer,
 * recomputes each patient's max_alarm_severity through the AlarmHandler, expires a timed peek, and
 * then refreshes the list and the current panel. Every toolbar click goes through one handler that
 * opens a dialog (one at a time), queues a command on the active patient, swaps the panel type or
 * sets the peek duration. Closing hides the window while a background worker stops threads and
 * writes each active patient's files with progress shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Threading;
using System.Xml.Serialization;
using Utility;

namespace TorvoTro
{
	public delegate void UICallerDelegate();

	/// <summary>
	/// The form holds exactly one panel in _currentPanel, and every panel‑specific method branches
	/// on its runtime type (VitalPanel, VitalPanelLimited, NursesPanel, PatientListPanel). A new
	/// panel type therefore needs a branch in each of those methods.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form, IFormOptimized
	{
        /// <summary>
        /// Starts true and is set false only by PreLoadRequirments when the primary screen is too
        /// small.
        /// </summary>
        private bool _isLoaded = true;
        private const long classId = 22;
        /// <summary>
        /// Values returned by GetPanelView, one per panel type; GetPanelView returns -1 when no
        /// branch matches, including a null panel.
        /// </summary>
        public const int VITAL_PANEL = 1;
        public const int NURSES_PANEL = 2;
        public const int VITAL_LIMITED_PANEL = 3;
        public const int LIST_VIEW_PANEL = 4;

        public MainForm(PatientContainer patientContainer)
        {
            InitializeComponent();
            // If the primary screen is below 1024 x 768 the form closes and the constructor
            // returns here, so no config is read, no threads start and the timer stays off.
            if (this.PreLoadRequirments() == false)
            {
                this.Close();
                return;
            }

          

            // The shared config instance must be in place before LoadConfigData, which reads into
            // it; only after that read does _edition hold the value the switch below tests.
            _info = MivarelConfig.GET_INSTANCE();
            _commandFactory = new CommandFactory();
           

            LoadConfigData();

            // The inline comments give the editions: 0 server, 1 client, 2 basic. Basic hides the
            // multi‑view, radial, LSI and EtCO2 buttons and shows the list icon to match the list
            // panel it starts with; any other value keeps the designer's untitled form.
            switch (_info._edition)
            {
                case 0: //SERVER
                    this.Text = "RALLENOR Management Suite: Server Edition";

                    break;
                case 1: //Client
                    this.Text = "RALLENOR Management Suite: Client Edition";
                    break;
                case 2: //Basic

                    this._tsbMulti.Visible = false;
                    this._tsbRadial.Visible = false;
                    this._tsbLsi.Visible = false;
                    this._tsbEtco2.Visible = false;
                    this._tsbTrauma.Image = Properties.Resources.listview;
                    this.Text = "RALLENOR Management Suite: Basic Edition";
                    break;
                default:
                    break;
            }
            try
            {
                // The path is relative to the working directory; if construction throws, the catch
                // writes to standard error and _alarmSound stays null.
                _alarmSound = new System.Media.SoundPlayer("bin//siren.wav");
            }
            catch
            {
                Console.Error.WriteLine("Error with 0");
            }

            // Edition 2 starts in the list panel; editions 0, 1 and any unknown value all start in
            // the full VitalPanel.
            if (_info._edition == 2)
            {
                _currentPanel = new PatientListPanel(this);

            }
            else if (_info._edition == 0 || _info._edition == 1)
            {
                _currentPanel = new VitalPanel(this);
            }
            else
            {
                _currentPanel = new VitalPanel(this);
            }
            // Must be assigned before the list view and serial server below, which both receive
            // the container.
            _patientContainer = patientContainer;

            // The list strip sits in the bottom 100 pixels of the client area; the same 100 is
            // subtracted from panel heights in SelectPatient, MainForm_Resize and the view
            // switches.
            _patientListView = new PatientListView(new Point(0, this.ClientRectangle.Bottom-100), new Size(this.Width, 100), _patientContainer);
            _serialServer = new SerialServer(_patientContainer);

            
            // The thread fields are static, so a second MainForm in the same process keeps the
            // existing reference instead of starting another auto‑connect thread.
            if (_autoConnectThread == null)
            {
                // This thread is not marked background, unlike the TCP thread; BeginClosing aborts
                // it when the form closes.
                _autoConnectThread = new Thread(new ThreadStart(TryAutoConnect));
                _autoConnectThread.Start();
            }

            // The Server edition serves its stored records to other stations on TCP 2010.
            if (_info._edition == 0 && _tcpServerThread == null)
            {
                _fileServer = new FileServer(_patientContainer);
                // As a background thread, the listener does not keep the process alive after the
                // last foreground thread ends.
                _tcpServerThread = new Thread(new ThreadStart(_fileServer.StartListening));
                _tcpServerThread.IsBackground = true;
                _tcpServerThread.Start();
            }

            // The designer sets 10 ms; this overrides it so timer1_Tick runs about once a second,
            // on the UI thread because it is a Windows Forms timer.
            timer1.Interval = 1000;
            timer1.Enabled = true;
            timer1.Start();
            _canOpenDialog = true;
            _commandClient = new CommandClient();

            this.Controls.Add(_currentPanel);
            this.Controls.Add(_patientListView);
            // Default peek window of 15 seconds, matching the designer's peek_15 icon.
            _peekTime = 15;

            // A selection change only raises the updatePatient flag; the panel itself is updated
            // through SetPatients.
            _patientListView.SelectionChange += new PatientSelectionChanged(this.HandlePatientSelection);

            this.Resize += new EventHandler(this.MainForm_Resize);

            // Because the Resize handler is attached just above, this assignment (when it changes
            // the size) runs MainForm_Resize, which lays out the panel and the list strip.
            this.Size = new Size(1034, 800);
		}

        /// <summary>
        /// DisableMenuItems turns Print off, but EnableMenuItems never turns it back on, so only
        /// this method re‑enables it.
        /// </summary>
        public void EnablePrintIcon(bool isEnabled)
        {
            _tsbPrint.Enabled = isEnabled;
        }

        /// <summary>
        /// Counterpart to the _canOpenDialog = false that ToolStripHandler sets whenever it creates
        /// a dialog.
        /// </summary>
        public void DialogCloseReset()
        {
            _canOpenDialog = true;
        }

        public Dongle[] GetActiveDongles()
        {
            return _patientContainer.GetAllActiveDongle();
        }

        /// <summary>
        /// Returns the working patient of a single‑patient panel, which can itself be null;
        /// multi‑view and list panels always give null.
        /// </summary>
        public Patient GetActivePatient()
        {
            if (_currentPanel is VitalPanel)
            {
                return ((VitalPanel)_currentPanel)._workingPatient; 
            }
            else if (_currentPanel is VitalPanelLimited)
            {
                return ((VitalPanelLimited)_currentPanel)._workingPatient;
            }
            else
            {
                return null;
            }
            
        }

        public void HandlePatientSelection(Object sender, EventArgs e)
        {
            updatePatient = true;
        }

        /// <summary>
        /// Pushes the list view's viewable patients into the current panel, then enables or
        /// disables the toolbar by how many real patients were found. Example: viewable [A, null,
        /// B] on a NursesPanel gives dongles [dA, null, dB], a count of 2, and EnableMenuItems. An
        /// empty array changes neither the panel nor the menus, and only AttemptDialogClose runs.
        /// </summary>
        public void SetPatients()
        {
            Patient[] active;

            int activePatientFlag = 0;

            active = _patientListView.GetViewablePatient();
           

                if (active.Length > 0)
                {
                    if (_currentPanel != null && _currentPanel is NursesPanel)
                    {
                        Dongle[] dongles = new Dongle[active.Length];

                        // The dongle array stays parallel to the patient array, so a null slot
                        // keeps its index and the multi‑view can leave that cell empty.
                        for (int i = 0; i < active.Length; i++)
                        {
                            if (active[i] == null)
                            {
                                dongles[i] = null;
                            }
                            else
                            {
                                activePatientFlag++;
                                dongles[i] = _patientContainer.GetDongleByPatientUniqueId(active[i].unique_id);
                            }
                        }

                        ((NursesPanel)_currentPanel).SetPatient(active, dongles);
                    }
                    else if (_currentPanel != null && _currentPanel is VitalPanel)
                    {
                        // Single‑patient panels use only the first viewable slot; a null slot is
                        // still passed so the panel clears its patient and dongle.
                        if (active[0] == null)
                        {
                            ((VitalPanel)_currentPanel).SetPatient(active[0], null);
                        }
                        else
                        {
                            activePatientFlag++;
                            ((VitalPanel)_currentPanel).SetPatient(active[0], _patientContainer.GetDongleByPatientUniqueId(active[0].unique_id));
                        }
                    }

                    else if (_currentPanel != null && _currentPanel is VitalPanelLimited)
                    {
                        if (active[0] == null)
                        {
                            ((VitalPanelLimited)_currentPanel).SetPatient(active[0], null);
                        }
                        else
                        {
                            activePatientFlag++;
                            ((VitalPanelLimited)_currentPanel).SetPatient(active[0], _patientContainer.GetDongleByPatientUniqueId(active[0].unique_id));
                        }
                    }
                    else if (_currentPanel != null && _currentPanel is PatientListPanel)
                    {
                        // The list shows every active patient.
                        activePatientFlag = _patientContainer.GetAllActivePatient().Length;
                    }
                    // A zero count disables every toolbar button for the single and list panels; a
                    // null panel, or a type the branches don't handle, leaves the buttons
                    // unchanged.
                    if (activePatientFlag == 0)
                    {
                        DisableMenuItems();
                    }
                    else
                    {
                        this.EnableMenuItems();
                    }
                }

            
            // Runs even when no patients are viewable, so a patient dialog can close itself once
            // its patient is gone.
            AttemptDialogClose();
        }

        /// <summary>
        /// Always builds a fresh single‑patient panel (the limited one on edition 2), even when a
        /// single view is already shown, then selects the given id in the list.
        /// </summary>
        public void SelectPatient(char[] unique_id)
        {
            // Limiting the list to one selection before selecting keeps the selection consistent
            // with a single‑patient panel.
            this._patientListView.SetMaxSelections(1);
            this._patientListView.Show();
            this.Controls.Remove(this._currentPanel);

            if(_info._edition==2)
                _currentPanel=new VitalPanelLimited(this);
            else
                _currentPanel = new VitalPanel(this);

            this.Controls.Add(_currentPanel);
            _currentPanel.Location = new Point(0, toolStrip1.ClientRectangle.Bottom);
            // Height leaves room for the toolbar and the 100‑pixel list strip; for a 734‑pixel
            // client area and a toolbar ending at 43 this gives 591.
            _currentPanel.Size = new Size(this.ClientRectangle.Width, this.ClientRectangle.Height - toolStrip1.ClientRectangle.Bottom - 100);
            this._tsbTrauma.Image = Properties.Resources.single;
            this._patientListView.SelectPatient(unique_id);
            this._patientListView.AutoAdjustView();
        }

        /// <summary>
        /// Single‑patient panels get every patient button; multi‑view and list panels get only
        /// Settings, Locate, Take and Stop. Enabling Stop does not show it, because the designer
        /// sets it invisible. Print is not touched here.
        /// </summary>
        private void EnableMenuItems()
        {
            if (_currentPanel is VitalPanel || _currentPanel is VitalPanelLimited)
            {
                _tsbSettings.Enabled = true;

                _tsbPeek.Enabled = true;
                _tsbConfig.Enabled = true;
                _tsbLocate.Enabled = true;
                _tsbTake.Enabled = true;
                _tsbStop.Enabled = true;
                _tsbEtco2.Enabled = true;
                _tsbGcs.Enabled = true;
                _tsbRadial.Enabled = true;
                _tsbResp.Enabled = true;
                _tsbTemp.Enabled = true;
                _tsbLsi.Enabled = true;
            }
            else if (_currentPanel is NursesPanel || _currentPanel is PatientListPanel)
            {
                this._tsbSettings.Enabled = true;
                _tsbPeek.Enabled = false;
                _tsbConfig.Enabled = false;
                _tsbLocate.Enabled = true;
                _tsbTake.Enabled = true;
                _tsbStop.Enabled = true;
                _tsbEtco2.Enabled = false;
                _tsbGcs.Enabled = false;
                _tsbRadial.Enabled = false;
                _tsbResp.Enabled = false;
                _tsbTemp.Enabled = false;
                _tsbLsi.Enabled = false;
            }
        }

        /// <summary>
        /// Both branches disable the same buttons, including Print; a null panel or another panel
        /// type leaves them as they were.
        /// </summary>
        private void DisableMenuItems()
        {
            if (_currentPanel is VitalPanel || _currentPanel is VitalPanelLimited)
            {
                _tsbSettings.Enabled = false;
                _tsbPrint.Enabled = false;
                _tsbPeek.Enabled = false;
                _tsbConfig.Enabled = false;
                _tsbLocate.Enabled = false;
                _tsbTake.Enabled = false;
                _tsbStop.Enabled = false;
                _tsbEtco2.Enabled = false;
                _tsbGcs.Enabled = false;
                _tsbRadial.Enabled = false;
                _tsbResp.Enabled = false;
                _tsbTemp.Enabled = false;
                _tsbLsi.Enabled = false;
            }
            else if (_currentPanel is NursesPanel || _currentPanel is PatientListPanel)
            {
                _tsbSettings.Enabled = false;
                _tsbPrint.Enabled = false;
                _tsbPeek.Enabled = false;
                _tsbConfig.Enabled = false;
                _tsbLocate.Enabled = false;
                _tsbTake.Enabled = false;
                _tsbStop.Enabled = false;
                _tsbEtco2.Enabled = false;
                _tsbGcs.Enabled = false;
                _tsbRadial.Enabled = false;
                _tsbResp.Enabled = false;
                _tsbTemp.Enabled = false;
                _tsbLsi.Enabled = false;
            }
        }

        private void DebugTest()
        {
        }

         /// <summary>
         /// Recomputes every active patient's max_alarm_severity from zero on each tick by folding
         /// alarm levels into it; only levels from 1 to 3 count and any other result is ignored. It
         /// reads _activePatients, so timer1_Tick must refresh that array first.
         /// </summary>
         private void CheckPatientSeverity()
        {
          

            int criticality, alarmCriticality, tempAlarmCriticality, otherCriticality, maxLsiCriticality;
            // Running maximum of LSI levels over patients whose upload is complete, starting at 1;
            // a level of exactly 2 is skipped.
            maxLsiCriticality = 1;
            Dongle dongle = null;


            if (_info._edition != 2)
            {

                for (int j = 0; j < _activePatients.Length; j++)
                {
                    int lsiCriticality = _alarmHandler.CheckAlarm(AlarmItem.LSI, _activePatients[j].LSI_VAL);

                    dongle = _patientContainer.GetDongleByPatientUniqueId(_activePatients[j].unique_id);
                    //Patient level will be computed and assigned to the uploadComplete patients that have lsi activated.
                    if (_activePatients[j].uploadComplete && (lsiCriticality != 2) && lsiCriticality > maxLsiCriticality)
                    {
                        maxLsiCriticality = lsiCriticality;
                    }

                    // Resetting to 0 first means the value reflects only this tick's readings, not
                    // earlier peaks.
                    _activePatients[j].max_alarm_severity = 0;
                    // One call yields four separate levels, each folded in below under the same 1
                    // to 3 rule.
                    _alarmHandler.AlarmFromRallenor(_activePatients[j], out criticality, out alarmCriticality, out tempAlarmCriticality, out otherCriticality);

                    // Example: levels 2, 0 and 3 leave severity 3; a level of 4 or -1 is ignored
                    // and cannot raise it.
                    if (criticality >= 1 && criticality <= 3)
                    {
                        _activePatients[j].max_alarm_severity = Math.Max(_activePatients[j].max_alarm_severity, criticality);
                    }

                    if (alarmCriticality >= 1 && alarmCriticality <= 3)
                    {
                        _activePatients[j].max_alarm_severity = Math.Max(_activePatients[j].max_alarm_severity, alarmCriticality);
                    }

                    if (tempAlarmCriticality >= 1 && tempAlarmCriticality <= 3)
                    {
                        _activePatients[j].max_alarm_severity = Math.Max(_activePatients[j].max_alarm_severity, tempAlarmCriticality);
                    }

                    if (otherCriticality >= 1 && otherCriticality <= 3)
                    {
                        _activePatients[j].max_alarm_severity = Math.Max(_activePatients[j].max_alarm_severity, otherCriticality);
                    }

                    // A TEMP_VAL of -1 is passed unchanged; any other value is multiplied by 10
                    // before the check, so 37 is checked as 370.
                    criticality = _alarmHandler.CheckAlarm(AlarmItem.TEMPERATURE, _activePatients[j].TEMP_VAL == -1 ? _activePatients[j].TEMP_VAL : _activePatients[j].TEMP_VAL * 10);
                    if (criticality >= 1 && criticality <= 3)
                    {
                        _activePatients[j].max_alarm_severity = Math.Max(_activePatients[j].max_alarm_severity, criticality);
                    }

                    criticality = _alarmHandler.CheckAlarm(AlarmItem.SI, _activePatients[j].SI_VAL);
                    if (criticality >= 1 && criticality <= 3)
                    {
                        _activePatients[j].max_alarm_severity = Math.Max(_activePatients[j].max_alarm_severity, criticality);
                    }

                    criticality = _alarmHandler.CheckAlarm(AlarmItem.PP, _activePatients[j].PP_VAL);
                    if (criticality >= 1 && criticality <= 3)
                    {
                        _activePatients[j].max_alarm_severity = Math.Max(_activePatients[j].max_alarm_severity, criticality);
                    }

                    criticality = _alarmHandler.CheckAlarm(AlarmItem.HRC, _activePatients[j].HRC_VAL);
                    if (criticality >= 1 && criticality <= 3)
                    {
                        _activePatients[j].max_alarm_severity = Math.Max(_activePatients[j].max_alarm_severity, criticality);
                    }

                    // The HRV alarm is checked against the HFLF_VAL reading.
                    criticality = _alarmHandler.CheckAlarm(AlarmItem.HRV, _activePatients[j].HFLF_VAL);
                    if (criticality >= 1 && criticality <= 3)
                    {
                        _activePatients[j].max_alarm_severity = Math.Max(_activePatients[j].max_alarm_severity, criticality);
                    }

                    criticality = _alarmHandler.CheckAlarm(AlarmItem.GCS, _activePatients[j].GCS_VAL);
                    if (criticality >= 1 && criticality <= 3)
                    {
                        _activePatients[j].max_alarm_severity = Math.Max(_activePatients[j].max_alarm_severity, criticality);
                    }

                    criticality = _alarmHandler.CheckAlarm(AlarmItem.RTS, _activePatients[j].RTS_VAL);
                    if (criticality >= 1 && criticality <= 3)
                    {
                        _activePatients[j].max_alarm_severity = Math.Max(_activePatients[j].max_alarm_severity, criticality);
                    }

                    criticality = _alarmHandler.CheckAlarm(AlarmItem.FTS, _activePatients[j].FTS_VAL);
                    if (criticality >= 1 && criticality <= 3)
                    {
                        _activePatients[j].max_alarm_severity = Math.Max(_activePatients[j].max_alarm_severity, criticality);
                    }
                    criticality = _alarmHandler.CheckAlarm(AlarmItem.RADIAL, _activePatients[j].RADIAL_VAL);
                    if (criticality >= 1 && criticality <= 3)
                    {
                        _activePatients[j].max_alarm_severity = Math.Max(_activePatients[j].max_alarm_severity, criticality);
                    }
                    // Without a dongle, RR and ETCO2 come from the patient record. With a dongle,
                    // the dongle's readings are used, and each result is first raised to at least
                    // the current severity. Example: severity 2 and an RR level of 1 give 2, so
                    // nothing changes; severity 3 and a level of 4 give 4, which the range check
                    // then ignores.
                    if (dongle == null)
                    {
                        alarmCriticality = _alarmHandler.CheckAlarm(AlarmItem.RR, _activePatients[j].RR_VAL);
                        criticality = _alarmHandler.CheckAlarm(AlarmItem.ETCO2, _activePatients[j].ETCO2_VAL);
                    }
                    else
                    {
                        alarmCriticality = Math.Max(_activePatients[j].max_alarm_severity, _alarmHandler.CheckAlarm(AlarmItem.RR, dongle.RR_VAL));
                        criticality = Math.Max(_activePatients[j].max_alarm_severity, _alarmHandler.CheckAlarm(AlarmItem.ETCO2, dongle.ETCO2_VAL));
                    }

                    if (criticality >= 1 && criticality <= 3)
                    {
                        _activePatients[j].max_alarm_severity = Math.Max(_activePatients[j].max_alarm_severity, criticality);
                    }

                    if (alarmCriticality >= 1 && alarmCriticality <= 3)
                    {
                        _activePatients[j].max_alarm_severity = Math.Max(_activePatients[j].max_alarm_severity, alarmCriticality);
                    }
                }
            }
            else
            {
                // The basic edition checks only the RALLENOR alarms, temperature, GCS and RR, and
                // always takes RR from the patient record.
                for (int h = 0; h < _activePatients.Length; h++)
                {
                    dongle = _patientContainer.GetDongleByPatientUniqueId(_activePatients[h].unique_id);
                    _activePatients[h].max_alarm_severity = 0;
                    _alarmHandler.AlarmFromRallenor(_activePatients[h], out criticality, out alarmCriticality, out tempAlarmCriticality, out otherCriticality);

                    if (criticality >= 1 && criticality <= 3)
                    {
                        _activePatients[h].max_alarm_severity = Math.Max(_activePatients[h].max_alarm_severity, criticality);
                    }

                    if (alarmCriticality >= 1 && alarmCriticality <= 3)
                    {
                        _activePatients[h].max_alarm_severity = Math.Max(_activePatients[h].max_alarm_severity, alarmCriticality);
                    }

                    if (tempAlarmCriticality >= 1 && tempAlarmCriticality <= 3)
                    {
                        _activePatients[h].max_alarm_severity = Math.Max(_activePatients[h].max_alarm_severity, tempAlarmCriticality);
                    }

                    if (otherCriticality >= 1 && otherCriticality <= 3)
                    {
                        _activePatients[h].max_alarm_severity = Math.Max(_activePatients[h].max_alarm_severity, otherCriticality);
                    }

                    criticality = _alarmHandler.CheckAlarm(AlarmItem.TEMPERATURE, _activePatients[h].TEMP_VAL == -1 ? _activePatients[h].TEMP_VAL : _activePatients[h].TEMP_VAL * 10);
                    if (criticality >= 1 && criticality <= 3)
                    {
                        _activePatients[h].max_alarm_severity = Math.Max(_activePatients[h].max_alarm_severity, criticality);
                    }

                    criticality = _alarmHandler.CheckAlarm(AlarmItem.GCS, _activePatients[h].GCS_VAL);
                    if (criticality >= 1 && criticality <= 3)
                    {
                        _activePatients[h].max_alarm_severity = Math.Max(_activePatients[h].max_alarm_severity, criticality);
                    }

                    criticality = _alarmHandler.CheckAlarm(AlarmItem.RR, _activePatients[h].RR_VAL);
                    if (criticality >= 1 && criticality <= 3)
                    {
                        _activePatients[h].max_alarm_severity = Math.Max(_activePatients[h].max_alarm_severity, criticality);
                    }
                    // On the basic edition a patient with no level from 1 to 3 is given 2 rather
                    // than left at 0.
                    if (_activePatients[h].max_alarm_severity == 0)
                    {
                        _activePatients[h].max_alarm_severity = 2;
                    }
                }

            }

            // Expires a peek: once peek_start_time plus _peekTime seconds in milliseconds is
            // behind Environment.TickCount, the peek id goes back to empty. Example: a peek
            // started at tick 100000 with 15 s is cleared on the first timer tick after 115000, up
            // to one tick late.
            if (!PatientContainer.CompareUniqueId(Patient.unique_id_peek, Patient.EMPTY_UNIQUE_ID))
            {
                if ((Patient.peek_start_time + _peekTime * 1000 < Environment.TickCount))
                {
                    Patient.unique_id_peek = Patient.EMPTY_UNIQUE_ID;
                }
            }
        }

      
        /// <summary>
        /// Order matters: the patient snapshot is reloaded, severities are recomputed, and only
        /// then are the list and panel refreshed, so anything they read from max_alarm_severity is
        /// this tick's value.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            _activePatients = _patientContainer.GetAllActivePatient();
            CheckPatientSeverity();

            _patientListView.UpdatePatientList();

 
            // Only the full VitalPanel with a working patient gets a fresh dongle here;
            // VitalPanelLimited is not refreshed by this timer.
            if (_currentPanel is VitalPanel && ((VitalPanel)_currentPanel)._workingPatient != null)
            {
                ((VitalPanel)_currentPanel).SetDongle(_patientContainer.GetDongleByPatientUniqueId(((VitalPanel)_currentPanel)._workingPatient.unique_id));
            }
            else if (_currentPanel is NursesPanel)
            {
                ((NursesPanel)_currentPanel).SetDongle();
            }
            else if (_currentPanel is PatientListPanel)
            {
                ((PatientListPanel)_currentPanel).SetPatients(this._activePatients);
            }
        }

        /// <summary>
        /// Pins the list strip to the bottom 100 pixels and fits the panel between the toolbar and
        /// the strip. The list panel runs to the bottom instead, since the strip is hidden in list
        /// view. Example: a 1016 x 734 client area with the toolbar ending at 43 gives the strip
        /// Top 634, a panel height of 591 and a list panel height of 691.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            // Skips layout when the client area is nearly empty, as when the window is minimized,
            // so no panel gets a zero or negative height.
            if (this.ClientRectangle.Width < 10 && this.ClientRectangle.Height <= 10)
            {
                return;
            }

            this._patientListView.Location = new Point(0, this.ClientRectangle.Bottom - 100);
            // The strip's width is the outer form width, not the client width used for the panel.
            this._patientListView.Size = new Size(this.Width, 100);

            if (_currentPanel is VitalPanel)
            {
                _currentPanel.Location = new Point(0, this.toolStrip1.ClientRectangle.Bottom);
                _currentPanel.Size = new Size(this.ClientRectangle.Width, this._patientListView.Top - this.toolStrip1.ClientRectangle.Bottom);
                _currentPanel.Update();
            }
            else if (_currentPanel is VitalPanelLimited)
            {
                _currentPanel.Location = new Point(0, this.toolStrip1.ClientRectangle.Bottom);
                _currentPanel.Size = new Size(this.ClientRectangle.Width, this._patientListView.Top - this.toolStrip1.ClientRectangle.Bottom);
                _currentPanel.Update();
            }
            else if (_currentPanel is NursesPanel)
            {
                _currentPanel.Location = new Point(0, this.toolStrip1.ClientRectangle.Bottom);
                _currentPanel.Size = new Size(this.ClientRectangle.Width, this._patientListView.Top - this.toolStrip1.ClientRectangle.Bottom);
                _currentPanel.Update();
            }
            else if (_currentPanel is PatientListPanel)
            {
                _currentPanel.Location = new Point(0, this.toolStrip1.ClientRectangle.Bottom);
                _currentPanel.Size = new Size(this.ClientRectangle.Width, this.ClientRectangle.Bottom - this.toolStrip1.ClientRectangle.Bottom);
                
            }


        }

        /// <summary>
        /// Dispatches on which toolbar item sent the click. Dialog buttons create a form only when
        /// no live dialog exists, so at most one is open at a time, and the new form gets this form
        /// as its constructor argument; Show is not called here. Command buttons queue a packet,
        /// the view items swap the panel, and the peek items set the duration.
        /// </summary>
        private void ToolStripHandler(object sender, EventArgs e)
        {
            if (_tsbSettings.Equals(sender))
            {
                if (_currentDialog == null || _currentDialog.IsDisposed)
                {
                    _canOpenDialog = false;
                    // An _iconStyle of 1 picks the form without the Large suffix; any other value
                    // picks the Large one.
                    if (MivarelConfig.GET_INSTANCE()._iconStyle == 1)
                        _currentDialog = new RallenorFrm(this);
                    else
                        _currentDialog = new RallenorFrmLarge(this);
                }
            }
            else if (_tsbPrint.Equals(sender))
            {
                if (_currentDialog == null || _currentDialog.IsDisposed)
                {
                    _canOpenDialog = false;
                    _currentDialog = new PrintingFrm(this);
                }
            }
            else if (_tsbLocate.Equals(sender))
            {
                if (_currentPanel != null)
                {
                    // Locate, Take and Stop act on the patient whose id is in
                    // Patient.unique_id_active, and only while no peek is in progress, that is
                    // while the peek id equals the empty id.
                    Patient active = _patientContainer.GetPatientById(Patient.unique_id_active);
                    if (active != null && PatientContainer.CompareUniqueId(Patient.unique_id_peek, Patient.EMPTY_UNIQUE_ID))
                    {
                        // The find packet is queued on the patient through AddCommand; nothing
                        // here sends it directly.
                        active.AddCommand(_commandFactory.CreatePacketFind());
                    }
                }
            }
            else if (_tsbConfig.Equals(sender))
            {
                if (_currentDialog == null || _currentDialog.IsDisposed)
                {
                    _canOpenDialog = false;
                    if (MivarelConfig.GET_INSTANCE()._iconStyle == 1)
                        _currentDialog = new ConfigFrm(this);
                    else
                        _currentDialog = new ConfigFrm(this);
                }
            }
            else if (_tsbGcs.Equals(sender))
            {
                if (_currentDialog == null || _currentDialog.IsDisposed)
                {
                    _canOpenDialog = false;
                    if (MivarelConfig.GET_INSTANCE()._iconStyle == 1)
                        _currentDialog = new GcsFrm(this);
                    else
                        _currentDialog = new GcsFrmLarge(this);
                }
            }
            else if (_tsbRadial.Equals(sender))
            {
                if (_currentDialog == null || _currentDialog.IsDisposed)
                {
                    _canOpenDialog = false;
                    _currentDialog = new RadialFrm(this);
                }
            }
            else if (_tsbTemp.Equals(sender))
            {
                if (_currentDialog == null || _currentDialog.IsDisposed)
                {
                    _canOpenDialog = false;
                    if (MivarelConfig.GET_INSTANCE()._iconStyle == 1)
                        _currentDialog = new TempFrm(this);
                    else
                        _currentDialog = new TempFrmLarge(this);
                }
            }
            else if (_tsbResp.Equals(sender))
            {
                if (_currentDialog == null || _currentDialog.IsDisposed)
                {
                    _canOpenDialog = false;
                    if (MivarelConfig.GET_INSTANCE()._iconStyle == 1)
                        _currentDialog = new RespFrm(this);
                    else
                        _currentDialog = new RespFrm(this);
                }
            }
            else if (_tsbLsi.Equals(sender))
            {
                if (_currentDialog == null || _currentDialog.IsDisposed)
                {
                    _canOpenDialog = false;
                    _currentDialog = new LsiFrm(this);
                }
            }
            else if (_tsbTake.Equals(sender))
            {
                if (_currentPanel != null)
                {
                    Patient active = _patientContainer.GetPatientById(Patient.unique_id_active);
                    if (active != null && PatientContainer.CompareUniqueId(Patient.unique_id_peek, Patient.EMPTY_UNIQUE_ID))
                    {
                        active.AddCommand(_commandFactory.CreatePacketTakeBp());
                    }
                }
            }
            else if (_tsbStop.Equals(sender))
            {
                if (_currentPanel != null)
                {
                    Patient active = _patientContainer.GetPatientById(Patient.unique_id_active);
                    if (active != null && PatientContainer.CompareUniqueId(Patient.unique_id_peek, Patient.EMPTY_UNIQUE_ID))
                    {
                        active.AddCommand(_commandFactory.CreatePacketStopBp());
                    }
                }
            }
            else if (_tsbSingle.Equals(sender))
            {
                // Already in a single view, so nothing is rebuilt and the list selection limit is
                // unchanged.
                if (_currentPanel is VitalPanel || _currentPanel is VitalPanelLimited)
                {

                    return;
                }
                try
                {
                    this._patientListView.Show();
                    this.Controls.Remove(_currentPanel);
                    // The old panel is disposed after removal so its resources are released before
                    // the replacement is added.
                    _currentPanel.Dispose();

                    if(_info._edition==2)

                        _currentPanel=new VitalPanelLimited(this);

                    else
                        _currentPanel = new VitalPanel(this);


                    this.Controls.Add(_currentPanel);
                   
                        _currentPanel.Location = new Point(0, this.toolStrip1.ClientRectangle.Bottom);
                    _currentPanel.Size = new Size(this.ClientRectangle.Width, this.ClientRectangle.Height - this.toolStrip1.ClientRectangle.Bottom - 100);

                    
                    
                    this._tsbTrauma.Image = Properties.Resources.single;
                    this._patientListView.SetMaxSelections(1);
                }
                catch
                {
                    // Any exception is only written to standard error, which can leave the form
                    // without a panel if it happened after the removal.
                    Console.Error.WriteLine("Error with 6");
                }
                
            }
            else if (_tsbMulti.Equals(sender))
            {
                // Multi‑view allows up to 4 list selections and keeps the list strip visible.
                if (_currentPanel is NursesPanel)
                {
                    return;
                }
                try
                {
                    this._patientListView.Show();
                this.Controls.Remove(_currentPanel);
                _currentPanel.Dispose();
                _currentPanel = new NursesPanel(this);
                this.Controls.Add(_currentPanel);
                _currentPanel.Location = new Point(0, this.toolStrip1.ClientRectangle.Bottom);
                _currentPanel.Size = new Size(this.ClientRectangle.Width, this.ClientRectangle.Height - this.toolStrip1.ClientRectangle.Bottom - 100);

                this._tsbTrauma.Image = Properties.Resources.multi;
                this._patientListView.SetMaxSelections(4);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("Error with 7");
                    Console.Error.WriteLine(ex);
                }
  
            }
            else if (_tsbList.Equals(sender))
            {
                if (_currentPanel is PatientListPanel)
                {
                    return;
                    
                }
                try
                {
                    // List view hides the patient strip, so the new panel gets the full height
                    // below the toolbar, with no 100‑pixel reserve.
                    this._patientListView.Hide();
                    this.Controls.Remove(_currentPanel);
                    _currentPanel.Dispose();
                    _currentPanel = new PatientListPanel(this);
                    this.Controls.Add(_currentPanel);
                    _currentPanel.Location = new Point(0, this.toolStrip1.ClientRectangle.Bottom);
                    _currentPanel.Size = new Size(this.ClientRectangle.Width, this.ClientRectangle.Height - this.toolStrip1.ClientRectangle.Bottom);

                    this._tsbTrauma.Image = Properties.Resources.listview;
                    this._patientListView.SetMaxSelections(1);
                }
                catch(Exception ex)
                {
                    Console.Error.WriteLine("Error with 7");
                    Console.Error.WriteLine(ex);
                }
            }
            
            else if (_tsbEtco2.Equals(sender))
            {

                if (_currentDialog == null || _currentDialog.IsDisposed)
                {
                    _canOpenDialog = false;
                    _currentDialog = new Etco2Frm(this);
                }
            }
            else if (_tsbPeek15.Equals(sender))
            {
                // Peek items change the duration only while no dialog is open; the value in
                // seconds is what CheckPatientSeverity multiplies by 1000.
                if (_currentDialog == null || _currentDialog.IsDisposed)
                {
                    this._tsbPeek.Image = Properties.Resources.peek_15;
                    _peekTime = 15;
                }
            }
            else if (_tsbPeek30.Equals(sender))
            {
                if (_currentDialog == null || _currentDialog.IsDisposed)
                {
                    this._tsbPeek.Image = Properties.Resources.peek_30;
                    _peekTime = 30;
                }
            }
            else if (_tsbPeek45.Equals(sender))
            {
                if (_currentDialog == null || _currentDialog.IsDisposed)
                {
                    this._tsbPeek.Image = Properties.Resources.peek_45;
                    _peekTime = 45;
                }
            }
            else if (_tsbPeek60.Equals(sender))
            {
                if (_currentDialog == null || _currentDialog.IsDisposed)
                {
                    this._tsbPeek.Image = Properties.Resources.peek_60;
                    _peekTime = 60;
                }
            }
        }

        /// <summary>
        /// Reads the config first, then builds the alarm handler, then loads user security data;
        /// the constructor relies on the config read here before it tests the edition.
        /// </summary>
        private void LoadConfigData()
        {
            this._info.ReadConfigData();
           

            this._alarmHandler = new AlarmHandler();
            // Seventeen alarm names are passed with the handler's default alarms and a user alarm
            // file, whose path is relative to the working directory.
            this._alarmHandler.LoadAlarmsFromXml(new string[]{ "SPO2","HR","BPSYS","BPDIA","BPMAP","RR","TEMP","GCS","ETCO2",
            "SI","PP","HRC","HRV","RTS","FTS", "RADIAL","LSI" }, _alarmHandler.DEFAULT_ALARMS, "bin//alarm_user.xml");
            
            this._security = new Security();
            this._security.ReadUserData();


        }

        /// <summary>
        /// Body of the auto‑connect worker thread; the null check covers a thread started before
        /// _serialServer was assigned.
        /// </summary>
        private void TryAutoConnect()
        {
            if (_serialServer != null)
            {
                _serialServer.AutoConnect();
            }

        }

        /// <summary>
        /// Waits for a running attempt to finish before starting another, so this method never runs
        /// two attempts at once; the Join blocks the calling thread until that attempt ends.
        /// </summary>
        public void InitializeAutoConnect()
        {
            if (_autoConnectThread != null && _autoConnectThread.IsAlive == true)
            {
                _autoConnectThread.Join();
            }

            _autoConnectThread = new Thread(new ThreadStart(TryAutoConnect));
            _autoConnectThread.Start();
        }

        /// <summary>
        /// False when no serial server has been created.
        /// </summary>
        public bool IsSerialConnected()
        {
            if (_serialServer == null)
                return false;

            return _serialServer.IsConnected();
        }

        /// <summary>
        /// Only single‑patient panels take graph options, and the limited panel gets an extra false
        /// argument; other panels ignore the call.
        /// </summary>
        public void UpdateGraphingOptions(bool bGraphLines, bool bSlewRate, bool bFullHeight, int zeroLine)
        {
            if (_currentPanel is VitalPanel)
            {
                ((VitalPanel)_currentPanel).UpdateGraphOptions(bGraphLines, bSlewRate, bFullHeight, zeroLine);

            }
            else if (_currentPanel is VitalPanelLimited)
            {
                ((VitalPanelLimited)_currentPanel).UpdateGraphOptions(bGraphLines, bSlewRate, bFullHeight, zeroLine, false);
            }
        }

        public int GetPanelView()
        {
            if (_currentPanel is VitalPanel)
            {
                return VITAL_PANEL;

            }
            else if (_currentPanel is NursesPanel)
            {
                return NURSES_PANEL;
            }
            else if (_currentPanel is VitalPanelLimited)
            {
                return VITAL_LIMITED_PANEL;
            }
            else if (_currentPanel is PatientListPanel)
            {
                return LIST_VIEW_PANEL;
            }
            return -1;
        }




        /// <summary>
        /// When neither single-patient panel is shown, the ref arguments are left as the caller
        /// passed them.
        /// </summary>
        public void GetGraphingOptions(ref bool bGridLines, ref bool bSlew, ref bool FullHeight, ref int zeroLine)
        {
            // The values come from static fields of the panel classes, so they are shared by every
            // instance of that panel type. bSlew receives _bFullSweep and FullHeight receives
            // _bFullScale.
            if (_currentPanel is VitalPanel)
            {
                bGridLines = VitalPanel._bGridlines;
                bSlew = VitalPanel._bFullSweep;
                FullHeight = VitalPanel._bFullScale;
                zeroLine = VitalPanel._zeroLine;


            }
            else if (_currentPanel is VitalPanelLimited)
            {
                bGridLines = VitalPanelLimited._bGridlines;
                bSlew = VitalPanelLimited._bFullSweep;
                FullHeight = VitalPanelLimited._bFullScale;
                zeroLine = VitalPanelLimited._zeroLine;
            }
        }
        /// <summary>
        /// Checks only the primary screen's bounds against 1024 x 768. On failure it shows a
        /// message owned by this not‑yet‑shown form and returns false.
        /// </summary>
        private bool PreLoadRequirments()
        {
            bool result = true;

            // Check the screen resolution
            Screen active_screen = Screen.PrimaryScreen;
            if (active_screen.Bounds.Width < 1024 || active_screen.Bounds.Height < 768)
            {
                MessageBox.Show(this, "Your screen resolution does not meet the minimum requirements of 1024 x 768\n" + "Please go to your control panel to update your screen resolution", "Window Size Error", MessageBoxButtons.OK);
                _isLoaded = false;
                return _isLoaded;
            }

            return result;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Not calling the base means the form never fills its black BackColor; areas not covered
        /// by child controls are left unpainted.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // do not need to paint background
        }

        /// <summary>
        /// Starts BeginClosing on a worker, hides the form, and then spins on the UI thread until
        /// cancellation is pending. That happens when the worker calls CancelAsync at its end, or
        /// when this loop does so after 30 seconds. Only then does base.OnClosing run.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            BackgroundWorker closingThread = new BackgroundWorker();
            closingThread.WorkerSupportsCancellation = true;
            closingThread.DoWork += new DoWorkEventHandler(this.BeginClosing);
            closingThread.RunWorkerAsync();
            this.Hide();
            int curticks, starttick;
            starttick = curticks = Environment.TickCount;
            while (!closingThread.CancellationPending)
            {
                curticks = Environment.TickCount;
                this.Enabled = false;
                // The 30 000 ms cap lets the close continue even if saving has not finished.
                if (curticks - starttick > 30000)
                {
                    closingThread.CancelAsync();
                }

            }
            this.Enabled = true;
            closingThread.Dispose();

            base.OnClosing(e);
        }

        /// <summary>
        /// Runs on the worker thread. It shows a progress form, stops the container's threads and
        /// aborts the server and auto‑connect threads, then writes the active patients' files.
        /// Threads are stopped before the save, so no new data arrives while files are written.
        /// </summary>
        private void BeginClosing(object sender, DoWorkEventArgs e)
        {
            Size closingSz = new Size(this.Size.Width - 200, 300);
            Point closingLoc = new Point(this.Location.X + 100, this.Location.Y + 300);


            progress = new ClosingFrm(closingSz, closingLoc);
            progress.Enabled = false;
            progress.Visible = true;
            progress.Show();

            progress.UpdateStatus(0, "Closing Threads");
            if (_patientContainer != null)
            {

                this._patientContainer.DestroyThreads();
            }

            if (_tcpServerThread != null)
            {
                _tcpServerThread.Abort();
            }

            if (_autoConnectThread != null)
            {
                _autoConnectThread.Abort();
            }

            // Progress jumps from 10 to 70 with no work in between; the last 30 points belong to
            // the file writes.
            progress.UpdateStatus(10, "Closing Threads");
           

            progress.UpdateStatus(70, "Saving Data");
            // The active patients' files are written, sharing the remaining 30 %.
            if (_patientContainer != null)
            {
                Patient[] closingPatients = _patientContainer.GetAllActivePatient();
                FileClosing fileClosing = new FileClosing(this);
                for (int i = 0; i < closingPatients.Length; i++)
                {
                    // Each patient's share is 30 divided by the patient count in integer
                    // arithmetic: 4 patients get 7 each, 28 in all, and 31 or more get 0. With no
                    // patients the loop doesn't run, so there is no division by zero.
                    fileClosing.WriteFiles(closingPatients[i], progress, 30 / closingPatients.Length);
                }
            }

            // Disposing the progress form and then calling CancelAsync on this worker is what ends
            // the wait loop in OnClosing.
            progress.Dispose();
            ((BackgroundWorker)sender).CancelAsync();
        }

        /// <summary>
        /// Acts only on dialogs implementing IPatientDialog; whether the dialog closes is decided
        /// by its own CloseIfInvalid.
        /// </summary>
        public void AttemptDialogClose()
        {
            if (_currentDialog is IPatientDialog)
            {
                ((IPatientDialog)_currentDialog).CloseIfInvalid();
            }
        }

        /// <summary>
        /// Like AttemptDialogClose but unconditional for IPatientDialog forms; other dialogs are
        /// left open.
        /// </summary>
        public void AttempForceClose()
        {
            if (_currentDialog is IPatientDialog)
            {
                ((IPatientDialog)_currentDialog).ForceClose();
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposing the components container also disposes timer1, which was created inside it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this._tsbSettings = new System.Windows.Forms.ToolStripButton();
            this._tsbPrint = new System.Windows.Forms.ToolStripButton();
            this._tsbTrauma = new System.Windows.Forms.ToolStripDropDownButton();
            this._tsbSingle = new System.Windows.Forms.ToolStripMenuItem();
            this._tsbMulti = new System.Windows.Forms.ToolStripMenuItem();
            this._tsbList = new System.Windows.Forms.ToolStripMenuItem();
            this._tsbPeek = new System.Windows.Forms.ToolStripDropDownButton();
            this._tsbPeek15 = new System.Windows.Forms.ToolStripMenuItem();
            this._tsbPeek30 = new System.Windows.Forms.ToolStripMenuItem();
            this._tsbPeek45 = new System.Windows.Forms.ToolStripMenuItem();
            this._tsbPeek60 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._tsbConfig = new System.Windows.Forms.ToolStripButton();
            this._tsbLocate = new System.Windows.Forms.ToolStripButton();
            this._tsbTake = new System.Windows.Forms.ToolStripButton();
            this._tsbStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this._tsbEtco2 = new System.Windows.Forms.ToolStripButton();
            this._tsbGcs = new System.Windows.Forms.ToolStripButton();
            this._tsbRadial = new System.Windows.Forms.ToolStripButton();
            this._tsbResp = new System.Windows.Forms.ToolStripButton();
            this._tsbTemp = new System.Windows.Forms.ToolStripButton();
            this._tsbLsi = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1_ = new System.Windows.Forms.ToolStrip();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            //
            // timer1
            //
            this.timer1.Interval = 10;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            //
            // toolStrip1
            //
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(36, 36);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this._tsbSettings,
						this._tsbPrint,
						this._tsbTrauma,
						this._tsbPeek,
						this.toolStripSeparator1,
						this._tsbConfig,
						this._tsbLocate,
						this._tsbTake,
						this._tsbStop,
						this.toolStripSeparator3,
						this._tsbEtco2,
						this._tsbGcs,
						this._tsbRadial,
						this._tsbResp,
						this._tsbTemp,
						this._tsbLsi});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1016, 43);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip2";
            //
            // _tsbSettings
            //
            this._tsbSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tsbSettings.Image = Properties.Resources.Configuration;
            this._tsbSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbSettings.Name = "_tsbSettings";
            this._tsbSettings.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._tsbSettings.Size = new System.Drawing.Size(50, 40);
            this._tsbSettings.Text = "Settings";
            this._tsbSettings.Click += new System.EventHandler(this.ToolStripHandler);
            //
            // _tsbPrint
            //
            this._tsbPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tsbPrint.Image = Properties.Resources.Print_button;
            this._tsbPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbPrint.Name = "_tsbPrint";
            this._tsbPrint.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._tsbPrint.Size = new System.Drawing.Size(50, 40);
            this._tsbPrint.Text = "Print";
            this._tsbPrint.Click += new System.EventHandler(this.ToolStripHandler);
            //
            // _tsbTrauma
            //
            this._tsbTrauma.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tsbTrauma.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this._tsbSingle,
						this._tsbMulti,
						this._tsbList});
            this._tsbTrauma.Image = Properties.Resources.single;
            this._tsbTrauma.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbTrauma.Name = "_tsbTrauma";
            this._tsbTrauma.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._tsbTrauma.Size = new System.Drawing.Size(59, 40);
            this._tsbTrauma.Text = "Trauma Bay";
            this._tsbTrauma.Click += new System.EventHandler(this.ToolStripHandler);
            //
            // _tsbSingle
            //
            this._tsbSingle.Image = Properties.Resources.single;
            this._tsbSingle.Name = "_tsbSingle";
            this._tsbSingle.Size = new System.Drawing.Size(127, 22);
            this._tsbSingle.Text = "Single View";
            this._tsbSingle.Click += new System.EventHandler(this.ToolStripHandler);
            //
            // _tsbMulti
            //
            this._tsbMulti.Image = Properties.Resources.multi;
            this._tsbMulti.Name = "_tsbMulti";
            this._tsbMulti.Size = new System.Drawing.Size(127, 22);
            this._tsbMulti.Text = "Multi view";
            this._tsbMulti.Click += new System.EventHandler(this.ToolStripHandler);
            //
            // _tsbList
            //
            this._tsbList.Image = Properties.Resources.listview;
            this._tsbList.Name = "_tsbList";
            this._tsbList.Size = new System.Drawing.Size(127, 22);
            this._tsbList.Text = "List View";
            this._tsbList.Click += new System.EventHandler(this.ToolStripHandler);
            //
            // _tsbPeek
            //
            this._tsbPeek.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tsbPeek.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this._tsbPeek15,
						this._tsbPeek30,
						this._tsbPeek45,
						this._tsbPeek60});
            this._tsbPeek.Image = Properties.Resources.peek_15;
            this._tsbPeek.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbPeek.Name = "_tsbPeek";
            this._tsbPeek.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._tsbPeek.Size = new System.Drawing.Size(59, 40);
            this._tsbPeek.Text = "Peek Time Limit";
            //
            // _tsbPeek15
            //
            this._tsbPeek15.Name = "_tsbPeek15";
            this._tsbPeek15.Size = new System.Drawing.Size(129, 22);
            this._tsbPeek15.Text = "15 Seconds";
            this._tsbPeek15.Click += new System.EventHandler(this.ToolStripHandler);
            //
            // _tsbPeek30
            //
            this._tsbPeek30.Name = "_tsbPeek30";
            this._tsbPeek30.Size = new System.Drawing.Size(129, 22);
            this._tsbPeek30.Text = "30 Seconds";
            this._tsbPeek30.Click += new System.EventHandler(this.ToolStripHandler);
            //
            // _tsbPeek45
            //
            this._tsbPeek45.Name = "_tsbPeek45";
            this._tsbPeek45.Size = new System.Drawing.Size(129, 22);
            this._tsbPeek45.Text = "45 Seconds";
            this._tsbPeek45.Click += new System.EventHandler(this.ToolStripHandler);
            //
            // _tsbPeek60
            //
            this._tsbPeek60.Name = "_tsbPeek60";
            this._tsbPeek60.Size = new System.Drawing.Size(129, 22);
            this._tsbPeek60.Text = "60 Seconds";
            this._tsbPeek60.Click += new System.EventHandler(this.ToolStripHandler);
            //
            // toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 43);
            //
            // _tsbConfig
            //
            this._tsbConfig.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tsbConfig.Image = Properties.Resources.RALLENOR;
            this._tsbConfig.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbConfig.Name = "_tsbConfig";
            this._tsbConfig.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._tsbConfig.Size = new System.Drawing.Size(50, 40);
            this._tsbConfig.Text = "RALLENOR Configuration";
            this._tsbConfig.Click += new System.EventHandler(this.ToolStripHandler);
            //
            // _tsbLocate
            //
            this._tsbLocate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tsbLocate.Image = Properties.Resources.Search;
            this._tsbLocate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbLocate.Name = "_tsbLocate";
            this._tsbLocate.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._tsbLocate.Size = new System.Drawing.Size(50, 40);
            this._tsbLocate.Text = "Locate";
            this._tsbLocate.Click += new System.EventHandler(this.ToolStripHandler);
            //
            // _tsbTake
            //
            this._tsbTake.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tsbTake.Image = Properties.Resources.bpstart;
            this._tsbTake.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbTake.Name = "_tsbTake";
            this._tsbTake.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._tsbTake.Size = new System.Drawing.Size(50, 40);
            this._tsbTake.Text = "Take";
            this._tsbTake.Click += new System.EventHandler(this.ToolStripHandler);
            //
            // _tsbStop
            //
            this._tsbStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tsbStop.Image = Properties.Resources.bpstop;
            this._tsbStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbStop.Name = "_tsbStop";
            this._tsbStop.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._tsbStop.Size = new System.Drawing.Size(50, 40);
            this._tsbStop.Text = "Stop";
            this._tsbStop.Visible = false;
            this._tsbStop.Click += new System.EventHandler(this.ToolStripHandler);
            //
            // toolStripSeparator3
            //
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 43);
            //
            // _tsbEtco2
            //
            this._tsbEtco2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tsbEtco2.Image = Properties.Resources.CO2;
            this._tsbEtco2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbEtco2.Name = "_tsbEtco2";
            this._tsbEtco2.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._tsbEtco2.Size = new System.Drawing.Size(50, 40);
            this._tsbEtco2.Text = "EtCO2";
            this._tsbEtco2.Click += new System.EventHandler(this.ToolStripHandler);
            //
            // _tsbGcs
            //
            this._tsbGcs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tsbGcs.Image = Properties.Resources.GCS;
            this._tsbGcs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbGcs.Name = "_tsbGcs";
            this._tsbGcs.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._tsbGcs.Size = new System.Drawing.Size(50, 40);
            this._tsbGcs.Text = "Enter GCS";
            this._tsbGcs.Click += new System.EventHandler(this.ToolStripHandler);
            //
            // _tsbRadial
            //
            this._tsbRadial.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tsbRadial.Image = Properties.Resources.pulse;
            this._tsbRadial.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbRadial.Name = "_tsbRadial";
            this._tsbRadial.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._tsbRadial.Size = new System.Drawing.Size(50, 40);
            this._tsbRadial.Text = "Enter Radial";
            this._tsbRadial.Click += new System.EventHandler(this.ToolStripHandler);
            //
            // _tsbResp
            //
            this._tsbResp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tsbResp.Image = Properties.Resources.respiration;
            this._tsbResp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbResp.Name = "_tsbResp";
            this._tsbResp.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._tsbResp.Size = new System.Drawing.Size(50, 40);
            this._tsbResp.Text = "Enter Respitory Rate";
            this._tsbResp.Click += new System.EventHandler(this.ToolStripHandler);
            //
            // _tsbTemp
            //
            this._tsbTemp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tsbTemp.Image = Properties.Resources.temp;
            this._tsbTemp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbTemp.Name = "_tsbTemp";
            this._tsbTemp.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._tsbTemp.Size = new System.Drawing.Size(50, 40);
            this._tsbTemp.Text = "Enter Temperature";
            this._tsbTemp.Click += new System.EventHandler(this.ToolStripHandler);
            //
            // _tsbLsi
            //
            this._tsbLsi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._tsbLsi.Image = Properties.Resources.LSI;
            this._tsbLsi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsbLsi.Name = "_tsbLsi";
            this._tsbLsi.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._tsbLsi.Size = new System.Drawing.Size(50, 40);
            this._tsbLsi.Text = "Enter LSI";
            this._tsbLsi.Click += new System.EventHandler(this.ToolStripHandler);
            //
            // toolStrip1_
            //
            this.toolStrip1_.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1_.Name = "toolStrip1_";
            this.toolStrip1_.Size = new System.Drawing.Size(100, 25);
            this.toolStrip1_.TabIndex = 0;
            //
            // MainForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(1016, 734);
            this.Controls.Add(this.toolStrip1);
            this.Icon = Properties.Resources.mivarel481;
            this.MinimumSize = new System.Drawing.Size(1024, 768);
            this.Name = "MainForm";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #region Member Variables

        /// <summary>
        /// The one dialog opened from the toolbar; a new one is created only when this is null or
        /// already disposed.
        /// </summary>
        private Form _currentDialog;

        /// <summary>
        /// Shared with the list view, the serial server and, on the server edition, the file
        /// server.
        /// </summary>
        public PatientContainer _patientContainer;
        private CommandClient _commandClient;
        public SerialServer _serialServer;
        private CommandFactory _commandFactory;
        private PatientListView _patientListView;

        public AlarmHandler _alarmHandler;

        private MivarelConfig _info;


        /// <summary>
        /// Snapshot reloaded at the start of each tick; CheckPatientSeverity writes severities into
        /// it, and the list panel receives it.
        /// </summary>
        private Patient[] _activePatients;

        public Security _security;

        public CreateBackground bg;
        #endregion

        /// <summary>
        /// After construction this holds one of the four panel types; SelectPatient and the view
        /// items in ToolStripHandler replace it.
        /// </summary>
        private Panel _currentPanel;

        private bool _canOpenDialog;

        /// <summary>
        /// Static, so these are shared by every MainForm in the process; the constructor starts
        /// them only while they are null.
        /// </summary>
        private static Thread _tcpServerThread;
        private static FileServer _fileServer;
        private static Thread _autoConnectThread;


        private int _alSys;
        private int _alDia;
        private int _alNibp;

        /// <summary>
        /// Peek window in seconds: 15 by default, or 15, 30, 45 or 60 from the peek menu.
        /// </summary>
        public long _peekTime;
        private System.Media.SoundPlayer _alarmSound;
        private System.Windows.Forms.Timer timer1;
        private IContainer components;
        private ToolStrip toolStrip1;
        private ToolStripButton _tsbSettings;
        private ToolStripButton _tsbPrint;
        private ToolStripButton _tsbLocate;
        private ToolStripButton _tsbConfig;
        public ToolStripButton _tsbTake;
        public ToolStripButton _tsbStop;
        private ToolStrip toolStrip1_;
        private ToolStripButton _tsbEtco2;
        private ToolStripButton _tsbGcs;
        private ToolStripButton _tsbRadial;
        private ToolStripButton _tsbResp;
        private ToolStripButton _tsbTemp;
        private ToolStripButton _tsbLsi;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripDropDownButton _tsbPeek;
        private ToolStripMenuItem _tsbPeek15;
        private ToolStripMenuItem _tsbPeek30;
        private ToolStripMenuItem _tsbPeek45;
        private ToolStripMenuItem _tsbPeek60;
        private ToolStripDropDownButton _tsbTrauma;
        private ToolStripMenuItem _tsbSingle;
        private ToolStripMenuItem _tsbMulti;
        private ToolStripMenuItem _tsbList;

        private ClosingFrm progress;



        private Thread historyRequestThread;

        /// <summary>
        /// Set to true on every list selection change.
        /// </summary>
        private bool updatePatient;
        private UICallerDelegate UIUpdater;
    }
}
