using System;
using System.IO;
using System.Linq;
using System.Net;
using MonitorStandIn;
using Xunit;

namespace TorvoTro.Tests
{
    public class AlgorithmTests
    {
        /// <summary>A monitor sending live from firstDsn whose earlier records the station gets as history.</summary>
        internal static BedsideMonitor BackFilled(Station station, string uniqueId, int firstDsn, int hr, int variation, string local)
        {
            BedsideMonitor monitor = new BedsideMonitor(uniqueId) { Hr = hr, HrVariation = variation, Local = IPAddress.Parse(local) };
            // Live sending begins at record firstDsn. Records below it reach the station only
            // through the loop below, once the patient exists.
            monitor.Start(new IPEndPoint(IPAddress.Loopback, 2001), firstDsn);
            station.WaitForPatient(uniqueId);
            for (int dsn = 0; dsn < firstDsn; dsn++)
            {
                // The clone is passed by ref, so the call that takes it can never change the
                // monitor's own copy of the record.
                byte[] record = (byte[])monitor.Record(dsn).Clone();
                station.Container.LoadPatientData(ref record, local, false, true, true);
            }
            return monitor;
        }

        [Fact]
        public void The_processing_thread_computes_HRC_and_HRV_from_stored_records_and_they_are_recorded()
        {
            using (Station station = Station.Start(MivarelConfig.HIGH))
            using (BedsideMonitor monitor = BackFilled(station, "AL01", 300, 75, 4, "127.0.0.1"))
            {
                Patient patient = station.WaitForPatient("AL01");
                // The wait ends when a computed HRC appears in the patient, which needs enough
                // stored beats. That is why 300 records are back-filled.
                Assert.True(Station.WaitFor(() => patient.hrc > 0, 15000));
                // 184 +/- 4 samples at 230 Hz: successive intervals differ by 34 or 35 ms.
                Assert.InRange(patient.hrc, 3.2, 3.5);
                // A variation of 4 samples is a beat-to-beat change, so high-frequency power is
                // expected to exceed low-frequency power.
                Assert.True(patient.hrv_lf >= 0 && patient.hrv_hf > patient.hrv_lf);

                // The record is picked two ahead of the current one and checked only once stored.
                // It arrives after hrc became positive, so the value should be in it.
                int recorded = patient.data_sequence_number + 2;
                Assert.True(Station.WaitFor(() => patient.data_sequence_number > recorded, 5000));
                byte[] stored = new PatientFileHandling().ReadPatientData(patient.data_file_handle, recorded, 1);
                // Bytes 480 and 481 are read big-endian in hundredths. For example, 0x01 0x4F
                // gives 335, which is 3.35.
                Assert.InRange((stored[480] << 8 | stored[481]) / 100.0, 3.2, 3.5);
                Assert.NotEqual(255, stored[486]);
            }
        }

        [Fact]
        public void Each_patient_gets_an_LSI_window_of_its_own_vitals()
        {
            using (Station station = Station.Start(MivarelConfig.HIGH))
            using (BackFilled(station, "LW01", 200, 60, 0, "127.0.0.2"))
            using (BackFilled(station, "LW02", 200, 120, 0, "127.0.0.3"))
            {
                Patient second = station.WaitForPatient("LW02");
                // Each patient has its own HR: 60 for LW01 and 120 for LW02. Both array entries
                // must show 120, never the other patient's 60.
                Assert.True(Station.WaitFor(() => second.lsiVars.DSN > 0, 15000));
                double[] vars = second.lsiVars.VarToArray();
                Assert.Equal(120, vars[2]);
                Assert.Equal(120, vars[14]);
            }
        }

        [Fact]
        public void HRV_of_a_constant_RR_series_is_zero_an_alternating_one_is_high_frequency_and_a_slow_swing_low()
        {
            HRV hrv = new HRV(4);
            // 200 identical 800 ms intervals have no variation, so both bands must be zero to six
            // decimals.
            HRVPoint constant = hrv.ComputeHRV(Enumerable.Repeat(800, 200).ToArray());
            Assert.Equal(0, constant.LF, 6);
            Assert.Equal(0, constant.HF, 6);

            // Intervals that alternate at every beat swing as fast as the series can, so that
            // power falls in HF.
            HRVPoint alternating = hrv.ComputeHRV(Enumerable.Range(0, 200).Select(i => i % 2 == 0 ? 800 : 820).ToArray());
            Assert.True(alternating.HF > alternating.LF);
            // 256 s of beats, the 1024 points at 4 Hz, swinging every 10 s: 0.1 Hz is low frequency.
            HRVPoint slow = hrv.ComputeHRV(Enumerable.Range(0, 320).Select(i => 800 + (int)(40 * Math.Sin(2 * Math.PI * i / 12.5))).ToArray());
            Assert.True(slow.LF > slow.HF);
            // A single interval gives no spectrum, and null is returned.
            Assert.Null(hrv.ComputeHRV(new[] { 800 }));
        }

