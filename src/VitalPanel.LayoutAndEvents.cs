/*
 * Lays out the vital-sign panel's labels, picture boxes, scroll bars and buttons around
 * precomputed layout rectangles, advances the three waveform graphs, and handles the timer,
 * scroll-bar and alarm-icon events. UpdateControlLocations reads the rectangles (_rSpo2,
 * _rCenterVitals, _rEcg, _trendRect and others) and the current control sizes, so those must be
 * set before it runs. ScrollWaveforms redraws the gridlines and graphs on every call, but reads
 * and decodes new patient data only when the working patient's data sequence number has changed.
 * The waveform and trend timers are restarted by ScrollBarHandling and switch themselves off on
 * their first tick in TimerHandling, while the update timer drives UpdateValues.
 * AlarmClickHandling maps a clicked alarm icon to an AlarmFrm for that vital.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;
using System.Drawing.Drawing2D;

namespace TorvoTro
{
    internal partial class VitalPanel : IPanelOptimized
    {
        #region Layout

        /// <summary>
        /// Every high/low limit label sits 20 px left of its row rectangle, the high one 5 px above
        /// its top and the low one 10 px above its bottom; for example, _rSpo2 at (300,100) with
        /// height 60 puts _lblSpo2High at (280,95) and _lblSpo2Low at (280,150).
        /// </summary>
        public void UpdateControlLocations()
        {
            _lblSpo2High.Location = new Point(_rSpo2.Left - 20, _rSpo2.Top - 5);
            _lblSpo2Low.Location = new Point(_rSpo2.Left - 20, _rSpo2.Bottom - 10);

            _lblNibpHigh.Location = new Point(_rNibp.Left - 20, _rNibp.Top - 5);
            _lblNibpLow.Location = new Point(_rNibp.Left - 20, _rNibp.Bottom - 10);

            _lblRrHigh.Location = new Point(_rRr.Left - 20, _rRr.Top - 5);
            _lblRrLow.Location = new Point(_rRr.Left - 20, _rRr.Bottom - 10);

            _lblEtco2High.Location = new Point(_rEtco2.Left - 20, _rEtco2.Top - 5);
            _lblEtco2Low.Location = new Point(_rEtco2.Left - 20, _rEtco2.Bottom - 10);

            _lblSiHigh.Location = new Point(_rSi.Left - 20, _rSi.Top - 5);
            _lblSiLow.Location = new Point(_rSi.Left - 20, _rSi.Bottom - 10);

            _lblTempHigh.Location = new Point(_rTemp.Left - 20, _rTemp.Top - 5);
            _lblTempLow.Location = new Point(_rTemp.Left - 20, _rTemp.Bottom - 10);

            _lblLsiHigh.Location = new Point(_rLsi.Left - 20, _rLsi.Top - 5);
            _lblLsiLow.Location = new Point(_rLsi.Left - 20, _rLsi.Bottom - 10);

            _lblHrHigh.Location = new Point(_rHr.Left - 20, _rHr.Top - 5);
            _lblHrLow.Location = new Point(_rHr.Left - 20, _rHr.Bottom - 10);

            // Name labels start 5 px inside the centre column and are centred vertically using
            // _rSpo2.Height as the row height for every row except NIBP. Rows with a units line
            // are raised by half the units label's height and then lowered 5 px; for example, row
            // Y 200, row height 60, _lblTemp height 20 and _lblTempUnits height 14 gives 200 + 30
            // - 10 - 7 + 5 = 218.
            _lblSpo2.Location = new Point(_rCenterVitals.X + 5, _rSpo2.Y + _rSpo2.Height / 2 - _lblSpo2.Height / 2);
            _lblTemp.Location = new Point(_rCenterVitals.X + 5, _rTemp.Y + _rSpo2.Height / 2 - _lblTemp.Height / 2 - _lblTempUnits.Height / 2 + 5);
            _lblSi.Location = new Point(_rCenterVitals.X + 5, _rSi.Y + _rSpo2.Height / 2 - _lblSi.Height / 2);
            _lblEtco2.Location = new Point(_rCenterVitals.X + 5, _rEtco2.Y + _rSpo2.Height / 2 - _lblEtco2.Height / 2 - _lblEtco2Units.Height / 2 + 5);
            _lblRr.Location = new Point(_rCenterVitals.X + 5, _rRr.Y + _rSpo2.Height / 2 - _lblRr.Height / 2 - _lblRrUnits.Height / 2 + 5);
            _lblNibp.Location = new Point(_rCenterVitals.X + 5, _rNibp.Y + _rNibp.Height / 2 - _lblNibp.Height / 2);
            _lblHr.Location = new Point(_rCenterVitals.X + 5, _rHr.Y + _rSpo2.Height / 2 - _lblHr.Height / 2 - _lblHrUnits.Height / 2 + 5);
            _lblLsi.Location = new Point(_rCenterVitals.X + 5, _rLsi.Y + _rSpo2.Height / 2 - _lblLsi.Height / 2);
            // Units labels read the Bottom of the name labels placed just above, so they must come
            // after them; each overlaps its name label by 5 px, except the NIBP units, which sit
            // flush below.
            _lblTempUnits.Location = new Point(_rCenterVitals.X + 5, _lblTemp.Bottom - 5);
            _lblEtco2Units.Location = new Point(_rCenterVitals.X + 5, _lblEtco2.Bottom - 5);
            _lblRrUnits.Location = new Point(_rCenterVitals.X + 5, _lblRr.Bottom - 5);
            _lblNibpUnits.Location = new Point(_rCenterVitals.X + 5, _lblNibp.Bottom);
            _lblHrUnits.Location = new Point(_rCenterVitals.X + 5, _lblHr.Bottom - 5);

            // Header labels are centred horizontally in their own rectangle using _rPp.Width as a
            // common column width, and their tops share _rPp.Y (or _rGcs.Y for the GCS, FTS and
            // RTS headers).
            _lblHrv.Location = new Point(_rHrv.X + _rPp.Width / 2 - _lblHrv.Width / 2, _rPp.Y);
            _lblHrc.Location = new Point(_rHrc.X + _rPp.Width / 2 - _lblHrc.Width / 2, _rPp.Y);
            _lblRadial.Location = new Point(_rRadial.X + _rPp.Width / 2 - _lblRadial.Width / 2, _rPp.Y);
            _lblPp.Location = new Point(_rPp.X + _rPp.Width / 2 - _lblPp.Width / 2, _rPp.Y);
            _lblGcs.Location = new Point(_rGcs.X + _rGcs.Width / 2 - _lblGcs.Width / 2, _rGcs.Y);
            _lblFts.Location = new Point(_rFts.X + _rPp.Width / 2 - _lblFts.Width / 2, _rGcs.Y);
            _lblRts.Location = new Point(_rRts.X + _rPp.Width / 2 - _lblRts.Width / 2, _rGcs.Y);

            // M, V and E are centred at 3/8, 5/8 and 7/8 of _rGcs.Width measured from _rPp.X,
            // leaving the 1/8 slot for the total GCS value; with a width of 160 the centres fall
            // 60, 100 and 140 px right of _rPp.X.
            _lblM.Location = new Point(_rPp.X + 3 * _rGcs.Width / 8 - _lblM.Width / 2, _lblGcs.Bottom);
            _lblV.Location = new Point(_rPp.X + 5 * _rGcs.Width / 8 - _lblV.Width / 2, _lblGcs.Bottom);
            _lblE.Location = new Point(_rPp.X + 7 * _rGcs.Width / 8 - _lblE.Width / 2, _lblGcs.Bottom);

            // Value labels start 100 px left of the centre column's right edge, and all rows use
            // _lblLsi.Height for vertical centring. The NIBP row stacks three values: systolic 2
            // px below the top, diastolic centred, and MAP 2 px above the bottom.
            _lblSpo2Val.Location = new Point(_rCenterVitals.Right - 100, _rSpo2.Y + _rSpo2.Height / 2 - _lblLsi.Height / 2);
            _lblTempVal.Location = new Point(_rCenterVitals.Right - 100, _rTemp.Y + _rSpo2.Height / 2 - _lblLsi.Height / 2);
            _lblSiVal.Location = new Point(_rCenterVitals.Right - 100, _rSi.Y + _rSpo2.Height / 2 - _lblLsi.Height / 2);
            _lblEtco2Val.Location = new Point(_rCenterVitals.Right - 100, _rEtco2.Y + _rSpo2.Height / 2 - _lblLsi.Height / 2);
            _lblRrVal.Location = new Point(_rCenterVitals.Right - 100, _rRr.Y + _rSpo2.Height / 2 - _lblLsi.Height / 2);
            _lblSysVal.Location = new Point(_rCenterVitals.Right - 100, _rNibp.Y + 2);
            _lblDiaVal.Location = new Point(_rCenterVitals.Right - 100, _rNibp.Y + _rNibp.Height / 2 - _lblLsi.Height / 2);
            _lblMapVal.Location = new Point(_rCenterVitals.Right - 100, _rNibp.Y + _rNibp.Height - _lblLsi.Height - 2);
            _lblHrVal.Location = new Point(_rCenterVitals.Right - 100, _rHr.Y + _rSpo2.Height / 2 - _lblLsi.Height / 2); ;
            _lblLsiVal.Location = new Point(_rCenterVitals.Right - 100, _rLsi.Y + _rSpo2.Height / 2 - _lblLsi.Height / 2);

            // Alarm icons are right-aligned 2 px inside the centre column, all using
            // _pbSpo2Alarm's width, and take their Top from the value labels just placed, so this
            // block has to follow them.
            _pbSpo2Alarm.Location = new Point(_rCenterVitals.Right - _pbSpo2Alarm.Width - 2, _lblSpo2Val.Top);
            _pbTempAlarm.Location = new Point(_rCenterVitals.Right - _pbSpo2Alarm.Width - 2, _lblTempVal.Top);
            _pbSiAlarm.Location = new Point(_rCenterVitals.Right - _pbSpo2Alarm.Width - 2, _lblSiVal.Top);
            _pbEtco2Alarm.Location = new Point(_rCenterVitals.Right - _pbSpo2Alarm.Width - 2, _lblEtco2Val.Top);
            _pbRrAlarm.Location = new Point(_rCenterVitals.Right - _pbSpo2Alarm.Width - 2, _lblRrVal.Top);
            _pbSysAlarm.Location = new Point(_rCenterVitals.Right - _pbSpo2Alarm.Width - 2, _lblSysVal.Top);
            _pbDiaAlarm.Location = new Point(_rCenterVitals.Right - _pbSpo2Alarm.Width - 2, _lblDiaVal.Top);
            _pbMapAlarm.Location = new Point(_rCenterVitals.Right - _pbSpo2Alarm.Width - 2, _lblMapVal.Top);
            _pbHrAlarm.Location = new Point(_rCenterVitals.Right - _pbSpo2Alarm.Width - 2, _lblHrVal.Top);
            _pbLsiAlarm.Location = new Point(_rCenterVitals.Right - _pbSpo2Alarm.Width - 2, _lblLsiVal.Top);
            // These three icons sit 5 px to the right of their header label's right edge rather
            // than in the centre column.
            _pbPpAlarm.Location = new Point(_lblPp.Right + 5, _lblPp.Top);
            _pbHrcAlarm.Location = new Point(_lblHrc.Right + 5, _lblHrc.Top);
            _pbHrvAlarm.Location = new Point(_lblHrv.Right + 5, _lblHrc.Top);
            _pbGcsAlarm.Location = new Point(_rGcs.Right - 30, _lblGcs.Top + 5);

            // Trend arrows are centred horizontally in _rArrowTrends and vertically in their own
            // row, all using _pbSpo2Arrow's height.
            _pbSpo2Arrow.Location = new Point(_rArrowTrends.X + _rArrowTrends.Width / 2 - _pbSpo2Arrow.Width / 2, _rSpo2.Y + _rSpo2.Height / 2 - _pbSpo2Arrow.Height / 2);
            _pbTempArrow.Location = new Point(_rArrowTrends.X + _rArrowTrends.Width / 2 - _pbTempArrow.Width / 2, _rTemp.Y + _rTemp.Height / 2 - _pbSpo2Arrow.Height / 2);
            _pbSiArrow.Location = new Point(_rArrowTrends.X + _rArrowTrends.Width / 2 - _pbSiArrow.Width / 2, _rSi.Y + _rSi.Height / 2 - _pbSpo2Arrow.Height / 2);
            _pbEtco2Arrow.Location = new Point(_rArrowTrends.X + _rArrowTrends.Width / 2 - _pbEtco2Arrow.Width / 2, _rEtco2.Y + _rEtco2.Height / 2 - _pbSpo2Arrow.Height / 2);
            _pbRrArrow.Location = new Point(_rArrowTrends.X + _rArrowTrends.Width / 2 - _pbRrArrow.Width / 2, _rRr.Y + _rRr.Height / 2 - _pbSpo2Arrow.Height / 2);
            _pbNibpArrow.Location = new Point(_rArrowTrends.X + _rArrowTrends.Width / 2 - _pbNibpArrow.Width / 2, _rNibp.Y + _rNibp.Height / 2 - _pbSpo2Arrow.Height / 2);
            _pbHrArrow.Location = new Point(_rArrowTrends.X + _rArrowTrends.Width / 2 - _pbHrArrow.Width / 2, _rHr.Y + _rHr.Height / 2 - _pbSpo2Arrow.Height / 2);
            _pbLsiArrow.Location = new Point(_rArrowTrends.X + _rArrowTrends.Width / 2 - _pbLsiArrow.Width / 2, _rLsi.Y + _rLsi.Height / 2 - _pbSpo2Arrow.Height / 2);

            #region Neuro Special Vitals

            // The M, V and E values line up under their letters, starting at _lblE's bottom.
            _lblMVal.Location = new Point(_lblM.Left, _lblE.Bottom);
            _lblVVal.Location = new Point(_lblV.Left, _lblE.Bottom);
            _lblEVal.Location = new Point(_lblE.Left, _lblE.Bottom);

            _lblGcsVal.Location = new Point(_rPp.X + _rGcs.Width / 8 - _lblGcsVal.Width / 2, _lblE.Bottom);
            // HF, LF and HF/LF values stack downward under the HRV header, each placed at the
            // previous label's Bottom, so the order of these three lines matters.
            _lblHfVal.Location = new Point(_rHrv.X + 10, _lblHrv.Bottom);
            _lblLfVal.Location = new Point(_rHrv.X + 10, _lblHfVal.Bottom);
            _lblHfLfVal.Location = new Point(_rHrv.X + 10, _lblLfVal.Bottom);

            // Captions sit 25 px in from _rHrv's right edge beside the values they describe,
            // nudged down 2 or 4 px; _lblLfHfLow goes directly under _lblLfHf.
            _lblLfHf.Location = new Point(_rHrv.Right - 25, _lblHfLfVal.Top + 2);
            _lblLfHfLow.Location = new Point(_rHrv.Right - 25, _lblLfHf.Bottom);
            _lblLf.Location = new Point(_rHrv.Right - 25, _lblLfVal.Top + 4);
            _lblHf.Location = new Point(_rHrv.Right - 25, _lblHfVal.Top + 4);

            // Radial, PP and HRC values start at the vertical midpoint of _rPp, centred in their
            // columns.
            _lblRadialVal.Location = new Point(_rRadial.X + _rPp.Width / 2 - _lblRadialVal.Width / 2, _rPp.Y + _rPp.Height / 2);
            _lblPpVal.Location = new Point(_rPp.X + _rPp.Width / 2 - _lblPpVal.Width / 2, _rPp.Y + _rPp.Height / 2);
            _lblHrcVal.Location = new Point(_rHrc.X + _rPp.Width / 2 - _lblPpVal.Width / 2, _rPp.Y + _rPp.Height / 2);

            // FTS and RTS values are centred both ways, vertically within _rGcs.
            _lblFtsVal.Location = new Point(_rFts.X + _rPp.Width / 2 - _lblFtsVal.Width / 2, _rGcs.Y + _rGcs.Height / 2 - _lblFtsVal.Height / 2);
            _lblRtsVal.Location = new Point(_rRts.X + _rPp.Width / 2 - _lblRtsVal.Width / 2, _rGcs.Y + _rGcs.Height / 2 - _lblRtsVal.Height / 2);

            #endregion

            #region Waveform displays

            // Each waveform title is centred over its graph, with its bottom touching the graph's
            // top edge.
            _lblEcg.Location = new Point(_rEcg.X + _rEcg.Width / 2 - _lblEcg.Width / 2, _rEcg.Y - _lblEcg.Height);
            _lblPleth.Location = new Point(_rPleth.X + _rPleth.Width / 2 - _lblPleth.Width / 2, _rPleth.Y - _lblPleth.Height);
            _lblResp.Location = new Point(_rResp.X + _rResp.Width / 2 - _lblResp.Width / 2, _rResp.Y - _lblResp.Height);
            // The waveform scroll bar runs 2 px below the respiration graph, inset 60 px on each
            // side and 15 px tall. It is sized before the time labels because they read its Left
            // and Right, and they flank it with a 2 px gap.
            _sbWaveform.Location = new Point(_rWaveforms.X + 60, _rResp.Bottom + 2);
            _sbWaveform.Size = new Size(_rWaveforms.Width - 120, 15);
            _lblWaveTimeLow.Location = new Point(_sbWaveform.Left - _lblWaveTimeHigh.Width - 2, _sbWaveform.Top);
            _lblWaveTimeHigh.Location = new Point(_sbWaveform.Right + 2, _sbWaveform.Top);
            // At full scale the ECG high label sits near the graph top; otherwise it drops to 2/5
            // of the height, so a graph at top 100 with height 150 puts it at 100 + 60 - 5 = 155.
            if (_bFullScale)
            {
                _lblEcgHigh.Location = new Point(_rEcg.Left - _lblEcgHigh.Width - 7, _rEcg.Top - 5);
            }
            else
            {
                _lblEcgHigh.Location = new Point(_rEcg.Left - _lblEcgHigh.Width - 7, _rEcg.Top + _rEcg.Height * 2 / 5 - 5);
            }
            // The ECG low label sits near the bottom of the graph. The two scale labels sit above
            // its left and right edges, and the extended and pacemaker labels flank the ECG title
            // 5 px away.
            _lblEcgLow.Location = new Point(_rEcg.Left - _lblEcgLow.Width - 7, _rEcg.Bottom - _lblEcgHigh.Height + 5);
            _lblEcgVScale.Location = new Point(_rEcg.Left, _rEcg.Top - _lblEcgVScale.Height - 5);
            _lblEcgHScale.Location = new Point(_rEcg.Right - _lblEcgHScale.Width, _rEcg.Top - _lblEcgHScale.Height - 5);
            _lblExtended.Location = new Point(_lblEcg.Left - _lblExtended.Width - 5, _rEcg.Top - _lblExtended.Height - 5);
            _lblPacemaker.Location = new Point(_lblEcg.Right + 5, _rEcg.Top - _lblExtended.Height - 5);
            _lblSaturation.Location = new Point(_rEcg.Left, _rEcg.Bottom + 5);
            // Pleth and resp limit labels hug the graph's left edge at its top and bottom; the
            // bottom offset uses _lblEcgHigh.Height for both.
            _lblPlethHigh.Location = new Point(_rPleth.Left - _lblPlethHigh.Width - 2, _rPleth.Top);
            _lblPlethLow.Location = new Point(_rPleth.Left - _lblPlethLow.Width - 2, _rPleth.Bottom - _lblEcgHigh.Height);
            _lblRespHigh.Location = new Point(_rResp.Left - _lblRespHigh.Width - 2, _rResp.Top);
            _lblRespLow.Location = new Point(_rResp.Left - _lblRespLow.Width - 2, _rResp.Bottom - _lblEcgHigh.Height);

            #endregion

            #region Trends

            // Trend time labels mark 1/3, 2/3 and the full width back from the trend rectangle's
            // right edge, just above it; with right 900 and width 300 they land at 800, 700 and
            // 600.
            _lblTrend10.Location = new Point(_trendRect.Right - _trendRect.Width / 3, _trendRect.Top - _lblTrend10.Height);
            _lblTrend20.Location = new Point(_trendRect.Right - _trendRect.Width * 2 / 3, _trendRect.Top - _lblTrend10.Height);
            _lblTrend30.Location = new Point(_trendRect.Right - _trendRect.Width, _trendRect.Top - _lblTrend10.Height);
            // The trend scroll bar spans the trend rectangle directly beneath it; the LSI labels
            // and upload label below read its Bottom and Right, so it must be placed first.
            _sbTrend.Location = new Point(_trendRect.Left, _trendRect.Bottom + 2);
            _sbTrend.Size = new Size(_trendRect.Width, 15);

            #endregion

            #region LSI

            _lblLsi1.Location = new Point(_rLsiList.X + 10, _sbTrend.Bottom + 10);
            _lblLsi2.Location = new Point(_rLsiList.X + 10, _lblLsi1.Bottom);
            // The LA and RA images are centred vertically in _rLsiList, 10 px in from its left and
            // right edges; both use _pbLsiLA's height.
            _pbLsiLA.Location = new Point(_rLsiList.X + 10, _rLsiList.Y + _rLsiList.Height / 2 - _pbLsiLA.Height / 2);
            _pbLsiRA.Location = new Point(_rLsiList.Right - 10 - _pbLsiRA.Width, _rLsiList.Y + _rLsiList.Height / 2 - _pbLsiLA.Height / 2);
            _lblUpload.Location = new Point(_sbTrend.Right + 10, _sbTrend.Top);

            #endregion

            // The increment button sits 50 px in from the panel's right edge, level with the ECG
            // title; the decrement button follows it with a 1 px gap.
            _btnInc.Location = new Point(this.Width - 50, _lblEcg.Location.Y);
            _btnDec.Location = new Point(_btnInc.Location.X + _btnInc.Size.Width + 1, _lblEcg.Location.Y);
        }

        #endregion
        #region Middle-level routines

        /// <summary>
        /// Advances the waveform display one frame and pulls in new samples when a new data record
        /// has arrived.
        /// </summary>
        private void ScrollWaveforms()
        {
            float fLinearPercent;
            DateTime now = System.DateTime.Now;
            // DateTime ticks are 100 ns, so 10,500,000 ticks is 1.05 s; for example, 0.525 s since
            // the last read gives 0.5. The fraction is capped at 1 so drawing never runs past a
            // full section.
            fLinearPercent = (float)(((now.Ticks) - _lastRead) / 10500000.0f);
            if (fLinearPercent > 1.0f)
            {
                fLinearPercent = 1.0f;
            }
            // In full-sweep mode the graphs get the elapsed fraction and the current section to
            // draw partially; otherwise they are drawn whole.
            DrawGridlines(-1);
            if (_bFullSweep)
            {
                _gEcg.DrawWaveforms(_drawArea, fLinearPercent, _section);
                _gPleth.DrawWaveforms(_drawArea, fLinearPercent, _section);
                _gResp.DrawWaveforms(_drawArea, fLinearPercent, _section);
            }
            else
            {
                _gEcg.Draw(_drawArea);
                _gPleth.Draw(_drawArea);
                _gResp.Draw(_drawArea);
            }

            // New data is read only when the sequence number has moved. Full sweep reads 5 records
            // ending at the current one (number 100 reads from 96, count 5), while normal mode
            // reads just the current record.
            if (_lastDsn != _workingPatient.data_sequence_number)
            {
                byte[] waveformData;
                if (_bFullSweep)
                {
                    waveformData = _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle, (_workingPatient.data_sequence_number) - 4, 5);
                }
                else
                {
                    waveformData = _patientFileHandling.ReadPatientData(_workingPatient.data_file_handle, _workingPatient.data_sequence_number, 1);
                }
                // _section cycles 0 through 4 (4 wraps to 0), and resetting _lastRead restarts the
                // elapsed fraction at 0 for the new data.
                _section = (_section + 1) % 5;
                _lastRead = System.DateTime.Now.Ticks;
                // The resp graph's buffer is resized to match _respWave before the extraction
                // writes into it.
                if (_gResp._graphData.Length != _respWave.Length)
                {
                    _gResp.SetDataSize(_respWave.Length);
                }
                // Extraction fills the three graphs' data arrays in place from the raw bytes, and
                // the ECG array is then converted using the patient's gain setting; it is passed
                // by ref, so the array itself may be replaced.
                _rallenorAdaptor.ExtractWaveforms(_gEcg._graphData, _gResp._graphData, _gPleth._graphData, waveformData);
                _rallenorAdaptor.ConvertToMvZero(ref _gEcg._graphData, (short)_workingPatient.ecg_gain_control);
                // Recording the sequence number stops the same record from being read again. The
                // displayed time is updated only while the waveform timer is off, that is, when no
                // recent scroll is holding the view.
                _lastDsn = _workingPatient.data_sequence_number;
                if (!_tmrWaveform.Enabled)
                {
                    SetTime(_lastDsn);
                }
                UpdateWaveforms(true);
            }
        }


        /// <summary>
        /// Used for both the stop timers and update timers
        /// </summary>
        private void TimerHandling(object sender, System.EventArgs e)
        {
            int test = sender.GetHashCode();
            // Timers are told apart by comparing the sender. The waveform and trend timers switch
            // themselves off on their first tick, so each one lasts a single interval after the
            // latest scroll. The update timer stays on and calls UpdateValues on every tick.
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
        #endregion

        #region Event Handling Routines

        /// <summary>
        /// Used for the waveform and trend scroll bar
        /// </summary>
        private void ScrollBarHandling(System.Object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            // The sender is cast to HScrollBar, so any other control wired to this handler would
            // throw here; nothing happens while no patient is loaded.
            string name = ((System.Windows.Forms.HScrollBar)sender).Name;
            if (_workingPatient == null)
            {
                return;
            }
            switch (name)
            {
                case "_sbWaveform":
                    // Turning the timer off and back on restarts its countdown, so continued
                    // scrolling keeps pushing back the tick that ends the scroll hold. Names other
                    // than the two handled cases are ignored.
                    _tmrWaveform.Enabled = false;
                    _tmrWaveform.Enabled = true;
                    _tmrWaveform.Start();
                    break;
                case "_sbTrend":
                    {
                        _tmrTrend.Enabled = false;
                        _tmrTrend.Enabled = true;
                        _tmrTrend.Start();
                        break;
                    }
            }
        }
        /// <summary>
        /// Used to bring up the alarm dialog on a variety of items
        /// </summary>
        private void AlarmClickHandling(System.Object sender, System.EventArgs e)
        {
            // A new AlarmFrm is created only when none exists or the current one is hidden; while
            // a dialog is visible the click changes nothing. Each icon maps to its AlarmItem, and
            // HRC, HRV and temperature pass 1 as the third argument where the others pass 0.
            if (sender.Equals(_pbEtco2Alarm))
            {
                if (alarmForm == null || !alarmForm.Visible)
                {
                    alarmForm = new AlarmFrm(_mainForm, AlarmItem.ETCO2, 0);
                    alarmForm.Text = "EtCO2 Alarm Control";
                }
            }
            else if (sender.Equals(_pbRrAlarm))
            {
                if (alarmForm == null || !alarmForm.Visible)
                {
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
            else if (sender.Equals(_pbDiaAlarm))
            {
                if (alarmForm == null || !alarmForm.Visible)
                {
                    alarmForm = new AlarmFrm(_mainForm, AlarmItem.DBP, 0);
                    alarmForm.Text = "Diastolic Alarm Control";
                }
            }
            else if (sender.Equals(_pbHrAlarm))
            {
                if (alarmForm == null || !alarmForm.Visible)
                {
                    alarmForm = new AlarmFrm(_mainForm, AlarmItem.HR, 0);
                    alarmForm.Text = "Heart Rate Alarm Control";
                }
            }
            else if (sender.Equals(_pbSpo2Alarm))
            {
                if (alarmForm == null || !alarmForm.Visible)
                {
                    alarmForm = new AlarmFrm(_mainForm, AlarmItem.SPO2, 0);
                    alarmForm.Text = "SpO2 Alarm Control";
                }
            }
            else if (sender.Equals(_pbSysAlarm))
            {
                if (alarmForm == null || !alarmForm.Visible)
                {
                    alarmForm = new AlarmFrm(_mainForm, AlarmItem.SBP, 0);
                    alarmForm.Text = "Systolic Alarm Control";
                }
            }
            else if (sender.Equals(_pbPpAlarm))
            {
                if (alarmForm == null || !alarmForm.Visible)
                {
                    alarmForm = new AlarmFrm(_mainForm, AlarmItem.PP, 0);
                    alarmForm.Text = "Pulse Pressure Alarm Control";
                }
            }
            else if (sender.Equals(_pbHrcAlarm))
            {
                if (alarmForm == null || !alarmForm.Visible)
                {
                    alarmForm = new AlarmFrm(_mainForm, AlarmItem.HRC, 1);
                    alarmForm.Text = "HRC Alarm Control";
                }
            }
            else if (sender.Equals(_pbHrvAlarm))
            {
                if (alarmForm == null || !alarmForm.Visible)
                {
                    alarmForm = new AlarmFrm(_mainForm, AlarmItem.HRV, 1);
                    alarmForm.Text = "HRV Alarm Control";
                }
            }
            else if (sender.Equals(_pbLsiAlarm))
            {
                if (alarmForm == null || !alarmForm.Visible)
                {
                    alarmForm = new AlarmFrm(_mainForm, AlarmItem.LSI, 0);
                    alarmForm.Text = "LSI Alarm Control";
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
            else if (sender.Equals(_pbSiAlarm))
            {
                if (alarmForm == null || !alarmForm.Visible)
                {
                    alarmForm = new AlarmFrm(_mainForm, AlarmItem.SI, 0);
                    alarmForm.Text = "SI Alarm Control";
                }
            }
        }
        #endregion
    }
}
