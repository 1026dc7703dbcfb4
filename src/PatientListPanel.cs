/*
 * Shows monitored patients as a sortable, color-coded table, one row per patient and one cell per
 * vital sign. A caller passes the current patient array to SetPatients, which drops rows whose ID
 * the main form's patient container no longer knows, then adds or refreshes a row for each patient
 * and recolors every row from alarm codes. Each row's Name holds the patient's unique ID, which
 * links the row to the container, to the alarm handler and to SelectPatient on double-click. The
 * panel is its own ListViewItemSorter, so header clicks set the sort column and direction that
 * Compare reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TorvoTro {
    class PatientListPanel : IPanelOptimized, IComparer {
        /// <summary>
        /// Sort directions held in _sortOrder; a click on the current column toggles between
        /// REVERSE and NORMAL.
        /// </summary>
        private const int REVERSE = 0;
        private const int NORMAL = 1;
        private const int SEVERITY = 2;
        private int _sortOrder;
        /// <summary>
        /// Index of the column Compare sorts by; it doubles as the subitem index because columns
        /// and subitems share _colIndex order.
        /// </summary>
        private int _col;
        private Patient[] _workingPatients;
        private MainForm _mainForm;
        private ListViewOptimized _lvData;
        private ImageList _imageList;

        private Random rand = new Random();

        /// <summary>
        /// Header texts, in the same order as _colIndex, so header i sits over SubItems[i].
        /// </summary>
        String[] _strData = { "Device ID", "SpO2", "HR/Min", "SBP", "DBP", "RR", "Temp", "GCS","E", "V", "M",
                            "Last BP", "Next BP", "BP Mode", "Battery Status" };

        private enum _colIndex {
            DEVICE,
            SPO2,
            HR,
            SBP,
            DBP,
            RR,
            TEMP,
            GCS,
            GCS_E,
            GCS_V,
            GCS_M,
            LAST_BP,
            NEXT_BP,
            BP_MODE,
            BATTERY
        };

        public PatientListPanel(MainForm mainform) {
            _mainForm = mainform;
            _sortOrder = NORMAL;
            _col = (int)_colIndex.DEVICE;
            InitializeComponents();

            //Performance
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint |
                        ControlStyles.AllPaintingInWmPaint |
                        ControlStyles.OptimizedDoubleBuffer, true);
            this.UpdateStyles();
        }
       
        /// <summary>
        /// Stretches the list over the whole panel, keeps the device column at 115 pixels and fits
        /// each other column to its header; the fit is skipped while the width is zero.
        /// </summary>
        protected override void OnResize(EventArgs eventargs) {
           base.OnResize(eventargs);
           SuspendLayout();
           _lvData.Location = new Point(0, 0);
           _lvData.Size = this.Size;
           _lvData.Columns[0].Width = 115;
           
           if (_lvData.Size.Width > 0) {
               for (int i = 1; i < _lvData.Columns.Count; i++) {
                   _lvData.Columns[i].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
               }
           }
           ResumeLayout(false);
           PerformLayout();
        }

        /// <summary>
        /// The stored array is not what RemoveInactive checks against; rows are pruned by lookup in
        /// the main form's container, so the container should already hold the current patients
        /// when this runs.
        /// </summary>
        public void SetPatients(Patient[] patients) {
            _workingPatients = patients;
            RemoveInactive();
            foreach (Patient p in _workingPatients) {
                InsertPatient(p);
            }
            CheckAlarmValuesAll();
        }

        /// <summary>
        /// If a row keyed by the unique ID exists, only its cells are refreshed, so calling this
        /// again for the same patient never adds a duplicate row.
        /// </summary>
        private void InsertPatient(Patient patient) {
            int isPresent;
            if((isPresent = _lvData.Items.IndexOfKey(new string(patient.unique_id))) != -1) {
                UpdatePatientData(patient, isPresent);
                return;
            }
            // Items.Add creates the item with one subitem holding the device ID; the fourteen
            // added below bring it to fifteen, one per column.
            ListViewItem item = _lvData.Items.Add(new string(patient.device_id));
            // The row's position is looked up after the add instead of being taken as the last
            // index.
            int index = _lvData.Items.IndexOf(item);
            _lvData.Items[index].Name = new string(patient.unique_id);
            _lvData.Items[index].SubItems.Add(new ListViewItem.ListViewSubItem());
            _lvData.Items[index].SubItems.Add(new ListViewItem.ListViewSubItem());
            _lvData.Items[index].SubItems.Add(new ListViewItem.ListViewSubItem());
            _lvData.Items[index].SubItems.Add(new ListViewItem.ListViewSubItem());
            _lvData.Items[index].SubItems.Add(new ListViewItem.ListViewSubItem());
            _lvData.Items[index].SubItems.Add(new ListViewItem.ListViewSubItem());
            _lvData.Items[index].SubItems.Add(new ListViewItem.ListViewSubItem());
            _lvData.Items[index].SubItems.Add(new ListViewItem.ListViewSubItem());
            _lvData.Items[index].SubItems.Add(new ListViewItem.ListViewSubItem());
            _lvData.Items[index].SubItems.Add(new ListViewItem.ListViewSubItem());
            _lvData.Items[index].SubItems.Add(new ListViewItem.ListViewSubItem());
            _lvData.Items[index].SubItems.Add(new ListViewItem.ListViewSubItem());
            _lvData.Items[index].SubItems.Add(new ListViewItem.ListViewSubItem());
            _lvData.Items[index].SubItems.Add(new ListViewItem.ListViewSubItem());
            // Without this, every cell would take the row's colors and the per-cell alarm colors
            // set in CheckAlarmValuesAll would not show.
            _lvData.Items[index].UseItemStyleForSubItems = false; 
            UpdatePatientData(patient, index);
        }

        private void UpdatePatientData(Patient patient, int index) {
            _lvData.Items[index].SubItems[(int)_colIndex.DEVICE].Text = new string(patient.device_id);
            _lvData.Items[index].SubItems[(int)_colIndex.SPO2].Text = patient.SPO2;
            _lvData.Items[index].SubItems[(int)_colIndex.HR].Text = patient.HR;
            _lvData.Items[index].SubItems[(int)_colIndex.SBP].Text = patient.SYS;
            _lvData.Items[index].SubItems[(int)_colIndex.DBP].Text = patient.DIA;
            _lvData.Items[index].SubItems[(int)_colIndex.RR].Text = patient.RR;
            // Stored temperatures are Fahrenheit; if the metric type matches neither case, the
            // cell keeps its previous text.
            if (MivarelConfig.GET_INSTANCE()._metricType == (int)MivarelConfig.METRIC_TYPE.FAHRENHEIT) {
                _lvData.Items[index].SubItems[(int)_colIndex.TEMP].Text = PatientUtil.VitalsToString(patient.temperature, PatientUtil.NULL_TEMP, "--");
            }
            else if (MivarelConfig.GET_INSTANCE()._metricType == (int)MivarelConfig.METRIC_TYPE.CELSIUS) {
                
                // The null sentinel is passed through unconverted so VitalsToString still
                // recognizes it and shows "--".
                float tempC = (patient.temperature == PatientUtil.NULL_TEMP) ? PatientUtil.NULL_TEMP : MetricsUtil.FtoC(patient.temperature);
                _lvData.Items[index].SubItems[(int)_colIndex.TEMP].Text = PatientUtil.VitalsToString(tempC, PatientUtil.NULL_TEMP, "--");
            }
            _lvData.Items[index].SubItems[(int)_colIndex.GCS].Text = patient.GCS;
            _lvData.Items[index].SubItems[(int)_colIndex.GCS_E].Text = patient.GCS_E;
            _lvData.Items[index].SubItems[(int)_colIndex.GCS_V].Text = patient.GCS_V;
            _lvData.Items[index].SubItems[(int)_colIndex.GCS_M].Text = patient.GCS_M;
            if ( patient.bp_mode == (int)PatientUtil.Bp_Mode.AUTO_MODE &&
                 patient.bp_auto == (int)PatientUtil.Bp_Auto.AUTO_ON) {
                // In automatic mode with auto on, the cell shows the interval minus the time left;
                // for example an interval of 900 with 300 left shows 600.
                _lvData.Items[index].SubItems[(int)_colIndex.LAST_BP].Text = (patient.bp_interval - patient.nibp_time_next_reading).ToString();
            }
            else {
                _lvData.Items[index].SubItems[(int)_colIndex.LAST_BP].Text = "--";
            }
            if (patient.bp_auto == 0 && patient.bp_mode == (int)PatientUtil.Bp_Mode.AUTO_MODE) {
                _lvData.Items[index].SubItems[(int)_colIndex.NEXT_BP].Text = "--";
            }
            else {
                _lvData.Items[index].SubItems[(int)_colIndex.NEXT_BP].Text = patient.nibp_time_next_reading.ToString();
            }
            // Turbo takes precedence over the auto flag; a patient matching none of the three
            // cases keeps the cell's previous text.
            if (patient.bp_mode == (int)PatientUtil.Bp_Mode.TURBO_MODE) {
                _lvData.Items[index].SubItems[(int)_colIndex.BP_MODE].Text = "TURBO";
            }
            else if (patient.bp_auto == (int)PatientUtil.Bp_Auto.AUTO_OFF) {
                _lvData.Items[index].SubItems[(int)_colIndex.BP_MODE].Text = "MANUAL";
            }
            else if (patient.bp_mode == (int)PatientUtil.Bp_Mode.AUTO_MODE) {
                _lvData.Items[index].SubItems[(int)_colIndex.BP_MODE].Text = "AUTO";
            }
            _lvData.Items[index].SubItems[(int)_colIndex.BATTERY].Text = patient.battery_life.ToString();
        }

        private void RemoveInactive() {
            if (_lvData.Items.Count == 0) return;
            // Walking backwards means RemoveAt only shifts rows that have already been checked.
            for (int i = _lvData.Items.Count - 1; i >= 0; i--) {
                if (_mainForm._patientContainer.GetPatientIndexById(_lvData.Items[i].Name.ToCharArray()) == -1) {
                    _lvData.Items.RemoveAt(i);
                }
            }
        }

        private void SortColumn(Object sender, ColumnClickEventArgs e) {
            // The blank trailing header has no cells to sort by.
            if (e.Column >= _strData.Length) {
                return;
            }
            // Clicking the current column flips direction; clicking a new one starts it in NORMAL
            // order.
            if (_col == e.Column) {
                if (_sortOrder == REVERSE) {
                    _sortOrder = NORMAL;
                }
                else {
                    _sortOrder = REVERSE;
                }
            }
            else {
                _col = e.Column;
                _sortOrder = NORMAL;
            }
            _lvData.Sort();
        }

        public void CheckAlarmValuesAll() {
            Patient currentPatient = null;
            int spo2val, hrval, sysval, diaval, rrval, tempval, gcsval, max_val;
            foreach (ListViewItem item in _lvData.Items) {
                // Rows whose patient is no longer in the container are skipped and keep their
                // previous colors.
                if ((currentPatient = _mainForm._patientContainer.GetPatientById(item.Name.ToCharArray())) != null) {
                    _mainForm._alarmHandler.AlarmFromRallenor(currentPatient, out hrval, out spo2val, out sysval, out diaval);
                   // Temperature is scaled by ten before the check, for example 98 becomes 980,
                   // while the null sentinel is passed unscaled.
                   tempval  = _mainForm._alarmHandler.CheckAlarm(AlarmItem.TEMPERATURE, currentPatient.TEMP_VAL == PatientUtil.NULL_TEMP ? 
                        PatientUtil.NULL_TEMP : currentPatient.TEMP_VAL * 10);
                    gcsval = _mainForm._alarmHandler.CheckAlarm(AlarmItem.GCS, currentPatient.GCS_VAL);
                    rrval = _mainForm._alarmHandler.CheckAlarm(AlarmItem.RR, currentPatient.RR_VAL);

                    item.SubItems[(int)_colIndex.SPO2].ForeColor = GetColorFromCode(spo2val);
                    item.SubItems[(int)_colIndex.HR].ForeColor = GetColorFromCode(hrval);
                    item.SubItems[(int)_colIndex.SBP].ForeColor = GetColorFromCode(sysval);
                    item.SubItems[(int)_colIndex.DBP].ForeColor = GetColorFromCode(diaval);
                    item.SubItems[(int)_colIndex.RR].ForeColor = GetColorFromCode(rrval);
                    item.SubItems[(int)_colIndex.TEMP].ForeColor = GetColorFromCode(tempval);
                    item.SubItems[(int)_colIndex.GCS].ForeColor = GetColorFromCode(gcsval);
                    // The single GCS alarm code colors the total and all three component cells.
                    item.SubItems[(int)_colIndex.GCS_E].ForeColor = GetColorFromCode(gcsval);
                    item.SubItems[(int)_colIndex.GCS_V].ForeColor = GetColorFromCode(gcsval);
                    item.SubItems[(int)_colIndex.GCS_M].ForeColor = GetColorFromCode(gcsval);

                    // The row takes the worst of the seven codes; for example codes 1, 1 and 3
                    // give 3, so the row is red.
                    max_val = 0;
                    max_val = Math.Max(max_val, spo2val);
                    max_val = Math.Max(max_val, hrval);
                    max_val = Math.Max(max_val, sysval);
                    max_val = Math.Max(max_val, diaval);
                    max_val = Math.Max(max_val, rrval);
                    max_val = Math.Max(max_val, tempval);
                    max_val = Math.Max(max_val, gcsval);

                    // With per-cell styling on, the item's ForeColor applies to its first cell,
                    // the device ID.
                    item.ForeColor = GetColorFromCode(max_val);
                    
                    
                    //Battery alert
                    if (currentPatient.battery_life < 20) {
                        item.SubItems[(int)_colIndex.BATTERY].ForeColor = Color.Red;
                    }
                    else if (currentPatient.battery_life < 45) {
                        item.SubItems[(int)_colIndex.BATTERY].ForeColor = Color.Yellow;
                    }
                    else {
                        item.SubItems[(int)_colIndex.BATTERY].ForeColor = Color.Lime;
                    }
                }
            }
        }

        /// <summary>
        /// Maps alarm codes 1, 2 and 3 to lime, yellow and red; any other code, zero included,
        /// shows yellow.
        /// </summary>
        private Color GetColorFromCode(int value) {
            switch (value) {
                case 1:
                    return Color.Lime;
                case 2:
                    return Color.Yellow;
                case 3:
                    return Color.Red;
                default:
                    return Color.Yellow;
            }
        }

        #region IComparer Members

        public int Compare(object x, object y) {
            // _col is the clicked column index, one of the fifteen subitems; SortColumn ignores the
            // extra blank header added in InitializeComponents.
            int result = string.Compare(((ListViewItem)x).SubItems[_col].Text, ((ListViewItem)y).SubItems[_col].Text);
            // Negating the result reverses the order without a second comparer.
            if (_sortOrder == REVERSE) {
                result *= -1;
            }

            return result;
        }

        #endregion

        /// <summary>
        /// The first selected row's unique ID is handed to the main form; any exception thrown
        /// while selecting is caught and ignored.
        /// </summary>
        private void ItemClickHandle(Object sender, EventArgs e) {
            try {
                if (_lvData.SelectedIndices.Count > 0) {
                    _mainForm.SelectPatient(_lvData.SelectedItems[0].Name.ToCharArray());
                }
            }
            catch {

            }

        }


        private void InitializeComponents() {
            _lvData = new ListViewOptimized();

            SuspendLayout();
            // Each column starts at 75 pixels and is then fitted to its header text.
            for (int i = 0; i < _strData.Length; i++) {
                _lvData.Columns.Add(_strData[i], 75);
                _lvData.Columns[i].TextAlign = HorizontalAlignment.Center;
                _lvData.Columns[i].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
            }
            // The blank trailing column has no subitems; SortColumn and Compare both stay below
            // it.
            _lvData.Columns.Add("");
            _lvData.Columns[0].Width = 115;

            _lvData.BackColor = Color.Black;
            _lvData.ForeColor = Color.Lime;
            _lvData.View = View.Details;

            _lvData.FullRowSelect = false;
            _lvData.Font = new Font("Arial", 16F, FontStyle.Regular);

            // Assigning this panel as sorter routes every Sort call through Compare.
            _lvData.ListViewItemSorter = this;
            _lvData.ColumnClick += new ColumnClickEventHandler(SortColumn);
            _lvData.DoubleClick += new EventHandler(ItemClickHandle);

            _imageList = new ImageList();
            // The list has no images; the 32-pixel image height sets the row height for the
            // 16-point font.
            _imageList.ImageSize = new Size(1, 32);
            _lvData.SmallImageList = _imageList;
            Controls.Add(_lvData);
            ResumeLayout(false);
            PerformLayout();

            // Hooked after the columns are built, so the initial widths set above don't pass
            // through the minimum check.
            _lvData.ColumnWidthChanged += new ColumnWidthChangedEventHandler(ColumnWidthChange);
        }

        private void ColumnWidthChange(Object sender, ColumnWidthChangedEventArgs e) {
            // Columns can't be narrowed below 28 pixels; the width set here raises the event
            // again, but at 28 the check no longer applies.
            if (_lvData.Columns[e.ColumnIndex].Width < 28) {
                _lvData.Columns[e.ColumnIndex].Width = 28;
            }
        }
    }
}
