using System.Drawing;
using System.Windows.Forms;

namespace TorvoTro
{
    internal partial class VitalPanel : IPanelOptimized
    {
        private void InitializeComponents()
        {
            _lblPacemaker = new System.Windows.Forms.Label();

            _lblSpo2 = new Label();
            _lblHr = new Label();
            _lblRr = new Label();
            _lblLsi = new Label();
            _lblSi = new Label();
            _lblEtco2 = new Label();
            _lblNibp = new Label();
            _lblHrUnits = new Label();
            _lblNibpUnits = new Label();
            _lblRrUnits = new Label();
            _lblEtco2Units = new Label();
            _lblTemp = new Label();
            _lblTempUnits = new Label();
            _lblSpo2Val = new Label();
            _lblTempVal = new Label();
            _lblSiVal = new Label();
            _lblEtco2Val = new Label();
            _lblRrVal = new Label();
            _lblMapVal = new Label();
            _lblSysVal = new Label();
            _lblDiaVal = new Label();
            _lblHrVal = new Label();
            _lblLsiVal = new Label();
            _lblPp = new Label();
            _lblRadial = new Label();
            _lblHrc = new Label();
            _lblHrv = new Label();
            _lblGcs = new Label();
            _lblRts = new Label();
            _lblFts = new Label();
            _lblGcsVal = new Label();
            _lblGcsTime = new Label();
            _lblRadialTime = new Label();
            _lblHfLfVal = new Label();
            _lblLfVal = new Label();
            _lblHfVal = new Label();
            _lblHrcVal = new Label();
            _lblRadialVal = new Label();
            _lblPpVal = new Label();
            _lblFtsVal = new Label();
            _lblRtsVal = new Label();
            _lblMVal = new Label();
            _lblVVal = new Label();
            _lblEVal = new Label();
            _lblM = new Label();
            _lblV = new Label();
            _lblE = new Label();
            _pbEcg = new PictureBox();
            _pbPleth = new PictureBox();
            _pbResp = new PictureBox();
            _lblEcg = new Label();
            _lblPleth = new Label();
            _lblResp = new Label();
            _sbWaveform = new HScrollBar();
            _pbSpo2 = new PictureBox();
            _pbHr = new PictureBox();
            _pbNibp = new PictureBox();
            _pbRr = new PictureBox();
            _pbEtco2 = new PictureBox();
            _pbSi = new PictureBox();
            _pbTemp = new PictureBox();
            _pbLsi = new PictureBox();
            _pbSpo2Arrow = new PictureBox();
            _pbHrArrow = new PictureBox();
            _pbNibpArrow = new PictureBox();
            _pbRrArrow = new PictureBox();
            _pbEtco2Arrow = new PictureBox();
            _pbSiArrow = new PictureBox();
            _pbTempArrow = new PictureBox();
            _pbLsiArrow = new PictureBox();
            _pbLsiAlarm = new PictureBox();
            _pbTempAlarm = new PictureBox();
            _pbSiAlarm = new PictureBox();
            _pbEtco2Alarm = new PictureBox();
            _pbRrAlarm = new PictureBox();
            _pbDiaAlarm = new PictureBox();
            _pbHrAlarm = new PictureBox();
            _pbGcsAlarm = new PictureBox();
            _pbSpo2Alarm = new PictureBox();
            _pbMapAlarm = new PictureBox();
            _pbSysAlarm = new PictureBox();
            _pbHrcAlarm = new PictureBox();
            _pbPpAlarm = new PictureBox();
            _pbHrvAlarm = new PictureBox();
            _sbTrend = new HScrollBar();
            _lblLsi1 = new Label();
            _lblLf = new Label();
            _lblHf = new Label();
            _lblLfHf = new Label();
            _lblLfHfLow = new Label();
            _lblWaveTimeLow = new Label();
            _lblWaveTimeHigh = new Label();
            _lblRespLow = new Label();
            _lblEcgHigh = new Label();
            _lblEcgLow = new Label();
            _lblPlethHigh = new Label();
            _lblPlethLow = new Label();
            _lblRespHigh = new Label();
            _lblSpo2High = new Label();
            _lblNibpHigh = new Label();
            _lblNibpLow = new Label();
            _lblRrHigh = new Label();
            _lblRrLow = new Label();
            _lblEtco2High = new Label();
            _lblEtco2Low = new Label();
            _lblSiHigh = new Label();
            _lblSiLow = new Label();
            _lblTempHigh = new Label();
            _lblTempLow = new Label();
            _lblLsiHigh = new Label();
            _lblLsiLow = new Label();
            _lblSpo2Low = new Label();
            _lblHrHigh = new Label();
            _lblHrLow = new Label();
            _lblLsi2 = new Label();
            _lblTrend10 = new Label();
            _lblTrend20 = new Label();
            _lblTrend30 = new Label();
            _lblEcgVScale = new Label();
            _lblEcgHScale = new Label();
            _lblExtended = new Label();
            _lblSaturation = new Label();
            _pbLsiLA = new PictureBox();
            _pbLsiRA = new PictureBox();
            _lblUpload = new Label();
            _btnDec = new Button();
            _btnInc = new Button();
            ((System.ComponentModel.ISupportInitialize)(_pbSpo2Arrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pbHrArrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pbNibpArrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pbRrArrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pbEtco2Arrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pbSiArrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pbTempArrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pbLsiArrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pbLsiAlarm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pbTempAlarm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pbSiAlarm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pbEtco2Alarm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pbRrAlarm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pbDiaAlarm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pbHrAlarm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pbSpo2Alarm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pbGcsAlarm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pbMapAlarm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pbSysAlarm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pbHrcAlarm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pbPpAlarm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pbHrvAlarm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pbLsiLA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pbLsiRA)).BeginInit();
            SuspendLayout();
            //
            // _lblUpload
            //
            _lblUpload = new Label();
            _lblUpload.AutoSize = true;            _lblUpload.BackColor = System.Drawing.Color.Black;            _lblUpload.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblUpload.ForeColor = System.Drawing.Color.Gray;            _lblUpload.Location = new System.Drawing.Point(426, 58);            _lblUpload.Name = "_lblUpload";
            _lblUpload.Size = new System.Drawing.Size(107, 31);            _lblUpload.TabIndex = 1;
            _lblUpload.Text = "";
            //
            // _lblSpo2
            //
            _lblSpo2.AutoSize = true;            _lblSpo2.BackColor = System.Drawing.Color.Black;            _lblSpo2.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblSpo2.ForeColor = System.Drawing.Color.Lime;            _lblSpo2.Location = new System.Drawing.Point(426, 58);            _lblSpo2.Name = "_lblSpo2";
            _lblSpo2.Size = new System.Drawing.Size(107, 31);            _lblSpo2.TabIndex = 1;
            _lblSpo2.Text = "SpO2%";            //
            // _lblHr
            //
            _lblHr.AutoSize = true;            _lblHr.BackColor = System.Drawing.Color.Black;            _lblHr.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblHr.ForeColor = System.Drawing.Color.Lime;            _lblHr.Location = new System.Drawing.Point(426, 97);            _lblHr.Name = "_lblHr";
            _lblHr.Size = new System.Drawing.Size(54, 31);            _lblHr.TabIndex = 2;
            _lblHr.Text = "HR";            //
            // _lblRr
            //
            _lblRr.AutoSize = true;            _lblRr.BackColor = System.Drawing.Color.Black;            _lblRr.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblRr.ForeColor = System.Drawing.Color.Lime;            _lblRr.Location = new System.Drawing.Point(426, 247);            _lblRr.Name = "_lblRr";
            _lblRr.Size = new System.Drawing.Size(54, 31);            _lblRr.TabIndex = 3;
            _lblRr.Text = "RR";            //
            // _lblLsi
            //
            _lblLsi.AutoSize = true;            _lblLsi.BackColor = System.Drawing.Color.Black;            _lblLsi.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblLsi.ForeColor = System.Drawing.Color.Lime;            _lblLsi.Location = new System.Drawing.Point(426, 499);            _lblLsi.Name = "_lblLsi";
            _lblLsi.Size = new System.Drawing.Size(79, 31);            _lblLsi.TabIndex = 6;
            _lblLsi.Text = "LSI%";            //
            // _lblSi
            //
            _lblSi.AutoSize = true;            _lblSi.BackColor = System.Drawing.Color.Black;            _lblSi.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblSi.ForeColor = System.Drawing.Color.Lime;            _lblSi.Location = new System.Drawing.Point(426, 373);            _lblSi.Name = "_lblSi";
            _lblSi.Size = new System.Drawing.Size(40, 31);            _lblSi.TabIndex = 5;
            _lblSi.Text = "SI";            //
            // _lblEtco2
            //
            _lblEtco2.AutoSize = true;            _lblEtco2.BackColor = System.Drawing.Color.Black;            _lblEtco2.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblEtco2.ForeColor = System.Drawing.Color.Lime;            _lblEtco2.Location = new System.Drawing.Point(426, 310);            _lblEtco2.Name = "_lblEtco2";
            _lblEtco2.Size = new System.Drawing.Size(96, 31);            _lblEtco2.TabIndex = 8;
            _lblEtco2.Text = "EtCO2";            //
            // _lblNibp
            //
            _lblNibp.AutoSize = true;            _lblNibp.BackColor = System.Drawing.Color.Black;            _lblNibp.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblNibp.ForeColor = System.Drawing.Color.Lime;            _lblNibp.Location = new System.Drawing.Point(426, 172);            _lblNibp.Name = "_lblNibp";
            _lblNibp.Size = new System.Drawing.Size(78, 31);            _lblNibp.TabIndex = 7;
            _lblNibp.Text = "NIBP";            //
            // _lblHrUnits
            //
            _lblHrUnits.AutoSize = true;            _lblHrUnits.BackColor = System.Drawing.Color.Black;            _lblHrUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F);            _lblHrUnits.ForeColor = System.Drawing.Color.Lime;            _lblHrUnits.Location = new System.Drawing.Point(429, 128);            _lblHrUnits.Name = "_lblHrUnits";
            _lblHrUnits.Size = new System.Drawing.Size(47, 17);            _lblHrUnits.TabIndex = 9;
            _lblHrUnits.Text = "(BPM)";            //
            // _lblNibpUnits
            //
            _lblNibpUnits.AutoSize = true;            _lblNibpUnits.BackColor = System.Drawing.Color.Black;            _lblNibpUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F);            _lblNibpUnits.ForeColor = System.Drawing.Color.Lime;            _lblNibpUnits.Location = new System.Drawing.Point(433, 203);            _lblNibpUnits.Name = "_lblNibpUnits";
            _lblNibpUnits.Size = new System.Drawing.Size(58, 17);            _lblNibpUnits.TabIndex = 10;
            _lblNibpUnits.Text = "(mmHg)";            //
            // _lblRrUnits
            //
            _lblRrUnits.AutoSize = true;            _lblRrUnits.BackColor = System.Drawing.Color.Black;            _lblRrUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F);            _lblRrUnits.ForeColor = System.Drawing.Color.Lime;            _lblRrUnits.Location = new System.Drawing.Point(429, 278);            _lblRrUnits.Name = "_lblRrUnits";
            _lblRrUnits.Size = new System.Drawing.Size(92, 17);            _lblRrUnits.TabIndex = 11;
            _lblRrUnits.Text = "(breaths/min)";            //
            // _lblEtco2Units
            //
            _lblEtco2Units.AutoSize = true;            _lblEtco2Units.BackColor = System.Drawing.Color.Black;            _lblEtco2Units.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F);            _lblEtco2Units.ForeColor = System.Drawing.Color.Lime;            _lblEtco2Units.Location = new System.Drawing.Point(433, 341);            _lblEtco2Units.Name = "_lblEtco2Units";
            _lblEtco2Units.Size = new System.Drawing.Size(58, 17);            _lblEtco2Units.TabIndex = 12;
            _lblEtco2Units.Text = "(mmHg)";            //
            // _lblTemp
            //
            _lblTemp.AutoSize = true;            _lblTemp.BackColor = System.Drawing.Color.Black;            _lblTemp.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblTemp.ForeColor = System.Drawing.Color.Lime;            _lblTemp.Location = new System.Drawing.Point(426, 436);            _lblTemp.Name = "_lblTemp";
            _lblTemp.Size = new System.Drawing.Size(89, 31);            _lblTemp.TabIndex = 13;
            _lblTemp.Text = "TEMP";            //
            // _lblTempUnits
            //
            _lblTempUnits.AutoSize = true;            _lblTempUnits.BackColor = System.Drawing.Color.Black;            _lblTempUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F);            _lblTempUnits.ForeColor = System.Drawing.Color.Lime;            _lblTempUnits.Location = new System.Drawing.Point(435, 467);            _lblTempUnits.Name = "_lblTempUnits";
            _lblTempUnits.Size = new System.Drawing.Size(31, 17);            _lblTempUnits.TabIndex = 14;
            _lblTempUnits.Text = "(˚F)";            //
            // _lblSpo2Val
            //
            _lblSpo2Val.AutoSize = true;            _lblSpo2Val.BackColor = System.Drawing.Color.Black;            _lblSpo2Val.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblSpo2Val.ForeColor = System.Drawing.Color.Lime;            _lblSpo2Val.Location = new System.Drawing.Point(552, 58);            _lblSpo2Val.Name = "_lblSpo2Val";
            _lblSpo2Val.Size = new System.Drawing.Size(29, 31);            _lblSpo2Val.TabIndex = 15;
            _lblSpo2Val.Text = "0";            //
            // _lblTempVal
            //
            _lblTempVal.AutoSize = true;            _lblTempVal.BackColor = System.Drawing.Color.Black;            _lblTempVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblTempVal.ForeColor = System.Drawing.Color.Lime;            _lblTempVal.Location = new System.Drawing.Point(552, 436);            _lblTempVal.Name = "_lblTempVal";
            _lblTempVal.Size = new System.Drawing.Size(29, 31);            _lblTempVal.TabIndex = 16;
            _lblTempVal.Text = "0";            //
            // _lblSiVal
            //
            _lblSiVal.AutoSize = true;            _lblSiVal.BackColor = System.Drawing.Color.Black;            _lblSiVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblSiVal.ForeColor = System.Drawing.Color.Lime;            _lblSiVal.Location = new System.Drawing.Point(552, 373);            _lblSiVal.Name = "_lblSiVal";
            _lblSiVal.Size = new System.Drawing.Size(29, 31);            _lblSiVal.TabIndex = 17;
            _lblSiVal.Text = "0";            //
            // _lblEtco2Val
            //
            _lblEtco2Val.AutoSize = true;            _lblEtco2Val.BackColor = System.Drawing.Color.Black;            _lblEtco2Val.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblEtco2Val.ForeColor = System.Drawing.Color.Lime;            _lblEtco2Val.Location = new System.Drawing.Point(552, 310);            _lblEtco2Val.Name = "_lblEtco2Val";
            _lblEtco2Val.Size = new System.Drawing.Size(29, 31);            _lblEtco2Val.TabIndex = 18;
            _lblEtco2Val.Text = "0";            //
            // _lblRrVal
            //
            _lblRrVal.AutoSize = true;            _lblRrVal.BackColor = System.Drawing.Color.Black;            _lblRrVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblRrVal.ForeColor = System.Drawing.Color.Lime;            _lblRrVal.Location = new System.Drawing.Point(552, 247);            _lblRrVal.Name = "_lblRrVal";
            _lblRrVal.Size = new System.Drawing.Size(29, 31);            _lblRrVal.TabIndex = 19;
            _lblRrVal.Text = "0";            //
            // _lblMapVal
            //
            _lblMapVal.AutoSize = true;            _lblMapVal.BackColor = System.Drawing.Color.Black;            _lblMapVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblMapVal.ForeColor = System.Drawing.Color.LightGray;            _lblMapVal.Location = new System.Drawing.Point(552, 203);            _lblMapVal.Name = "_lblMapVal";
            _lblMapVal.Size = new System.Drawing.Size(29, 31);            _lblMapVal.TabIndex = 20;
            _lblMapVal.Text = "0";            //
            // _lblSysVal
            //
            _lblSysVal.AutoSize = true;            _lblSysVal.BackColor = System.Drawing.Color.Black;            _lblSysVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblSysVal.ForeColor = System.Drawing.Color.Lime;            _lblSysVal.Location = new System.Drawing.Point(552, 141);            _lblSysVal.Name = "_lblSysVal";
            _lblSysVal.Size = new System.Drawing.Size(29, 31);            _lblSysVal.TabIndex = 21;
            _lblSysVal.Text = "0";            //
            // _lblDiaVal
            //
            _lblDiaVal.AutoSize = true;            _lblDiaVal.BackColor = System.Drawing.Color.Black;            _lblDiaVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblDiaVal.ForeColor = System.Drawing.Color.Lime;            _lblDiaVal.Location = new System.Drawing.Point(552, 172);            _lblDiaVal.Name = "_lblDiaVal";
            _lblDiaVal.Size = new System.Drawing.Size(29, 31);            _lblDiaVal.TabIndex = 22;
            _lblDiaVal.Text = "0";            //
            // _lblHrVal
            //
            _lblHrVal.AutoSize = true;            _lblHrVal.BackColor = System.Drawing.Color.Black;            _lblHrVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblHrVal.ForeColor = System.Drawing.Color.Lime;            _lblHrVal.Location = new System.Drawing.Point(552, 97);            _lblHrVal.Name = "_lblHrVal";
            _lblHrVal.Size = new System.Drawing.Size(29, 31);            _lblHrVal.TabIndex = 23;
            _lblHrVal.Text = "0";            //
            // _lblLsiVal
            //
            _lblLsiVal.AutoSize = true;            _lblLsiVal.BackColor = System.Drawing.Color.Black;            _lblLsiVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblLsiVal.ForeColor = System.Drawing.Color.Lime;            _lblLsiVal.Location = new System.Drawing.Point(552, 499);            _lblLsiVal.Name = "_lblLsiVal";
            _lblLsiVal.Size = new System.Drawing.Size(29, 31);            _lblLsiVal.TabIndex = 24;
            _lblLsiVal.Text = "0";            //
            // _lblPp
            //
            _lblPp.AutoSize = true;            _lblPp.BackColor = System.Drawing.Color.Black;            _lblPp.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblPp.ForeColor = System.Drawing.Color.Lime;            _lblPp.Location = new System.Drawing.Point(594, 558);            _lblPp.Name = "_lblPp";
            _lblPp.Size = new System.Drawing.Size(50, 31);            _lblPp.TabIndex = 25;
            _lblPp.Text = "PP";            //
            // _lblRadial
            //
            _lblRadial.AutoSize = true;            _lblRadial.BackColor = System.Drawing.Color.Black;            _lblRadial.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblRadial.ForeColor = System.Drawing.Color.Lime;            _lblRadial.Location = new System.Drawing.Point(679, 558);            _lblRadial.Name = "_lblRadial";
            _lblRadial.Size = new System.Drawing.Size(91, 31);            _lblRadial.TabIndex = 26;
            _lblRadial.Text = "Radial";            //
            // _lblHrc
            //
            _lblHrc.AutoSize = true;            _lblHrc.BackColor = System.Drawing.Color.Black;            _lblHrc.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblHrc.ForeColor = System.Drawing.Color.Lime;            _lblHrc.Location = new System.Drawing.Point(803, 558);            _lblHrc.Name = "_lblHrc";
            _lblHrc.Size = new System.Drawing.Size(74, 31);            _lblHrc.TabIndex = 27;
            _lblHrc.Text = "HRC";            //
            // _lblHrv
            //
            _lblHrv.AutoSize = true;            _lblHrv.BackColor = System.Drawing.Color.Black;            _lblHrv.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblHrv.ForeColor = System.Drawing.Color.Lime;            _lblHrv.Location = new System.Drawing.Point(905, 558);            _lblHrv.Name = "_lblHrv";
            _lblHrv.Size = new System.Drawing.Size(72, 31);            _lblHrv.TabIndex = 28;
            _lblHrv.Text = "HRV";            //
            // _lblGcs
            //
            _lblGcs.AutoSize = true;            _lblGcs.BackColor = System.Drawing.Color.Black;            _lblGcs.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblGcs.ForeColor = System.Drawing.Color.Lime;            _lblGcs.Location = new System.Drawing.Point(635, 684);            _lblGcs.Name = "_lblGcs";
            _lblGcs.Size = new System.Drawing.Size(73, 31);            _lblGcs.TabIndex = 29;
            _lblGcs.Text = "GCS";            //
            // _lblRts
            //
            _lblRts.AutoSize = true;            _lblRts.BackColor = System.Drawing.Color.Black;            _lblRts.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblRts.ForeColor = System.Drawing.Color.Lime;            _lblRts.Location = new System.Drawing.Point(808, 684);            _lblRts.Name = "_lblRts";
            _lblRts.Size = new System.Drawing.Size(69, 31);            _lblRts.TabIndex = 30;
            _lblRts.Text = "RTS";            //
            // _lblFts
            //
            _lblFts.AutoSize = true;            _lblFts.BackColor = System.Drawing.Color.Black;            _lblFts.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblFts.ForeColor = System.Drawing.Color.Lime;            _lblFts.Location = new System.Drawing.Point(911, 684);            _lblFts.Name = "_lblFts";
            _lblFts.Size = new System.Drawing.Size(66, 31);            _lblFts.TabIndex = 31;
            _lblFts.Text = "FTS";            //
            // _lblGcsVal
            //
            _lblGcsVal.AutoSize = true;            _lblGcsVal.BackColor = System.Drawing.Color.Black;            _lblGcsVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 25.25F);            _lblGcsVal.ForeColor = System.Drawing.Color.Lime;            _lblGcsVal.Location = new System.Drawing.Point(565, 756);            _lblGcsVal.Name = "_lblGcsVal";
            _lblGcsVal.Size = new System.Drawing.Size(29, 31);            _lblGcsVal.TabIndex = 32;
            _lblGcsVal.Text = "0";            //
            // _lblGcsTime
            //
            _lblGcsTime.AutoSize = true;            _lblGcsTime.BackColor = System.Drawing.Color.Black;            _lblGcsTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.25F);            _lblGcsTime.ForeColor = System.Drawing.Color.Lime;            _lblGcsTime.Location = new System.Drawing.Point(524, 725);            _lblGcsTime.Name = "_lblGcsTime";
            _lblGcsTime.Size = new System.Drawing.Size(120, 31);            _lblGcsTime.TabIndex = 33;
            _lblGcsTime.Text = "12:00:00";            //
            // _lblRadialTime
            //
            _lblRadialTime.AutoSize = true;            _lblRadialTime.BackColor = System.Drawing.Color.Black;            _lblRadialTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblRadialTime.ForeColor = System.Drawing.Color.Lime;            _lblRadialTime.Location = new System.Drawing.Point(670, 639);            _lblRadialTime.Name = "_lblRadialTime";
            _lblRadialTime.Size = new System.Drawing.Size(120, 31);            _lblRadialTime.TabIndex = 34;
            _lblRadialTime.Text = "12:00:00";            //
            // _lblHfLfVal
            //
            _lblHfLfVal.AutoSize = true;            _lblHfLfVal.BackColor = System.Drawing.Color.Black;            _lblHfLfVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblHfLfVal.ForeColor = System.Drawing.Color.Lime;            _lblHfLfVal.Location = new System.Drawing.Point(948, 647);            _lblHfLfVal.Name = "_lblHfLfVal";
            _lblHfLfVal.Size = new System.Drawing.Size(29, 31);            _lblHfLfVal.TabIndex = 35;
            _lblHfLfVal.Text = "0";            //
            // _lblLfVal
            //
            _lblLfVal.AutoSize = true;            _lblLfVal.BackColor = System.Drawing.Color.Black;            _lblLfVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.25F);            _lblLfVal.ForeColor = System.Drawing.Color.Lime;            _lblLfVal.Location = new System.Drawing.Point(948, 623);            _lblLfVal.Name = "_lblLfVal";
            _lblLfVal.Size = new System.Drawing.Size(29, 31);            _lblLfVal.TabIndex = 36;
            _lblLfVal.Text = "0";            //
            // _lblHfVal
            //
            _lblHfVal.AutoSize = true;            _lblHfVal.BackColor = System.Drawing.Color.Black;            _lblHfVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.25F);            _lblHfVal.ForeColor = System.Drawing.Color.Lime;            _lblHfVal.Location = new System.Drawing.Point(948, 599);            _lblHfVal.Name = "_lblHfVal";
            _lblHfVal.Size = new System.Drawing.Size(29, 31);            _lblHfVal.TabIndex = 37;
            _lblHfVal.Text = "0";            //
            // _lblHrcVal
            //
            _lblHrcVal.AutoSize = true;            _lblHrcVal.BackColor = System.Drawing.Color.Black;            _lblHrcVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblHrcVal.ForeColor = System.Drawing.Color.Lime;            _lblHrcVal.Location = new System.Drawing.Point(823, 608);            _lblHrcVal.Name = "_lblHrcVal";
            _lblHrcVal.Size = new System.Drawing.Size(29, 31);            _lblHrcVal.TabIndex = 38;
            _lblHrcVal.Text = "0";            //
            // _lblRadialVal
            //
            _lblRadialVal.AutoSize = true;            _lblRadialVal.BackColor = System.Drawing.Color.Black;            _lblRadialVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblRadialVal.ForeColor = System.Drawing.Color.Lime;            _lblRadialVal.Location = new System.Drawing.Point(707, 608);            _lblRadialVal.Name = "_lblRadialVal";
            _lblRadialVal.Size = new System.Drawing.Size(29, 31);            _lblRadialVal.TabIndex = 39;
            _lblRadialVal.Text = "0";            //
            // _lblPpVal
            //
            _lblPpVal.AutoSize = true;            _lblPpVal.BackColor = System.Drawing.Color.Black;            _lblPpVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblPpVal.ForeColor = System.Drawing.Color.Lime;            _lblPpVal.Location = new System.Drawing.Point(604, 608);            _lblPpVal.Name = "_lblPpVal";
            _lblPpVal.Size = new System.Drawing.Size(29, 31);            _lblPpVal.TabIndex = 40;
            _lblPpVal.Text = "0";            //
            // _lblFtsVal
            //
            _lblFtsVal.AutoSize = true;            _lblFtsVal.BackColor = System.Drawing.Color.Black;            _lblFtsVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblFtsVal.ForeColor = System.Drawing.Color.Lime;            _lblFtsVal.Location = new System.Drawing.Point(926, 745);            _lblFtsVal.Name = "_lblFtsVal";
            _lblFtsVal.Size = new System.Drawing.Size(29, 31);            _lblFtsVal.TabIndex = 41;
            _lblFtsVal.Text = "0";            //
            // _lblRtsVal
            //
            _lblRtsVal.AutoSize = true;            _lblRtsVal.BackColor = System.Drawing.Color.Black;            _lblRtsVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblRtsVal.ForeColor = System.Drawing.Color.Lime;            _lblRtsVal.Location = new System.Drawing.Point(823, 745);            _lblRtsVal.Name = "_lblRtsVal";
            _lblRtsVal.Size = new System.Drawing.Size(29, 31);            _lblRtsVal.TabIndex = 42;
            _lblRtsVal.Text = "0";            //
            // _lblMVal
            //
            _lblMVal.AutoSize = true;            _lblMVal.BackColor = System.Drawing.Color.Black;            _lblMVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblMVal.ForeColor = System.Drawing.Color.Lime;            _lblMVal.Location = new System.Drawing.Point(705, 756);            _lblMVal.Name = "_lblMVal";
            _lblMVal.Size = new System.Drawing.Size(29, 31);            _lblMVal.TabIndex = 43;
            _lblMVal.Text = "0";            //
            // _lblVVal
            //
            _lblVVal.AutoSize = true;            _lblVVal.BackColor = System.Drawing.Color.Black;            _lblVVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblVVal.ForeColor = System.Drawing.Color.Lime;            _lblVVal.Location = new System.Drawing.Point(670, 756);            _lblVVal.Name = "_lblVVal";
            _lblVVal.Size = new System.Drawing.Size(29, 31);            _lblVVal.TabIndex = 44;
            _lblVVal.Text = "0";            //
            // _lblEVal
            //
            _lblEVal.AutoSize = true;            _lblEVal.BackColor = System.Drawing.Color.Black;            _lblEVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblEVal.ForeColor = System.Drawing.Color.Lime;            _lblEVal.Location = new System.Drawing.Point(635, 756);            _lblEVal.Name = "_lblEVal";
            _lblEVal.Size = new System.Drawing.Size(29, 31);            _lblEVal.TabIndex = 45;
            _lblEVal.Text = "0";            //
            // _lblM
            //
            _lblM.AutoSize = true;            _lblM.BackColor = System.Drawing.Color.Black;            _lblM.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblM.ForeColor = System.Drawing.Color.Lime;            _lblM.Location = new System.Drawing.Point(705, 725);            _lblM.Name = "_lblM";
            _lblM.Size = new System.Drawing.Size(36, 31);            _lblM.TabIndex = 46;
            _lblM.Text = "M";            //
            // _lblV
            //
            _lblV.AutoSize = true;            _lblV.BackColor = System.Drawing.Color.Black;            _lblV.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblV.ForeColor = System.Drawing.Color.Lime;            _lblV.Location = new System.Drawing.Point(670, 725);            _lblV.Name = "_lblV";
            _lblV.Size = new System.Drawing.Size(32, 31);            _lblV.TabIndex = 47;
            _lblV.Text = "V";            //
            // _lblE
            //
            _lblE.AutoSize = true;            _lblE.BackColor = System.Drawing.Color.Black;            _lblE.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblE.ForeColor = System.Drawing.Color.Lime;            _lblE.Location = new System.Drawing.Point(635, 725);            _lblE.Name = "_lblE";
            _lblE.Size = new System.Drawing.Size(32, 31);            _lblE.TabIndex = 48;
            _lblE.Text = "E";            //
            // _lblEcg
            //
            _lblEcg.AutoSize = true;            _lblEcg.BackColor = System.Drawing.Color.Black;            _lblEcg.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblEcg.ForeColor = System.Drawing.Color.PaleGreen;            _lblEcg.Location = new System.Drawing.Point(823, 36);            _lblEcg.Name = "_lblEcg";
            _lblEcg.Size = new System.Drawing.Size(73, 31);            _lblEcg.TabIndex = 52;
            _lblEcg.Text = "ECG";            //
            // _lblPleth
            //
            _lblPleth.AutoSize = true;            _lblPleth.BackColor = System.Drawing.Color.Black;            _lblPleth.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblPleth.ForeColor = System.Drawing.Color.DeepSkyBlue;            _lblPleth.Location = new System.Drawing.Point(825, 172);            _lblPleth.Name = "_lblPleth";
            _lblPleth.Size = new System.Drawing.Size(76, 31);            _lblPleth.TabIndex = 53;
            _lblPleth.Text = "Pleth";            //
            // _lblResp
            //
            _lblResp.AutoSize = true;            _lblResp.BackColor = System.Drawing.Color.Black;            _lblResp.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F);            _lblResp.ForeColor = System.Drawing.Color.Orange;            _lblResp.Location = new System.Drawing.Point(825, 315);            _lblResp.Name = "_lblResp";
            _lblResp.Size = new System.Drawing.Size(78, 31);            _lblResp.TabIndex = 54;
            _lblResp.Text = "Resp";            //
            // _sbWaveform
            //
            _sbWaveform.Location = new System.Drawing.Point(697, 476);            _sbWaveform.Name = "_sbWaveform";
            _sbWaveform.Size = new System.Drawing.Size(399, 18);            _sbWaveform.TabIndex = 55;
            //
            // _pbSpo2Arrow
            //
            _pbSpo2Arrow.BackColor = System.Drawing.Color.Black;            _pbSpo2Arrow.Location = new System.Drawing.Point(215, 58);            _pbSpo2Arrow.Name = "_pbSpo2Arrow";
            _pbSpo2Arrow.Size = new System.Drawing.Size(29, 29);            _pbSpo2Arrow.TabIndex = 64;
            _pbSpo2Arrow.TabStop = false;
            _pbSpo2Arrow.BackgroundImageLayout = ImageLayout.Center;
            //
            // _pbHrArrow
            //
            _pbHrArrow.BackColor = System.Drawing.Color.Black;            _pbHrArrow.Location = new System.Drawing.Point(215, 97);            _pbHrArrow.Name = "_pbHrArrow";
            _pbHrArrow.Size = new System.Drawing.Size(29, 29);            _pbHrArrow.TabIndex = 65;
            _pbHrArrow.TabStop = false;
            _pbHrArrow.BackgroundImageLayout = ImageLayout.Center;
            //
            // _pbNibpArrow
            //
            _pbNibpArrow.BackColor = System.Drawing.Color.Black;            _pbNibpArrow.Location = new System.Drawing.Point(215, 172);            _pbNibpArrow.Name = "_pbNibpArrow";
            _pbNibpArrow.Size = new System.Drawing.Size(29, 29);            _pbNibpArrow.TabIndex = 66;
            _pbNibpArrow.TabStop = false;
            _pbNibpArrow.BackgroundImageLayout = ImageLayout.Center;
            //
            // _pbRrArrow
            //
            _pbRrArrow.BackColor = System.Drawing.Color.Black;            _pbRrArrow.Location = new System.Drawing.Point(215, 247);            _pbRrArrow.Name = "_pbRrArrow";
            _pbRrArrow.Size = new System.Drawing.Size(29, 29);            _pbRrArrow.TabIndex = 67;
            _pbRrArrow.TabStop = false;
            _pbRrArrow.BackgroundImageLayout = ImageLayout.Center;
            //
            // _pbEtco2Arrow
            //
            _pbEtco2Arrow.BackColor = System.Drawing.Color.Black;            _pbEtco2Arrow.Location = new System.Drawing.Point(215, 310);            _pbEtco2Arrow.Name = "_pbEtco2Arrow";
            _pbEtco2Arrow.Size = new System.Drawing.Size(29, 29);            _pbEtco2Arrow.TabIndex = 68;
            _pbEtco2Arrow.TabStop = false;
            _pbEtco2Arrow.BackgroundImageLayout = ImageLayout.Center;
            //
            // _pbSiArrow
            //
            _pbSiArrow.BackColor = System.Drawing.Color.Black;            _pbSiArrow.Location = new System.Drawing.Point(215, 373);            _pbSiArrow.Name = "_pbSiArrow";
            _pbSiArrow.Size = new System.Drawing.Size(29, 29);            _pbSiArrow.TabIndex = 69;
            _pbSiArrow.TabStop = false;
            _pbSiArrow.BackgroundImageLayout = ImageLayout.Center;
            //
            // _pbTempArrow
            //
            _pbTempArrow.BackColor = System.Drawing.Color.Black;            _pbTempArrow.Location = new System.Drawing.Point(215, 436);            _pbTempArrow.Name = "_pbTempArrow";
            _pbTempArrow.Size = new System.Drawing.Size(29, 29);            _pbTempArrow.TabIndex = 70;
            _pbTempArrow.TabStop = false;
            _pbTempArrow.BackgroundImageLayout = ImageLayout.Center;
            //
            // _pbLsiArrow
            //
            _pbLsiArrow.BackColor = System.Drawing.Color.Black;            _pbLsiArrow.Location = new System.Drawing.Point(215, 499);            _pbLsiArrow.Name = "_pbLsiArrow";
            _pbLsiArrow.Size = new System.Drawing.Size(29, 29);            _pbLsiArrow.TabIndex = 71;
            _pbLsiArrow.TabStop = false;
            _pbLsiArrow.BackgroundImageLayout = ImageLayout.Center;
            //
            // _pbLsiAlarm
            //
            _pbLsiAlarm.BackColor = System.Drawing.Color.Black;            _pbLsiAlarm.Location = new System.Drawing.Point(600, 499);            _pbLsiAlarm.Name = "_pbLsiAlarm";
            _pbLsiAlarm.Size = new System.Drawing.Size(21, 23);            _pbLsiAlarm.TabIndex = 79;
            _pbLsiAlarm.TabStop = false;
            _pbLsiAlarm.BackgroundImageLayout = ImageLayout.Center;
            //
            // _pbTempAlarm
            //
            _pbTempAlarm.BackColor = System.Drawing.Color.Black;            _pbTempAlarm.Location = new System.Drawing.Point(600, 436);            _pbTempAlarm.Name = "_pbTempAlarm";
            _pbTempAlarm.Size = new System.Drawing.Size(21, 23);            _pbTempAlarm.TabIndex = 78;
            _pbTempAlarm.TabStop = false;
            _pbTempAlarm.BackgroundImageLayout = ImageLayout.Center;
            //
            // _pbSiAlarm
            //
            _pbSiAlarm.BackColor = System.Drawing.Color.Black;            _pbSiAlarm.Location = new System.Drawing.Point(600, 373);            _pbSiAlarm.Name = "_pbSiAlarm";
            _pbSiAlarm.Size = new System.Drawing.Size(21, 23);            _pbSiAlarm.TabIndex = 77;
            _pbSiAlarm.TabStop = false;
            _pbSiAlarm.BackgroundImageLayout = ImageLayout.Center;
            //
            // _pbEtco2Alarm
            //
            _pbEtco2Alarm.BackColor = System.Drawing.Color.Black;            _pbEtco2Alarm.Location = new System.Drawing.Point(600, 310);            _pbEtco2Alarm.Name = "_pbEtco2Alarm";
            _pbEtco2Alarm.Size = new System.Drawing.Size(21, 23);            _pbEtco2Alarm.TabIndex = 76;
            _pbEtco2Alarm.TabStop = false;
            _pbEtco2Alarm.BackgroundImageLayout = ImageLayout.Center;
            //
            // _pbRrAlarm
            //
            _pbRrAlarm.BackColor = System.Drawing.Color.Black;            _pbRrAlarm.Location = new System.Drawing.Point(600, 247);            _pbRrAlarm.Name = "_pbRrAlarm";
            _pbRrAlarm.Size = new System.Drawing.Size(21, 23);            _pbRrAlarm.TabIndex = 75;
            _pbRrAlarm.TabStop = false;
            _pbRrAlarm.BackgroundImageLayout = ImageLayout.Center;
            //
            // _pbDiaAlarm
            //
            _pbDiaAlarm.BackColor = System.Drawing.Color.Black;            _pbDiaAlarm.Location = new System.Drawing.Point(600, 172);            _pbDiaAlarm.Name = "_pbDiaAlarm";
            _pbDiaAlarm.Size = new System.Drawing.Size(21, 23);            _pbDiaAlarm.TabIndex = 74;
            _pbDiaAlarm.TabStop = false;
            _pbDiaAlarm.BackgroundImageLayout = ImageLayout.Center;
            //
            // _pbHrAlarm
            //
            _pbHrAlarm.BackColor = System.Drawing.Color.Black;            _pbHrAlarm.Location = new System.Drawing.Point(600, 97);            _pbHrAlarm.Name = "_pbHrAlarm";
            _pbHrAlarm.Size = new System.Drawing.Size(21, 23);            _pbHrAlarm.TabIndex = 73;
            _pbHrAlarm.TabStop = false;
            _pbHrAlarm.BackgroundImageLayout = ImageLayout.Center;
            //
            // _pbSpo2Alarm
            //
            _pbSpo2Alarm.BackColor = System.Drawing.Color.Black;            _pbSpo2Alarm.Location = new System.Drawing.Point(600, 58);            _pbSpo2Alarm.Name = "_pbSpo2Alarm";
            _pbSpo2Alarm.Size = new System.Drawing.Size(21, 23);            _pbSpo2Alarm.TabIndex = 72;
            _pbSpo2Alarm.TabStop = false;
            _pbSpo2Alarm.BackgroundImageLayout = ImageLayout.Center;
            //
            // _pbMapAlarm
            //
            _pbMapAlarm.BackColor = System.Drawing.Color.Black;            _pbMapAlarm.Location = new System.Drawing.Point(600, 203);            _pbMapAlarm.Name = "_pbMapAlarm";
            _pbMapAlarm.Size = new System.Drawing.Size(21, 23);            _pbMapAlarm.TabIndex = 80;
            _pbMapAlarm.TabStop = false;
            _pbMapAlarm.BackgroundImageLayout = ImageLayout.Center;
            //
            // _pbGcsAlarm
            //
            _pbGcsAlarm.BackColor = System.Drawing.Color.Black;            _pbGcsAlarm.Location = new System.Drawing.Point(600, 172);            _pbGcsAlarm.Name = "_pbGcsAlarm";
            _pbGcsAlarm.Size = new System.Drawing.Size(21, 23);            _pbGcsAlarm.TabIndex = 74;
            _pbGcsAlarm.TabStop = false;
            _pbGcsAlarm.BackgroundImageLayout = ImageLayout.Center;
            //
            // _pbSysAlarm
            //
            _pbSysAlarm.BackColor = System.Drawing.Color.Black;            _pbSysAlarm.Location = new System.Drawing.Point(600, 141);            _pbSysAlarm.Name = "_pbSysAlarm";
            _pbSysAlarm.Size = new System.Drawing.Size(21, 23);            _pbSysAlarm.TabIndex = 81;
            _pbSysAlarm.TabStop = false;
            _pbSysAlarm.BackgroundImageLayout = ImageLayout.Center;
            //
            // _pbHrcAlarm
            //
            _pbHrcAlarm.BackColor = System.Drawing.Color.Black;            _pbHrcAlarm.Location = new System.Drawing.Point(844, 608);            _pbHrcAlarm.Name = "_pbHrcAlarm";
            _pbHrcAlarm.Size = new System.Drawing.Size(21, 23);            _pbHrcAlarm.TabIndex = 84;
            _pbHrcAlarm.TabStop = false;
            _pbHrcAlarm.BackgroundImageLayout = ImageLayout.Center;
            //
            // _pbPpAlarm
            //
            _pbPpAlarm.BackColor = System.Drawing.Color.Black;            _pbPpAlarm.Location = new System.Drawing.Point(844, 608);            _pbPpAlarm.Name = "_pbPpAlarm";
            _pbPpAlarm.Size = new System.Drawing.Size(21, 23);            _pbPpAlarm.TabIndex = 84;
            _pbPpAlarm.TabStop = false;
            _pbPpAlarm.BackgroundImageLayout = ImageLayout.Center;
            //
            // _pbHrvAlarm
            //
            _pbHrvAlarm.BackColor = System.Drawing.Color.Black;            _pbHrvAlarm.Location = new System.Drawing.Point(1003, 647);            _pbHrvAlarm.Name = "_pbHrvAlarm";
            _pbHrvAlarm.Size = new System.Drawing.Size(21, 23);            _pbHrvAlarm.TabIndex = 85;
            _pbHrvAlarm.TabStop = false;
            _pbHrvAlarm.BackgroundImageLayout = ImageLayout.Center;
            //
            // _sbTrend
            //
            _sbTrend.Location = new System.Drawing.Point(25, 558);            _sbTrend.Name = "_sbTrend";
            _sbTrend.Size = new System.Drawing.Size(169, 17);            _sbTrend.TabIndex = 86;
            //
            // _lblLsi1
            //
            _lblLsi1.AutoSize = true;            _lblLsi1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblLsi1.ForeColor = System.Drawing.Color.Yellow;            _lblLsi1.Location = new System.Drawing.Point(64, 635);            _lblLsi1.Name = "_lblLsi1";
            _lblLsi1.Size = new System.Drawing.Size(67, 29);            _lblLsi1.TabIndex = 87;
            _lblLsi1.Text = "LSI 1";            //
            // _lblLf
            //
            _lblLf.AutoSize = true;            _lblLf.ForeColor = System.Drawing.Color.Lime;            _lblLf.Location = new System.Drawing.Point(976, 611);            _lblLf.Name = "_lblLf";
            _lblLf.Size = new System.Drawing.Size(19, 13);            _lblLf.TabIndex = 88;
            _lblLf.Text = "LF";            //
            // _lblHf
            //
            _lblHf.AutoSize = true;            _lblHf.ForeColor = System.Drawing.Color.Lime;            _lblHf.Location = new System.Drawing.Point(976, 630);            _lblHf.Name = "_lblHf";
            _lblHf.Size = new System.Drawing.Size(21, 13);            _lblHf.TabIndex = 89;
            _lblHf.Text = "HF";            //
            // _lblLfHf
            //
            _lblLfHf.AutoSize = true;            _lblLfHf.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblLfHf.ForeColor = System.Drawing.Color.Lime;            _lblLfHf.Location = new System.Drawing.Point(976, 647);            _lblLfHf.Name = "_lblLfHf";
            _lblLfHf.Size = new System.Drawing.Size(19, 13);            _lblLfHf.TabIndex = 90;
            _lblLfHf.Text = "LF";            //
            // _lblLfHfLow
            //
            _lblLfHfLow.AutoSize = true;            _lblLfHfLow.ForeColor = System.Drawing.Color.Lime;            _lblLfHfLow.Location = new System.Drawing.Point(976, 660);            _lblLfHfLow.Name = "_lblLfHfLow";
            _lblLfHfLow.Size = new System.Drawing.Size(21, 13);            _lblLfHfLow.TabIndex = 91;
            _lblLfHfLow.Text = "HF";            //
            // _lblWaveTimeLow
            //
            _lblWaveTimeLow.AutoSize = true;            _lblWaveTimeLow.BackColor = System.Drawing.Color.Black;            _lblWaveTimeLow.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblWaveTimeLow.ForeColor = System.Drawing.Color.White;            _lblWaveTimeLow.Location = new System.Drawing.Point(645, 480);            _lblWaveTimeLow.Name = "_lblWaveTimeLow";
            _lblWaveTimeLow.Size = new System.Drawing.Size(49, 14);            _lblWaveTimeLow.TabIndex = 92;
            _lblWaveTimeLow.Text = "12:12:12";            //
            // _lblWaveTimeHigh
            //
            _lblWaveTimeHigh.AutoSize = true;            _lblWaveTimeHigh.BackColor = System.Drawing.Color.Black;            _lblWaveTimeHigh.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblWaveTimeHigh.ForeColor = System.Drawing.Color.White;            _lblWaveTimeHigh.Location = new System.Drawing.Point(1103, 480);            _lblWaveTimeHigh.Name = "_lblWaveTimeHigh";
            _lblWaveTimeHigh.Size = new System.Drawing.Size(49, 14);            _lblWaveTimeHigh.TabIndex = 93;
            _lblWaveTimeHigh.Text = "12:12:12";            //
            // _lblRespLow
            //
            _lblRespLow.AutoSize = true;            _lblRespLow.BackColor = System.Drawing.Color.Black;            _lblRespLow.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblRespLow.ForeColor = System.Drawing.Color.White;            _lblRespLow.Location = new System.Drawing.Point(645, 443);            _lblRespLow.Name = "_lblRespLow";
            _lblRespLow.Size = new System.Drawing.Size(31, 14);            _lblRespLow.TabIndex = 94;
            _lblRespLow.Text = "1024";            //
            // _lblEcgHigh
            //
            _lblEcgHigh.AutoSize = true;            _lblEcgHigh.BackColor = System.Drawing.Color.Black;            _lblEcgHigh.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblEcgHigh.ForeColor = System.Drawing.Color.White;            _lblEcgHigh.Location = new System.Drawing.Point(645, 70);            _lblEcgHigh.Name = "_lblEcgHigh";
            _lblEcgHigh.Size = new System.Drawing.Size(31, 14);            _lblEcgHigh.TabIndex = 95;
            _lblEcgHigh.Text = "1024";            //
            // _lblEcgLow
            //
            _lblEcgLow.AutoSize = true;            _lblEcgLow.BackColor = System.Drawing.Color.Black;            _lblEcgLow.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblEcgLow.ForeColor = System.Drawing.Color.White;            _lblEcgLow.Location = new System.Drawing.Point(645, 155);            _lblEcgLow.Name = "_lblEcgLow";
            _lblEcgLow.Size = new System.Drawing.Size(31, 14);            _lblEcgLow.TabIndex = 96;
            _lblEcgLow.Text = "1024";            //
            // _lblPlethHigh
            //
            _lblPlethHigh.AutoSize = true;            _lblPlethHigh.BackColor = System.Drawing.Color.Black;            _lblPlethHigh.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblPlethHigh.ForeColor = System.Drawing.Color.White;            _lblPlethHigh.Location = new System.Drawing.Point(645, 203);            _lblPlethHigh.Name = "_lblPlethHigh";
            _lblPlethHigh.Size = new System.Drawing.Size(31, 14);            _lblPlethHigh.TabIndex = 97;
            _lblPlethHigh.Text = "1024";            //
            // _lblPlethLow
            //
            _lblPlethLow.AutoSize = true;            _lblPlethLow.BackColor = System.Drawing.Color.Black;            _lblPlethLow.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblPlethLow.ForeColor = System.Drawing.Color.White;            _lblPlethLow.Location = new System.Drawing.Point(645, 295);            _lblPlethLow.Name = "_lblPlethLow";
            _lblPlethLow.Size = new System.Drawing.Size(31, 14);            _lblPlethLow.TabIndex = 98;
            _lblPlethLow.Text = "1024";            //
            // _lblRespHigh
            //
            _lblRespHigh.AutoSize = true;            _lblRespHigh.BackColor = System.Drawing.Color.Black;            _lblRespHigh.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblRespHigh.ForeColor = System.Drawing.Color.White;            _lblRespHigh.Location = new System.Drawing.Point(645, 349);            _lblRespHigh.Name = "_lblRespHigh";
            _lblRespHigh.Size = new System.Drawing.Size(31, 14);            _lblRespHigh.TabIndex = 99;
            _lblRespHigh.Text = "1024";            //
            // _lblSpo2High
            //
            _lblSpo2High.AutoSize = true;            _lblSpo2High.BackColor = System.Drawing.Color.Black;            _lblSpo2High.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblSpo2High.ForeColor = System.Drawing.Color.White;            _lblSpo2High.Location = new System.Drawing.Point(-3, 53);            _lblSpo2High.Name = "_lblSpo2High";
            _lblSpo2High.Size = new System.Drawing.Size(31, 14);            _lblSpo2High.TabIndex = 100;
            _lblSpo2High.Text = "1024";            //
            // _lblNibpHigh
            //
            _lblNibpHigh.AutoSize = true;            _lblNibpHigh.BackColor = System.Drawing.Color.Black;            _lblNibpHigh.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblNibpHigh.ForeColor = System.Drawing.Color.White;            _lblNibpHigh.Location = new System.Drawing.Point(-3, 148);            _lblNibpHigh.Name = "_lblNibpHigh";
            _lblNibpHigh.Size = new System.Drawing.Size(31, 14);            _lblNibpHigh.TabIndex = 101;
            _lblNibpHigh.Text = "1024";            //
            // _lblNibpLow
            //
            _lblNibpLow.AutoSize = true;            _lblNibpLow.BackColor = System.Drawing.Color.Black;            _lblNibpLow.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblNibpLow.ForeColor = System.Drawing.Color.White;            _lblNibpLow.Location = new System.Drawing.Point(-3, 213);            _lblNibpLow.Name = "_lblNibpLow";
            _lblNibpLow.Size = new System.Drawing.Size(31, 14);            _lblNibpLow.TabIndex = 102;
            _lblNibpLow.Text = "1024";            //
            // _lblRrHigh
            //
            _lblRrHigh.AutoSize = true;            _lblRrHigh.BackColor = System.Drawing.Color.Black;            _lblRrHigh.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblRrHigh.ForeColor = System.Drawing.Color.White;            _lblRrHigh.Location = new System.Drawing.Point(-3, 247);            _lblRrHigh.Name = "_lblRrHigh";
            _lblRrHigh.Size = new System.Drawing.Size(31, 14);            _lblRrHigh.TabIndex = 103;
            _lblRrHigh.Text = "1024";            //
            // _lblRrLow
            //
            _lblRrLow.AutoSize = true;            _lblRrLow.BackColor = System.Drawing.Color.Black;            _lblRrLow.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblRrLow.ForeColor = System.Drawing.Color.White;            _lblRrLow.Location = new System.Drawing.Point(-3, 264);            _lblRrLow.Name = "_lblRrLow";
            _lblRrLow.Size = new System.Drawing.Size(31, 14);            _lblRrLow.TabIndex = 104;
            _lblRrLow.Text = "1024";            //
            // _lblEtco2High
            //
            _lblEtco2High.AutoSize = true;            _lblEtco2High.BackColor = System.Drawing.Color.Black;            _lblEtco2High.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblEtco2High.ForeColor = System.Drawing.Color.White;            _lblEtco2High.Location = new System.Drawing.Point(-3, 310);            _lblEtco2High.Name = "_lblEtco2High";
            _lblEtco2High.Size = new System.Drawing.Size(31, 14);            _lblEtco2High.TabIndex = 105;
            _lblEtco2High.Text = "1024";            //
            // _lblEtco2Low
            //
            _lblEtco2Low.AutoSize = true;            _lblEtco2Low.BackColor = System.Drawing.Color.Black;            _lblEtco2Low.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblEtco2Low.ForeColor = System.Drawing.Color.White;            _lblEtco2Low.Location = new System.Drawing.Point(-3, 330);            _lblEtco2Low.Name = "_lblEtco2Low";
            _lblEtco2Low.Size = new System.Drawing.Size(31, 14);            _lblEtco2Low.TabIndex = 106;
            _lblEtco2Low.Text = "1024";            //
            // _lblSiHigh
            //
            _lblSiHigh.AutoSize = true;            _lblSiHigh.BackColor = System.Drawing.Color.Black;            _lblSiHigh.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblSiHigh.ForeColor = System.Drawing.Color.White;            _lblSiHigh.Location = new System.Drawing.Point(-3, 373);            _lblSiHigh.Name = "_lblSiHigh";
            _lblSiHigh.Size = new System.Drawing.Size(31, 14);            _lblSiHigh.TabIndex = 107;
            _lblSiHigh.Text = "1024";            //
            // _lblSiLow
            //
            _lblSiLow.AutoSize = true;            _lblSiLow.BackColor = System.Drawing.Color.Black;            _lblSiLow.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblSiLow.ForeColor = System.Drawing.Color.White;            _lblSiLow.Location = new System.Drawing.Point(-3, 390);            _lblSiLow.Name = "_lblSiLow";
            _lblSiLow.Size = new System.Drawing.Size(31, 14);            _lblSiLow.TabIndex = 108;
            _lblSiLow.Text = "1024";            //
            // _lblTempHigh
            //
            _lblTempHigh.AutoSize = true;            _lblTempHigh.BackColor = System.Drawing.Color.Black;            _lblTempHigh.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblTempHigh.ForeColor = System.Drawing.Color.White;            _lblTempHigh.Location = new System.Drawing.Point(-3, 436);            _lblTempHigh.Name = "_lblTempHigh";
            _lblTempHigh.Size = new System.Drawing.Size(31, 14);            _lblTempHigh.TabIndex = 109;
            _lblTempHigh.Text = "1024";            //
            // _lblTempLow
            //
            _lblTempLow.AutoSize = true;            _lblTempLow.BackColor = System.Drawing.Color.Black;            _lblTempLow.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblTempLow.ForeColor = System.Drawing.Color.White;            _lblTempLow.Location = new System.Drawing.Point(-3, 454);            _lblTempLow.Name = "_lblTempLow";
            _lblTempLow.Size = new System.Drawing.Size(31, 14);            _lblTempLow.TabIndex = 110;
            _lblTempLow.Text = "1024";            //
            // _lblLsiHigh
            //
            _lblLsiHigh.AutoSize = true;            _lblLsiHigh.BackColor = System.Drawing.Color.Black;            _lblLsiHigh.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblLsiHigh.ForeColor = System.Drawing.Color.White;            _lblLsiHigh.Location = new System.Drawing.Point(-3, 494);            _lblLsiHigh.Name = "_lblLsiHigh";
            _lblLsiHigh.Size = new System.Drawing.Size(31, 14);            _lblLsiHigh.TabIndex = 111;
            _lblLsiHigh.Text = "1024";            //
            // _lblLsiLow
            //
            _lblLsiLow.AutoSize = true;            _lblLsiLow.BackColor = System.Drawing.Color.Black;            _lblLsiLow.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblLsiLow.ForeColor = System.Drawing.Color.White;            _lblLsiLow.Location = new System.Drawing.Point(-3, 518);            _lblLsiLow.Name = "_lblLsiLow";
            _lblLsiLow.Size = new System.Drawing.Size(31, 14);            _lblLsiLow.TabIndex = 112;
            _lblLsiLow.Text = "1024";            //
            // _lblSpo2Low
            //
            _lblSpo2Low.AutoSize = true;            _lblSpo2Low.BackColor = System.Drawing.Color.Black;            _lblSpo2Low.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblSpo2Low.ForeColor = System.Drawing.Color.White;            _lblSpo2Low.Location = new System.Drawing.Point(-3, 75);            _lblSpo2Low.Name = "_lblSpo2Low";
            _lblSpo2Low.Size = new System.Drawing.Size(31, 14);            _lblSpo2Low.TabIndex = 113;
            _lblSpo2Low.Text = "1024";            //
            // _lblHrHigh
            //
            _lblHrHigh.AutoSize = true;            _lblHrHigh.BackColor = System.Drawing.Color.Black;            _lblHrHigh.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblHrHigh.ForeColor = System.Drawing.Color.White;            _lblHrHigh.Location = new System.Drawing.Point(-3, 97);            _lblHrHigh.Name = "_lblHrHigh";
            _lblHrHigh.Size = new System.Drawing.Size(31, 14);            _lblHrHigh.TabIndex = 114;
            _lblHrHigh.Text = "1024";            //
            // _lblHrLow
            //
            _lblHrLow.AutoSize = true;            _lblHrLow.BackColor = System.Drawing.Color.Black;            _lblHrLow.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblHrLow.ForeColor = System.Drawing.Color.White;            _lblHrLow.Location = new System.Drawing.Point(-3, 114);            _lblHrLow.Name = "_lblHrLow";
            _lblHrLow.Size = new System.Drawing.Size(31, 14);            _lblHrLow.TabIndex = 115;
            _lblHrLow.Text = "1024";            //
            // _lblLsi2
            //
            _lblLsi2.AutoSize = true;            _lblLsi2.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblLsi2.ForeColor = System.Drawing.Color.Yellow;            _lblLsi2.Location = new System.Drawing.Point(190, 635);            _lblLsi2.Name = "_lblLsi2";
            _lblLsi2.Size = new System.Drawing.Size(67, 29);            _lblLsi2.TabIndex = 116;
            _lblLsi2.Text = "LSI 2";            //
            // _lblTrend10
            //
            _lblTrend10.AutoSize = true;            _lblTrend10.BackColor = System.Drawing.Color.Black;            _lblTrend10.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblTrend10.ForeColor = System.Drawing.Color.White;            _lblTrend10.Location = new System.Drawing.Point(129, 36);            _lblTrend10.Name = "_lblTrend10";
            _lblTrend10.Size = new System.Drawing.Size(23, 14);            _lblTrend10.TabIndex = 117;
            _lblTrend10.Text = "-10";            //
            // _lblTrend20
            //
            _lblTrend20.AutoSize = true;            _lblTrend20.BackColor = System.Drawing.Color.Black;            _lblTrend20.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblTrend20.ForeColor = System.Drawing.Color.White;            _lblTrend20.Location = new System.Drawing.Point(76, 36);            _lblTrend20.Name = "_lblTrend20";
            _lblTrend20.Size = new System.Drawing.Size(23, 14);            _lblTrend20.TabIndex = 118;
            _lblTrend20.Text = "-20";            //
            // _lblTrend30
            //
            _lblTrend30.AutoSize = true;            _lblTrend30.BackColor = System.Drawing.Color.Black;            _lblTrend30.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblTrend30.ForeColor = System.Drawing.Color.White;            _lblTrend30.Location = new System.Drawing.Point(22, 36);            _lblTrend30.Name = "_lblTrend30";
            _lblTrend30.Size = new System.Drawing.Size(23, 14);            _lblTrend30.TabIndex = 119;
            _lblTrend30.Text = "-30";            //
            // _pbLsiLA
            //
            _pbLsiLA.Location = new System.Drawing.Point(12, 623);            _pbLsiLA.Name = "_pbLsiLA";
            _pbLsiLA.Size = new System.Drawing.Size(16, 31);            _pbLsiLA.TabIndex = 120;
            _pbLsiLA.TabStop = false;
            _pbLsiLA.Image = TorvoTro.Properties.Resources.buttonLSILX;
            //
            // _pbLsiRA
            //
            _pbLsiRA.Location = new System.Drawing.Point(263, 628);            _pbLsiRA.Name = "_pbLsiRA";
            _pbLsiRA.Size = new System.Drawing.Size(16, 31);            _pbLsiRA.TabIndex = 121;
            _pbLsiRA.TabStop = false;
            _pbLsiRA.Image = TorvoTro.Properties.Resources.buttonLSIRX;
            //
            // _lblEcgVScale
            //
            _lblEcgVScale.AutoSize = true;            _lblEcgVScale.BackColor = System.Drawing.Color.Black;            _lblEcgVScale.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblEcgVScale.ForeColor = System.Drawing.Color.White;            _lblEcgVScale.Location = new System.Drawing.Point(645, 70);            _lblEcgVScale.Name = "_lblEcgVScale";
            _lblEcgVScale.Size = new System.Drawing.Size(31, 14);            _lblEcgVScale.TabIndex = 95;
            _lblEcgVScale.Text = "1024";            //
            // _lblEcgHScale
            //
            _lblEcgHScale.AutoSize = true;            _lblEcgHScale.BackColor = System.Drawing.Color.Black;            _lblEcgHScale.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblEcgHScale.ForeColor = System.Drawing.Color.White;            _lblEcgHScale.Location = new System.Drawing.Point(645, 70);            _lblEcgHScale.Name = "_lblEcgHScale";
            _lblEcgHScale.Size = new System.Drawing.Size(31, 14);            _lblEcgHScale.TabIndex = 95;
            _lblEcgHScale.Text = "1024";            //
            // _lblPacemaker
            //
            _lblPacemaker.AutoSize = true;            _lblPacemaker.BackColor = System.Drawing.Color.Black;            _lblPacemaker.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblPacemaker.ForeColor = System.Drawing.Color.White;            _lblPacemaker.Location = new System.Drawing.Point(645, 70);            _lblPacemaker.Name = "_lblPacemaker";
            _lblPacemaker.Size = new System.Drawing.Size(31, 14);            _lblPacemaker.TabIndex = 95;
            _lblPacemaker.Text = "";
            //
            // _lblExtended
            //
            _lblExtended.AutoSize = true;            _lblExtended.BackColor = System.Drawing.Color.Black;            _lblExtended.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblExtended.ForeColor = System.Drawing.Color.White;            _lblExtended.Location = new System.Drawing.Point(645, 70);            _lblExtended.Name = "_lblExtended";
            _lblExtended.Size = new System.Drawing.Size(31, 14);            _lblExtended.TabIndex = 95;
            _lblExtended.Text = "";
            //
            // _lblSaturation
            //
            _lblSaturation.AutoSize = true;            _lblSaturation.BackColor = System.Drawing.Color.Black;            _lblSaturation.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            _lblSaturation.ForeColor = System.Drawing.Color.White;            _lblSaturation.Location = new System.Drawing.Point(645, 70);            _lblSaturation.Name = "_lblSaturdation";
            _lblSaturation.Size = new System.Drawing.Size(31, 14);            _lblSaturation.TabIndex = 95;
            _lblSaturation.Text = "";
            //
            // _lblWaveTimeHigh
            //
            _lblWaveTimeHigh.AutoSize = false;            _lblWaveTimeHigh.Size = new System.Drawing.Size(55, _lblWaveTimeHigh.Size.Height);
            _lblWaveTimeHigh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _lblWaveTimeLow.AutoSize = false;            _lblWaveTimeLow.Size = new System.Drawing.Size(55, _lblWaveTimeHigh.Size.Height);
            _lblWaveTimeLow.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _lblEcgHigh.AutoSize = true;            _lblEcgHigh.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _lblEcgLow.AutoSize = true;            _lblEcgLow.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _lblRespHigh.AutoSize = false;            _lblRespHigh.Size = new System.Drawing.Size(30, _lblWaveTimeHigh.Size.Height);
            _lblRespHigh.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _lblRespLow.AutoSize = false;            _lblRespLow.Size = new System.Drawing.Size(30, _lblWaveTimeHigh.Size.Height);
            _lblRespLow.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            _lblPlethHigh.AutoSize = false;            _lblPlethHigh.Size = new System.Drawing.Size(30, _lblWaveTimeHigh.Size.Height);
            _lblPlethHigh.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _lblPlethLow.AutoSize = false;            _lblPlethLow.Size = new System.Drawing.Size(30, _lblWaveTimeHigh.Size.Height);
            _lblPlethLow.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            _btnDec.Size = new Size(20, 20);
            _btnDec.Text = "-";
            _btnDec.UseVisualStyleBackColor = true;
            _btnDec.Click += GraphScaleView;
            _btnInc.Size = new Size(20, 20);
            _btnInc.Text = "+";
            _btnInc.UseVisualStyleBackColor = true;
            _btnInc.Click += GraphScaleView;

            BackgroundImageLayout = ImageLayout.None;
            BackColor = Color.Black;
            ClientSize = new System.Drawing.Size(1152, 891);
            Controls.Add(_btnDec);
            Controls.Add(_btnInc);
            Controls.Add(_lblUpload);
            Controls.Add(_pbLsiRA);
            Controls.Add(_pbLsiLA);
            Controls.Add(_lblTrend30);
            Controls.Add(_lblTrend20);
            Controls.Add(_lblTrend10);
            Controls.Add(_lblLsi2);
            Controls.Add(_lblHrLow);
            Controls.Add(_lblHrHigh);
            Controls.Add(_lblSpo2Low);
            Controls.Add(_lblLsiLow);
            Controls.Add(_lblLsiHigh);
            Controls.Add(_lblTempLow);
            Controls.Add(_lblTempHigh);
            Controls.Add(_lblSiLow);
            Controls.Add(_lblSiHigh);
            Controls.Add(_lblEtco2Low);
            Controls.Add(_lblEtco2High);
            Controls.Add(_lblRrLow);
            Controls.Add(_lblRrHigh);
            Controls.Add(_lblNibpLow);
            Controls.Add(_lblNibpHigh);
            Controls.Add(_lblSpo2High);
            Controls.Add(_lblWaveTimeHigh);
            Controls.Add(_lblWaveTimeLow);
            Controls.Add(_lblLfHfLow);
            Controls.Add(_lblLfHf);
            Controls.Add(_lblHf);
            Controls.Add(_lblLf);
            Controls.Add(_lblLsi1);
            Controls.Add(_sbTrend);
            Controls.Add(_pbHrvAlarm);
            Controls.Add(_pbHrcAlarm);
            Controls.Add(_pbPpAlarm);
            Controls.Add(_pbLsiAlarm);
            Controls.Add(_pbTempAlarm);
            Controls.Add(_pbSiAlarm);
            Controls.Add(_pbEtco2Alarm);
            Controls.Add(_pbRrAlarm);
            Controls.Add(_pbGcsAlarm);
            Controls.Add(_pbSpo2Alarm);
            Controls.Add(_pbHrAlarm);
            Controls.Add(_pbSysAlarm);
            Controls.Add(_pbDiaAlarm);
            Controls.Add(_pbMapAlarm);
            Controls.Add(_pbLsiArrow);
            Controls.Add(_pbTempArrow);
            Controls.Add(_pbSiArrow);
            Controls.Add(_pbEtco2Arrow);
            Controls.Add(_pbRrArrow);
            Controls.Add(_pbNibpArrow);
            Controls.Add(_pbHrArrow);
            Controls.Add(_pbSpo2Arrow);
            Controls.Add(_lblEcgHScale);
            Controls.Add(_lblEcgVScale);
            Controls.Add(_lblExtended);
            Controls.Add(_lblSaturation);
            Controls.Add(_lblPacemaker);
            Controls.Add(_sbWaveform);
            Controls.Add(_lblResp);
            Controls.Add(_lblPleth);
            Controls.Add(_lblEcg);
            Controls.Add(_lblE);
            Controls.Add(_lblV);
            Controls.Add(_lblM);
            Controls.Add(_lblEVal);
            Controls.Add(_lblVVal);
            Controls.Add(_lblMVal);
            Controls.Add(_lblRtsVal);
            Controls.Add(_lblFtsVal);
            Controls.Add(_lblPpVal);
            Controls.Add(_lblRadialVal);
            Controls.Add(_lblHrcVal);
            Controls.Add(_lblHfVal);
            Controls.Add(_lblLfVal);
            Controls.Add(_lblHfLfVal);
            Controls.Add(_lblGcsVal);
            Controls.Add(_lblFts);
            Controls.Add(_lblRts);
            Controls.Add(_lblGcs);
            Controls.Add(_lblHrv);
            Controls.Add(_lblHrc);
            Controls.Add(_lblRadial);
            Controls.Add(_lblPp);
            Controls.Add(_lblLsiVal);
            Controls.Add(_lblHrVal);
            Controls.Add(_lblDiaVal);
            Controls.Add(_lblSysVal);
            Controls.Add(_lblMapVal);
            Controls.Add(_lblRrVal);
            Controls.Add(_lblEtco2Val);
            Controls.Add(_lblSiVal);
            Controls.Add(_lblTempVal);
            Controls.Add(_lblSpo2Val);
            Controls.Add(_lblTempUnits);
            Controls.Add(_lblTemp);
            Controls.Add(_lblEtco2Units);
            Controls.Add(_lblRrUnits);
            Controls.Add(_lblNibpUnits);
            Controls.Add(_lblHrUnits);
            Controls.Add(_lblEtco2);
            Controls.Add(_lblNibp);
            Controls.Add(_lblLsi);
            Controls.Add(_lblSi);
            Controls.Add(_lblRr);
            Controls.Add(_lblHr);
            Controls.Add(_lblSpo2);
            Name = "TraumaBayPanel";
            Text = "Radial";
            ((System.ComponentModel.ISupportInitialize)(_pbEcg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbPleth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbResp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbSpo2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbHr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbNibp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbRr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbEtco2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbSi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbTemp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbLsi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbSpo2Arrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbHrArrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbNibpArrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbRrArrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbEtco2Arrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbSiArrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbTempArrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbLsiArrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbLsiAlarm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbTempAlarm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbSiAlarm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbEtco2Alarm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbRrAlarm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbDiaAlarm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbHrAlarm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbSpo2Alarm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbGcsAlarm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbMapAlarm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbSysAlarm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbHrcAlarm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbPpAlarm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbHrvAlarm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbLsiLA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pbLsiRA)).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