        [Fact]
        public void HRC_is_the_mean_successive_difference_as_a_percent_of_1024_ms()
        {
            HRC hrc = new HRC();
            int[] alternating = Enumerable.Range(0, 200).Select(i => i % 2 == 0 ? 800 : 820).ToArray();
            // All 199 successive differences of the 800/820 series are 20, so the raw sum is 199 ×
            // 20 = 3980.
            Assert.Equal(3980, hrc.ComputeHrc(alternating, false));
            // The percent form is 3980 / 200 values = 19.9, and 19.9 / 1024 × 100 = 1.9434.
            Assert.Equal(1.9434, hrc.ComputeHrc(alternating, true), 4);
            Assert.Equal(0, hrc.ComputeHrc(Enumerable.Repeat(800, 200).ToArray(), true));
        }

        [Fact]
        public void TestHrAlg_writes_HRC_and_HF_LF_for_a_peaks_file()
        {
            Station.UseOutputFolder();
            int peak = 0;
            // Peak positions run 200, 405, 605, 810 and so on: spacings that alternate 200 and
            // 205, each line followed by " x".
            File.WriteAllLines("peaks_in.txt", Enumerable.Range(0, 211).Select(i => (peak += i % 2 == 0 ? 200 : 205) + " x"));

            new TestHrAlg("peaks_in.txt", "hr_out.txt").RunTest();

            string[] first = File.ReadAllLines("hr_out.txt")[0].Split(' ');
            // The second field matches the rounded HRC of the 800/820 ms series above, so these
            // spacings come out as those intervals.
            Assert.Equal("1.943", first[1]);
            Assert.True(double.Parse(first[2], System.Globalization.CultureInfo.InvariantCulture) > 1);
        }

        [Fact]
        public void TestLsi_runs_the_hospital_model_on_each_line_of_its_csv()
        {
            Station.UseOutputFolder();
            // TestLsi reads 6.txt from this fixed folder under Program.DIRECTORY_DRIVE and writes
            // output.csv next to it. The test creates the folder first.
            string folder = Program.DIRECTORY_DRIVE + "/Documents and Settings/Administrator/Desktop/Test/";
            Directory.CreateDirectory(folder);
            File.WriteAllLines(folder + "6.txt", new[] {
                string.Join(",", NewLsiWeights.hospitalMeans.Select(v => v.ToString(System.Globalization.CultureInfo.InvariantCulture))),
                string.Join(",", Enumerable.Repeat("-999", 19)) });

            new TestLsi().ProcessLsi();

            string[] lines = File.ReadAllLines(folder + "output.csv");
            Assert.Equal(2, lines.Length);
            // There is one output line per input line, each led by the file name and two spaces,
            // then the score.
            Assert.StartsWith("6.txt  0.6152", lines[0]);
            Assert.StartsWith("6.txt  0.257", lines[1]);
        }

        [Fact]
        public void Sample_and_approximate_entropy_are_near_zero_for_a_periodic_series_and_high_for_a_random_one()
        {
            // The series 1,2,1,2… with r 0.5 and m 2 repeats exactly, so both entropies are about
            // zero.
            int[] periodic = Enumerable.Range(0, 100).Select(i => 1 + i % 2).ToArray();
            Random random = new Random(1);
            // Seed 1 makes the uniform 0–99 noise the same on every run, so the 0.9–1.1 band stays
            // stable.
            int[] noise = Enumerable.Range(0, 300).Select(i => random.Next(0, 100)).ToArray();

            Assert.InRange(SampEnt.SaEn(periodic, 0.5, 2), -0.01, 0.01);
            Assert.InRange(ApproxEnt.ApEn(periodic, 0.5, 2), -0.01, 0.01);
            Assert.InRange(SampEnt.SaEn(noise, 20, 2), 0.9, 1.1);
            Assert.InRange(ApproxEnt.ApEn(noise, 20, 2), 0.9, 1.1);
        }

        [Fact]
        public void TrendLogic_reads_a_rising_series_as_increasing_and_a_missing_one_as_invalid()
        {
            TrendLogic trend = new TrendLogic();
            // Values 1 to 10 rise steadily. A series made only of the value given as the third
            // argument (-1) yields INVALID.
            Assert.Equal(TrendLogic.INCREASING, trend.CalculateTrend(Enumerable.Range(1, 10).Select(i => (double)i).ToArray(), 3, -1));
            Assert.Equal(TrendLogic.INVALID, trend.CalculateTrend(Enumerable.Repeat(-1.0, 10).ToArray(), 3, -1));
        }
    }
}
