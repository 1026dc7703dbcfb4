/*
 * Renders a vital-signs panel: ECG, pleth and respiration waveforms plus trend graphs drawn into
 * an off-screen bitmap that Draw outputs. The constructor builds graph buffers, timers and
 * handlers, then starts a 30 ms timer. Its GraphicsHandling tick rebuilds the buffer on resize,
 * redraws the background when flagged, and services reload requests from the waveform and trend
 * scroll bars. While waveform playback is off, it also animates the live sweep and reads a record
 * whenever the patient's sequence number moves. SetPatient and SetDongle pick the data source and
 * respiration buffer length, and SetTime labels sequence numbers as h:mm:ss.
 */
using System;
using System.Drawing;
using System.Drawing.Configuration;
using System.Windows.Forms;

namespace TorvoTro
{
    partial class VitalPanel : IPanelOptimized
    {
        private const long classId = 43;

        #region Control Variables
        /// <summary>
        /// Screen Graphics for the control; the constructor and the resize path recreate it, and
        /// the finalizer disposes it.
        /// </summary>
        private Graphics _clientDC;
        /// <summary>
        /// Back buffer that every graph draws into; it is replaced at the control's size whenever
        /// the two sizes differ, and each new one is cleared to black.
        /// </summary>
        private Bitmap _drawArea;

        private PatientFileHandling _patientFileHandling;
        private RallenorAdaptor _rallenorAdaptor;

        /// <summary>
        /// Set by SetPatient; the live read path is skipped while it is null.
        /// </summary>
        public Patient _workingPatient;
        /// <summary>
        /// Null or a dongle whose status decides whether respiration comes from the patient record
        /// or from the dongle's own file.
        /// </summary>
        public Dongle _workingDongle;

        public MainForm _mainForm;

        private ToolTip _lsiToolTip;

        /// <summary>
        /// Waveform graphs whose _graphData arrays the adaptor's extract calls fill in place before
        /// each draw.
        /// </summary>
        private GraphData _gEcg, _gResp, _gPleth;
        /// <summary>
        /// Trend graphs, all refilled by one ExtractMaxTrendValues call when a trend reload is
        /// requested; _gNibp carries a second series in _lowGraphData.
        /// </summary>
        private GraphData _gSpo2, _gHr, _gNibp, _gRr, _gEtco2, _gTemp, _gSi, _gLsi;

        private int _alSpo2, _alHr, _alSys, _alDia, _alMap, _alRr, _alEtco2, _alTemp, _alSi, _alLsi, _alPp, _alHrc, _alHrv, _alGcs, _alRts, _alFts, _alNibp, _alRadial;
        private int _arSpo2, _arHr, _arNibp, _arRr, _arEtco2, _arTemp, _arSi, _arLsi;

        private int _graphView = 4;

        private TrendLogic _trendLogic;
        /// <summary>
        /// The Value of each bar picks the record read during a scroll-driven reload; both bars
        /// share the same Scroll and ValueChanged handlers.
        /// </summary>
        private HScrollBar _sbTrend, _sbWaveform;

        private PictureBox _pbLsiLA;
        private PictureBox _pbLsiRA;

        /// <summary>
        /// Playback timers, created disabled at 5 s and sharing TimerHandling; while _tmrWaveform
        /// is enabled the live sweep and live reads in GraphicsHandling are skipped.
        /// </summary>
        private System.Windows.Forms.Timer _tmrWaveform, _tmrTrend;

        /// <summary>
        /// _graphicsTimer drives GraphicsHandling every 30 ms; Dispose stops all three.
        /// </summary>
        private System.Windows.Forms.Timer _updateTimer, _scrollTimer, _graphicsTimer;

        private Rectangle _rEcg, _rPleth, _rResp, _trendRect;
        private Rectangle _rSpo2, _rHr, _rNibp, _rRr, _rEtco2, _rTemp, _rSi, _rLsi;
        private Rectangle _rArrowTrends, _rCenterVitals, _rLowRightVitals, _rLsiList, _rWaveforms;
        private Rectangle _rPp, _rRadial, _rHrc, _rHrv, _rGcs, _rRts, _rFts;
        private Rectangle[] _lsiRects;

