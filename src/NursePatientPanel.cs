/*
 * Drives a live patient monitor panel: the panel shows vital-sign labels in a six-column grid and
 * draws three scrolling waveforms (ECG, pleth, resp) through an off-screen bitmap. SetPatient or
 * SetDongle picks the data source and sizes the resp buffer. UpdateValues copies the patient's
 * text values into labels, runs the alarm checks and recolours the labels. ScrollWaveforms is
 * called repeatedly with a sweep fraction; each time the fraction reaches 1 it saves the finished
 * sweep into the lag graphs and reads fresh waveform bytes from the patient file, and from the
 * dongle file when status is not 0. OnResize rebuilds the bitmap and layout, so drawing does
 * nothing until the first resize with a positive width.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorvoTro
{
    class NursePatientPanel : Panel
    {
        private Random rand = new Random();
        private const long classId = 21;

        #region Variables
        /* I/O Variables */
        private Graphics _clientDC;
        /// <summary>
        /// Reads stored records by file handle and sequence number; both WaveformGraphingHandling
        /// and ScrollWaveforms use it to fetch the bytes for the waveforms.
        /// </summary>
        private PatientFileHandling _patientFileHandling;
        /// <summary>
        /// Unpacks those record bytes straight into the graphs' _graphData arrays; passing null for
        /// one array skips that waveform.
        /// </summary>
        private RallenorAdaptor _rallenorAdaptor;
        /* Essential data */
        public Dongle _workingDongle = null;
        public Patient _workingPatient = null;
        /// <summary>
        /// Owner form; CheckAlarmValues reaches the shared alarm handler through it.
        /// </summary>
        public MainForm _mainForm;
        /* Vitals Graph data */
        private GraphData _gEcg;
        /// <summary>
        /// Live graphs: they are filled with new samples at the end of each sweep and drawn
        /// progressively by ScrollWaveforms.
        /// </summary>
        private GraphData _gResp;
        private GraphData _gPleth;
        /* Lag Graph Data */
        private GraphData _gEcgLag;
        /// <summary>
        /// Lag graphs get a copy of the live data just before it is replaced, and their scaled
        /// points are passed to the live graph's Draw on every frame.
        /// </summary>
        private GraphData _gRespLag;
        private GraphData _gPlethLag;
        /* LSI List tooltip window (shows LSI events) */
        private ToolTip _lsiTooltip;
        /* Alarm state values */
        private int _alSpo2;
        /// <summary>
        /// Alarm codes per vital, as returned by the alarm handler; SetAlarmIcon turns 2 into
        /// yellow, 3 into red and anything else into lime, and ResetDisplay sets every one to 1.
        /// </summary>
        private int _alHr;
        private int _alSys;
        private int _alDia;
        private int _alMap;
        private int _alRr;
        private int _alEtco2;
        private int _alTemp;
        private int _alSi;
        private int _alLsi;
        private int _alPp;
        private int _alHrc;
        private int _alHrv;
        private int _alGcs;
        private int _alRts;
        private int _alFts;
        private int _alNibp;
        private int _alRadial;

        /* Layout form controls */
        #region Controls
        #region Vitals Panel
        private Label _lblSpo2;
        private Label _lblHr;
        private Label _lblRr;
        private Label _lblLsi;
        private Label _lblSi;
        private Label _lblEtco2;
        private Label _lblNibp;
        private Label _lblTemp;
        private Label _lblPp;
        private Label _lblRadial;
        private Label _lblHrc;
        private Label _lblHrv;
        private Label _lblGcs;
        private Label _lblRts;
        private Label _lblFts;
        private Label _lblLsiList;
        private Label _lblHrUnits;
        private Label _lblNibpUnits;
        private Label _lblRrUnits;
        private Label _lblEtco2Units;
        private Label _lblTempUnits;
        private Label _lblSpo2Val;
        private Label _lblTempVal;
        private Label _lblSiVal;
        private Label _lblEtco2Val;
        private Label _lblRrVal;
        private Label _lblSysDiaVal;
        private Label _lblHrVal;
        private Label _lblLsiVal;
        private Label _lblGcsVal;
        private Label _lblHfLfVal;
        private Label _lblHrcVal;
        private Label _lblRadialVal;
        private Label _lblPpVal;
        private Label _lblFtsVal;
        private Label _lblRtsVal;
        private Label _lblGcsTime;
        private Label _lblRadialTime;
        private Label _lblLsi1;
        private Label _lblLsi2;
        #endregion
        #region Graphs
        private Label _lblRespHigh;
        private Label _lblRespLow;
        private Label _lblEcgHigh;
        private Label _lblEcgLow;
        private Label _lblPlethHigh;
        private Label _lblPlethLow;
        #endregion
        #endregion

        /* Drawing variables */
        private Bitmap _drawArea;
        /// <summary>
        /// Screen areas of the three waveform strips, recomputed on every layout pass from the
        /// panel size.
        /// </summary>
        private Rectangle _rEcg;
        private Rectangle _rResp;
        private Rectangle _rPleth;
        /// <summary>
        /// Union of the three strips, so each animation frame copies only this region of the bitmap
        /// to the screen.
        /// </summary>
        private Rectangle _rWaveforms;
        /// <summary>
        /// Merged grid cell that holds the LSI list; it is the hit area for clicks and hover, and
        /// the anchor point for the tooltip.
        /// </summary>
        private Rectangle _lsiRect;
        private int[] _ecgWave;
        private int[] _plethWave;
        private int[] _respWave;
        /// <summary>
        /// Set only at the end of the constructor so that OnResize ignores size changes raised
        /// before the graphs exist.
        /// </summary>
        private bool _loaded;
        #endregion

        #region Constructor
        /// <summary>
        /// Labels must exist (InitializeComponent) before events are hooked and before ResetDisplay
        /// writes their text. ResetDisplay runs here before the graphs are created, so only its
        /// label and alarm part takes effect. The resp graphs start at 50 points; SetPatient or
        /// SetDongle may later resize them to 100.
        /// </summary>
        public NursePatientPanel(MainForm mainForm)
        {
            _mainForm = mainForm;
            InitializeComponent();
            // Screen graphics used by Draw to blit the bitmap outside of OnPaint; OnResize
            // replaces it.
            _clientDC = CreateGraphics();
            // Clicks on these labels do not reach OnMouseClick, so they get the same tooltip
            // handler directly.
            _lblLsiList.MouseClick += LsiClick;
            _lblLsi1.MouseClick += LsiClick;
            _lblLsi2.MouseClick += LsiClick;
            _lsiTooltip = new ToolTip();
            _lsiRect = new Rectangle();
            _lblEcgHigh.Visible = false;
            _lblEcgLow.Visible = false;
            _lblPlethHigh.Visible = false;
            _lblPlethLow.Visible = false;
            _lblRespHigh.Visible = false;
            _lblRespLow.Visible = false;
            // With UserPaint and AllPaintingInWmPaint, OnPaint paints the whole surface from
            // _drawArea and the background is not erased separately.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            UpdateStyles();
            _patientFileHandling = new PatientFileHandling();
            _rallenorAdaptor = new RallenorAdaptor();
            _ecgWave = new int[1150];
            _respWave = new int[50];
            _plethWave = new int[375];

            ResetDisplay();

            _gEcg = new GraphData(1150, 10, 0, Color.PaleGreen);
            _gPleth = new GraphData(375, 10, 0, Color.DeepSkyBlue);
            _gResp = new GraphData(50, 10, 0, Color.Orange);
            // Interpolation is turned on only for resp, which has far fewer points than the other
            // two graphs.
            _gResp.SetInterpolate(true);
            _gEcg.SetScaleMin(true);
            _gResp.SetScaleMin(true);
            _gPleth.SetScaleMin(true);

            _gEcgLag = new GraphData(1150, 10, 0, Color.PaleGreen);
            _gPlethLag = new GraphData(375, 10, 0, Color.DeepSkyBlue);
            _gRespLag = new GraphData(50, 10, 0, Color.Orange);
            _gRespLag.SetInterpolate(true);
            _gEcgLag.SetScaleMin(true);
            _gRespLag.SetScaleMin(true);
            _gPlethLag.SetScaleMin(true);

            _loaded = true;
        }

        /// <summary>
        /// Releases the screen graphics from CreateGraphics, ignoring any exception raised during
        /// finalization.
        /// </summary>
        ~NursePatientPanel()
        {
            if (_clientDC != null)
            {
                try
                {
                    _clientDC.Dispose();
                }
                catch { }
            }
        }
        #endregion


        #region Instance Methods

        protected override void Dispose(bool disposing)
        {
            if(_lsiTooltip != null)
                _lsiTooltip.Dispose();
        }

        /// <summary>
        /// Splits the panel into six equal columns (p4) and divides the top 70% into three rows
        /// (p5). The bottom band starts at p1 and is cut into three strips of height p2. Example at
        /// 1152x891: p4=192, p1=623, p5=207, p2=89. Each label is centred in its column, so HR goes
        /// at x = 96 - width/2. The ECG strip is (15,623,1122,84), pleth starts at 712 and resp at
        /// 801.
        /// </summary>
        public void UpdateControlLocations()
        {
            int p4 = Size.Width / 6;
            int p5 = (Size.Height * 70 / 100) / 3;
            int p1 = (Size.Height * 70 / 100);
            int p2 = (Size.Height * 30 / 300);

            /* Vitals and labels */
            _lblHr.Location = new Point(p4 / 2 - _lblHr.Width / 2, 0);
            _lblSpo2.Location = new Point(p4 / 2 - _lblSpo2.Width / 2, p5);
            _lblNibp.Location = new Point(p4 / 2 - _lblNibp.Width / 2, p5 * 2);
            _lblRr.Location = new Point(p4 + p4 / 2 - _lblRr.Width / 2, 0);
            _lblEtco2.Location = new Point(p4 + p4 / 2 - _lblEtco2.Width / 2, p5);
            _lblTemp.Location = new Point(p4 + p4 / 2 - _lblTemp.Width / 2, p5 * 2);
            _lblSi.Location = new Point(p4 * 2 + p4 / 2 - _lblSi.Width / 2, 0);
            _lblPp.Location = new Point(p4 * 2 + p4 / 2 - _lblPp.Width / 2, p5);
            _lblRadial.Location = new Point(p4 * 3 + p4 / 2 - _lblRadial.Width / 2, 0);
            _lblGcs.Location = new Point(p4 * 3 + p4 / 2 - _lblGcs.Width / 2, p5);
            _lblRts.Location = new Point(p4 * 4 + p4 / 2 - _lblRts.Width / 2, 0);
            _lblHrc.Location = new Point(p4 * 4 + p4 / 2 - _lblHrc.Width / 2, p5);
            _lblFts.Location = new Point(p4 * 5 + p4 / 2 - _lblFts.Width / 2, 0);
            _lblHrv.Location = new Point(p4 * 5 + p4 / 2 - _lblHrv.Width / 2, p5);

            _lblLsiList.Location = new Point(p4 * 2 + p4 / 2 - _lblLsiList.Width / 2, p5 * 2);
            _lblLsi.Location = new Point(p4 * 5 + p4 / 2 - _lblLsi.Width / 2, p5 * 2);

            // Unit labels sit 5 pixels up into the bottom of the caption above them, so the
            // caption labels have to be placed first.
            _lblHrUnits.Location = new Point(p4 / 2 - _lblHrUnits.Width / 2, _lblHr.Location.Y + _lblHr.Size.Height - 5);
            _lblNibpUnits.Location = new Point(p4 / 2 - _lblNibpUnits.Width / 2, _lblNibp.Location.Y + _lblNibp.Size.Height - 5);
            _lblRrUnits.Location = new Point(p4 + p4 / 2 - _lblRrUnits.Width / 2, _lblRr.Location.Y + _lblRr.Size.Height - 5);
            _lblEtco2Units.Location = new Point(p4 + p4 / 2 - _lblEtco2Units.Width / 2, _lblEtco2.Location.Y + _lblEtco2.Size.Height - 5);
            _lblTempUnits.Location = new Point(p4 + p4 / 2 - _lblTempUnits.Width / 2, _lblTemp.Location.Y + _lblTemp.Size.Height - 5);

            /* Vitals Values */
            _lblHrVal.Location = new Point(p4 / 2 - _lblHrVal.Width / 2, p5 / 2);
            _lblSpo2Val.Location = new Point(p4 / 2 - _lblSpo2Val.Width / 2, p5 + p5 / 2);
            _lblSysDiaVal.Location = new Point(p4 / 2 - _lblSysDiaVal.Width / 2, p5 * 2 + p5 / 2);
            _lblRrVal.Location = new Point(p4 + p4 / 2 - _lblRrVal.Width / 2, p5 / 2);
            _lblEtco2Val.Location = new Point(p4 + p4 / 2 - _lblEtco2Val.Width / 2, p5 + p5 / 2);
            _lblTempVal.Location = new Point(p4 + p4 / 2 - _lblTempVal.Width / 2, p5 * 2 + p5 / 2);
            _lblSiVal.Location = new Point(p4 * 2 + p4 / 2 - _lblSiVal.Width / 2, p5 / 2);
            _lblPpVal.Location = new Point(p4 * 2 + p4 / 2 - _lblPpVal.Width / 2, p5 + p5 / 2);
            _lblRadialVal.Location = new Point(p4 * 3 + p4 / 2 - _lblRadialVal.Width / 2, p5 / 2);
            _lblGcsVal.Location = new Point(p4 * 3 + p4 / 2 - _lblGcsVal.Width / 2, p5 + p5 / 2);
            _lblRtsVal.Location = new Point(p4 * 4 + p4 / 2 - _lblRtsVal.Width / 2, p5 / 2);
            _lblHrcVal.Location = new Point(p4 * 4 + p4 / 2 - _lblHrcVal.Width / 2, p5 + p5 / 2);
            _lblFtsVal.Location = new Point(p4 * 5 + p4 / 2 - _lblFtsVal.Width / 2, p5 / 2);
            _lblHfLfVal.Location = new Point(p4 * 5 + p4 / 2 - _lblHfLfVal.Width / 2, p5 + p5 / 2);
            _lblLsiVal.Location = new Point(p4 * 5 + p4 / 2 - _lblLsiVal.Width / 2, p5 * 2 + p5 / 2);

            // Time labels hang under the value labels, so the values must be positioned before
            // these lines run.
            _lblGcsTime.Location = new Point(p4 * 3 + p4 / 2 - _lblGcsTime.Width / 2, _lblGcsVal.Bottom - 5);
            _lblRadialTime.Location = new Point(p4 * 3 + p4 / 2 - _lblRadialTime.Width / 2, _lblRadialVal.Bottom - 5);

            // The two latest LSI entries line up with the LSI caption, at one third and two thirds
            // of the way down the third row.
            _lblLsi1.Location = new Point(_lblLsiList.Left, p5 * 2 + p5 / 3);
            _lblLsi2.Location = new Point(_lblLsiList.Left, p5 * 2 + p5 * 2 / 3);

            /* Graph Labels */
            _lblEcgHigh.Location = new Point(5, p1);
            _lblEcgLow.Location = new Point(5, p1 + p2 - 10);
            _lblPlethHigh.Location = new Point(5, p1 + p2);
            _lblPlethLow.Location = new Point(5, p1 + p2 * 2 - 10);
            _lblRespHigh.Location = new Point(5, p1 + p2 * 2);
            _lblRespLow.Location = new Point(5, p1 + p2 * 3 - 10);

            // Strips are inset 15 pixels on each side and are 5 pixels shorter than p2, which
            // leaves a gap between the ECG, pleth and resp rows.
            _rEcg = new Rectangle(15, p1, Width - 30, p2 - 5);
            _rPleth = new Rectangle(15, _lblPlethHigh.Location.Y, Width - 30, p2 - 5);
            _rResp = new Rectangle(15, _lblRespHigh.Location.Y, Width - 30, p2 - 5);

            // create a rect between ecg high and resp low
            _rWaveforms = new Rectangle(_rEcg.Left, _rEcg.Top, _rResp.Width, _rResp.Bottom - _rEcg.Top);

            // Matches the grid cell that DrawBackground leaves open: columns 2 and 3 of the third
            // row. At 1152x891 this is (384,414,384,207).
            _lsiRect = new Rectangle(p4 * 2, p5 * 2, p4 * 2, p5);

            // Redraws the grid into the bitmap after each layout pass, so the lines follow the new
            // size.
            DrawBackground();
        }


        /// <summary>
        /// Choosing the dongle and sizing the resp buffer come before the patient check, so the
        /// arrays match before any extraction. The display is cleared and refilled only when a
        /// different patient reference arrives; passing the same patient again changes nothing
        /// except dongle-related sizing.
        /// </summary>
        public void SetPatient(Patient patient, Dongle dongle)
        {
            if (_workingDongle != dongle)
                _workingDongle = dongle;

            // if history file data nwas opened, check the number of waves on the dongle
            if (_workingDongle != null && _workingDongle.status == 1 && _respWave.Length != 100)
                _respWave = new int[100];
            else if (_workingDongle == null || (_workingDongle.status == 0 && _respWave.Length != 50))
                _respWave = new int[50];

            // Both resp graphs are resized together, which keeps the live and lag arrays the same
            // length for QueueGraphDataArray.
            if (_gResp._graphData.Length != _respWave.Length)
            {
                _gResp.SetDataSize(_respWave.Length);
                _gRespLag.SetDataSize(_respWave.Length);
            }

            if (_workingPatient != patient)
            {
                _workingPatient = patient;
                ResetDisplay();
                // Runs after ResetDisplay so that the new values overwrite the cleared
                // placeholders.
                UpdateValues();
                WaveformGraphingHandling();
            }
        }

        /// <summary>
        /// Applies the same dongle and resp-size rules as SetPatient, without touching the patient
        /// or the labels.
        /// </summary>
        public void SetDongle(Dongle dongle)
        {
            if (_workingDongle != dongle)
                _workingDongle = dongle;

            // if history file data nwas opened, check the number of waves on the dongle
            if (_workingDongle != null && _workingDongle.status == 1 && _respWave.Length != 100)
                _respWave = new int[100];
            else if (_workingDongle == null || (_workingDongle.status == 0 && _respWave.Length != 50))
                _respWave = new int[50];

            if (_gResp._graphData.Length != _respWave.Length)
            {
                _gResp.SetDataSize(_respWave.Length);
                _gRespLag.SetDataSize(_respWave.Length);
            }
        }

        /// <summary>
        /// Layout is suspended while many label texts change, then UpdateControlLocations
        /// re-centres the labels for their new widths before the layout resumes.
        /// </summary>
        public void UpdateValues()
        {
            SuspendLayout();

            if (_workingPatient != null)
            {
                string lsi1 = null, lsi2 = null;

                _lblSpo2Val.Text = _workingPatient.SPO2;
                _lblTempVal.Text = _workingPatient.TEMP;
                _lblSiVal.Text = _workingPatient.SI;
                _lblSysDiaVal.Text = (string.Format("{0}/{1}", _workingPatient.SYS, _workingPatient.DIA));
                _lblHrVal.Text = _workingPatient.HR;
                _lblLsiVal.Text = _workingPatient.LSI;
                _lblGcsVal.Text = _workingPatient.GCS;
                _lblHfLfVal.Text = _workingPatient.HFLF;
                _lblHrcVal.Text = _workingPatient.HRC;
                _lblRadialVal.Text = _workingPatient.RADIAL;
                _lblPpVal.Text = _workingPatient.PP;
                _lblFtsVal.Text = _workingPatient.FTS;
                _lblRtsVal.Text = _workingPatient.RTS;
                _lblGcsTime.Text = _workingPatient.GCS_TIME;
                _lblRadialTime.Text = _workingPatient.RADIAL_TIME;
                // Values from the dongle replace the patient's RR and EtCO2 whenever a dongle with
                // a status other than 0 is attached, and CheckAlarmValues uses the same rule.
                if (_workingDongle == null || _workingDongle.status == 0)
                {
                    _lblRrVal.Text = _workingPatient.RR;
                    _lblEtco2Val.Text = _workingPatient.ETCO2;
                }
                else
                {
                    _lblRrVal.Text = _workingDongle.RR;
                    _lblEtco2Val.Text = _workingDongle.ETCO2;
                }

                // find the last two LSI events for the patient
                for (int i = 9; i >= 0; i--)
                {
                    if (_workingPatient != null && _workingPatient.lsi_record[i].LSIID != 255)
                    {
                        if (lsi1 == null)
                            lsi1 = string.Format("{0}) {1}", i + 1, _workingPatient.lsi_record[i].GetStringById(_workingPatient.lsi_record[i].LSIID));
                        else if (lsi2 == null)
                            lsi2 = string.Format("{0}) {1}", i + 1, _workingPatient.lsi_record[i].GetStringById(_workingPatient.lsi_record[i].LSIID));
                    }
                }

                if (lsi1 != null)
                    _lblLsi1.Text = lsi1;
                else
                    _lblLsi1.Text = "--";

                if (lsi2 != null)
                    _lblLsi2.Text = lsi2;
                else
                    _lblLsi2.Text = "--";

                // send values to alarm handler
                CheckAlarmValues();
            }
            else
            {
                _lblSpo2Val.Text = "--";
                _lblTempVal.Text = "--";
                _lblSiVal.Text = "--";
                _lblEtco2Val.Text = "--";
                _lblRrVal.Text = "--";
                _lblSysDiaVal.Text = "--";
                _lblHrVal.Text = "--";
                _lblLsiVal.Text = "--";
                _lblGcsVal.Text = "--";
                _lblHfLfVal.Text = "--";
                _lblHrcVal.Text = "--";
                _lblRadialVal.Text = "--";
                _lblPpVal.Text = "--";
                _lblFtsVal.Text = "--";
                _lblRtsVal.Text = "--";
                _lblGcsTime.Text = "--:--:--";
                _lblRadialTime.Text = "--:--:--";
                _lblLsi1.Text = "--";
                _lblLsi2.Text = "--";

                // clear waveworms
                _gEcg.ClearData();
                _gResp.ClearData();
                _gPleth.ClearData();

                UpdateWaveforms(false);
            }

            UpdateControlLocations();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Each graph gets its screen rectangle, then its min/max, then its scaled points, and
        /// scaling depends on the two steps before it. The lag graphs are rescaled only on request,
        /// which happens at sweep end and on resize.
        /// </summary>
        public void UpdateWaveforms(bool updateLag)
        {
            _gEcg.SetLocation(_rEcg);
            _gEcg.SetMinMax();
            _gEcg.ScaleGraph();
            _gPleth.SetLocation(_rPleth);
            _gPleth.SetMinMax();
            _gPleth.ScaleGraph();
            _gResp.SetLocation(_rResp);
            _gResp.SetMinMax();
            _gResp.ScaleGraph();

            if (updateLag)
            {
                _gEcgLag.SetLocation(_rEcg);
                _gEcgLag.SetMinMax();
                _gEcgLag.ScaleGraph();
                _gPlethLag.SetLocation(_rPleth);
                _gPlethLag.SetMinMax();
                _gPlethLag.ScaleGraph();
                _gRespLag.SetLocation(_rResp);
                _gRespLag.SetMinMax();
                _gRespLag.ScaleGraph();
            }
        }

        /// <summary>
        /// HR, SpO2, systolic and diastolic codes come back in one call through out parameters.
        /// Every other vital is checked on its own numeric value.
        /// </summary>
        public void CheckAlarmValues()
        {
            _mainForm._alarmHandler.AlarmFromRallenor(_workingPatient, out _alHr, out _alSpo2, out _alSys, out _alDia);
            // Temperature is multiplied by 10 before the check, so 37 is passed as 370. A value of
            // -1 is passed through unchanged, so it does not become -10.
            _alTemp = _mainForm._alarmHandler.CheckAlarm(AlarmItem.TEMPERATURE, _workingPatient.TEMP_VAL == -1 ? _workingPatient.TEMP_VAL : _workingPatient.TEMP_VAL * 10);
            _alSi = _mainForm._alarmHandler.CheckAlarm(AlarmItem.SI, _workingPatient.SI_VAL);
            _alLsi = _mainForm._alarmHandler.CheckAlarm(AlarmItem.LSI, _workingPatient.LSI_VAL);
            _alPp = _mainForm._alarmHandler.CheckAlarm(AlarmItem.PP, _workingPatient.PP_VAL);
            _alHrc = _mainForm._alarmHandler.CheckAlarm(AlarmItem.HRC, _workingPatient.HRC_VAL);
            _alHrv = _mainForm._alarmHandler.CheckAlarm(AlarmItem.HRV, _workingPatient.HFLF_VAL);
            _alGcs = _mainForm._alarmHandler.CheckAlarm(AlarmItem.GCS, _workingPatient.GCS_VAL);
            _alRts = _mainForm._alarmHandler.CheckAlarm(AlarmItem.RTS, _workingPatient.RTS_VAL);
            _alFts = _mainForm._alarmHandler.CheckAlarm(AlarmItem.FTS, _workingPatient.FTS_VAL);
            _alRadial = _mainForm._alarmHandler.CheckAlarm(AlarmItem.RADIAL, _workingPatient.RADIAL_VAL);

            if (_workingDongle == null || _workingDongle.status == 0)
            {
                _alRr = _mainForm._alarmHandler.CheckAlarm(AlarmItem.RR, _workingPatient.RR_VAL);
                _alEtco2 = _mainForm._alarmHandler.CheckAlarm(AlarmItem.ETCO2, _workingPatient.ETCO2_VAL);
            }
            else
            {
                _alRr = _mainForm._alarmHandler.CheckAlarm(AlarmItem.RR, _workingDongle.RR_VAL);
                _alEtco2 = _mainForm._alarmHandler.CheckAlarm(AlarmItem.ETCO2, _workingDongle.ETCO2_VAL);
            }

            // Blood pressure labels show the worse of the two codes. Example: systolic 3 and
            // diastolic 2 give 3, which shows as red.
            _alNibp = Math.Max(_alSys, _alDia);

            ProcessColorCodes();
        }

        /// <summary>
        /// Every call passes a null PictureBox, so only the text colour of each label group
        /// changes.
        /// </summary>
        public void ProcessColorCodes()
        {
            SetAlarmIcon(null, _alSpo2, new Control[] { _lblSpo2, _lblSpo2Val });
            SetAlarmIcon(null, _alHr, new Control[] { _lblHr, _lblHrVal, _lblHrUnits });
            SetAlarmIcon(null, _alRr, new Control[] { _lblRr, _lblRrVal, _lblRrUnits });
            SetAlarmIcon(null, _alEtco2, new Control[] { _lblEtco2, _lblEtco2Val, _lblEtco2Units });
            SetAlarmIcon(null, _alTemp, new Control[] { _lblTemp, _lblTempUnits, _lblTempVal });
            SetAlarmIcon(null, _alSi, new Control[] { _lblSi, _lblSiVal });
            SetAlarmIcon(null, _alLsi, new Control[] { _lblLsi, _lblLsiVal });
            SetAlarmIcon(null, _alHrc, new Control[] { _lblHrc, _lblHrcVal });
            SetAlarmIcon(null, _alHrv, new Control[] { _lblHrv, _lblHfLfVal });
            SetAlarmIcon(null, _alNibp, new Control[] { _lblNibp, _lblNibpUnits, _lblSysDiaVal });
            SetAlarmIcon(null, _alGcs, new Control[] { _lblGcs, _lblGcsTime, _lblGcsVal });
            SetAlarmIcon(null, _alFts, new Control[] { _lblFts, _lblFtsVal });
            SetAlarmIcon(null, _alRts, new Control[] { _lblRts, _lblRtsVal });
            SetAlarmIcon(null, _alPp, new Control[] { _lblPp, _lblPpVal });
            SetAlarmIcon(null, _alRadial, new Control[] { _lblRadial, _lblRadialTime, _lblRadialVal });
        }

        /// <summary>
        /// Picks an image and a colour from the code: 2 gives yellow, 3 gives red, and 1, 4 and any
        /// other value keep lime. The image is set only when pb is not null. Every control in the
        /// array gets the same colour.
        /// </summary>
        public void SetAlarmIcon(PictureBox pb, int code, Control[] colors)
        {
            Color color = Color.Lime;

            switch (code)
            {
                case 1:
                    if (pb != null)
                        pb.Image = Properties.Resources.alarm;
                    break;
                case 2:
                    if (pb != null)
                        pb.Image = Properties.Resources.alarm2;
                    color = Color.Yellow;
                    break;
                case 3:
                    if (pb != null)
                        pb.Image = Properties.Resources.alarm3;
                    color = Color.Red;
                    break;
                case 4:
                    if (pb != null)
                        pb.Image = Properties.Resources.alarm5;
                    break;
                default:
                    if (pb != null)
                        pb.Image = Properties.Resources.alarm;
                    break;
            }

            for (int i = 0; i < colors.Length; i++)
                colors[i].ForeColor = color;
        }

        /// <summary>
        /// Fills all three live graphs from the patient file only, including resp, whatever the
        /// dongle state is. SetPatient uses it to show waveforms for a new patient at once.
        /// </summary>
        public void WaveformGraphingHandling()
        {
            if (_workingPatient != null)
            {
                // The read starts at data_sequence_number - 4 with a length argument of 5; for
                // sequence 100 the read starts at 96.
                byte[] data = _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle, _workingPatient.data_sequence_number - 4, 5);
                _rallenorAdaptor.ExtractWaveforms(_gEcg._graphData, _gResp._graphData, _gPleth._graphData, data);
            }
        }

        /// <summary>
        /// Method will draw Draws the waveforms that scroll across the screen's center waveforms section.
        /// The waveform is drawn on the displayBuffer and then drawn to the panel.
        /// </summary>
        public void ScrollWaveforms(float percent)
        {
            // Each live graph draws up to the sweep fraction and is given its lag graph's scaled
            // points, then only the waveform region is copied to the screen.
            _gEcg.Draw(_drawArea, percent, _gEcgLag._scaledGraph);
            _gPleth.Draw(_drawArea, percent, _gPlethLag._scaledGraph);
            _gResp.Draw(_drawArea, percent, _gRespLag._scaledGraph);
            Draw(_rWaveforms);

            // A fraction of exactly 1 marks the end of a sweep, and only then is new data loaded.
            if (percent == 1)
            {
                byte[] data = _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle, _workingPatient.data_sequence_number - 4, 5);
                // Finished sweep data is copied into the lag graphs before extraction overwrites
                // the live arrays; reversing this order would lose the previous sweep.
                _gEcgLag.QueueGraphDataArray(_gEcg._graphData);
                _gPlethLag.QueueGraphDataArray(_gPleth._graphData);
                _gRespLag.QueueGraphDataArray(_gResp._graphData);

                // The resp size may have changed through SetDongle during the sweep, so both resp
                // graphs are resized before new data is written.
                if (_gResp._graphData.Length != _respWave.Length)
                {
                    _gResp.SetDataSize(_respWave.Length);
                    _gRespLag.SetDataSize(_respWave.Length);
                }

                if (_workingDongle == null || _workingDongle.status == 0)
                    _rallenorAdaptor.ExtractWaveforms(_gEcg._graphData, _gResp._graphData, _gPleth._graphData, data);
                else
                {
                    // first, extract radial, plethysmogram, and ecg waveforms
                    int dataSequnceNumber = _workingDongle.data_sequence_number - 4;

                    // The patient record still supplies ECG and pleth. Null for resp leaves that
                    // array for the dongle extraction that follows.
                    _rallenorAdaptor.ExtractWaveforms(_gEcg._graphData, null, _gPleth._graphData, data); // extract waveforms, skip extracting resp waveform

                    // second, extract respiration waveform
                    data = _patientFileHandling.ReadDongleData(_workingDongle.data_file_handle, dataSequnceNumber, 5);
                    _rallenorAdaptor.ExtractDongleWaveform(_gResp._graphData, data);
                }

                // Rescales live and lag graphs together so the next sweep draws both against fresh
                // min/max values.
                UpdateWaveforms(true);
            }
        }

        /// <summary>
        /// Draws the grid dividers into the bitmap using the same column and row sizes as
        /// UpdateControlLocations. Returns early before the first resize has created _drawArea. The
        /// lines at 3·p4 and 4·p4 stop at two rows, which leaves the third-row cell across columns
        /// 2 and 3 open for the LSI list (_lsiRect).
        /// </summary>
        public void DrawBackground()
        {
            int p4 = Size.Width / 6;
            int p5 = (Size.Height * 70 / 100) / 3;
            int p1 = (Size.Height * 70 / 100);
            int p2 = (Size.Height * 30 / 300);

            // create graphics object
            if (_drawArea == null)
                return;
            Graphics g = Graphics.FromImage(_drawArea);

            using (Pen p = new Pen(Color.FromArgb(0, 0, 60), 2))
            {
                g.DrawLine(p, new Point(p4, 0), new Point(p4, p5 * 3));
                g.DrawLine(p, new Point(p4, 0), new Point(p4, p5 * 3));
                g.DrawLine(p, new Point(p4 * 2, 0), new Point(p4 * 2, p5 * 3));
                g.DrawLine(p, new Point(p4 * 3, 0), new Point(p4 * 3, p5 * 2));
                g.DrawLine(p, new Point(p4 * 4, 0), new Point(p4 * 4, p5 * 2));
                g.DrawLine(p, new Point(p4 * 5, 0), new Point(p4 * 5, p5 * 3));
                g.DrawLine(p, new Point(0, p5), new Point(p4 * 6, p5));
                g.DrawLine(p, new Point(0, p5 * 2), new Point(p4 * 6, p5 * 2));
                g.DrawLine(p, new Point(0, p5 * 3), new Point(p4 * 6, p5 * 3));
            }

            g.Dispose();
        }

        /// <summary>
        /// Copies the whole bitmap to the screen at the origin, skipping the copy when there is no
        /// bitmap, no screen graphics or a zero height.
        /// </summary>
        public void Draw()
        {
            if (_clientDC != null && _drawArea != null)
            {
                if (_drawArea.Size.Height > 0)
                {
                    _clientDC.DrawImageUnscaled(_drawArea, 0, 0);
                }
            }
        }

        /// <summary>
        /// Copies only the given rectangle from the bitmap to the same position on screen;
        /// ScrollWaveforms uses it for the waveform region every frame.
        /// </summary>
        private void Draw(Rectangle rect)
        {
            if (_clientDC != null && _drawArea != null)
            {
                if (_drawArea.Size.Height > 0)
                {
                    _clientDC.DrawImage(_drawArea, rect.Left, rect.Top, rect, GraphicsUnit.Pixel);
                }
            }
        }
        #endregion


        #region Overriden Events

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_drawArea != null)
                e.Graphics.DrawImageUnscaled(_drawArea, 0, 0);
            e.Graphics.Dispose();
        }

        /// <summary>
        /// A new screen graphics object and a new black bitmap sized to the panel replace the old
        /// ones. Then follow layout (which redraws the grid), a full rescale and a full blit. The
        /// guard skips zero width and any resize fired during construction, when the graphs are
        /// still null.
        /// </summary>
        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);

            if (Width > 0 && _loaded)
            {
                if(_clientDC != null)
                    _clientDC.Dispose();
                _clientDC = CreateGraphics();
                if (_drawArea != null)
                    _drawArea.Dispose();
                _drawArea = new Bitmap(Width, Height);
                Graphics g = Graphics.FromImage(_drawArea);
                g.Clear(Color.Black);
                g.Dispose();
                UpdateControlLocations();
                UpdateWaveforms(true);
                Draw();
            }

        }

        /// <summary>
        /// The graph part runs only once graphs and bitmap both exist. The graphs are cleared with
        /// -1 and rescaled, and the live ones are drawn. Labels go back to placeholders, and every
        /// alarm code returns to 1, which shows as lime.
        /// </summary>
        public void ResetDisplay()
        {
            if (_gEcg != null && _gPleth != null && _gResp != null && _drawArea != null)
            {
                _gEcg.ClearData(-1);
                _gResp.ClearData(-1);
                _gPleth.ClearData(-1);

                _gEcgLag.ClearData(-1);
                _gRespLag.ClearData(-1);
                _gPlethLag.ClearData(-1);

                _gEcg.SetMinMax();
                _gResp.SetMinMax();
                _gPleth.SetMinMax();
                _gEcg.ScaleGraph();
                _gResp.ScaleGraph();
                _gPleth.ScaleGraph();

                // Lag graphs are rescaled without SetMinMax, unlike the live graphs above.
                _gEcgLag.ScaleGraph();
                _gRespLag.ScaleGraph();
                _gPlethLag.ScaleGraph();

                _gEcg.Draw(_drawArea);
                _gPleth.Draw(_drawArea);
                _gResp.Draw(_drawArea);
                Draw();
            }

            SuspendLayout();
            _lblSpo2Val.Text = "--";
            _lblTempVal.Text = "--";
            _lblSiVal.Text = "--";
            _lblEtco2Val.Text = "--";
            _lblRrVal.Text = "--";
            _lblSysDiaVal.Text = "--/--";
            _lblHrVal.Text = "--";
            _lblLsiVal.Text = "--";
            _lblGcsVal.Text = "--";
            _lblHfLfVal.Text = "--";
            _lblHrcVal.Text = "--";
            _lblRadialVal.Text = "--";
            _lblPpVal.Text = "--";
            _lblFtsVal.Text = "--";
            _lblRtsVal.Text = "--";
            _lblGcsTime.Text = "--:--:--";
            _lblRadialTime.Text = "--:--:--";

            _lblRespLow.Text = "--";
            _lblEcgHigh.Text = "--";
            _lblEcgLow.Text = "--";
            _lblPlethHigh.Text = "--";
            _lblPlethLow.Text = "--";
            _lblRespHigh.Text = "--";
            _lblLsi1.Text = "--";
            _lblLsi2.Text = "--";

            // Reset alarm values
            _alSpo2 = 1;
            _alHr = 1;
            _alSys = 1;
            _alDia = 1;
            _alMap = 1;
            _alRr = 1;
            _alEtco2 = 1;
            _alTemp = 1;
            _alSi = 1;
            _alLsi = 1;
            _alPp = 1;
            _alHrc = 1;
            _alHrv = 1;
            _alGcs = 1;
            _alRts = 1;
            _alFts = 1;
            _alNibp = 1;
            _alRadial = 1;
            ProcessColorCodes();

            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        #region LSI Tooltip Events
        /// <summary>
        /// Lists every slot 0 to 9 whose LSIID is not 255, in ascending order, as "n) hh:mm:ss
        /// text" with a 12-hour clock. The tooltip shows at the top-left corner of _lsiRect; with
        /// no patient nothing happens.
        /// </summary>
        private void LsiClick(object sender, MouseEventArgs e)
        {
            if (_workingPatient != null)
            {
                string lsilist = "";

                for (int i = 0; i < 10; i++)
                {
                    if (_workingPatient.lsi_record[i].LSIID != 255)
                        lsilist += string.Format("{0}) {1:hh:mm:ss} {2}\n", i + 1, _workingPatient.lsi_record[i].TIMESTAMP, _workingPatient.lsi_record[i].GetStringById(_workingPatient.lsi_record[i].LSIID));
                }

                _lsiTooltip.ShowAlways = true;
                _lsiTooltip.Active = true;
                _lsiTooltip.Show(lsilist, this, new Point(_lsiRect.Left, _lsiRect.Top));
            }
        }
        /// <summary>
        /// Handles clicks on bare panel area inside _lsiRect and builds the same list as LsiClick;
        /// clicks on the labels themselves go to LsiClick.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (_workingPatient != null && _lsiRect.Contains(e.Location))
            {
                string lsilist = "";

                for (int i = 0; i < 10; i++)
                {
                    if (_workingPatient.lsi_record[i].LSIID != 255)
                        lsilist += string.Format("{0}) {1:hh:mm:ss} {2}\n", i + 1, _workingPatient.lsi_record[i].TIMESTAMP, _workingPatient.lsi_record[i].GetStringById(_workingPatient.lsi_record[i].LSIID));
                }

                _lsiTooltip.ShowAlways = true;
                _lsiTooltip.Active = true;
                _lsiTooltip.Show(lsilist, this, new Point(_lsiRect.Left, _lsiRect.Top));
            }

            base.OnMouseClick(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Moving outside the LSI cell deactivates the tooltip, so it stays up only while the
            // pointer is over the list.
            if (_lsiTooltip != null && _lsiTooltip.Active && !_lsiRect.Contains(e.Location))
            {
                _lsiTooltip.Active = false;
            }

            // The caption is highlighted with a translucent white only when the pointer is inside
            // the cell and slot 0 holds an entry; otherwise it goes back to black.
            if (_lsiRect.Contains(e.Location) && _workingPatient != null && _workingPatient.lsi_record[0].LSIID != 255)
                _lblLsiList.BackColor = Color.FromArgb(50, 255, 255, 255);
            else
                _lblLsiList.BackColor = Color.Black;

            base.OnMouseMove(e);
        }
        #endregion

        /* Boring Generated Code */
        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            /* Initialize form */
            this._lblLsiList = new System.Windows.Forms.Label();
            this._lblSpo2 = new System.Windows.Forms.Label();
            this._lblHr = new System.Windows.Forms.Label();
            this._lblRr = new System.Windows.Forms.Label();
            this._lblLsi = new System.Windows.Forms.Label();
            this._lblSi = new System.Windows.Forms.Label();
            this._lblEtco2 = new System.Windows.Forms.Label();
            this._lblNibp = new System.Windows.Forms.Label();
            this._lblHrUnits = new System.Windows.Forms.Label();
            this._lblNibpUnits = new System.Windows.Forms.Label();
            this._lblRrUnits = new System.Windows.Forms.Label();
            this._lblEtco2Units = new System.Windows.Forms.Label();
            this._lblTemp = new System.Windows.Forms.Label();
            this._lblTempUnits = new System.Windows.Forms.Label();
            this._lblSpo2Val = new System.Windows.Forms.Label();
            this._lblTempVal = new System.Windows.Forms.Label();
            this._lblSiVal = new System.Windows.Forms.Label();
            this._lblEtco2Val = new System.Windows.Forms.Label();
            this._lblRrVal = new System.Windows.Forms.Label();
            this._lblSysDiaVal = new System.Windows.Forms.Label();
            this._lblHrVal = new System.Windows.Forms.Label();
            this._lblLsiVal = new System.Windows.Forms.Label();
            this._lblPp = new System.Windows.Forms.Label();
            this._lblRadial = new System.Windows.Forms.Label();
            this._lblHrc = new System.Windows.Forms.Label();
            this._lblHrv = new System.Windows.Forms.Label();
            this._lblGcs = new System.Windows.Forms.Label();
            this._lblRts = new System.Windows.Forms.Label();
            this._lblFts = new System.Windows.Forms.Label();
            this._lblGcsVal = new System.Windows.Forms.Label();
            this._lblGcsTime = new System.Windows.Forms.Label();
            this._lblRadialTime = new System.Windows.Forms.Label();
            this._lblHfLfVal = new System.Windows.Forms.Label();
            this._lblHrcVal = new System.Windows.Forms.Label();
            this._lblRadialVal = new System.Windows.Forms.Label();
            this._lblPpVal = new System.Windows.Forms.Label();
            this._lblFtsVal = new System.Windows.Forms.Label();
            this._lblRtsVal = new System.Windows.Forms.Label();
            this._lblLsi1 = new System.Windows.Forms.Label();
            this._lblRespLow = new System.Windows.Forms.Label();
            this._lblEcgHigh = new System.Windows.Forms.Label();
            this._lblEcgLow = new System.Windows.Forms.Label();
            this._lblPlethHigh = new System.Windows.Forms.Label();
            this._lblPlethLow = new System.Windows.Forms.Label();
            this._lblRespHigh = new System.Windows.Forms.Label();
            this._lblLsi2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _lblSpo2
            // 
            this._lblSpo2.AutoSize = true;
            this._lblSpo2.BackColor = System.Drawing.Color.Black;
            this._lblSpo2.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblSpo2.ForeColor = System.Drawing.Color.Lime;
            this._lblSpo2.Location = new System.Drawing.Point(426, 58);
            this._lblSpo2.Name = "_lblSpo2";
            this._lblSpo2.Size = new System.Drawing.Size(107, 31);
            this._lblSpo2.TabIndex = 1;
            this._lblSpo2.Text = "SpO2%";
            // 
            // _lblHr
            // 
            this._lblHr.AutoSize = true;
            this._lblHr.BackColor = System.Drawing.Color.Black;
            this._lblHr.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblHr.ForeColor = System.Drawing.Color.Lime;
            this._lblHr.Location = new System.Drawing.Point(426, 97);
            this._lblHr.Name = "_lblHr";
            this._lblHr.Size = new System.Drawing.Size(54, 31);
            this._lblHr.TabIndex = 2;
            this._lblHr.Text = "HR";
            // 
            // _lblRr
            // 
            this._lblRr.AutoSize = true;
            this._lblRr.BackColor = System.Drawing.Color.Black;
            this._lblRr.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblRr.ForeColor = System.Drawing.Color.Lime;
            this._lblRr.Location = new System.Drawing.Point(426, 247);
            this._lblRr.Name = "_lblRr";
            this._lblRr.Size = new System.Drawing.Size(54, 31);
            this._lblRr.TabIndex = 3;
            this._lblRr.Text = "RR";
            // 
            // _lblLsi
            // 
            this._lblLsi.AutoSize = true;
            this._lblLsi.BackColor = System.Drawing.Color.Black;
            this._lblLsi.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblLsi.ForeColor = System.Drawing.Color.Lime;
            this._lblLsi.Location = new System.Drawing.Point(426, 499);
            this._lblLsi.Name = "_lblLsi";
            this._lblLsi.Size = new System.Drawing.Size(79, 31);
            this._lblLsi.TabIndex = 6;
            this._lblLsi.Text = "LSI%";
            // 
            // _lblSi
            // 
            this._lblSi.AutoSize = true;
            this._lblSi.BackColor = System.Drawing.Color.Black;
            this._lblSi.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblSi.ForeColor = System.Drawing.Color.Lime;
            this._lblSi.Location = new System.Drawing.Point(426, 373);
            this._lblSi.Name = "_lblSi";
            this._lblSi.Size = new System.Drawing.Size(40, 31);
            this._lblSi.TabIndex = 5;
            this._lblSi.Text = "SI";
            // 
            // _lblEtco2
            // 
            this._lblEtco2.AutoSize = true;
            this._lblEtco2.BackColor = System.Drawing.Color.Black;
            this._lblEtco2.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblEtco2.ForeColor = System.Drawing.Color.Lime;
            this._lblEtco2.Location = new System.Drawing.Point(426, 310);
            this._lblEtco2.Name = "_lblEtco2";
            this._lblEtco2.Size = new System.Drawing.Size(96, 31);
            this._lblEtco2.TabIndex = 8;
            this._lblEtco2.Text = "EtCO2";
            // 
            // _lblNibp
            // 
            this._lblNibp.AutoSize = true;
            this._lblNibp.BackColor = System.Drawing.Color.Black;
            this._lblNibp.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblNibp.ForeColor = System.Drawing.Color.Lime;
            this._lblNibp.Location = new System.Drawing.Point(426, 172);
            this._lblNibp.Name = "_lblNibp";
            this._lblNibp.Size = new System.Drawing.Size(78, 31);
            this._lblNibp.TabIndex = 7;
            this._lblNibp.Text = "NIBP";
            // 
            // _lblHrUnits
            // 
            this._lblHrUnits.AutoSize = true;
            this._lblHrUnits.BackColor = System.Drawing.Color.Black;
            this._lblHrUnits.Font = new System.Drawing.Font("Arial Black", 8F, System.Drawing.FontStyle.Bold);
            this._lblHrUnits.ForeColor = System.Drawing.Color.Lime;
            this._lblHrUnits.Location = new System.Drawing.Point(429, 128);
            this._lblHrUnits.Name = "_lblHrUnits";
            this._lblHrUnits.Size = new System.Drawing.Size(47, 17);
            this._lblHrUnits.TabIndex = 9;
            this._lblHrUnits.Text = "(BPM)";
            // 
            // _lblNibpUnits
            // 
            this._lblNibpUnits.AutoSize = true;
            this._lblNibpUnits.BackColor = System.Drawing.Color.Black;
            this._lblNibpUnits.Font = new System.Drawing.Font("Arial Black", 8F, System.Drawing.FontStyle.Bold);
            this._lblNibpUnits.ForeColor = System.Drawing.Color.Lime;
            this._lblNibpUnits.Location = new System.Drawing.Point(433, 203);
            this._lblNibpUnits.Name = "_lblNibpUnits";
            this._lblNibpUnits.Size = new System.Drawing.Size(58, 17);
            this._lblNibpUnits.TabIndex = 10;
            this._lblNibpUnits.Text = "(mmHg)";
            // 
            // _lblRrUnits
            // 
            this._lblRrUnits.AutoSize = true;
            this._lblRrUnits.BackColor = System.Drawing.Color.Black;
            this._lblRrUnits.Font = new System.Drawing.Font("Arial Black", 8F, System.Drawing.FontStyle.Bold);
            this._lblRrUnits.ForeColor = System.Drawing.Color.Lime;
            this._lblRrUnits.Location = new System.Drawing.Point(429, 278);
            this._lblRrUnits.Name = "_lblRrUnits";
            this._lblRrUnits.Size = new System.Drawing.Size(92, 17);
            this._lblRrUnits.TabIndex = 11;
            this._lblRrUnits.Text = "(breaths/min)";
            // 
            // _lblEtco2Units
            // 
            this._lblEtco2Units.AutoSize = true;
            this._lblEtco2Units.BackColor = System.Drawing.Color.Black;
            this._lblEtco2Units.Font = new System.Drawing.Font("Arial Black", 8F, System.Drawing.FontStyle.Bold);
            this._lblEtco2Units.ForeColor = System.Drawing.Color.Lime;
            this._lblEtco2Units.Location = new System.Drawing.Point(433, 341);
            this._lblEtco2Units.Name = "_lblEtco2Units";
            this._lblEtco2Units.Size = new System.Drawing.Size(58, 17);
            this._lblEtco2Units.TabIndex = 12;
            this._lblEtco2Units.Text = "(mmHg)";
            // 
            // _lblTemp
            // 
            this._lblTemp.AutoSize = true;
            this._lblTemp.BackColor = System.Drawing.Color.Black;
            this._lblTemp.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblTemp.ForeColor = System.Drawing.Color.Lime;
            this._lblTemp.Location = new System.Drawing.Point(426, 436);
            this._lblTemp.Name = "_lblTemp";
            this._lblTemp.Size = new System.Drawing.Size(89, 31);
            this._lblTemp.TabIndex = 13;
            this._lblTemp.Text = "TEMP";
            // 
            // _lblTempUnits
            // 
            this._lblTempUnits.AutoSize = true;
            this._lblTempUnits.BackColor = System.Drawing.Color.Black;
            this._lblTempUnits.Font = new System.Drawing.Font("Arial Black", 8F, System.Drawing.FontStyle.Bold);
            this._lblTempUnits.ForeColor = System.Drawing.Color.Lime;
            this._lblTempUnits.Location = new System.Drawing.Point(435, 467);
            this._lblTempUnits.Name = "label1";
            this._lblTempUnits.Size = new System.Drawing.Size(31, 17);
            this._lblTempUnits.TabIndex = 14;
            this._lblTempUnits.Text = "(˚F)";
            // 
            // _lblSpo2Val
            // 
            this._lblSpo2Val.AutoSize = true;
            this._lblSpo2Val.BackColor = System.Drawing.Color.Black;
            this._lblSpo2Val.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblSpo2Val.ForeColor = System.Drawing.Color.Lime;
            this._lblSpo2Val.Location = new System.Drawing.Point(552, 58);
            this._lblSpo2Val.Name = "_lblSpo2Val";
            this._lblSpo2Val.Size = new System.Drawing.Size(29, 31);
            this._lblSpo2Val.TabIndex = 15;
            this._lblSpo2Val.Text = "0";
            // 
            // _lblTempVal
            // 
            this._lblTempVal.AutoSize = true;
            this._lblTempVal.BackColor = System.Drawing.Color.Black;
            this._lblTempVal.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblTempVal.ForeColor = System.Drawing.Color.Lime;
            this._lblTempVal.Location = new System.Drawing.Point(552, 436);
            this._lblTempVal.Name = "_lblTempVal";
            this._lblTempVal.Size = new System.Drawing.Size(29, 31);
            this._lblTempVal.TabIndex = 16;
            this._lblTempVal.Text = "0";
            // 
            // _lblSiVal
            // 
            this._lblSiVal.AutoSize = true;
            this._lblSiVal.BackColor = System.Drawing.Color.Black;
            this._lblSiVal.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblSiVal.ForeColor = System.Drawing.Color.Lime;
            this._lblSiVal.Location = new System.Drawing.Point(552, 373);
            this._lblSiVal.Name = "_lblSiVal";
            this._lblSiVal.Size = new System.Drawing.Size(29, 31);
            this._lblSiVal.TabIndex = 17;
            this._lblSiVal.Text = "0";
            // 
            // _lblEtco2Val
            // 
            this._lblEtco2Val.AutoSize = true;
            this._lblEtco2Val.BackColor = System.Drawing.Color.Black;
            this._lblEtco2Val.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblEtco2Val.ForeColor = System.Drawing.Color.Lime;
            this._lblEtco2Val.Location = new System.Drawing.Point(552, 310);
            this._lblEtco2Val.Name = "_lblEtco2Val";
            this._lblEtco2Val.Size = new System.Drawing.Size(29, 31);
            this._lblEtco2Val.TabIndex = 18;
            this._lblEtco2Val.Text = "0";
            // 
            // _lblRrVal
            // 
            this._lblRrVal.AutoSize = true;
            this._lblRrVal.BackColor = System.Drawing.Color.Black;
            this._lblRrVal.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblRrVal.ForeColor = System.Drawing.Color.Lime;
            this._lblRrVal.Location = new System.Drawing.Point(552, 247);
            this._lblRrVal.Name = "_lblRrVal";
            this._lblRrVal.Size = new System.Drawing.Size(29, 31);
            this._lblRrVal.TabIndex = 19;
            this._lblRrVal.Text = "0";
            // 
            // _lblSysDiaVal
            // 
            this._lblSysDiaVal.AutoSize = true;
            this._lblSysDiaVal.BackColor = System.Drawing.Color.Black;
            this._lblSysDiaVal.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblSysDiaVal.ForeColor = System.Drawing.Color.Lime;
            this._lblSysDiaVal.Location = new System.Drawing.Point(552, 141);
            this._lblSysDiaVal.Name = "_lblSysVal";
            this._lblSysDiaVal.Size = new System.Drawing.Size(29, 31);
            this._lblSysDiaVal.TabIndex = 21;
            this._lblSysDiaVal.Text = "0";
            // 
            // _lblHrVal
            // 
            this._lblHrVal.AutoSize = true;
            this._lblHrVal.BackColor = System.Drawing.Color.Black;
            this._lblHrVal.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblHrVal.ForeColor = System.Drawing.Color.Lime;
            this._lblHrVal.Location = new System.Drawing.Point(552, 97);
            this._lblHrVal.Name = "_lblHrVal";
            this._lblHrVal.Size = new System.Drawing.Size(29, 31);
            this._lblHrVal.TabIndex = 23;
            this._lblHrVal.Text = "0";
            // 
            // _lblLsiVal
            // 
            this._lblLsiVal.AutoSize = true;
            this._lblLsiVal.BackColor = System.Drawing.Color.Black;
            this._lblLsiVal.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblLsiVal.ForeColor = System.Drawing.Color.Lime;
            this._lblLsiVal.Location = new System.Drawing.Point(552, 499);
            this._lblLsiVal.Name = "_lblLsiVal";
            this._lblLsiVal.Size = new System.Drawing.Size(29, 31);
            this._lblLsiVal.TabIndex = 24;
            this._lblLsiVal.Text = "0";
            // 
            // _lblPp
            // 
            this._lblPp.AutoSize = true;
            this._lblPp.BackColor = System.Drawing.Color.Black;
            this._lblPp.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblPp.ForeColor = System.Drawing.Color.Lime;
            this._lblPp.Location = new System.Drawing.Point(594, 558);
            this._lblPp.Name = "_lblPp";
            this._lblPp.Size = new System.Drawing.Size(50, 31);
            this._lblPp.TabIndex = 25;
            this._lblPp.Text = "PP";
            // 
            // _lblRadial
            // 
            this._lblRadial.AutoSize = true;
            this._lblRadial.BackColor = System.Drawing.Color.Black;
            this._lblRadial.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblRadial.ForeColor = System.Drawing.Color.Lime;
            this._lblRadial.Location = new System.Drawing.Point(679, 558);
            this._lblRadial.Name = "_lblRadial";
            this._lblRadial.Size = new System.Drawing.Size(91, 31);
            this._lblRadial.TabIndex = 26;
            this._lblRadial.Text = "Radial";
            // 
            // _lblHrc
            // 
            this._lblHrc.AutoSize = true;
            this._lblHrc.BackColor = System.Drawing.Color.Black;
            this._lblHrc.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblHrc.ForeColor = System.Drawing.Color.Lime;
            this._lblHrc.Location = new System.Drawing.Point(803, 558);
            this._lblHrc.Name = "_lblHrc";
            this._lblHrc.Size = new System.Drawing.Size(74, 31);
            this._lblHrc.TabIndex = 27;
            this._lblHrc.Text = "HRC";
            // 
            // _lblHrv
            // 
            this._lblHrv.AutoSize = true;
            this._lblHrv.BackColor = System.Drawing.Color.Black;
            this._lblHrv.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblHrv.ForeColor = System.Drawing.Color.Lime;
            this._lblHrv.Location = new System.Drawing.Point(905, 558);
            this._lblHrv.Name = "_lblHrv";
            this._lblHrv.Size = new System.Drawing.Size(72, 31);
            this._lblHrv.TabIndex = 28;
            this._lblHrv.Text = "HRV";
            // 
            // _lblGcs
            // 
            this._lblGcs.AutoSize = true;
            this._lblGcs.BackColor = System.Drawing.Color.Black;
            this._lblGcs.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblGcs.ForeColor = System.Drawing.Color.Lime;
            this._lblGcs.Location = new System.Drawing.Point(635, 684);
            this._lblGcs.Name = "_lblGcs";
            this._lblGcs.Size = new System.Drawing.Size(73, 31);
            this._lblGcs.TabIndex = 29;
            this._lblGcs.Text = "GCS";
            // 
            // _lblRts
            // 
            this._lblRts.AutoSize = true;
            this._lblRts.BackColor = System.Drawing.Color.Black;
            this._lblRts.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblRts.ForeColor = System.Drawing.Color.Lime;
            this._lblRts.Location = new System.Drawing.Point(808, 684);
            this._lblRts.Name = "_lblRts";
            this._lblRts.Size = new System.Drawing.Size(69, 31);
            this._lblRts.TabIndex = 30;
            this._lblRts.Text = "RTS";
            // 
            // _lblFts
            // 
            this._lblFts.AutoSize = true;
            this._lblFts.BackColor = System.Drawing.Color.Black;
            this._lblFts.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblFts.ForeColor = System.Drawing.Color.Lime;
            this._lblFts.Location = new System.Drawing.Point(911, 684);
            this._lblFts.Name = "_lblFts";
            this._lblFts.Size = new System.Drawing.Size(66, 31);
            this._lblFts.TabIndex = 31;
            this._lblFts.Text = "FTS";
            // 
            // _lblLsiList
            // 
            this._lblLsiList.AutoSize = true;
            this._lblLsiList.BackColor = System.Drawing.Color.Black;
            this._lblLsiList.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblLsiList.ForeColor = System.Drawing.Color.Yellow;
            this._lblLsiList.Location = new System.Drawing.Point(803, 558);
            this._lblLsiList.Name = "_lblLsiList";
            this._lblLsiList.Size = new System.Drawing.Size(74, 31);
            this._lblLsiList.TabIndex = 27;
            this._lblLsiList.Text = "Lsi List";
            // 
            // _lblGcsVal
            // 
            this._lblGcsVal.AutoSize = true;
            this._lblGcsVal.BackColor = System.Drawing.Color.Black;
            this._lblGcsVal.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblGcsVal.ForeColor = System.Drawing.Color.Lime;
            this._lblGcsVal.Location = new System.Drawing.Point(565, 756);
            this._lblGcsVal.Name = "_lblGcsVal";
            this._lblGcsVal.Size = new System.Drawing.Size(29, 31);
            this._lblGcsVal.TabIndex = 32;
            this._lblGcsVal.Text = "0";
            // 
            // _lblGcsTime
            // 
            this._lblGcsTime.AutoSize = true;
            this._lblGcsTime.BackColor = System.Drawing.Color.Black;
            this._lblGcsTime.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblGcsTime.ForeColor = System.Drawing.Color.Lime;
            this._lblGcsTime.Location = new System.Drawing.Point(524, 725);
            this._lblGcsTime.Name = "_lblGcsTime";
            this._lblGcsTime.Size = new System.Drawing.Size(120, 31);
            this._lblGcsTime.TabIndex = 33;
            this._lblGcsTime.Text = "12:00:00";
            // 
            // _lblRadialTime
            // 
            this._lblRadialTime.AutoSize = true;
            this._lblRadialTime.BackColor = System.Drawing.Color.Black;
            this._lblRadialTime.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblRadialTime.ForeColor = System.Drawing.Color.Lime;
            this._lblRadialTime.Location = new System.Drawing.Point(670, 639);
            this._lblRadialTime.Name = "_lblRadialTime";
            this._lblRadialTime.Size = new System.Drawing.Size(120, 31);
            this._lblRadialTime.TabIndex = 34;
            this._lblRadialTime.Text = "12:00:00";
            // 
            // _lblHfLfVal
            // 
            this._lblHfLfVal.AutoSize = true;
            this._lblHfLfVal.BackColor = System.Drawing.Color.Black;
            this._lblHfLfVal.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblHfLfVal.ForeColor = System.Drawing.Color.Lime;
            this._lblHfLfVal.Location = new System.Drawing.Point(948, 647);
            this._lblHfLfVal.Name = "_lblHfLfVal";
            this._lblHfLfVal.Size = new System.Drawing.Size(29, 31);
            this._lblHfLfVal.TabIndex = 35;
            this._lblHfLfVal.Text = "0";
            // 
            // _lblHrcVal
            // 
            this._lblHrcVal.AutoSize = true;
            this._lblHrcVal.BackColor = System.Drawing.Color.Black;
            this._lblHrcVal.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblHrcVal.ForeColor = System.Drawing.Color.Lime;
            this._lblHrcVal.Location = new System.Drawing.Point(823, 608);
            this._lblHrcVal.Name = "_lblHrcVal";
            this._lblHrcVal.Size = new System.Drawing.Size(29, 31);
            this._lblHrcVal.TabIndex = 38;
            this._lblHrcVal.Text = "0";
            // 
            // _lblRadialVal
            // 
            this._lblRadialVal.AutoSize = true;
            this._lblRadialVal.BackColor = System.Drawing.Color.Black;
            this._lblRadialVal.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblRadialVal.ForeColor = System.Drawing.Color.Lime;
            this._lblRadialVal.Location = new System.Drawing.Point(707, 608);
            this._lblRadialVal.Name = "_lblRadialVal";
            this._lblRadialVal.Size = new System.Drawing.Size(29, 31);
            this._lblRadialVal.TabIndex = 39;
            this._lblRadialVal.Text = "0";
            // 
            // _lblPpVal
            // 
            this._lblPpVal.AutoSize = true;
            this._lblPpVal.BackColor = System.Drawing.Color.Black;
            this._lblPpVal.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblPpVal.ForeColor = System.Drawing.Color.Lime;
            this._lblPpVal.Location = new System.Drawing.Point(604, 608);
            this._lblPpVal.Name = "_lblPpVal";
            this._lblPpVal.Size = new System.Drawing.Size(29, 31);
            this._lblPpVal.TabIndex = 40;
            this._lblPpVal.Text = "0";
            // 
            // _lblFtsVal
            // 
            this._lblFtsVal.AutoSize = true;
            this._lblFtsVal.BackColor = System.Drawing.Color.Black;
            this._lblFtsVal.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblFtsVal.ForeColor = System.Drawing.Color.Lime;
            this._lblFtsVal.Location = new System.Drawing.Point(926, 745);
            this._lblFtsVal.Name = "_lblFtsVal";
            this._lblFtsVal.Size = new System.Drawing.Size(29, 31);
            this._lblFtsVal.TabIndex = 41;
            this._lblFtsVal.Text = "0";
            // 
            // _lblRtsVal
            // 
            this._lblRtsVal.AutoSize = true;
            this._lblRtsVal.BackColor = System.Drawing.Color.Black;
            this._lblRtsVal.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold);
            this._lblRtsVal.ForeColor = System.Drawing.Color.Lime;
            this._lblRtsVal.Location = new System.Drawing.Point(823, 745);
            this._lblRtsVal.Name = "_lblRtsVal";
            this._lblRtsVal.Size = new System.Drawing.Size(29, 31);
            this._lblRtsVal.TabIndex = 42;
            this._lblRtsVal.Text = "0";
            // 
            // _lblLsi1
            // 
            this._lblLsi1.AutoSize = true;
            this._lblLsi1.Font = new System.Drawing.Font("Arial Black", 10F, System.Drawing.FontStyle.Bold);
            this._lblLsi1.ForeColor = System.Drawing.Color.Yellow;
            this._lblLsi1.Location = new System.Drawing.Point(64, 635);
            this._lblLsi1.Name = "_lblLsi1";
            this._lblLsi1.Size = new System.Drawing.Size(67, 29);
            this._lblLsi1.TabIndex = 87;
            this._lblLsi1.Text = "LSI 1";
            // 
            // _lblRespLow
            // 
            this._lblRespLow.AutoSize = true;
            this._lblRespLow.BackColor = System.Drawing.Color.Black;
            this._lblRespLow.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRespLow.ForeColor = System.Drawing.Color.White;
            this._lblRespLow.Location = new System.Drawing.Point(645, 443);
            this._lblRespLow.Name = "_lblRespLow";
            this._lblRespLow.Size = new System.Drawing.Size(31, 14);
            this._lblRespLow.TabIndex = 94;
            this._lblRespLow.Text = "1024";
            // 
            // _lblEcgHigh
            // 
            this._lblEcgHigh.AutoSize = true;
            this._lblEcgHigh.BackColor = System.Drawing.Color.Black;
            this._lblEcgHigh.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblEcgHigh.ForeColor = System.Drawing.Color.White;
            this._lblEcgHigh.Location = new System.Drawing.Point(645, 70);
            this._lblEcgHigh.Name = "_lblEcgHigh";
            this._lblEcgHigh.Size = new System.Drawing.Size(31, 14);
            this._lblEcgHigh.TabIndex = 95;
            this._lblEcgHigh.Text = "1024";
            // 
            // _lblEcgLow
            // 
            this._lblEcgLow.AutoSize = true;
            this._lblEcgLow.BackColor = System.Drawing.Color.Black;
            this._lblEcgLow.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblEcgLow.ForeColor = System.Drawing.Color.White;
            this._lblEcgLow.Location = new System.Drawing.Point(645, 155);
            this._lblEcgLow.Name = "_lblEcgLow";
            this._lblEcgLow.Size = new System.Drawing.Size(31, 14);
            this._lblEcgLow.TabIndex = 96;
            this._lblEcgLow.Text = "1024";
            // 
            // _lblPlethHigh
            // 
            this._lblPlethHigh.AutoSize = true;
            this._lblPlethHigh.BackColor = System.Drawing.Color.Black;
            this._lblPlethHigh.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPlethHigh.ForeColor = System.Drawing.Color.White;
            this._lblPlethHigh.Location = new System.Drawing.Point(645, 203);
            this._lblPlethHigh.Name = "_lblPlethHigh";
            this._lblPlethHigh.Size = new System.Drawing.Size(31, 14);
            this._lblPlethHigh.TabIndex = 97;
            this._lblPlethHigh.Text = "1024";
            // 
            // _lblPlethLow
            // 
            this._lblPlethLow.AutoSize = true;
            this._lblPlethLow.BackColor = System.Drawing.Color.Black;
            this._lblPlethLow.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPlethLow.ForeColor = System.Drawing.Color.White;
            this._lblPlethLow.Location = new System.Drawing.Point(645, 295);
            this._lblPlethLow.Name = "_lblPlethLow";
            this._lblPlethLow.Size = new System.Drawing.Size(31, 14);
            this._lblPlethLow.TabIndex = 98;
            this._lblPlethLow.Text = "1024";
            // 
            // _lblRespHigh
            // 
            this._lblRespHigh.AutoSize = true;
            this._lblRespHigh.BackColor = System.Drawing.Color.Black;
            this._lblRespHigh.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRespHigh.ForeColor = System.Drawing.Color.White;
            this._lblRespHigh.Location = new System.Drawing.Point(645, 349);
            this._lblRespHigh.Name = "_lblRespHigh";
            this._lblRespHigh.Size = new System.Drawing.Size(31, 14);
            this._lblRespHigh.TabIndex = 99;
            this._lblRespHigh.Text = "1024";
            // 
            // _lblLsi2
            // 
            this._lblLsi2.AutoSize = true;
            this._lblLsi2.Font = new System.Drawing.Font("Arial Black", 10F, System.Drawing.FontStyle.Bold);
            this._lblLsi2.ForeColor = System.Drawing.Color.Yellow;
            this._lblLsi2.Location = new System.Drawing.Point(190, 635);
            this._lblLsi2.Name = "_lblLsi2";
            this._lblLsi2.Size = new System.Drawing.Size(67, 29);
            this._lblLsi2.TabIndex = 116;
            this._lblLsi2.Text = "LSI 2";
            // 
            // NursePatientPanel
            // 
            this.BackColor = System.Drawing.SystemColors.WindowText;
            this.ClientSize = new System.Drawing.Size(1152, 891);
            this.Controls.Add(this._lblLsi2);
            this.Controls.Add(this._lblRespHigh);
            this.Controls.Add(this._lblPlethLow);
            this.Controls.Add(this._lblPlethHigh);
            this.Controls.Add(this._lblEcgLow);
            this.Controls.Add(this._lblEcgHigh);
            this.Controls.Add(this._lblRespLow);
            this.Controls.Add(this._lblLsi1);
            this.Controls.Add(this._lblRtsVal);
            this.Controls.Add(this._lblFtsVal);
            this.Controls.Add(this._lblPpVal);
            this.Controls.Add(this._lblRadialVal);
            this.Controls.Add(this._lblHrcVal);
            this.Controls.Add(this._lblHfLfVal);
            this.Controls.Add(this._lblGcsVal);
            this.Controls.Add(this._lblFts);
            this.Controls.Add(this._lblRts);
            this.Controls.Add(this._lblGcs);
            this.Controls.Add(this._lblHrv);
            this.Controls.Add(this._lblHrc);
            this.Controls.Add(this._lblRadial);
            this.Controls.Add(this._lblPp);
            this.Controls.Add(this._lblLsiVal);
            this.Controls.Add(this._lblHrVal);
            this.Controls.Add(this._lblRrVal);
            this.Controls.Add(this._lblEtco2Val);
            this.Controls.Add(this._lblSiVal);
            this.Controls.Add(this._lblTempVal);
            this.Controls.Add(this._lblSpo2Val);
            this.Controls.Add(this._lblTempUnits);
            this.Controls.Add(this._lblTemp);
            this.Controls.Add(this._lblEtco2Units);
            this.Controls.Add(this._lblRrUnits);
            this.Controls.Add(this._lblNibpUnits);
            this.Controls.Add(this._lblHrUnits);
            this.Controls.Add(this._lblEtco2);
            this.Controls.Add(this._lblNibp);
            this.Controls.Add(this._lblLsi);
            this.Controls.Add(this._lblSi);
            this.Controls.Add(this._lblRr);
            this.Controls.Add(this._lblHr);
            this.Controls.Add(this._lblSpo2);
            this.Controls.Add(this._lblLsiList);
            this.Controls.Add(this._lblSysDiaVal);
            this.Name = "TraumaBayPanel";
            this.Text = "Radial";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
