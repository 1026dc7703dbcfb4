/*
 * Shows up to four patients in a two-by-two grid of NursePatientPanel children, laid out around a
 * top header strip, a middle header strip and a vertical centre divider. Device-id labels are
 * drawn into an offscreen bitmap that OnPaint copies to the screen. Two timers share one handler:
 * the 30 ms one refreshes values and scrolls waveforms by the elapsed fraction of a five-second
 * cycle kept in _lastRead, and the 1 s one refreshes values and switches the parent form's
 * take/stop buttons for the active patient. SetPatient fills the slots, and SetDongle re-fetches
 * their dongles.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorvoTro
{
	class NursesPanel : IPanelOptimized {
		private const long classId = 20L;

		private NursePatientPanel[] _nursePatientPanel;
		/// <summary>
		/// Slot rectangles in order top-left, top-right, bottom-left, bottom-right; they stay empty
		/// until OnResize computes them.
		/// </summary>
		private Rectangle[] _rPanel;
		private Rectangle _topMenuStrip;
		private Rectangle _lowMenuStrip;
		private Rectangle _centerDivide;

		MainForm _mainform;

		Timer _timer;
		/// <summary>
		/// Waveforms are scrolled only while this is 0.
		/// </summary>
		int _updateWaveform = 0;

		Bitmap _drawArea;
		Graphics _g;
		Font _font;

		/// <summary>
		/// Tick count at the start of the current five-second scroll cycle; 0 means no cycle has
		/// started yet.
		/// </summary>
		long _lastRead = 0;
		Timer _scrollTimer;
		//--------------------------------------------------------
		public NursesPanel(MainForm mainForm) {
			this.BackColor = Color.Green;

			_mainform = mainForm;

			_drawArea = new Bitmap(this.Width, this.Height);
			_g = Graphics.FromImage(_drawArea);
			
			_nursePatientPanel = new NursePatientPanel[4];
			
			_font = new Font("Arial Black", 10f, FontStyle.Bold);
			_rPanel = new Rectangle[4];


			for (int i = 0; i < _nursePatientPanel.Length; i++) {
				_nursePatientPanel[i] = new NursePatientPanel(mainForm);
				this.Controls.Add(_nursePatientPanel[i]);
			}

			_timer = new Timer();
			_timer.Interval = 1000;
			_timer.Tick += new EventHandler(TimerHandling);

			_updateWaveform = 0;
			_timer.Start();

			_scrollTimer = new Timer();
			_scrollTimer.Interval = 30;
			// Both timers use TimerHandling, which tells them apart by comparing the sender.
			_scrollTimer.Tick += new EventHandler(TimerHandling);
			_scrollTimer.Start();

			// Until OnResize fills _rPanel, this gives every child an empty rectangle.
			UpdateControlLocations();
		}
		//---------------------------------------------------------------------
		~NursesPanel() {
			if (_g != null) {
				try {
					_g.Dispose();
				} catch { }
			}
		}
		//---------------------------------------------------------------------
		protected override void Dispose(bool disposing) {
			// Stopping the timers first keeps a late tick from calling into child panels after
			// they are disposed.
			_scrollTimer.Stop();
			_timer.Stop();
			for (int i = 0; i < _nursePatientPanel.Length; i++) {
				_nursePatientPanel[i].Dispose();
			}
			base.Dispose(disposing);
		}

		#region EVENT HANDLER
		//---------------------------------------------------------------------
		private void TimerHandling(object sender, EventArgs e) {
			float percentage;
			int i;

			if (sender.Equals(_scrollTimer)) {
				// Ticks are 100 ns, so 50e6 ticks is five seconds: 2.5 s after _lastRead gives
				// 25e6 / 50e6 = 0.5, and anything past five seconds clamps to 1.
				percentage = (float)((DateTime.Now.Ticks - _lastRead) / 50e6f);
				if (percentage > 1f) percentage = 1f;
				// A full cycle, or the first call with a huge difference from 0, restarts the
				// cycle at the current time.
				if (percentage == 1.0 || _lastRead == 0) {
					_lastRead = DateTime.Now.Ticks;
				}

				for (i = 0; i < _nursePatientPanel.Length; i++) {
					if (_nursePatientPanel[i]._workingPatient != null) {
						_nursePatientPanel[i].UpdateValues();
						if (_updateWaveform == 0) {
							_nursePatientPanel[i].ScrollWaveforms(percentage);
						}
					}
				}
			} else if (sender.Equals(_timer)) {
				for (i = 0; i < _nursePatientPanel.Length; i++) {
					if (_nursePatientPanel[i]._workingPatient != null) {
						// Only the active patient's panel drives the buttons, and the cast
						// requires this panel's parent to be a MainForm.
						if (PatientContainer.CompareUniqueId(_nursePatientPanel[i]._workingPatient.unique_id, Patient.unique_id_active)) {
							if (_nursePatientPanel[i]._workingPatient.taking_reading == 1) {
								((MainForm)this.Parent)._tsbStop.Visible = true;
								((MainForm)this.Parent)._tsbTake.Visible = false;
							} else {
								((MainForm)this.Parent)._tsbStop.Visible = false;
								((MainForm)this.Parent)._tsbTake.Visible = true;
							}
						}
						_nursePatientPanel[i].UpdateValues();
					}
				}
			}
		}
		/// <summary>
		/// Same fraction as the scroll tick, but it never restarts the cycle.
		/// </summary>
		public float GetPercentage() {
			float percentage = (float)((DateTime.Now.Ticks - _lastRead) / 50e6f);
			if (percentage > 1f) percentage = 1f;
			return percentage;
		}
		#endregion

		//---------------------------------------------------------------------
		public void SetPatient(Patient[] patients, Dongle[] dongle) {
			for (int i = 0; i < _nursePatientPanel.Length; i++) {
				// Patients beyond four are ignored, slots past the array end are cleared with
				// nulls, and dongle must have an entry for each patient used.
				if (patients.Length > i) {
					_nursePatientPanel[i].SetPatient(patients[i], dongle[i]);
				} else _nursePatientPanel[i].SetPatient(null, null);
			}

			UpdateMenuBars();
		}

		//---------------------------------------------------------------------
		public void SetDongle() {
			for (int i = 0; i < _nursePatientPanel.Length; i++) {
				if (_nursePatientPanel[i]._workingPatient != null) {
					_nursePatientPanel[i].SetDongle(_mainform._patientContainer.GetDongleByPatientUniqueId(
						_nursePatientPanel[i]._workingPatient.unique_id));
				} else
					_nursePatientPanel[i].SetDongle(null);
			}
			UpdateMenuBars();
		}
		//-----------------------------------------------------------
		private void UpdateMenuBars() {
			_g.Clear(Color.WhiteSmoke);
			for (int i = 0; i < _nursePatientPanel.Length; i++) {
				if (_nursePatientPanel[i]._workingPatient != null) {
					// The label sits 10 px in and 18 px above the slot, inside the 20 px strip
					// over it: for slot 0 that is y = 20 - 18 = 2.
					Point p = new Point(_rPanel[i].X + 10, _rPanel[i].Y - 18);
					string s = new string(_nursePatientPanel[i]._workingPatient.device_id);
					_g.DrawString(s, _font, Brushes.Black, p);
				}
			}

			// Only the two strips hold drawn labels, so only they are repainted.
			this.Invalidate(_lowMenuStrip);
			this.Invalidate(_topMenuStrip);
		}
		//---------------------------------------------------------------------
		private void UpdateControlLocations() {
			_nursePatientPanel[0].Location = _rPanel[0].Location;
			_nursePatientPanel[0].Size = _rPanel[0].Size;

			_nursePatientPanel[1].Location = _rPanel[1].Location;
			_nursePatientPanel[1].Size = _rPanel[1].Size;

			_nursePatientPanel[2].Location = _rPanel[2].Location;
			_nursePatientPanel[2].Size = _rPanel[2].Size;

			_nursePatientPanel[3].Location = _rPanel[3].Location;
			_nursePatientPanel[3].Size = _rPanel[3].Size;

		}
		//-------------------------------------------------------
		protected override void OnResize(EventArgs eventargs) {
			// The new bitmap and Graphics are in place before the old ones are disposed, so _g
			// never refers to a disposed object.
			Bitmap oldDrawArea = _drawArea;
			Graphics oldG = _g;
			_drawArea = new Bitmap(this.Width, this.Height);
			_g = Graphics.FromImage(_drawArea);
			if (oldG != null) oldG.Dispose();
			if (oldDrawArea != null) oldDrawArea.Dispose();

			_topMenuStrip = new Rectangle(0, 0, this.Width, 20);
			_lowMenuStrip = new Rectangle(0, this.Height / 2, this.Width, 20);
			_centerDivide = new Rectangle(this.Width / 2 - 1, 0, 3, this.Height);

			// For an 800x600 panel the divider spans x 399 to 402, giving slots (0,20,399,280),
			// (402,20,398,280), (0,320,399,280) and (402,320,398,280); the bottom row reuses the
			// top row's height.
			_rPanel[0] = new Rectangle(0, _topMenuStrip.Bottom, _centerDivide.Left, _lowMenuStrip.Top - _topMenuStrip.Bottom);
			_rPanel[1] = new Rectangle(_centerDivide.Right, _topMenuStrip.Bottom, this.Width - _centerDivide.Right, _lowMenuStrip.Top - _topMenuStrip.Bottom);
			_rPanel[2] = new Rectangle(0, _lowMenuStrip.Bottom, _centerDivide.Left, _lowMenuStrip.Top - _topMenuStrip.Bottom);
			_rPanel[3] = new Rectangle(_centerDivide.Right, _lowMenuStrip.Bottom, this.Width - _centerDivide.Right, _lowMenuStrip.Top - _topMenuStrip.Bottom);

			UpdateControlLocations();
			UpdateMenuBars();

			//-----------
			float percentage;
			int i;
			// Repeats the scroll-timer step so the children redraw at their new size at once
			// instead of on the next tick.
			percentage = (float)((DateTime.Now.Ticks - _lastRead) / 50e6f);
			if (percentage > 1f) percentage = 1f;
			if (percentage == 1.0 || _lastRead == 0) {
				_lastRead = DateTime.Now.Ticks;
			}

			for (i = 0; i < _nursePatientPanel.Length; i++) {
				if (_nursePatientPanel[i]._workingPatient != null) {
					_nursePatientPanel[i].UpdateValues();
					if (_updateWaveform == 0) {
						_nursePatientPanel[i].ScrollWaveforms(percentage);
					}
				}
			}
			this.Invalidate(_centerDivide);
		}
		//---------------------------------------------------------------------
		protected override void OnPaint(PaintEventArgs e) {
			// Drawn at the origin, so the bitmap covers the whole panel, including the divider
			// gap.
			e.Graphics.DrawImage(_drawArea, new Point(0, 0));
		}
	}
}
