/*
 * Shows a patient vitals screen. It draws ECG and pleth waveforms, six trend graphs with arrows,
 * numeric readouts colored by alarm level and a battery gauge into the off-screen bitmap
 * _drawArea, then copies that bitmap to the window with BitBlt through the memory DC pSource. A 30
 * ms timer runs GraphicsHandling, which rebuilds the bitmap on resize, serves scroll-bar reloads
 * flagged by the ValueChanged handler, advances the live sweep and then blits. UpdateValues
 * refreshes labels, scroll ranges and alarm colors from _workingPatient, and SetPatient resets the
 * display before switching patients. Each scroll starts a 5 s hold timer, and live waveform
 * updates pause while it runs.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TorvoTro.Properties;

namespace TorvoTro
{
	/// <summary>
	/// The class calls SetStyle, CreateGraphics and Controls on itself, so the IPanelOptimized base
	/// gives it Control behavior. All drawing state below belongs to one instance, except the
	/// static graph options, which every instance shares.
	/// </summary>
	internal class VitalPanelLimited : IPanelOptimized
	{
		#region Private variables
		private const long classId = 49L;

		//Declarations
		private Graphics _clientDC;

		/// <summary>
		/// This is the frame that every drawing method paints into, and Draw copies it to the
		/// window. GraphicsHandling compares its size with the control's size on each tick to
		/// detect a resize.
		/// </summary>
		private Bitmap _drawArea;
		/// <summary>
		/// Holds how many entries of _drawRectangles are filled. It stops growing once it reaches
		/// MAX_DRAW_RECTANGLES, so the array is never written past its end.
		/// </summary>
		private int _drawRectangleCount;

		/// <summary>
		/// Holds the ECG-plus-pleth strip of the sweep section drawn on a tick, one rectangle per
		/// section, up to five.
		/// </summary>
		private Rectangle[] _drawRectangles = new Rectangle[MAX_DRAW_RECTANGLES];
		private int _lastWaveformDrawPoint;
		/// <summary>
		/// Pixel offset of the sweep, equal to the elapsed fraction times _rWaveforms.Width. It is
		/// taken before percent is clamped to 1, so it can exceed the width when data is late.
		/// </summary>
		private int _currentWaveformDrawPoint;

		//Class Objects
		private PatientFileHandling _patientFileHandling;

		private RallenorAdaptor _rallenorAdaptor;
		public Patient _workingPatient;
		public Dongle _workingDongle;
		public MainForm _mainForm;
		private ToolTip _lsiToolTip;

		//Graph Wrappers
		private GraphData _gEcg, _gPleth, _gResp;

		/// <summary>
		/// Each trend graph holds 180 samples. UpdateTrendArrows reads the last 10 of them, and
		/// ExtractMaxTrendValues fills them from the trend scroll position.
		/// </summary>
		private GraphData _gSpo2, _gHr, _gNibp, _gRr, _gTemp, _gGcs;
		private int[] _siArray;
		private int[] _lsiArray;

		//Trend Logic
		private TrendLogic _trendLogic;

		//Alarm colors
		private int _alSpo2, _alHr, _alNibp, _alSys, _alDia, _alMap, _alRr, _alTemp, _alGcs;

		/// <summary>
		/// Trend codes returned by TrendLogic.CalculateTrend. SetTrendArrow maps 0 to no image, 1
		/// to au, 2 to ad and 3 to ar.
		/// </summary>
		private int _arSpo2, _arHr, _arNibp, _arRr, _arEtco2, _arTemp;
		/// <summary>
		/// _sbWaveform scrolls through waveform history one record at a time. _sbTrend scrolls
		/// trend history in steps of 10.
		/// </summary>
		private HScrollBar _sbTrend, _sbWaveform;
		/// <summary>
		/// Hold timers. A scroll enables one for 5 s, and its tick disables it again. While
		/// _tmrWaveform is enabled, the live sweep is skipped so that the scrolled waveform stays
		/// on screen.
		/// </summary>
		private Timer _tmrWaveform, _tmrTrend;
		/// <summary>
		/// _graphicsTimer is the 30 ms frame clock that drives GraphicsHandling. _scrollTimer and
		/// _updateTimer are enabled in SetPatient and stopped in Dispose.
		/// </summary>
		private Timer _updateTimer, _scrollTimer, _graphicsTimer;

		//Draw Areas
		private Rectangle _rEcg, _rPleth, _trendRect, _rSpo2, _rHr, _rNibp, _rRr, _rTemp, _rGcs;

		/// <summary>
		/// Five matches the five sweep sections that _section cycles through (0 to 4), so one
		/// rectangle can be kept per section.
		/// </summary>
		private const int MAX_DRAW_RECTANGLES = 5;
		/// <summary>
		/// These layout rectangles, like the graph rectangles above, are recomputed from the
		/// control size in OnResize and read by every drawing and layout method.
		/// </summary>
		private Rectangle _rArrowTrends, _rCenterVitals, _rWaveforms, _rBattery;

		/// <summary>
		/// _lastDsn is the data sequence number whose records were last loaded into the waveform
		/// graphs. When it differs from the patient's current number, the next tick reads new data.
		/// _lastTrendDsn records the trend scroll value last loaded.
		/// </summary>
		private int _lastDsn, _lastTrendDsn;
		private int[] _ecgWave, _plethWave, _respWave;

		/// <summary>
		/// These options are static, so all instances share them. UpdateGraphOptions writes them,
		/// and the drawing code reads them on each frame.
		/// </summary>
		public static bool _bGridlines = false;
		public static bool _bFullSweep = true;
		public static bool _bFullScale = true;

		/// <summary>
		/// Percentage of the ECG display range that SetGraphAxisValues places below the 1250 level.
		/// DrawBackground draws its white baseline marker only for 20, 50 or 80.
		/// </summary>
		public static int _zeroLine = 20; //20 80
		private bool loaded;
		/// <summary>
		/// Index from 1 to 7 that picks the ECG vertical scale in SetGraphAxisValues. The minus and
		/// plus buttons step it within those bounds.
		/// </summary>
		private int _graphView = 4; // configured to use default 1mV/div

		private IPatientDialog alarmForm;

		private int redrawCount;
		private long lastRedrawTick;

		/// <summary>
		/// GraphicsHandlingThread takes this lock around drawing into _drawArea. It is static, so
		/// all instances share one lock.
		/// </summary>
		private static object objSync = new object();

		/// <summary>
		/// Time in DateTime ticks when waveform data was last loaded, and the sweep progress is
		/// measured from it. ResetDisplay sets it to 0, so the elapsed fraction becomes huge and is
		/// clamped to 1 until data arrives.
		/// </summary>
		private long _lastRead;
		/// <summary>
		/// Index of the fifth of the sweep being filled. It advances modulo 5 each time new records
		/// are read.
		/// </summary>
		private int _section;
		/// <summary>
		/// These flags are set by event handlers and by UpdateValues. The next graphics tick acts
		/// on each flag and then clears it, so the slow work happens on the frame clock rather than
		/// inside the handler.
		/// </summary>
		private bool _updateWaveformFromSb;
		private bool _updateTrendFromSb;
		private bool _updateBackground;
		private bool _updateBattery;

		/// <summary>
		/// Stops the loop in GraphicsHandlingThread when set.
		/// </summary>
		private bool _stopThread;
		/// <summary>
		/// Raw GDI handles. pTarget is the window DC while it is borrowed with GetHdc. pSource is
		/// the long-lived memory DC. pOrig is the bitmap first selected in pSource. pNew is the
		/// frame bitmap swapped back out after a blit, which Draw deletes.
		/// </summary>
		private IntPtr pTarget;
		private IntPtr pSource;
		private IntPtr pOrig;
		private IntPtr pNew;

		//Controls
		private Button _btnInc;
		private Button _btnDec;
		private Label _lblSpo2;
		private Label _lblHr;
		private Label _lblRr;
		private Label _lblEtco2;
		private Label _lblNibp;
		private Label _lblSys;
		private Label _lblDia;
		private Label _lblMap;
		private Label _lblHrUnits;
		private Label _lblNibpUnits;
		private Label _lblRrUnits;
		private Label _lblTemp;
		private Label _lblTempUnits;
		private Label _lblSpo2Val;
		private Label _lblTempVal;
		private Label _lblEtco2Val;
		private Label _lblRrVal;
		private Label _lblMapVal;
		private Label _lblSysVal;
		private Label _lblDiaVal;
		private Label _lblHrVal;
		private Label _lblGcsVal;
		private Label _lblMVal;
		private Label _lblVVal;
		private Label _lblEVal;
		private Label _lblGcs;
		private Label _lblM;
		private Label _lblV;
		private Label _lblE;
		private Label _lblGcsTime;
		private Label _lblWaveTimeLow;
		private Label _lblWaveTimeHigh;
		private Label _lblEcgHigh;
		private Label _lblEcgLow;
		private Label _lblPlethHigh;
		private Label _lblPlethLow;
		private Label _lblSpo2High;
		private Label _lblNibpHigh;
		private Label _lblNibpLow;
		private Label _lblRrHigh;
		private Label _lblRrLow;
		private Label _lblTempHigh;
		private Label _lblTempLow;
		private Label _lblSpo2Low;
		private Label _lblHrHigh;
		private Label _lblHrLow;
		private Label _lblGcsHigh;
		private Label _lblGcsLow;
		private Label _lblTrend10;
		private Label _lblTrend20;
		private Label _lblTrend30;
		private Label _lblEcg;
		private Label _lblPleth;
		private Label _lblUpload;
		private Label _lblPeeking;
		private Label _lblEcgVScale;
		private Label _lblEcgHScale;
		private Label _lblExtended;
		private Label _lblPacemaker;
		private Label _lblSaturation;
		private PictureBox _pbEcg;
		private PictureBox _pbPleth;
		private PictureBox _pbSpo2;
		private PictureBox _pbHr;
		private PictureBox _pbNibp;
		private PictureBox _pbRr;
		private PictureBox _pbTemp;
		private PictureBox _pbSpo2Arrow;
		private PictureBox _pbHrArrow;
		private PictureBox _pbNibpArrow;
		private PictureBox _pbRrArrow;
		private PictureBox _pbTempArrow;
		private PictureBox _pbTempAlarm;
		private PictureBox _pbRrAlarm;
		private PictureBox _pbGcsAlarm;
		private PictureBox _pbHrAlarm;
		private PictureBox _pbSpo2Alarm;
		private PictureBox _pbMapAlarm;
		private PictureBox _pbSysAlarm;
		private PictureBox _pbHrcAlarm;
		private PictureBox _pbHrvAlarm;
		#endregion Private variables

		private int[] test = new int[20];

		private Random rand = new Random();

		private int[] waveform_dsn = new int[5];
		private long[] redrawTimer = new long[200];

		public VitalPanelLimited(MainForm mainForm)
		{
			// Double-buffered painting reduces flicker from the child controls and the background
			// erase.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.EnableNotifyMessage, true);
			_mainForm = mainForm;
			// This must run before anything below, because the handlers and GraphData colors read
			// controls it creates, and the bitmap takes the size the component setup gives the
			// panel.
			InitializeComponents();
			_drawArea = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
			// Borrows the window's HDC just long enough to create a compatible memory DC, then
			// releases it. The memory DC is kept in pSource for every later blit and is deleted in
			// Dispose.
			_clientDC = CreateGraphics();
			pTarget = _clientDC.GetHdc();
			// pSource is still zero on a fresh instance, so this release is skipped during
			// construction.
			if (pSource != IntPtr.Zero)
				_clientDC.ReleaseHdc(pSource);
			pSource = Win32Support.CreateCompatibleDC(pTarget);
			_clientDC.ReleaseHdc(pTarget);

			// Nine alarm icons share one click handler, which tells them apart by sender. Only the
			// RR, GCS and temperature icons match a branch there.
			_pbRrAlarm.Click += AlarmClickHandling;
			_pbGcsAlarm.Click += AlarmClickHandling;
			_pbHrAlarm.Click += AlarmClickHandling;
			_pbSpo2Alarm.Click += AlarmClickHandling;
			_pbMapAlarm.Click += AlarmClickHandling;
			_pbSysAlarm.Click += AlarmClickHandling;
			_pbHrcAlarm.Click += AlarmClickHandling;
			_pbHrvAlarm.Click += AlarmClickHandling;
			_pbTempAlarm.Click += AlarmClickHandling;
			_lsiToolTip = new ToolTip();

			// With UserPaint set and OnPaint and OnPaintBackground reduced to setting a flag, the
			// picture in the window comes from the Draw calls made on each timer tick.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
			UpdateStyles();

			_trendLogic = new TrendLogic();
			_gSpo2 = new GraphData(512, 10, -1, Color.Gray);

			// Both hold timers start disabled with a 5 s interval. ScrollBarHandling enables one,
			// and TimerHandling disables it on its first tick.
			_tmrWaveform = new Timer();
			_tmrTrend = new Timer();
			_tmrWaveform.Enabled = false;
			_tmrTrend.Enabled = false;
			_tmrWaveform.Interval = 5000;
			_tmrTrend.Interval = 5000;
			_tmrWaveform.Tick += TimerHandling;
			_tmrTrend.Tick += TimerHandling;

			// Scroll restarts the hold timer, and ValueChanged asks the next graphics tick to
			// reload data for the new position.
			_sbWaveform.Scroll += ScrollBarHandling;
			_sbWaveform.ValueChanged += WaveformGraphingHandling;
			_sbTrend.Scroll += ScrollBarHandling;
			_sbTrend.ValueChanged += WaveformGraphingHandling;
			// Trend steps of 10 match the trend maximum, which UpdateValues rounds down to a
			// multiple of 10.
			_sbTrend.SmallChange = 10;
			_sbTrend.LargeChange = 10;

			_patientFileHandling = new PatientFileHandling();
			_rallenorAdaptor = new RallenorAdaptor();

			// The ECG and pleth sizes equal the full-sweep sizes from UpdateGraphingRate (230×5
			// and 75×5). The resp buffer is 50 long until SetPatient or SetDongle switches it to
			// 100 for a dongle with status 1.
			_ecgWave = new int[1150];
			_respWave = new int[50];
			_plethWave = new int[375];

			_gEcg = new GraphData(1150, 100, -5000, 0, 500, _lblEcg.ForeColor);
			_gPleth = new GraphData(375, 100, 0, _lblPleth.ForeColor);
			_gResp = new GraphData(50, 100, 0, _lblPleth.ForeColor);
			// The SpO2 trend graph created here, at 180 samples like the other trends, replaces
			// the one built a few lines above.
			_gSpo2 = new GraphData(180, 10, -1, Color.Gray);
			_gHr = new GraphData(180, 10, -1, Color.Gray);
			_gNibp = new GraphData(180, 10, -1, Color.Gray);
			_gRr = new GraphData(180, 10, -1, Color.Gray);
			_gGcs = new GraphData(180, 10, -1, Color.Gray);
			_gTemp = new GraphData(180, 1000, -1, Color.Gray);
			_gEcg.SetAutoClearBg(false);

			_siArray = new int[180];
			_lsiArray = new int[180];

			// Temperature trend values are scaled by 100, which is why UpdateTrends divides the
			// temperature axis values by 100 for its labels. For example, 9860 is shown as 98.6.
			_gTemp.SetMultiplier(true, 100);
			_gNibp.SetNibp(true);
			_gEcg.SetScaleMin(true);
			_gPleth.SetScaleMin(true);
			_gEcg.SetAutoClearBg(false);
			// GCS keeps a fixed 0 to 15 range, so UpdateTrends rescales it without calling
			// SetMinMax.
			_gGcs.SetMinMax(0, 15);
			_lastDsn = 0;

			_updateTimer = new Timer();
			_updateTimer.Interval = 1000;
			_scrollTimer = new Timer();
			_scrollTimer.Interval = 30;

			// force is true, so every branch runs once here: the data sizes, the ECG axis range
			// and the horizontal scale label are all set before the first frame.
			UpdateGraphOptions(_bGridlines, _bFullSweep, _bFullScale, _zeroLine, true);

			// The frame clock is a Windows Forms timer, so GraphicsHandling runs on the UI thread.
			// It cannot fire before this constructor returns, which means loaded is already true
			// by the first tick.
			_graphicsTimer = new Timer();
			_graphicsTimer.Interval = 30;
			_graphicsTimer.Tick += GraphicsHandling;
			_graphicsTimer.Enabled = true;
			_graphicsTimer.Start();

			// Blanks all readouts and paints the initial background. loaded is set afterwards
			// because GraphicsHandling only rescales graphs and trends on resize once it is true.
			ResetDisplay();
			loaded = true;
		}

		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The frame timer is stopped before the memory DC is deleted, so no later tick blits
			// through a freed handle.
			if (_graphicsTimer != null && _graphicsTimer.Enabled)
			{
				_graphicsTimer.Stop();
			}
			if (pSource != IntPtr.Zero)
			{
				// Frees the memory DC created in the constructor or in the last resize. pSource
				// keeps its old value afterwards.
				Win32Support.DeleteDC(pSource);
			}
			_scrollTimer.Stop();
			_updateTimer.Stop();
			base.Dispose(disposing);
		}
		#endregion Component Designer generated code

		/// <summary>
		/// Creates and styles every label, picture box, scroll bar and button. Most fixed Locations
		/// here are provisional, because UpdateControlLocations moves the controls to the
		/// rectangles computed in OnResize.
		/// </summary>
		private void InitializeComponents()
		{
			_lblPacemaker = new Label();
			_lblExtended = new Label();
			_lblEcgHScale = new Label();
			_lblEcgVScale = new Label();
			_lblSpo2 = new Label();
			_lblHr = new Label();
			_lblRr = new Label();
			_lblEtco2 = new Label();
			_lblNibp = new Label();
			_lblHrUnits = new Label();
			_lblNibpUnits = new Label();
			_lblRrUnits = new Label();
			_lblTemp = new Label();
			_lblTempUnits = new Label();
			_lblSpo2Val = new Label();
			_lblTempVal = new Label();
			_lblEtco2Val = new Label();
			_lblRrVal = new Label();
			_lblMapVal = new Label();
			_lblSysVal = new Label();
			_lblDiaVal = new Label();
			_lblHrVal = new Label();
			_lblGcs = new Label();
			_lblGcsVal = new Label();
			_lblGcsTime = new Label();
			_lblMVal = new Label();
			_lblVVal = new Label();
			_lblEVal = new Label();
			_lblM = new Label();
			_lblV = new Label();
			_lblE = new Label();
			_pbEcg = new PictureBox();
			_pbPleth = new PictureBox();
			_lblEcg = new Label();
			_lblPleth = new Label();
			_sbWaveform = new HScrollBar();
			_pbSpo2 = new PictureBox();
			_pbHr = new PictureBox();
			_pbNibp = new PictureBox();
			_pbRr = new PictureBox();
			_pbTemp = new PictureBox();
			_pbSpo2Arrow = new PictureBox();
			_pbHrArrow = new PictureBox();
			_pbNibpArrow = new PictureBox();
			_pbRrArrow = new PictureBox();
			_pbTempArrow = new PictureBox();
			_pbTempAlarm = new PictureBox();
			_pbRrAlarm = new PictureBox();
			_pbGcsAlarm = new PictureBox();
			_pbHrAlarm = new PictureBox();
			_pbSpo2Alarm = new PictureBox();
			_pbMapAlarm = new PictureBox();
			_pbSysAlarm = new PictureBox();
			_pbHrcAlarm = new PictureBox();
			_pbHrvAlarm = new PictureBox();
			_sbTrend = new HScrollBar();
			_lblWaveTimeLow = new Label();
			_lblWaveTimeHigh = new Label();
			_lblEcgHigh = new Label();
			_lblEcgLow = new Label();
			_lblPlethHigh = new Label();
			_lblPlethLow = new Label();
			_lblSpo2High = new Label();
			_lblNibpHigh = new Label();
			_lblNibpLow = new Label();
			_lblRrHigh = new Label();
			_lblRrLow = new Label();
			_lblGcsHigh = new Label();
			_lblGcsLow = new Label();
			_lblTempHigh = new Label();
			_lblTempLow = new Label();
			_lblSpo2Low = new Label();
			_lblHrHigh = new Label();
			_lblHrLow = new Label();
			_lblTrend10 = new Label();
			_lblTrend20 = new Label();
			_lblTrend30 = new Label();
			_lblSaturation = new Label();
			_lblDia = new Label();
			_lblSys = new Label();
			_lblMap = new Label();
			_lblUpload = new Label();
			_lblPeeking = new Label();
			_btnDec = new Button();
			_btnInc = new Button();
			((System.ComponentModel.ISupportInitialize)(this._pbSpo2Arrow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._pbHrArrow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._pbNibpArrow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._pbRrArrow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._pbTempArrow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._pbTempAlarm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._pbRrAlarm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._pbGcsAlarm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._pbHrAlarm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._pbSpo2Alarm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._pbMapAlarm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._pbSysAlarm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._pbHrcAlarm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._pbHrvAlarm)).BeginInit();
			// Layout is suspended while dozens of properties change and is resumed once at the
			// end, so the panel is laid out only once.
			SuspendLayout();
			// 
			// _lblUpload
			// 
			_lblUpload = new Label();
			_lblUpload.AutoSize = true;
			_lblUpload.BackColor = Color.Black;
			_lblUpload.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblUpload.ForeColor = Color.Gray;
			_lblUpload.Location = new Point(426, 58);
			_lblUpload.Name = "_lblUpload";
			_lblUpload.Size = new Size(107, 31);
			_lblUpload.TabIndex = 1;
			_lblUpload.Text = "";
			// 
			// _lblPeeking
			// 
			_lblPeeking = new Label();
			_lblPeeking.AutoSize = true;
			_lblPeeking.BackColor = Color.Black;
			_lblPeeking.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblPeeking.ForeColor = Color.Green;
			_lblPeeking.Location = new Point(426, 58);
			_lblPeeking.Name = "_lblPeeking";
			_lblPeeking.Size = new Size(107, 31);
			_lblPeeking.TabIndex = 1;
			// Starts with the text PEEKING. FlashPeek shows or hides it, and ResetDisplay hides
			// it.
			_lblPeeking.Text = "PEEKING";
			// 
			// _lblSpo2
			// 
			_lblSpo2.AutoSize = true;
			_lblSpo2.BackColor = Color.Black;
			_lblSpo2.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblSpo2.ForeColor = Color.Lime;
			_lblSpo2.Location = new Point(426, 58);
			_lblSpo2.Name = "_lblSpo2";
			_lblSpo2.Size = new Size(107, 31);
			_lblSpo2.TabIndex = 1;
			_lblSpo2.Text = "SpO2%";
			// 
			// _lblHr
			// 
			_lblHr.AutoSize = true;
			_lblHr.BackColor = Color.Black;
			_lblHr.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblHr.ForeColor = Color.Lime;
			_lblHr.Location = new Point(426, 97);
			_lblHr.Name = "_lblHr";
			_lblHr.Size = new Size(54, 31);
			_lblHr.TabIndex = 2;
			_lblHr.Text = "HR";
			// 
			// _lblRr
			// 
			_lblRr.AutoSize = true;
			_lblRr.BackColor = Color.Black;
			_lblRr.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblRr.ForeColor = Color.Lime;
			_lblRr.Location = new Point(426, 247);
			_lblRr.Name = "_lblRr";
			_lblRr.Size = new Size(54, 31);
			_lblRr.TabIndex = 3;
			_lblRr.Text = "RR";
			// 
			// _lblNibp
			// 
			_lblNibp.AutoSize = true;
			_lblNibp.BackColor = Color.Black;
			_lblNibp.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblNibp.ForeColor = Color.Lime;
			_lblNibp.Location = new Point(426, 172);
			_lblNibp.Name = "_lblNibp";
			_lblNibp.Size = new Size(78, 31);
			_lblNibp.TabIndex = 7;
			_lblNibp.Text = "NIBP";
			// 
			// _lblSys
			// 
			_lblSys.AutoSize = true;
			_lblSys.BackColor = Color.Black;
			_lblSys.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblSys.ForeColor = Color.Lime;
			_lblSys.Location = new Point(426, 172);
			_lblSys.Name = "_lblSys";
			_lblSys.Size = new Size(78, 31);
			_lblSys.TabIndex = 7;
			_lblSys.Text = "SYS";

			// 
			// _lblDia
			// 
			_lblDia.AutoSize = true;
			_lblDia.BackColor = Color.Black;
			_lblDia.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblDia.ForeColor = Color.Lime;
			_lblDia.Location = new Point(426, 172);
			_lblDia.Name = "_lblDia";
			_lblDia.Size = new Size(78, 31);
			_lblDia.TabIndex = 7;
			_lblDia.Text = "DIA";
			// 
			// _lblMap
			// 
			_lblMap.AutoSize = true;
			_lblMap.BackColor = Color.Black;
			_lblMap.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblMap.ForeColor = Color.LightGray;
			_lblMap.Location = new Point(426, 172);
			_lblMap.Name = "_lblMap";
			_lblMap.Size = new Size(78, 31);
			_lblMap.TabIndex = 7;
			_lblMap.Text = "MAP";

			// 
			// _lblHrUnits
			// 
			_lblHrUnits.AutoSize = true;
			_lblHrUnits.BackColor = Color.Black;
			_lblHrUnits.Font = new Font("Microsoft Sans Serif", 10.25F);
			_lblHrUnits.ForeColor = Color.Lime;
			_lblHrUnits.Location = new Point(429, 128);
			_lblHrUnits.Name = "_lblHrUnits";
			_lblHrUnits.Size = new Size(47, 17);
			_lblHrUnits.TabIndex = 9;
			_lblHrUnits.Text = "(BPM)";
			// 
			// _lblNibpUnits
			// 
			_lblNibpUnits.AutoSize = true;
			_lblNibpUnits.BackColor = Color.Black;
			_lblNibpUnits.Font = new Font("Microsoft Sans Serif", 10.25F);
			_lblNibpUnits.ForeColor = Color.Lime;
			_lblNibpUnits.Location = new Point(433, 203);
			_lblNibpUnits.Name = "_lblNibpUnits";
			_lblNibpUnits.Size = new Size(58, 17);
			_lblNibpUnits.TabIndex = 10;
			_lblNibpUnits.Text = "(mmHg)";
			// 
			// _lblRrUnits
			// 
			_lblRrUnits.AutoSize = true;
			_lblRrUnits.BackColor = Color.Black;
			_lblRrUnits.Font = new Font("Microsoft Sans Serif", 10.25F);
			_lblRrUnits.ForeColor = Color.Lime;
			_lblRrUnits.Location = new Point(429, 278);
			_lblRrUnits.Name = "_lblRrUnits";
			_lblRrUnits.Size = new Size(92, 17);
			_lblRrUnits.TabIndex = 11;
			_lblRrUnits.Text = "(breaths/min)";
			// 
			// _lblTemp
			// 
			_lblTemp.AutoSize = true;
			_lblTemp.BackColor = Color.Black;
			_lblTemp.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblTemp.ForeColor = Color.Lime;
			_lblTemp.Location = new Point(426, 436);
			_lblTemp.Name = "_lblTemp";
			_lblTemp.Size = new Size(89, 31);
			_lblTemp.TabIndex = 13;
			_lblTemp.Text = "TEMP";
			// 
			// _lblTempUnits
			// 
			_lblTempUnits.AutoSize = true;
			_lblTempUnits.BackColor = Color.Black;
			_lblTempUnits.Font = new Font("Microsoft Sans Serif", 10.25F);
			_lblTempUnits.ForeColor = Color.Lime;
			_lblTempUnits.Location = new Point(435, 467);
			_lblTempUnits.Name = "_lblTempUnits";
			_lblTempUnits.Size = new Size(31, 17);
			_lblTempUnits.TabIndex = 14;
			_lblTempUnits.Text = "(˚F)";
			// 
			// _lblSpo2Val
			// 
			_lblSpo2Val.AutoSize = true;
			_lblSpo2Val.BackColor = Color.Black;
			_lblSpo2Val.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblSpo2Val.ForeColor = Color.Lime;
			_lblSpo2Val.Location = new Point(552, 58);
			_lblSpo2Val.Name = "_lblSpo2Val";
			_lblSpo2Val.Size = new Size(29, 31);
			_lblSpo2Val.TabIndex = 15;
			_lblSpo2Val.Text = "0";
			// 
			// _lblTempVal
			// 
			_lblTempVal.AutoSize = true;
			_lblTempVal.BackColor = Color.Black;
			_lblTempVal.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblTempVal.ForeColor = Color.Lime;
			_lblTempVal.Location = new Point(552, 436);
			_lblTempVal.Name = "_lblTempVal";
			_lblTempVal.Size = new Size(29, 31);
			_lblTempVal.TabIndex = 16;
			_lblTempVal.Text = "0";
			// 
			// _lblRrVal
			// 
			_lblRrVal.AutoSize = true;
			_lblRrVal.BackColor = Color.Black;
			_lblRrVal.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblRrVal.ForeColor = Color.Lime;
			_lblRrVal.Location = new Point(552, 247);
			_lblRrVal.Name = "_lblRrVal";
			_lblRrVal.Size = new Size(29, 31);
			_lblRrVal.TabIndex = 19;
			_lblRrVal.Text = "0";
			// 
			// _lblMapVal
			// 
			_lblMapVal.AutoSize = true;
			_lblMapVal.BackColor = Color.Black;
			_lblMapVal.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblMapVal.ForeColor = Color.LightGray;
			_lblMapVal.Location = new Point(552, 203);
			_lblMapVal.Name = "_lblMapVal";
			_lblMapVal.Size = new Size(29, 31);
			_lblMapVal.TabIndex = 20;
			_lblMapVal.Text = "0";
			// 
			// _lblSysVal
			// 
			_lblSysVal.AutoSize = true;
			_lblSysVal.BackColor = Color.Black;
			_lblSysVal.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblSysVal.ForeColor = Color.Lime;
			_lblSysVal.Location = new Point(552, 141);
			_lblSysVal.Name = "_lblSysVal";
			_lblSysVal.Size = new Size(29, 31);
			_lblSysVal.TabIndex = 21;
			_lblSysVal.Text = "0";
			// 
			// _lblDiaVal
			// 
			_lblDiaVal.AutoSize = true;
			_lblDiaVal.BackColor = Color.Black;
			_lblDiaVal.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblDiaVal.ForeColor = Color.Lime;
			_lblDiaVal.Location = new Point(552, 172);
			_lblDiaVal.Name = "_lblDiaVal";
			_lblDiaVal.Size = new Size(29, 31);
			_lblDiaVal.TabIndex = 22;
			_lblDiaVal.Text = "0";
			// 
			// _lblHrVal
			// 
			_lblHrVal.AutoSize = true;
			_lblHrVal.BackColor = Color.Black;
			_lblHrVal.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblHrVal.ForeColor = Color.Lime;
			_lblHrVal.Location = new Point(552, 97);
			_lblHrVal.Name = "_lblHrVal";
			_lblHrVal.Size = new Size(29, 31);
			_lblHrVal.TabIndex = 23;
			_lblHrVal.Text = "0";
			// 
			// _lblGcs
			// 
			_lblGcs.AutoSize = true;
			_lblGcs.BackColor = Color.Black;
			_lblGcs.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblGcs.ForeColor = Color.Lime;
			_lblGcs.Location = new Point(635, 684);
			_lblGcs.Name = "_lblGcs";
			_lblGcs.Size = new Size(73, 31);
			_lblGcs.TabIndex = 29;
			_lblGcs.Text = "GCS";
			// 
			// _lblGcsVal
			// 
			_lblGcsVal.AutoSize = true;
			_lblGcsVal.BackColor = Color.Black;
			_lblGcsVal.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblGcsVal.ForeColor = Color.Lime;
			_lblGcsVal.Location = new Point(565, 756);
			_lblGcsVal.Name = "_lblGcsVal";
			_lblGcsVal.Size = new Size(29, 31);
			_lblGcsVal.TabIndex = 32;
			_lblGcsVal.Text = "0";
			// 
			// _lblGcsTime
			// 
			_lblGcsTime.AutoSize = true;
			_lblGcsTime.BackColor = Color.Black;
			_lblGcsTime.Font = new Font("Microsoft Sans Serif", 15.25F);
			_lblGcsTime.ForeColor = Color.Lime;
			_lblGcsTime.Location = new Point(524, 725);
			_lblGcsTime.Name = "_lblGcsTime";
			_lblGcsTime.Size = new Size(120, 31);
			_lblGcsTime.TabIndex = 33;
			_lblGcsTime.Text = "12:00:00";
			// 
			// _lblMVal
			// 
			_lblMVal.AutoSize = true;
			_lblMVal.BackColor = Color.Black;
			_lblMVal.Font = new Font("Microsoft Sans Serif", 17.25F, FontStyle.Bold);
			_lblMVal.ForeColor = Color.Lime;
			_lblMVal.Location = new Point(705, 756);
			_lblMVal.Name = "_lblMVal";
			_lblMVal.Size = new Size(29, 31);
			_lblMVal.TabIndex = 43;
			_lblMVal.Text = "0";
			// 
			// _lblVVal
			// 
			_lblVVal.AutoSize = true;
			_lblVVal.BackColor = Color.Black;
			_lblVVal.Font = new Font("Microsoft Sans Serif", 17.25F, FontStyle.Bold);
			_lblVVal.ForeColor = Color.Lime;
			_lblVVal.Location = new Point(670, 756);
			_lblVVal.Name = "_lblVVal";
			_lblVVal.Size = new Size(29, 31);
			_lblVVal.TabIndex = 44;
			_lblVVal.Text = "0";
			// 
			// _lblEVal
			// 
			_lblEVal.AutoSize = true;
			_lblEVal.BackColor = Color.Black;
			_lblEVal.Font = new Font("Microsoft Sans Serif", 17.25F, FontStyle.Bold);
			_lblEVal.ForeColor = Color.Lime;
			_lblEVal.Location = new Point(635, 756);
			_lblEVal.Name = "_lblEVal";
			_lblEVal.Size = new Size(29, 31);
			_lblEVal.TabIndex = 45;
			_lblEVal.Text = "0";
			// 
			// _lblM
			// 
			_lblM.AutoSize = true;
			_lblM.BackColor = Color.Black;
			_lblM.Font = new Font("Microsoft Sans Serif", 17.25F, FontStyle.Underline);
			_lblM.ForeColor = Color.Lime;
			_lblM.Location = new Point(705, 725);
			_lblM.Name = "_lblM";
			_lblM.Size = new Size(36, 31);
			_lblM.TabIndex = 46;
			_lblM.Text = "M";
			// 
			// _lblV
			// 
			_lblV.AutoSize = true;
			_lblV.BackColor = Color.Black;
			_lblV.Font = new Font("Microsoft Sans Serif", 17.25F, FontStyle.Underline);
			_lblV.ForeColor = Color.Lime;
			_lblV.Location = new Point(670, 725);
			_lblV.Name = "_lblV";
			_lblV.Size = new Size(32, 31);
			_lblV.TabIndex = 47;
			_lblV.Text = "V";
			// 
			// _lblE
			// 
			_lblE.AutoSize = true;
			_lblE.BackColor = Color.Black;
			_lblE.Font = new Font("Microsoft Sans Serif", 17.25F, FontStyle.Underline);
			_lblE.ForeColor = Color.Lime;
			_lblE.Location = new Point(635, 725);
			_lblE.Name = "_lblE";
			_lblE.Size = new Size(32, 31);
			_lblE.TabIndex = 48;
			_lblE.Text = "E";

			// 
			// _lblEcg
			// 
			_lblEcg.AutoSize = true;
			_lblEcg.BackColor = Color.Black;
			_lblEcg.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblEcg.ForeColor = Color.PaleGreen;
			_lblEcg.Location = new Point(823, 36);
			_lblEcg.Name = "_lblEcg";
			_lblEcg.Size = new Size(73, 31);
			_lblEcg.TabIndex = 52;
			_lblEcg.Text = "ECG";
			// 
			// _lblPleth
			// 
			_lblPleth.AutoSize = true;
			_lblPleth.BackColor = Color.Black;
			_lblPleth.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblPleth.ForeColor = Color.DeepSkyBlue;
			_lblPleth.Location = new Point(825, 172);
			_lblPleth.Name = "_lblPleth";
			_lblPleth.Size = new Size(76, 31);
			_lblPleth.TabIndex = 53;
			_lblPleth.Text = "Pleth";

			// 
			// _sbWaveform
			// 
			_sbWaveform.Location = new Point(697, 476);
			_sbWaveform.Name = "_sbWaveform";
			_sbWaveform.Size = new Size(399, 18);
			_sbWaveform.TabIndex = 55;
			// 
			// _pbSpo2Arrow
			// 
			_pbSpo2Arrow.BackColor = Color.Black;
			_pbSpo2Arrow.BackgroundImageLayout = ImageLayout.Center;
			_pbSpo2Arrow.Location = new Point(215, 58);
			_pbSpo2Arrow.Name = "_pbSpo2Arrow";
			_pbSpo2Arrow.Size = new Size(29, 29);
			_pbSpo2Arrow.TabIndex = 64;
			_pbSpo2Arrow.TabStop = false;
			// 
			// _pbHrArrow
			// 
			_pbHrArrow.BackColor = Color.Black;
			_pbHrArrow.BackgroundImageLayout = ImageLayout.Center;
			_pbHrArrow.Location = new Point(215, 97);
			_pbHrArrow.Name = "_pbHrArrow";
			_pbHrArrow.Size = new Size(29, 29);
			_pbHrArrow.TabIndex = 65;
			_pbHrArrow.TabStop = false;
			// 
			// _pbNibpArrow
			// 
			_pbNibpArrow.BackColor = Color.Black;
			_pbNibpArrow.BackgroundImageLayout = ImageLayout.Center;
			_pbNibpArrow.Location = new Point(215, 172);
			_pbNibpArrow.Name = "_pbNibpArrow";
			_pbNibpArrow.Size = new Size(29, 29);
			_pbNibpArrow.TabIndex = 66;
			_pbNibpArrow.TabStop = false;
			// 
			// _pbRrArrow
			// 
			_pbRrArrow.BackColor = Color.Black;
			_pbRrArrow.BackgroundImageLayout = ImageLayout.Center;
			_pbRrArrow.Location = new Point(215, 247);
			_pbRrArrow.Name = "_pbRrArrow";
			_pbRrArrow.Size = new Size(29, 29);
			_pbRrArrow.TabIndex = 67;
			_pbRrArrow.TabStop = false;
			// 
			// _pbTempArrow
			// 
			_pbTempArrow.BackColor = Color.Black;
			_pbTempArrow.BackgroundImageLayout = ImageLayout.Center;
			_pbTempArrow.Location = new Point(215, 436);
			_pbTempArrow.Name = "_pbTempArrow";
			_pbTempArrow.Size = new Size(29, 29);
			_pbTempArrow.TabIndex = 70;
			_pbTempArrow.TabStop = false;

			// 
			// _pbTempAlarm
			// 
			_pbTempAlarm.BackColor = Color.Black;
			_pbTempAlarm.BackgroundImageLayout = ImageLayout.Center;
			_pbTempAlarm.Location = new Point(600, 436);
			_pbTempAlarm.Name = "_pbTempAlarm";
			_pbTempAlarm.Size = new Size(21, 23);
			_pbTempAlarm.TabIndex = 78;
			_pbTempAlarm.TabStop = false;
			// 
			// _pbRrAlarm
			// 
			_pbRrAlarm.BackColor = Color.Black;
			_pbRrAlarm.BackgroundImageLayout = ImageLayout.Center;
			_pbRrAlarm.Location = new Point(600, 247);
			_pbRrAlarm.Name = "_pbRrAlarm";
			_pbRrAlarm.Size = new Size(21, 23);
			_pbRrAlarm.TabIndex = 75;
			_pbRrAlarm.TabStop = false;
			// 
			// _pbGcsAlarm
			// 
			_pbGcsAlarm.BackColor = Color.Black;
			_pbGcsAlarm.BackgroundImageLayout = ImageLayout.Center;
			_pbGcsAlarm.Location = new Point(600, 172);
			_pbGcsAlarm.Name = "_pbGcsAlarm";
			_pbGcsAlarm.Size = new Size(21, 23);
			_pbGcsAlarm.TabIndex = 74;
			_pbGcsAlarm.TabStop = false;
			// 
			// _pbHrAlarm
			// 
			_pbHrAlarm.BackColor = Color.Black;
			_pbHrAlarm.BackgroundImageLayout = ImageLayout.Center;
			_pbHrAlarm.Location = new Point(600, 97);
			_pbHrAlarm.Name = "_pbHrAlarm";
			_pbHrAlarm.Size = new Size(21, 23);
			_pbHrAlarm.TabIndex = 73;
			_pbHrAlarm.TabStop = false;
			// 
			// _pbSpo2Alarm
			// 
			_pbSpo2Alarm.BackColor = Color.Black;
			_pbSpo2Alarm.BackgroundImageLayout = ImageLayout.Center;
			_pbSpo2Alarm.Location = new Point(600, 58);
			_pbSpo2Alarm.Name = "_pbSpo2Alarm";
			_pbSpo2Alarm.Size = new Size(21, 23);
			_pbSpo2Alarm.TabIndex = 72;
			_pbSpo2Alarm.TabStop = false;
			// 
			// _pbMapAlarm
			// 
			_pbMapAlarm.BackColor = Color.Black;
			_pbMapAlarm.BackgroundImageLayout = ImageLayout.Center;
			_pbMapAlarm.Location = new Point(600, 203);
			_pbMapAlarm.Size = new Size(21, 23);
			_pbMapAlarm.TabIndex = 80;
			_pbMapAlarm.TabStop = false;
			// 
			// _pbSysAlarm
			// 
			_pbSysAlarm.BackColor = Color.Black;
			_pbSysAlarm.BackgroundImageLayout = ImageLayout.Center;
			_pbSysAlarm.Location = new Point(600, 141);
			_pbSysAlarm.Name = "_pbSysAlarm";
			_pbSysAlarm.Size = new Size(21, 23);
			_pbSysAlarm.TabIndex = 81;
			_pbSysAlarm.TabStop = false;

			// 
			// _sbTrend
			// 
			_sbTrend.Location = new Point(25, 558);
			_sbTrend.Name = "_sbTrend";
			_sbTrend.Size = new Size(169, 17);
			_sbTrend.TabIndex = 86;
			// 
			// _lblWaveTimeLow
			// 
			_lblWaveTimeLow.AutoSize = true;
			_lblWaveTimeLow.BackColor = Color.Black;
			_lblWaveTimeLow.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblWaveTimeLow.ForeColor = Color.White;
			_lblWaveTimeLow.Location = new Point(645, 480);
			_lblWaveTimeLow.Name = "_lblWaveTimeLow";
			_lblWaveTimeLow.Size = new Size(49, 14);
			_lblWaveTimeLow.TabIndex = 92;
			_lblWaveTimeLow.Text = "12:12:12";
			// 
			// _lblWaveTimeHigh
			// 
			_lblWaveTimeHigh.AutoSize = true;
			_lblWaveTimeHigh.BackColor = Color.Black;
			_lblWaveTimeHigh.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblWaveTimeHigh.ForeColor = Color.White;
			_lblWaveTimeHigh.Location = new Point(1103, 480);
			_lblWaveTimeHigh.Name = "_lblWaveTimeHigh";
			_lblWaveTimeHigh.Size = new Size(49, 14);
			_lblWaveTimeHigh.TabIndex = 93;
			_lblWaveTimeHigh.Text = "12:12:12";
			// 
			// _lblEcgHigh
			// 
			_lblEcgHigh.AutoSize = true;
			_lblEcgHigh.BackColor = Color.Black;
			_lblEcgHigh.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblEcgHigh.ForeColor = Color.White;
			_lblEcgHigh.Location = new Point(645, 70);
			_lblEcgHigh.Name = "_lblEcgHigh";
			_lblEcgHigh.Size = new Size(31, 14);
			_lblEcgHigh.TabIndex = 95;
			_lblEcgHigh.Text = "1024";
			// 
			// _lblEcgLow
			// 
			_lblEcgLow.AutoSize = true;
			_lblEcgLow.BackColor = Color.Black;
			_lblEcgLow.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblEcgLow.ForeColor = Color.White;
			_lblEcgLow.Location = new Point(645, 155);
			_lblEcgLow.Name = "_lblEcgLow";
			_lblEcgLow.Size = new Size(31, 14);
			_lblEcgLow.TabIndex = 96;
			_lblEcgLow.Text = "1024";
			// 
			// _lblPlethHigh
			// 
			_lblPlethHigh.AutoSize = true;
			_lblPlethHigh.BackColor = Color.Black;
			_lblPlethHigh.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblPlethHigh.ForeColor = Color.White;
			_lblPlethHigh.Location = new Point(645, 203);
			_lblPlethHigh.Name = "_lblPlethHigh";
			_lblPlethHigh.Size = new Size(31, 14);
			_lblPlethHigh.TabIndex = 97;
			_lblPlethHigh.Text = "1024";
			// 
			// _lblPlethLow
			// 
			_lblPlethLow.AutoSize = true;
			_lblPlethLow.BackColor = Color.Black;
			_lblPlethLow.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblPlethLow.ForeColor = Color.White;
			_lblPlethLow.Location = new Point(645, 295);
			_lblPlethLow.Name = "_lblPlethLow";
			_lblPlethLow.Size = new Size(31, 14);
			_lblPlethLow.TabIndex = 98;
			_lblPlethLow.Text = "1024";
			// 
			// _lblSpo2High
			// 
			_lblSpo2High.AutoSize = true;
			_lblSpo2High.BackColor = Color.Black;
			_lblSpo2High.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblSpo2High.ForeColor = Color.White;
			_lblSpo2High.Location = new Point(-3, 53);
			_lblSpo2High.Name = "_lblSpo2High";
			_lblSpo2High.Size = new Size(31, 14);
			_lblSpo2High.TabIndex = 100;
			_lblSpo2High.Text = "1024";
			// 
			// _lblRrHigh
			// 
			_lblRrHigh.AutoSize = true;
			_lblRrHigh.BackColor = Color.Black;
			_lblRrHigh.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblRrHigh.ForeColor = Color.White;
			_lblRrHigh.Location = new Point(-3, 53);
			_lblRrHigh.Name = "_lblSpo2High";
			_lblRrHigh.Size = new Size(31, 14);
			_lblRrHigh.TabIndex = 100;
			_lblRrHigh.Text = "1024";
			// 
			// _lblRrLow
			// 
			_lblRrLow.AutoSize = true;
			_lblRrLow.BackColor = Color.Black;
			_lblRrLow.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblRrLow.ForeColor = Color.White;
			_lblRrLow.Location = new Point(-3, 53);
			_lblRrLow.Name = "_lblSpo2High";
			_lblRrLow.Size = new Size(31, 14);
			_lblRrLow.TabIndex = 100;
			_lblRrLow.Text = "1024";
			// 
			// _lblNibpHigh
			// 
			_lblNibpHigh.AutoSize = true;
			_lblNibpHigh.BackColor = Color.Black;
			_lblNibpHigh.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblNibpHigh.ForeColor = Color.White;
			_lblNibpHigh.Location = new Point(-3, 148);
			_lblNibpHigh.Name = "_lblNibpHigh";
			_lblNibpHigh.Size = new Size(31, 14);
			_lblNibpHigh.TabIndex = 101;
			_lblNibpHigh.Text = "1024";
			// 
			// _lblNibpLow
			// 
			_lblNibpLow.AutoSize = true;
			_lblNibpLow.BackColor = Color.Black;
			_lblNibpLow.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblNibpLow.ForeColor = Color.White;
			_lblNibpLow.Location = new Point(-3, 213);
			_lblNibpLow.Name = "_lblNibpLow";
			_lblNibpLow.Size = new Size(31, 14);
			_lblNibpLow.TabIndex = 102;
			_lblNibpLow.Text = "1024";
			// 
			// _lblTempHigh
			// 
			_lblTempHigh.AutoSize = true;
			_lblTempHigh.BackColor = Color.Black;
			_lblTempHigh.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblTempHigh.ForeColor = Color.White;
			_lblTempHigh.Location = new Point(-3, 436);
			_lblTempHigh.Name = "_lblTempHigh";
			_lblTempHigh.Size = new Size(31, 14);
			_lblTempHigh.TabIndex = 109;
			_lblTempHigh.Text = "1024";
			// 
			// _lblTempLow
			// 
			_lblTempLow.AutoSize = true;
			_lblTempLow.BackColor = Color.Black;
			_lblTempLow.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblTempLow.ForeColor = Color.White;
			_lblTempLow.Location = new Point(-3, 454);
			_lblTempLow.Name = "_lblTempLow";
			_lblTempLow.Size = new Size(31, 14);
			_lblTempLow.TabIndex = 110;
			_lblTempLow.Text = "1024";
			// 
			// _lblSpo2Low
			// 
			_lblSpo2Low.AutoSize = true;
			_lblSpo2Low.BackColor = Color.Black;
			_lblSpo2Low.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblSpo2Low.ForeColor = Color.White;
			_lblSpo2Low.Location = new Point(-3, 75);
			_lblSpo2Low.Name = "_lblSpo2Low";
			_lblSpo2Low.Size = new Size(31, 14);
			_lblSpo2Low.TabIndex = 113;
			_lblSpo2Low.Text = "1024";
			// 
			// _lblHrHigh
			// 
			_lblHrHigh.AutoSize = true;
			_lblHrHigh.BackColor = Color.Black;
			_lblHrHigh.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblHrHigh.ForeColor = Color.White;
			_lblHrHigh.Location = new Point(-3, 97);
			_lblHrHigh.Name = "_lblHrHigh";
			_lblHrHigh.Size = new Size(31, 14);
			_lblHrHigh.TabIndex = 114;
			_lblHrHigh.Text = "1024";
			// 
			// _lblHrLow
			// 
			_lblHrLow.AutoSize = true;
			_lblHrLow.BackColor = Color.Black;
			_lblHrLow.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblHrLow.ForeColor = Color.White;
			_lblHrLow.Location = new Point(-3, 114);
			_lblHrLow.Name = "_lblHrLow";
			_lblHrLow.Size = new Size(31, 14);
			_lblHrLow.TabIndex = 115;
			_lblHrLow.Text = "1024";
			// 
			// _lblGcsHigh
			// 
			_lblGcsHigh.AutoSize = true;
			_lblGcsHigh.BackColor = Color.Black;
			_lblGcsHigh.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblGcsHigh.ForeColor = Color.White;
			_lblGcsHigh.Location = new Point(-3, 97);
			_lblGcsHigh.Name = "_lblGcsHigh";
			_lblGcsHigh.Size = new Size(31, 14);
			_lblGcsHigh.TabIndex = 114;
			_lblGcsHigh.Text = "1024";
			// 
			// _lblGcsLow
			// 
			_lblGcsLow.AutoSize = true;
			_lblGcsLow.BackColor = Color.Black;
			_lblGcsLow.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblGcsLow.ForeColor = Color.White;
			_lblGcsLow.Location = new Point(-3, 114);
			_lblGcsLow.Name = "_lblGcsLow";
			_lblGcsLow.Size = new Size(31, 14);
			_lblGcsLow.TabIndex = 115;
			_lblGcsLow.Text = "1024";
			// 
			// _lblTrend10
			// 
			_lblTrend10.AutoSize = true;
			_lblTrend10.BackColor = Color.Black;
			_lblTrend10.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblTrend10.ForeColor = Color.White;
			_lblTrend10.Location = new Point(129, 36);
			_lblTrend10.Name = "_lblTrend10";
			_lblTrend10.Size = new Size(23, 14);
			_lblTrend10.TabIndex = 117;
			_lblTrend10.Text = "-10";
			// 
			// _lblTrend20
			// 
			_lblTrend20.AutoSize = true;
			_lblTrend20.BackColor = Color.Black;
			_lblTrend20.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblTrend20.ForeColor = Color.White;
			_lblTrend20.Location = new Point(76, 36);
			_lblTrend20.Name = "_lblTrend20";
			_lblTrend20.Size = new Size(23, 14);
			_lblTrend20.TabIndex = 118;
			_lblTrend20.Text = "-20";
			// 
			// _lblTrend30
			// 
			_lblTrend30.AutoSize = true;
			_lblTrend30.BackColor = Color.Black;
			_lblTrend30.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblTrend30.ForeColor = Color.White;
			_lblTrend30.Location = new Point(22, 36);
			_lblTrend30.Name = "_lblTrend30";
			_lblTrend30.Size = new Size(23, 14);
			_lblTrend30.TabIndex = 119;
			_lblTrend30.Text = "-30";
			// 
			// _lblEcgVScale
			// 
			_lblEcgVScale.AutoSize = true;
			_lblEcgVScale.BackColor = Color.Black;
			_lblEcgVScale.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblEcgVScale.ForeColor = Color.White;
			_lblEcgVScale.Location = new Point(645, 70);
			_lblEcgVScale.Name = "_lblEcgVScale";
			_lblEcgVScale.Size = new Size(31, 14);
			_lblEcgVScale.TabIndex = 95;
			_lblEcgVScale.Text = "1024";
			// 
			// _lblEcgHScale
			// 
			_lblEcgHScale.AutoSize = true;
			_lblEcgHScale.BackColor = Color.Black;
			_lblEcgHScale.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblEcgHScale.ForeColor = Color.White;
			_lblEcgHScale.Location = new Point(645, 70);
			_lblEcgHScale.Name = "_lblEcgHScale";
			_lblEcgHScale.Size = new Size(31, 14);
			_lblEcgHScale.TabIndex = 95;
			_lblEcgHScale.Text = "1024";
			// 
			// _lblExtended
			// 
			_lblExtended.AutoSize = true;
			_lblExtended.BackColor = Color.Black;
			_lblExtended.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblExtended.ForeColor = Color.White;
			_lblExtended.Location = new Point(645, 70);
			_lblExtended.Name = "_lblExtended";
			_lblExtended.Size = new Size(31, 14);
			_lblExtended.TabIndex = 95;
			_lblExtended.Text = "";
			// 
			// _lblPacemaker
			// 
			_lblPacemaker.AutoSize = true;
			_lblPacemaker.BackColor = Color.Black;
			_lblPacemaker.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblPacemaker.ForeColor = Color.White;
			_lblPacemaker.Location = new Point(645, 70);
			_lblPacemaker.Name = "_lblPacemaker";
			_lblPacemaker.Size = new Size(31, 14);
			_lblPacemaker.TabIndex = 95;
			_lblPacemaker.Text = "";
			// 
			// _lblSaturation
			// 
			_lblSaturation.AutoSize = true;
			_lblSaturation.BackColor = Color.Black;
			_lblSaturation.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblSaturation.ForeColor = Color.White;
			_lblSaturation.Location = new Point(645, 70);
			_lblSaturation.Name = "_lblSaturdation";
			_lblSaturation.Size = new Size(31, 14);
			_lblSaturation.TabIndex = 95;
			_lblSaturation.Text = "";

			// 
			// _lblWaveTimeHigh
			// 
			_lblWaveTimeHigh.AutoSize = false;
			// The time labels get a fixed width of 55. OnResize reserves this width on both sides
			// of the waveforms, and UpdateControlLocations places the labels beside the waveform
			// scroll bar.
			_lblWaveTimeHigh.Size = new Size(55, _lblWaveTimeHigh.Size.Height);
			_lblWaveTimeHigh.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// _lblWaveTimeLow
			// 
			_lblWaveTimeLow.AutoSize = false;
			_lblWaveTimeLow.Size = new Size(55, _lblWaveTimeHigh.Size.Height);
			_lblWaveTimeLow.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _lblEcgHigh
			// 
			_lblEcgHigh.AutoSize = true;
			_lblEcgHigh.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _lblEcgLow
			// 
			_lblEcgLow.AutoSize = true;
			_lblEcgLow.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _lblPlethHigh
			// 
			_lblPlethHigh.AutoSize = false;
			// Pleth axis labels have a fixed 30 px width with right alignment, so their text ends
			// right next to the graph edge.
			_lblPlethHigh.Size = new Size(30, _lblWaveTimeHigh.Size.Height);
			_lblPlethHigh.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _lblPlethLow
			// 
			_lblPlethLow.AutoSize = false;
			_lblPlethLow.Size = new Size(30, _lblWaveTimeHigh.Size.Height);
			_lblPlethLow.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _btnDec
			// 
			if (MivarelConfig.GET_INSTANCE()._iconStyle == 1)
			{
				_btnDec.Size = new Size(20, 20);
			}
			else
			{
				_btnDec.Size = new Size(50, 20);
			}
			_btnDec.Text = "-";
			_btnDec.TextAlign = ContentAlignment.MiddleCenter;
			_btnDec.UseVisualStyleBackColor = true;
			// Both scale buttons share GraphScaleView, which tells minus from plus by sender.
			_btnDec.Click += GraphScaleView;
			// 
			// _btnInc
			// 
			if (MivarelConfig.GET_INSTANCE()._iconStyle == 1)
			{
				_btnInc.Size = new Size(20, 20);
			}
			else
			{
				_btnInc.Size = new Size(50, 20);
			}
			_btnInc.Text = "+";
			_btnInc.TextAlign = ContentAlignment.MiddleCenter;
			_btnInc.UseVisualStyleBackColor = true;
			_btnInc.Click += GraphScaleView;
			// 
			// VitalPanelLimited
			// 
			BackgroundImageLayout = ImageLayout.None;
			BackColor = Color.Black;
			// 1152×891 is the design size. OnResize recomputes every drawing rectangle from the
			// actual size.
			ClientSize = new Size(1152, 891);
			// Controls added earlier sit higher in the z-order, so the scale buttons and the
			// upload and peeking labels appear above any later control they overlap.
			Controls.Add(_btnDec);
			Controls.Add(_btnInc);
			Controls.Add(_lblUpload);
			Controls.Add(_lblPeeking);
			Controls.Add(_lblTrend30);
			Controls.Add(_lblTrend20);
			Controls.Add(_lblTrend10);
			Controls.Add(_lblHrLow);
			Controls.Add(_lblHrHigh);
			Controls.Add(_lblGcsLow);
			Controls.Add(_lblGcsHigh);
			Controls.Add(_lblSpo2Low);
			Controls.Add(_lblTempLow);
			Controls.Add(_lblTempHigh);
			Controls.Add(_lblRrLow);
			Controls.Add(_lblRrHigh);
			Controls.Add(_lblNibpLow);
			Controls.Add(_lblNibpHigh);
			Controls.Add(_lblSpo2High);
			Controls.Add(_lblWaveTimeHigh);
			Controls.Add(_lblWaveTimeLow);
			Controls.Add(_sbTrend);
			Controls.Add(_pbTempAlarm);
			Controls.Add(_pbRrAlarm);
			Controls.Add(_pbGcsAlarm);
			Controls.Add(_pbTempArrow);
			Controls.Add(_pbRrArrow);
			Controls.Add(_pbNibpArrow);
			Controls.Add(_pbHrArrow);
			Controls.Add(_pbSpo2Arrow);
			Controls.Add(_lblSaturation);
			Controls.Add(_sbWaveform);
			Controls.Add(_lblPleth);
			Controls.Add(_lblEcg);
			Controls.Add(_lblE);
			Controls.Add(_lblV);
			Controls.Add(_lblM);
			Controls.Add(_lblEVal);
			Controls.Add(_lblVVal);
			Controls.Add(_lblMVal);
			Controls.Add(_lblGcs);
			Controls.Add(_lblGcsVal);
			Controls.Add(_lblHrVal);
			Controls.Add(_lblDiaVal);
			Controls.Add(_lblSysVal);
			Controls.Add(_lblMapVal);
			Controls.Add(_lblRrVal);
			Controls.Add(_lblTempVal);
			Controls.Add(_lblSpo2Val);
			Controls.Add(_lblTempUnits);
			Controls.Add(_lblTemp);
			Controls.Add(_lblRrUnits);
			Controls.Add(_lblNibpUnits);
			Controls.Add(_lblHrUnits);
			Controls.Add(_lblSys);
			Controls.Add(_lblDia);
			Controls.Add(_lblMap);
			Controls.Add(_lblRr);
			Controls.Add(_lblHr);
			Controls.Add(_lblSpo2);
			Controls.Add(_lblEcgHScale);
			Controls.Add(_lblEcgVScale);
			Controls.Add(_lblExtended);
			Controls.Add(_lblPacemaker);
			Name = "TraumaBayPanel";
			Text = "Radial";
			((System.ComponentModel.ISupportInitialize)(this._pbEcg)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._pbPleth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._pbSpo2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._pbHr)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._pbNibp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._pbRr)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._pbTemp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._pbSpo2Arrow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._pbHrArrow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._pbNibpArrow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._pbRrArrow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._pbTempArrow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._pbTempAlarm)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._pbRrAlarm)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._pbGcsAlarm)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._pbHrAlarm)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._pbSpo2Alarm)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._pbMapAlarm)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._pbSysAlarm)).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		///<summary>
		/// Clean up any resources being used.
		/// </summary>
		~VitalPanelLimited()
		{
			// Releases the window Graphics if Dispose did not. The empty catch keeps an exception
			// from escaping the finalizer, which would end the process.
			if (_clientDC != null)
			{
				try
				{
					_clientDC.Dispose();
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Loop version of GraphicsHandling. Every 30 ms it serves scroll reloads, battery redraws
		/// and the live sweep, taking objSync around drawing into _drawArea. It does not check for
		/// resizes or blit to the window, and it runs until _stopThread is set.
		/// </summary>
		public void GraphicsHandlingThread()
		{
			while (!_stopThread)
			{
				//Currently 33 frames per second
				System.Threading.Thread.Sleep(30);
				//10.5 = 1 second

				if (_updateWaveformFromSb)
				{
					byte[] buf;
					// Full sweep reads five records starting at the scroll position, so five
					// seconds of data fill the screen. Otherwise it reads one record.
					if (_bFullSweep)
					{
						buf = _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle, _sbWaveform.Value, 5);
					}
					else
					{
						buf = _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle, _sbWaveform.Value, 1);
					}

					_lastRead = DateTime.Now.Ticks;

					// Without an active dongle, ECG, resp and pleth all come from the patient
					// file, and the ECG is converted using the patient's gain setting.
					if (_workingDongle == null || _workingDongle.status == 0)
					{
						_rallenorAdaptor.ExtractWaveforms(_gEcg._graphData, _gResp._graphData,
						                              _gPleth._graphData, buf, waveform_dsn);
						_rallenorAdaptor.ConvertToMvZero(ref _gEcg._graphData, _workingPatient.ecg_gain_control);
					}
					else
					{
						// Offsets the dongle's own sequence number by how far the scroll bar sits
						// below its maximum. For example, dongle 900, maximum 995 and value 990
						// give 895.
						int minDsn = _workingDongle.data_sequence_number - (_sbWaveform.Maximum - _sbWaveform.Value);
						_rallenorAdaptor.ExtractWaveforms(_gEcg._graphData, null,
						                              _gPleth._graphData, buf);
						buf = _patientFileHandling.ReadDongleData(_workingDongle.data_file_handle,
						                                          minDsn, 5);
					}

					// Marks the end of the scrolled window as the last loaded number. After the
					// hold timer expires it differs from the patient's number, so the live path
					// reloads current data.
					_lastDsn = _sbWaveform.Value + 5;

					lock (objSync)
					{
						UpdateWaveforms(false);
						if (_bGridlines)
							DrawGridlines(-1);
						_gEcg.Draw(_drawArea);
						_gPleth.Draw(_drawArea);
					}

					_updateWaveformFromSb = false;
				}

				if (_updateBackground)
				{
					_updateBackground = false;
				}

				if (_updateBattery)
				{
					_updateBattery = false;
					lock (objSync)
					{
						UpdateBattery();
					}
				}

				// The live sweep runs only when no waveform scroll hold is active.
				if (!_tmrWaveform.Enabled)
				{
					//100 nano seconds per tick
					//1000 milliseconds per second,
					//10000
					//10500000
					float percent = (float) ((DateTime.Now.Ticks - _lastRead)/10500000f);
					// 10,500,000 ticks is 1.05 s, so percent is the share of one record interval
					// that has elapsed. For example, 525 ms gives 0.5, which puts the sweep
					// halfway across the section.
					_currentWaveformDrawPoint = (int) (percent*_rWaveforms.Width);
					if (percent > 1)
						percent = 1;
					lock (objSync)
					{
						DrawGridlines(-1);
					}
					if (_bFullSweep)
					{
						lock (objSync)
						{
							_gEcg.DrawWaveforms(_drawArea, percent, _section);
							_gPleth.DrawWaveforms(_drawArea, percent, _section);
						}
						// Records this tick's sweep section strip. For example, an ECG width of
						// 455 with _section 2 gives x = Left + 182 and width 91, spanning from the
						// top of the ECG to the bottom of the pleth.
						if (_drawRectangleCount < MAX_DRAW_RECTANGLES)
						{
							_drawRectangles[_drawRectangleCount] = new Rectangle(_rEcg.Left + (_rEcg.Width*_section/5),
							                                                     _rEcg.Top,
							                                                     _rEcg.Width/5,
							                                                     _rPleth.Bottom - _rEcg.Top);
							_drawRectangleCount++;
						}
					}
					else
					{
						lock (objSync)
						{
							_gEcg.Draw(_drawArea);
							_gPleth.Draw(_drawArea);
						}
					}

					// A new data sequence number means new records are ready to load into the
					// waveforms.
					if (_workingPatient != null && _lastDsn != _workingPatient.data_sequence_number)
					{
						byte[] buf;
						if (_bFullSweep)
						{
							// Reads the latest five records, from number minus 4 to the current
							// number. For example, 100 reads records 96 to 100.
							buf = _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle,
							                                           _workingPatient.data_sequence_number - 4, 5);
						}
						else
						{
							buf = _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle,
							                                           _workingPatient.data_sequence_number, 1);
						}
						// Moves to the next fifth of the sweep and restarts the elapsed clock, so
						// percent starts again from 0 for the new section.
						_section = (_section + 1)%5;
						_lastRead = DateTime.Now.Ticks;

						// Resizes the resp graph when SetPatient or SetDongle changed _respWave
						// between 50 and 100 samples.
						if (_gResp._graphData.Length != _respWave.Length)
							_gResp.SetDataSize(_respWave.Length);

						if (_workingDongle == null || _workingDongle.status == 0)
						{
							_rallenorAdaptor.ExtractWaveforms(_gEcg._graphData,
							                              _gResp._graphData,
							                              _gPleth._graphData, buf);
							_rallenorAdaptor.ConvertToMvZero(ref _gEcg._graphData, _workingPatient.ecg_gain_control);
						}
						else
						{
							int minDsn = _workingDongle.data_sequence_number - (_sbWaveform.Maximum - _sbWaveform.Value);
							_rallenorAdaptor.ExtractWaveforms(_gEcg._graphData, null,
							                              _gPleth._graphData, buf);
							buf = _patientFileHandling.ReadDongleData(_workingDongle.data_file_handle,
							                                          minDsn - 5, 5);
							// With a dongle, the resp waveform comes from the dongle file five
							// records before minDsn, not from the patient file.
							_rallenorAdaptor.ExtractDongleWaveform(_gResp._graphData, buf);
						}
						_lastDsn = _workingPatient.data_sequence_number;
						UpdateWaveforms(true);
					}
				}
			}
		}

		//Tick handling
		public void GraphicsHandling(object sender, EventArgs e)
		{
			int tmpdsn = 0;
			// A size mismatch between the frame bitmap and the control means a resize happened.
			// Both DCs and the bitmap are rebuilt before anything is drawn at the new size.
			if (this.Size.Height > 0 && _drawArea.Size != Size)
			{
				if (_clientDC != null)
				{
					_clientDC.Dispose();
				}
				// A new window Graphics and a new memory DC replace the old ones, and the old
				// memory DC is deleted first so it is not leaked.
				_clientDC = CreateGraphics();
				pTarget = _clientDC.GetHdc();
				if (pSource != IntPtr.Zero)
					Win32Support.DeleteDC(pSource);
				pSource = Win32Support.CreateCompatibleDC(pTarget);
				_clientDC.ReleaseHdc(pTarget);

				// The new frame is 24-bit RGB and starts black. It is cleared before any graph is
				// drawn onto it.
				_drawArea = new Bitmap(Size.Width, Size.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
				Graphics tmp = Graphics.FromImage(_drawArea);
				_clientDC.SetClip(ClientRectangle);
				tmp.Clear(Color.Black);
				tmp.Dispose();
				// Graph rescaling is skipped during construction, before loaded is set. The
				// background and battery are always redrawn, because the new bitmap is empty.
				if (loaded)
				{
					SetGraphAxisValues();
					UpdateTrends();
					UpdateWaveforms(true);
				}
				DrawBackground();
				UpdateBattery();
				_updateBackground = true;
			}
			else if (Size.Height <= 0)
			{
				// A zero or negative height, as when the panel is minimized, skips the whole
				// frame, including the blit.
				return;
			}

			// A waveform reload requested by a user scroll. WaveformGraphingHandling sets this
			// only when a patient exists, so _workingPatient is not null here.
			if (_updateWaveformFromSb)
			{
				byte[] buf;
				if (_bFullSweep)
				{
					buf = _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle, _sbWaveform.Value, 5);
				}
				else
				{
					buf = _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle, _sbWaveform.Value, 1);
				}

				_lastRead = DateTime.Now.Ticks;

				if (_workingDongle == null || _workingDongle.status == 0)
				{
					_rallenorAdaptor.ExtractWaveforms(_gEcg._graphData, _gResp._graphData,
					                              _gPleth._graphData, buf, waveform_dsn);
					_rallenorAdaptor.ConvertToMvZero(ref _gEcg._graphData, _workingPatient.ecg_gain_control);
				}
				else
				{
					int minDsn = _workingDongle.data_sequence_number - (_sbWaveform.Maximum - _sbWaveform.Value);
					_rallenorAdaptor.ExtractWaveforms(_gEcg._graphData, null,
					                              _gPleth._graphData, buf);
					buf = _patientFileHandling.ReadDongleData(_workingDongle.data_file_handle,
					                                          minDsn, 5);
				}

				// The shown window ends five records after the scroll value. SetTime labels its
				// first and last records.
				_lastDsn = _sbWaveform.Value + 5;
				SetTime(_lastDsn);

				UpdateWaveforms(false);
				if (_bGridlines)
					DrawGridlines(-1);
				_gEcg.Draw(_drawArea);
				_gPleth.Draw(_drawArea);

				_updateWaveformFromSb = false;
			}

			// A trend scroll, a live trend maximum change or an active upload asks for the trend
			// graphs to be refilled from the trend scroll value.
			if (_updateTrendFromSb)
			{
				// Turns the trend tooltip off while the trends are refilled.
				_lsiToolTip.Active = false;
				_lastTrendDsn = _sbTrend.Value;

				// Refills all seven trend buffers, including the NIBP low series, from the patient
				// file at the trend scroll position. UpdateTrends then rescales and redraws them.
				_rallenorAdaptor.ExtractMaxTrendValues(_gSpo2._graphData, _gHr._graphData,
				                                   _gNibp._graphData, _gNibp._lowGraphData, _gRr._graphData,
				                                   _gTemp._graphData, _gGcs._graphData,
				                                   _sbTrend.Value, _workingPatient, _patientFileHandling);

				UpdateTrends();
				_updateTrendFromSb = false;
			}

			// Paint requests only set this flag, and it is cleared here with no extra work,
			// because the frame is redrawn and blitted each tick anyway.
			if (_updateBackground)
			{
				_updateBackground = false;
			}

			if (_updateBattery)
			{
				_updateBattery = false;
				UpdateBattery();
			}

			// Live mode: every tick repaints the ECG area grid and then draws either the current
			// sweep section or the whole trace.
			if (!_tmrWaveform.Enabled)
			{
				//100 nano seconds per tick
				//1000 milliseconds per second,
				//10000
				//10500000
				float percent = (float) ((DateTime.Now.Ticks - _lastRead)/10500000f);
				_currentWaveformDrawPoint = (int) (percent*_rWaveforms.Width);
				if (percent > 1)
					percent = 1;

				DrawGridlines(-1);

				// Full sweep draws each waveform progressively up to percent within the current
				// fifth. The other mode redraws the complete data on every tick.
				if (_bFullSweep)
				{
					_gEcg.DrawWaveforms(_drawArea, percent, _section);
					_gPleth.DrawWaveforms(_drawArea, percent, _section);

					if (_drawRectangleCount < MAX_DRAW_RECTANGLES)
					{
						_drawRectangles[_drawRectangleCount] = new Rectangle(_rEcg.Left + (_rEcg.Width*_section/5),
						                                                     _rEcg.Top,
						                                                     _rEcg.Width/5,
						                                                     _rPleth.Bottom - _rEcg.Top);
						_drawRectangleCount++;
					}
				}
				else
				{
					_gEcg.Draw(_drawArea);
					_gPleth.Draw(_drawArea);
				}

				// New data is loaded only when the patient's sequence number has moved past the
				// last loaded one.
				if (_workingPatient != null && _lastDsn != _workingPatient.data_sequence_number)
				{
					byte[] buf;
					if (_bFullSweep)
					{
						buf = _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle,
						                                           _workingPatient.data_sequence_number - 4, 5);
					}
					else
					{
						buf = _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle,
						                                           _workingPatient.data_sequence_number, 1);
					}

					// Moves to the next fifth of the sweep and restarts the elapsed clock, so
					// percent starts again from 0 for the new section.
					_section = (_section + 1)%5;
					_lastRead = DateTime.Now.Ticks;

					if (_gResp._graphData.Length != _respWave.Length)
						_gResp.SetDataSize(_respWave.Length);

					// Without an active dongle, all three waveforms come from the patient records.
					// With one, resp is read from the dongle file instead.
					if (_workingDongle == null || _workingDongle.status == 0)
					{
						_rallenorAdaptor.ExtractWaveforms(_gEcg._graphData,
						                              _gResp._graphData,
						                              _gPleth._graphData, buf);
						_rallenorAdaptor.ConvertToMvZero(ref _gEcg._graphData, _workingPatient.ecg_gain_control);
					}
					else
					{
						int minDsn = _workingDongle.data_sequence_number - (_sbWaveform.Maximum - _sbWaveform.Value);
						_rallenorAdaptor.ExtractWaveforms(_gEcg._graphData, null,
						                              _gPleth._graphData, buf);
						buf = _patientFileHandling.ReadDongleData(_workingDongle.data_file_handle,
						                                          minDsn - 5, 5);
						_rallenorAdaptor.ExtractDongleWaveform(_gResp._graphData, buf);
					}
					_lastDsn = _workingPatient.data_sequence_number;

					// This check always passes inside the live block, so the time labels follow
					// the newest record.
					if (!_tmrWaveform.Enabled)
					{
						SetTime(_lastDsn);
					}

					UpdateWaveforms(true);
				}
			}
			// Copies the finished frame to the window on every tick, even when nothing new was
			// drawn.
			Draw();
		}

		/// <summary>
		/// A different patient object resets the display, enables the scroll bars and update
		/// timers, and clears any scroll hold, so the new patient starts in live mode. The dongle
		/// and resp buffer size are updated after that, and the readouts are refreshed last.
		/// </summary>
		public void SetPatient(Patient patient, Dongle dongle)
		{
			if (_workingPatient != patient)
			{
				// The reset runs before _workingPatient is replaced, so nothing from the previous
				// patient remains on the display.
				ResetDisplay();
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
			{
				_workingDongle = dongle;
			}

			// A dongle with status 1 needs 100 resp samples. Without a dongle, or with status 0,
			// the buffer is 50 long. Any other status leaves the buffer as it is. The live path
			// resizes _gResp to match on its next read.
			if (_workingDongle != null && _workingDongle.status == 1 && _respWave.Length != 100)
			{
				_respWave = new int[100];
			}
			else if (_workingDongle == null || (_workingDongle.status == 0 && _respWave.Length != 50))
			{
				_respWave = new int[50];
			}
			UpdateValues();
		}

		/// <summary>
		/// Same dongle and resp-size rules as SetPatient, but the patient and the display are left
		/// alone.
		/// </summary>
		public void SetDongle(Dongle dongle)
		{
			if (_workingDongle != dongle)
			{
				_workingDongle = dongle;
			}

			if (_workingDongle != null && _workingDongle.status == 1 && _respWave.Length != 100)
			{
				_respWave = new int[100];
			}
			else if (_workingDongle == null || (_workingDongle.status == 0 && _respWave.Length != 50))
			{
				_respWave = new int[50];
			}
		}

		//Time hh:mm:ss
		private void SetTime(int dsnHigh)
		{
			// Without a patient, both time labels show dashes.
			if (_workingPatient == null)
			{
				_lblWaveTimeHigh.Text = "--:--:--";
				_lblWaveTimeLow.Text = "--:--:--";
				return;
			}

			// The data sequence number is treated as seconds. For example, 3725 gives "1:02:05"
			// for the high label and 3720 gives "1:02:00" for the low label, five records earlier.
			int dsnLow = dsnHigh - 5;
			int hrh, hrl, mnh, mnl;
			int seh = dsnHigh%60;
			int sel = dsnLow%60;

			hrh = dsnHigh/3600;
			hrl = dsnLow/3600;
			mnh = (dsnHigh%3600)/60;
			mnl = (dsnLow%3600)/60;

			_lblWaveTimeHigh.Text = String.Format("{0}:{1:00}:{2:00}", hrh, mnh, seh);
			_lblWaveTimeLow.Text = String.Format("{0}:{1:00}:{2:00}", hrl, mnl, sel);
		}

		//Updates the trends and static fields based on patient data
		public void UpdateValues()
		{
			// Copies the patient's current readings into the labels, decides the upload status,
			// sets both scroll ranges and recomputes alarm colors. With no patient, only the
			// layout suspend and resume run.
			SuspendLayout();
			if (_workingPatient != null)
			{
				_lblSpo2Val.Text = _workingPatient.SPO2;
				_lblTempVal.Text = _workingPatient.TEMP;
				_lblRrVal.Text = _workingPatient.RR;
				_lblMapVal.Text = _workingPatient.MAP;
				_lblSysVal.Text = _workingPatient.SYS;
				_lblDiaVal.Text = _workingPatient.DIA;
				_lblHrVal.Text = _workingPatient.HR;
				_lblGcsVal.Text = _workingPatient.GCS;

				_lblMVal.Text = _workingPatient.GCS_M;
				_lblVVal.Text = _workingPatient.GCS_V;
				_lblEVal.Text = _workingPatient.GCS_E;

				// Without an active dongle, RR and EtCO2 come from the patient. With one, the
				// dongle's values overwrite the patient RR set a few lines above.
				if (_workingDongle == null || _workingDongle.status == 0)
				{
					_lblEtco2Val.Text = _workingPatient.ETCO2;
					_lblRrVal.Text = _workingPatient.RR;
				}
				else
				{
					_lblRrVal.Text = _workingDongle.RR;
					_lblEtco2Val.Text = _workingDongle.ETCO2;
				}

				// Switches the main form's Stop and Take buttons, showing Stop while a reading is
				// in progress.
				if (_workingPatient.taking_reading == 1)
				{
					_mainForm._tsbStop.Visible = true;
					_mainForm._tsbTake.Visible = false;
				}
				else
				{
					_mainForm._tsbStop.Visible = false;
					_mainForm._tsbTake.Visible = true;
				}

				// A network patient whose upload is incomplete hides the print option and shows
				// Uploading, Blocked or Queued. While uploading is active it also requests a trend
				// refresh on each call.
				if (!_workingPatient.uploadComplete &&
				    !_workingPatient.isSerial)
				{
					_mainForm.EnablePrintIcon(false);
					_lblUpload.Visible = true;
					if (_workingPatient.uploadingActive)
					{
						_lblUpload.Text = "Uploading";
						_updateTrendFromSb = true;
					}
					else if (_workingPatient.IS_TCP_ACTIVE)
					{
						_lblUpload.Text = "Blocked";
					}
					else
					{
						_lblUpload.Text = "Queued";
					}
				}
				else
				{
					_mainForm.EnablePrintIcon(true);
					_lblUpload.Visible = false;
				}
				// For example, sequence number 1234 gives a waveform maximum of 1229, so a
				// five-record window still fits, and a trend maximum of 1230, rounded down to the
				// step of 10.
				_sbWaveform.Maximum = _workingPatient.data_sequence_number - 5;
				_sbWaveform.Minimum = 0;
				_sbTrend.Maximum = _workingPatient.data_sequence_number - (_workingPatient.data_sequence_number%10);
				_sbTrend.Minimum = 0;

				// Unless the user is holding a scrolled position, both bars follow the newest
				// data. That moves the trend bar, which raises ValueChanged and refreshes the
				// trends.
				if (!_tmrWaveform.Enabled)
				{
					_sbWaveform.Value = _sbWaveform.Maximum;
				}

				if (!_tmrTrend.Enabled)
				{
					_sbTrend.Value = _sbTrend.Maximum;
				}

				// hr_source 1 labels the rate HR. Any other source labels it PR.
				if (_workingPatient.hr_source == 1)
				{
					_lblHr.Text = "HR";
				}
				else
				{
					_lblHr.Text = "PR";
				}

				if (_workingPatient.filter_ecg == 0)
				{
					_lblPacemaker.Text = "Pacemaker";
				}
				else
				{
					_lblPacemaker.Text = "";
				}

				if (_workingPatient.ecg_filter_control == 1)
				{
					_lblExtended.Text = "Extended";
				}
				else
				{
					_lblExtended.Text = "";
				}

				if (_workingPatient.ecg_saturation > 0)
				{
					_lblSaturation.Text = "Saturation";
				}
				else
				{
					_lblSaturation.Text = "";
				}

				// While the patient is peeking, each call flips the label's visibility, so it
				// blinks at the rate UpdateValues runs.
				if (_workingPatient.IS_PATIENT_PEEKING)
				{
					FlashPeek(!_lblPeeking.Visible);
				}
				else
				{
					FlashPeek(false);
				}

				// Layout, alarm colors and a battery redraw on the next tick all follow each value
				// refresh.
				UpdateControlLocations();
				CheckAlarmValues();
				_updateBattery = true;
			}
			ResumeLayout(false);
			PerformLayout();
		}

		//Updates the alarm colors
		public void CheckAlarmValues()
		{
			// HR, SpO2, systolic and diastolic codes come from one call. Temperature, GCS and RR
			// are checked one by one below.
			_mainForm._alarmHandler.AlarmFromRallenor(_workingPatient, out _alHr, out _alSpo2, out _alSys, out _alDia);

			//RALLENOR handles cuts off data after the 0 decimal place, TB does conversion itself
			_alTemp = _mainForm._alarmHandler.CheckAlarm(AlarmItem.TEMPERATURE,
			                                             (_workingPatient.TEMP_VAL == -1)
			                                             	? _workingPatient.TEMP_VAL
			                                             	: (_workingPatient.TEMP_VAL*10));
			_alGcs = _mainForm._alarmHandler.CheckAlarm(AlarmItem.GCS, _workingPatient.GCS_VAL);
			_alRr = _mainForm._alarmHandler.CheckAlarm(AlarmItem.RR, _workingPatient.RR_VAL);
			// The NIBP title takes the more severe of the systolic and diastolic codes.
			_alNibp = Math.Max(_alSys, _alDia);

			ProcessColorCodes();
		}

		//Set the icon to checkAlarms
		public void ProcessColorCodes()
		{
			// Only RR, temperature and GCS have an alarm icon here. The other groups pass null and
			// only change text color.
			SetAlarmIcon(null, _alSpo2, new Control[2] {_lblSpo2, _lblSpo2Val}, false);
			SetAlarmIcon(null, _alHr, new Control[3] {_lblHr, _lblHrVal, _lblHrUnits}, false);
			SetAlarmIcon(null, _alSys, new Control[2] {_lblSysVal, _lblSys}, false);
			SetAlarmIcon(null, _alDia, new Control[2] { _lblDiaVal, _lblDia }, false);
			SetAlarmIcon(_pbRrAlarm, _alRr,
			             new Control[3] {_lblRr, _lblRrVal, _lblRrUnits}, false);
			SetAlarmIcon(_pbTempAlarm, _alTemp,
			             new Control[3] {_lblTemp, _lblTempUnits, _lblTempVal}, false);
			SetAlarmIcon(null, _alNibp,
			             new Control[2] {_lblNibp, _lblNibpUnits}, false);
			SetAlarmIcon(_pbGcsAlarm, _alGcs,
			             new Control[9] {_lblGcs, _lblGcsTime, _lblGcsVal, _lblM, _lblMVal, _lblV, _lblVVal, _lblE, _lblEVal}, false);
		}

		/// <summary>
		/// code 1 keeps lime with the alarm image, 2 shows yellow with alarm2, 3 shows red with
		/// alarm3, and 4 keeps lime with the silent image. isSilent swaps alarm5 in for codes 1 to
		/// 3, and any other code keeps lime with alarm2.
		/// </summary>
		public void SetAlarmIcon(PictureBox pb, int code, Control[] colors, Boolean isSilent)
		{
			//Lime is default
			Color displayColor = Color.Lime;
			if (code == 1)
			{
				if (pb != null)
				{
					pb.Image = isSilent ? Resources.alarm5 : Resources.alarm;
				}
			}
			else if (code == 2)
			{
				//Yellow
				if (pb != null)
				{
					pb.Image = isSilent ? Resources.alarm5 : Resources.alarm2;
				}
				displayColor = Color.Yellow;
			}
			else if (code == 3)
			{
				//Red
				if (pb != null)
				{
					pb.Image = isSilent ? Resources.alarm5 : Resources.alarm3;
				}
				displayColor = Color.Red;
			}
			else if (code == 4)
			{
				//Silent
				if (pb != null)
				{
					pb.Image = Resources.alarm5;
				}
			}
			else
			{
				if (pb != null)
				{
					pb.Image = Resources.alarm2;
				}
			}
			// Every control in the group gets the same color, so a readout, its title and its
			// units change together.
			foreach (Control dColor in colors)
			{
				dColor.ForeColor = displayColor;
			}
		}

		public void UpdateBackground(Image bg)
		{
		}

		//If updateLag is true then only draw the graph end point at the latest point value, else draw whole graph
		public void UpdateWaveforms(bool updateLag)
		{
			long gTime = DateTime.Now.Ticks;

			if (_bGridlines)
				_gEcg.SetAutoClearBg(false);
			else
				_gEcg.SetAutoClearBg(true);
			// Sets the full ECG rectangle before scaling, then narrows it when full scale is off.
			_gEcg.SetLocation(_rEcg);
			_gEcg.ScaleGraph();
			if (!_bFullScale)
			{ //If full scale then don't change the graphing location
				// Partial scale uses the lower three fifths of the ECG area. For example, height
				// 300 starts 120 px down and is 180 px tall, matching where UpdateControlLocations
				// puts the high label.
				var rEcg2 = new Rectangle(_rEcg.Left, _rEcg.Top + (_rEcg.Height*2/5), _rEcg.Width, _rEcg.Height*3/5);
				_gEcg.SetLocation(rEcg2);
			}

			_gPleth.SetLocation(_rPleth);
			// Pleth is rescaled to its own data range each time, while the ECG range is fixed by
			// SetGraphAxisValues.
			_gPleth.SetMinMax();
			_gPleth.ScaleGraph();

			gTime = DateTime.Now.Ticks - gTime;
		}

		/// <summary>
		/// Type 1 divides by a gain-dependent factor and rounds to a whole number. For example, 573
		/// gives "10" at gain 1 (573 / 57.288) and "2" otherwise (573 / 260.4). A value of -1, no
		/// patient, or any other type gives "--".
		/// </summary>
		public String ConvertToMv(int value, int type)
		{
			if (value == -1 || _workingPatient == null)
			{
				return "--";
			}

			if (type == 1)
			{
				if (_workingPatient.ecg_gain_control == 1)
				{
					return String.Format("{0:0}", (value/57.288F));
				}
				else
				{
					return String.Format("{0:0}", (value/260.4F));
				}
			}
			else
			{
				return "--";
			}
		}

		//Update the trending graphs
		public void UpdateTrends()
		{
			// Each trend graph is fitted to its rectangle, rescaled to its own range and drawn,
			// and its axis labels are read back afterwards.
			_gSpo2.SetLocation(_rSpo2);
			_gSpo2.SetMinMax();
			_gSpo2.ScaleGraph();

			_gHr.SetLocation(_rHr);
			_gHr.SetMinMax();
			_gHr.ScaleGraph();

			_gNibp.SetLocation(_rNibp);
			_gNibp.SetMinMax();
			_gNibp.ScaleGraph();

			_gRr.SetLocation(_rRr);
			_gRr.SetMinMax();
			_gRr.ScaleGraph();

			_gTemp.SetLocation(_rTemp);
			_gTemp.SetMinMax();
			_gTemp.ScaleGraph();

			_gGcs.SetLocation(_rGcs);
			_gGcs.ScaleGraph();

			_gSpo2.Draw(_drawArea);
			_gHr.Draw(_drawArea);
			_gRr.Draw(_drawArea);
			_gNibp.Draw(_drawArea);
			_gTemp.Draw(_drawArea);
			// GCS is drawn with DrawCircleGraph and keeps the fixed 0 to 15 range set in the
			// constructor.
			_gGcs.DrawCircleGraph(_drawArea);

			_lblSpo2High.Text = _gSpo2.MAX_AXIS;
			_lblSpo2Low.Text = _gSpo2.MIN_AXIS;
			_lblNibpHigh.Text = _gNibp.MAX_AXIS;
			_lblNibpLow.Text = _gNibp.MIN_AXIS;
			_lblRrHigh.Text = _gRr.MAX_AXIS;
			_lblRrLow.Text = _gRr.MIN_AXIS;
			// Temperature axis values are stored ×100, so 9860 displays as 98.6. The "--"
			// placeholder is passed through unchanged.
			_lblTempHigh.Text = _gTemp.MAX_AXIS == "--" ? _gTemp.MAX_AXIS : ((float) _gTemp.MAX_AXIS_VAL/100d).ToString();
			_lblTempLow.Text = _gTemp.MIN_AXIS == "--" ? _gTemp.MIN_AXIS : ((float) _gTemp.MIN_AXIS_VAL/100d).ToString();
			_lblHrHigh.Text = _gHr.MAX_AXIS;
			_lblHrLow.Text = _gHr.MIN_AXIS;
			_lblGcsHigh.Text = _gGcs.MAX_AXIS;
			_lblGcsLow.Text = _gGcs.MIN_AXIS;

			// At the newest position, with value equal to maximum, the labels read 10, 20 and 30.
			// Scrolled back 120 steps, they read (120 + 600) / 60 = 12, 22 and 32.
			_lblTrend10.Text = ((_sbTrend.Maximum - (_sbTrend.Value - 600))/60).ToString();
			_lblTrend20.Text = ((_sbTrend.Maximum - (_sbTrend.Value - 1200))/60).ToString();
			_lblTrend30.Text = ((_sbTrend.Maximum - (_sbTrend.Value - 1800))/60).ToString();

			// Arrows come from the freshly filled trend data, and the background is redrawn
			// afterwards so the separators and hatching stay on top of the graph frame.
			UpdateTrendArrows();
			DrawBackground();
		}

		public void UpdateTrendArrows()
		{
			// Each trend's last 10 samples are copied into this buffer in turn. The trend arrays
			// are 180 long, so the copy always has 10 values.
			double[] cur = new double[10];

			Array.Copy(_gSpo2._graphData, _gSpo2._graphData.Length - 10, cur, 0, 10);
			_arSpo2 = _trendLogic.CalculateTrend(cur, 3, -1);
			Array.Copy(_gHr._graphData, _gHr._graphData.Length - 10, cur, 0, 10);
			_arHr = _trendLogic.CalculateTrend(cur, 3, -1);
			Array.Copy(_gNibp._graphData, _gNibp._graphData.Length - 10, cur, 0, 10);
			_arNibp = _trendLogic.CalculateTrend(cur, 3, -1);
			Array.Copy(_gRr._graphData, _gRr._graphData.Length - 10, cur, 0, 10);
			_arRr = _trendLogic.CalculateTrend(cur, 3, -1);
			// The GCS trend result is stored in _arEtco2, and no arrow picture is set from it.
			Array.Copy(_gGcs._graphData, _gGcs._graphData.Length - 10, cur, 0, 10);
			_arEtco2 = _trendLogic.CalculateTrend(cur, 3, -1);
			Array.Copy(_gTemp._graphData, _gTemp._graphData.Length - 10, cur, 0, 10);
			_arTemp = _trendLogic.CalculateTrend(cur, 3, -1);

			SetTrendArrow(_arSpo2, _pbSpo2Arrow);
			SetTrendArrow(_arHr, _pbHrArrow);
			SetTrendArrow(_arNibp, _pbNibpArrow);
			SetTrendArrow(_arRr, _pbRrArrow);
			SetTrendArrow(_arTemp, _pbTempArrow);
		}

		/// <summary>
		/// Any code other than 0 to 3 leaves the previous image in place.
		/// </summary>
		private void SetTrendArrow(int trend, PictureBox pb)
		{
			if (trend == 0)
			{
				pb.BackgroundImage = null;
			}
			else if (trend == 3)
			{
				pb.BackgroundImage = Resources.ar;
			}
			else if (trend == 1)
			{
				pb.BackgroundImage = Resources.au;
			}
			else if (trend == 2)
			{
				pb.BackgroundImage = Resources.ad;
			}
		}

		//Handle waveform graphing if a scroll bar has been modified
		private void WaveformGraphingHandling(object sender, EventArgs e)
		{
			// Scroll is raised before the value changes, so a user scroll has already enabled the
			// hold timer here. A programmatic move in UpdateValues happens only while that timer
			// is off, so it does not trigger a reload.
			if (_sbWaveform.Equals(sender))
			{
				if (_workingPatient == null)
				{
				}
				else
				{
					if (_tmrWaveform.Enabled)
					{
						_updateWaveformFromSb = true;
					}
				}
			}
			else if (_sbTrend.Equals(sender))
			{
				if (_workingPatient == null)
				{
				}
				else
				{
					// Any trend value change with a patient loaded, whether from the user or from
					// UpdateValues following new data, schedules a trend refill on the next tick.
					_updateTrendFromSb = true;
				}
			}
		}

		//Draw battery life
		public void UpdateBattery()
		{
			// The gauge is drawn into the frame bitmap, not the window, so it appears with the
			// next Draw.
			Graphics gBurnArea = Graphics.FromImage(_drawArea);
			// The top 25 px of the battery area hold the text, and the bar fills the rest.
			var rect = new Rectangle(_rBattery.X, _rBattery.Y + 25, _rBattery.Width, _rBattery.Height - 25);
			Brush color = Brushes.Lime;

			gBurnArea.FillRectangle(Brushes.Black, _rBattery);
			if (_workingPatient == null)
			{
				var font = new Font("Microsoft Sans Serif", 15.25F);
				// The text background is cleared to the width of the widest possible caption, so a
				// shorter caption leaves no leftover characters.
				SizeF s = gBurnArea.MeasureString("RALLENOR Battery Life: 100%", font);

				gBurnArea.FillRectangle(Brushes.Black, _rBattery.X, _rBattery.Y, s.Width, s.Height);
				gBurnArea.DrawString(String.Format("RALLENOR Battery Life"), font, Brushes.Lime, _rBattery.Location);
				gBurnArea.FillRectangle(Brushes.Lime, rect);
			}
			else
			{
				// Below 20 % is red, below 45 % is yellow, and anything else stays lime. Values
				// above 100 are capped at 100 before drawing.
				if (_workingPatient.battery_life < 20)
				{
					color = Brushes.Red;
				}
				else if (_workingPatient.battery_life < 45)
				{
					color = Brushes.Yellow;
				}
				//Can't be more than 100%
				int value = _workingPatient.battery_life > 100 ? 100 : _workingPatient.battery_life;
				var font = new Font("Microsoft Sans Serif", 15.25F);
				SizeF s = gBurnArea.MeasureString("RALLENOR Battery Life: 100%", font);

				gBurnArea.FillRectangle(Brushes.Black, _rBattery.X, _rBattery.Y, s.Width, s.Height);
				gBurnArea.DrawString(String.Format("RALLENOR Battery Life: {0}%", value), font, color, _rBattery.Location);
				// The bar width is proportional to the charge. For example, a 230 px bar at 50 %
				// fills 115 px.
				gBurnArea.FillRectangle(color, rect.Location.X, rect.Y,
				                        rect.Width*value/100, rect.Height);
			}
			var myPen = new Pen(Color.White);
			try
			{
				gBurnArea.DrawRectangle(myPen, rect);
			}
			finally
			{
				if (myPen != null)
					((IDisposable) (myPen)).Dispose();
			}
			gBurnArea.Dispose();
		}

		/// <summary>
		/// Blits the whole frame each tick. GetHbitmap makes a new GDI bitmap from _drawArea, which
		/// is selected into the memory DC, copied to the window and then deleted.
		/// </summary>
		private void Draw()
		{
			if (_clientDC != null && _drawArea != null)
			{
				if (_drawArea.Size.Height > 0)
				{
					pTarget = _clientDC.GetHdc();
					pOrig = Win32Support.SelectObject(pSource, _drawArea.GetHbitmap());

					Win32Support.BitBlt(pTarget, 0, 0, _drawArea.Width, _drawArea.Height,
					                    pSource, 0, 0, Win32Support.TernaryRasterOperations.SRCCOPY);

					// The original bitmap is selected back before deleting, because GDI cannot
					// delete a bitmap that is still selected in a DC.
					pNew = Win32Support.SelectObject(pSource, pOrig);
					Win32Support.DeleteObject(pNew);
					// The HDC borrowed from the Graphics object is returned after each blit, so
					// the Graphics object can be used again.
					_clientDC.ReleaseHdc(pTarget);
				}
			}
		}

		/// <summary>
		/// Copies only the given rectangle of the frame. It builds and deletes its own memory DC on
		/// each call instead of using pSource.
		/// </summary>
		private void Draw(Rectangle rect)
		{
			if (_clientDC != null && _drawArea != null)
			{
				if (_drawArea.Size.Height > 0)
				{
					IntPtr pTarget = _clientDC.GetHdc();
					IntPtr pSource = Win32Support.CreateCompatibleDC(pTarget);
					IntPtr pOrig = Win32Support.SelectObject(pSource, _drawArea.GetHbitmap());

					Win32Support.BitBlt(pTarget, rect.Left, rect.Top, rect.Width, rect.Height,
					                    pSource, rect.Left, rect.Top, Win32Support.TernaryRasterOperations.SRCCOPY);

					IntPtr pNew = Win32Support.SelectObject(pSource, pOrig);
					Win32Support.DeleteObject(pNew);
					Win32Support.DeleteDC(pSource);
					_clientDC.ReleaseHdc(pTarget);
				}
			}
		}

		/// <summary>
		/// Moves every control to match the rectangles from OnResize. Several positions read other
		/// controls' sizes or positions, so the order of assignments matters.
		/// </summary>
		public void UpdateControlLocations()
		{
			//Label 20 for horizontal offsetting so we can see the last character
			_lblSpo2High.Location = new Point(_rSpo2.Left - 20, _rSpo2.Top - 5);
			_lblSpo2Low.Location = new Point(_rSpo2.Left - 20, _rSpo2.Bottom - 10);
			_lblNibpHigh.Location = new Point(_rNibp.Left - 20, _rNibp.Top - 5);
			_lblNibpLow.Location = new Point(_rNibp.Left - 20, _rNibp.Bottom - 10);
			_lblRrHigh.Location = new Point(_rRr.Left - 20, _rRr.Top - 5);
			_lblRrLow.Location = new Point(_rRr.Left - 20, _rRr.Bottom - 10);
			_lblTempHigh.Location = new Point(_rTemp.Left - 20, _rTemp.Top - 5);
			_lblTempLow.Location = new Point(_rTemp.Left - 20, _rTemp.Bottom - 10);
			_lblHrHigh.Location = new Point(_rHr.Left - 20, _rHr.Top - 5);
			_lblHrLow.Location = new Point(_rHr.Left - 20, _rHr.Bottom - 10);
			_lblGcsHigh.Location = new Point(_rGcs.Left - 20, _rGcs.Top - 5);
			_lblGcsLow.Location = new Point(_rGcs.Left - 20, _rGcs.Bottom - 10);

			//Trended vitals labels offsetting and location
			_lblSpo2.Location = new Point(_rCenterVitals.X + 5, _rSpo2.Y + (_rSpo2.Height/2) - (_lblSpo2.Height/2));
			// Title labels are centered vertically in their trend row. The row height is reduced
			// by half the units label, so the title and units pair looks centered together.
			_lblTemp.Location = new Point(_rCenterVitals.X + 5,
			                              _rTemp.Y + (_rTemp.Height/2) - (_lblTemp.Height/2) - (_lblTempUnits.Height/2) + 5);
			_lblRr.Location = new Point(_rCenterVitals.X + 5,
			                            _rRr.Y + (_rRr.Height/2) - (_lblRr.Height/2) - (_lblRrUnits.Height/2) + 5);
			_lblSys.Location = new Point(_rCenterVitals.X + 5, _rNibp.Y + 2);
			_lblDia.Location = new Point(_rCenterVitals.X + 5, _rNibp.Y + (_rNibp.Height/2) - (_lblDiaVal.Height/2));
			_lblNibpUnits.Location = new Point(_rCenterVitals.X + 5, _lblDia.Bottom);
			_lblMap.Location = new Point(_rCenterVitals.X + 5, _rNibp.Y + _rNibp.Height - (_lblMapVal.Height/2) - 4);
			_lblHr.Location = new Point(_rCenterVitals.X + 5,
			                            _rHr.Y + (_rHr.Height/2) - (_lblHr.Height/2) - (_lblHrUnits.Height/2) + 5);
			_lblTempUnits.Location = new Point(_rCenterVitals.X + 5, _lblTemp.Bottom - 5);
			_lblRrUnits.Location = new Point(_rCenterVitals.X + 5, _lblRr.Bottom - 5);
			_lblHrUnits.Location = new Point(_rCenterVitals.X + 5, _lblHr.Bottom - 5);

			_lblSpo2Val.Location = new Point(_rCenterVitals.Right - 100,
			                                 _rSpo2.Y + (_rSpo2.Height/2) - (_lblSpo2Val.Height/2));
			_lblTempVal.Location = new Point(_rCenterVitals.Right - 100,
			                                _rTemp.Y + (_rSpo2.Height/2) - (_lblTempVal.Height/2));
			_lblRrVal.Location = new Point(_rCenterVitals.Right - 100,
			                               _rRr.Y + (_rSpo2.Height/2) - (_lblRrVal.Height/2));
			_lblSysVal.Location = new Point(_rCenterVitals.Right - 100, _rNibp.Y + 2);
			_lblDiaVal.Location = new Point(_rCenterVitals.Right - 100, _rNibp.Y + (_rNibp.Height/2) - (_lblDiaVal.Height/2));
			_lblMapVal.Location = new Point(_rCenterVitals.Right - 100, _lblMap.Top);
			_lblHrVal.Location = new Point(_rCenterVitals.Right - 100,
			                               _rHr.Y + (_rSpo2.Height/2) - (_lblHrVal.Height/2));
			// GCS title, time, E/V/M headings and values are stacked with equal gaps computed from
			// the space that remains.
			_lblGcs.Location = new Point(_rCenterVitals.X + 5, _rGcs.Y + 5);
			//Find remaining height divied by 5 for spacing
			int vSpacing = (_rGcs.Bottom - _lblGcs.Bottom - (_lblGcsTime.Height + _lblE.Height + _lblEVal.Height))/5;
			//Find remaining width for horizontal spacing
			int hSpacing = (_rCenterVitals.Width - (_lblE.Width + _lblM.Width + _lblV.Width))/4;
			// For example, if 100 px remain below the GCS title after the time, heading and value
			// heights, vSpacing is 20. hSpacing splits the width left after E, V and M into four
			// equal gaps.
			_lblGcsVal.Location = new Point(_rCenterVitals.Right - 100, _lblGcs.Top);
			_lblGcsTime.Location = new Point(_lblGcsVal.Left - (_lblGcsTime.Width/2) + (_lblGcsVal.Width/2),
			                                 _lblGcs.Bottom + vSpacing);
			_lblE.Location = new Point(_rCenterVitals.Left + hSpacing, _lblGcsTime.Bottom + vSpacing);
			_lblV.Location = new Point(_lblE.Right + hSpacing, _lblGcsTime.Bottom + vSpacing);
			_lblM.Location = new Point(_lblV.Right + hSpacing, _lblGcsTime.Bottom + vSpacing);
			_lblMVal.Location = new Point(_lblM.Left + ((_lblM.Width/2) - (_lblMVal.Width/2)),
			                              _lblM.Bottom + vSpacing);
			_lblVVal.Location = new Point(_lblV.Left + ((_lblV.Width/2) - (_lblVVal.Width/2)),
			                              _lblV.Bottom + vSpacing);
			_lblEVal.Location = new Point(_lblE.Left + ((_lblE.Width/2) - (_lblEVal.Width/2)),
			                              _lblE.Bottom + vSpacing);
			//Alarm icon locations
			_pbTempAlarm.Location = new Point(_rCenterVitals.Right - _pbSpo2Alarm.Width - 2,
			                                  _lblTempVal.Top);
			// The alarm icons share the SpO2 icon width and line up at the right edge of the
			// vitals column, level with their readouts.
			_pbRrAlarm.Location = new Point(_rCenterVitals.Right - _pbSpo2Alarm.Width - 2,
			                                _lblRrVal.Top);
			_pbGcsAlarm.Location = new Point(_rCenterVitals.Right - _pbSpo2Alarm.Width - 2,
			                                 _lblGcsVal.Top);
			_pbSpo2Arrow.Location = new Point(_rArrowTrends.X + (_rArrowTrends.Width/2) - (_pbSpo2Arrow.Width/2),
			                                  _rSpo2.Y + (_rSpo2.Height/2) - (_pbSpo2Arrow.Height/2));
			_pbTempArrow.Location = new Point(_rArrowTrends.X + (_rArrowTrends.Width/2) - (_pbTempArrow.Width/2),
			                                  _rTemp.Y + (_rTemp.Height/2) - (_pbSpo2Arrow.Height/2));
			_pbRrArrow.Location = new Point(_rArrowTrends.X + (_rArrowTrends.Width/2) - (_pbRrArrow.Width/2),
			                                _rRr.Y + (_rRr.Height/2) - (_pbSpo2Arrow.Height/2));
			_pbNibpArrow.Location = new Point(_rArrowTrends.X + (_rArrowTrends.Width/2) - (_pbNibpArrow.Width/2),
			                                  _rNibp.Y + (_rNibp.Height/2) - (_pbSpo2Arrow.Height/2));
			_pbHrArrow.Location = new Point(_rArrowTrends.X + (_rArrowTrends.Width/2) - (_pbHrArrow.Width/2),
			                                _rHr.Y + (_rHr.Height/2) - (_pbSpo2Arrow.Height/2));

			//ECG and Pleth labels locations
			_lblEcg.Location = new Point(_rEcg.X + (_rEcg.Width/2) - (_lblEcg.Width/2), _rEcg.Y - _lblEcg.Height);
			_lblPleth.Location = new Point(_rPleth.X + (_rPleth.Width/2) - (_lblPleth.Width/2), _rPleth.Y - _lblPleth.Height);

			//Waveform scroll bar location
			_sbWaveform.Location = new Point(_rWaveforms.X + 60, _rPleth.Bottom + 2);
			// The scroll bar leaves 60 px on each side of the waveform area, and the time labels
			// sit just outside it.
			_sbWaveform.Size = new Size(_rWaveforms.Width - 120, 15);

			_lblWaveTimeLow.Location = new Point(_sbWaveform.Left - _lblWaveTimeHigh.Width - 2, _sbWaveform.Top);
			_lblWaveTimeHigh.Location = new Point(_sbWaveform.Right + 2, _sbWaveform.Top);

			//Small waveform axis lables
			if (_bFullScale)
			{
				// The ECG high label follows the top of the drawn trace, which is two fifths lower
				// when full scale is off.
				_lblEcgHigh.Location = new Point(_rEcg.Left - _lblEcgHigh.Width - 7, _rEcg.Top - 5);
			}
			else
			{
				_lblEcgHigh.Location = new Point(_rEcg.Left - _lblEcgHigh.Width - 7, _rEcg.Top + (_rEcg.Height*2/5) - 5);
			}
			_lblEcgLow.Location = new Point(_rEcg.Left - _lblEcgLow.Width - 7, _rEcg.Bottom - _lblEcgHigh.Height + 5);
			_lblEcgVScale.Location = new Point(_rEcg.Left, _rEcg.Top - _lblEcgVScale.Height - 5);
			_lblEcgHScale.Location = new Point(_rEcg.Right - _lblEcgHScale.Width, _rEcg.Top - _lblEcgHScale.Height - 5);
			_lblExtended.Location = new Point(_lblEcg.Left - _lblExtended.Width - 5, _rEcg.Top - _lblExtended.Height - 5);
			_lblPacemaker.Location = new Point(_lblEcg.Right + 5, _rEcg.Top - _lblExtended.Height - 5);
			_lblSaturation.Location = new Point(_rEcg.Left, _rEcg.Bottom + 5);

			_lblPlethHigh.Location = new Point(_rPleth.Left - _lblPlethHigh.Width - 2, _rPleth.Top);
			_lblPlethLow.Location = new Point(_rPleth.Left - _lblPlethLow.Width - 2, _rPleth.Bottom - _lblEcgHigh.Height);

			//Trend labels
			_lblTrend10.Location = new Point(_trendRect.Right - (_trendRect.Width/3), _trendRect.Top - _lblTrend10.Height);
			// Trend time labels sit above the thirds of the trend area, matching the dashed lines
			// DrawBackground draws.
			_lblTrend20.Location = new Point(_trendRect.Right - ((_trendRect.Width*2)/3), _trendRect.Top - _lblTrend10.Height);
			_lblTrend30.Location = new Point(_trendRect.Right - _trendRect.Width, _trendRect.Top - _lblTrend10.Height);

			//Trend scroll bar location
			_sbTrend.Location = new Point(_trendRect.Left, _trendRect.Bottom + 2);
			_sbTrend.Size = new Size(_trendRect.Width, 15);

			_lblUpload.Location = new Point(_sbTrend.Right + 10, _sbTrend.Top);
			_lblPeeking.Location = new Point(_lblUpload.Left, _lblUpload.Bottom);

			// The minus button sits left of the ECG area and the plus button further left, both
			// level with the scale label.
			_btnDec.Location = new Point(_rEcg.Left - _btnDec.Width - 5, _lblEcgVScale.Top - 5);
			_btnInc.Location = new Point(_btnDec.Left - _btnInc.Width - 5, _lblEcgVScale.Top - 5);
		}

		//Slew rate graph scrolling
		private void ScrollWaveforms()
		{
			// Sweep drawing for ECG, pleth and resp with the same timing and loading rules as the
			// live path in GraphicsHandling. It uses _workingPatient without a null check.
			float percent = (float) ((DateTime.Now.Ticks - _lastRead)/10500000f);
			if (percent > 1)
				percent = 1;
			DrawGridlines(-1);
			if (_bFullSweep)
			{
				_gEcg.DrawWaveforms(_drawArea, percent, _section);
				_gPleth.DrawWaveforms(_drawArea, percent, _section);
				_gResp.DrawWaveforms(_drawArea, percent, _section);
			}
			else
			{
				_gEcg.Draw(_drawArea);
				_gPleth.Draw(_drawArea);
				_gResp.Draw(_drawArea);
			}

			if (_lastDsn != _workingPatient.data_sequence_number)
			{
				byte[] buf;
				if (_bFullSweep)
				{
					buf = _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle,
					                                           _workingPatient.data_sequence_number - 4, 5);
				}
				else
				{
					buf = _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle,
					                                           _workingPatient.data_sequence_number, 1);
				}

				_section = (_section + 1)%5;
				_lastRead = DateTime.Now.Ticks;

				if (_gResp._graphData.Length != _respWave.Length)
					_gResp.SetDataSize(_respWave.Length);

				if (_workingDongle == null || _workingDongle.status == 0)
				{
					_rallenorAdaptor.ExtractWaveforms(_gEcg._graphData,
					                              _gResp._graphData,
					                              _gPleth._graphData, buf);
					_rallenorAdaptor.ConvertToMvZero(ref _gEcg._graphData, _workingPatient.ecg_gain_control);
				}
				else
				{
					int minDsn = _workingDongle.data_sequence_number - (_sbWaveform.Maximum - _sbWaveform.Value);
					_rallenorAdaptor.ExtractWaveforms(_gEcg._graphData, null,
					                              _gPleth._graphData, buf);
					buf = _patientFileHandling.ReadDongleData(_workingDongle.data_file_handle,
					                                          minDsn - 5, 5);
					_rallenorAdaptor.ExtractDongleWaveform(_gResp._graphData, buf);
				}
				_lastDsn = _workingPatient.data_sequence_number;

				if (!_tmrWaveform.Enabled)
				{
					SetTime(_lastDsn);
				}

				UpdateWaveforms(true);
			}
		}

		//Timer tick handling
		private void TimerHandling(object sender, EventArgs e)
		{
			// The tick handler only turns the hold timers off. Each fires once and then leaves
			// control to the live path, and an update timer tick refreshes the values.
			sender.GetHashCode();
			if (_tmrWaveform.Equals(sender))
			{
				_tmrWaveform.Enabled = false;
			}
			else if (_tmrTrend.Equals(sender))
			{
				_tmrTrend.Enabled = false;
			}
			else if (_updateTimer.Equals(sender))
			{
				UpdateValues();
			}
		}

		//Scroll bar handling
		private void ScrollBarHandling(object sender, ScrollEventArgs e)
		{
			// The switch matches the Name strings set in InitializeComponents, so renaming a
			// scroll bar there would silently turn off its hold.
			String name = ((HScrollBar) sender).Name;
			if (_workingPatient == null)
				return;
			switch (name)
			{
				case "_sbWaveform":
					// Setting Enabled to false and then true restarts the 5 s interval, so each
					// scroll extends the hold from the latest movement.
					_tmrWaveform.Enabled = false;
					_tmrWaveform.Enabled = true;
					_tmrWaveform.Start();
					break;
				case "_sbTrend":
					_tmrTrend.Enabled = false;
					_tmrTrend.Enabled = true;
					_tmrTrend.Start();
					break;
			}
		}

		/// <summary>
		/// Paint and erase only raise a flag. The window contents come from the timer-driven Draw.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			_updateBackground = true;
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			_updateBackground = true;
		}

		//Open the alarm control form for the clicked alarm icon
		private void AlarmClickHandling(object sender, EventArgs e)
		{
			// Opens a new alarm dialog only when none is showing, so repeated clicks do not stack
			// dialogs. Temperature passes 1 where RR and GCS pass 0.
			if (sender.Equals(_pbRrAlarm))
			{
				if (alarmForm == null || !alarmForm.Visible)
				{
					if (MivarelConfig.GET_INSTANCE()._iconStyle == 1)
					{
						alarmForm = new AlarmFrm(_mainForm, AlarmItem.RR, 0);
					}
					else
					{
						alarmForm = new AlarmFrm(_mainForm, AlarmItem.RR, 0);
					}
					alarmForm.Text = "Respitory Rate Alarm Control";
				}
			}
			else if (sender.Equals((_pbGcsAlarm)))
			{
				if (alarmForm == null || !alarmForm.Visible)
				{
					if (MivarelConfig.GET_INSTANCE()._iconStyle == 1)
					{
						alarmForm = new AlarmFrm(_mainForm, AlarmItem.GCS, 0);
					}
					else
					{
						alarmForm = new AlarmFrm(_mainForm, AlarmItem.GCS, 0);
					}
					alarmForm.Text = "Glasgow Coma Score Alarm Control";
				}
			}
			else if (sender.Equals((_pbTempAlarm)))
			{
				if (alarmForm == null || !alarmForm.Visible)
				{
					if (MivarelConfig.GET_INSTANCE()._iconStyle == 1)
					{
						alarmForm = new AlarmFrm(_mainForm, AlarmItem.TEMPERATURE, 1);
					}
					else
					{
						alarmForm = new AlarmFrm(_mainForm, AlarmItem.TEMPERATURE, 1);
					}
					alarmForm.Text = "Temperature Alarm Control";
				}
			}
		}

		//Draw the current background
		public void DrawBackground()
		{
			// Paints the static parts of the frame: hatched gaps between trend rows, dashed
			// dividers, row separators, ECG scale ticks, the baseline marker and, when enabled,
			// the full ECG grid.
			Graphics gBurnArea = Graphics.FromImage(_drawArea);

			HatchBrush wallPaper = new HatchBrush(HatchStyle.LightDownwardDiagonal, Color.FromArgb(50, 50, 50));
			try
			{
				// Each hatched strip spans from one trend row's bottom to the next row's top, so
				// only the gaps between graphs are patterned.
				Rectangle rect = new Rectangle(_trendRect.Left, _trendRect.Top, _trendRect.Width, _rSpo2.Top - _trendRect.Top);
				gBurnArea.FillRectangle(wallPaper, rect);
				rect = new Rectangle(_trendRect.Left, _rSpo2.Bottom, _trendRect.Width, _rHr.Top - _rSpo2.Bottom);
				gBurnArea.FillRectangle(wallPaper, rect);
				rect = new Rectangle(_trendRect.Left, _rHr.Bottom, _trendRect.Width, _rNibp.Top - _rHr.Bottom);
				gBurnArea.FillRectangle(wallPaper, rect);
				rect = new Rectangle(_trendRect.Left, _rNibp.Bottom, _trendRect.Width, _rRr.Top - _rNibp.Bottom);
				gBurnArea.FillRectangle(wallPaper, rect);
				rect = new Rectangle(_trendRect.Left, _rRr.Bottom, _trendRect.Width, _rTemp.Top - _rRr.Bottom);
				gBurnArea.FillRectangle(wallPaper, rect);
				rect = new Rectangle(_trendRect.Left, _rTemp.Bottom, _trendRect.Width, _rGcs.Top - _rTemp.Bottom);
				gBurnArea.FillRectangle(wallPaper, rect);
				rect = new Rectangle(_trendRect.Left, _rGcs.Bottom, _trendRect.Width, _trendRect.Bottom - _rGcs.Bottom);
				gBurnArea.FillRectangle(wallPaper, rect);
			}
			finally
			{
				if (wallPaper != null)
					((IDisposable) (wallPaper)).Dispose();
			}

			//Vertical dotted lines in trends area
			using (Pen p = new Pen(Color.FromArgb(50, 50, 50)))
			{
				p.DashStyle = DashStyle.Dash;
				// Dashed lines at one third and two thirds of the trend width mark the -30, -20
				// and -10 divisions labeled by the trend labels.
				gBurnArea.DrawLine(p, new Point(_trendRect.Left + (_trendRect.Width/3), _trendRect.Top), new Point(_trendRect.Left + (_trendRect.Width/3), _trendRect.Bottom));
				gBurnArea.DrawLine(p, new Point(_trendRect.Left + ((_trendRect.Width*2)/3), _trendRect.Top), new Point(_trendRect.Left + ((_trendRect.Width*2)/3), _trendRect.Bottom));
			}
			//Vertical dotted lines around the trend arrows

			using (Pen p = new Pen(Color.Gold))
			{
				p.DashStyle = DashStyle.Dash;
				gBurnArea.DrawLine(p, new Point(_trendRect.Right, _trendRect.Top), new Point(_trendRect.Right, _trendRect.Bottom));
				gBurnArea.DrawLine(p, new Point(_rArrowTrends.Right-1, _trendRect.Top), new Point(_rArrowTrends.Right-1, _trendRect.Bottom));
			}
			//Horizontal lines seperating the vitals area
			using (Pen mPen = new Pen(Color.FromArgb(0, 0, 80), 2f))
			{
				gBurnArea.DrawLine(mPen, new Point(_rCenterVitals.Left, _rSpo2.Top), new Point(_rCenterVitals.Right, _rSpo2.Top));
				gBurnArea.DrawLine(mPen, new Point(_rCenterVitals.Left, _rHr.Top), new Point(_rCenterVitals.Right, _rHr.Top));
				gBurnArea.DrawLine(mPen, new Point(_rCenterVitals.Left, _rRr.Top), new Point(_rCenterVitals.Right, _rRr.Top));
				gBurnArea.DrawLine(mPen, new Point(_rCenterVitals.Left, _rNibp.Top), new Point(_rCenterVitals.Right, _rNibp.Top));
				gBurnArea.DrawLine(mPen, new Point(_rCenterVitals.Left, _rTemp.Top), new Point(_rCenterVitals.Right, _rTemp.Top));
				gBurnArea.DrawLine(mPen, new Point(_rCenterVitals.Left, _rGcs.Top), new Point(_rCenterVitals.Right, _rGcs.Top));
				gBurnArea.DrawLine(mPen, new Point(_rCenterVitals.Left, _rCenterVitals.Bottom), new Point(_rCenterVitals.Right, _rCenterVitals.Bottom));
			}

			//Draws the vertical line above the ECG labels and waveforms. This will appear in both modes
			using (Pen mPen = new Pen(Color.White, 2.0f))
			{
				// vscale and hscale divide the ECG area into fifths, used for the side ticks and,
				// in full sweep, the bottom ticks one section apart.
				float vscale = (_rEcg.Height/5F);
				float hscale = (_rEcg.Width/5F);

				//Vertical line
				gBurnArea.FillRectangle(Brushes.Black, new Rectangle(_rEcg.Left - 10, _rEcg.Top, 10, _rEcg.Height));
				//The +1 is necessary to offset a half pixel shift when drawing this line which otherwise makes it appear to be two pixels wide.
				if (_bFullScale)
				{
					gBurnArea.DrawLine(mPen, new Point(_rEcg.Left - 5, _rEcg.Top + 1), new Point(_rEcg.Left, _rEcg.Top + 1));
					gBurnArea.DrawLine(mPen, new Point(_rEcg.Left - 5, (int) (_rEcg.Top + vscale)),
					                   new Point(_rEcg.Left, (int) (_rEcg.Top + vscale)));
				}
				gBurnArea.DrawLine(mPen, new Point(_rEcg.Left - 5, (int) (_rEcg.Top + (vscale*2))),
				                   new Point(_rEcg.Left, (int) (_rEcg.Top + (vscale*2))));
				gBurnArea.DrawLine(mPen, new Point(_rEcg.Left - 5, (int) (_rEcg.Top + (vscale*3))),
				                   new Point(_rEcg.Left, (int) (_rEcg.Top + (vscale*3))));
				gBurnArea.DrawLine(mPen, new Point(_rEcg.Left - 5, (int) (_rEcg.Top + (vscale*4))),
				                   new Point(_rEcg.Left, (int) (_rEcg.Top + (vscale*4))));
				gBurnArea.DrawLine(mPen, new Point(_rEcg.Left - 5, _rEcg.Bottom),
				                   new Point(_rEcg.Left, _rEcg.Bottom));
				gBurnArea.DrawLine(mPen, new Point(_rEcg.Left, _rEcg.Bottom), new Point(_rEcg.Left, _rEcg.Bottom + 5));
				// Bottom ticks between sections appear only in full sweep, where the trace is
				// drawn one fifth at a time.
				if (_bFullSweep)
				{
					gBurnArea.DrawLine(mPen, new Point((int) (_rEcg.Left + hscale), _rEcg.Bottom),
					                   new Point((int) (_rEcg.Left + hscale), _rEcg.Bottom + 5));
					gBurnArea.DrawLine(mPen, new Point((int) (_rEcg.Left + (hscale*2)), _rEcg.Bottom),
					                   new Point((int) (_rEcg.Left + (hscale*2)), _rEcg.Bottom + 5));
					gBurnArea.DrawLine(mPen, new Point((int) (_rEcg.Left + (hscale*3)), _rEcg.Bottom),
					                   new Point((int) (_rEcg.Left + (hscale*3)), _rEcg.Bottom + 5));
					gBurnArea.DrawLine(mPen, new Point((int) (_rEcg.Left + (hscale*4)), _rEcg.Bottom),
					                   new Point((int) (_rEcg.Left + (hscale*4)), _rEcg.Bottom + 5));
				}
				gBurnArea.DrawLine(mPen, new Point(_rEcg.Right, _rEcg.Bottom), new Point(_rEcg.Right, _rEcg.Bottom + 5));
				//Checking zeroShift amount
				if (_zeroLine == 20)
				{
					//20% for filter bypass mode
					gBurnArea.FillPolygon(Brushes.White, new Point[]
					                                     	{
					                                     		new Point(_rEcg.Left - 10, (int) (_rEcg.Top + (vscale*4)) - 4),
					                                     		new Point(_rEcg.Left - 10, (int) (_rEcg.Top + (vscale*4)) + 4),
					                                     		new Point(_rEcg.Left - 5, (int) (_rEcg.Top + (vscale*4)))
					                                     	});
				}
				else if (_zeroLine == 50)
				{
					//50% for manual cal
					gBurnArea.FillPolygon(Brushes.White, new Point[]
					                                     	{
					                                     		new Point(_rEcg.Left - 10, _rEcg.Top + ((_rEcg.Height*50/100)) - 6),
					                                     		new Point(_rEcg.Left - 10,
					                                     		          _rEcg.Top + ((_rEcg.Height*50/100)) + 2),
					                                     		new Point(_rEcg.Left - 5, _rEcg.Top + ((_rEcg.Height*50/100)) - 2)
					                                     	});
				}
				else if (_zeroLine == 80)
				{
					// 80% for adult/child
					gBurnArea.FillPolygon(Brushes.White, new Point[]
					                                     	{
					                                     		new Point(_rEcg.Left - 10, (int) (_rEcg.Top + (vscale*1)) - 4),
					                                     		new Point(_rEcg.Left - 10, (int) (_rEcg.Top + (vscale*1)) + 4),
					                                     		new Point(_rEcg.Left - 5, (int) (_rEcg.Top + (vscale*1)))
					                                     	});
				}
			}
			//Gridlines
			gBurnArea.SetClip(_rEcg);

			// The grid has 125 vertical by 50 horizontal minor lines, with every 25th and every
			// 10th drawn 2 px wide, which makes 5 by 5 major boxes.
			Pen tPen = new Pen(Color.DarkGreen, 0.5f);
			try
			{
				float vscale = _rEcg.Height/50F;
				float hscale = _rEcg.Width/125F;
				if (_bGridlines)
				{
					gBurnArea.SetClip(_rEcg);
					//Vertical Lines - 125
					for (int i = 0; i <= 125; i++)
					{
						if ((i%25) == 0)
						{
							tPen.Width = 2;
							gBurnArea.DrawLine(tPen,
							                   new Point((int) (_rEcg.Left + hscale*i),
							                             _rEcg.Top),
							                   new Point((int) (_rEcg.Left + hscale*i),
							                             _rEcg.Bottom));
							tPen.Width = 0.5f;
						}
						else
						    gBurnArea.DrawLine(tPen,
						                       new Point((int) (_rEcg.Left + hscale*i),
						                                 _rEcg.Top),
						                       new Point((int) (_rEcg.Left + hscale*i),
						                                 _rEcg.Bottom));
					}
					//Horizontal Lines - 50
					for (int i = 0; i <= 50; i++)
					{
						if ((i%10) == 0)
						{
							tPen.Width = 2;
							gBurnArea.DrawLine(tPen,
							                   new Point(_rEcg.Left, (int) (_rEcg.Top + vscale*i)),
							                   new Point(_rEcg.Right, (int) (_rEcg.Top + vscale*i)));
							tPen.Width = 0.5f;
						}
						else
						    gBurnArea.DrawLine(tPen,
						                       new Point(_rEcg.Left, (int) (_rEcg.Top + vscale*i)),
						                       new Point(_rEcg.Right, (int) (_rEcg.Top + vscale*i)));
					}
				}
			}
			finally
			{
				if (tPen != null)
					((IDisposable) (tPen)).Dispose();
			}

			gBurnArea.Dispose();
		}

		//Draw x gridlines, 25/125, 10/50
		public void DrawGridlines(float percent)
		{
			// With percent -1 the whole ECG area is cleared black and fully gridded. Otherwise
			// only a narrow strip at the sweep position is gridded, and nothing is cleared.
			Graphics gBurnArea = Graphics.FromImage(_drawArea);

			using (Pen tPen = new Pen(Color.DarkGreen, 0.5f))
			{
				float vscale, hscale;
				int tStart = 0;
				int tStop = 0;
				int left = 0;
				int right = 0;
				gBurnArea.SetClip(_rEcg);

				vscale = _rEcg.Height/50F;
				hscale = _rEcg.Width/125F;
				if (percent == -1)
				{
					tStart = 0;
					tStop = 125;
					left = _rEcg.Left;
					right = _rEcg.Right;
					gBurnArea.FillRectangle(Brushes.Black, _rEcg);
				}
				else
				{
					tStart = (int) (((float) percent)*125);
					tStop = ((tStart + 3) > 125) ? 125 : (tStart + 3);
					left = (int) (((float) percent)*_rEcg.Width + _rEcg.Left);
					right = ((percent + .02f) > 1)
					        	? _rEcg.Right
					        	: (int) (((float) percent + .02f)*_rEcg.Width + _rEcg.Left);
				}

				// When gridlines are off, the clear above still runs, so the ECG area is blanked
				// for a fresh trace.
				if (_bGridlines)
				{
					//Vertical Lines - 125
					for (int i = tStart; i <= tStop; i++)
					{
						if ((i%25) == 0)
						{
							tPen.Width = 2;
							gBurnArea.DrawLine(tPen,
							                   new Point((int) (_rEcg.Left + hscale*i),
							                             _rEcg.Top),
							                   new Point((int) (_rEcg.Left + hscale*i),
							                             _rEcg.Bottom));
							tPen.Width = 0.5f;
						}
						else
						    gBurnArea.DrawLine(tPen,
						                       new Point((int) (_rEcg.Left + hscale*i),
						                                 _rEcg.Top),
						                       new Point((int) (_rEcg.Left + hscale*i),
						                                 _rEcg.Bottom));
					}
					//Horizontal Lines - 50
					for (int i = 0; i <= 50; i++)
					{
						if ((i%10) == 0)
						{
							tPen.Width = 2;
							gBurnArea.DrawLine(tPen,
							                   new Point(left, (int) (_rEcg.Top + vscale*i)),
							                   new Point(right, (int) (_rEcg.Top + vscale*i)));
							tPen.Width = 0.5f;
						}
						else
						    gBurnArea.DrawLine(tPen,
						                       new Point(left, (int) (_rEcg.Top + vscale*i)),
						                       new Point(right, (int) (_rEcg.Top + vscale*i)));
					}
				}
			}
			gBurnArea.Dispose();
		}

		/// <summary>
		/// Shows or hides the PEEKING label.
		/// </summary>
		public void FlashPeek(bool flash)
		{
			if (flash)
			{
				_lblPeeking.Show();
			}
			else
			{
				_lblPeeking.Hide();
			}
		}

		/// <summary>
		/// Puts every readout back to dashes, clears the waveform data and the frame, and restores
		/// lime colors and empty arrows. The scroll bars stay disabled until SetPatient enables
		/// them again.
		/// </summary>
		public void ResetDisplay()
		{
			SuspendLayout();
			_lblSpo2Val.Text = "--";
			_lblTempVal.Text = "--";
			_lblEtco2Val.Text = "--";
			_lblRrVal.Text = "--";
			_lblMapVal.Text = "--";
			_lblSysVal.Text = "--";
			_lblDiaVal.Text = "--";
			_lblHrVal.Text = "--";
			_lblGcsVal.Text = "--";
			_lblMVal.Text = "--";
			_lblVVal.Text = "--";
			_lblEVal.Text = "--";
			_lblGcsTime.Text = "--:--:--";
			_lblWaveTimeLow.Text = "--:--:--";
			_lblWaveTimeHigh.Text = "--:--:--";
			_lblEcgHigh.Text = "--";
			_lblEcgLow.Text = "--";
			_lblPlethHigh.Text = "--";
			_lblPlethLow.Text = "--";
			_lblSpo2High.Text = "--";
			_lblNibpHigh.Text = "--";
			_lblNibpLow.Text = "--";
			_lblRrHigh.Text = "--";
			_lblRrLow.Text = "--";
			_lblTempHigh.Text = "--";
			_lblTempLow.Text = "--";
			_lblSpo2Low.Text = "--";
			_lblHrHigh.Text = "--";
			_lblHrLow.Text = "--";
			_lblGcsHigh.Text = "--";
			_lblGcsLow.Text = "--";
			_lblTrend10.Text = "10";
			_lblTrend20.Text = "20";
			_lblTrend30.Text = "30";
			_lblUpload.Text = "";

			// The horizontal scale label reflects the shared sweep option: 1 s per division in
			// full sweep and 0.2 s otherwise.
			if (_bFullSweep)
			{
				_lblEcgHScale.Text = "1s/div";
			}
			else
			{
				_lblEcgHScale.Text = "0.2s/div";
			}

			_lblExtended.Text = "";
			_mainForm._tsbStop.Visible = false;
			_mainForm._tsbTake.Visible = true;
			_sbWaveform.Enabled = false;
			_sbTrend.Enabled = false;
			_gEcg.ClearData();
			_gPleth.ClearData();
			_gEcg.Draw(_drawArea);
			_gPleth.Draw(_drawArea);
			// A zero read time makes the elapsed fraction clamp to 1 until new data restarts the
			// sweep clock.
			_lastRead = 0;
			Graphics gBurnArea = Graphics.FromImage(_drawArea);
			// The whole frame is cleared after the waveforms are drawn empty, so DrawBackground
			// repaints on black.
			gBurnArea.Clear(Color.Black);
			gBurnArea.Dispose();

			DrawBackground();

			// Codes of 1 map to lime in SetAlarmIcon, so ProcessColorCodes below returns every
			// group to its normal color.
			_alSpo2 = 1;
			_alHr = 1;
			_alSys = 1;
			_alDia = 1;
			_alMap = 1;
			_alRr = 1;
			_alTemp = 1;
			_alGcs = 1;

			SetTrendArrow(0, _pbSpo2Arrow);
			SetTrendArrow(0, _pbHrArrow);
			SetTrendArrow(0, _pbNibpArrow);
			SetTrendArrow(0, _pbRrArrow);
			SetTrendArrow(0, _pbTempArrow);
			SetGraphAxisValues();
			ProcessColorCodes();
			FlashPeek(false);
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Refreshes the readouts by calling UpdateValues.
		/// </summary>
		public void ObserveUpdate()
		{
			UpdateValues();
		}

		/// <summary>
		/// Recomputes every layout rectangle from the new size and then moves the controls. The
		/// bitmap itself is rebuilt later by GraphicsHandling when it sees the size mismatch.
		/// </summary>
		protected override void OnResize(EventArgs eventargs)
		{
			base.OnResize(eventargs);

			// At 1152×891 the trend area is (30, 30, 264, 771), 23 % of the width and the height
			// minus 120. SpO2 then starts 7 px down and is 69 px tall.
			_trendRect = new Rectangle(30, 30, (int) (Size.Width*.2300f), Size.Height - 120);
			// Rows sit at 1, 12, 23, 51, 62 and 73 % of the trend height. NIBP and GCS are 24.7 %
			// tall, and the rest are 9 %.
			_rSpo2 = new Rectangle(_trendRect.Left, _trendRect.Top + (int) (_trendRect.Height*.010f),
			                       _trendRect.Width, (int) (_trendRect.Height*.090f));
			_rHr = new Rectangle(_trendRect.Left, _trendRect.Top + (int) (_trendRect.Height*.120f),
			                     _trendRect.Width, (int) (_trendRect.Height*.090f));
			_rNibp = new Rectangle(_trendRect.Left, _trendRect.Top + (int) (_trendRect.Height*.230f),
			                       _trendRect.Width, (int) (_trendRect.Height*.247f));
			_rRr = new Rectangle(_trendRect.Left, _trendRect.Top + (int) (_trendRect.Height*.510f),
			                     _trendRect.Width, (int) (_trendRect.Height*.090f));
			_rTemp = new Rectangle(_trendRect.Left, _trendRect.Top + (int) (_trendRect.Height*.620f),
			                       _trendRect.Width, (int) (_trendRect.Height*.090f));
			_rGcs = new Rectangle(_trendRect.Left, _trendRect.Top + (int) (_trendRect.Height*.730f),
			                      _trendRect.Width, (int) (_trendRect.Height*.247f));

			_rArrowTrends = new Rectangle(_trendRect.Right, _trendRect.Top,
			                              _pbHrArrow.Width + 8, _trendRect.Height);

			// Below 1200 px wide, the vitals column fills up to the panel's midpoint. For example,
			// at 1152 wide with the arrow column ending at 331, it is 576 − 331 = 245 wide. Wider
			// panels get a fixed 250.
			int vitalsRectWidth = Width < 1200 ? (Width/2) - _rArrowTrends.Right : 250;
			_rCenterVitals = new Rectangle(_rArrowTrends.Right, _trendRect.Top, vitalsRectWidth, _trendRect.Height);

			// The waveform area takes everything right of the vitals column, down to the bottom of
			// the temperature row.
			_rWaveforms = new Rectangle(_rCenterVitals.Right, 0, Width - _rCenterVitals.Right, _rTemp.Bottom);

			//Calculates the width of the pleth graphics to be used in various measurements

			int wvw = (_rWaveforms.Width - (_lblWaveTimeHigh.Width*2) - 10)%5;
			// The ECG and pleth width is rounded down to a multiple of 5, so the sweep divides
			// into equal fifths. For example, 576 − 110 − 10 = 456, minus its remainder 1, gives
			// 455.
			int wvw2 = (_rWaveforms.Width - (_lblWaveTimeHigh.Width*2) - 10) - wvw;
			// ECG and pleth share that width and split the remaining height equally, each below a
			// label-height gap.
			_rEcg = new Rectangle(_rWaveforms.Left + 5 + _lblWaveTimeHigh.Width,
			                      _rWaveforms.Top + _lblEcg.Height,
			                      wvw2, (_rWaveforms.Height - (_lblEcg.Height*2) - 20)/2);
			_rPleth = new Rectangle(_rWaveforms.Left + 5 + _lblWaveTimeHigh.Width,
			                        _rEcg.Bottom + _lblEcg.Height,
			                        wvw2, (_rWaveforms.Height - (_lblEcg.Height*2) - 20)/2);

			// The battery gauge is 230×70 and sits 30 px into the waveform area, ending level with
			// the bottom of the GCS row.
			_rBattery = new Rectangle(_rWaveforms.Left + 30, _rGcs.Bottom - 70, 230, 70);
			UpdateControlLocations();
		}

		/// <summary>
		/// Applies the shared display options. Scale and zero-line changes rescale the ECG axis,
		/// and sweep-mode changes resize the waveform buffers and blank the waveform area. force
		/// runs both branches.
		/// </summary>
		public void UpdateGraphOptions(bool bGraphLine, bool bSlewRate, bool bFullScale, int zeroLine, bool force)
		{
			_bGridlines = bGraphLine;
			// A change of full scale or zero line moves the ECG high label and recomputes the axis
			// range.
			if (force || (_bFullScale != bFullScale) || (_zeroLine != zeroLine))
			{
				_bFullScale = bFullScale;

				if (_bFullScale)
				{
					_lblEcgHigh.Location = new Point(_rEcg.Left - _lblEcgHigh.Width - 7, _rEcg.Top - 5);
				}
				else
				{
					_lblEcgHigh.Location = new Point(_rEcg.Left - _lblEcgHigh.Width - 7,
					                                 _rEcg.Top + (_rEcg.Height*2/5) - 5);
				}
				_zeroLine = zeroLine;
				SetGraphAxisValues();
			}

			if (force || _bFullSweep != bSlewRate)
			{
				_bFullSweep = bSlewRate;
				if (_bFullSweep)
				{
					_lblEcgHScale.Text = "1s/div";
				}
				else
				{
					_lblEcgHScale.Text = "0.2s/div";
				}
				_lblEcgHScale.Left = _rEcg.Right - _lblEcgHScale.Width;
				// Switching sweep mode changes the buffer sizes, so the old traces are wiped from
				// the frame rather than redrawn at the wrong scale.
				UpdateGraphingRate();

				Graphics gBurnArea = Graphics.FromImage(_drawArea);
				gBurnArea.FillRectangle(Brushes.Black, _rWaveforms);
				gBurnArea.Dispose();
			}

			DrawBackground();
		}

		/// <summary>
		/// Full sweep holds five records of samples (1150 ECG, 375 pleth), matching the five-record
		/// reads. The other mode holds one record (230 and 75).
		/// </summary>
		private void UpdateGraphingRate()
		{
			int mul = 5;
			if (!_bFullSweep)
				mul = 1;
			else
				mul = 5;
			_gEcg.SetDataSize(230*mul);
			_gPleth.SetDataSize(75*mul);
		}

		/// <summary>
		/// Steps the vertical scale down with minus and up with plus, staying within 1 to 7, then
		/// reapplies the axis range.
		/// </summary>
		private void GraphScaleView(object sender, EventArgs e)
		{
			if (_btnDec.Equals(sender))
			{
				if (_graphView != 1)
				{
					_graphView--;
				}
			}
			else if (_btnInc.Equals(sender))
			{
				if (_graphView != 7)
				{
					_graphView++;
				}
			}
			SetGraphAxisValues();
		}

		/// <summary>
		/// Each view sets a range width and splits it by _zeroLine around the 1250 level. The value
		/// 1250 then sits _zeroLine percent of the range above ecgMin, the same percentage
		/// DrawBackground uses to place the baseline marker.
		/// </summary>
		private void SetGraphAxisValues()
		{
			int ecgMin = 0;
			int ecgMax = 10000;
			float maxRange = 1f;
			int high = 0;
			int low = 0;
			switch (_graphView)
			{
				case 7:
					// The range follows the ECG area's shape. For example, height 300 and width
					// 455 give 300 / 36.4 ≈ 8.24, labeled 1.6mV/div. At zeroLine 20 that is min
					// −398 and max 7843.
					maxRange = _rEcg.Height/(_rEcg.Width/5f*0.4f);
					_lblEcgVScale.Text = String.Format("{0:0.0}mV/div", (maxRange/5));
					high = ((int) (maxRange*1000))*_zeroLine/100;
					low = ((int) (maxRange*1000)) - high;
					ecgMin = 1250 - high;
					ecgMax = 1250 + low;
					break;
				// Only this view rewrites the high and low axis labels.
				case 6:
					_lblEcgHigh.Text = "15mV";
					_lblEcgLow.Text = "0mV";
					_lblEcgVScale.Text = "3mV/div";
					high = (15000)*_zeroLine/100;
					low = 15000 - high;
					ecgMin = 1250 - high;
					ecgMax = 1250 + low;
					break;
				case 5:
					_lblEcgVScale.Text = "2mV/div";
					high = (10000)*_zeroLine/100;
					low = 10000 - high;
					ecgMin = 1250 - high;
					ecgMax = 1250 + low;
					break;
				// Default view. At zeroLine 20, high is 1000 and low is 4000, so the range is 250
				// to 5250.
				case 4:
					_lblEcgVScale.Text = "1mV/div";
					high = (5000)*_zeroLine/100;
					low = 5000 - high;
					ecgMin = 1250 - high;
					ecgMax = 1250 + low;
					break;
				case 3:
					_lblEcgVScale.Text = "0.4mV/div";
					high = (2000)*_zeroLine/100;
					low = 2000 - high;
					ecgMin = 1250 - high;
					ecgMax = 1250 + low;
					break;
				case 2:
					_lblEcgVScale.Text = "0.2mV/div";
					high = (1000)*_zeroLine/100;
					low = 1000 - high;
					ecgMin = 1250 - high;
					ecgMax = 1250 + low;
					break;
				case 1:
					_lblEcgVScale.Text = "0.1mV/div";
					high = (500)*_zeroLine/100;
					low = 500 - high;
					ecgMin = 1250 - high;
					ecgMax = 1250 + low;
					break;
				default:
					break;
			}
			if (_gEcg != null)
			{
				// An index outside 1 to 7 falls to the default and applies 0 to 10000.
				_gEcg.SetMinMax(ecgMin, ecgMax);
			}
			_lblEcgVScale.Left = _rEcg.Left;
			_lblEcgHigh.Left = _rEcg.Left - _lblEcgHigh.Width - 7;
			_lblEcgLow.Left = _rEcg.Left - _lblEcgLow.Width - 7;
			// Refits and rescales the waveform graphs at once, so the new range shows on the next
			// frame.
			UpdateWaveforms(true);
		}
	}
}
