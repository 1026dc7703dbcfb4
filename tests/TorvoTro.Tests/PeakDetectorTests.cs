/*
 * Checks R-peak detection on a made-up 230 Hz ECG. The first test runs the file-based
 * TestPeakDetect tool. The second feeds PeakDetector one-second blocks with record numbers until
 * its interval buffer is full. Beats are 184 samples apart, so every interval is 184 / 230 s = 800
 * ms.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace TorvoTro.Tests
{
    public class PeakDetectorTests
    {
        /// <summary>230 Hz ECG: baseline 2048, a triangular R wave of 800 every 184 samples (75 bpm).</summary>
        public static int[] Ecg(int start, int length)
        {
            int[] ecg = new int[length];
            for (int i = 0; i < length; i++)
            {
                // Peaks sit at samples 100 + 184k. C# % is negative before sample 100, so Abs and
                // the Min below give the distance to the nearest peak. For example, i = 90 gives
                // 10.
                int d = System.Math.Abs((start + i - 100) % 184);
                d = System.Math.Min(d, 184 - d);
                // Within 8 samples of a peak the height falls linearly from 800 to 0. At d = 2 it
                // is 800 × 6 / 8 = 600.
                ecg[i] = 2048 + (d < 8 ? 800 * (8 - d) / 8 : 0);
            }
            return ecg;
        }

        [Fact]
        public void TestPeakDetect_finds_every_beat_184_samples_apart()
        {
            Station.UseOutputFolder();
            // Writes 30 s of samples, each followed by a tab and 0.
            File.WriteAllLines("ecg.txt", Ecg(0, 230 * 30).Select(v => v + "\t0"));

            new TestPeakDetect("ecg.txt", "peaks.txt").RunTest();

            string[][] beats = File.ReadAllLines("peaks.txt").Select(l => l.Split('\t')).ToArray();
            Assert.Equal(28, beats.Length);
            // The first line is left out of the spacing check. All other lines must show 184 in
            // the third column.
            Assert.All(beats.Skip(1), b => Assert.Equal("184", b[2]));
        }

        [Fact]
        public void Process_follows_the_record_number_and_gives_intervals_in_ms_once_full()
        {
            PeakDetector detector = new PeakDetector();
            // Records skipped by the caller (every other one here) leave last_dsn on the record
            // after the last one fed.
            for (int block = 0; !detector.IsPeakFull(); block++)
            {
                // Each block is 230 samples, one second, and record numbers step by two: 10, 12,
                // 14 and so on.
                detector.Process(Ecg(block * 230, 230), 10 + 2 * block);
                Assert.Equal(11 + 2 * block, detector.last_dsn);
                // Bounds the loop, so a detector that never fills fails instead of hanging.
                Assert.True(block < 300);
            }

            Assert.All(detector.GetPeaks(), rr => Assert.Equal(800, rr));
        }
    }
}
