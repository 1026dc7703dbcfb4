/*
 * Draws the static parts of a vital-signs panel into the off-screen bitmap _drawArea, and handles
 * the panel's layout, reset, option changes and clicks. OnResize computes every layout rectangle
 * that DrawBackground, DrawGridlines and FlashPeek later draw into, so it must run before them.
 * Each drawing method opens its own Graphics on _drawArea and disposes it when done. OnPaint,
 * UpdateGraphOptions and ResetDisplay do not repaint the background directly; they set
 * _updateBackground instead. ResetDisplay returns labels, graphs and the _al fields to their empty
 * starting values.
 */
namespace TorvoTro
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    

	partial class VitalPanel : IPanelOptimized
	{
        #region DrawBackground
        /// <summary>
        /// Paints hatched bands between the trend rows, dashed and gold guide lines, blue dividers
        /// around the center and lower-right vitals, ECG scale ticks, the zero-line marker and, if
        /// enabled, the ECG grid. It uses the rectangles from OnResize as they stand, so it must be
        /// called again after each resize.
        /// </summary>
        public void DrawBackground()
        {
            Rectangle tempRect;
            Graphics offScreen = Graphics.FromImage(_drawArea);
            //Trendbackground lines
            HatchBrush trendbg1 = new HatchBrush(HatchStyle.LightDownwardDiagonal, Color.FromArgb(50,50,50));
            // Each band spans from one row's bottom to the next row's top, so the hatch shows only
            // in the gaps. With OnResize's percentages, SpO2 covers 1% to 9% of the trend height
            // and HR starts at 11%, giving a band of about 2%.
            tempRect = new Rectangle(_trendRect.Left, _rSpo2.Bottom, _trendRect.Width, _rHr.Top - _rSpo2.Bottom);
            offScreen.FillRectangle(trendbg1, tempRect);
            tempRect = new Rectangle(_trendRect.Left, _rHr.Bottom, _trendRect.Width, _rNibp.Top - _rHr.Bottom);
            offScreen.FillRectangle(trendbg1, tempRect);
            tempRect = new Rectangle(_trendRect.Left, _rNibp.Bottom, _trendRect.Width, _rRr.Top - _rNibp.Bottom);
            offScreen.FillRectangle(trendbg1, tempRect);
            tempRect = new Rectangle(_trendRect.Left, _rRr.Bottom, _trendRect.Width, _rEtco2.Top - _rRr.Bottom);
            offScreen.FillRectangle(trendbg1, tempRect);
            tempRect = new Rectangle(_trendRect.Left, _rEtco2.Bottom, _trendRect.Width, _rTemp.Top - _rEtco2.Bottom);
            offScreen.FillRectangle(trendbg1, tempRect);
            tempRect = new Rectangle(_trendRect.Left, _rTemp.Bottom, _trendRect.Width, _rSi.Top - _rTemp.Bottom);
            offScreen.FillRectangle(trendbg1, tempRect);
            tempRect = new Rectangle(_trendRect.Left, _rSi.Bottom, _trendRect.Width, _rLsi.Top - _rSi.Bottom );
            offScreen.FillRectangle(trendbg1, tempRect);
            //Dispose Resources
            trendbg1.Dispose();

            //Trendgraph lines
            Pen trendPen = new Pen(Color.FromArgb(50,50,50));
            trendPen.DashStyle = DashStyle.Dash;
            // Dashed verticals at one third and two thirds of the trend width, using integer
            // division: a width of 300 puts them 100 and 200 pixels from the left.
            offScreen.DrawLine(trendPen, new Point(_trendRect.Left + _trendRect.Width / 3, _trendRect.Top), new Point(_trendRect.Left + _trendRect.Width / 3, _trendRect.Bottom));
            offScreen.DrawLine(trendPen, new Point(_trendRect.Left + (_trendRect.Width * 2) / 3, _trendRect.Top), new Point(_trendRect.Left + (_trendRect.Width * 2) / 3, _trendRect.Bottom));
            //Dispose
            trendPen.Dispose();

            Pen trendPen2 = new Pen(Color.Gold);
            trendPen2.DashStyle = DashStyle.Dash;
            offScreen.DrawLine(trendPen2, new Point(_trendRect.Right, _trendRect.Top), new Point(_trendRect.Right, _trendRect.Bottom));
            // Rectangle.Right is one past the last pixel, so the minus 1 keeps this line on the
            // arrow column's last pixel column.
            offScreen.DrawLine(trendPen2, new Point(_rArrowTrends.Right - 1, _trendRect.Top), new Point(_rArrowTrends.Right - 1, _trendRect.Bottom));
            //Dispose
            trendPen2.Dispose();


            //Center and lower right vitals
            Pen divLines = new Pen(Color.FromArgb(0, 0, 80), 2);

            offScreen.DrawLine(divLines, new Point(_rCenterVitals.Left, _rSpo2.Top), new Point(_rCenterVitals.Right, _rSpo2.Top));
            offScreen.DrawLine(divLines, new Point(_rCenterVitals.Left, _rHr.Top), new Point(_rCenterVitals.Right, _rHr.Top));
            offScreen.DrawLine(divLines, new Point(_rCenterVitals.Left, _rRr.Top), new Point(_rCenterVitals.Right, _rRr.Top));
            offScreen.DrawLine(divLines, new Point(_rCenterVitals.Left, _rNibp.Top), new Point(_rCenterVitals.Right, _rNibp.Top));
            offScreen.DrawLine(divLines, new Point(_rCenterVitals.Left, _rEtco2.Top), new Point(_rCenterVitals.Right, _rEtco2.Top));
            offScreen.DrawLine(divLines, new Point(_rCenterVitals.Left, _rSi.Top), new Point(_rCenterVitals.Right, _rSi.Top));
            offScreen.DrawLine(divLines, new Point(_rCenterVitals.Left, _rTemp.Top), new Point(_rCenterVitals.Right, _rTemp.Top));
            offScreen.DrawLine(divLines, new Point(_rCenterVitals.Left, _rLsi.Top), new Point(_rCenterVitals.Right, _rLsi.Top));
            offScreen.DrawLine(divLines, new Point(_rCenterVitals.Left, _rCenterVitals.Bottom), new Point(_rCenterVitals.Right, _rCenterVitals.Bottom));
            offScreen.DrawLine(divLines, new Point(_rCenterVitals.Right, _rSpo2.Top), new Point(_rCenterVitals.Right, _rLsi.Bottom));


            // Lower-right grid: one line under the top row and a line at the left of each quarter
            // cell. The Radial divider stops at _rRadial.Bottom because _rGcs spans the first two
            // quarters of the bottom row.
            offScreen.DrawLine(divLines, new Point(_rLowRightVitals.Left, _rPp.Bottom), new Point(_rLowRightVitals.Right, _rPp.Bottom));
            offScreen.DrawLine(divLines, new Point(_rPp.Left, _rPp.Top), new Point(_rPp.Left, _rGcs.Bottom));
            offScreen.DrawLine(divLines, new Point(_rHrc.Left, _rPp.Top), new Point(_rHrc.Left, _rGcs.Bottom));
            offScreen.DrawLine(divLines, new Point(_rRadial.Left, _rPp.Top), new Point(_rRadial.Left, _rRadial.Bottom));
            offScreen.DrawLine(divLines, new Point(_rHrv.Left, _rPp.Top), new Point(_rHrv.Left, _rGcs.Bottom));
            //Dispose
            divLines.Dispose();

            Pen waveformFullScalePen = new Pen(Color.White, 2);
            // Height / 5 is integer division that happens before the result becomes a float, so
            // the remainder is dropped: a height of 203 gives 40. scaleMarkPixel works the same
            // way.
            float waveformPixel = _rEcg.Height / 5;
            float scaleMarkPixel = _rEcg.Width / 5;
            // Blacks out the 10-pixel strip left of _rEcg so that ticks and the marker triangle
            // from an earlier draw are erased before they are redrawn.
            offScreen.FillRectangle(Brushes.Black, new Rectangle(_rEcg.Left - 10, _rEcg.Top, 10, _rEcg.Height));

            // The ticks at the top and at the first fifth appear only in full scale. The ticks at
            // 2/5, 3/5, 4/5 and the bottom are drawn every time.
            if (_bFullScale == true)
            {
                offScreen.DrawLine(waveformFullScalePen, new Point(_rEcg.Left - 5, _rEcg.Top), new Point(_rEcg.Left, _rEcg.Top));
                offScreen.DrawLine(waveformFullScalePen, new Point(_rEcg.Left - 5, (int)(_rEcg.Top + waveformPixel*1)), new Point(_rEcg.Left, (int)(_rEcg.Top + waveformPixel * 1)));

            }
            offScreen.DrawLine(waveformFullScalePen, new Point(_rEcg.Left - 5, (int)(_rEcg.Top + waveformPixel*2)), new Point(_rEcg.Left, (int)(_rEcg.Top + waveformPixel * 2)));
            offScreen.DrawLine(waveformFullScalePen, new Point(_rEcg.Left - 5, (int)(_rEcg.Top + waveformPixel * 3)), new Point(_rEcg.Left, (int)(_rEcg.Top + waveformPixel * 3)));
            offScreen.DrawLine(waveformFullScalePen, new Point(_rEcg.Left - 5, (int)(_rEcg.Top + waveformPixel * 4)), new Point(_rEcg.Left, (int)(_rEcg.Top + waveformPixel * 4)));
            offScreen.DrawLine(waveformFullScalePen, new Point(_rEcg.Left - 5, (int)(_rEcg.Bottom)), new Point(_rEcg.Left, (int)(_rEcg.Bottom)));

            // Ticks under the ECG: the left and right ends are always drawn, and the four interior
            // fifths only with full sweep, which matches the "1s/div" label.
            offScreen.DrawLine(waveformFullScalePen, new Point(_rEcg.Left, _rEcg.Bottom), new Point(_rEcg.Left, _rEcg.Bottom + 5));
            if (_bFullSweep == true)
            {
                offScreen.DrawLine(waveformFullScalePen, new Point((int)(_rEcg.Left + scaleMarkPixel * 1), _rEcg.Bottom), new Point((int)(_rEcg.Left + scaleMarkPixel * 1), _rEcg.Bottom + 5));
                offScreen.DrawLine(waveformFullScalePen, new Point((int)(_rEcg.Left + scaleMarkPixel * 2), _rEcg.Bottom), new Point((int)(_rEcg.Left + scaleMarkPixel * 2), _rEcg.Bottom + 5));
                offScreen.DrawLine(waveformFullScalePen, new Point((int)(_rEcg.Left + scaleMarkPixel * 3), _rEcg.Bottom), new Point((int)(_rEcg.Left + scaleMarkPixel * 3), _rEcg.Bottom + 5));
                offScreen.DrawLine(waveformFullScalePen, new Point((int)(_rEcg.Left + scaleMarkPixel * 4), _rEcg.Bottom),  new Point((int)(_rEcg.Left + scaleMarkPixel * 4), _rEcg.Bottom + 5));
            }
            offScreen.DrawLine(waveformFullScalePen, new Point(_rEcg.Right, _rEcg.Bottom), new Point(_rEcg.Right, _rEcg.Bottom + 5));


            //ECG Zero Line Selector
            if (_zeroLine == 20)
            {
                offScreen.FillPolygon(Brushes.White, new Point[]{ 
                    new Point(_rEcg.Left -10, (int)(_rEcg.Top + waveformPixel*4) - 4),
                    new Point(_rEcg.Left -10 , (int)(_rEcg.Top + waveformPixel*4 ) + 4),
                    new Point(_rEcg.Left -5, (int)(_rEcg.Top + waveformPixel*4 ))
                });
            }
            else if ( _zeroLine == 50)
            {
                // The middle marker is shifted up 2 pixels, so its tip sits 2 pixels above the
                // exact half: Top 100 and Height 200 give a tip at y 198.
                offScreen.FillPolygon(Brushes.White, new Point[]{ 
                    new Point(_rEcg.Left -10, (int)(_rEcg.Top + _rEcg.Height*50 / 100 ) - 6),
                    new Point(_rEcg.Left -10 , (int)(_rEcg.Top + _rEcg.Height*50 / 100 ) + 2),
                    new Point(_rEcg.Left -5, (int)(_rEcg.Top + _rEcg.Height*50 / 100 ) - 2)
                });
            }
            else if ( _zeroLine == 80)
            {
                offScreen.FillPolygon(Brushes.White, new Point[]{ 
                    new Point(_rEcg.Left -10,(int)(_rEcg.Top + waveformPixel*1) - 4),
                    new Point(_rEcg.Left -10,(int)(_rEcg.Top + waveformPixel*1) + 4),
                    new Point(_rEcg.Left -5 ,(int)(_rEcg.Top + waveformPixel*1))
                });
            }
            //Dispose
            waveformFullScalePen.Dispose();

            //Draws grid lines
            Pen grid = new Pen(Color.DarkGreen, (float)0.5);
            // The grid is 125 columns by 50 rows. Every 25th vertical and every 10th horizontal is
            // drawn thick, which gives 5 by 5 major divisions that line up with the fifth-based
            // scale ticks. The clip keeps the lines inside _rEcg.
            float gridPixelHeight = (float)_rEcg.Height / 50;
            float gridPixelWidth = (float)_rEcg.Width / 125;
            offScreen.SetClip(_rEcg);
            
            if (_bGridlines == true)
            {
                // Both loops include their upper bound, so the first and last grid lines fall on
                // the rectangle's edges.
                for (int i = 0; i <= 125; i++)
                {
                    if (i % 25 == 0)
                    {
                        // The one pen is widened for a major line and then set back to 0.5, so the
                        // minor lines that follow stay thin.
                        grid.Width = 2;
                        offScreen.DrawLine(grid, new Point(_rEcg.Left + (int)(gridPixelWidth * i), _rEcg.Top), new Point(_rEcg.Left + (int)(gridPixelWidth * i), _rEcg.Bottom));
                        grid.Width = (float)0.5;
                    }
                    else
                        offScreen.DrawLine(grid, new Point(_rEcg.Left + (int)(gridPixelWidth * i), _rEcg.Top), new Point(_rEcg.Left + (int)(gridPixelWidth * i), _rEcg.Bottom));
                }
                for (int i = 0; i <= 50; i++)
                {

                    if (i % 10 == 0)
                    {
                        grid.Width = 2;
                        offScreen.DrawLine(grid, new Point(_rEcg.Left, _rEcg.Top + (int)(gridPixelHeight * i)), new Point(_rEcg.Right, _rEcg.Top + (int)(gridPixelHeight * i)));
                        grid.Width = (float)0.5;
                    }
                    else
                        offScreen.DrawLine(grid, new Point(_rEcg.Left, _rEcg.Top + (int)(gridPixelHeight * i)), new Point(_rEcg.Right, _rEcg.Top + (int)(gridPixelHeight * i)));
                }
                
            }
            //Dispose
            grid.Dispose();

            offScreen.Dispose();
		}
        #endregion DrawBackground

        #region DrawGridlines
        /// <summary>
        /// Redraws ECG grid lines. When percent is -1 it first blacks out _rEcg and then redraws
        /// the whole grid. Otherwise it redraws only a narrow strip starting at that fraction of
        /// the width. The black fill happens even when _bGridlines is off, and the grid lines are
        /// drawn only when it is on.
        /// </summary>
        public void DrawGridlines(float percent)
        {
            Graphics offScreen = Graphics.FromImage(_drawArea);


            Pen grid = new Pen(Color.DarkGreen, (float)0.5);
            int startPixel = 0;
            int endPixel = 0;
            int leftPixel = 0;
            int rightPixel = 0;
            offScreen.SetClip(_rEcg);

            float gridPixelHeight = (float)_rEcg.Height / 50;
            float gridPixelWidth = (float)_rEcg.Width / 125;
            if (percent  == -1)
            {
                startPixel = 0;
                endPixel = 125;
                leftPixel = _rEcg.Left;
                rightPixel = _rEcg.Right;
                offScreen.FillRectangle(Brushes.Black, _rEcg);
            }
            else
            {
                // Strip bounds: grid columns from floor(percent*125) to three more, capped at 125,
                // and horizontal lines from percent of the width to 2% further, capped at Right.
                // Example with Left 400, Width 500 and percent 0.5: columns 62 to 65, horizontals
                // from x 650 to 660.
                startPixel = (int)(((float)percent) * 125f);
                endPixel = ((startPixel + 3) > 125) ? 125 : (startPixel + 3);
                leftPixel = (int)(((float)percent) * _rEcg.Width + _rEcg.Left);
                rightPixel = (((float)percent) + .02f > 1) ? _rEcg.Right : (int)((((float)percent) + .02f) * _rEcg.Width + _rEcg.Left);
            }

            // The finally block disposes the pen even if a draw call throws.
            try
            {
                    if (_bGridlines == true)
                    {
                        for (int i = startPixel; i <= endPixel; i++)
                        {
                            if (i % 25 == 0)
                            {
                                grid.Width = 2;
                                offScreen.DrawLine(grid, new Point(_rEcg.Left + (int)(gridPixelWidth * i), _rEcg.Top), new Point(_rEcg.Left + (int)(gridPixelWidth * i), _rEcg.Bottom));
                                grid.Width = (float)0.5;
                            }
                            else
                                offScreen.DrawLine(grid, new Point(_rEcg.Left + (int)(gridPixelWidth * i), _rEcg.Top), new Point(_rEcg.Left + (int)(gridPixelWidth * i), _rEcg.Bottom));
                        }
                        for (int i = 0; i <= 50; i++)
                        {

                            if (i % 10 == 0)
                            {
                                grid.Width = 2;
                                offScreen.DrawLine(grid, new Point(leftPixel, _rEcg.Top + (int)(gridPixelHeight * i)), new Point(rightPixel, _rEcg.Top + (int)(gridPixelHeight * i)));
                                grid.Width = (float)0.5;
                            }
                            else
                                offScreen.DrawLine(grid, new Point(leftPixel, _rEcg.Top + (int)(gridPixelHeight * i)), new Point(rightPixel, _rEcg.Top + (int)(gridPixelHeight * i)));
                        }

                    }
            }finally
            {
                //Dispose Resources
                grid.Dispose();
            }
            offScreen.Dispose();
        }
        #endregion DrawGridlines

        #region FlashPeek
        /// <summary>
        /// Shows or hides the word "Peeking" at the right of _rLsiList. When flash is true, the
        /// word is drawn in green, ending 30 pixels before the list's right edge and vertically
        /// centered. When false, the area is painted black. Both branches measure the same string
        /// and font, so the erased area starts exactly where the text was drawn.
        /// </summary>
        public void FlashPeek(bool flash)
        {
            
            Graphics offScreen = Graphics.FromImage(_drawArea);
            String info = "Peeking";
            Font peekfont = new Font("Arial Black", 20, FontStyle.Bold);
            if (flash)
            {
                try
                {
                    // Any exception from measuring or drawing is swallowed here, so a failed draw
                    // leaves the display unchanged.
                    offScreen.DrawString(info, peekfont, Brushes.Green, new Point((int)(_rLsiList.Right - offScreen.MeasureString(info, peekfont).Width - 30),
                    (int)((_rLsiList.Top + (_rLsiList.Height / 2 - offScreen.MeasureString(info, peekfont).Height / 2)))));
                }
                catch
                {

                }
            }
            else
            {
                Point p = new Point((int)(_rLsiList.Right - offScreen.MeasureString(info, peekfont).Width - 30),
                    (int)((_rLsiList.Top + (_rLsiList.Height / 2 - offScreen.MeasureString(info, peekfont).Height / 2))));
                // The black rectangle runs from the text's top-left corner to the list's right and
                // bottom edges, which covers the whole text and everything below it.
                Rectangle r = new Rectangle(p, new Size(_rLsiList.Right - p.X, _rLsiList.Bottom - p.Y));
                offScreen.FillRectangle(Brushes.Black, r);
            }
            offScreen.Dispose();
        }
        #endregion

        #region ResetDisplay
        /// <summary>
        /// Puts the panel back into its empty state. Layout is suspended while many labels change
        /// and resumed once at the end, which avoids a relayout for each change.
        /// </summary>
        public void ResetDisplay()
        {
            this.SuspendLayout();
            //Resets values for the display

            _lblSpo2Val.Text = "--";
            _lblTempVal.Text = "--";
            _lblSiVal.Text = "--";
            _lblEtco2Val.Text = "--";
            _lblRrVal.Text = "--";
            _lblMapVal.Text = "--";
            _lblSysVal.Text = "--";
            _lblDiaVal.Text = "--";
            _lblHrVal.Text = "--";
            _lblLsiVal.Text = "--";
            _lblGcsVal.Text = "--";
            _lblHfLfVal.Text = "--";
            _lblLfVal.Text = "--";
            _lblHfVal.Text = "--";
            _lblHrcVal.Text = "--";
            _lblRadialVal.Text = "--";
            _lblPpVal.Text = "--";
            _lblFtsVal.Text = "--";
            _lblRtsVal.Text = "--";
            _lblMVal.Text = "--";
            _lblVVal.Text = "--";
            _lblEVal.Text = "--";
            _lblGcsTime.Text = "--:--:--";
            _lblRadialTime.Text = "--:--:--";
            _lblWaveTimeLow.Text = "--:--:--";
            _lblWaveTimeHigh.Text = "--:--:--";
            
            _lblRespLow.Text = "--";
            _lblEcgHigh.Text = "--";
            _lblEcgLow.Text = "--";
            _lblPlethHigh.Text = "--";
            _lblPlethLow.Text = "--";
            _lblRespHigh.Text = "--";
            _lblSpo2High.Text = "--";
            _lblNibpHigh.Text = "--";
            _lblNibpLow.Text = "--";
            _lblRrHigh.Text = "--";
            _lblRrLow.Text = "--";
            _lblEtco2High.Text = "--";
            _lblEtco2Low.Text = "--";
            _lblSiHigh.Text = "--";
            _lblSiLow.Text = "--";
            _lblTempHigh.Text = "--";
            _lblTempLow.Text = "--";
            _lblLsiHigh.Text = "--";
            _lblLsiLow.Text = "--";
            _lblSpo2Low.Text = "--";
            _lblHrHigh.Text = "--";
            _lblHrLow.Text = "--";

            // The LSI and upload labels are emptied, while the trend axis labels get their fixed
            // values of 10, 20 and 30.
            _lblLsi1.Text = "";
            _lblLsi2.Text = "";
            _lblTrend10.Text = "10";
            _lblTrend20.Text = "20";
            _lblTrend30.Text = "30";
            _lblUpload.Text = "";
            
            // Same mapping as UpdateGraphOptions: full sweep shows "1s/div", otherwise "0.2s/div".
            if (_bFullSweep)
                _lblEcgHScale.Text = "1s/div";
            else
                _lblEcgHScale.Text = "0.2s/div";
            _lblExtended.Text = "";
            // The toolbar is put back to its start state: stop is hidden and take is shown.
            _mainForm._tsbStop.Visible = false;
            _mainForm._tsbTake.Visible = true;

            // Both scroll bars are disabled, and every waveform and trend graph has its data
            // cleared.
            _sbWaveform.Enabled = false;
            _sbTrend.Enabled = false;
            _gEcg.ClearData();
            _gResp.ClearData();
            _gPleth.ClearData();

            _gEcg.Draw(_drawArea);
            _gPleth.Draw(_drawArea);
            _gResp.Draw(_drawArea);

            _gLsi.ClearData();
            _gEtco2.ClearData();
            _gHr.ClearData();
            _gNibp.ClearData();
            _gRr.ClearData();
            _gSi.ClearData();
            _gSpo2.ClearData();
            _gTemp.ClearData();

            _lastRead = 0;
            // The whole bitmap is cleared to black, and _updateBackground is set so the static
            // background is marked for redrawing.
            Graphics offScreen = Graphics.FromImage(_drawArea);
            offScreen.Clear(Color.Black);
            offScreen.Dispose();
            _updateBackground = true;

            // Every _al field is set back to 1 before ProcessColorCodes runs below, so that call
            // sees the reset values.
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

            // The six arrow picture boxes get 0, and then the arrows, axis values and color codes
            // are recomputed from the cleared state.
            SetTrendArrow(0, _pbSpo2Arrow);
            SetTrendArrow(0, _pbHrArrow);
            SetTrendArrow(0, _pbNibpArrow);
            SetTrendArrow(0, _pbRrArrow);
            SetTrendArrow(0, _pbTempArrow);
            SetTrendArrow(0, _pbLsiArrow);
            UpdateTrendArrows();
            SetGraphAxisValues();
            ProcessColorCodes();
            // ResumeLayout(false) skips the pending layout, and PerformLayout then runs exactly
            // one layout pass for all the changes above.
            this.ResumeLayout(false);
            this.PerformLayout();
           
        }
        #endregion ResetDisplay
     
        #region ObserverUpdate
        /// <summary>
        /// Forwards the notification straight to UpdateValues.
        /// </summary>
        public void ObserveUpdate()
        {
            UpdateValues();
        }
        #endregion ObserveUpdate

        #region OnPaint
        /// <summary>
        /// Drawing nothing and not calling base means the Paint event is not raised for this
        /// control. A paint request only sets _updateBackground.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            _updateBackground = true;
        }
        /// <summary>
        /// Not calling base stops WinForms from filling the control with BackColor before each
        /// paint.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            //Just to trick windows so it isn't mad at you for telling it you're painting the background.
        }

        #endregion



        #region OnResize
        /// <summary>
        /// Recomputes every layout rectangle from the current size. The trend area starts at
        /// (30,30), is 23% of the width and 80% of the height, and its rows sit at fixed fractions
        /// of that height, with NIBP taller at 23.7%. Example: Height 1000 gives a trend height of
        /// 800, SpO2 at y 38 with height 64, and HR at y 118.
        /// </summary>
        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);

            _trendRect = new Rectangle(30, 30, (int)(this.Size.Width * .23f), (int)(this.Size.Height * .8f));
            _rSpo2 = new Rectangle(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .01f), _trendRect.Width, (int)(_trendRect.Height * .08f));
            _rHr = new Rectangle(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .11f), _trendRect.Width, (int)(_trendRect.Height * .08f));
            _rNibp = new Rectangle(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .21f), _trendRect.Width, (int)(_trendRect.Height * .237f));
            _rRr = new Rectangle(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .47f), _trendRect.Width, (int)(_trendRect.Height * .08f));
            _rEtco2 = new Rectangle(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .57f), _trendRect.Width, (int)(_trendRect.Height * .08f));
            _rTemp = new Rectangle(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .67f), _trendRect.Width, (int)(_trendRect.Height * .08f));
            _rSi = new Rectangle(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .77f), _trendRect.Width, (int)(_trendRect.Height * .08f));
            _rLsi = new Rectangle(_trendRect.Left, _trendRect.Top + (int)(_trendRect.Height * .87f), _trendRect.Width, (int)(_trendRect.Height * .08f));

            _rArrowTrends = new Rectangle(_trendRect.Right, _trendRect.Top, _pbHrArrow.Width + 8, _trendRect.Height);
            // Below 1200 pixels wide, the center column stretches to half the panel width;
            // otherwise it is a fixed 250. Example: if _rArrowTrends.Right is 300, Width 1000
            // gives 200.
            int vitalWidth = (this.Width < 1200) ? this.Width / 2 - _rArrowTrends.Right : 250;
            _rCenterVitals = new Rectangle(_rArrowTrends.Right, _trendRect.Top, vitalWidth, _trendRect.Height);
            // The waveform area runs from the center column to the right edge, ending 150 pixels
            // above the center column's bottom. The lower-right vitals take the height below it.
            _rWaveforms = new Rectangle(_rCenterVitals.Right, 0, this.Width - _rCenterVitals.Right,
                _rCenterVitals.Bottom - 150);
            _rLowRightVitals = new Rectangle(_rCenterVitals.Right, _rWaveforms.Bottom, _rWaveforms.Width, this.Height - _rWaveforms.Bottom);

            // The LSI list starts 50 pixels below the trend area and reaches the lower-right
            // block's left edge.
            _rLsiList = new Rectangle(_trendRect.Left, _trendRect.Bottom + 50, _rLowRightVitals.Left - _trendRect.Left, this.Height - (_trendRect.Bottom + 50));

            // The ECG width is what remains after two time-label widths and 10 pixels, rounded
            // down to a multiple of 5 so that the fifth-based tick positions are whole pixels: 613
            // becomes 610.
            int remainder = (_rWaveforms.Width - _lblWaveTimeHigh.Width*2 - 10) % 5;
            int evenWidth = _rWaveforms.Width - _lblWaveTimeHigh.Width*2 - 10 - remainder;
            
            // The three waveform strips are stacked one below another. Each is preceded by one
            // label height and gets a third of the height left after three label heights and 20
            // pixels.
            _rEcg = new Rectangle(_rWaveforms.Left + 5 + _lblWaveTimeHigh.Width, _rWaveforms.Top + _lblEcg.Height, evenWidth, (_rWaveforms.Height - _lblEcg.Height * 3 - 20) / 3);
            _rPleth = new Rectangle(_rWaveforms.Left + 5 + _lblWaveTimeHigh.Width, _rEcg.Bottom + _lblEcg.Height, evenWidth, (_rWaveforms.Height - _lblEcg.Height * 3 - 20) / 3);
            _rResp = new Rectangle(_rWaveforms.Left + 5 + _lblWaveTimeHigh.Width, _rPleth.Bottom + _lblEcg.Height, evenWidth, (_rWaveforms.Height - _lblEcg.Height * 3 - 20) / 3);

            // Top row: four quarter-width cells (Pp, Radial, Hrc, Hrv), each half the height plus
            // 10. Bottom row: GCS spans two quarters, followed by Rts and Fts.
            _rPp = new Rectangle(_rLowRightVitals.X, _rLowRightVitals.Y, _rLowRightVitals.Width / 4, _rLowRightVitals.Height / 2 + 10);
            _rRadial = new Rectangle(_rLowRightVitals.X + _rLowRightVitals.Width / 4, _rLowRightVitals.Y, _rLowRightVitals.Width / 4, _rLowRightVitals.Height / 2 + 10);
            _rHrc = new Rectangle(_rLowRightVitals.X + 2 * _rLowRightVitals.Width / 4, _rLowRightVitals.Y, _rLowRightVitals.Width / 4, _rLowRightVitals.Height / 2 + 10);
            _rHrv = new Rectangle(_rLowRightVitals.X + 3 * _rLowRightVitals.Width / 4, _rLowRightVitals.Y, _rLowRightVitals.Width / 4, _rLowRightVitals.Height / 2 + 10);
            _rGcs = new Rectangle(_rLowRightVitals.X, _rPp.Bottom, _rLowRightVitals.Width / 2, _rLowRightVitals.Height - _rPp.Height);
            _rRts = new Rectangle(_rLowRightVitals.X + 2 * _rLowRightVitals.Width / 4, _rPp.Bottom, _rLowRightVitals.Width / 4, _rLowRightVitals.Height - _rPp.Height);
            _rFts = new Rectangle(_rLowRightVitals.X + 3 * _rLowRightVitals.Width / 4, _rPp.Bottom, _rLowRightVitals.Width / 4, _rLowRightVitals.Height - _rPp.Height);

            // The new rectangles are passed on to UpdateControlLocations, and _updateResize is
            // set.
            UpdateControlLocations();
            _updateResize = true;
        }
        #endregion OnResize

        #region OnMouseClick
        /// <summary>
        /// Checks the first ten _lsiRects, so _lsiRects and lsi_record need at least ten entries.
        /// For each hit, the previous tooltip is disposed before a new one shows the 1-based index,
        /// a 12-hour "hh" time and the record's text, which is also put in the main form's title.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            for (int i = 0; i < 10; i++)
            {
                if (_lsiRects[i].Contains(e.Location))
                {
                    if (_lsiToolTip != null)
                        _lsiToolTip.Dispose();
                    _lsiToolTip = new ToolTip();
                    _lsiToolTip.Active = true;
                    _mainForm.Text = String.Format("{0}) {1:hh:mm:ss} {2}", i + 1, _workingPatient.lsi_record[i].TIMESTAMP,
                        _workingPatient.lsi_record[i].GetStringById(_workingPatient.lsi_record[i].LSIID));
                    _lsiToolTip.Show(String.Format("{0}) {1:hh:mm:ss} {2}", i + 1, _workingPatient.lsi_record[i].TIMESTAMP,
                        _workingPatient.lsi_record[i].GetStringById(_workingPatient.lsi_record[i].LSIID)), this, e.Location);
                    // Setting Enabled to false and then true restarts the trend timer's countdown
                    // from zero.
                    _tmrTrend.Enabled = false;
                    _tmrTrend.Enabled = true;
                    _tmrTrend.Start();
                }
            }
            base.OnMouseClick(e);
        }
        #endregion OnMouseClick

        #region UpdateOptions
        /// <summary>
        /// The gridline flag is always taken. A change in full scale or zero line moves _lblEcgHigh
        /// to the top, or 2/5 down when not full scale, and refreshes the axis values. A change in
        /// sweep updates the scale label and the buffer sizes and blacks out the waveform area.
        /// _updateBackground is set in every case.
        /// </summary>
        public void UpdateGraphOptions(bool bGraphLine, bool bSlewRate, bool bFullScale, int zeroLine)
        {
            _bGridlines = bGraphLine;
            if (_bFullScale != bFullScale || _zeroLine != zeroLine)
            {
                _bFullScale = bFullScale;
                if (_bFullScale == true)
                    _lblEcgHigh.Location = new Point(_rEcg.Left - _lblEcgHigh.Width - 7, _rEcg.Top - 5);
                else
                    _lblEcgHigh.Location = new Point(_rEcg.Left - _lblEcgHigh.Width - 7, _rEcg.Top + ((_rEcg.Height * 2) / 5) - 5);
                _zeroLine = zeroLine;
                SetGraphAxisValues();
            }
            if (_bFullSweep != bSlewRate)
            {
                _bFullSweep = bSlewRate;
                if (_bFullSweep == true)
                    _lblEcgHScale.Text = "1s/div";
                else
                    _lblEcgHScale.Text = "0.2s/div";
                // The label is right-aligned to _rEcg using its width at this point, after the
                // text has changed.
                _lblEcgHScale.Left = _rEcg.Right - _lblEcgHScale.Width;
                UpdateGraphingRate();
                Graphics offScreen = Graphics.FromImage(_drawArea);
                offScreen.FillRectangle(Brushes.Black, _rWaveforms);

                offScreen.Dispose();
            }

            _updateBackground = true;
        }

        /// <summary>
        /// Buffer sizes are five times larger with full sweep, matching the 1s against 0.2s per
        /// division: ECG 1150, pleth 375 and resp 50, against 230, 75 and 10.
        /// </summary>
        private void UpdateGraphingRate()
        {
            int multiplier = 5;
            if (_bFullSweep == false)
                multiplier = 1;
            else
                multiplier = 5;
            _gEcg.SetDataSize(230 * multiplier);
            _gPleth.SetDataSize(75 * multiplier);
            _gResp.SetDataSize(10 * multiplier);
        }
        #endregion UpdateOptions

        /// <summary>
        /// Click handler for the decrement and increment buttons. It keeps _graphView within 1 to
        /// 7, then calls SetGraphAxisValues even when the value did not change.
        /// </summary>
        private void GraphScaleView(object sender, EventArgs e)
        {
            if (_btnDec.Equals(sender) == true)
            {
                if (_graphView != 1)
                    _graphView--;
            }
            else if (_btnInc.Equals(sender) == true)
            {
                if (_graphView != 7)
                    _graphView++;
            }
           
            SetGraphAxisValues();
        }
	}
}
