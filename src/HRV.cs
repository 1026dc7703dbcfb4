using System;

namespace TorvoTro
{
    /// <summary>
    /// Calculates the HRV, HF, LF, and HF_LF as well as other calculations
    /// </summary>
    public class HRV
    {
        private const long classId = 27;
        private const int sampleSize = 1024;

        private double[] data = new double[sampleSize];
        private double[] dataReal = new double[sampleSize];
        private double[] dataIm = new double[sampleSize];
        private double samplingFrequency;
        private double[] frequencies = new double[sampleSize / 2];

        private double[] tmpDataReal = new double[sampleSize];
        private double[] tmpDataImg = new double[sampleSize];

        private double totalTime;

        /// <summary>
        /// Constructor, set sampling rate.
        /// </summary>
        /// <param name="samplingFrequency"></param>
        public HRV(int samplingFrequency)
        {
            this.samplingFrequency = (double)samplingFrequency;
        }

        /// <summary>
        /// Calculate the HRV.
        /// </summary>
        /// <param name="rwaves"></param>
        public HRVPoint ComputeHRV(int[] rwaves)
        {
            // totalTime must be summed before generateGraph, which maps each cumulative R-R time
            // onto the 1024-point grid as a fraction of it.
            totalTime = 0;
            for (int i = 0; i < rwaves.Length; ++i)
            {
                totalTime += rwaves[i];
            }

            // Fewer than two intervals give no slope to interpolate, so callers receive null and
            // must check for it before reading the point.
            if (rwaves.Length < 2)
            {
                Console.WriteLine("Problem with R wave list");
                return null;
            }

            HRVPoint point = new HRVPoint();

            point.time = DateTime.Now;

            // The order matters: resample, remove the midpoint offset, window, then transform;
            // each step works in place on the shared arrays.
            generateGraph(rwaves);
            rescale();

            filterWithHammingWindow();

            toComplexArray();
            generateFFT();
            getFreqMag();

            point.HF = getHRVHF();
            point.LF = getHRVLF();
            point.HF_LF = getHRVHFLF();
            // When LF is zero, HF_LF is 0 and this division yields positive infinity rather than
            // throwing.
            point.LF_HF = 1 / point.HF_LF;
            return point;
        }

        /// <summary>
        /// Convert the first 1024 values in data to complex number (first output array) and set the second output array to zeros.
        /// </summary>
        private void toComplexArray()
        {
            for (int i = 0; i < sampleSize; ++i)
            {
                dataReal[i] = data[i];
                dataIm[i] = 0.0;
            }
        }


        /// <summary>
        /// Build a graph from a list of RR intervals.
        /// </summary>
        /// <param name="rIntervals"></param>
        private void generateGraph(int[] rIntervals)
        {
            double invSlope;
            double yCoord = rIntervals[0];
            double timeAmt;
            int lastX = 0;
            // The end index (exclusive) is the share of total time reached so far, scaled to 1024
            // points; with totalTime 2000 and a first interval of 500, endX is 256.
            int endX = (int)((yCoord / totalTime) * 1024);
            if(endX < 0)
            {
                endX = 0;
            }

            for (int x = lastX; x < endX; ++x)
            {
                this.data[x] = rIntervals[0];
            }

            for (int i = 1; i < rIntervals.Length; ++i)
            {
                yCoord += rIntervals[i];

                lastX = endX;
                endX = (int)((yCoord / totalTime) * 1024);
                if (endX > data.Length)
                {
                    endX = data.Length;
                }

                // Clamp to [0, data.Length]
                if (endX < 0)
                {
                    endX = 0;
                }

                invSlope = rIntervals[i] - rIntervals[i - 1];
                // If two boundaries fall on the same index, endX - lastX is zero and the division
                // gives infinity or NaN, but the loop below then runs no times.
                timeAmt = invSlope / (endX - lastX);
                // Each segment ramps linearly from the previous sample toward the next interval's
                // value, so the series is a piecewise-linear trace of R-R over time.
                for (int x = lastX; x < endX; ++x)
                {
                    if (x > 0)
                    {
                        data[x] = data[x - 1] + timeAmt;
                    }
                    else
                    {
                        data[x] = rIntervals[0];
                    }
                }
            }
        }

        /// <summary>
        /// Rescale data by taking the maximum and minimum, finding the middle, and subtracting the data by the midpoint.
        /// </summary>
        private void rescale()
        {
            double max = data[0];
            double min = data[0];
            // The last sample is left out of the max and min search, though it is still shifted
            // below.
            for (int i = 1; i < data.Length - 1; ++i)
            {
                if (data[i] > max)
                {
                    max = data[i];
                }

                if (data[i] < min)
                {
                    min = data[i];
                }
            }

            double average = (max + min) / 2;

            for (int i = 0; i < data.Length; ++i)
            {
                data[i] -= average;
            }
        }

