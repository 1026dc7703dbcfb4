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
                string folder = "MIVAREL DATA/" + patient.monitoring_period_start.ToString("MM-dd-yyyy-hh-mm-ss") + "_EX01";
                Directory.CreateDirectory(folder);
                File.WriteAllLines(folder + "/EX01_numerics.xls", Enumerable.Repeat("stale", 500));
                int records = patient.data_sequence_number;

                new FileClosing(station.Form).WriteFiles(patient, null, 0);

                string[] numerics = File.ReadAllLines(folder + "/EX01_numerics.xls");
                Assert.Equal(records + 1, numerics.Length);
                Assert.Contains("\tSI\tHRV HF\tHRV LF\tHRC\t", numerics[0]);
                string[] row = numerics[3].Split('\t');
                Assert.Equal(new[] { "0:00:02", "97", "75", "120", "80" }, row.Take(5));
                string[] ecg = File.ReadAllLines(folder + "/EX01_ecg.xls");
                Assert.Equal("SAMPLE RATE = 230", ecg[0]);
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
                    PrintData print = new PrintData(patient, 0) { PRINT_VITALS = true, PRINT_INTERVAL = interval };
                    print.CreateDocument();
                    string[] rows = ((string)Station.Get(print, "_printOutput")).Split('\n').Skip(4).Where(l => l.Length > 0).ToArray();
                    Assert.Equal((patient.data_sequence_number + interval - 1) / interval, rows.Length);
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
                int start = patient.data_sequence_number - 60;

                GraphData ecg = (GraphData)Station.Get(print, "_gEcg");
                int[] expected = new int[230];
                new RallenorAdaptor().ExtractWaveforms(expected, new int[10], new int[75], monitor.Record(start + 5));
                Assert.Equal(60 * 230, ecg._graphData.Length);
                Assert.Equal(expected, ecg._graphData.Skip(5 * 230).Take(230));
                Assert.Equal(60 * 75, ((GraphData)Station.Get(print, "_gPleth"))._graphData.Length);

                using (Bitmap page = new Bitmap(850, 1100))
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    PrintPageEventArgs e = new PrintPageEventArgs(g, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), null);
                    typeof(PrintData).GetMethod("OnPrintPage", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(print, new object[] { e });
                    Assert.False(e.HasMorePages);
                    Assert.Contains(Enumerable.Range(100, 650), x => page.GetPixel(x, 250).ToArgb() == Color.Black.ToArgb());
                }
            }
        }
    }
}
