/*
 * Runs PeakDetector.QRSDet over the first tab-separated column of a text file and writes one line
 * per detected peak to an output file. Each value is parsed as a double and truncated to an
 * integer. The first value initialises the detector, and the rest are fed one by one while a
 * 200-entry ring keeps recent samples. When QRSDet returns a delay above 1, the line holds the
 * estimated peak index, the stored sample for that position and the samples since the previous
 * peak.
 */
using System;
using System.IO;

namespace TorvoTro
{
    class TestPeakDetect
    {
        StreamReader reader;
        StreamWriter writer;

        //*****************************
        // peak detector
        PeakDetector peakDetector = new PeakDetector();

        public TestPeakDetect(string input_path,string output_path)
        {
            reader = new StreamReader(File.Open(input_path, FileMode.Open, FileAccess.Read));
            // FileMode.Create replaces any existing output file.
            writer = new StreamWriter(File.Open(output_path, FileMode.Create, FileAccess.Write));
        }

        public void RunTest()
        {
            int i = 0;
            int peakDelay;
            int[] waves = new int[200];
            int wavesIndex = 0;

            long timeSum = 0, count = 0;
            int maxTime = 0;
            long delta = 0;
            Int32 value = 0;
            int timeToPeak = 0;

            String readLine = reader.ReadLine();
            value = (Int32)Double.Parse(readLine.Split('\t')[0]);   // init peak detector
            // A second argument of 1 initialises the detector with the first sample; later calls
            // pass 0.
            peakDetector.QRSDet(value, 1);
            waves[wavesIndex] = value;

            while (!reader.EndOfStream)
            {
                timeToPeak++;

                readLine = reader.ReadLine();
                value = (Int32)Double.Parse(readLine.Split('\t')[0]);

                peakDelay = 0;
                waves[wavesIndex] = value;

                if ((peakDelay = peakDetector.QRSDet(value, 0)) > 1)
                {
                    delta = i - peakDelay - 8;
                    // Sample i is stored at waves[i % 200]. At i = 500 with delay 20, the line
                    // shows index 473 and the value in waves[72], which is sample 472.
                    writer.WriteLine(String.Format("{0}\t{1}\t{2}", i - peakDelay - 7, waves[(i - peakDelay - 8) % 200], timeToPeak));

                    timeSum += peakDelay;
                    count++;
                    timeToPeak = 0;
                    if (peakDelay > maxTime)
                    {
                        maxTime = peakDelay;
                    }
                }

                i++;
                wavesIndex = (wavesIndex + 1) % 200;
            }
            reader.Close();
            writer.Close();
        }
    }


}
