/*
 * Prints a patient's recorded data as a rotated text table of vitals and, if chosen, a page of
 * ECG, pleth and resp waveform strips. CreateDocument must run before printing. It reads records
 * through PatientFileHandling and decodes them with RallenorAdaptor into one tab-separated string.
 * It also resets the paging cursor and, when waveforms are chosen, fills the three GraphData
 * strips through CreateWaveform and UpdateWaveforms. OnPrintPage then uses that string one page at
 * a time, keeping its place in _lastFind, _prevFind and _lineCount between calls, and draws the
 * chart on the page after the text runs out. PRINT_VITALS, PRINT_WAVEFORM and PRINT_INTERVAL
 * choose what is printed and must be set before CreateDocument.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;

namespace TorvoTro
{
    public class PrintData : PrintDocument
    {
        private const long classId = 38L;

        private bool _vitals;
        private bool _waveform;
        private int _interval;
        private int _edition;
        Patient _patient;
        PatientFileHandling _fileHandling;
        RallenorAdaptor _rallenorAdaptor;

        /// <summary>
        /// Whole table text built by CreateDocument; OnPrintPage cuts it into pages.
        /// </summary>
        private string _printOutput;
        /// <summary>
        /// Paging cursor carried between OnPrintPage calls: the index of the last newline used, or
        /// -1 once the text is used up or the table was not chosen, which sends the next page to
        /// the chart branch.
        /// </summary>
        private int _lastFind;
        /// <summary>
        /// Start of the next line not yet printed.
        /// </summary>
        private int _prevFind;
        /// <summary>
        /// Lines already placed on the current page, counted modulo the page's line capacity.
        /// </summary>
        private int _lineCount;

        private GraphData _gEcg;
        private GraphData _gResp;
        private GraphData _gPleth;

        /// <summary>
        /// Strip rectangles set by CreateWaveform; OnPrintPage sizes its chart bitmap from _rResp,
        /// the lowest strip.
        /// </summary>
        private Rectangle _rEcg;
        private Rectangle _rResp;
        private Rectangle _rPleth;


        public PrintData(Patient patient, int edition)
            : base()
        {
            _edition = edition;
            _rEcg = new Rectangle();
            _rResp = new Rectangle();
            _rPleth = new Rectangle();
            _fileHandling = new PatientFileHandling();
            _rallenorAdaptor = new RallenorAdaptor();

            //set in form as checkbox,  use property for set
            _vitals = false;
            _waveform = false;
            _interval = 60;

            _patient = patient;

            // Initial capacities equal the 20-record buffers in CreateWaveform: 230, 75 and 10
            // samples per record times 20; CreateWaveform resizes them with SetDataSize.
            _gEcg = new GraphData(4600, 100, -1, Color.Black);
            _gPleth = new GraphData(1500, 100, -1, Color.Black);
            _gResp = new GraphData(200, 100, -1, Color.Black);

            _gEcg.SetScaleMin(true);
            _gResp.SetScaleMin(true);
            _gPleth.SetScaleMin(true);
            // The strips are drawn in black on the white page.
            _gEcg.SetAutoClearBg(false);
            _gResp.SetAutoClearBg(false);
            _gPleth.SetAutoClearBg(false);
        }

        protected override void OnPrintPage(System.Drawing.Printing.PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            // Under Mono (libgdiplus) one Graphics serves every page, and it draws in points, not
            // in hundredths of an inch.
            if (Type.GetType("Mono.Runtime") != null)
            {
                e.Graphics.ResetTransform();
                e.Graphics.ScaleTransform(0.72f, 0.72f);
            }
            // Once the table is done, or when it was not chosen, the chart has its own page.
            if (_lastFind < 0)
            {
                if (_waveform)
                {
                    // _rResp is the bottom strip, so its right and bottom edges bound all three
                    // strips.
                    using (Bitmap chart = new Bitmap(_rResp.Right, _rResp.Bottom))
                    {
                        using (Graphics g = Graphics.FromImage(chart))
                        {
                            g.Clear(Color.White);
                            // Labels go in first at each strip's top-left corner; the graphs then
                            // draw over the same bitmap without clearing it, so the labels stay.
                            g.DrawString("ECG", SystemFonts.DefaultFont, Brushes.Black, _rEcg.Location);
                            g.DrawString("Pleth", SystemFonts.DefaultFont, Brushes.Black, _rPleth.Location);
                            g.DrawString("Resp", SystemFonts.DefaultFont, Brushes.Black, _rResp.Location);
                        }
                        _gEcg.Draw(chart);
                        _gPleth.Draw(chart);
                        _gResp.Draw(chart);
                        // The margin bounds are in the page's own units: the chart takes no scale.
                        e.Graphics.ResetTransform();
                        e.Graphics.DrawImage(chart, e.MarginBounds);
                    }
                }
                // Nothing follows the chart page; with no text left and no waveforms chosen the
                // job ends here.
                e.HasMorePages = false;
                return;
            }
            bool fullstrfound = false;
            Font printFont = new Font("Courier New", 12);
            // The page is drawn rotated, so text lines stack across the paper's width, and the
            // room for them is that width less 1.2 times the top margin. A Width of 850, a Top
            // margin of 100 and a font Height of 19 give 730 / 19 - 1 = 37 lines per page.
            int length = DefaultPageSettings.PaperSize.Width - (int)((float)DefaultPageSettings.Margins.Top * 1.2f);
            int lineCount = length / printFont.Height -  1;
            string outputSection = "";
            e.HasMorePages = false;

            // Takes one line per pass, from _prevFind through its newline, until the page is full
            // or IndexOf finds no further newline and leaves _lastFind at -1.
            while (!fullstrfound && ((_lastFind = _printOutput.IndexOf('\n', _lastFind + 1)) > 0))
            {
                // When the count wraps to zero the page holds lineCount lines, so this page stops
                // and another is requested.
                _lineCount = (_lineCount + 1) % lineCount;
                outputSection += _printOutput.Substring(_prevFind, (_lastFind + 1) - _prevFind);
               
                if (_lineCount == 0)
                {
                    e.HasMorePages = true;
                    fullstrfound = true;
                }

                _prevFind = _lastFind + 1;
            }
            // The text ran out on this page, so one more page is needed for the chart branch
            // above.
            if (_lastFind < 0 && _waveform)
            {
                e.HasMorePages = true;
            }

            // After RotateTransform(90) a point (x, y) lands at device (-y, x), so y = Top - Width
            // puts the first line one top margin in from the paper's far edge, with later lines
            // moving back across the width.
            e.Graphics.RotateTransform(90);
            e.Graphics.DrawString(outputSection, printFont, Brushes.Black, 0, DefaultPageSettings.Margins.Top - DefaultPageSettings.PaperSize.Width);
        }

        private void PrintHandle()
        {

        }

        public void CreateDocument()
        {
            StringBuilder output_fprint;
            byte[] data_array;
            int hour;
            int minute;
            int second;
            Patient temppatient = new Patient();
            hour = _patient.data_sequence_number / 3600;
            minute = _patient.data_sequence_number % 3600 / 60;
            second = _patient.data_sequence_number % 60;
            temppatient.ClearPatient();
            // Capacity allows about 255 characters per record.
            output_fprint = new StringBuilder(_patient.data_sequence_number * 255);
            output_fprint.AppendFormat("Unique ID: {0}\tDevice ID: {1}\n\n", new string(_patient.unique_id), new string(_patient.device_id));
            output_fprint.Append("TIME\tBPM\tSPO2\tSYS\tDIA\tMAP\tRR\tTEMP\tGCS\tE\tV\tM\n\n");

            // Record index i also serves as seconds since the first record and steps by
            // PRINT_INTERVAL: at 60, rows come from records 0, 60, 120 and so on.
            for (int i = 0; i < _patient.data_sequence_number; i += _interval)
            {
                // For i = 3725: 3725 / 3600 = 1, 125 / 60 = 2 and 3725 % 60 = 5, printed as
                // 1:02:05.
                hour = i / 3600;
                minute = (i % 3600) / 60;
                second = i % 60;
                
                data_array = _fileHandling.ReadPatientData(_patient.data_file_handle, i, 1);
                // Only records for which CheckForErrors returns 1 get a row, so others leave a gap
                // in the times; the same temppatient is refilled by extractPatient each time.
                if (_fileHandling.CheckForErrors(data_array) == 1)
                {
                    _rallenorAdaptor.extractPatient(data_array, ref temppatient, null);

                    output_fprint.AppendFormat("{0}:{1:00}:{2:00}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}\t{10}\t{11}\t{12}\t{13}\n",
                        hour, minute, second, temppatient.HR_PD, temppatient.SPO2_PD, temppatient.SYS_PD, temppatient.DIA_PD, temppatient.MAP_PD, temppatient.RR_PD, temppatient.TEMP_PD, temppatient.GCS_PD, temppatient.GCS_E_PD, temppatient.GCS_V_PD, temppatient.GCS_M_PD);
                }
            }
                // Resets the paging cursor so each print starts at the top; -1 skips the table and
                // sends the first page straight to the chart branch.
                _lastFind = _vitals ? 0 : -1;
                _prevFind = 0;
                _lineCount = 0;
                _printOutput = output_fprint.ToString();
            if (_waveform)
            {
                // The strips cover the chosen interval, up to the newest record.
                int start = Math.Max(_patient.data_sequence_number - _interval, 0);
                // With 500 records and an interval of 60, start is 440 and 60 records are drawn;
                // with fewer records than the interval, start is 0 and all are drawn. Strips are
                // laid out over the page's full Bounds.
                CreateWaveform(start, _patient.data_sequence_number - start, DefaultPageSettings.Bounds.Size);
            }
        }

        /// <summary>
        /// Fills the ECG, pleth and resp strips from length records starting at startDsn, read 20
        /// at a time, and lays them out one above the other in size.
        /// </summary>
        public void CreateWaveform(int startDsn, int length, Size size)
        {
            // Buffers for one 20-record read: 230 ECG, 10 resp and 75 pleth samples per record.
            int[] ecg = new int[230 * 20];
            int[] resp = new int[10 * 20];
            int[] pleth = new int[75 * 20];
            // Max with 1 keeps each strip's data size above zero when length is 0.
            _gEcg.SetDataSize(Math.Max(length, 1) * 230);
            _gResp.SetDataSize(Math.Max(length, 1) * 10);
            _gPleth.SetDataSize(Math.Max(length, 1) * 75);
            for (int dsn = startDsn; dsn < startDsn + length; dsn += 20)
            {
                // The last read may be short: a length of 45 gives reads of 20, 20 and 5 records,
                // and only count records' worth of each buffer is copied.
                int count = Math.Min(20, startDsn + length - dsn);
                _rallenorAdaptor.ExtractWaveforms(ecg, resp, pleth, _fileHandling.ReadPatientData(_patient.data_file_handle, dsn, count));
                // Each chunk lands at its record offset from startDsn times the per-record sample
                // count, so the chunks sit end to end.
                Array.Copy(ecg, 0, _gEcg._graphData, (dsn - startDsn) * 230, count * 230);
                Array.Copy(resp, 0, _gResp._graphData, (dsn - startDsn) * 10, count * 10);
                Array.Copy(pleth, 0, _gPleth._graphData, (dsn - startDsn) * 75, count * 75);
            }
            // Splits the height into three equal bands, ECG, pleth and resp from the top, each
            // strip 20 units shorter than its band; a height of 1100 gives strips starting at 0,
            // 366 and 732, each 346 high.
            int strip = size.Height / 3;
            _rEcg = new Rectangle(0, 0, size.Width, strip - 20);
            _rPleth = new Rectangle(0, strip, size.Width, strip - 20);
            _rResp = new Rectangle(0, 2 * strip, size.Width, strip - 20);
            UpdateWaveforms(false);
        }

        public void UpdateWaveforms(bool updateLag)
        {
            long latency;
            latency = DateTime.Now.Ticks;

            // Each graph gets its rectangle, then its range from its current data, and is then
            // scaled.
            _gEcg.SetLocation(_rEcg);
            _gEcg.SetMinMax();
            _gEcg.ScaleGraph();

            _gPleth.SetLocation(_rPleth);
            _gPleth.SetMinMax();
            _gPleth.ScaleGraph();

            _gResp.SetLocation(_rResp);
            _gResp.SetMinMax();
            _gResp.ScaleGraph();

            latency = DateTime.Now.Ticks - latency;

            return;
        }

        #region PUBLIC PROPERTIES
        public bool PRINT_VITALS
        {
            get { return _vitals; }
            set { _vitals = value; }
        }

        public bool PRINT_WAVEFORM
        {
            get { return _waveform; }
            set { _waveform = value; }
        }

        /// <summary>
        /// Step between table rows in records, and also the number of newest records CreateWaveform
        /// draws.
        /// </summary>
        public int PRINT_INTERVAL
        {
            get { return _interval; }
            set { _interval = value; }
        }
        #endregion
    }
}
