/*
 * Copies the working patient's readings into the panel's labels, taking RR and ETCO2 from the
 * dongle when one is active, and keeps the toolbar buttons and both scrollbars in step with the
 * patient record. It then rates each vital through the main form's alarm handler, stores the codes
 * in the _al* fields and colours icons and label groups from them. Separate routines rescale the
 * waveform graphs, draw the trend graphs into the off-screen bitmap _drawArea, derive trend arrows
 * from each graph's last ten points and mark LSI events along the bottom of the trend area. The
 * Draw overloads then blit that bitmap onto the client DC.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using TorvoTro.Properties;

namespace TorvoTro
{
    partial class VitalPanel : IPanelOptimized
    {
        /// <summary>
        /// Does nothing but suspend and resume layout when there is no working patient. The steps
        /// run in a fixed order: labels, then scrollbar limits and values, then DrawLsi (which
        /// reads _sbTrend.Value), then the partial blit of _rLsiList, and alarm checks last so
        /// colours match the text just written.
        /// </summary>
        public void UpdateValues()
        {

            // Paired with ResumeLayout(false) and PerformLayout at the end, so the many text
            // changes below cost one layout pass instead of one per label.
            SuspendLayout();

            if (_workingPatient != null)
            {
                _lblSpo2Val.Text = _workingPatient.SPO2;
                _lblTempVal.Text = _workingPatient.TEMP;
                _lblSiVal.Text = _workingPatient.SI;
                // This RR may be overwritten a few lines down, depending on whether a dongle is
                // active.
                _lblRrVal.Text = _workingPatient.RR;

                _lblMapVal.Text = _workingPatient.MAP;
                _lblSysVal.Text = _workingPatient.SYS;
                _lblDiaVal.Text = _workingPatient.DIA;

                _lblHrVal.Text = _workingPatient.HR;
                // The LSI value label always shows "--"; LSI events are shown only as markers and
                // text lines drawn by DrawLsi.
                _lblLsiVal.Text = "--" ;

                _lblGcsVal.Text = _workingPatient.GCS;
                _lblHfLfVal.Text = _workingPatient.HFLF;
                _lblLfVal.Text = _workingPatient.LF;
                _lblHfVal.Text = _workingPatient.HF;

                _lblHrcVal.Text = _workingPatient.HRC;
                _lblRadialVal.Text = _workingPatient.RADIAL;
                _lblRadialTime.Text = _workingPatient.RADIAL_TIME;
                _lblPpVal.Text = _workingPatient.PP;
                _lblFtsVal.Text = _workingPatient.FTS;
                _lblRtsVal.Text = _workingPatient.RTS;
                _lblMVal.Text = _workingPatient.GCS_M;
                _lblVVal.Text = _workingPatient.GCS_V;
                _lblEVal.Text = _workingPatient.GCS_E;
                _lblGcsTime.Text = _workingPatient.GCS_TIME;

                //Etco2
                if (_workingDongle == null || _workingDongle.status == 0)
                {
                    // With no dongle or a dongle status of 0, the patient record supplies RR and
                    // ETCO2. Any other status makes the dongle's values override, replacing the RR
                    // written above.
                    _lblEtco2Val.Text = _workingPatient.ETCO2;
                    _lblRrVal.Text = _workingPatient.RR;
                }
                else
                {
                    _lblRrVal.Text = _workingDongle.RR;
                    _lblEtco2Val.Text = _workingDongle.ETCO2;
                }

                // A taking_reading of 1 shows Stop and hides Take on the main form; every other
                // value does the reverse, so exactly one of the two is visible.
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

                // An hr_source of 1 labels the rate "HR"; any other source labels it "PR".
                if (_workingPatient.hr_source == 1)
                {
                    _lblHr.Text = "HR";
                }
                else
                {
                    _lblHr.Text = "PR";
                }

                // The "Pacemaker" text appears only when filter_ecg is 0. Any nonzero value blanks
                // the label.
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
                
                // An upload counts as in progress only when it is not complete and the patient is
                // not serial. While it is, printing is disabled and the "Uploading" label is
                // shown.
                if (!this._workingPatient.uploadComplete && !this._workingPatient.isSerial)
                {
                    this._mainForm.EnablePrintIcon(false);
                    this._lblUpload.Visible = true;
                    this._lblUpload.Text = "Uploading";
                }
                else 
                {
                    this._mainForm.EnablePrintIcon(true);
                    this._lblUpload.Visible = false;
                }

                if (!_workingPatient.uploadComplete && !_workingPatient.isSerial)
                {
                    // Under the same condition a trend redraw is requested on every update,
                    // because data is still arriving.
                    _updateTrendFromSb = true;
                }

                // Both limits come from data_sequence_number: the waveform maximum sits five below
                // it, and the trend maximum is rounded down to a multiple of ten. For example,
                // 1234 gives a waveform maximum of 1229 and a trend maximum of 1230.
                this._sbWaveform.Maximum = this._workingPatient.data_sequence_number - 5;
                this._sbWaveform.Minimum = 0;
                this._sbTrend.Maximum = _workingPatient.data_sequence_number -
                (_workingPatient.data_sequence_number % 10);
                this._sbTrend.Minimum = 0;
                // While the waveform timer is stopped, the thumb is pinned to the newest position.
                // While the timer runs, the current value is left unchanged.
                if (!_tmrWaveform.Enabled)
                {
                    this._sbWaveform.Value = this._sbWaveform.Maximum;
                }

                if (!_tmrTrend.Enabled)
                {
                    this._sbTrend.Value = this._sbTrend.Maximum;
                }

                // Any positive ecg_saturation shows "Saturation"; zero or a negative value blanks
                // the label.
                if (_workingPatient.ecg_saturation > 0)
                {
                    this._lblSaturation.Text = "Saturation";
                }
                else
                {
                    this._lblSaturation.Text = "";
                }

                if (_workingPatient.IS_PATIENT_PEEKING)
                {
                    // Toggles with the wall-clock second, so repeated calls make the peek
                    // indicator flash: at second 4 it is on, at second 5 off.
                    bool flashState = false;
                    if (DateTime.Now.Second % 2 == 0)
                    {
                        flashState = true;
                    }

                    FlashPeek(flashState);
                }
                else
                {
                    FlashPeek(false);
                }

                // Redraws the LSI markers into _drawArea, then copies only the _rLsiList rectangle
                // to the screen.
                DrawLsi();
                Draw(_rLsiList);
                UpdateControlLocations();
                CheckAlarmValues();
            }
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// HR, SpO2, SYS and DIA are rated together by one call; every other item is rated through
        /// CheckAlarm. The results land in the _al* fields that ProcessColorCodes reads.
        /// </summary>
        public void CheckAlarmValues()
        {
            this._mainForm._alarmHandler.AlarmFromRallenor(this._workingPatient, out this._alHr, out this._alSpo2, out this._alSys, out this._alDia);
            // Temperature is multiplied by ten before checking, e.g. 370 becomes 3700. The value
            // -1 is passed through unscaled so that it does not turn into -10.
            this._alTemp = this._mainForm._alarmHandler.CheckAlarm(AlarmItem.TEMPERATURE, _workingPatient.TEMP_VAL == -1 ? _workingPatient.TEMP_VAL : _workingPatient.TEMP_VAL*10);
            this._alSi = this._mainForm._alarmHandler.CheckAlarm(AlarmItem.SI, _workingPatient.SI_VAL);
            this._alLsi = 2; //No setting for this, so this will never ring right now.
            this._alPp = this._mainForm._alarmHandler.CheckAlarm(AlarmItem.PP, _workingPatient.PP_VAL);
            this._alHrc = this._mainForm._alarmHandler.CheckAlarm(AlarmItem.HRC, _workingPatient.HRC_VAL);
            this._alHrv = this._mainForm._alarmHandler.CheckAlarm(AlarmItem.HRV, _workingPatient.HFLF_VAL);
            this._alGcs = this._mainForm._alarmHandler.CheckAlarm(AlarmItem.GCS, _workingPatient.GCS_VAL);
            this._alRts = this._mainForm._alarmHandler.CheckAlarm(AlarmItem.RTS, _workingPatient.RTS_VAL);
            this._alFts = this._mainForm._alarmHandler.CheckAlarm(AlarmItem.FTS,  _workingPatient.FTS_VAL);
            this._alRadial = this._mainForm._alarmHandler.CheckAlarm(AlarmItem.RADIAL,  _workingPatient.RADIAL_VAL);
            // Uses the same dongle-or-patient choice as UpdateValues, so the alarm colour always
            // matches the number shown.
            if (_workingDongle == null || _workingDongle.status == 0)
            {
                this._alRr = this._mainForm._alarmHandler.CheckAlarm(AlarmItem.RR, _workingPatient.RR_VAL);
                this._alEtco2 = this._mainForm._alarmHandler.CheckAlarm(AlarmItem.ETCO2, _workingPatient.ETCO2_VAL);
            }
            else
            {
                this._alRr = this._mainForm._alarmHandler.CheckAlarm(AlarmItem.RR, _workingDongle.RR_VAL);
                this._alEtco2 = this._mainForm._alarmHandler.CheckAlarm(AlarmItem.ETCO2, _workingDongle.ETCO2_VAL);
            }

            // The NIBP group takes the larger of the two codes, e.g. SYS 3 and DIA 2 give 3.
            this._alNibp = Math.Max(this._alSys, this._alDia);

            ProcessColorCodes();

        }

        /// <summary>
        /// Calls SetAlarmIcon once per display group. Groups passed a null picture box get only a
        /// text colour. isSilent is false in every call here, so the silent alarm5 image is chosen
        /// only for code 4.
        /// </summary>
        public void ProcessColorCodes()
        {
            SetAlarmIcon(_pbSpo2Alarm, _alSpo2, new Control[] { _lblSpo2, _lblSpo2Val }, false);
            SetAlarmIcon(_pbHrAlarm, _alHr, new Control[] { _lblHr, _lblHrVal, _lblHrUnits }, false);
            SetAlarmIcon(_pbSysAlarm, _alSys, new Control[] { _lblSysVal }, false);
            SetAlarmIcon(_pbDiaAlarm, _alDia, new Control[] { _lblDiaVal }, false);
            SetAlarmIcon(null, _alNibp, new Control[] { _lblNibp, _lblNibpUnits }, false);
            SetAlarmIcon(_pbRrAlarm, _alRr, new Control[] { _lblRr, _lblRrVal, _lblRrUnits }, false);
            SetAlarmIcon(_pbEtco2Alarm, _alEtco2, new Control[] { _lblEtco2, _lblEtco2Val, _lblEtco2Units }, false);
            SetAlarmIcon(_pbTempAlarm, _alTemp, new Control[] { _lblTemp, _lblTempUnits, _lblTempVal }, false);
            SetAlarmIcon(_pbSiAlarm, _alSi, new Control[] { _lblSi, _lblSiVal }, false);
            SetAlarmIcon(_pbLsiAlarm, _alLsi, new Control[] { _lblLsi, _lblLsiVal }, false);
            SetAlarmIcon(_pbHrcAlarm, _alHrc, new Control[] { _lblHrc, _lblHrcVal }, false);
            SetAlarmIcon(_pbPpAlarm, _alPp, new Control[] { _lblPp, _lblPpVal }, false);
            SetAlarmIcon(_pbHrvAlarm, _alHrv, new Control[] { _lblHrv, _lblLfHf, _lblLf, _lblLfHfLow, _lblHf, _lblHfVal,_lblHfLfVal, _lblLfVal }, false);
            SetAlarmIcon(null, _alNibp, new Control[] { _lblNibp, _lblNibpUnits }, false);
            SetAlarmIcon(null, _alGcs, new Control[] { _lblGcs, _lblGcsTime, _lblGcsVal, _lblM, _lblMVal, _lblV, _lblVVal, _lblE, _lblEVal }, false);
            SetAlarmIcon(null, _alFts, new Control[] { _lblFts, _lblFtsVal }, false);
            SetAlarmIcon(null, _alRts, new Control[] { _lblRts, _lblRtsVal }, false);
            SetAlarmIcon(null, _alPp, new Control[] { _lblPp, _lblPpVal }, false);
            SetAlarmIcon(null, _alRadial, new Control[] { _lblRadial, _lblRadialTime, _lblRadialVal }, false);
            SetAlarmIcon(_pbGcsAlarm, _alGcs, new Control[] { _lblGcs, _lblGcsTime, _lblGcsVal, _lblM, _lblMVal, _lblV, _lblVVal, _lblE, _lblEVal }, false);
        }

        /// <summary>
        /// Code 1 shows the alarm image with lime text. Code 2 shows alarm2 with yellow text, and
        /// code 3 shows alarm3 with red text. Code 4 shows alarm5 with lime text, and any other
        /// code, including 0, shows alarm2 with lime text. isSilent swaps the icon for codes 1–3
        /// only and never changes the colour. Every control in colors receives the colour, so
        /// colors must not be null.
        /// </summary>
        public void SetAlarmIcon(PictureBox pb, int code, Control[] colors, bool isSilent)
        {
            // Lime is the default, so only codes 2 and 3 change the text colour.
            Color foreColor = Color.Lime;

            if (code == 1)
            {
                if (pb != null)
                {
                    pb.Image = (isSilent ? Resources.alarm5 : Resources.alarm);
                }
            }
            else if (code == 2)
            {
                if (pb != null)
                {
                    pb.Image = (isSilent ? Resources.alarm5 : Resources.alarm2);
                }
                foreColor = Color.Yellow;
            }
            else if (code == 3)
            {
                if (pb != null)
                {
                    pb.Image = (isSilent ? Resources.alarm5 : Resources.alarm3);
                }
                foreColor = Color.Red;
            }
            else if (code == 4)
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

            for (int i = 0; i < colors.Length; i++)
            {
                colors[i].ForeColor = foreColor;
            }

        }

        public void UpdateBackground(Image bg)
        {
                
        }

        public void UpdateWaveforms(bool updateLag)
        {
            long initialTicks;
            initialTicks = DateTime.Now.Ticks;
            // With gridlines on, the ECG graph does not clear its own background. With gridlines
            // off, it does.
            if (_bGridlines)
            {
                this._gEcg.SetAutoClearBg(false);
            }
            else
            {
                this._gEcg.SetAutoClearBg(true);
            }

            // The ECG graph is always scaled over the full _rEcg rectangle; unlike pleth and resp,
            // it gets no SetMinMax.
            this._gEcg.SetLocation(_rEcg);
            this._gEcg.ScaleGraph();

            if (!_bFullScale)
            {
                // Outside full-scale mode the ECG is moved, after scaling, into the lower three
                // fifths of _rEcg. For example, top 100 and height 250 become top 200 and height
                // 150.
                Rectangle r = new Rectangle(_rEcg.Left, _rEcg.Top + _rEcg.Height * 2 / 5, _rEcg.Width, _rEcg.Height * 3 / 5);
                _gEcg.SetLocation(r);
            }

            this._gPleth.SetLocation(_rPleth);
            this._gPleth.SetMinMax();
            this._gPleth.ScaleGraph();

            this._gResp.SetLocation(_rResp);
            this._gResp.SetMinMax();
            this._gResp.ScaleGraph();

            initialTicks = DateTime.Now.Ticks - initialTicks;

        }

        /// <summary>
        /// Returns "--" for the value -1, when there is no patient, or for any type other than 1.
        /// Type 1 divides by a constant chosen by ecg_gain_control and rounds to a whole number.
        /// For example, 573 with gain control 1 gives 573 / 57.288 ≈ 10.002, shown as "10"; with
        /// any other gain it gives 573 / 260.4 ≈ 2.2, shown as "2".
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
                    return String.Format("{0:0}", value / 57.288f);
                }
                else
                {
                    return String.Format("{0:0}", value / 260.4f);
                }
            }

            return "--";
        }

        /// <summary>
        /// Each trend graph is first located, ranged and scaled. All eight are then drawn into
        /// _drawArea, and only after that are axis labels read back from them. The trend arrows and
        /// LSI markers follow, on top of the freshly drawn trends.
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

            _gEtco2.SetLocation(_rEtco2);
            _gEtco2.SetMinMax();
            _gEtco2.ScaleGraph();

            _gTemp.SetLocation(_rTemp);
            _gTemp.SetMinMax();
            _gTemp.ScaleGraph();

            _gSi.SetLocation(_rSi);
            _gSi.SetMinMax();
            _gSi.ScaleGraph();

            _gLsi.SetLocation(_rLsi);
            _gLsi.SetMinMax();
            _gLsi.ScaleGraph();

            _gSpo2.Draw(_drawArea);
            _gHr.Draw(_drawArea);
            _gRr.Draw(_drawArea);
            _gNibp.Draw(_drawArea);
            _gTemp.Draw(_drawArea);
            _gSi.Draw(_drawArea);
            _gLsi.Draw(_drawArea);
            _gEtco2.Draw(_drawArea);

            _lblSpo2High.Text = _gSpo2.MAX_AXIS;
            _lblSpo2Low.Text = _gSpo2.MIN_AXIS;
            _lblNibpHigh.Text = _gNibp.MAX_AXIS;
            _lblNibpLow.Text = _gNibp.MIN_AXIS;
            _lblRrHigh.Text = _gRr.MAX_AXIS;
            _lblRrLow.Text = _gRr.MIN_AXIS;
            _lblEtco2High.Text = _gEtco2.MAX_AXIS;
            _lblEtco2Low.Text = _gEtco2.MIN_AXIS;
            // SI and temperature axis values are divided by 100 for display, e.g. 250 shows as
            // "2.5". A "--" axis is passed through as text.
            _lblSiHigh.Text = _gSi.MAX_AXIS == "--" ? _gSi.MAX_AXIS : ((float)_gSi.MAX_AXIS_VAL / 100d).ToString();
            _lblSiLow.Text = _gSi.MIN_AXIS == "--" ? _gSi.MIN_AXIS : ((float)_gSi.MIN_AXIS_VAL / 100f).ToString();
            _lblTempHigh.Text = _gTemp.MAX_AXIS == "--" ? _gTemp.MAX_AXIS : ((float)_gTemp.MAX_AXIS_VAL / 100d).ToString();
            _lblTempLow.Text = _gTemp.MIN_AXIS == "--" ? _gTemp.MIN_AXIS : ((float)_gTemp.MIN_AXIS_VAL / 100d).ToString();
            // LSI axis values are shown unscaled, converted through float.
            _lblLsiHigh.Text = _gLsi.MAX_AXIS == "--" ? _gLsi.MAX_AXIS : ((float)_gLsi.MAX_AXIS_VAL).ToString();
            _lblLsiLow.Text = _gLsi.MIN_AXIS == "--" ? _gLsi.MIN_AXIS : ((float)_gLsi.MIN_AXIS_VAL).ToString();
            _lblHrHigh.Text = _gHr.MAX_AXIS;
            _lblHrLow.Text = _gHr.MIN_AXIS;


            //Update Trend Slider Labels.
            _lblTrend10.Text = ((_sbTrend.Maximum - (_sbTrend.Value - 600)) / 60).ToString();
            // Each of these three labels shows minutes: (Maximum − (Value − offset)) / 60, using
            // integer division. With Maximum and Value both 3000, they read 10, 20 and 30. With
            // Value 1800, they read 30, 40 and 50.
            _lblTrend20.Text = ((_sbTrend.Maximum - (_sbTrend.Value - 1200)) / 60).ToString();
            _lblTrend30.Text = ((_sbTrend.Maximum - (_sbTrend.Value - 1800)) / 60).ToString();

            UpdateTrendArrows();
            DrawLsi();

            // Sets _updateBackground to true; this file never reads the flag.
            _updateBackground = true;

        }

        /// <summary>
        /// Copies the last ten samples of each graph's _graphData into one reused buffer and passes
        /// them to _trendLogic with the same two extra arguments. Each buffer is consumed before
        /// the next copy overwrites it. Every _graphData needs at least ten entries, or Array.Copy
        /// throws. All eight trends are computed before any arrow image is set.
        /// </summary>
        public void UpdateTrendArrows()
        {
            double[] dataArray = new double[10];
            Array.Copy(_gSpo2._graphData, _gSpo2._graphData.Length - 10, dataArray, 0, 10);
            _arSpo2 = _trendLogic.CalculateTrend(dataArray, 3.0f, -1);

            Array.Copy(_gHr._graphData, _gHr._graphData.Length - 10, dataArray, 0, 10);
            _arHr = _trendLogic.CalculateTrend(dataArray, 3.0f, -1);

            Array.Copy(_gNibp._graphData, _gNibp._graphData.Length - 10, dataArray, 0, 10);
            _arNibp = _trendLogic.CalculateTrend(dataArray, 3.0f, -1);

            Array.Copy(_gRr._graphData, _gRr._graphData.Length - 10, dataArray, 0, 10);
            _arRr = _trendLogic.CalculateTrend(dataArray, 3.0f, -1);

            Array.Copy(_gEtco2._graphData, _gEtco2._graphData.Length - 10, dataArray, 0, 10);
            _arEtco2 = _trendLogic.CalculateTrend(dataArray, 3.0f, -1);

            Array.Copy(_gTemp._graphData, _gTemp._graphData.Length - 10, dataArray, 0, 10);
            _arTemp = _trendLogic.CalculateTrend(dataArray, 3.0f, -1);

            Array.Copy(_gSi._graphData, _gSi._graphData.Length - 10, dataArray, 0, 10);
            _arSi = _trendLogic.CalculateTrend(dataArray, 3.0f, -1);

            Array.Copy(_gLsi._graphData, _gLsi._graphData.Length - 10, dataArray, 0, 10);
            _arLsi = _trendLogic.CalculateTrend(dataArray, 3.0f, -1);

            SetTrendArrow(_arSpo2, _pbSpo2Arrow);
            SetTrendArrow(_arHr, _pbHrArrow);
            SetTrendArrow(_arNibp, _pbNibpArrow);
            SetTrendArrow(_arRr, _pbRrArrow);
            SetTrendArrow(_arEtco2, _pbEtco2Arrow);
            SetTrendArrow(_arTemp, _pbTempArrow);
            SetTrendArrow(_arSi, _pbSiArrow);
            SetTrendArrow(_arLsi, _pbLsiArrow);
        }

        /// <summary>
        /// Trend 0 clears the arrow, 1 shows au, 2 shows ad and 3 shows ar. Any other value leaves
        /// the previous image in place.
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

        /// <summary>
        /// Shared handler for both scrollbars, told apart by sender. The waveform flag is set only
        /// while the waveform timer runs. The trend flag is set whenever a patient exists.
        /// </summary>
        private void WaveformGraphingHandling(object sender, EventArgs e)
        {
            if (_sbWaveform.Equals(sender))
            {
                if (_workingPatient != null)
                {
                    if (_tmrWaveform.Enabled)
                    {
                        _updateWaveformFromSb = true;
                    }
                }
            }

            else if (_sbTrend.Equals(sender))
            {
                if (_workingPatient != null)
                {
                    _updateTrendFromSb = true;
                }
            }
        }

        /// <summary>
        /// Copies the whole _drawArea to the client DC at the origin. It relies on pSource already
        /// holding a memory DC, since none is created here.
        /// </summary>
        private void Draw()
        {
            if (_clientDC != null && _drawArea != null)
            {
                if (_drawArea.Size.Height > 0)
                {
                    pTarget = _clientDC.GetHdc();

                    // GetHbitmap makes a new GDI bitmap on every call. Selecting the original back
                    // returns that bitmap as pNew, so it can be deleted; skipping the delete would
                    // leave one GDI bitmap behind per call.
                    pOrig = Win32Support.SelectObject(pSource, _drawArea.GetHbitmap());
                    Win32Support.BitBlt(pTarget, 0, 0, _drawArea.Width, _drawArea.Height, pSource, 0, 0, Win32Support.TernaryRasterOperations.SRCCOPY);
                    pNew = Win32Support.SelectObject(pSource, pOrig);
                    Win32Support.DeleteObject(pNew);
                    _clientDC.ReleaseHdc(pTarget);
                }
            }
        }

        /// <summary>
        /// Like Draw(), but it creates and frees its own compatible DC and copies only rect, at the
        /// same coordinates in source and destination.
        /// </summary>
        private void Draw(Rectangle rect)
        {
            if (_clientDC != null && _drawArea != null)
            {
                if (_drawArea.Size.Height > 0)
                {
                    IntPtr hdDest;
                    IntPtr hdSrc;
                    IntPtr hOld;
                    IntPtr hNew;

                    hdDest = _clientDC.GetHdc();
                    hdSrc = Win32Support.CreateCompatibleDC(hdDest);
                    hOld = Win32Support.SelectObject(hdSrc, _drawArea.GetHbitmap());
                    Win32Support.BitBlt(hdDest, rect.Left, rect.Top, rect.Width, rect.Height, hdSrc, rect.Left, rect.Top, Win32Support.TernaryRasterOperations.SRCCOPY);

                    // The original object is selected back first because GDI cannot delete a
                    // bitmap that is still selected into a DC. The temporary DC is deleted next,
                    // and the client HDC is released last.
                    hNew = Win32Support.SelectObject(hdSrc, hOld);
                    Win32Support.DeleteObject(hNew);
                    Win32Support.DeleteDC(hdSrc);
                    _clientDC.ReleaseHdc(hdDest);
                }
            }
        }

        /// <summary>
        /// Marks LSI records on a 30-minute window whose end follows the trend slider. The loop
        /// walks records from index 9 down to 0 and skips those whose LSIID is 255. It stores a hit
        /// rectangle per record in _lsiRects, zero-sized when the record is not placed. The first
        /// two records inside the window are also written as text lines.
        /// </summary>
        private void DrawLsi()
        {
            int countLsi = 0;
            int startTimeSec;
            int endTimeSec;
            int recordTimeSec;
            int xPos, yPos;
            Graphics tempGraph = Graphics.FromImage(_drawArea);
            int yOffset = 0;

            int picCount = 0;

            //Minus the 30 minute mark on last LSI, then add the 10 on "End" for real 30 minutes in.
            startTimeSec = _sbTrend.Value + 10;
            String lsi1 = null;
            String lsi2 = null;

            // Drawing is clipped to the trend area. The bottom 21-pixel strip is blacked out
            // first, so old markers vanish before the new ones are drawn.
            tempGraph.SetClip(_trendRect);
            tempGraph.FillRectangle(Brushes.Black, new Rectangle(_trendRect.Left, _trendRect.Bottom - 21, _trendRect.Width, 21));

            // With a slider value of 3000, startTimeSec is 3010 and endTimeSec is 1200. Values of
            // 1790 or less give startTimeSec at most 1800 and an endTimeSec of 0.
            if (startTimeSec > 1800)
            {
                endTimeSec = startTimeSec - 1810;
            }
            else
            {
                endTimeSec = 0;
            }

            for (int i = 9; i >= 0; i--)
            {
                _lsiRects[i] = new Rectangle(0, 0, 0, 0);

                if (_workingPatient != null)
                {

                    if (_workingPatient.lsi_record[i].LSIID != 255)
                    {
                        recordTimeSec = _workingPatient.lsi_record[i].DSN;
                        // A record gets a hit rectangle when its DSN is below startTimeSec + 10. A
                        // dot is drawn only when the DSN lies strictly between endTimeSec and
                        // startTimeSec.
                        if (recordTimeSec < startTimeSec + 10)
                        {
                            countLsi++;

                            // Maps elapsed seconds onto the area's width minus 20 pixels, across
                            // 1800 seconds. For example, Right 600, Width 520, start 1810 and DSN
                            // 910 give 600 − 900·500/1800 − 10 = 340.
                            xPos = _trendRect.Right - ((startTimeSec - recordTimeSec) * (_trendRect.Width - 20)) / (30 * 60) - 10;
                            yPos = _trendRect.Bottom - 20;

                            _lsiRects[i] = new Rectangle(xPos, yPos, 10, 10);

                            if (recordTimeSec < startTimeSec && recordTimeSec > endTimeSec)
                            {
                                tempGraph.FillEllipse(Brushes.Yellow, new Rectangle(xPos, yPos, 10, 10));

                                if (picCount < 2)
                                {
                                    picCount++;

                                    // Each of the first two dots in the window gets a wedge just
                                    // below it and a text line. As the loop counts down, the
                                    // earlier pick moves to lsi2. Picks at indices 9 then 4 leave
                                    // lsi1 as "5) …" and lsi2 as "10) …".
                                    tempGraph.FillPie(Brushes.Yellow, new Rectangle(xPos, yPos + 5, 10, 10), 45, 90);
                                    lsi2 = lsi1;
                                    lsi1 =
                                        String.Format("{0}) {1:hh:mm:ss} {2}",
                                        i + 1,
                                        _workingPatient.lsi_record[i].TIMESTAMP,
                                        _workingPatient.lsi_record[i].GetStringById(_workingPatient.lsi_record[i].LSIID));

                                }
                            }



                        }
                    }
                }
            }

            // Labels are blanked when fewer than two dots fell in the window, so stale text never
            // remains.
            if (lsi1 != null)
            {
                _lblLsi1.Text = lsi1;
            }
            else
            {
                _lblLsi1.Text = "";
            }

            if (lsi2 != null)
            {
                _lblLsi2.Text = lsi2;
            }
            else
            {
                _lblLsi2.Text = "";
            }

            // Frees the Graphics created from _drawArea at the start of the method.
            tempGraph.Dispose();
        }

    }
}