        /// <summary>
        /// Last waveform and trend sequence numbers loaded; the live path compares _lastDsn with
        /// the patient's data_sequence_number to decide whether a new record must be read.
        /// </summary>
        private int _lastDsn, _lastTrendDsn;
        /// <summary>
        /// Its length (50 or 100) sets the size of _gResp's data in SetPatient, SetDongle and
        /// before each live read.
        /// </summary>
        private int[] _respWave;

        /// <summary>
        /// Set only at the end of the constructor, so a resize seen before then skips axis and
        /// graph recalculation.
        /// </summary>
        private bool loaded;
        #endregion

        private AlarmFrm alarmForm;

        #region Control Functions

        /// <summary>
        /// Later steps read this.Width, this.Height, label colors and picture boxes, so they rely
        /// on InitializeComponents having run first; the graphics timer is started before
        /// ResetDisplay and before loaded is set.
        /// </summary>
        public VitalPanel(MainForm mainForm)
        {
            _mainForm = mainForm;


            InitializeComponents();


            // Premultiplied 32-bit ARGB buffer matching the control's size at construction.
            _drawArea = new Bitmap(this.Width, this.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

            _clientDC = this.CreateGraphics();
            // The screen HDC is held only long enough to create a compatible memory DC, then
            // released, because the Graphics object cannot draw while its HDC is held.
            pTarget = _clientDC.GetHdc();
            if (pSource != IntPtr.Zero)
                _clientDC.ReleaseHdc(pSource);
            pSource = Win32Support.CreateCompatibleDC(pTarget);
            _clientDC.ReleaseHdc(pTarget);


            // All alarm picture boxes share one click handler.
            _pbSiAlarm.Click += new EventHandler(AlarmClickHandling);
            _pbEtco2Alarm.Click += new EventHandler(AlarmClickHandling);
            _pbRrAlarm.Click += new EventHandler(AlarmClickHandling);
            _pbDiaAlarm.Click += new EventHandler(AlarmClickHandling);
            _pbHrAlarm.Click += new EventHandler(AlarmClickHandling);
            _pbSpo2Alarm.Click += new EventHandler(AlarmClickHandling);
            _pbGcsAlarm.Click += new EventHandler(AlarmClickHandling);
            _pbMapAlarm.Click += new EventHandler(AlarmClickHandling);
            _pbSysAlarm.Click += new EventHandler(AlarmClickHandling);
            _pbHrcAlarm.Click += new EventHandler(AlarmClickHandling);
            _pbPpAlarm.Click += new EventHandler(AlarmClickHandling);
            _pbHrvAlarm.Click += new EventHandler(AlarmClickHandling);
            _pbLsiAlarm.Click += new EventHandler(AlarmClickHandling);
            _pbTempAlarm.Click += new EventHandler(AlarmClickHandling);


            _lsiRects = new Rectangle[10];
            _lsiRects.Initialize();
            _lsiToolTip = new ToolTip();

            _pbLsiLA.Visible = false;
            _pbLsiRA.Visible = false;
            
            // UserPaint with AllPaintingInWmPaint makes the control paint itself and skip the
            // separate background erase, so the buffered frame is not preceded by a blank erase.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            this.UpdateStyles();

            _trendLogic = new TrendLogic();

            _gSpo2 = new GraphData(512, 10, -1, System.Drawing.Color.Gray);

            _tmrWaveform = new System.Windows.Forms.Timer();
            _tmrTrend = new System.Windows.Forms.Timer();

            // Both playback timers start off, so the live sweep in GraphicsHandling runs from the
            // first tick.
            _tmrWaveform.Enabled = false;
            _tmrTrend.Enabled = false;

            _tmrWaveform.Interval = 5000;
            _tmrTrend.Interval = 5000;

            _tmrWaveform.Tick += new EventHandler(TimerHandling);
            _tmrTrend.Tick += new EventHandler(TimerHandling);

            _sbWaveform.Scroll += new ScrollEventHandler(ScrollBarHandling);
            _sbWaveform.ValueChanged += new EventHandler(WaveformGraphingHandling);

            _sbTrend.Scroll += new ScrollEventHandler(ScrollBarHandling);
            _sbTrend.ValueChanged += new EventHandler(WaveformGraphingHandling);

            // An arrow click or a page click both move the trend position by 10.
            _sbTrend.SmallChange = 10;
            _sbTrend.LargeChange = 10;


            _patientFileHandling = new PatientFileHandling();
            _rallenorAdaptor = new RallenorAdaptor();


            _gEcg = new GraphData(1150, 100, -5000, 0, 500, _lblEcg.ForeColor);
            _gPleth = new GraphData(375, 100, -5000, _lblPleth.ForeColor);
            _gResp = new GraphData(50, 100, -5000, _lblResp.ForeColor);
            // Starts at 50 entries, the length used when there is no dongle.
            _respWave = new int[50];

            _gSpo2 = new GraphData(180, 10, -1, System.Drawing.Color.Gray);
            _gHr = new GraphData(180, 10, -1, System.Drawing.Color.Gray);
            _gNibp = new GraphData(180, 10, -1, System.Drawing.Color.Gray);
            _gRr = new GraphData(180, 10, -1, System.Drawing.Color.Gray);
            _gEtco2 = new GraphData(180, 10, -1, System.Drawing.Color.Gray);
            _gTemp = new GraphData(180, 1000, -1, System.Drawing.Color.Gray);
            _gSi = new GraphData(180, 1000, -1, System.Drawing.Color.Gray);
            _gLsi = new GraphData(180, 100, -1, System.Drawing.Color.Gray);

            _gSi.SetMultiplier(true, 100);
            _gTemp.SetMultiplier(true, 100);
            _gResp.SetInterpolate(true);
            _gNibp.SetNibp(true);
            _gEcg.SetScaleMin(true);
            _gResp.SetScaleMin(true);
            _gPleth.SetScaleMin(true);
            _gEcg.SetAutoClearBg(false);
            

            // Zero differs from any nonzero patient sequence number, so the first live tick after
            // a patient is set reads a record.
            _lastDsn = 0;

            _updateTimer = new System.Windows.Forms.Timer();
            _updateTimer.Interval = 1000;

            _scrollTimer = new System.Windows.Forms.Timer();
            _scrollTimer.Interval = 30;

            _graphicsTimer = new System.Windows.Forms.Timer();
            // 30 ms gives about 33 ticks a second for the sweep animation.
            _graphicsTimer.Interval = 30;
            _graphicsTimer.Tick += new EventHandler(this.GraphicsHandling);
            _graphicsTimer.Enabled = true;
            _graphicsTimer.Start();

            // Runs while loaded is still false.
            this.ResetDisplay();

            loaded = true;
        }

        ~VitalPanel()
        {
            if (_clientDC != null)
            {
                try
                {
                    _clientDC.Dispose();
                }
                catch
                {
                    // Graphics object was somehow disposed previously,
                    // not sure how currently.  But attempting to dispose
                    // twice causes the axception.
                }
            }
        }

        /// <summary>
        /// Stops the timers before the base dispose so no tick runs GraphicsHandling against a
        /// control being torn down.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _graphicsTimer.Stop();
            _scrollTimer.Stop();
            _updateTimer.Stop();

            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Does the work of GraphicsHandling in a loop with a 100 ms sleep per pass, without the
        /// background redraw or the memory DC rebuild; the loop has no exit condition, so it runs
        /// until its thread ends.
        /// </summary>
        public void GraphicsHandlingThread()
        {
            while (true)
            {
                System.Threading.Thread.Sleep(100);
                if (this.Size.Height > 0)
                {
                    // On a size change the screen Graphics and back buffer are rebuilt and a
                    // background redraw is requested.
                    if (_drawArea.Size != this.Size)
                    {
                        if (_clientDC != null)
                            _clientDC.Dispose();
                        _clientDC = this.CreateGraphics();
                        _clientDC.SetClip(this.ClientRectangle);

                        _drawArea = new Bitmap(this.Size.Width, this.Size.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
                        Graphics _myg = Graphics.FromImage(_drawArea);
                        _myg.Clear(Color.Black);
                        _myg.Dispose();
                        _updateBackground = true;
                    }
                }


                // Scroll-driven reload: reads at the scroll bar's Value, then the flag is cleared
                // so one request gives one reload.
                if (_updateWaveformFromSb == true)
                {
                    byte[] vsnData;
                    if (_bFullSweep)
                        vsnData = _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle, _sbWaveform.Value, 5);
                    else
                        vsnData = _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle, _sbWaveform.Value, 1);
                    _lastRead = DateTime.Now.Ticks;
                    // With no dongle or a dongle status of 0, all three waveforms come from the
                    // patient record; otherwise respiration comes from the dongle file.
                    if (_workingDongle == null || _workingDongle.status == 0)
                    {
                        _rallenorAdaptor.ExtractWaveforms(_gEcg._graphData, _gResp._graphData, _gPleth._graphData, vsnData, waveform_dsn);
                        _rallenorAdaptor.ConvertToMvZero(ref _gEcg._graphData, _workingPatient.ecg_gain_control);
                    }
                    else
                    {
                        // Offsets the dongle's sequence number by how far the scroll bar sits
                        // below its maximum; a dongle at 1000 with Maximum 600 and Value 590 reads
                        // from 990.
                        int dongle_scroll = _workingDongle.data_sequence_number - (_sbWaveform.Maximum - _sbWaveform.Value);
                        _rallenorAdaptor.ExtractWaveforms(_gEcg._graphData, null, _gPleth._graphData, vsnData);
                        vsnData = _patientFileHandling.ReadDongleData(_workingDongle.data_file_handle, dongle_scroll, 5);
                        _rallenorAdaptor.ExtractDongleWaveform(_gResp._graphData, vsnData);
                    }
                    // The shown window ends five past the scroll position, so SetTime labels it
                    // from Value to Value + 5.
                    _lastDsn = _sbWaveform.Value + 5;
                    SetTime(_lastDsn);


                    this.UpdateWaveforms(false);
                    if (_bGridlines)
                        DrawGridlines(-1);
                    _gEcg.Draw(_drawArea);
                    _gPleth.Draw(_drawArea);
                    _gResp.Draw(_drawArea);

                    _updateWaveformFromSb = false;
                }

                // The trend reload stores the scroll position as the last trend sequence number
                // before refilling the series.
                if (_updateTrendFromSb == true)
                {
                    _lsiToolTip.Active = false;

                    _lastTrendDsn = _sbTrend.Value;
                    _rallenorAdaptor.ExtractMaxTrendValues(_gSpo2._graphData, _gHr._graphData, _gNibp._graphData, _gNibp._lowGraphData,
                        _gRr._graphData, _gEtco2._graphData, _gTemp._graphData, _gSi._graphData, _gLsi._graphData,
                        _sbTrend.Value, _workingPatient, _patientFileHandling);
                    UpdateTrends();

                    _updateTrendFromSb = false;
                }


                // Live sweep, only while waveform playback is off.
                if (_tmrWaveform.Enabled == false)
                {
                    // Ticks are 100 ns, so the divisor 1E7 / 0.95 ≈ 10,526,316 ticks makes the
                    // fraction reach 1 about 1.05 s after the last read; 0.5 s elapsed gives
                    // 5,000,000 / 10,526,316 ≈ 0.475, and anything past 1 is clamped.
                    float waveform_advance_percent = (DateTime.Now.Ticks - _lastRead) / (1.0f * 1E7f / 0.95f);
                    if (waveform_advance_percent > 1f)
                        waveform_advance_percent = 1f;

                    DrawGridlines(-1);

                    if (_bFullSweep)
                    {
                        _gEcg.DrawWaveforms(_drawArea, waveform_advance_percent, _section);
                        _gPleth.DrawWaveforms(_drawArea, waveform_advance_percent, _section);
                        _gResp.DrawWaveforms(_drawArea, waveform_advance_percent, _section);
                    }
                    else
                    {
                        _gEcg.Draw(_drawArea);
                        _gPleth.Draw(_drawArea);
                        _gResp.Draw(_drawArea);
                    }

                    // A record is read only when the patient's sequence number differs from the
                    // last one loaded.
                    if (_workingPatient != null && _lastDsn != _workingPatient.data_sequence_number)
                    {
                        byte[] vsnData;

                        // Full sweep requests 5 starting four below the newest sequence number;
                        // otherwise 1 at the newest.
                        if (_bFullSweep)
                            vsnData = _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle, _workingPatient.data_sequence_number - 4, 5);
                        else
                            vsnData = _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle, _workingPatient.data_sequence_number, 1);
                        // Cycles 0, 1, 2, 3, 4, 0 with one step per new record, and is passed to
                        // DrawWaveforms.
                        _section = (_section + 1) % 5;
                        _lastRead = DateTime.Now.Ticks;


                        // Resizes _gResp if SetPatient or SetDongle changed _respWave since the
                        // last read.
                        if (_gResp._graphData.Length != _respWave.Length)
                            _gResp.SetDataSize(_respWave.Length);

                        if (_workingDongle == null || _workingDongle.status == 0)
                        {
                            _rallenorAdaptor.ExtractWaveforms(_gEcg._graphData, _gResp._graphData, _gPleth._graphData, vsnData);
                            _rallenorAdaptor.ConvertToMvZero(ref _gEcg._graphData, _workingPatient.ecg_gain_control);
                        }
                        else
                        {
                            int dongle_scroll = _workingDongle.data_sequence_number - (_sbWaveform.Maximum - _sbWaveform.Value);
                            _rallenorAdaptor.ExtractWaveforms(_gEcg._graphData, null, _gPleth._graphData, vsnData);
                            // The live dongle read starts five below the scroll-derived position,
                            // whereas the scroll reload starts at it.
                            vsnData = _patientFileHandling.ReadDongleData(_workingDongle.data_file_handle, dongle_scroll - 5, 5);
                            _rallenorAdaptor.ExtractDongleWaveform(_gResp._graphData, vsnData);
                        }

                        _lastDsn = _workingPatient.data_sequence_number;

                        if (_tmrWaveform.Enabled == false)
                            SetTime(_lastDsn);

                        this.UpdateWaveforms(true);
                    }
                }

