using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net;
using MonitorStandIn;
using Xunit;

namespace TorvoTro.Tests
{
    public class ExportPrintTests
    {
        [Fact]
        public void WriteFiles_exports_the_stored_numerics_and_waveforms_and_rewrites_without_stale_lines()
        {
            using (Station station = Station.Start(MivarelConfig.HIGH))
            using (BedsideMonitor monitor = AlgorithmTests.BackFilled(station, "EX01", 10, 75, 0, "127.0.0.1"))
            {
                Patient patient = station.WaitForPatient("EX01");
                // The station's own HRC and HRV are packed into the records stored after they are set.
                patient.hrc = 5.25f;
                patient.hrv_hf = 33.5f;
                patient.hrv_lf = 4;
                // The wait runs until the sequence number passes marked, so record number marked
                // is stored after the three assignments above and must carry them.
                int marked = patient.data_sequence_number + 2;
                Assert.True(Station.WaitFor(() => patient.data_sequence_number > marked, 5000));
                // The test builds the folder name the export uses from the monitoring start time
                // and the unique id, so the stale file below lands where WriteFiles will write.
                string folder = "MIVAREL DATA/" + patient.monitoring_period_start.ToString("MM-dd-yyyy-HH-mm-ss") + "_EX01";
                Directory.CreateDirectory(folder);
                // 500 stale lines is far more than the records back-filled, so any stale line left
                // after the export would push the line count past records + 1.
                File.WriteAllLines(folder + "/EX01_numerics.xls", Enumerable.Repeat("stale", 500));
                // The count is taken before exporting because the monitor keeps sending, and later
                // records could be added while the files are written.
                int records = patient.data_sequence_number;

                new FileClosing(station.Form).WriteFiles(patient, null, 0);

                string[] numerics = File.ReadAllLines(folder + "/EX01_numerics.xls");
                // One header line plus one line per stored record, with record k on line k + 1.
                Assert.Equal(records + 1, numerics.Length);
                Assert.Contains("\tSI\tHRV HF\tHRV LF\tHRC\t", numerics[0]);
                string[] row = numerics[3].Split('\t');
                Assert.Equal(new[] { "0:00:02", "97", "75", "120", "80" }, row.Take(5));
                // Columns 11 to 13 hold HRV HF, HRV LF and HRC, per the header, and early records
                // stored before the assignments show -1 there.
                Assert.Equal(new[] { "-1", "-1", "-1" }, row.Skip(11).Take(3));
                Assert.Equal(new[] { "33.5", "4", "5.25" }, numerics[marked + 1].Split('\t').Skip(11).Take(3));
                string[] ecg = File.ReadAllLines(folder + "/EX01_ecg.xls");
                Assert.Equal("SAMPLE RATE = 230", ecg[0]);
                // Two lines come before the samples, and each record adds 230 ECG samples,
                // matching the sample rate on the first line.
                Assert.Equal(2 + records * 230, ecg.Length);
                Assert.Equal("100\t2848", ecg[2 + 100]);
            }
        }

        [Fact]
        public void CreateDocument_prints_a_table_row_each_interval_only_when_vitals_are_chosen()
        {
            using (Station station = Station.Start(MivarelConfig.HIGH))
            using (BedsideMonitor monitor = AlgorithmTests.BackFilled(station, "PR01", 620, 75, 0, "127.0.0.1"))
            {
                Patient patient = station.WaitForPatient("PR01");
                foreach (int interval in new[] { 60, 300, 600 })
                {
                    // PRINT_VITALS is set, so the vitals table is built, and each pass of the loop
                    // uses a new interval.
                    PrintData print = new PrintData(patient, 0) { PRINT_VITALS = true, PRINT_INTERVAL = interval };
                    print.CreateDocument();
                    // CreateDocument leaves its text in the private _printOutput field, which the
                    // test reads instead of printing.
                    string[] lines = ((string)Station.Get(print, "_printOutput")).Split('\n');
                    Assert.Equal(new[] { "TIME", "BPM", "SPO2" }, lines[2].Split('\t').Take(3));
                    // Table rows start on the fifth line and blank lines are dropped.
                    string[] rows = lines.Skip(4).Where(l => l.Length > 0).ToArray();
                    // One row per started interval, found by ceiling division: with 620 records
                    // and interval 300, (620 + 299) / 300 = 3 rows, at 0, 300 and 600.
                    Assert.Equal((patient.data_sequence_number + interval - 1) / interval, rows.Length);
                    // The second row is timed at one interval in, as h:mm:00, so 300 gives 0:05:00
                    // and 600 gives 0:10:00.
                    Assert.StartsWith(string.Format("{0}:{1:00}:00\t75\t97\t120\t80", interval / 3600, interval / 60 % 60), rows[1]);
                }
            }
        }

        [Fact]
        public void The_ECG_chart_fills_the_strips_from_the_stored_records_of_the_interval_and_prints_a_page()
        {
            using (Station station = Station.Start(MivarelConfig.HIGH))
            using (BedsideMonitor monitor = AlgorithmTests.BackFilled(station, "PR02", 70, 75, 0, "127.0.0.1"))
            {
                Patient patient = station.WaitForPatient("PR02");
                PrintData print = new PrintData(patient, 0) { PRINT_WAVEFORM = true, PRINT_INTERVAL = 60 };
                print.CreateDocument();
                // The chart covers the last 60 stored records, so start is the first record of
                // that interval.
                int start = patient.data_sequence_number - 60;

                GraphData ecg = (GraphData)Station.Get(print, "_gEcg");
                int[] expected = new int[230];
                // The expected strip is unpacked from record start + 5 with the same adaptor,
                // taking its 230 ECG samples.
                new RallenorAdaptor().ExtractWaveforms(expected, new int[10], new int[75], monitor.Record(start + 5));
                Assert.Equal(60 * 230, ecg._graphData.Length);
                // Each record fills its own 230-sample slice in record order, so slice 5 must
                // equal record start + 5.
                Assert.Equal(expected, ecg._graphData.Skip(5 * 230).Take(230));
                // The pleth strip holds 75 samples for each of the 60 records.
                Assert.Equal(60 * 75, ((GraphData)Station.Get(print, "_gPleth"))._graphData.Length);

                using (Bitmap page = new Bitmap(850, 1100))
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    // The margin rectangle spans x from 100 to 750 on an 850 by 1100 page.
                    PrintPageEventArgs e = new PrintPageEventArgs(g, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), null);
                    // OnPrintPage is private, so it is invoked directly with a Graphics drawn onto
                    // a bitmap, and no printer is needed.
                    typeof(PrintData).GetMethod("OnPrintPage", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(print, new object[] { e });
                    Assert.False(e.HasMorePages);
                    // The chart fills the margins: it reaches their last quarter.
                    Assert.Contains(Enumerable.Range(600, 150), x => page.GetPixel(x, 250).ToArgb() == Color.Black.ToArgb());
                }
            }
        }
    }
}