        /// <summary>
        /// Filter the data with a Hamming window.
        /// </summary>
        private void filterWithHammingWindow()
        {
            for (int i = 0; i < data.Length; ++i)
            {
                // Hamming coefficients 0.54 and 0.46 taper both ends toward 0.08 of their value to
                // reduce spectral leakage.
                data[i] = data[i] * (0.54 - 0.46 * Math.Cos(2 * Math.PI * i / (data.Length - 1)));
            }
        }

        /// <summary>
        /// Generate the fft and place it in dataReal and dataIm.
        /// </summary>
        private void generateFFT()
        {
            int Nx = data.Length;
            int NxM1 = Nx - 1;
            int Nx2 = Nx / 2;
            // The stage count is log2 of the length, 10 for 1024; the radix-2 transform needs a
            // power-of-two length.
            int M = (int)(Math.Log10(Nx) / Math.Log10(2));
            int j = Nx2;

            double tr, ti;
            // Bit-reversal reorders the input so the butterfly stages below can run in place.
            for (int i = 1; i <= Nx - 2; ++i)
            {
                if (i < j)
                {
                    tr = dataReal[j];
                    ti = dataIm[j];
                    dataReal[j] = dataReal[i];
                    dataIm[j] = dataIm[i];
                    dataReal[i] = tr;
                    dataIm[i] = ti;
                }

                int k = Nx2;

                while (k <= j)
                {
                    j -= k;
                    k /= 2;
                }
                j += k;
            }

            int LE, LE2, n;
            double UR, UI, SR, SI;
            for (int L = 1; L <= M; ++L)
            {
                LE = (int)Math.Pow(2, L);
                LE2 = LE / 2;
                UR = 1;
                UI = 0;
                SR = Math.Cos(Math.PI / LE2);
                SI = -Math.Sin(Math.PI / LE2);

                // UR and UI hold the twiddle factor, rotated by the angle step SR and SI after
                // each butterfly group.
                for (j = 1; j <= LE2; ++j)
                {
                    int jm1 = j - 1;
                    for (int i = jm1; i <= NxM1; i += LE)
                    {
                        n = i + LE2;
                        tr = dataReal[n] * UR - dataIm[n] * UI;
                        ti = dataReal[n] * UI + dataIm[n] * UR;
                        dataReal[n] = dataReal[i] - tr;
                        dataIm[n] = dataIm[i] - ti;
                        dataReal[i] = dataReal[i] + tr;
                        dataIm[i] = dataIm[i] + ti;
                    }

                    tr = UR;
                    UR = tr * SR - UI * SI;
                    UI = tr * SI + UI * SR;
                }
            }
        }

        /// <summary>
        /// Compute the magnitudes of frequencies in the first 512 samples.
        /// </summary>
        public void getFreqMag()
        {
            // outputStr is built but never returned or written.
            string outputStr = "";
            for (int i = 0; i < frequencies.Length; ++i)
            {
                frequencies[i] = Math.Sqrt(dataReal[i] * dataReal[i] + dataIm[i] * dataIm[i]);
                outputStr += "," + frequencies[i].ToString();
            }
        }

        /// <summary>
        /// Calculate the LF values
        /// </summary>
        /// <returns></returns>
        public double getHRVLF()
        {
            const double f1 = .04;
            const double f2 = .15;

            // Band edges become bin indices by scaling frequency by the 1024-point FFT length over
            // the sampling rate, plus one; at 4 Hz, 0.04 Hz gives bin 11 and 0.15 Hz gives bin 39.
            int range1 = (int)((f1 * sampleSize) / samplingFrequency) + 1;
            int range2 = (int)((f2 * sampleSize) / samplingFrequency) + 1;

            double LF = 0;
            for (int i = range1; i <= (int)range2; ++i)
            {
                // Each bin adds its magnitude divided by the square root of 1024, and the upper
                // bin is included.
                LF += Math.Sqrt((frequencies[i] * frequencies[i]) / sampleSize);
            }
            return LF;
        }

        /// <summary>
        /// Calculate the HF values
        /// </summary>
        /// <returns>The calculated HF value.</returns>
        public double getHRVHF()
        {
            const double f1 = .15;
            const double f2 = .4;

            int range1 = (int)((f1 * sampleSize) / samplingFrequency) + 1;
            int range2 = (int)((f2 * sampleSize) / samplingFrequency) + 1;

            double HF = 0;
            for (int i = range1; i <= (int)range2; ++i)
            {
                HF += Math.Sqrt((frequencies[i] * frequencies[i]) / sampleSize);
            }
            return HF;
        }

        /// <summary>
        /// Calculate the HF_LF ratio.
        /// </summary>
        /// <returns>The ratio HF_LF.</returns>
        public double getHRVHFLF()
        {
            double LF = getHRVLF();
            double HF = getHRVHF();
            // A zero LF returns 0 instead of dividing by zero.
            if (LF == 0)
            {
                return 0;
            }
            else
            {
                return HF / LF;
            }
        }
    }
}
