/*
 * Renders a patient vital-signs screen: a trend column with six history graphs and arrows, a
 * centre column of numeric readings with alarm colouring, and ECG and pleth sweeping waveforms
 * with a battery gauge. All drawing goes to an off-screen bitmap that a repeating graphics timer
 * copies to the window on every tick. On each tick it reads new rows from the patient data file,
 * through the file-handling object, once the patient's sequence number moves; the adaptor unpacks
 * those bytes into the graph buffers. Dragging either scroll bar starts a five-second hold timer;
 * while it runs, the view shows history chosen by the bar instead of live data. OnResize
 * recomputes every screen rectangle, and most layout and drawing methods read those rectangles.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using TorvoTro.Properties;

namespace TorvoTro
{
	/// <summary>
	/// One panel that owns every control, buffer and timer of this screen. The drawing, layout and
	/// update methods all share the fields below, so the order of calls in the constructor and
	/// OnResize matters.
	/// </summary>
	internal class VitalPanelAll : IPanelOptimized
	{
		private const long classId = 49;

		//drawing control
		System.Drawing.Graphics _clientDC;
		/// <summary>
		/// Back buffer; every drawing method paints into this bitmap and only Draw copies it to the
		/// window through _clientDC.
		/// </summary>
		Bitmap _drawArea;

		//Graphics for plotting waveform
		public static bool _bGridlines = false;
		/// <summary>
		/// These display options are static, so every instance of the panel shares them;
		/// UpdateGraphOptions writes them.
		/// </summary>
		public static bool _bFullSweep = true;
		public static bool _bFullScale = true;
		/// <summary>
		/// Percent of the ECG height, measured from the bottom, at which the baseline sits;
		/// DrawBackground draws a marker only for 20, 50 and 80.
		/// </summary>
		public static int _zeroLine = 20;
		/// <summary>
		/// ECG vertical zoom step, kept between 1 and 7 by GraphScaleView; 4 selects the 1mV/div
		/// case in SetGraphAxisValues.
		/// </summary>
		private int _graphView = 4;

		//Patient information variables
		PatientFileHandling _patientFileHandling;
		RallenorAdaptor _rallenorAdaptor;
		public Patient _workingPatient;
		public Dongle _workingDongle;

		private ToolTip _lsiToolTip;

		//Trending Arrows
		private TrendLogic _trendLogic;

		/// <summary>
		/// Alarm codes per vital, filled by CheckAlarmValues and turned into colours and icons by
		/// ProcessColorCodes.
		/// </summary>
		private int _alSpo2, _alHr, _alNibp, _alSys, _alDia, _alMap, _alRr, _alTemp, _alGcs;
		/// <summary>
		/// Trend directions returned by the trend logic and turned into arrow images by
		/// SetTrendArrow.
		/// </summary>
		private int _arSpo2, _arHr, _arNibp, _arRr, _arEtco2, _arTemp;

		//Graph data structures to hold and format graph information
		private GraphData _gEcg, _gPleth, _gResp, _gSpo2, _gHr, _gNibp, _gRr, _gTemp, _gGcs;
		private int[] _siArray, _lsiArray;

		//holds the 5 second wave data
		private int[] _ecgWave, _plethWave, _respWave;

		/// <summary>
		/// The waveform bar picks the first data row of a waveform window; the trend bar picks the
		/// start of the trend history window.
		/// </summary>
		private HScrollBar _sbTrend, _sbWaveform;

		//scrolling
		private int _lastDsn, _lastTrendDsn;

		//Auto updating timers. These are slower and rate independent  - (1 sec)
		private Timer _tmrWaveform, _tmrTrend, _updateTimer;

		//Scolling and Drawing Timers
		private Timer _scrollTimer, _graphicsTimer;

		//Areas of the display allocated for the graphs and the trending
		private Rectangle _rEcg, _rPleth, _trendRect, _rSpo2, _rHr, _rNibp, _rRr, _rTemp, _rGcs, _rArrowTrends, _rCenterVitals, _rWaveforms, _rBattery;

		//controls used on this display.
		public MainForm _mainForm;
		/// <summary>
		/// Buttons that step _graphView down and up through GraphScaleView.
		/// </summary>
		private Button _btnInc, _btnDec;

		private PictureBox _pbEcg, _pbPleth, _pbSpo2, _pbHr, _pbNibp, _pbRr, _pbTemp;
		private Label _lblSpo2, _lblHr, _lblRr, _lblEtco2, _lblNibp, _lblSys, _lblDia, _lblMap, _lblHrUnits, _lblNibpUnits, _lblRrUnits, _lblTemp, _lblTempUnits, _lblSpo2Val, _lblTempVal, _lblEtco2Val, _lblRrVal, _lblMapVal, _lblSysVal, _lblDiaVal, _lblHrVal, _lblGcsVal, _lblMVal, _lblVVal, _lblEVal, _lblGcs, _lblM, _lblV, _lblE, _lblGcsTime;
		private Label _lblWaveTimeLow, _lblWaveTimeHigh;
		private Label _lblEcgHigh, _lblEcgLow, _lblPlethHigh, _lblPlethLow, _lblSpo2High, _lblNibpHigh, _lblNibpLow, _lblRrHigh, _lblRrLow, _lblTempHigh, _lblTempLow;
		private Label _lblSpo2Low, _lblHrHigh, _lblHrLow, _lblGcsHigh, _lblGcsLow;
		private Label _lblTrend10, _lblTrend20, _lblTrend30;
		private Label _lblEcg, _lblPleth, _lblUpload, _lblPeeking, _lblEcgVScale, _lblEcgHScale, _lblExtended, _lblPacemaker, _lblSaturation;

		private PictureBox _pbSpo2Arrow, _pbHrArrow, _pbNibpArrow, _pbRrArrow, _pbTempArrow;
		private PictureBox _pbTempAlarm, _pbRrAlarm, _pbGcsAlarm, _pbHrAlarm, _pbSpo2Alarm, _pbMapAlarm, _pbSysAlarm, _pbHrcAlarm, _pbHrvAlarm;
		
		//Display state variables. 
		private bool loaded = false;

		/// <summary>
		/// Holds the last alarm dialog so that a click does not create a second one while it is
		/// still visible.
		/// </summary>
		private AlarmFrm alarmForm;

		//Temporal variables for drawing
		private long _lastRead;
		/// <summary>
		/// Index of the sweep segment now being drawn; it cycles from 0 to PATIENT_DATA_ROW_COUNT -
		/// 1 each time a new row arrives.
		/// </summary>
		private int _section;
		/// <summary>
		/// Flags set by event handlers and consumed on the next graphics tick, so reading files and
		/// redrawing happen only inside GraphicsHandling.
		/// </summary>
		private bool _updateWaveformFromSb, _updateTrendFromSb, _updateBackground, _isBasicVersion;
		private int[] test = new int[20];
		private Random rand = new Random();
		private MivarelConfig _info;


		/// <summary>
		/// Builds the controls, back buffer, graph buffers and timers, then starts the graphics
		/// timer. InitializeComponents must run first because setting ClientSize there raises a
		/// resize, which lays out the rectangles and gives Width and Height before the bitmap is
		/// sized.
		/// </summary>
		public VitalPanelAll(MainForm mainForm)
		{
			//common to all panels
			//============================
			this.SetStyle( ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true ); 
			// Double buffering plus painting only in WM_PAINT keeps the labels from flickering
			// over the bitmap that is blitted on top of them.
			this.SetStyle(ControlStyles.EnableNotifyMessage, true); 
			_mainForm = mainForm;
			_info = MivarelConfig.GET_INSTANCE();
			// Edition 2 marks the basic version; the flag is stored here.
			if (_info._edition == 2)
				_isBasicVersion = true;
			else
				_isBasicVersion = false;

			InitializeComponents();

			// Create the fixed area for the drawing
			_drawArea = new Bitmap(Width,Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
			// The window graphics is kept for repeated blits instead of being created per tick;
			// GraphicsHandling disposes and recreates it whenever the size changes.
			_clientDC = CreateGraphics();

			//Alarms are clickable
			_pbRrAlarm.Click += new EventHandler(AlarmClickHandling);
			_pbGcsAlarm.Click += new EventHandler(AlarmClickHandling);
			_pbHrAlarm.Click += new EventHandler(AlarmClickHandling);
			_pbSpo2Alarm.Click += new EventHandler(AlarmClickHandling);
			_pbMapAlarm.Click += new EventHandler(AlarmClickHandling);
			_pbSysAlarm.Click += new EventHandler(AlarmClickHandling);
			_pbHrcAlarm.Click += new EventHandler(AlarmClickHandling);
			_pbHrvAlarm.Click += new EventHandler(AlarmClickHandling);
			_pbTempAlarm.Click += new EventHandler(AlarmClickHandling);

			_lsiToolTip = new ToolTip();


			// Global Effects - Set up bitmap DC for waveform plotting
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
			// UpdateStyles applies the UserPaint style at once, so the empty OnPaintBackground and
			// OnPaint overrides take effect before the first paint.
			UpdateStyles();

			//Trending Logic
			_trendLogic = new TrendLogic();

			//Ecg, Spo2 and Plethysmogram graphing Data
			_gSpo2 = new GraphData(512, 10, -1, Color.Gray);

			//Timer definitions
			_tmrWaveform = new Timer();
			// Hold timers: a scroll starts one for five seconds, and when it ticks TimerHandling
			// disables it, so the bar snaps back to the live end on the next UpdateValues.
			_tmrTrend = new Timer();

			//Timer modification
			_tmrWaveform.Enabled = false;
			_tmrTrend.Enabled = false;
			_tmrWaveform.Interval = 5000;
			_tmrTrend.Interval = 5000;

			_tmrWaveform.Tick += new EventHandler(TimerHandling);
			_tmrTrend.Tick += new EventHandler(TimerHandling);

			// Scroll restarts the hold timer, and ValueChanged only raises flags; the actual
			// rereading is left to the graphics tick.
			_sbWaveform.Scroll += new ScrollEventHandler(ScrollBarHandling);
			_sbWaveform.ValueChanged += new EventHandler(WaveformGraphingHandling);

			_sbTrend.Scroll += new ScrollEventHandler(ScrollBarHandling);
			_sbTrend.ValueChanged += new EventHandler(WaveformGraphingHandling);
			// The trend bar moves ten sequence numbers per click or page.
			_sbTrend.SmallChange = 10;
			_sbTrend.LargeChange = 10;

			_patientFileHandling = new PatientFileHandling();

			_rallenorAdaptor = new RallenorAdaptor();

			// The ECG holds five seconds of samples and the pleth 75 per second for five seconds;
			// UpdateGraphingRate shrinks both to one second when full sweep is off.
			_ecgWave = new int[Metrics._WAVE_DATA_LENGTH * 5];
			_respWave = new int[50];
			_plethWave = new int[75 * 5];

			// Waveform graphs are sized to match those buffers; the trend graphs below all hold
			// 180 points.
			_gEcg = new GraphData(Metrics._WAVE_DATA_LENGTH * 5, 100, -5000, 0, 500, _lblEcg.ForeColor);
			_gPleth = new GraphData(75 * 5, 100, 0, _lblPleth.ForeColor);
			_gResp = new GraphData(50, 100, 0, _lblPleth.ForeColor);
			_gSpo2 = new GraphData(180, 10, -1, Color.Gray);
			_gHr = new GraphData(180, 10, -1, Color.Gray);
			_gNibp = new GraphData(180, 10, -1, Color.Gray);
			_gRr = new GraphData(180, 10, -1, Color.Gray);
			_gGcs = new GraphData(180, 10, -1, Color.Gray);
			// Temperature is stored multiplied by 100, so UpdateTrends divides its axis values by
			// 100 again; for example 9860 is shown as 98.6.
			_gTemp = new GraphData(180, 1000, -1, Color.Gray);
			_gEcg.SetAutoClearBg(false);

			_siArray = new int[180];
			_lsiArray = new int[180];

			_gTemp.SetMultiplier(true, 100);
			// The NIBP graph is set up for two series, which the trend path fills through
			// _graphData and _lowGraphData.
			_gNibp.SetNibp(true);
			
			_gEcg.SetScaleMin(true);
			_gPleth.SetScaleMin(true);

			_gEcg.SetAutoClearBg(false);
			// GCS uses a fixed 0 to 15 range, which is why UpdateTrends never calls SetMinMax on
			// it.
			_gGcs.SetMinMax(0, 15);

			//Variable Initialization
			_lastDsn = 0;

			// One-second interval; TimerHandling calls UpdateValues when this timer is the sender.
			_updateTimer = new Timer();
			_updateTimer.Interval = (1000);

			_scrollTimer = new Timer();
			_scrollTimer.Interval = Metrics.REDRAW_RATE;

			_graphicsTimer = new Timer();
			// Both timers use the shared redraw rate; only the graphics timer gets a Tick handler
			// here, and it is enabled at once.
			_graphicsTimer.Interval = Metrics.REDRAW_RATE;

			_graphicsTimer.Tick += new EventHandler(GraphicsHandling);
			_graphicsTimer.Enabled = true;
			// A Windows Forms timer ticks only from the message loop, so no GraphicsHandling call
			// can run before the constructor finishes.
			_graphicsTimer.Start();

			// ResetDisplay runs while loaded is still false, so a resize during setup does not try
			// to reload patient data.
			ResetDisplay();
			loaded = true;
		}

		/// <summary>
		/// Releases the window graphics if the panel is finalised; any exception from Dispose is
		/// swallowed so the finaliser never throws.
		/// </summary>
		~VitalPanelAll()
		{
			if (_clientDC != null)
			{
				try{_clientDC.Dispose();}catch{}
			}
		}

		/// <summary>
		/// Receives the sequence numbers that the adaptor extracts during a scroll-driven waveform
		/// read.
		/// </summary>
		private int[] waveform_dsn = new int[Metrics.DONGLE_DATA_ROW_COUNT];

		private int redrawCount = 0;
		private long[] redrawTimer = new long[200];
		private long lastRedrawTick = 0;

		/// <summary>
		/// Runs on every graphics-timer tick. It rebuilds the buffers on resize, serves pending
		/// scroll requests, advances the live sweep when no hold is active, and finally blits the
		/// bitmap. It returns early while the height is zero, as when the window is minimised.
		/// </summary>
		public void GraphicsHandling(System.Object sender, System.EventArgs e)
		{
			float ppp;

			//if we drew the background, these are null. Need to remake:
			if (Size.Height > 0 && _drawArea.Size != Size)
			{
				// A size change makes the cached window graphics and the bitmap the wrong size, so
				// both are rebuilt and the bitmap is cleared to black before anything is redrawn.
				if (_clientDC != null)
				{
					_clientDC.Dispose();
				}
				_clientDC = CreateGraphics();
				
				_drawArea = new Bitmap(Size.Width, Size.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
				Graphics g = Graphics.FromImage(_drawArea);
				_clientDC.SetClip(ClientRectangle);
				g.Clear(Color.Black);
				g.Dispose();

				//re-size the loaded data:
				if (loaded)
				{
					// Graph scales and trend images depend on the new rectangles; loaded keeps
					// this from running during construction.
					SetGraphAxisValues();
					UpdateTrends();
					UpdateWaveforms(true);
				}
				// The bitmap was just cleared, so the static background and the battery gauge must
				// be painted again.
				DrawBackground();
				UpdateBattery();
				_updateBackground = true;
			}
			else if (Size.Height <= 0)
			{
				// A zero or negative height means there is nothing to draw into, so the whole tick
				// is skipped.
				return;
			}

			// Set by WaveformGraphingHandling during a hold. It reads five rows from the bar
			// position in full sweep, or one row otherwise, and draws that window statically.
			if (_updateWaveformFromSb)
			{
				//Make sure to update for full sweep!!
				byte[] pdata = _bFullSweep ? _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle, _sbWaveform.Value, 5) : _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle, _sbWaveform.Value, 1);
				// Resetting the read time restarts the sweep fraction from zero when live drawing
				// resumes.
				_lastRead = DateTime.Now.Ticks;
				// Without an active dongle, ECG, respiration and pleth all come from the patient
				// rows, and the ECG is rescaled with the patient's gain setting.
				if (_workingDongle == null || _workingDongle.status == 0)
				{
					_rallenorAdaptor.ExtractWaveforms(_gEcg._graphData, _gResp._graphData, _gPleth._graphData, pdata, waveform_dsn);
					_rallenorAdaptor.ConvertToMvZero(ref _gEcg._graphData, _workingPatient.ecg_gain_control);
				}
				else
				{
					// Maps the bar position onto the dongle's sequence numbers by the same
					// distance from the live end; at the live end Value equals Maximum, so value
					// equals the dongle's current number.
					int value = _workingDongle.data_sequence_number - (_sbWaveform.Maximum - _sbWaveform.Value);

					_rallenorAdaptor.ExtractWaveforms(_gEcg._graphData, null, _gPleth._graphData, pdata);
					pdata = _patientFileHandling.ReadDongleData(_workingDongle.data_file_handle, value, Metrics.DONGLE_DATA_ROW_COUNT);
				}

				//clean-up
				_lastDsn = _sbWaveform.Value + Metrics.PATIENT_DATA_ROW_COUNT;
				// _lastDsn is the bar value plus one window of rows, so the high time label shows
				// the end of the viewed window and the low label its start.
				SetTime(_lastDsn);
				UpdateWaveforms(false);
				if (_bGridlines) DrawGridlines(-1);

				// Draw is used instead of DrawWaveforms so the historic window appears complete at
				// once rather than sweeping in.
				_gEcg.Draw(_drawArea);
				_gPleth.Draw(_drawArea);

				_updateWaveformFromSb = false;
			}

			// Set when the trend bar changes. It rebuilds the six trend series from the file
			// starting at the bar value, then rescales and redraws them.
			if (_updateTrendFromSb)
			{
				// The tooltip is switched off while the trend data is being replaced.
				_lsiToolTip.Active = false;
				_lastTrendDsn = _sbTrend.Value;
				//rebuild
				_rallenorAdaptor.ExtractMaxTrendValues(_gSpo2._graphData, _gHr._graphData,
					_gNibp._graphData, _gNibp._lowGraphData, _gRr._graphData, _gTemp._graphData,
					_gGcs._graphData, _sbTrend.Value, _workingPatient, _patientFileHandling);

				UpdateTrends();

				_updateTrendFromSb = false;
			}

			if (_updateBackground)
			{
				_updateBackground = false;
			}

			// Live drawing runs only while no waveform hold is active; during a hold the bitmap
			// keeps the historic window.
			if (!_tmrWaveform.Enabled)
			{
				DateTime s = DateTime.Now;
				// Fraction of one sweep that has passed since the last row was read, clamped to 1
				// so the trace stops at the right edge until new data arrives.
				ppp = (float)((s.Ticks - _lastRead) / Metrics._SWEEP_SPEED_AS_TICKS);
				if (ppp > 1) ppp = 1;

				// Passing -1 clears the ECG area to black and redraws the grid before the traces
				// are drawn again.
				DrawGridlines(-1);
				// In full sweep the traces are revealed from left to right up to ppp within the
				// current section; otherwise the whole buffer is drawn at once.
				if (_bFullSweep)
				{
					_gEcg.DrawWaveforms(_drawArea, ppp, _section);
					_gPleth.DrawWaveforms(_drawArea, ppp, _section);
					_gResp.DrawWaveforms(_drawArea, ppp, _section);
				}
				else
				{
					_gEcg.Draw(_drawArea);
					_gPleth.Draw(_drawArea);
					_gResp.Draw(_drawArea);
				}

				// New rows are fetched only when the patient's sequence number has moved since the
				// last read.
				if (_workingPatient != null && _lastDsn != _workingPatient.data_sequence_number)
				{
					// Full sweep reads the five rows ending at the newest sequence number; for
					// example number 100 with a row count of 5 starts the read at 96. Otherwise
					// only the newest row is read.
					byte[] pdata = _bFullSweep ? _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle, _workingPatient.data_sequence_number - Metrics.PATIENT_DATA_ROW_COUNT + 1, 5) : _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle, _workingPatient.data_sequence_number, 1);

					// Steps to the next section and wraps to 0 after the last one.
					_section = (_section + 1) % Metrics.PATIENT_DATA_ROW_COUNT;
					_lastRead = DateTime.Now.Ticks;

					// _respWave's length, set by SetPatient or SetDongle, decides the respiration
					// buffer size; the graph is resized just before extraction so the data fits.
					if(_gResp._graphData.Length != _respWave.Length)
					{
						_gResp.SetDataSize(_respWave.Length);
					}

					
					// With an active dongle the patient rows supply only ECG and pleth, and
					// respiration is taken from the dongle file instead.
					if (_workingDongle == null || _workingDongle.status == 0)
					{
						_rallenorAdaptor.ExtractWaveforms(_gEcg._graphData, _gResp._graphData, _gPleth._graphData, pdata);
						_rallenorAdaptor.ConvertToMvZero(ref _gEcg._graphData, _workingPatient.ecg_gain_control);
					}
					else		//dongle connected
					{
						int value = _workingDongle.data_sequence_number - (_sbWaveform.Maximum - _sbWaveform.Value);
						_rallenorAdaptor.ExtractWaveforms(_gEcg._graphData, null, _gPleth._graphData, pdata);
						// Reads the dongle rows one window before the mapped position, which keeps
						// them aligned with the patient rows just read.
						pdata = _patientFileHandling.ReadDongleData(_workingDongle.data_file_handle, value - Metrics.PATIENT_DATA_ROW_COUNT, Metrics.DONGLE_DATA_ROW_COUNT);
						_rallenorAdaptor.ExtractDongleWaveform(_gResp._graphData, pdata);
					}

					// Recording the number handled here stops the same rows from being reread on
					// the next tick.
					_lastDsn = _workingPatient.data_sequence_number;
					if (!_tmrWaveform.Enabled)
					{
						SetTime(_lastDsn);
					}
					UpdateWaveforms(true);
				}
			}

			// The bitmap is blitted on every tick, even when nothing new was drawn, so the window
			// is repainted over anything that covered it.
			Draw();
		}

		/// <summary>
		/// Switching to a different patient clears the screen, turns on the periodic update and the
		/// scroll bars, and cancels any hold. Dongle assignment and respiration sizing then run on
		/// every call, and UpdateValues runs last.
		/// </summary>
		public void SetPatient(Patient patient, Dongle dongle)
		{
			if (this._workingPatient != patient)
			{
				ResetDisplay();

				_workingPatient = patient;

				// Starts the one-second timer whose ticks are meant to refresh the numeric values.
				_updateTimer.Enabled = true;
				_updateTimer.Start();

				_sbWaveform.Enabled = true;
				_sbTrend.Enabled = true;

				// Cancelling both holds makes the new patient's data show live at once.
				_tmrTrend.Enabled = false;
				_tmrWaveform.Enabled = false;
				_scrollTimer.Enabled = true;

				_mainForm.AttempForceClose();
			}

			if (this._workingDongle != dongle)
			{
				//confirm dongle
				this._workingDongle = dongle;
			}

			// With an active dongle (status 1) the respiration buffer holds 100 samples, otherwise
			// 50. Because && binds tighter than ||, a null dongle always reallocates 50 entries,
			// while status 0 reallocates only when the length differs.
			if (_workingDongle != null && _workingDongle.status == 1 && _respWave.Length != 100)
			{
				_respWave = new int[100];
			}
			else if (_workingDongle == null || _workingDongle.status == 0 && _respWave.Length != 50)
			{
				_respWave = new int[50];
			}


			UpdateValues();

		}

		/// <summary>
		/// Same dongle assignment and respiration sizing as SetPatient, but without resetting the
		/// display or refreshing values.
		/// </summary>
		public void SetDongle(Dongle dongle)
		{
			if (this._workingDongle != dongle)
			{
				this._workingDongle = dongle;
			}

			if (_workingDongle != null && _workingDongle.status == 1 && _respWave.Length != 100)
			{
				_respWave = new int[100];
				return;
			}
			else if (_workingDongle == null || _workingDongle.status == 0 && _respWave.Length != 50)
			{
				_respWave = new int[50];
			}


		}

		/// <summary>
		/// Formats the viewed window's end and start as hours, minutes and seconds, counting each
		/// sequence number as one second.
		/// </summary>
		private void SetTime(int dsnHigh)
		{
			if (_workingPatient == null)
			{
				_lblWaveTimeHigh.Text = "--:--:--";
				_lblWaveTimeLow.Text = "--:--:--";
			}
			else
			{
				// The start lies one window of rows before the end; with no patient, both labels
				// show dashes instead.
				int dsnLow = dsnHigh - Metrics.PATIENT_DATA_ROW_COUNT;
				int secondsHigh, secondsLow, minsHigh, minsLow, hoursHigh, hoursLow;

				//calc
				secondsHigh = (dsnHigh % 60);
				secondsLow = (dsnLow % 60);

				// Example: dsnHigh 3725 gives hours 3725 / 3600 = 1, minutes (3725 % 3600) / 60 =
				// 2 and seconds 3725 % 60 = 5, shown as 1:02:05.
				hoursHigh = (dsnHigh / 3600);
				hoursLow = (dsnLow / 3600);

				minsHigh = (dsnHigh % 3600) / 60;
				minsLow = (dsnLow % 3600) / 60;

				//set
				_lblWaveTimeHigh.Text = String.Format("{0}:{1:00}:{2:00}", hoursHigh, minsHigh, secondsHigh);
				_lblWaveTimeLow.Text = String.Format("{0}:{1:00}:{2:00}", hoursLow, minsLow, secondsLow);
			}
		}
		/// <summary>
		/// Copies the patient's readings into the labels, updates toolbar and status text, sets the
		/// scroll ranges and snaps the bars to the live end when no hold is active. It then relays
		/// out the controls and reevaluates the alarms. With no patient it only suspends and
		/// resumes layout.
		/// </summary>
		public void UpdateValues()
		{
			// Layout is suspended so that the many label text changes cause a single layout pass
			// at the end.
			SuspendLayout();
			if (_workingPatient != null)
			{
				//show all
				_lblSpo2Val.Text = _workingPatient.SPO2;
				_lblTempVal.Text = _workingPatient.TEMP;
				_lblRrVal.Text= _workingPatient.RR;
				_lblMapVal.Text = _workingPatient.MAP;
				_lblSysVal.Text = _workingPatient.SYS;
				_lblDiaVal.Text = _workingPatient.DIA;
				_lblHrVal.Text = _workingPatient.HR;
				_lblGcsVal.Text = _workingPatient.GCS;
				_lblMVal.Text = _workingPatient.GCS_M;
				_lblVVal.Text = _workingPatient.GCS_V;
				_lblEVal.Text = _workingPatient.GCS_E;

				// An active dongle overrides RR and ETCO2 with its own readings; otherwise they
				// come from the patient.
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

				//start - stop - show
				if (_workingPatient.taking_reading == 1)
				{
					// While a reading is in progress the main form shows Stop instead of Take.
					_mainForm._tsbStop.Visible = true;
					_mainForm._tsbTake.Visible = false;
				}
				else
				{
					_mainForm._tsbStop.Visible = false;
					_mainForm._tsbTake.Visible = true;
				}

				//Uploading
				if (!_workingPatient.uploadComplete && !_workingPatient.isSerial)
				{
					// Printing is disabled while an upload is still in progress, except for serial
					// patients.
					_mainForm.EnablePrintIcon(false);
					_lblUpload.Visible = true;
					_lblUpload.Text = "Uploading";
				}
				else
				{
					_mainForm.EnablePrintIcon(true);
					_lblUpload.Visible = false;
				}


				// The waveform bar stops one window short of the newest row, so a full window can
				// always be read from the chosen start.
				_sbWaveform.Maximum = _workingPatient.data_sequence_number - Metrics.PATIENT_DATA_ROW_COUNT;
				_sbWaveform.Minimum = 0;
				// The trend maximum is rounded down to a multiple of TREND_INTERVAL; with an
				// interval of 60, for example, 1234 becomes 1200.
				_sbTrend.Maximum = _workingPatient.data_sequence_number - (_workingPatient.data_sequence_number % Metrics.TREND_INTERVAL);
				_sbTrend.Minimum = 0;

				// These assignments follow the live end only when no hold is active.
				// WaveformGraphingHandling ignores waveform changes made while the timer is off,
				// whereas a trend change still triggers a trend rebuild.
				if (!_tmrWaveform.Enabled)
					_sbWaveform.Value = _sbWaveform.Maximum;

				if (!_tmrTrend.Enabled)
					_sbTrend.Value = _sbTrend.Maximum;

				// The heart-rate label shows HR when hr_source is 1 and PR for any other source.
				if (_workingPatient.hr_source == 1)
					_lblHr.Text = "HR";
				else _lblHr.Text = "PR";

				//0 - Pacemaker (no ecg smoothing) | 1 - Smoothing
				if (_workingPatient.filter_ecg == 0)
					_lblPacemaker.Text = "Pacemaker";
				else _lblPacemaker.Text = "";

				// ecg_filter_control 1 shows the Extended tag; any other value clears it.
				if (_workingPatient.ecg_filter_control == 1)
					_lblExtended.Text = "Extended";
				else _lblExtended.Text = "";

				//saturation
				if (_workingPatient.ecg_saturation > 0)
					_lblSaturation.Text = "Saturation";
				else _lblSaturation.Text = "";


				//peeking
				if (_workingPatient.isPeeking)
				{
					// Inverts the current visibility, so the PEEKING label blinks once per call
					// while peeking lasts.
					bool ss = _lblPeeking.Visible ? false : true;
					FlashPeek(ss);
				}
				else FlashPeek(false);

				// Labels are moved before the alarm check because the alarm icons are placed
				// relative to the value labels.
				UpdateControlLocations();
				CheckAlarmValues();
			}
			ResumeLayout(false);
			PerformLayout();
		}
		//Take the alarm information provided in this VitalPanelAll and send it out.
		public void CheckAlarmValues()
		{
			// Needs a non-null _workingPatient. HR, SpO2, SYS and DIA codes come from the alarm
			// handler in one call; temperature, GCS and RR are checked one by one, and the NIBP
			// code is the larger of SYS and DIA.
			_mainForm._alarmHandler.AlarmFromRallenor(_workingPatient, out _alHr, out _alSpo2, out _alSys, out _alDia);
            // Temperature is passed multiplied by 10, except the -1 missing value, which is passed
            // unchanged so the handler still sees -1.
            _alTemp = _mainForm._alarmHandler.CheckAlarm(AlarmItem.TEMPERATURE, (_workingPatient.TEMP_VAL == -1 ? _workingPatient.TEMP_VAL : _workingPatient.TEMP_VAL*10));
            _alGcs = _mainForm._alarmHandler.CheckAlarm(AlarmItem.GCS, _workingPatient.GCS_VAL);
            _alRr = _mainForm._alarmHandler.CheckAlarm(AlarmItem.RR, _workingPatient.RR_VAL);

			// Taking the larger code means the NIBP heading uses whichever of systolic or
			// diastolic has the higher code; for example 0 and 1 give 1.
			_alNibp = Math.Max(_alSys, _alDia);

			ProcessColorCodes();
		}

		/// <summary>
		/// Applies each alarm code to its labels; only RR, temperature and GCS also have an icon to
		/// update, so the others pass null.
		/// </summary>
		public void ProcessColorCodes()
		{
            SetAlarmIcon(null, _alSpo2, new Control[] { _lblSpo2, _lblSpo2Val }, false);
            SetAlarmIcon(null, _alHr, new Control[] { _lblHr, _lblHrVal, _lblHrUnits }, false);
            SetAlarmIcon(null, _alSys, new Control[] { _lblSysVal, _lblSys }, false);
            SetAlarmIcon(null, _alDia, new Control[] { _lblDiaVal, _lblDia }, false);

            SetAlarmIcon(_pbRrAlarm, _alRr, new Control[] { _lblRr, _lblRrVal, _lblRrUnits }, false);
            SetAlarmIcon(_pbTempAlarm, _alTemp, new Control[] { _lblTemp, _lblTempUnits, _lblTempVal }, false);
            SetAlarmIcon(null, _alNibp, new Control[] { _lblNibp, _lblNibpUnits }, false);
			SetAlarmIcon(_pbGcsAlarm, _alGcs, new Control[] { _lblGcs, _lblGcsTime, _lblGcsVal, _lblM, _lblMVal, _lblV, _lblVVal, _lblE, _lblEVal }, false);
		}

		/// <summary>
		/// Maps one alarm code to a foreground colour for the given controls and, when pb is not
		/// null, an icon image. isSilent replaces the icon with alarm5 for the active, silenced and
		/// error codes.
		/// </summary>
		public void SetAlarmIcon(PictureBox pb, int code, Control[] colors, bool isSilent)
		{
			// Lime is the colour for code 1, disabled and any code not listed below.
			Color fg = Color.Lime;
			// Code 1 changes only the icon; the labels stay lime.
			if (code == 1)
			{
				if (pb != null)
				{
					pb.Image = isSilent ? Resources.alarm5 : Resources.alarm;
				}
			}
			else if (code == Metrics.ALARM_SILENCED || code == Metrics.ALARM_SILENCED)
			{
				if (pb != null)
				{
					pb.Image = isSilent ? Resources.alarm5 : Resources.alarm2;
				}
				// Silenced alarms turn the labels yellow.
				fg = Color.Yellow;
			}
			else if (code == Metrics.ALARM_ERROR)
			{
				if (pb != null)
				{
					pb.Image = isSilent ? Resources.alarm5 : Resources.alarm3;
				}
				// Error codes turn the labels red.
				fg = Color.Red;
			}
			else if (code == Metrics.ALARM_DISABLED)
			{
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

			// Every control in the group gets the same colour, so name, value and unit labels
			// change together.
			for (int i = 0; i < colors.Length; i++)
			{
				colors[i].ForeColor = fg;
			}
		}

		public void UpdateBackground(Image bg) { return; }

		/// <summary>
		/// Places and scales the ECG and pleth graphs in their current rectangles. The ECG's
		/// background is cleared by the graph itself only when gridlines are off, so the gridlines
		/// are not erased under it.
		/// </summary>
		public void UpdateWaveforms(bool updateLag)
		{
			long startTime;

			//Plot Components
			startTime = DateTime.Now.Ticks;

			//Setup Graphs
			if (_bGridlines) _gEcg.SetAutoClearBg(false);
			else _gEcg.SetAutoClearBg(true);
			// The ECG is scaled in its full rectangle first and then, when full scale is off,
			// moved into a smaller one.
			_gEcg.SetLocation(_rEcg);
			_gEcg.ScaleGraph();

			//When not in full scale, make the viewing area be 1/5th length
			if (!_bFullScale)
			{
				// Keeps only the lower three fifths of the ECG area; with a top of 50 and a height
				// of 200 it starts at 130 and is 120 tall. This matches DrawBackground, which then
				// omits the top two tick marks.
				Rectangle _rEcgVert = new Rectangle(_rEcg.Left, _rEcg.Top + _rEcg.Height * 2 / 5, _rEcg.Width, _rEcg.Height * 3 / 5);
				_gEcg.SetLocation(_rEcgVert);
			}

			// Unlike the ECG, whose range is fixed by SetGraphAxisValues, the pleth range is taken
			// from its data before scaling.
			_gPleth.SetLocation(_rPleth);
			_gPleth.SetMinMax();
			_gPleth.ScaleGraph();

			startTime = DateTime.Now.Ticks - startTime;
		}

		/// <summary>
		/// Converts a raw ECG value to text for display. It gives dashes for the -1 missing value,
		/// for no patient and for any type other than ECG.
		/// </summary>
		public String ConvertToMv(int value, int type)
		{
			if(value == -1 || _workingPatient == null)
				return "--";

			if (type == Metrics.WAVE_ECG)
			{ //should consider both patient gain 8/4 and dongle gain 0.5/1/2/4
				// The patient gain setting picks the divisor: 1 uses LURIA_GAIN_8, any other value
				// LURIA_GAIN_4. The result is rounded to a whole number.
				if (_workingPatient.ecg_gain_control == 1)
					return string.Format("{0:0}", ((float)value / Metrics.LURIA_GAIN_8));
				else
					return string.Format("{0:0}", ((float)value / Metrics.LURIA_GAIN_4));
			}

			return "--";
		}

		/// <summary>
		/// Rescales and redraws the six trend graphs into the bitmap, refreshes their axis labels
		/// and the time labels, recomputes the arrows and repaints the background. Each graph needs
		/// SetLocation, then SetMinMax, then ScaleGraph, in that order, before it draws.
		/// </summary>
		public void UpdateTrends()
		{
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
			// GCS keeps the fixed 0 to 15 range set in the constructor, so only its location and
			// scale are updated.
			_gGcs.ScaleGraph();


			_gSpo2.Draw(_drawArea);	
			_gHr.Draw(_drawArea);	
			_gRr.Draw(_drawArea);	
			_gNibp.Draw(_drawArea);	
			_gTemp.Draw(_drawArea);	
			// GCS is drawn as a circle graph instead of a line.
			_gGcs.DrawCircleGraph(_drawArea);

			//Handle Scale Updates 
			_lblSpo2High.Text = _gSpo2.MAX_AXIS;
			_lblSpo2Low.Text = _gSpo2.MIN_AXIS;

			_lblNibpHigh.Text = _gNibp.MAX_AXIS;
			_lblNibpLow.Text = _gNibp.MIN_AXIS;

			_lblRrHigh.Text = _gRr.MAX_AXIS;
			_lblRrLow.Text = _gRr.MIN_AXIS;

			// A "--" axis value passes through unchanged; any other value is divided by 100 to
			// undo the temperature multiplier.
			_lblTempHigh.Text = _gTemp.MAX_AXIS == "--" ? _gTemp.MAX_AXIS : ((float)_gTemp.MAX_AXIS_VAL / 100d).ToString();
			_lblTempLow.Text = _gTemp.MIN_AXIS == "--" ? _gTemp.MIN_AXIS : ((float)_gTemp.MIN_AXIS_VAL / 100d).ToString();

			_lblHrHigh.Text = _gHr.MAX_AXIS;
			_lblHrLow.Text = _gHr.MIN_AXIS;

			_lblGcsHigh.Text = _gGcs.MAX_AXIS;
			_lblGcsLow.Text = _gGcs.MIN_AXIS;

			// Each label shows how many minutes ago its gridline lies. At the live end Value
			// equals Maximum, so the label reads TREND_SMALL_DSN / 60, and scrolling back by 120
			// adds 2 to every label.
			_lblTrend10.Text = ((_sbTrend.Maximum - (_sbTrend.Value - Metrics.TREND_SMALL_DSN)) / 60).ToString();
			_lblTrend20.Text = ((_sbTrend.Maximum - (_sbTrend.Value - Metrics.TREND_MEDIUM_DSN)) / 60).ToString();
			_lblTrend30.Text = ((_sbTrend.Maximum - (_sbTrend.Value - Metrics.TREND_LARGE_DSN)) / 60).ToString();

			UpdateTrendArrows();
			// The background is redrawn after the graphs, so the hatching between trend rows stays
			// visible.
			DrawBackground();
		}

		/// <summary>
		/// Copies the newest _TREND_DATA_LENGTH points of each series into one reused buffer and
		/// asks the trend logic for a direction. Each result is computed before the next copy
		/// overwrites the buffer, and the length must not exceed the 180-point series length or the
		/// copy's start index would be negative.
		/// </summary>
		public void UpdateTrendArrows()
		{
			//Calculate the trend arrows.
			double[] arrowData = new double[(int)Metrics._TREND_DATA_LENGTH];

			//SPO2
			Array.Copy(_gSpo2._graphData, (_gSpo2._graphData.Length - Metrics._TREND_DATA_LENGTH), arrowData, 0, (int)Metrics._TREND_DATA_LENGTH);
			_arSpo2 = _trendLogic.CalculateTrend(arrowData, Metrics._TRENDING_DELIMITER, Metrics._MISSING_VALUE);

			//HR
			Array.Copy(_gHr._graphData, (_gHr._graphData.Length - Metrics._TREND_DATA_LENGTH), arrowData, 0, (int)Metrics._TREND_DATA_LENGTH);
			_arHr = _trendLogic.CalculateTrend(arrowData, Metrics._TRENDING_DELIMITER, Metrics._MISSING_VALUE);

			//NIBP
			Array.Copy(_gNibp._graphData, (_gNibp._graphData.Length - Metrics._TREND_DATA_LENGTH), arrowData, 0, (int)Metrics._TREND_DATA_LENGTH);
			_arNibp = _trendLogic.CalculateTrend(arrowData, Metrics._TRENDING_DELIMITER, Metrics._MISSING_VALUE);

			//RR
			Array.Copy(_gRr._graphData, (_gRr._graphData.Length - Metrics._TREND_DATA_LENGTH), arrowData, 0, (int)Metrics._TREND_DATA_LENGTH);
			_arRr = _trendLogic.CalculateTrend(arrowData, Metrics._TRENDING_DELIMITER, Metrics._MISSING_VALUE);

			//GCS
			Array.Copy(_gGcs._graphData, (_gGcs._graphData.Length - Metrics._TREND_DATA_LENGTH), arrowData, 0, (int)Metrics._TREND_DATA_LENGTH);
			_arEtco2 = _trendLogic.CalculateTrend(arrowData, Metrics._TRENDING_DELIMITER, Metrics._MISSING_VALUE);

			//Temp
			Array.Copy(_gTemp._graphData, (_gTemp._graphData.Length - Metrics._TREND_DATA_LENGTH), arrowData, 0, (int)Metrics._TREND_DATA_LENGTH);
			_arTemp = _trendLogic.CalculateTrend(arrowData, Metrics._TRENDING_DELIMITER, Metrics._MISSING_VALUE);

			// Only five arrows exist, so the sixth result computed above has no picture box here.
			SetTrendArrow(_arSpo2, _pbSpo2Arrow);
			SetTrendArrow(_arHr, _pbHrArrow);
			SetTrendArrow(_arNibp, _pbNibpArrow);
			SetTrendArrow(_arRr, _pbRrArrow);
			SetTrendArrow(_arTemp, _pbTempArrow);
		}
		/// <summary>
		/// Sets the arrow image for a trend code; a code outside the four known ones leaves the
		/// current image in place.
		/// </summary>
		private void SetTrendArrow(int trend, PictureBox pb)
		{
			if (trend == Metrics._TREND_NONE)
			{
				pb.BackgroundImage = null;
			}
			else if (trend == Metrics._TREND_SAME)
			{
				pb.BackgroundImage = Resources.ar;
			}
			else if (trend == Metrics._TREND_INCREASE)
			{
				pb.BackgroundImage = Resources.au;
			}
			else if (trend == Metrics._TREND_DECREASE)
			{
				pb.BackgroundImage = Resources.ad;
			}
		}

		/// <summary>
		/// Turns scroll-bar value changes into flags for the next graphics tick instead of reading
		/// data from inside the event.
		/// </summary>
		private void WaveformGraphingHandling(System.Object sender, System.EventArgs e)
		{
			// WinForms raises Scroll before the new Value is applied, so a user drag has already
			// started the hold timer. The programmatic snaps in UpdateValues happen only when the
			// timer is off, so they do not trigger a reread.
			if (_sbWaveform.Equals(sender) && _workingPatient != null && _tmrWaveform.Enabled)
			{
				_updateWaveformFromSb = true;
			}
			else if (_sbTrend.Equals(sender) && _workingPatient != null)
			{
				// Trend changes are flagged whenever a patient is set, including the live snaps,
				// so the trends are rebuilt as new data moves the maximum.
				_updateTrendFromSb = true;
			}
		}

		/// <summary>
		/// Paints the battery gauge into the bitmap: a caption, a bar filled in proportion to the
		/// patient's battery level and a white outline. With no patient it shows a full lime bar
		/// and a caption without a percentage.
		/// </summary>
		public void UpdateBattery()
		{
			Graphics g = Graphics.FromImage(_drawArea);
			// The bar starts half an icon height below the gauge top, leaving room for the
			// caption.
			Rectangle r = new Rectangle(_rBattery.X, _rBattery.Y + (Metrics._BATTERY_HISTORY_ICON_HEIGHT / 2), _rBattery.Width, _rBattery.Height - (Metrics._BATTERY_HISTORY_ICON_HEIGHT / 2));
			Brush _brush = Brushes.Lime;

			// Draw black around where all of this will go.
			g.FillRectangle(Brushes.Black, _rBattery);

			// The caption area is measured with the widest possible text and blacked out first, so
			// a shorter caption leaves no leftover pixels.
			if (_workingPatient == null)
			{
				Font _www = new Font("Microsoft Sans Serif", 15.25f);
				SizeF _sizeBatt = g.MeasureString("RALLENOR Battery Life: 100%", _www);

				g.FillRectangle(Brushes.Black, _rBattery.X, _rBattery.Y, _sizeBatt.Width, _sizeBatt.Height);
				g.DrawString(string.Format("RALLENOR Battery Life", new object[0] { }), _www, Brushes.Lime, _rBattery.Location);
				g.FillRectangle(Brushes.Lime, r);
			}
			else
			{
				// Below 20 the gauge is red, from 20 to 44 yellow, and from 45 up it stays lime.
				if (_workingPatient.battery_life < 20)
					_brush = Brushes.Red;
				else if (_workingPatient.battery_life < 45)
					_brush = Brushes.Yellow;

				// Readings above 100 are capped so the bar never draws past its outline.
				int batteryLife = _workingPatient.battery_life > 100 ? 100 : _workingPatient.battery_life;
				Font _www = new Font("Microsoft Sans Serif", 15.25f);
				SizeF _sizeBatt = g.MeasureString("RALLENOR Battery Life: 100%", _www);

				g.FillRectangle(Brushes.Black, _rBattery.X, _rBattery.Y, _sizeBatt.Width, _sizeBatt.Height);
				g.DrawString(string.Format("RALLENOR Battery Life: {0}%", batteryLife), _www, _brush, _rBattery.Location);
				// The fill width is proportional to the level; a 230-pixel bar at 50 percent fills
				// 115 pixels.
				g.FillRectangle(_brush, r.Location.X, r.Y, r.Width * batteryLife / 100, r.Height);

			}
			Pen batteryOutline = new Pen(Color.White);
			try
			{ g.DrawRectangle(batteryOutline, r); }
			finally
			{
				if (batteryOutline != null)
                {
					((IDisposable)batteryOutline).Dispose();
                }
			}

			g.Dispose();
		}

		//This function copies the drawing area to the display.
		private void Draw()
		{
			// Copies the whole bitmap to the window unscaled at the origin; nothing is drawn when
			// either graphics object is missing or the bitmap has no height.
			if (_clientDC != null && _drawArea != null)
			{
				if (_drawArea.Size.Height > 0)
				{
					_clientDC.DrawImageUnscaled(_drawArea, 0, 0);
				}
			}
		}
		private void Draw(Rectangle rect)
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
		/// Moves every control to fit the current rectangles computed by OnResize. Several controls
		/// are placed from others already moved (NIBP units below DIA, time labels beside the
		/// waveform bar, upload beside the trend bar), so the order of these steps matters.
		/// </summary>
		public void UpdateControlLocations()
		{
			//Trend Scales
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

			//Numerics
			_lblSpo2.Location = new Point(_rCenterVitals.X + 5, _rSpo2.Y + _rSpo2.Height / 2 - _lblSpo2.Height / 2);
			// Heading labels are vertically centred in their trend row, and the ones with a unit
			// line are raised by half the unit height so the pair stays centred.
			_lblTemp.Location = new Point(_rCenterVitals.X + 5, _rTemp.Y + _rTemp.Height / 2 - _lblTemp.Height / 2 - _lblTempUnits.Height / 2 + 5);
			_lblRr.Location = new Point(_rCenterVitals.X + 5, _rRr.Y + _rRr.Height / 2 - _lblRr.Height / 2 - _lblRrUnits.Height / 2 + 5);
			_lblSys.Location = new Point(_rCenterVitals.X + 5, _rNibp.Y + 2);
			_lblDia.Location = new Point(_rCenterVitals.X + 5, _rNibp.Y + _rNibp.Height / 2 - _lblDiaVal.Height / 2);
			// Needs _lblDia to be placed first, since it reads the updated Bottom.
			_lblNibpUnits.Location = new Point(_rCenterVitals.X + 5, _lblDia.Bottom);
			_lblMap.Location = new Point(_rCenterVitals.X + 5, _rNibp.Y + _rNibp.Height - _lblMapVal.Height/2 - 4);
			_lblHr.Location = new Point(_rCenterVitals.X + 5, _rHr.Y + _rHr.Height / 2 - _lblHr.Height / 2 - _lblHrUnits.Height / 2 + 5);

			_lblTempUnits.Location = new Point(_rCenterVitals.X + 5, _lblTemp.Bottom - 5);
			_lblRrUnits.Location = new Point(_rCenterVitals.X + 5, _lblRr.Bottom - 5);
			_lblHrUnits.Location = new Point(_rCenterVitals.X + 5, _lblHr.Bottom - 5);

			// Value labels start 100 pixels left of the centre column's right edge and are centred
			// in their row; several use the SpO2 row height, which is the same as the other 9
			// percent rows.
			_lblSpo2Val.Location = new Point(_rCenterVitals.Right - 100, _rSpo2.Y + _rSpo2.Height / 2 - _lblSpo2Val.Height / 2);
			_lblTempVal.Location = new Point(_rCenterVitals.Right - 100, _rTemp.Y + _rSpo2.Height / 2 - _lblTempVal.Height / 2);
			_lblRrVal.Location = new Point(_rCenterVitals.Right - 100, _rRr.Y + _rSpo2.Height / 2 - _lblRrVal.Height / 2);
			_lblSysVal.Location = new Point(_rCenterVitals.Right - 100, _rNibp.Y + 2);
			_lblDiaVal.Location = new Point(_rCenterVitals.Right - 100, _rNibp.Y + _rNibp.Height / 2 - _lblDiaVal.Height / 2);
			_lblMapVal.Location = new Point(_rCenterVitals.Right - 100, _lblMap.Top);
			_lblHrVal.Location = new Point(_rCenterVitals.Right - 100, _rHr.Y + _rSpo2.Height / 2 - _lblHrVal.Height / 2);


			_lblGcs.Location = new Point(_rCenterVitals.X + 5, _rGcs.Y + 5);
			// Vertical gap for the GCS block: the space below the heading, less the time, letter
			// and value heights, split into five parts.
			int _gcsRh = (_rGcs.Bottom - _lblGcs.Bottom - (_lblGcsTime.Height + _lblE.Height + _lblEVal.Height)) / 5;

			// Horizontal gap for the E, V and M letters, so they are evenly spaced with equal
			// margins. For example, a width of 250 with letters 32, 32 and 36 wide gives (250 -
			// 100) / 4 = 37.
			int _gcsPpp = (_rCenterVitals.Width - (_lblE.Width + _lblM.Width + _lblV.Width)) / 4;
			_lblGcsVal.Location = new Point(_rCenterVitals.Right - 100, _lblGcs.Top);

			// The GCS time is centred under the GCS value.
			_lblGcsTime.Location = new Point(_lblGcsVal.Left - _lblGcsTime.Width / 2 + _lblGcsVal.Width / 2, _lblGcs.Bottom + _gcsRh);

			// E, V and M are placed left to right, each one gap after the previous letter, so they
			// must be set in this order.
			_lblE.Location = new Point(_rCenterVitals.Left + _gcsPpp, _lblGcsTime.Bottom + _gcsRh);
			_lblV.Location = new Point(_lblE.Right + _gcsPpp, _lblGcsTime.Bottom + _gcsRh);
			_lblM.Location = new Point(_lblV.Right + _gcsPpp, _lblGcsTime.Bottom + _gcsRh);

			// Each component value is centred under its letter.
			_lblMVal.Location = new Point(_lblM.Left + _lblM.Width / 2 - _lblMVal.Width / 2, _lblM.Bottom + _gcsRh);
			_lblVVal.Location = new Point(_lblV.Left + _lblV.Width / 2 - _lblVVal.Width / 2, _lblV.Bottom + _gcsRh);
			_lblEVal.Location = new Point(_lblE.Left + _lblE.Width / 2 - _lblEVal.Width / 2, _lblE.Bottom + _gcsRh);

			//Alarms
			_pbTempAlarm.Location = new Point(_rCenterVitals.Right - _pbSpo2Alarm.Width - 2, _lblTempVal.Top);
			// All three alarm icons line up at the right edge of the centre column, next to their
			// value labels, using the SpO2 icon width as the shared size.
			_pbRrAlarm.Location = new Point(_rCenterVitals.Right - _pbSpo2Alarm.Width - 2, _lblRrVal.Top);
			_pbGcsAlarm.Location = new Point(_rCenterVitals.Right - _pbSpo2Alarm.Width - 2, _lblGcsVal.Top);

			//Arrows
			_pbSpo2Arrow.Location = new Point(_rArrowTrends.X + _rArrowTrends.Width / 2 - _pbSpo2Arrow.Width / 2, _rSpo2.Y + _rSpo2.Height / 2 - _pbSpo2Arrow.Height / 2);
			// Arrows are centred in the arrow column and in their trend row.
			_pbTempArrow.Location = new Point(_rArrowTrends.X + _rArrowTrends.Width / 2 - _pbTempArrow.Width / 2, _rTemp.Y + _rTemp.Height / 2 - _pbSpo2Arrow.Height / 2);
			_pbRrArrow.Location = new Point(_rArrowTrends.X + _rArrowTrends.Width / 2 - _pbRrArrow.Width / 2, _rRr.Y + _rRr.Height / 2 - _pbSpo2Arrow.Height / 2);
			_pbNibpArrow.Location = new Point(_rArrowTrends.X + _rArrowTrends.Width / 2 - _pbNibpArrow.Width / 2, _rNibp.Y + _rNibp.Height / 2 - _pbSpo2Arrow.Height / 2);
			_pbHrArrow.Location = new Point(_rArrowTrends.X + _rArrowTrends.Width / 2 - _pbHrArrow.Width / 2, _rHr.Y + _rHr.Height / 2 - _pbSpo2Arrow.Height / 2);

			//Graphic Labels
			_lblEcg.Location = new Point(_rEcg.X + _rEcg.Width / 2 - _lblEcg.Width / 2, _rEcg.Y - _lblEcg.Height);
			// Waveform titles are centred above their graphs.
			_lblPleth.Location = new Point(_rPleth.X + _rPleth.Width / 2 - _lblPleth.Width / 2, _rPleth.Y - _lblPleth.Height);

			// The waveform bar leaves 60 pixels on each side for the start and end time labels.
			_sbWaveform.Location = new Point(_rWaveforms.X + 60, _rPleth.Bottom + 2);
			_sbWaveform.Size = new Size(_rWaveforms.Width - 120, 15);

			// The start time goes left of the bar and the end time right of it, so the bar must be
			// placed first.
			_lblWaveTimeLow.Location = new Point(_sbWaveform.Left - _lblWaveTimeHigh.Width - 2, _sbWaveform.Top);
			_lblWaveTimeHigh.Location = new Point(_sbWaveform.Right + 2, _sbWaveform.Top);

			//Scales
			if(_bFullScale)
				_lblEcgHigh.Location = new Point(_rEcg.Left - _lblEcgHigh.Width - 7, _rEcg.Top - 5);
			else
				_lblEcgHigh.Location = new Point(_rEcg.Left - _lblEcgHigh.Width - 7, _rEcg.Top + _rEcg.Height * 2 / 5 - 5);

			// In full scale the high label sits at the top of the ECG; otherwise it is at the
			// two-fifths line where the reduced view begins. The low label stays at the bottom in
			// both modes.
			_lblEcgLow.Location = new Point(_rEcg.Left - _lblEcgLow.Width - 7, _rEcg.Bottom - _lblEcgHigh.Height + 5);
			_lblEcgVScale.Location = new Point(_rEcg.Left, _rEcg.Top - _lblEcgVScale.Height - 5);
			_lblEcgHScale.Location = new Point(_rEcg.Right - _lblEcgHScale.Width, _rEcg.Top - _lblEcgHScale.Height - 5);
            // The Extended tag sits left of the ECG title and the Pacemaker tag right of it, so
            // _lblEcg must be placed before them.
            _lblExtended.Location = new Point(_lblEcg.Left - _lblExtended.Width - 5, _rEcg.Top - _lblExtended.Height - 5);
            _lblPacemaker.Location = new Point(_lblEcg.Right + 5, _rEcg.Top - _lblExtended.Height - 5);
            _lblSaturation.Location = new Point(_rEcg.Left, _rEcg.Bottom+5);
			_lblPlethHigh.Location = new Point(_rPleth.Left - _lblPlethHigh.Width - 2, _rPleth.Top);
			_lblPlethLow.Location = new Point(_rPleth.Left - _lblPlethLow.Width - 2, _rPleth.Bottom - _lblEcgHigh.Height);

			//Trending
			_lblTrend10.Location = new Point(_trendRect.Right - _trendRect.Width / 3, _trendRect.Top - _lblTrend10.Height);
			// The labels sit at one, two and three thirds from the right edge, matching the dashed
			// lines drawn by DrawBackground.
			_lblTrend20.Location = new Point(_trendRect.Right - (_trendRect.Width * 2) / 3, _trendRect.Top - _lblTrend10.Height);
			_lblTrend30.Location = new Point(_trendRect.Right - _trendRect.Width, _trendRect.Top - _lblTrend10.Height);

			// The trend bar spans the trend column just below it, and the upload and peeking
			// labels stack to its right.
			_sbTrend.Location = new Point(_trendRect.Left, _trendRect.Bottom + 2);
			_sbTrend.Size = new Size(_trendRect.Width, 15);

			_lblUpload.Location = new Point(_sbTrend.Right + 10, _sbTrend.Top);
			_lblPeeking.Location = new Point(_lblUpload.Left, _lblUpload.Bottom);
			// The zoom buttons sit left of the ECG at the height of the scale label.
			_btnInc.Location = new Point((_rEcg.Left) - 55, _lblEcgVScale.Top - 5);
			_btnDec.Location = new Point((_rEcg.Left) - 35, _lblEcgVScale.Top - 5);
		}


		/// <summary>
		/// Does the same live sweep and data fetch as the live path in GraphicsHandling. It
		/// dereferences _workingPatient without a null check, so a patient must be set before it is
		/// called.
		/// </summary>
		private void ScrollWaveforms()
		{
			float x;
			DateTime h = DateTime.Now;
			x = (float)((h.Ticks - _lastRead) / Metrics._SWEEP_SPEED_AS_TICKS);
			if (x > 1) x = 1;

			DrawGridlines(-1);
			if (_bFullSweep)
			{
				_gEcg.DrawWaveforms(_drawArea, x, _section);
				_gPleth.DrawWaveforms(_drawArea, x, _section);
				_gResp.DrawWaveforms(_drawArea, x, _section);
			}
			else
			{
				_gEcg.Draw(_drawArea);
				_gPleth.Draw(_drawArea);
				_gResp.Draw(_drawArea);
			}

			// A row is fetched only when the sequence number has moved; the steps then match those
			// in GraphicsHandling.
			if (_lastDsn != _workingPatient.data_sequence_number)
			{
				byte[] pdata = _bFullSweep ? _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle, _workingPatient.data_sequence_number - Metrics.PATIENT_DATA_ROW_COUNT + 1, 5) : _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle, _workingPatient.data_sequence_number, 1);

				_section = (_section + 1) % Metrics.PATIENT_DATA_ROW_COUNT;
				_lastRead = DateTime.Now.Ticks;

				if(_gResp._graphData.Length != _respWave.Length)
				{
					_gResp.SetDataSize(_respWave.Length);
				}

				if (_workingDongle == null || _workingDongle.status == 0)
				{
					_rallenorAdaptor.ExtractWaveforms(_gEcg._graphData, _gResp._graphData, _gPleth._graphData,pdata);
					_rallenorAdaptor.ConvertToMvZero(ref _gEcg._graphData, _workingPatient.ecg_gain_control);
				}
				else
				{
					// Maps the bar position onto the dongle's sequence numbers by the same
					// distance from the live end.
					int value = _workingDongle.data_sequence_number - (_sbWaveform.Maximum - _sbWaveform.Value);
					_rallenorAdaptor.ExtractWaveforms(_gEcg._graphData, null, _gPleth._graphData, pdata);
					pdata = _patientFileHandling.ReadDongleData(_workingDongle.data_file_handle, value - Metrics.PATIENT_DATA_ROW_COUNT, Metrics.DONGLE_DATA_ROW_COUNT);
					_rallenorAdaptor.ExtractDongleWaveform(_gResp._graphData, pdata);
				}
				
				_lastDsn = _workingPatient.data_sequence_number;
				if (!_tmrWaveform.Enabled)
				{
					SetTime(_lastDsn);
				}
				UpdateWaveforms(true);
			}
		}

		/// <summary>
		/// A hold timer that ticks disables itself, which makes it one-shot and returns its view to
		/// live data; the update timer instead refreshes the values.
		/// </summary>
		private void TimerHandling(System.Object sender, EventArgs e)
		{
			sender.GetHashCode();

			if (_tmrWaveform.Equals(sender))
			{
				_tmrWaveform.Enabled = false;
			}
			else if (_tmrTrend.Equals(sender))
			{
                _tmrTrend.Enabled = false;
			} else if (_updateTimer.Equals(sender)) {
                UpdateValues();
			}
		}

		/// <summary>
		/// Starts or restarts the hold timer for the bar being dragged. The bar is identified by
		/// its Name, so the Name values set in InitializeComponents must stay as they are.
		/// </summary>
		private void ScrollBarHandling(System.Object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			String nn = ((HScrollBar)sender).Name;

			// Without a patient there is nothing to hold, so scrolling is ignored.
			if (_workingPatient == null) return;

			switch (nn) {
				case "_sbWaveform":
					// Disabling and then enabling the timer restarts its five-second countdown, so
					// each scroll step extends the hold.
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
		/// Creates the alarm dialog for the RR, GCS or temperature icon when no dialog exists or
		/// the last one is hidden. Clicks on the other alarm icons match no branch and do nothing.
		/// </summary>
		private void AlarmClickHandling(System.Object sender, EventArgs e)
		{
			if (sender.Equals(_pbRrAlarm))
			{
				if (alarmForm == null || !alarmForm.Visible)
				{
					// The last argument is 0 for RR and GCS but 1 for temperature.
					alarmForm = new AlarmFrm(_mainForm, AlarmItem.RR, 0);
					alarmForm.Text = "Respitory Rate Alarm Control";
				}
			}
			else if (sender.Equals(_pbGcsAlarm))
			{
				if (alarmForm == null || !alarmForm.Visible)
				{
					alarmForm = new AlarmFrm(_mainForm, AlarmItem.GCS, 0);
					alarmForm.Text = "Glasgow Coma Score Alarm Control";
				}
			}
			else if (sender.Equals(_pbTempAlarm))
			{
				if (alarmForm == null || !alarmForm.Visible)
				{
					alarmForm = new AlarmFrm(_mainForm, AlarmItem.TEMPERATURE, 1);
					alarmForm.Text = "Temperature Alarm Control";
				}
			}
		}

		/// <summary>
		/// Paints the static parts of the bitmap: hatched gaps between the trend rows, dashed time
		/// and column lines, separators in the centre column, the ECG scale ticks and zero marker,
		/// and, when enabled, the full ECG grid.
		/// </summary>
		public void DrawBackground()
        {
			Rectangle temp;
			Graphics g = Graphics.FromImage(_drawArea);
			// The brush is disposed in the finally block even if a fill throws.
			HatchBrush hb = new HatchBrush(HatchStyle.LightDownwardDiagonal, Color.FromArgb(50, 50, 50));

			// Each fill covers the gap from one trend row's bottom to the next row's top. The rows
			// come from OnResize with about 2 percent gaps, so only the gaps and the top and
			// bottom margins are hatched.
			try
			{
				//Draw outlines on top of the hatching - signifies the X-Axis
				temp = new Rectangle(_trendRect.Left, _trendRect.Top, _trendRect.Width, _rSpo2.Top - _trendRect.Top);
				g.FillRectangle(hb, temp);

				temp = new Rectangle(_trendRect.Left, _rSpo2.Bottom, _trendRect.Width, _rHr.Top - _rSpo2.Bottom);
				g.FillRectangle(hb, temp);

				temp = new Rectangle(_trendRect.Left, _rHr.Bottom, _trendRect.Width, _rNibp.Top - _rHr.Bottom);
				g.FillRectangle(hb, temp);

				temp = new Rectangle(_trendRect.Left, _rNibp.Bottom, _trendRect.Width, _rRr.Top - _rNibp.Bottom);
				g.FillRectangle(hb, temp);

				temp = new Rectangle(_trendRect.Left, _rRr.Bottom, _trendRect.Width, _rTemp.Top - _rRr.Bottom);
				g.FillRectangle(hb, temp);

				temp = new Rectangle(_trendRect.Left, _rTemp.Bottom, _trendRect.Width, _rGcs.Top - _rTemp.Bottom);
				g.FillRectangle(hb, temp);

				temp = new Rectangle(_trendRect.Left, _rGcs.Bottom, _trendRect.Width, _trendRect.Bottom - _rGcs.Bottom);
				g.FillRectangle(hb, temp);
			}
            finally
            {
				if (hb != null)
                {
					((IDisposable)hb).Dispose();
                }
            }

			// Dashed grey lines at one and two thirds of the trend column mark the time positions
			// labelled by _lblTrend10 and _lblTrend20.
			using (Pen p = new Pen(Color.FromArgb(50, 50, 50)))
			{
				p.DashStyle = DashStyle.Dash;

				g.DrawLine(p, new Point(_trendRect.Left + _trendRect.Width / 3, _trendRect.Top), new Point(_trendRect.Left + _trendRect.Width / 3, _trendRect.Bottom));
				g.DrawLine(p, new Point(_trendRect.Left + (_trendRect.Width * 2) / 3, _trendRect.Top), new Point(_trendRect.Left + (_trendRect.Width * 2) / 3, _trendRect.Bottom));
			}

			using (Pen p = new Pen(Color.Gold))
			{
				p.DashStyle = DashStyle.Dash;

				// Gold dashed lines close the trend column and the arrow column on the right.
				g.DrawLine(p, new Point(_trendRect.Right, _trendRect.Top), new Point(_trendRect.Right, _trendRect.Bottom));
				g.DrawLine(p, new Point(_rArrowTrends.Right-1, _trendRect.Top), new Point(_rArrowTrends.Right-1, _trendRect.Bottom));
			}

			//Arrow Leads
			using (Pen p = new Pen(Color.FromArgb(0, 0, 80), 2))
			{
				// Dark blue lines along the top of each trend row separate the numeric groups in
				// the centre column, with a final line at its bottom.
				g.DrawLine(p, new Point(_rCenterVitals.Left, _rSpo2.Top), new Point(_rCenterVitals.Right, _rSpo2.Top));
				g.DrawLine(p, new Point(_rCenterVitals.Left, _rHr.Top), new Point(_rCenterVitals.Right, _rHr.Top));
				g.DrawLine(p, new Point(_rCenterVitals.Left, _rRr.Top), new Point(_rCenterVitals.Right, _rRr.Top));
				g.DrawLine(p, new Point(_rCenterVitals.Left, _rNibp.Top), new Point(_rCenterVitals.Right, _rNibp.Top));
				g.DrawLine(p, new Point(_rCenterVitals.Left, _rTemp.Top), new Point(_rCenterVitals.Right, _rTemp.Top));
				g.DrawLine(p, new Point(_rCenterVitals.Left, _rGcs.Top), new Point(_rCenterVitals.Right, _rGcs.Top));
				g.DrawLine(p, new Point(_rCenterVitals.Left, _rCenterVitals.Bottom), new Point(_rCenterVitals.Right, _rCenterVitals.Bottom));
			}



			// The pen is named blue but is white and two pixels wide.
			using (Pen blue = new Pen(Color.White, 2))
			{
				//ECG Vertical Scale With Tick Marks
				float oF5ss = _rEcg.Height / 5;
				// Each spacing is one fifth of the ECG rectangle, worked out in integer arithmetic
				// before conversion, so a height of 203 gives 40.
				float oF5gg = _rEcg.Width / 5;

				// Blacks out the 10-pixel strip left of the ECG so old ticks and markers vanish
				// before redrawing.
				g.FillRectangle(Brushes.Black, new Rectangle(_rEcg.Left - 10, _rEcg.Top, 10, _rEcg.Height));

				//20% tickmarks
				if (_bFullScale)
				{
					// The top two ticks are drawn only in full scale, because the reduced view
					// begins at the two-fifths line.
					g.DrawLine(blue, new Point(_rEcg.Left - 5, _rEcg.Top), new Point(_rEcg.Left, _rEcg.Top));
					g.DrawLine(blue, new Point(_rEcg.Left - 5, (int)(_rEcg.Top + oF5ss)), new Point(_rEcg.Left, (int)(_rEcg.Top + oF5ss)));
				}
				g.DrawLine(blue, new Point(_rEcg.Left - 5, (int)(_rEcg.Top + oF5ss * 2f)), new Point(_rEcg.Left, (int)(_rEcg.Top + oF5ss * 2f)));
				g.DrawLine(blue, new Point(_rEcg.Left - 5, (int)(_rEcg.Top + oF5ss * 3f)), new Point(_rEcg.Left, (int)(_rEcg.Top + oF5ss * 3f)));
				g.DrawLine(blue, new Point(_rEcg.Left - 5, (int)(_rEcg.Top + oF5ss * 4f)), new Point(_rEcg.Left, (int)(_rEcg.Top + oF5ss * 4f)));
				g.DrawLine(blue, new Point(_rEcg.Left - 5, _rEcg.Bottom), new Point(_rEcg.Left, _rEcg.Bottom));

				//ECG Horizontal Scale Bar
				g.DrawLine(blue, new Point(_rEcg.Left, _rEcg.Bottom), new Point(_rEcg.Left, _rEcg.Bottom + 5));
				// The middle horizontal ticks appear only in full sweep, marking the 1s/div
				// divisions; both end ticks are always drawn.
				if (_bFullSweep)
				{
					g.DrawLine(blue, new Point((int)(_rEcg.Left + oF5gg), _rEcg.Bottom), new Point((int)(_rEcg.Left + oF5gg), _rEcg.Bottom + 5));
					g.DrawLine(blue, new Point((int)(_rEcg.Left + oF5gg * 2), _rEcg.Bottom), new Point((int)(_rEcg.Left + oF5gg * 2), _rEcg.Bottom + 5));
					g.DrawLine(blue, new Point((int)(_rEcg.Left + oF5gg * 3), _rEcg.Bottom), new Point((int)(_rEcg.Left + oF5gg * 3), _rEcg.Bottom + 5));
					g.DrawLine(blue, new Point((int)(_rEcg.Left + oF5gg * 4), _rEcg.Bottom), new Point((int)(_rEcg.Left + oF5gg * 4), _rEcg.Bottom + 5));
				}
				g.DrawLine(blue, new Point(_rEcg.Right, _rEcg.Bottom), new Point(_rEcg.Right, _rEcg.Bottom + 5));

				// A triangle marks the zero line: 20 puts it at four fifths down, 80 at one fifth
				// and 50 at the middle. Any other value draws no marker.
				if (_zeroLine == 20)
					g.FillPolygon(Brushes.White, new Point[] { new Point(_rEcg.Left - 10, (int)(_rEcg.Top + oF5ss * 4f) - 4), new Point(_rEcg.Left - 10, (int)(_rEcg.Top + oF5ss * 4f) + 4), new Point(_rEcg.Left - 5, (int)(_rEcg.Top + oF5ss * 4f)) });
				else if (_zeroLine == 50)
					g.FillPolygon(Brushes.White, new Point[] { new Point(_rEcg.Left - 10, _rEcg.Top +  (_rEcg.Height * 50) / 100 - 6), new Point(_rEcg.Left - 10, _rEcg.Top +  (_rEcg.Height *50) / 100 + 2), new Point(_rEcg.Left - 5, _rEcg.Top + (_rEcg.Height * 50) / 100 - 2) });
				else if (_zeroLine == 80)
					g.FillPolygon(Brushes.White, new Point[] { new Point(_rEcg.Left - 10, (int)(_rEcg.Top + oF5ss * 1f) - 4), new Point(_rEcg.Left - 10, (int)(_rEcg.Top + oF5ss * 1f) + 4), new Point(_rEcg.Left - 5, (int)(_rEcg.Top + oF5ss * 1f)) });

				//Gridlines - Dotted Close Lines: 125px to 25 px across the 5 seconds, and 50px to 10px up/down - 
			}

			// Clipping to the ECG rectangle stops gridlines from spilling onto the scale.
			g.SetClip(_rEcg);
			using (Pen green = new Pen(Color.DarkGreen, .5f))
			{
				//Small dotted grid lines
				float yf50 = _rEcg.Height / 50f;
				// The ECG is divided into 125 columns and 50 rows; a width of 500 gives 4 pixels
				// per column.
				float yf125 = _rEcg.Width / 125f;

				if (_bGridlines)
				{
					g.SetClip(_rEcg);
					// Every 25th column is drawn 2 pixels wide, giving five major divisions across
					// the sweep, each with 25 fine columns.
					for (int i = 0; i <= 125; i++)
					{
						if (i % 25 == 0){
							green.Width = 2;
							g.DrawLine(green, new Point((int)(_rEcg.Left + yf125 * i), _rEcg.Top), new Point((int)(_rEcg.Left+ yf125 * i), _rEcg.Bottom));
							green.Width = .5f;
						}
						else
							g.DrawLine(green, new Point((int)(_rEcg.Left + yf125 * i), _rEcg.Top), new Point((int)(_rEcg.Left + yf125 *i), _rEcg.Bottom));
					}
					// Every 10th row is drawn 2 pixels wide, giving five major vertical divisions
					// of 10 rows each.
					for (int i = 0; i <= 50; i++)
					{
						if (i % 10 == 0)
						{
							green.Width = 2;
							g.DrawLine(green, new Point(_rEcg.Left, (int)(_rEcg.Top + yf50 * i)), new Point(_rEcg.Right, (int)(_rEcg.Top + yf50 * i)));
							green.Width = .5f;
						}
						else
							g.DrawLine(green, new Point(_rEcg.Left, (int)(_rEcg.Top + yf50 * i)), new Point(_rEcg.Right, (int)(_rEcg.Top + yf50 * i)));
					}
				}
			}

			g.Dispose();
		}

		/// <summary>
		/// Redraws the ECG grid into the bitmap, either over the whole graph or over a narrow band
		/// at a sweep position. The calls shown in this class all pass -1.
		/// </summary>
		public void DrawGridlines(float percent)
		{
			Graphics g = Graphics.FromImage(_drawArea);

			using (Pen green = new Pen(Color.DarkGreen, .5f))
			{
				float yf50;
				float yf125;

				int low = 0, high = 0, left = 0, right = 0;
				
				// The clip keeps even the thick lines inside the ECG rectangle.
				g.SetClip(_rEcg);

				//Small dotted grid lines
				yf50 = _rEcg.Height / 50f;
				yf125 = _rEcg.Width / 125f;

                // -1 selects a full redraw: every column, the full width, and a black fill that
                // also erases the old traces.
                if (percent == -1){
                    low = 0;
                    high = 125;
                    left = _rEcg.Left;
                    right = _rEcg.Right;
                    //Redraw background
                    g.FillRectangle(Brushes.Black, _rEcg);
				}
				else
				{
					// A fraction selects a band four columns and 2 percent of the width wide. For
					// 0.5 on a 500-pixel graph starting at x 100, that is columns 62 to 65 and x
					// 350 to 360, capped at the right edge.
					low = (int)(((float)percent) * 125);
					high = low + 3 > 125 ? 125 : low + 3;
					
					left = (int)((float)percent * _rEcg.Width + _rEcg.Left);
					right = percent + 0.02f > 1 ? _rEcg.Right : (int)(((float)percent + 0.02f) * _rEcg.Width + _rEcg.Left);
				}

				// With gridlines off, nothing is drawn apart from the black fill of the full
				// redraw.
				if (_bGridlines)
				{
					for (int i = low; i <= high; i++)
					{
						if (i % 25 == 0){
							green.Width = 2;
							g.DrawLine(green, new Point((int)(_rEcg.Left + yf125 * i), _rEcg.Top), new Point((int)(_rEcg.Left+ yf125 * i), _rEcg.Bottom));
							green.Width = .5f;
						}
						else
							g.DrawLine(green, new Point((int)(_rEcg.Left + yf125 * i), _rEcg.Top), new Point((int)(_rEcg.Left + yf125 *i), _rEcg.Bottom));
					}

					// Horizontal lines are always drawn for every row, but only between left and
					// right.
					for (int i = 0; i <= 50; i++)
					{
						if (i % 10 == 0){
							green.Width = 2;
							g.DrawLine(green, new Point(left, (int)(_rEcg.Top + yf50 * i)), new Point(right, (int)(_rEcg.Top + yf50 * i)));
							green.Width = .5f;
						}
						else
							g.DrawLine(green, new Point(left, (int)(_rEcg.Top + yf50 * i)), new Point(right, (int)(_rEcg.Top + yf50 * i)));
					}
				}
			}
			g.Dispose();
		}

		/// <summary>
		/// Shows or hides the PEEKING label; UpdateValues calls it with the inverted visibility to
		/// make the label blink.
		/// </summary>
		public void FlashPeek(bool flash)
		{
			if (flash)
				_lblPeeking.Show();
			else
				_lblPeeking.Hide();
		}

		/// <summary>
		/// Returns the screen to its no-patient state: dashed values, default trend labels,
		/// disabled scroll bars, cleared waveforms and a black bitmap with a fresh background,
		/// neutral alarm codes and no arrows. SetPatient calls it before switching patients.
		/// </summary>
		public void ResetDisplay()
		{
			SuspendLayout();

			//reset vitals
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

			//wave time
			_lblWaveTimeLow.Text = "--:--:--";
			_lblWaveTimeHigh.Text = "--:--:--";

			//waveform values
			_lblEcgHigh.Text = "--";
			_lblEcgLow.Text = "--";
			_lblPlethHigh.Text = "--";
			_lblPlethLow.Text = "--";

			//Trending Scales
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

			//Trend Columns
			_lblTrend10.Text = "10";
			// Trend time labels go back to their defaults until UpdateTrends computes real
			// minutes.
			_lblTrend20.Text = "20";
			_lblTrend30.Text = "30";

			_lblUpload.Text = "";
			// The horizontal scale text follows the shared sweep option: 1s/div for the
			// five-second sweep and 0.2s/div for the one-second sweep.
			if (_bFullSweep)
				_lblEcgHScale.Text = "1s/div";
			else
				_lblEcgHScale.Text = "0.2s/div";

			_lblExtended.Text = "";

			// The toolbar goes back to offering Take, matching a patient that is not taking a
			// reading.
			_mainForm._tsbStop.Visible = false;
			_mainForm._tsbTake.Visible = true;
			_sbWaveform.Enabled = false;
			_sbTrend.Enabled = false;

			//Graph data
			_gEcg.ClearData();
			// Emptying the graph buffers keeps old waveforms from being redrawn by the next sweep
			// before new data arrives.
			_gPleth.ClearData();
			_gEcg.Draw(_drawArea);
			_gPleth.Draw(_drawArea);
		
			// Zero makes the next sweep fraction large, so ppp is clamped to 1 until a new row
			// resets it.
			_lastRead = 0;

			// The bitmap is cleared after the graphs draw, so the panel starts black before the
			// background is repainted.
			Graphics g = Graphics.FromImage(_drawArea);
			g.Clear(Color.Black);
			g.Dispose();

			DrawBackground();

			//clear all Colors and Alarms.
			_alSpo2 = _alHr = _alSys = _alDia = _alMap = _alRr = _alTemp = _alGcs = Metrics.ALARM_DEFAULT;

			//clear arrows
			SetTrendArrow(Metrics._TREND_NONE, _pbSpo2Arrow);
			// TREND_NONE removes every arrow image.
			SetTrendArrow(Metrics._TREND_NONE, _pbHrArrow);
			SetTrendArrow(Metrics._TREND_NONE, _pbNibpArrow);
			SetTrendArrow(Metrics._TREND_NONE, _pbRrArrow);
			SetTrendArrow(Metrics._TREND_NONE, _pbTempArrow);

			// SetGraphAxisValues resets the ECG range and scale text for the current zoom and
			// reruns UpdateWaveforms; ProcessColorCodes then paints the labels with the default
			// alarm codes set just above.
			SetGraphAxisValues();
			ProcessColorCodes();

			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Observer hook that refreshes the values from the current patient.
		/// </summary>
		public void ObserveUpdate()
		{
			UpdateValues();
		}

		/// <summary>
		/// Painting is driven by the graphics timer, which blits the bitmap on every tick, so a
		/// paint request only sets a flag.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			_updateBackground = true;
		}

		/// <summary>
		/// Left empty so the system never erases the window between blits, which would flicker.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e) { return; }

		/// <summary>
		/// Recomputes every screen rectangle from the new size, then moves the controls to fit. The
		/// next graphics tick sees the size change and rebuilds the bitmap and graphs.
		/// </summary>
		protected override void OnResize(EventArgs eventargs)
		{
			base.OnResize(eventargs);

			//Radial View Alignment
			_trendRect = new Rectangle(30, 30, (int)(this.Size.Width * 0.23f), this.Size.Height - 120);
			// The trend column starts at 30, 30, is 23 percent of the width and 120 pixels shorter
			// than the panel. Its rows start at 1, 12, 23, 51, 62 and 73 percent of its height;
			// for a height of 771 the SpO2 row starts at 37 and is 69 tall.
			_rSpo2 = new Rectangle(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .01f), _trendRect.Width, (int)(_trendRect.Height * 0.09f));
			_rHr = new Rectangle(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .12f), _trendRect.Width, (int)(_trendRect.Height * 0.09f));
			_rNibp = new Rectangle(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .23f), _trendRect.Width, (int)(_trendRect.Height * 0.247f));
			_rRr = new Rectangle(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .51f), _trendRect.Width, (int)(_trendRect.Height * 0.09f));
			_rTemp = new Rectangle(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .620f), _trendRect.Width, (int)(_trendRect.Height * 0.09f));
			_rGcs = new Rectangle(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * 0.73f), _trendRect.Width, (int)(_trendRect.Height * 0.247f));

			// The arrow column is right of the trends, 8 pixels wider than an arrow.
			_rArrowTrends = new Rectangle(_trendRect.Right, _trendRect.Top, _pbHrArrow.Width + 8, _trendRect.Height);
			
			// Below 1200 pixels wide, the centre column fills the space up to half the width; from
			// 1200 up it is a fixed 250.
			int centralWidth = this.Width < 1200 ? this.Width / 2 - _rArrowTrends.Right : 250;
			_rCenterVitals = new Rectangle(_rArrowTrends.Right, _trendRect.Top, centralWidth, _trendRect.Height);

			// The waveform area takes the rest of the width and reaches down to the bottom of the
			// temperature row.
			_rWaveforms = new Rectangle(_rCenterVitals.Right, 0, this.Width - _rCenterVitals.Right, _rTemp.Bottom);

			// The remainder trims the ECG width to a multiple of five so the five divisions fall
			// on whole pixels. With 602 pixels and 55-pixel time labels, 602 - 110 - 10 = 482, so
			// 2 is removed, giving 480.
			int _lblWaveTimeWidth = (_rWaveforms.Width - _lblWaveTimeHigh.Width * 2 - 10) % 5;
            int ecg_width = _rWaveforms.Width - _lblWaveTimeHigh.Width * 2 - 10 - _lblWaveTimeWidth;

            // ECG and pleth share the same left edge and width and each take half the height left
            // after two title rows and 20 pixels.
            _rEcg = new Rectangle(_rWaveforms.Left + 5 + _lblWaveTimeHigh.Width, _rWaveforms.Top + _lblEcg.Height, ecg_width, (_rWaveforms.Height - _lblEcg.Height * 2 - 20) / 2);
			_rPleth = new Rectangle(_rWaveforms.Left + 5 + _lblWaveTimeHigh.Width, _rEcg.Bottom + _lblEcg.Height, ecg_width, (_rWaveforms.Height - _lblEcg.Height * 2 - 20) / 2);
            // The 230 by 70 battery gauge sits near the left of the waveform area, with its bottom
            // on the GCS row's bottom.
            _rBattery = new Rectangle(_rWaveforms.Left+30, _rGcs.Bottom - 70, 230, 70);

			UpdateControlLocations();
		}

		/// <summary>
		/// Applies the display options: gridlines, sweep length (bSlewRate), full scale and zero
		/// line. Only the options that changed trigger rescaling or resizing, but the background is
		/// always redrawn.
		/// </summary>
		public void UpdateGraphOptions(bool bGraphLine, bool bSlewRate, bool bFullScale, int zeroLine)
		{
			// The flag is only stored here; the grid itself appears when DrawBackground and
			// DrawGridlines next run.
			_bGridlines = bGraphLine;

			// Scale and zero line both change the ECG value range, so either one triggers a
			// SetGraphAxisValues and a move of the high label.
			if (_bFullScale != bFullScale || _zeroLine != zeroLine)
			{
				_bFullScale = bFullScale;

				//adjust ecgLow height
				if (_bFullScale)
					_lblEcgHigh.Location = new Point(_rEcg.Left - _lblEcgHigh.Width - 7, _rEcg.Top - 5);
				else
					_lblEcgHigh.Location = new Point(_rEcg.Left - _lblEcgHigh.Width - 7, _rEcg.Top + _rEcg.Height * 2 / 5 - 5);
				_zeroLine = zeroLine;
				SetGraphAxisValues();
			}

			// Changing the sweep resizes the ECG and pleth buffers and blacks out the waveform
			// area, since old traces no longer match the new length.
			if (_bFullSweep != bSlewRate)
			{
				//create new graph data and scale it.
				_bFullSweep = bSlewRate;
				if (_bFullSweep)
				{
					_lblEcgHScale.Text = "1s/div";
				}
				else
				{
					_lblEcgHScale.Text = "0.2s/div";
				}
				
				// The scale label is realigned to the ECG's right edge because its width changes
				// with the new text.
				_lblEcgHScale.Left = _rEcg.Right - _lblEcgHScale.Width;
				UpdateGraphingRate();

				//re-draw black area
				Graphics g = Graphics.FromImage(_drawArea);
				g.FillRectangle(Brushes.Black, this._rWaveforms);
				g.Dispose();
			}
			
			DrawBackground();
		}

		/// <summary>
		/// Sets the ECG and pleth buffer lengths to five seconds in full sweep or one second
		/// otherwise; pleth holds 375 or 75 samples.
		/// </summary>
		private void UpdateGraphingRate()
		{
			int gg = 5;	//full sweep is 5 seconds
			if (!_bFullSweep)
			{
				gg = 1; //small sweep is 1 second
			}
			else gg = 5;

			_gEcg.SetDataSize(Metrics._WAVE_DATA_LENGTH * gg);
			_gPleth.SetDataSize(75 * gg);
		}

		/// <summary>
		/// The minus and plus buttons step the zoom down or up, stopping at 1 and 7, and then the
		/// ECG range is recomputed.
		/// </summary>
		private void GraphScaleView(System.Object sender, EventArgs e)
		{
			if (_btnDec.Equals(sender))
			{
				if (_graphView != 1)
					_graphView--;
			}
			else if (_btnInc.Equals(sender))
			{
				if (_graphView != 7) _graphView++;
			}
			SetGraphAxisValues();
		}

		/// <summary>
		/// Derives the ECG value range from the zoom step and zero line. Each step has a span split
		/// by _zeroLine, so 1250 lands that percentage above the bottom. For step 4 with a zero
		/// line of 20, 5000 * 20 / 100 = 1000 gives min 250 and max 5250.
		/// </summary>
		private void SetGraphAxisValues()
		{
			// The 0 to 10000 range is a fallback that applies only if _graphView is outside 1 to
			// 7.
			int min = 0;
			int max = 10000;
			float dd = 1;
			int divZero = 0;
			int divZeroD = 0;
			switch (_graphView)
			{
				case 7:
					// Step 7 fits the span to the rectangle's shape: dd is height over 0.4 of a
					// fifth of the width. For a height of 200 and a width of 500, dd is 200 / 40 =
					// 5, the label reads 1.0mV/div and the span is 5000.
					dd = _rEcg.Height / (_rEcg.Width / 5f * 0.4f);
					_lblEcgVScale.Text = string.Format("{0:0.0}mV/div", (dd / 5));

					divZero = (int)(dd * 1000) * _zeroLine / 100;
					divZeroD = (int)(dd * 1000) - divZero;

					min = 1250 - divZero;
					max = 1250 + divZeroD;
					break;
				case 6:
					// Only this step also writes the high and low ECG labels.
					_lblEcgHigh.Text = "15mV";
					_lblEcgLow.Text = "0mV";
					_lblEcgVScale.Text = "3mV/div";

					divZero = (int)(15000 * _zeroLine / 100);
					divZeroD = (int)(15000 - divZero);

					min = 1250 - divZero;
					max = 1250 + divZeroD;
					break;
				case 5:
					_lblEcgVScale.Text = "2mV/div";

					divZero = (int)(10000 * _zeroLine / 100);
					divZeroD = (int)(10000 - divZero);

					min = 1250 - divZero;
					max = 1250 + divZeroD;
					break;
				case 4:
					_lblEcgVScale.Text = "1mV/div";
					
					divZero = (int)(5000 * _zeroLine / 100);
					divZeroD = (int)(5000 - divZero);

					min = 1250 - divZero;
					max = 1250 + divZeroD;
					break;
				case 3:
					_lblEcgVScale.Text = "0.4mV/div";
					
					divZero = (int)(2000 * _zeroLine / 100);
					divZeroD = (int)(2000 - divZero);

					min = 1250 - divZero;
					max = 1250 + divZeroD;
					break;
				case 2:
					_lblEcgVScale.Text = "0.2mV/div";

					divZero = (int)(1000 * _zeroLine / 100);
					divZeroD = (int)(1000 - divZero);

					min = 1250 - divZero;
					max = 1250 + divZeroD;
					break;
				case 1:
					_lblEcgVScale.Text = "0.1mV/div";

					divZero = (int)(500 * _zeroLine / 100);
					divZeroD = (int)(500 - divZero);

					min = 1250 - divZero;
					max = 1250 + divZeroD;
					break;
			}

			// The check allows this method to run before the ECG graph exists.
			if(_gEcg != null)
				_gEcg.SetMinMax(min, max);

			// The scale and axis labels are realigned with the ECG edge because their text, and so
			// their auto-sized width, may have changed.
			_lblEcgVScale.Left = _rEcg.Left;
			_lblEcgHigh.Left = _rEcg.Left - _lblEcgHigh.Width - 7;
			_lblEcgLow.Left = _rEcg.Left - _lblEcgLow.Width - 7;

			// The graph must be rescaled for the new range to appear.
			UpdateWaveforms(true);
		}

		/// <summary>
		/// Creates and styles every child control and adds most of them to the panel. Most
		/// positions set here are provisional, because UpdateControlLocations moves the controls on
		/// every resize. Setting ClientSize near the end raises the first resize.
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

			((System.ComponentModel.ISupportInitialize)(_pbSpo2Arrow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(_pbHrArrow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(_pbNibpArrow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(_pbRrArrow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(_pbTempArrow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(_pbTempAlarm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(_pbRrAlarm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(_pbGcsAlarm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(_pbHrAlarm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(_pbSpo2Alarm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(_pbMapAlarm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(_pbSysAlarm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(_pbHrcAlarm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(_pbHrvAlarm)).BeginInit();

			// Layout is suspended while the many properties are set and resumed once at the end.
			this.SuspendLayout();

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

			_lblPeeking = new Label();
			_lblPeeking.AutoSize = true;
			_lblPeeking.BackColor = Color.Black;
			_lblPeeking.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblPeeking.ForeColor = Color.Green;
			_lblPeeking.Location = new Point(426, 58);
			_lblPeeking.Name = "_lblPeeking";
			_lblPeeking.Size = new Size(107, 31);
			_lblPeeking.TabIndex = 1;
			_lblPeeking.Text = "PEEKING";

			//SPO2
			_lblSpo2.AutoSize = true;
			// The labels share a black background and a large sans-serif font; AutoSize lets their
			// width follow the text, which UpdateControlLocations relies on when centring.
			_lblSpo2.BackColor = Color.Black;
			_lblSpo2.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblSpo2.ForeColor = Color.Lime;
			_lblSpo2.Location = new Point(426, 58);
			_lblSpo2.Name = "_lblSpo2";
			_lblSpo2.Size = new Size(107, 31);
			_lblSpo2.TabIndex = 1;
			_lblSpo2.Text = "SpO2%";
			//HR
			_lblHr.AutoSize = true;
			_lblHr.BackColor = Color.Black;
			_lblHr.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblHr.ForeColor = Color.Lime;
			_lblHr.Location = new Point(426, 97);
			_lblHr.Name = "_lblHr";
			_lblHr.Size = new Size(54, 31);
			_lblHr.TabIndex = 2;
			_lblHr.Text = "HR";
			//RR
			_lblRr.AutoSize = true;
			_lblRr.BackColor = Color.Black;
			_lblRr.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblRr.ForeColor = Color.Lime;
			_lblRr.Location = new Point(426, 247);
			_lblRr.Name = "_lblRr";
			_lblRr.Size = new Size(54, 31);
			_lblRr.TabIndex = 3;
			_lblRr.Text = "RR";
			//NIBP
			_lblNibp.AutoSize = true;
			_lblNibp.BackColor = Color.Black;
			_lblNibp.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblNibp.ForeColor = Color.Lime;
			_lblNibp.Location = new Point(426, 172);
			_lblNibp.Name = "_lblNibp";
			_lblNibp.Size = new Size(78, 31);
			_lblNibp.TabIndex = 7;
			_lblNibp.Text = "NIBP";

			_lblSys.AutoSize = true;
			_lblSys.BackColor = Color.Black;
			_lblSys.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblSys.ForeColor = Color.Lime;
			_lblSys.Location = new Point(426, 172);
			_lblSys.Name = "_lblSys";
			_lblSys.Size = new Size(78, 31);
			_lblSys.TabIndex = 7;
			_lblSys.Text = "SYS";

			_lblDia.AutoSize = true;
			_lblDia.BackColor = Color.Black;
			_lblDia.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblDia.ForeColor = Color.Lime;
			_lblDia.Location = new Point(426, 172);
			_lblDia.Name = "_lblDia";
			_lblDia.Size = new Size(78, 31);
			_lblDia.TabIndex = 7;
			_lblDia.Text = "DIA";

			_lblMap.AutoSize = true;
			_lblMap.BackColor = Color.Black;
			_lblMap.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblMap.ForeColor = Color.LightGray;
			_lblMap.Location = new Point(426, 172);
			_lblMap.Name = "_lblMap";
			_lblMap.Size = new Size(78, 31);
			_lblMap.TabIndex = 7;
			_lblMap.Text = "MAP";


			_lblHrUnits.AutoSize = true;
			_lblHrUnits.BackColor = Color.Black;
			_lblHrUnits.Font = new Font("Microsoft Sans Serif", 10.25F);
			_lblHrUnits.ForeColor = Color.Lime;
			_lblHrUnits.Location = new Point(429, 128);
			_lblHrUnits.Name = "_lblHrUnits";
			_lblHrUnits.Size = new Size(47, 17);
			_lblHrUnits.TabIndex = 9;
			_lblHrUnits.Text = "(BPM)";
			_lblNibpUnits.AutoSize = true;
			_lblNibpUnits.BackColor = Color.Black;
			_lblNibpUnits.Font = new Font("Microsoft Sans Serif", 10.25F);
			_lblNibpUnits.ForeColor = Color.Lime;
			_lblNibpUnits.Location = new Point(433, 203);
			_lblNibpUnits.Name = "_lblNibpUnits";
			_lblNibpUnits.Size = new Size(58, 17);
			_lblNibpUnits.TabIndex = 10;
			_lblNibpUnits.Text = "(mmHg)";
			_lblRrUnits.AutoSize = true;
			_lblRrUnits.BackColor = Color.Black;
			_lblRrUnits.Font = new Font("Microsoft Sans Serif", 10.25F);
			_lblRrUnits.ForeColor = Color.Lime;
			_lblRrUnits.Location = new Point(429, 278);
			_lblRrUnits.Name = "_lblRrUnits";
			_lblRrUnits.Size = new Size(92, 17);
			_lblRrUnits.TabIndex = 11;
			_lblRrUnits.Text = "(breaths/min)";
			//TEMP
			_lblTemp.AutoSize = true;
			_lblTemp.BackColor = Color.Black;
			_lblTemp.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblTemp.ForeColor = Color.Lime;
			_lblTemp.Location = new Point(426, 436);
			_lblTemp.Name = "_lblTemp";
			_lblTemp.Size = new Size(89, 31);
			_lblTemp.TabIndex = 13;
			_lblTemp.Text = "TEMP";
			_lblTempUnits.AutoSize = true;
			_lblTempUnits.BackColor = Color.Black;
			_lblTempUnits.Font = new Font("Microsoft Sans Serif", 10.25F);
			_lblTempUnits.ForeColor = Color.Lime;
			_lblTempUnits.Location = new Point(435, 467);
			_lblTempUnits.Name = "_lblTempUnits";
			_lblTempUnits.Size = new Size(31, 17);
			_lblTempUnits.TabIndex = 14;
			_lblTempUnits.Text = "(˚F)";

			_lblSpo2Val.AutoSize = true;
			_lblSpo2Val.BackColor = Color.Black;
			_lblSpo2Val.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblSpo2Val.ForeColor = Color.Lime;
			_lblSpo2Val.Location = new Point(552, 58);
			_lblSpo2Val.Name = "_lblSpo2Val";
			_lblSpo2Val.Size = new Size(29, 31);
			_lblSpo2Val.TabIndex = 15;
			_lblSpo2Val.Text = "0";
			_lblTempVal.AutoSize = true;
			_lblTempVal.BackColor = Color.Black;
			_lblTempVal.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblTempVal.ForeColor = Color.Lime;
			_lblTempVal.Location = new Point(552, 436);
			_lblTempVal.Name = "_lblTempVal";
			_lblTempVal.Size = new Size(29, 31);
			_lblTempVal.TabIndex = 16;
			_lblTempVal.Text = "0";
			_lblRrVal.AutoSize = true;
			_lblRrVal.BackColor = Color.Black;
			_lblRrVal.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblRrVal.ForeColor = Color.Lime;
			_lblRrVal.Location = new Point(552, 247);
			_lblRrVal.Name = "_lblRrVal";
			_lblRrVal.Size = new Size(29, 31);
			_lblRrVal.TabIndex = 19;
			_lblRrVal.Text = "0";
			_lblMapVal.AutoSize = true;
			_lblMapVal.BackColor = Color.Black;
			_lblMapVal.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblMapVal.ForeColor = Color.LightGray;
			_lblMapVal.Location = new Point(552, 203);
			_lblMapVal.Name = "_lblMapVal";
			_lblMapVal.Size = new Size(29, 31);
			_lblMapVal.TabIndex = 20;
			_lblMapVal.Text = "0";

			_lblSysVal.AutoSize = true;
			_lblSysVal.BackColor = Color.Black;
			_lblSysVal.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblSysVal.ForeColor = Color.Lime;
			_lblSysVal.Location = new Point(552, 141);
			_lblSysVal.Name = "_lblSysVal";
			_lblSysVal.Size = new Size(29, 31);
			_lblSysVal.TabIndex = 21;
			_lblSysVal.Text = "0";
			_lblDiaVal.AutoSize = true;
			_lblDiaVal.BackColor = Color.Black;
			_lblDiaVal.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblDiaVal.ForeColor = Color.Lime;
			_lblDiaVal.Location = new Point(552, 172);
			_lblDiaVal.Name = "_lblDiaVal";
			_lblDiaVal.Size = new Size(29, 31);
			_lblDiaVal.TabIndex = 22;
			_lblDiaVal.Text = "0";
			_lblHrVal.AutoSize = true;
			_lblHrVal.BackColor = Color.Black;
			_lblHrVal.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblHrVal.ForeColor = Color.Lime;
			_lblHrVal.Location = new Point(552, 97);
			_lblHrVal.Name = "_lblHrVal";
			_lblHrVal.Size = new Size(29, 31);
			_lblHrVal.TabIndex = 23;
			_lblHrVal.Text = "0";

			//GCS Stuff
			_lblGcs.AutoSize = true;
			_lblGcs.BackColor = Color.Black;
			_lblGcs.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblGcs.ForeColor = Color.Lime;
			_lblGcs.Location = new Point(635, 684);
			_lblGcs.Name = "_lblGcs";
			_lblGcs.Size = new Size(73, 31);
			_lblGcs.TabIndex = 29;
			_lblGcs.Text = "GCS";
			_lblGcsVal.AutoSize = true;
			_lblGcsVal.BackColor = Color.Black;
			_lblGcsVal.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblGcsVal.ForeColor = Color.Lime;
			_lblGcsVal.Location = new Point(565, 756);
			_lblGcsVal.Name = "_lblGcsVal";
			_lblGcsVal.Size = new Size(29, 31);
			_lblGcsVal.TabIndex = 32;
			_lblGcsVal.Text = "0";

			_lblGcsTime.AutoSize = true;
			_lblGcsTime.BackColor = Color.Black;
			_lblGcsTime.Font = new Font("Microsoft Sans Serif", 15.25F);
			_lblGcsTime.ForeColor = Color.Lime;
			_lblGcsTime.Location = new Point(524, 725);
			_lblGcsTime.Name = "_lblGcsTime";
			_lblGcsTime.Size = new Size(120, 31);
			_lblGcsTime.TabIndex = 33;
			_lblGcsTime.Text = "12:00:00";

			_lblMVal.AutoSize = true;
			_lblMVal.BackColor = Color.Black;
			_lblMVal.Font = new Font("Microsoft Sans Serif", 17.25F, FontStyle.Bold);
			_lblMVal.ForeColor = Color.Lime;
			_lblMVal.Location = new Point(705, 756);
			_lblMVal.Name = "_lblMVal";
			_lblMVal.Size = new Size(29, 31);
			_lblMVal.TabIndex = 43;
			_lblMVal.Text = "0";
			_lblVVal.AutoSize = true;
			_lblVVal.BackColor = Color.Black;
			_lblVVal.Font = new Font("Microsoft Sans Serif", 17.25F, FontStyle.Bold);
			_lblVVal.ForeColor = Color.Lime;
			_lblVVal.Location = new Point(670, 756);
			_lblVVal.Name = "_lblVVal";
			_lblVVal.Size = new Size(29, 31);
			_lblVVal.TabIndex = 44;
			_lblVVal.Text = "0";
			_lblEVal.AutoSize = true;
			_lblEVal.BackColor = Color.Black;
			_lblEVal.Font = new Font("Microsoft Sans Serif", 17.25F, FontStyle.Bold);
			_lblEVal.ForeColor = Color.Lime;
			_lblEVal.Location = new Point(635, 756);
			_lblEVal.Name = "_lblEVal";
			_lblEVal.Size = new Size(29, 31);
			_lblEVal.TabIndex = 45;
			_lblEVal.Text = "0";
			_lblM.AutoSize = true;
			_lblM.BackColor = Color.Black;
			_lblM.Font = new Font("Microsoft Sans Serif", 17.25F, FontStyle.Underline);
			_lblM.ForeColor = Color.Lime;
			_lblM.Location = new Point(705, 725);
			_lblM.Name = "_lblM";
			_lblM.Size = new Size(36, 31);
			_lblM.TabIndex = 46;
			_lblM.Text = "M";
			_lblV.AutoSize = true;
			_lblV.BackColor = Color.Black;
			_lblV.Font = new Font("Microsoft Sans Serif", 17.25F, FontStyle.Underline);
			_lblV.ForeColor = Color.Lime;
			_lblV.Location = new Point(670, 725);
			_lblV.Name = "_lblV";
			_lblV.Size = new Size(32, 31);
			_lblV.TabIndex = 47;
			_lblV.Text = "V";
			_lblE.AutoSize = true;
			_lblE.BackColor = Color.Black;
			_lblE.Font = new Font("Microsoft Sans Serif", 17.25F, FontStyle.Underline);
			_lblE.ForeColor = Color.Lime;
			_lblE.Location = new Point(635, 725);
			_lblE.Name = "_lblE";
			_lblE.Size = new Size(32, 31);
			_lblE.TabIndex = 48;
			_lblE.Text = "E";

			//Waveform Labels 
			_lblEcg.AutoSize = true;
			_lblEcg.BackColor = Color.Black;
			_lblEcg.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblEcg.ForeColor = Color.PaleGreen;
			_lblEcg.Location = new Point(823, 36);
			_lblEcg.Name = "_lblEcg";
			_lblEcg.Size = new Size(73, 31);
			_lblEcg.TabIndex = 52;
			_lblEcg.Text = "ECG";

			_lblPleth.AutoSize = true;
			_lblPleth.BackColor = Color.Black;
			_lblPleth.Font = new Font("Microsoft Sans Serif", 20.25F);
			_lblPleth.ForeColor = Color.DeepSkyBlue;
			_lblPleth.Location = new Point(825, 172);
			_lblPleth.Name = "_lblPleth";
			_lblPleth.Size = new Size(76, 31);
			_lblPleth.TabIndex = 53;
			_lblPleth.Text = "Pleth";

			//Bottom - Under Waveforms
			_sbWaveform.Location = new Point(697, 476);
			// ScrollBarHandling matches this exact Name to find the bar.
			_sbWaveform.Name = "_sbWaveform";
			_sbWaveform.Size = new Size(399, 18);
			_sbWaveform.TabIndex = 55;

			//Arrows
			_pbSpo2Arrow.BackColor = Color.Black;
			_pbSpo2Arrow.BackgroundImageLayout = ImageLayout.Center;
			_pbSpo2Arrow.Location = new Point(215, 58);
			_pbSpo2Arrow.Name = "_pbSpo2Arrow";
			_pbSpo2Arrow.Size = new Size(29, 29);
			_pbSpo2Arrow.TabIndex = 64;
			_pbSpo2Arrow.TabStop = false;

			_pbHrArrow.BackColor = Color.Black;
			_pbHrArrow.BackgroundImageLayout = ImageLayout.Center;
			_pbHrArrow.Location = new Point(215, 97);
			_pbHrArrow.Name = "_pbHrArrow";
			_pbHrArrow.Size = new Size(29, 29);
			_pbHrArrow.TabIndex = 65;
			_pbHrArrow.TabStop = false;

			_pbNibpArrow.BackColor = Color.Black;
			_pbNibpArrow.BackgroundImageLayout = ImageLayout.Center;
			_pbNibpArrow.Location = new Point(215, 172);
			_pbNibpArrow.Name = "_pbNibpArrow";
			_pbNibpArrow.Size = new Size(29, 29);
			_pbNibpArrow.TabIndex = 66;
			_pbNibpArrow.TabStop = false;

			_pbRrArrow.BackColor = Color.Black;
			_pbRrArrow.BackgroundImageLayout = ImageLayout.Center;
			_pbRrArrow.Location = new Point(215, 247);
			_pbRrArrow.Name = "_pbRrArrow";
			_pbRrArrow.Size = new Size(29, 29);
			_pbRrArrow.TabIndex = 67;
			_pbRrArrow.TabStop = false;

			_pbTempArrow.BackColor = Color.Black;
			_pbTempArrow.BackgroundImageLayout = ImageLayout.Center;
			_pbTempArrow.Location = new Point(215, 436);
			_pbTempArrow.Name = "_pbTempArrow";
			_pbTempArrow.Size = new Size(29, 29);
			_pbTempArrow.TabIndex = 70;
			_pbTempArrow.TabStop = false;

			//Alarms
			_pbTempAlarm.BackColor = Color.Black;
			_pbTempAlarm.BackgroundImageLayout = ImageLayout.Center;
			_pbTempAlarm.Location = new Point(600, 436);
			_pbTempAlarm.Name = "_pbTempAlarm";
			_pbTempAlarm.Size = new Size(21, 23);
			_pbTempAlarm.TabIndex = 78;
			_pbTempAlarm.TabStop = false;

			_pbRrAlarm.BackColor = Color.Black;
			_pbRrAlarm.BackgroundImageLayout = ImageLayout.Center;
			_pbRrAlarm.Location = new Point(600, 247);
			_pbRrAlarm.Name = "_pbRrAlarm";
			_pbRrAlarm.Size = new Size(21, 23);
			_pbRrAlarm.TabIndex = 75;
			_pbRrAlarm.TabStop = false;

			_pbGcsAlarm.BackColor = Color.Black;
			_pbGcsAlarm.BackgroundImageLayout = ImageLayout.Center;
			_pbGcsAlarm.Location = new Point(600, 172);
			_pbGcsAlarm.Name = "_pbGcsAlarm";
			_pbGcsAlarm.Size = new Size(21, 23);
			_pbGcsAlarm.TabIndex = 74;
			_pbGcsAlarm.TabStop = false;

			_pbHrAlarm.BackColor = Color.Black;
			_pbHrAlarm.BackgroundImageLayout = ImageLayout.Center;
			_pbHrAlarm.Location = new Point(600, 97);
			_pbHrAlarm.Name = "_pbHrAlarm";
			_pbHrAlarm.Size = new Size(21, 23);
			_pbHrAlarm.TabIndex = 73;
			_pbHrAlarm.TabStop = false;

			_pbSpo2Alarm.BackColor = Color.Black;
			_pbSpo2Alarm.BackgroundImageLayout = ImageLayout.Center;
			_pbSpo2Alarm.Location = new Point(600, 58);
			_pbSpo2Alarm.Name = "_pbSpo2Alarm";
			_pbSpo2Alarm.Size = new Size(21, 23);
			_pbSpo2Alarm.TabIndex = 72;
			_pbSpo2Alarm.TabStop = false;

			_pbMapAlarm.BackColor = Color.Black;
			_pbMapAlarm.BackgroundImageLayout = ImageLayout.Center;
			_pbMapAlarm.Location = new Point(600, 203);
			_pbMapAlarm.Size = new Size(21, 23);
			_pbMapAlarm.TabIndex = 80;
			_pbMapAlarm.TabStop = false;

			_pbSysAlarm.BackColor = Color.Black;
			_pbSysAlarm.BackgroundImageLayout = ImageLayout.Center;
			_pbSysAlarm.Location = new Point(600, 141);
			_pbSysAlarm.Name = "_pbSysAlarm";
			_pbSysAlarm.Size = new Size(21, 23);
			_pbSysAlarm.TabIndex = 81;
			_pbSysAlarm.TabStop = false;


			//Horizontal Scrollar for Trending
			_sbTrend.Location = new Point(25, 558);
			// ScrollBarHandling matches this exact Name too.
			_sbTrend.Name = "_sbTrend";
			_sbTrend.Size = new Size(169, 17);
			_sbTrend.TabIndex = 86;

			//Wave Body Scales
			_lblWaveTimeLow.AutoSize = true;
			_lblWaveTimeLow.BackColor = Color.Black;
			_lblWaveTimeLow.Font = new Font("Arial",8.25F,FontStyle.Bold,GraphicsUnit.Point,0);
			_lblWaveTimeLow.ForeColor = Color.White;
			_lblWaveTimeLow.Location = new Point(645, 480);
			_lblWaveTimeLow.Name = "_lblWaveTimeLow";
			_lblWaveTimeLow.Size = new Size(49, 14);
			_lblWaveTimeLow.TabIndex = 92;
			_lblWaveTimeLow.Text = "12:12:12";

			_lblWaveTimeHigh.AutoSize = true;
			_lblWaveTimeHigh.BackColor = Color.Black;
			_lblWaveTimeHigh.Font = new Font("Arial",8.25F,FontStyle.Bold,GraphicsUnit.Point,0);
			_lblWaveTimeHigh.ForeColor = Color.White;
			_lblWaveTimeHigh.Location = new Point(1103, 480);
			_lblWaveTimeHigh.Name = "_lblWaveTimeHigh";
			_lblWaveTimeHigh.Size = new Size(49, 14);
			_lblWaveTimeHigh.TabIndex = 93;
			_lblWaveTimeHigh.Text = "12:12:12";
			_lblEcgHigh.AutoSize = true;
			_lblEcgHigh.BackColor = Color.Black;
			_lblEcgHigh.Font = new Font("Arial",8.25F,FontStyle.Bold,GraphicsUnit.Point,0);
			_lblEcgHigh.ForeColor = Color.White;
			_lblEcgHigh.Location = new Point(645, 70);
			_lblEcgHigh.Name = "_lblEcgHigh";
			_lblEcgHigh.Size = new Size(31, 14);
			_lblEcgHigh.TabIndex = 95;
			_lblEcgHigh.Text = "1024";
			_lblEcgLow.AutoSize = true;
			_lblEcgLow.BackColor = Color.Black;
			_lblEcgLow.Font = new Font("Arial",8.25F,FontStyle.Bold,GraphicsUnit.Point,0);
			_lblEcgLow.ForeColor = Color.White;
			_lblEcgLow.Location = new Point(645, 155);
			_lblEcgLow.Name = "_lblEcgLow";
			_lblEcgLow.Size = new Size(31, 14);
			_lblEcgLow.TabIndex = 96;
			_lblEcgLow.Text = "1024";
			_lblPlethHigh.AutoSize = true;
			_lblPlethHigh.BackColor = Color.Black;
			_lblPlethHigh.Font = new Font("Arial",8.25F,FontStyle.Bold,GraphicsUnit.Point,0);
			_lblPlethHigh.ForeColor = Color.White;
			_lblPlethHigh.Location = new Point(645, 203);
			_lblPlethHigh.Name = "_lblPlethHigh";
			_lblPlethHigh.Size = new Size(31, 14);
			_lblPlethHigh.TabIndex = 97;
			_lblPlethHigh.Text = "1024";
			_lblPlethLow.AutoSize = true;
			_lblPlethLow.BackColor = Color.Black;
			_lblPlethLow.Font = new Font("Arial",8.25F,FontStyle.Bold,GraphicsUnit.Point,0);
			_lblPlethLow.ForeColor = Color.White;
			_lblPlethLow.Location = new Point(645, 295);
			_lblPlethLow.Name = "_lblPlethLow";
			_lblPlethLow.Size = new Size(31, 14);
			_lblPlethLow.TabIndex = 98;
			_lblPlethLow.Text = "1024";
			_lblSpo2High.AutoSize = true;
			_lblSpo2High.BackColor = Color.Black;
			_lblSpo2High.Font = new Font("Arial",8.25F,FontStyle.Bold,GraphicsUnit.Point,0);
			_lblSpo2High.ForeColor = Color.White;
			_lblSpo2High.Location = new Point(-3, 53);
			_lblSpo2High.Name = "_lblSpo2High";
			_lblSpo2High.Size = new Size(31, 14);
			_lblSpo2High.TabIndex = 100;
			_lblSpo2High.Text = "1024";
			_lblRrHigh.AutoSize = true;
			_lblRrHigh.BackColor = Color.Black;
			_lblRrHigh.Font = new Font("Arial",8.25F,FontStyle.Bold,GraphicsUnit.Point,0);
			_lblRrHigh.ForeColor = Color.White;
			_lblRrHigh.Location = new Point(-3, 53);
			_lblRrHigh.Name = "_lblSpo2High";
			_lblRrHigh.Size = new Size(31, 14);
			_lblRrHigh.TabIndex = 100;
			_lblRrHigh.Text = "1024";
			_lblRrLow.AutoSize = true;
			_lblRrLow.BackColor = Color.Black;
			_lblRrLow.Font = new Font("Arial",8.25F,FontStyle.Bold,GraphicsUnit.Point,0);
			_lblRrLow.ForeColor = Color.White;
			_lblRrLow.Location = new Point(-3, 53);
			_lblRrLow.Name = "_lblSpo2High";
			_lblRrLow.Size = new Size(31, 14);
			_lblRrLow.TabIndex = 100;
			_lblRrLow.Text = "1024";
			_lblNibpHigh.AutoSize = true;
			_lblNibpHigh.BackColor = Color.Black;
			_lblNibpHigh.Font = new Font("Arial",8.25F,FontStyle.Bold,GraphicsUnit.Point,0);
			_lblNibpHigh.ForeColor = Color.White;
			_lblNibpHigh.Location = new Point(-3, 148);
			_lblNibpHigh.Name = "_lblNibpHigh";
			_lblNibpHigh.Size = new Size(31, 14);
			_lblNibpHigh.TabIndex = 101;
			_lblNibpHigh.Text = "1024";
			_lblNibpLow.AutoSize = true;
			_lblNibpLow.BackColor = Color.Black;
			_lblNibpLow.Font = new Font("Arial",8.25F,FontStyle.Bold,GraphicsUnit.Point,0);
			_lblNibpLow.ForeColor = Color.White;
			_lblNibpLow.Location = new Point(-3, 213);
			_lblNibpLow.Name = "_lblNibpLow";
			_lblNibpLow.Size = new Size(31, 14);
			_lblNibpLow.TabIndex = 102;
			_lblNibpLow.Text = "1024";
			_lblTempHigh.AutoSize = true;
			_lblTempHigh.BackColor = Color.Black;
			_lblTempHigh.Font = new Font("Arial",8.25F,FontStyle.Bold,GraphicsUnit.Point,0);
			_lblTempHigh.ForeColor = Color.White;
			_lblTempHigh.Location = new Point(-3, 436);
			_lblTempHigh.Name = "_lblTempHigh";
			_lblTempHigh.Size = new Size(31, 14);
			_lblTempHigh.TabIndex = 109;
			_lblTempHigh.Text = "1024";
			_lblTempLow.AutoSize = true;
			_lblTempLow.BackColor = Color.Black;
			_lblTempLow.Font = new Font("Arial",8.25F,FontStyle.Bold,GraphicsUnit.Point,0);
			_lblTempLow.ForeColor = Color.White;
			_lblTempLow.Location = new Point(-3, 454);
			_lblTempLow.Name = "_lblTempLow";
			_lblTempLow.Size = new Size(31, 14);
			_lblTempLow.TabIndex = 110;
			_lblTempLow.Text = "1024";
			_lblSpo2Low.AutoSize = true;
			_lblSpo2Low.BackColor = Color.Black;
			_lblSpo2Low.Font = new Font("Arial",8.25F,FontStyle.Bold,GraphicsUnit.Point,0);
			_lblSpo2Low.ForeColor = Color.White;
			_lblSpo2Low.Location = new Point(-3, 75);
			_lblSpo2Low.Name = "_lblSpo2Low";
			_lblSpo2Low.Size = new Size(31, 14);
			_lblSpo2Low.TabIndex = 113;
			_lblSpo2Low.Text = "1024";
			_lblHrHigh.AutoSize = true;
			_lblHrHigh.BackColor = Color.Black;
			_lblHrHigh.Font = new Font("Arial",8.25F,FontStyle.Bold,GraphicsUnit.Point,0);
			_lblHrHigh.ForeColor = Color.White;
			_lblHrHigh.Location = new Point(-3, 97);
			_lblHrHigh.Name = "_lblHrHigh";
			_lblHrHigh.Size = new Size(31, 14);
			_lblHrHigh.TabIndex = 114;
			_lblHrHigh.Text = "1024";
			_lblHrLow.AutoSize = true;
			_lblHrLow.BackColor = Color.Black;
			_lblHrLow.Font = new Font("Arial",8.25F,FontStyle.Bold,GraphicsUnit.Point,0);
			_lblHrLow.ForeColor = Color.White;
			_lblHrLow.Location = new Point(-3, 114);
			_lblHrLow.Name = "_lblHrLow";
			_lblHrLow.Size = new Size(31, 14);
			_lblHrLow.TabIndex = 115;
			_lblHrLow.Text = "1024";
			_lblGcsHigh.AutoSize = true;
			_lblGcsHigh.BackColor = Color.Black;
			_lblGcsHigh.Font = new Font("Arial",8.25F,FontStyle.Bold,GraphicsUnit.Point,0);
			_lblGcsHigh.ForeColor = Color.White;
			_lblGcsHigh.Location = new Point(-3, 97);
			_lblGcsHigh.Name = "_lblGcsHigh";
			_lblGcsHigh.Size = new Size(31, 14);
			_lblGcsHigh.TabIndex = 114;
			_lblGcsHigh.Text = "1024";
			_lblGcsLow.AutoSize = true;
			_lblGcsLow.BackColor = Color.Black;
			_lblGcsLow.Font = new Font("Arial",8.25F,FontStyle.Bold,GraphicsUnit.Point,0);
			_lblGcsLow.ForeColor = Color.White;
			_lblGcsLow.Location = new Point(-3, 114);
			_lblGcsLow.Name = "_lblGcsLow";
			_lblGcsLow.Size = new Size(31, 14);
			_lblGcsLow.TabIndex = 115;
			_lblGcsLow.Text = "1024";
			_lblTrend10.AutoSize = true;
			_lblTrend10.BackColor = Color.Black;
			_lblTrend10.Font = new Font("Arial",8.25F,FontStyle.Bold,GraphicsUnit.Point,0);
			_lblTrend10.ForeColor = Color.White;
			_lblTrend10.Location = new Point(129, 36);
			_lblTrend10.Name = "_lblTrend10";
			_lblTrend10.Size = new Size(23, 14);
			_lblTrend10.TabIndex = 117;
			_lblTrend10.Text = "-10";
			_lblTrend20.AutoSize = true;
			_lblTrend20.BackColor = Color.Black;
			_lblTrend20.Font = new Font("Arial",8.25F,FontStyle.Bold,GraphicsUnit.Point,0);
			_lblTrend20.ForeColor = Color.White;
			_lblTrend20.Location = new Point(76, 36);
			_lblTrend20.Name = "_lblTrend20";
			_lblTrend20.Size = new Size(23, 14);
			_lblTrend20.TabIndex = 118;
			_lblTrend20.Text = "-20";
			_lblTrend30.AutoSize = true;
			_lblTrend30.BackColor = Color.Black;
			_lblTrend30.Font = new Font("Arial",8.25F,FontStyle.Bold,GraphicsUnit.Point,0);
			_lblTrend30.ForeColor = Color.White;
			_lblTrend30.Location = new Point(22, 36);
			_lblTrend30.Name = "_lblTrend30";
			_lblTrend30.Size = new Size(23, 14);
			_lblTrend30.TabIndex = 119;
			_lblTrend30.Text = "-30";
			_lblEcgVScale.AutoSize = true;
			_lblEcgVScale.BackColor = Color.Black;
			_lblEcgVScale.Font = new Font("Arial",8.25F,FontStyle.Bold,GraphicsUnit.Point,0);
			_lblEcgVScale.ForeColor = Color.White;
			_lblEcgVScale.Location = new Point(645, 70);
			_lblEcgVScale.Name = "_lblEcgVScale";
			_lblEcgVScale.Size = new Size(31, 14);
			_lblEcgVScale.TabIndex = 95;
			_lblEcgVScale.Text = "1024";

			_lblEcgHScale.AutoSize = true;
			_lblEcgHScale.BackColor = Color.Black;
			_lblEcgHScale.Font = new Font("Arial",8.25F,FontStyle.Bold,GraphicsUnit.Point,0);
			_lblEcgHScale.ForeColor = Color.White;
			_lblEcgHScale.Location = new Point(645, 70);
			_lblEcgHScale.Name = "_lblEcgHScale";
			_lblEcgHScale.Size = new Size(31, 14);
			_lblEcgHScale.TabIndex = 95;
			_lblEcgHScale.Text = "1024";

			_lblExtended.AutoSize = true;
			_lblExtended.BackColor = Color.Black;
			_lblExtended.Font = new Font("Arial",8.25F,FontStyle.Bold,GraphicsUnit.Point,0);
			_lblExtended.ForeColor = Color.White;
			_lblExtended.Location = new Point(645, 70);
			_lblExtended.Name = "_lblExtended";
			_lblExtended.Size = new Size(31, 14);
			_lblExtended.TabIndex = 95;
			_lblExtended.Text = "";

			_lblPacemaker.AutoSize = true;
			_lblPacemaker.BackColor = Color.Black;
			_lblPacemaker.Font = new Font("Arial",8.25F,FontStyle.Bold,GraphicsUnit.Point,0);
			_lblPacemaker.ForeColor = Color.White;
			_lblPacemaker.Location = new Point(645, 70);
			_lblPacemaker.Name = "_lblPacemaker";
			_lblPacemaker.Size = new Size(31, 14);
			_lblPacemaker.TabIndex = 95;
			_lblPacemaker.Text = "";

			_lblSaturation.AutoSize = true;
			_lblSaturation.BackColor = Color.Black;
			_lblSaturation.Font = new Font("Arial",8.25F,FontStyle.Bold,GraphicsUnit.Point,0);
			_lblSaturation.ForeColor = Color.White;
			_lblSaturation.Location = new Point(645, 70);
			_lblSaturation.Name = "_lblSaturdation";
			_lblSaturation.Size = new Size(31, 14);
			_lblSaturation.TabIndex = 95;
			_lblSaturation.Text = "";

			// Fixing the time labels at 55 pixels keeps their width stable as the text changes;
			// OnResize uses this width to size the ECG and pleth areas.
			_lblWaveTimeHigh.AutoSize = false;
			_lblWaveTimeHigh.Size = new Size(55, _lblWaveTimeHigh.Size.Height);
			_lblWaveTimeHigh.TextAlign = ContentAlignment.MiddleLeft;
			_lblWaveTimeLow.AutoSize = false;
			_lblWaveTimeLow.Size = new Size(55, _lblWaveTimeHigh.Size.Height);
			_lblWaveTimeLow.TextAlign = ContentAlignment.MiddleRight;

			_lblEcgHigh.AutoSize = true;
			_lblEcgHigh.TextAlign = ContentAlignment.MiddleRight;
			_lblEcgLow.AutoSize = true;
			_lblEcgLow.TextAlign = ContentAlignment.MiddleRight;
			_lblPlethHigh.AutoSize = false;
			_lblPlethHigh.Size = new Size(30, _lblWaveTimeHigh.Size.Height);
			_lblPlethHigh.TextAlign = ContentAlignment.MiddleRight;
			_lblPlethLow.AutoSize = false;
			_lblPlethLow.Size = new Size(30, _lblWaveTimeHigh.Size.Height);
			_lblPlethLow.TextAlign = ContentAlignment.MiddleRight;
			
			_btnDec.Size = new Size(20, 20);
			_btnDec.Text = "-";
			_btnDec.UseVisualStyleBackColor = true;
			// Both buttons share one handler, which tells them apart by sender.
			_btnDec.Click += new EventHandler(GraphScaleView);
			
			_btnInc.Size = new Size(20, 20);
			_btnInc.Text = "+";
			_btnInc.UseVisualStyleBackColor = true;
			_btnInc.Click += new EventHandler(GraphScaleView);


			//Done with Layout //
			//Main Panel Configuration
			BackgroundImageLayout = ImageLayout.None;
			BackColor = Color.Black;
			// Setting the size raises a resize, so OnResize computes every rectangle and places
			// the controls before the constructor creates the bitmap.
			ClientSize = new Size(1152, 891);
			// Controls added earlier sit higher in the z-order, so the zoom buttons and status
			// labels stay on top of the others.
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

			((System.ComponentModel.ISupportInitialize)(_pbEcg)).EndInit();
			((System.ComponentModel.ISupportInitialize)(_pbPleth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(_pbSpo2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(_pbHr)).EndInit();
			((System.ComponentModel.ISupportInitialize)(_pbNibp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(_pbRr)).EndInit();
			((System.ComponentModel.ISupportInitialize)(_pbTemp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(_pbSpo2Arrow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(_pbHrArrow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(_pbNibpArrow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(_pbRrArrow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(_pbTempArrow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(_pbTempAlarm)).EndInit();
			((System.ComponentModel.ISupportInitialize)(_pbRrAlarm)).EndInit();
			((System.ComponentModel.ISupportInitialize)(_pbGcsAlarm)).EndInit();
			((System.ComponentModel.ISupportInitialize)(_pbHrAlarm)).EndInit();
			((System.ComponentModel.ISupportInitialize)(_pbSpo2Alarm)).EndInit();
			((System.ComponentModel.ISupportInitialize)(_pbMapAlarm)).EndInit();
			((System.ComponentModel.ISupportInitialize)(_pbSysAlarm)).EndInit();
			// Layout resumes only after every control has been added and sized, giving one layout
			// pass.
			this.ResumeLayout(false);
			this.PerformLayout();
		}

	}
}