                // Runs on every pass, whichever branches above ran.
                Draw();
            }
        }

        #region Additional Graphing Functions

        private Random rand = new Random();

        /// <summary>
        /// Stores the waveform dsn's incoming from an indivdual waveform cycle.
        /// These are used to track what dsn is being displayed
        /// </summary>
        private int[] waveform_dsn = new int[5];
        private int _lastDongleDsn;

        /// <summary>
        /// Reload requests consumed by the graphics tick, which clears each flag after one reload.
        /// </summary>
        private bool _updateWaveformFromSb;
        private bool _updateTrendFromSb;
        /// <summary>
        /// Set on resize; GraphicsHandling calls DrawBackground and clears it.
        /// </summary>
        private bool _updateBackground;
        private bool _updateResize;


        /// <summary>
        /// pTarget is the screen HDC while held; pSource is the memory DC created compatible with
        /// it.
        /// </summary>
        private IntPtr pTarget, pSource, pOrig, pNew;

        #region GUI Components
        private Button _btnInc, _btnDec;
        private Label _lblSpo2, _lblHr, _lblRr, _lblLsi, _lblSi, _lblEtco2, _lblNibp, _lblHrUnits, _lblNibpUnits, _lblRrUnits, _lblEtco2Units, _lblTemp, _lblTempUnits;
        private Label _lblSpo2Val, _lblTempVal, _lblSiVal, _lblEtco2Val, _lblRrVal, _lblMapVal, _lblSysVal, _lblDiaVal, _lblHrVal, _lblLsiVal;
        private Label _lblGcsVal, _lblHfLfVal, _lblLfVal, _lblHfVal, _lblHrcVal, _lblRadialVal, _lblPpVal;
        private Label _lblFtsVal, _lblRtsVal, _lblMVal, _lblVVal, _lblEVal;
        private Label _lblPp, _lblRadial;
        private Label _lblHrc, _lblHrv;
        private Label _lblGcs, _lblRts, _lblFts, _lblGcsTime, _lblRadialTime, _lblM, _lblV, _lblE;
        private Label _lblLsi1, _lblLf, _lblHf, _lblLfHf;

        private Label _lblLfHfLow, _lblWaveTimeLow, _lblWaveTimeHigh;
        private Label _lblRespLow, _lblEcgHigh;
        private Label _lblEcgLow, _lblPlethHigh, _lblPlethLow, _lblRespHigh, _lblSpo2High;
        private Label _lblNibpHigh, _lblNibpLow;

        private Label _lblRrHigh, _lblRrLow, _lblEtco2High, _lblEtco2Low, _lblSiHigh, _lblSiLow, _lblTempHigh, _lblTempLow;
        private Label _lblLsiHigh, _lblLsiLow, _lblSpo2Low, _lblHrHigh, _lblHrLow, _lblLsi2;

        private Label _lblTrend10, _lblTrend20, _lblTrend30;
        private Label _lblEcg, _lblPleth, _lblResp, _lblUpload, _lblEcgVScale, _lblEcgHScale;
        private Label _lblExtended;
       private Label _lblPacemaker;
        private Label _lblSaturation;

        private PictureBox _pbEcg, _pbPleth, _pbResp;
        private PictureBox _pbSpo2, _pbHr, _pbNibp, _pbRr, _pbEtco2, _pbSi, _pbTemp, _pbLsi;
        private PictureBox _pbSpo2Arrow, _pbHrArrow, _pbNibpArrow, _pbRrArrow, _pbEtco2Arrow, _pbSiArrow, _pbTempArrow, _pbLsiArrow;
        private PictureBox
        _pbLsiAlarm, _pbTempAlarm, _pbSiAlarm, _pbEtco2Alarm, _pbRrAlarm, _pbDiaAlarm, _pbHrAlarm, _pbSpo2Alarm,
        _pbMapAlarm, _pbGcsAlarm, _pbSysAlarm, _pbHrcAlarm, _pbPpAlarm, _pbHrvAlarm;
        #endregion

        /// <summary>
        /// DateTime ticks of the most recent waveform read; the sweep fraction is measured from it.
        /// </summary>
        private long _lastRead;
        /// <summary>
        /// Position 0 to 4 passed to DrawWaveforms in full-sweep mode.
        /// </summary>
        private int _section;        
        #endregion

        /// <summary>
        /// Runs on the UI thread each 30 ms tick; a zero-height control returns at once, skipping
        /// background, reloads and Draw.
        /// </summary>
        public void GraphicsHandling(Object sender, EventArgs e)
        {
            if (this.Size.Height > 0)
            {
                if (_drawArea.Size != this.Size)
                {
                    if (_clientDC != null)
                        _clientDC.Dispose();
                    _clientDC = this.CreateGraphics();
                    _clientDC.SetClip(this.ClientRectangle);
                    // The previous memory DC is deleted before a new one compatible with the new
                    // screen DC is made.
                    pTarget = _clientDC.GetHdc();
                    if (pSource != IntPtr.Zero)
                        Win32Support.DeleteDC(pSource);
                    pSource = Win32Support.CreateCompatibleDC(pTarget);
                    _clientDC.ReleaseHdc(pTarget);

                    _drawArea = new Bitmap(this.Size.Width, this.Size.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
                    Graphics _myg = Graphics.FromImage(_drawArea);
                    _myg.Clear(Color.Black);
                    _myg.Dispose();
                    // Axis values, trends and waveforms are recomputed for the new size only after
                    // construction has finished.
                    if (loaded)
                    {
                        this.SetGraphAxisValues();
                        this.UpdateTrends();
                        this.UpdateWaveforms(true);
                    }
                    // Makes DrawBackground run later in this same tick.
                    _updateBackground = true;
                }
            }
            else
                return;

            // DrawBackground runs once per request, so the background is redrawn only after a
            // resize or when the flag is set again.
            if (_updateBackground)
            {
                this.DrawBackground();
                _updateBackground = false;
            }

            // Reads at the scroll position into the waveform graphs, redraws them, and clears the
            // request.
            if (_updateWaveformFromSb == true)
            {
                byte[] vsnData;
                if (_bFullSweep)
                    vsnData = _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle, _sbWaveform.Value, 5);
                else
                    vsnData = _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle, _sbWaveform.Value, 1);
                _lastRead = DateTime.Now.Ticks;
                // Unlike the thread loop, the dongle branch here also converts ECG with the
                // patient's gain control.
                if (_workingDongle == null || _workingDongle.status == (int)Dongle.Status.Old)
                {
                    _rallenorAdaptor.ExtractWaveforms(_gEcg._graphData, _gResp._graphData, _gPleth._graphData, vsnData, waveform_dsn);
                    _rallenorAdaptor.ConvertToMvZero(ref _gEcg._graphData, _workingPatient.ecg_gain_control);
                }
                else
                {
                    int dongle_scroll = _workingDongle.data_sequence_number - (_sbWaveform.Maximum - _sbWaveform.Value);
                    _rallenorAdaptor.ExtractWaveforms(_gEcg._graphData, null, _gPleth._graphData, vsnData);
                    _rallenorAdaptor.ConvertToMvZero(ref _gEcg._graphData, _workingPatient.ecg_gain_control);
                    vsnData = _patientFileHandling.ReadDongleData(_workingDongle.data_file_handle, dongle_scroll, 5);
                    _rallenorAdaptor.ExtractDongleWaveform(_gResp._graphData, vsnData);
                }
                // The shown window covers Value to Value + 5 in the time labels.
                _lastDsn = _sbWaveform.Value + 5;
                SetTime(_lastDsn);
                

                this.UpdateWaveforms(false);
                if (_bGridlines)
                    DrawGridlines(-1);
                _gEcg.Draw(_drawArea);
                _gPleth.Draw(_drawArea);
                _gResp.Draw(_drawArea);

                _updateWaveformFromSb = false;
            }

            // The LSI tooltip is switched off before the trend graphs are refilled.
            if (_updateTrendFromSb == true)
            {
                _lsiToolTip.Active = false;

                _lastTrendDsn = _sbTrend.Value;
                // Every trend series, including the low NIBP series, is refilled in one call from
                // the scroll position, the working patient and the file handler.
                _rallenorAdaptor.ExtractMaxTrendValues(_gSpo2._graphData, _gHr._graphData, _gNibp._graphData, _gNibp._lowGraphData,
                    _gRr._graphData, _gEtco2._graphData, _gTemp._graphData, _gSi._graphData, _gLsi._graphData,
                    _sbTrend.Value, _workingPatient, _patientFileHandling);
                this.UpdateTrends();

                _updateTrendFromSb = false;
            }


            // Live sweep and live reads, only while waveform playback is off.
            if (_tmrWaveform.Enabled == false)
            {
                float waveform_advance_percent = (DateTime.Now.Ticks - _lastRead) / (1.0f * 1E7f / .95f);
                if (waveform_advance_percent > 1)
                    waveform_advance_percent = 1;
                // Gridlines are redrawn before the waveforms on every live tick, whereas the
                // scroll reload draws them only when _bGridlines is set.
                DrawGridlines(-1);

                if (_bFullSweep)
                {
                    _gEcg.DrawWaveforms(_drawArea, waveform_advance_percent, _section);
                    _gPleth.DrawWaveforms(_drawArea, waveform_advance_percent, _section);
                    _gResp.DrawWaveforms(_drawArea, waveform_advance_percent, _section);
                }
                else
                {
                    _gEcg.Draw(_drawArea);
                    _gPleth.Draw(_drawArea);
                    _gResp.Draw(_drawArea);
                }

                if (_workingPatient != null && _lastDsn != _workingPatient.data_sequence_number)
                {
                    byte[] vsnData;
                    if (_bFullSweep)
                        vsnData = _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle, _workingPatient.data_sequence_number - 4, 5);
                    else
                        vsnData = _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle, _workingPatient.data_sequence_number, 1);
                    _section = (_section + 1) % 5;
                    _lastRead = DateTime.Now.Ticks;


                    // Keeps _gResp matching a respiration buffer that SetPatient or SetDongle may
                    // have resized.
                    if (_gResp._graphData.Length != _respWave.Length)
                        _gResp.SetDataSize(_respWave.Length);

                    if (_workingDongle == null || _workingDongle.status == (int)Dongle.Status.Old)
                    {
                        _rallenorAdaptor.ExtractWaveforms(_gEcg._graphData, _gResp._graphData, _gPleth._graphData, vsnData);
                        _rallenorAdaptor.ConvertToMvZero(ref _gEcg._graphData, _workingPatient.ecg_gain_control);
                    }
                    else
                    {
                        int dongle_scroll = _workingDongle.data_sequence_number - (_sbWaveform.Maximum - _sbWaveform.Value);
                        _rallenorAdaptor.ExtractWaveforms(_gEcg._graphData, null, _gPleth._graphData, vsnData);
                        _rallenorAdaptor.ConvertToMvZero(ref _gEcg._graphData, _workingPatient.ecg_gain_control);
                        vsnData = _patientFileHandling.ReadDongleData(_workingDongle.data_file_handle, dongle_scroll - 5, 5);
                        _rallenorAdaptor.ExtractDongleWaveform(_gResp._graphData, vsnData);
                    }

                    // Recording the patient's sequence number here stops the same record from
                    // being read again on the next tick.
                    _lastDsn = _workingPatient.data_sequence_number;

                    if (_tmrWaveform.Enabled == false)
                        SetTime(_lastDsn);

                    this.UpdateWaveforms(true);
                }
            }

            Draw();
        }

        /// <summary>
        /// A different patient resets the display, enables the scroll bars, and turns off both
        /// playback timers so the live sweep resumes. The dongle and respiration buffer size are
        /// updated on every call, and UpdateValues runs at the end.
        /// </summary>
        public void SetPatient(Patient patient, Dongle dongle)
        {
            if (_workingPatient != patient)
            {
                this.ResetDisplay();
                _workingPatient = patient;

                _updateTimer.Enabled = true;
                _updateTimer.Start();

                _sbWaveform.Enabled = true;
                _sbTrend.Enabled = true;

                _tmrTrend.Enabled = false;
                _tmrWaveform.Enabled = false;
                _scrollTimer.Enabled = true;
                _mainForm.AttempForceClose();
            }

            if (_workingDongle != dongle)
                _workingDongle = dongle;

            // A New-status dongle gets 100 entries. Because && binds tighter than ||, a null
            // dongle gets a fresh 50-entry array on every call, while an Old dongle gets one only
            // when the length is not already 50.
            if (_workingDongle != null && _workingDongle.status == (int)Dongle.Status.New && _respWave.Length != 100)
                _respWave = new int[100];
            else if (_workingDongle == null || _workingDongle.status == (int)Dongle.Status.Old && _respWave.Length != 50)
                _respWave = new int[50];

            // update chest wall waveform if it is changing
            if (_gResp._graphData.Length != _respWave.Length)
                _gResp.SetDataSize(_respWave.Length);

            this.UpdateValues();
        }

        /// <summary>
        /// A different dongle gets a fresh 100-entry buffer with interpolation and scale-min
        /// re-enabled on _gResp; the status check below then sets 50 entries for an Old or null
        /// dongle, and _gResp is resized to match. It neither resets the display nor calls
        /// UpdateValues.
        /// </summary>
        public void SetDongle(Dongle dongle)
        {
            if (_workingDongle != dongle)
            {
                _workingDongle = dongle;
                _respWave = new int[100];
                _gResp.SetInterpolate(true);
                _gResp.SetScaleMin(true);
            }

            if (_workingDongle != null && _workingDongle.status == (int)Dongle.Status.New && _respWave.Length != 100)
                _respWave = new int[100];
            else if (_workingDongle == null || _workingDongle.status == (int)Dongle.Status.Old && _respWave.Length != 50)
                _respWave = new int[50];

            // update chest wall waveform if it is changing
            if (_gResp._graphData.Length != _respWave.Length)
                _gResp.SetDataSize(_respWave.Length);
        }

        /// <summary>
        /// Sets timestamp from a dsn
        /// </summary>
        /// <param name="_dsnHigh"></param>
        private void SetTime(int _dsnHigh)
        {
            // With no patient both labels show placeholders.
            if (_workingPatient == null)
            {
                _lblWaveTimeHigh.Text = "--:--:--";
                _lblWaveTimeLow.Text = "--:--:--";
                return;
            }
            // The window spans the five sequence numbers below _dsnHigh, each taken as one second
            // by the h:mm:ss split below.
            int _dsnLow = _dsnHigh - 5;
            int h, m, s;
            // For 3725: h = 1, m = 125 / 60 = 2, s = 5, giving "1:02:05"; the low label, 3720,
            // gives "1:02:00". Hours are not wrapped, and a value under 5 makes the low components
            // negative.
            s = _dsnHigh % 60;
            int hl, ml, sl;
            sl = _dsnLow % 60;
            h = _dsnHigh / 3600;
            hl = _dsnLow / 3600;
            m = (_dsnHigh % 3600) / 60;
            ml = (_dsnLow % 3600) / 60;
            _lblWaveTimeHigh.Text = String.Format("{0}:{1:00}:{2:00}", h, m, s);
            _lblWaveTimeLow.Text = String.Format("{0}:{1:00}:{2:00}", hl, ml, sl);
        }
    }
}
