/*
 * Replays peak positions from a text file through HRC and HRV and writes one result line per
 * batch. RunTest reads ten lines at a time through LoadRR, which turns peak positions into R-R
 * intervals stored in a 200-slot ring buffer. Once the buffer has filled, each batch writes the
 * last peak, the HRC percentage and the HF/LF ratio.
 */
using System;
using System.IO;

namespace TorvoTro
{
    class TestHrAlg
    {
        private StreamReader reader;
        private StreamWriter writer;
        private int samp_freq = 250;
        private int lastPeak;
        private int currentPeak;
        private int[] rrintervals = new int[200];
        private int index = 0;
        private bool isFull = false;

        public TestHrAlg(string input_path, string output_path)
        {
            reader = new StreamReader(File.Open(input_path, FileMode.Open, FileAccess.Read));
            writer = new StreamWriter(File.Open(output_path, FileMode.Create, FileAccess.Write));
        }

        public void RunTest()
        {
            HRC hrc = new HRC();
            HRV hrv = new HRV(4);
            HRVPoint hrvPoint;
            double hrcVal = 0;
            while (!reader.EndOfStream)
            {
                LoadRR(10);
                if (isFull)
                {
                    // The buffer is passed in slot order, so after wrap-around the oldest and
                    // newest intervals sit next to each other.
                    hrvPoint = hrv.ComputeHRV(this.rrintervals);
                    hrcVal = hrc.ComputeHrc(this.rrintervals, true);
                    writer.WriteLine(String.Format("{0} {1:0.000} {2:0.000}", this.lastPeak, hrcVal, hrvPoint.HF_LF));
                }
            }
            reader.Close();
            writer.Close();
        }

        private void LoadRR(int number)
        {
            string line;
            for (int i = 0; i < number; i++)
            {
                if (reader != null && !reader.EndOfStream)
                {
                    line = reader.ReadLine();
                    lastPeak = currentPeak;
                    // Only the first space-separated token is used, read as a sample index at
                    // samp_freq; the first interval is measured from 0.
                    currentPeak = int.Parse(line.Split(' ')[0]);
                    if (currentPeak - lastPeak < samp_freq * 2)
                    {
                        // Converts samples to milliseconds: a gap of 200 samples at 250 Hz gives
                        // 800 ms. Gaps of 500 samples (2 s) or more are skipped.
                        rrintervals[index] = (currentPeak - lastPeak) * 1000 / samp_freq;
                        if (index == 199)
                        {
                            isFull = true;
                        }
                        index = (index + 1) % 200;
                    }
                }
            }
        }
    }
}
