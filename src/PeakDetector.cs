/*
 * Detects heartbeats in blocks of 230 ECG samples and turns the spacing between them into a heart
 * rate. Each call to process removes the block's mean level and updates flat-line and asystole
 * counters. While uncalibrated it gathers four blocks in calibration_buffer, and
 * thresholdDetectors then learns up to five beat templates (amplitude, slope, spacing) in
 * threshDetect. Once calibrated, invokeAdaptThresh matches each block's local maxima to those
 * templates, replaces templates with accepted beats and reports the intervals, which process
 * appends to the 200-slot peaks ring for calculateHr. State carries across calls through timeCount
 * and ecg_amp_temp, so blocks must arrive in order.
 */
namespace TorvoTro
{
	public partial class PeakDetector
	{
		private const long classId = 39L;
		private const int BUFFER = 230;
		private const int VECTOR_SIZE = 5;
		/// <summary>
		/// Number of blocks stored in calibration_buffer, each at offset k*230; reset to 0 whenever
		/// calibration is tried or abandoned.
		/// </summary>
		private int k;
		/// <summary>
		/// Samples since the last accepted beat, counted across blocks: a beat at index 200 leaves
		/// 30, and a block with no beat adds 230.
		/// </summary>
		private int timeCount;
		private int[] slope;
		private int[] avgSlope;
		/// <summary>
		/// Last three samples of the previous block, or of the calibration buffer, so the peak scan
		/// can look back across the block boundary.
		/// </summary>
		private int[] ecg_amp_temp;
		private int[] calibration_buffer;
		/// <summary>
		/// Five templates filled round-robin; an amp of 0 marks an unused slot and ends the loops
		/// that read them.
		/// </summary>
		private Decision[] threshDetect;
		/// <summary>
		/// Ring of the last 200 beat-to-beat intervals in samples; peak_count is the next slot to
		/// write.
		/// </summary>
		private int[] peaks;
		private int peak_count;
		private double[] peaks_in_sec;
		private double[] peaks_in_msec;
		/// <summary>
		/// Stays within 0-4: rises by 1 for each quiet block and falls by 2 for an active one;
		/// above 1 it throws away calibration data.
		/// </summary>
		private int flat_line_count;
		private int thresh_counter;
		/// <summary>
		/// Intervals accepted in the current block, ended by -1.
		/// </summary>
		private int[] peak_indicies;
		private int slope_counter;
		/// <summary>
		/// Consecutive calibrated blocks with no accepted beat; more than 4 forces recalibration.
		/// </summary>
		private int peak_not_found_counter;
		/// <summary>
		/// Steps in the current block that rise by at least minSlope.
		/// </summary>
		private int lowPoints;
		private int satPoints;
		private int calibration_delay;
		/// <summary>
		/// Ranges 0-8: up by 1 for each block with at most 3 steep rises, down by 2 otherwise, and
		/// zeroed when a beat is accepted; above 4, once a rate exists, it forces ecg_hr to 0.
		/// </summary>
		private int asysolte;
		/// <summary>
		/// 1 while templates must be learned, 0 while detecting against them.
		/// </summary>
		private int calibrate = 1;
		/// <summary>
		/// Rate in beats per minute, capped at 255, which is also the value used when no rate can
		/// be computed.
		/// </summary>
		private int ecg_hr = 255;
		private int hr_started;
		/// <summary>
		/// Minimum rise for a steep step and minimum peak height for calibration, set on each call
		/// from the gain-control flag.
		/// </summary>
		private int minSlope;
		private int minAmp;
		private int[] ecg_process_buffer;
		private bool peaks_full;
		public int last_dsn;

		public PeakDetector()
		{
			this.peaks_full = false;
			this.slope = new int[5];
			this.avgSlope = new int[5];
			this.ecg_amp_temp = new int[5];
			this.calibration_buffer = new int[920];
			this.peaks = new int[200];
			this.peaks_in_sec = new double[200];
			this.peaks_in_msec = new double[200];
			this.peak_indicies = new int[10];
			// Every Decision is created here, because the detectors only assign fields on existing
			// slots.
			this.threshDetect = new Decision[5];
			for (int i = 0; i < this.threshDetect.Length; i++)
			{
				this.threshDetect[i] = new Decision();
			}
			this.last_dsn = 0;
			this.QrsInit();
		}

		/// <summary>
		/// Feeds the 230 ECG samples of record dsn without gain control; last_dsn then names the
		/// next record to feed.
		/// </summary>
		public int Process(int[] buffer, int dsn)
		{
			this.last_dsn = dsn;
			return this.process(buffer, false);
		}

		/// <summary>
		/// Runs the whole pipeline for one block and always returns 1, leaving the rate in ecg_hr;
		/// the array passed in is kept by reference and rewritten in place below.
		/// </summary>
		public int process(int[] buffer, bool ecg_gain_control)
		{
			this.last_dsn++;
			this.ecg_process_buffer = buffer;
			if (!ecg_gain_control)
			{
				// Gain control raises both thresholds: steep steps need 40 instead of 9,
				// calibration peaks 50 instead of 11.
				this.minSlope = 9;
				this.minAmp = 11;
			}
			else
			{
				this.minSlope = 40;
				this.minAmp = 50;
			}
			this.lowPoints = 0;
			int i = 1;
			long num = 0L;
			for (i = 1; i < 230; i++)
			{
				num += (long)this.ecg_process_buffer[i];
				if (this.ecg_process_buffer[i] - this.ecg_process_buffer[i - 1] >= this.minSlope)
				{
					this.lowPoints++;
				}
			}
			num /= 230L;
			// Subtracts the level and clips at 0, keeping only the part above it: with a level of
			// 500, a sample of 620 becomes 120 and 480 becomes 0.
			for (i = 0; i < 230; i++)
			{
				if (num < (long)this.ecg_process_buffer[i])
				{
					this.ecg_process_buffer[i] = (int)((long)this.ecg_process_buffer[i] - num);
				}
				else
				{
					this.ecg_process_buffer[i] = 0;
				}
			}
			// The count climbs only while below 4 and the block has at most 2 steep rises; at 4 a
			// quiet block leaves it unchanged, and an active block lowers it by 2, or by 1 from 1.
			if (this.satPoints < 5 && (this.flat_line_count < 4 || this.lowPoints > 2))
			{
				if (this.flat_line_count < 4 && this.lowPoints <= 2)
				{
					this.flat_line_count++;
				}
				else if (this.flat_line_count > 1)
				{
					this.flat_line_count -= 2;
				}
				else if (this.flat_line_count > 0)
				{
					this.flat_line_count--;
				}
			}
			if (this.lowPoints <= 3 && this.asysolte < 8)
			{
				this.asysolte++;
			}
			else if (this.asysolte > 1)
			{
				this.asysolte -= 2;
			}
			else if (this.asysolte > 0)
			{
				this.asysolte--;
			}
			i = 0;
			this.satPoints = 0;
			// Clears the previous block's list so nothing is re-added when detection does not run.
			this.peak_indicies[0] = -1;
			// Also runs while calibrated once calibration_delay passes 1, after two blocks with
			// accepted beats, so templates are relearned from fresh data; success puts the delay
			// back to 0.
			if (this.calibrate == 1 || this.calibration_delay > 1)
			{
				// With four blocks held, the next call tries to learn templates and does not store
				// its own block; either way the buffer starts over.
				if (this.k > 3 && this.flat_line_count <= 1)
				{
					if (this.thresholdDetectors() == 1)
					{
						this.calibration_delay = 0;
						this.calibrate = 0;
						this.k = 0;
					}
					else
					{
						this.k = 0;
					}
				}
				else if (this.flat_line_count > 1)
				{
					this.k = 0;
				}
				else
				{
					i = 0;
					while (i < 230)
					{
						this.calibration_buffer[this.k * 230 + i] = this.ecg_process_buffer[i];
						i++;
					}
					this.k++;
				}
			}
			// Also runs on the call where calibration has just succeeded, on the current block,
			// which directly follows the calibration data.
			if (this.calibrate == 0)
			{
				int num2 = 0;
				this.invokeAdaptThresh();
				num2 = 0;
				while (num2 < 10 && this.peak_indicies[num2] > 0)
				{
					this.peaks[this.peak_count] = this.peak_indicies[num2];
					// 230 samples per second, so an interval of 230 is 1 s, or 1000 ms.
					this.peaks_in_sec[this.peak_count] = (double)this.peak_indicies[num2] / 230.0;
					this.peaks_in_msec[this.peak_count] = (double)this.peak_indicies[num2] * 1000.0 / 230.0;
					// Wraps at 200; reaching 0 means every slot has been written once.
					this.peak_count = (this.peak_count + 1) % this.peaks.Length;
					if (this.peak_count == 0)
					{
						this.peaks_full = true;
					}
					num2++;
				}
			}
			this.calculateHr();
			return 1;
		}

		/// <summary>
		/// Averages the recent intervals that each agree with at least 3 others within 30% and
		/// converts the mean to beats per minute. Intervals 180, 184, 188 and 192 each have three
		/// partners, their mean is 186 and 60 * 230 / 186 gives 74; with only three close intervals
		/// none qualifies and the rate is 255.
		/// </summary>
		private void calculateHr()
		{
			double num = 0.0;
			int num2 = 0;
			int[] array = new int[10];
			int[] recent = new int[10];
			for (int i = 0; i < 10; i++)
			{
				array[i] = 0;
				recent[i] = this.peaks[(this.peak_count + this.peaks.Length - 1 - i) % this.peaks.Length];
			}
			// The 10 most recent intervals are read, newest first, and a 0 entry (a slot not yet
			// filled) ends the scan.
			for (int i = 0; i < 10 && recent[i] != 0; i++)
			{
				for (int j = 0; j < 10 && recent[j] != 0; j++)
				{
					double num4 = (double)recent[i];
					double num5 = (double)recent[j];
					if (num4 < num5)
					{
						double num6 = num5;
						num5 = num4;
						num4 = num6;
					}
					// The gap is relative to the larger interval, so 100 and 135 differ by 35/135
					// = 0.26 and still agree.
					if (i != j && (num4 - num5) / num4 < 0.3)
					{
						array[i]++;
					}
				}
			}
			for (int i = 0; i < 10; i++)
			{
				if (recent[i] > 0 && array[i] >= 3)
				{
					num += (double)recent[i];
					num2++;
				}
			}
			if (num2 > 0 && this.calibrate == 0)
			{
				num /= (double)num2;
				this.ecg_hr = (int)(60.0 * 230.0 / num);
				this.hr_started = 1;
				if (this.ecg_hr > 255)
				{
					this.ecg_hr = 255;
				}
			}
			else
			{
				this.ecg_hr = 255;
			}
			// Asystole overrides any rate, but only after one has been produced.
			if (this.asysolte > 4 && this.hr_started == 1)
			{
				this.ecg_hr = 0;
			}
		}

		/// <summary>
		/// Finds beats in the current block and updates the templates with each one it accepts;
		/// returns 1 if any beat was accepted, else 0, a value process does not use.
		/// </summary>
		private int invokeAdaptThresh()
		{
			// Per candidate: position (4095 marks empty), height-per-rise slope,
			// amplitude-and-slope score, timing score, and the earlier candidate whose spacing
			// best fits (-1 for none).
			int[] array = new int[20];
			int[] array2 = new int[20];
			int[] array3 = new int[20];
			int[] array4 = new int[20];
			int[] array5 = new int[20];
			int num = 0;
			int num2 = 0;
			int num4 = 0;
			int num5 = 0;
			int num6 = 0;
			int num7 = 0;
			int num8 = 0;
			int num9 = 0;
			for (int i = 0; i < 20; i++)
			{
				array[i] = 4095;
				array2[i] = 4095;
				array3[i] = 0;
				array4[i] = 0;
				array5[i] = -1;
			}
			// Threshold is 35% of the mean nonzero template amplitude: 200, 220 and 240 give 220 *
			// 0.35 = 77. With no template left, calibration restarts.
			for (int i = 0; i < 5; i++)
			{
				if (this.threshDetect[i].amp != 0)
				{
					num4 += this.threshDetect[i].amp;
					num5++;
				}
			}
			if (num5 == 0)
			{
				this.calibrate = 1;
				return 0;
			}
			num4 /= num5;
			num4 = (int)((float)num4 * 0.35f);
			if (num4 < num2)
			{
				num4 = num2;
			}
			// Starting at -1 lets a peak on the previous block's last sample be found, with
			// ecg_amp_temp as its neighbours; it is stored at position 0.
			for (int i = -1; i < 229; i++)
			{
				int num10;
				int num11;
				int num12;
				if (i == -1)
				{
					num10 = this.ecg_amp_temp[1];
					num11 = this.ecg_amp_temp[2];
					num12 = this.ecg_process_buffer[0];
					this.slope[0] = this.ecg_amp_temp[2] - this.ecg_amp_temp[0];
				}
				else if (i == 0)
				{
					num10 = this.ecg_amp_temp[2];
					num11 = this.ecg_process_buffer[i];
					num12 = this.ecg_process_buffer[i + 1];
					this.slope[0] = this.ecg_process_buffer[i] - this.ecg_amp_temp[1];
				}
				else if (i == 1)
				{
					num10 = this.ecg_process_buffer[i - 1];
					num11 = this.ecg_process_buffer[i];
					num12 = this.ecg_process_buffer[i + 1];
					this.slope[0] = this.ecg_process_buffer[i] - this.ecg_amp_temp[2];
				}
				else
				{
					num10 = this.ecg_process_buffer[i - 1];
					num11 = this.ecg_process_buffer[i];
					num12 = this.ecg_process_buffer[i + 1];
					this.slope[0] = this.ecg_process_buffer[i] - this.ecg_process_buffer[i - 2];
				}
				// Counts consecutive rising steps up to the current sample and carries over
				// between blocks.
				if (num10 < num11)
				{
					this.slope_counter++;
				}
				else
				{
					this.slope_counter = 0;
				}
				// A candidate rises from the sample before, is not below the one after and exceeds
				// the threshold; at most 20 are kept. Its slope is height over rise length: 300
				// after 6 rising steps gives 50.
				if (num10 < num11 && num12 <= num11 && num11 > num4)
				{
					num8 = i;
					if (num8 < 0)
					{
						num8 = 0;
					}
					if (num < 20)
					{
						array[num] = num8;
						if (this.slope_counter > 0)
						{
							array2[num] = num11 / this.slope_counter;
						}
						else
						{
							array2[num] = num11;
						}
						num++;
					}
				}
			}
			// Each template matching within 40% adds 1 / difference, floored at 0.005, so a match
			// adds 2 to 200: amplitudes 200 and 250 differ by 50/250 = 0.2 and add 5.
			for (int i = 0; i < 20 && array[i] != 4095; i++)
			{
				for (int j = 0; j < 5 && this.threshDetect[j].amp != 0; j++)
				{
					double num13 = (double)this.ecg_process_buffer[array[i]];
					double num14 = (double)((float)this.threshDetect[j].amp);
					if (num13 < num14)
					{
						double num15 = num14;
						num14 = num13;
						num13 = num15;
					}
					double num16 = (num13 - num14) / num13;
					if (num16 < 0.4000000059604645)
					{
						if (num16 < 0.005)
						{
							num16 = 0.005;
						}
						array3[i] += (int)(1f / (float)num16);
					}
					num13 = (double)array2[i];
					num14 = (double)((float)this.threshDetect[j].slope);
					if (num13 < num14)
					{
						double num15 = num14;
						num14 = num13;
						num13 = num15;
					}
					num16 = (num13 - num14) / num13;
					if (num16 < 0.4000000059604645)
					{
						if (num16 < 0.005)
						{
							num16 = 0.005;
						}
						array3[i] += (int)(1f / (float)num16);
					}
					// Timing compares the spacing from the last accepted beat with the template,
					// then tries each earlier candidate as predecessor and records the best fit in
					// array5; no 40% cut applies, and a perfect fit counts as 0.005.
					num13 = (double)(this.timeCount + array[i]);
					num14 = (double)((float)this.threshDetect[j].time);
					if (num13 < num14)
					{
						double num15 = num14;
						num14 = num13;
						num13 = num15;
					}
					double num17 = (num13 - num14) / num13;
					for (int k = 0; k < i; k++)
					{
						num13 = (double)(array[i] - array[k]);
						num14 = (double)((float)this.threshDetect[j].time);
						if (num13 < num14)
						{
							double num15 = num14;
							num14 = num13;
							num13 = num15;
						}
						if ((num13 - num14) / num13 < num17)
						{
							num17 = (num13 - num14) / num13;
							array5[i] = k;
						}
					}
					if (num17 == 0.0)
					{
						num17 = 0.004999999888241291;
					}
					array4[i] += (int)(1f / (float)num17);
				}
			}
			// Spacing outside 56 to 470 samples, about 0.24 s to 2.04 s at 230 per second, wipes
			// the amplitude score so the candidate cannot be accepted.
			for (int i = 0; i < 20 && array[i] != 4095; i++)
			{
				if (array5[i] > -1 && (array[i] - array[array5[i]] > 470 || array[i] - array[array5[i]] < 56))
				{
					array3[i] = 0;
				}
				else if (array5[i] == -1 && (this.timeCount + array[i] > 470 || this.timeCount + array[i] < 56))
				{
					array3[i] = 0;
				}
			}
			int num18 = 0;
			for (int i = 0; i < 20 && array[i] != 4095; i++)
			{
				// Acceptance needs an amplitude-and-slope score of 12 per active template (60 with
				// five) and a timing score of at least 20; the beat overwrites the oldest
				// template.
				if (array3[i] >= num5 * 3 * 4 && array4[i] >= 20)
				{
					this.threshDetect[this.thresh_counter].amp = this.ecg_process_buffer[array[i]];
					this.threshDetect[this.thresh_counter].slope = array2[i];
					if (array5[i] > -1)
					{
						this.threshDetect[this.thresh_counter].time = array[i] - array[array5[i]];
					}
					else
					{
						this.threshDetect[this.thresh_counter].time = this.timeCount + array[i];
					}
					num7 = array[i];
					num9 = 1;
					num6 = 1;
					this.timeCount = 0;
					// At most 9 intervals are kept so index 9 stays free for the -1 end mark.
					if (num18 < 9 && num6 == 1)
					{
						this.peak_indicies[num18] = this.threshDetect[this.thresh_counter].time;
						num18++;
					}
					this.thresh_counter = (this.thresh_counter + 1) % 5;
				}
			}
			this.peak_indicies[num18] = -1;
			if (num9 == 0)
			{
				this.peak_not_found_counter++;
			}
			else
			{
				this.peak_not_found_counter = 0;
			}
			// Samples left after the last accepted beat, or a whole block added.
			if (num18 > 0)
			{
				this.timeCount = 230 - num7;
			}
			else
			{
				this.timeCount += 230;
			}
			this.ecg_amp_temp[0] = this.ecg_process_buffer[227];
			this.ecg_amp_temp[1] = this.ecg_process_buffer[228];
			this.ecg_amp_temp[2] = this.ecg_process_buffer[229];
			// More than 920 samples (four blocks) without a beat, or more than four blocks in a
			// row without one, restarts calibration from an empty buffer.
			if (this.timeCount > 920 || this.peak_not_found_counter > 4)
			{
				this.calibrate = 1;
				this.timeCount = 0;
				this.peak_not_found_counter = 0;
				this.k = 0;
			}
			if (num18 > 0)
			{
				this.asysolte = 0;
				this.calibration_delay++;
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Learns templates from the 920 buffered samples; returns 1 and clears calibrate on
		/// success, 0 if the signal is too small, fewer than two peaks survive or their mean gap is
		/// under 60 samples.
		/// </summary>
		private int thresholdDetectors()
		{
			this.slope_counter = 0;
			// Templates are cleared only when calibrate is 1; a rerun while calibrated writes over
			// them in place.
			for (int i = 0; i < 5; i++)
			{
				if (this.calibrate == 1)
				{
					this.threshDetect[i].slope = 0;
					this.threshDetect[i].amp = 0;
					this.threshDetect[i].time = 0;
				}
			}
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			int num4 = 0;
			int[] array = new int[20];
			int[] array2 = new int[20];
			int[] array3 = new int[20];
			int num5 = 0;
			int[] array4 = new int[20];
			int num6 = 0;
			int num7 = 0;
			int num8 = 0;
			int num9 = 0;
			int num10 = 0;
			int num11 = 0;
			for (int i = 0; i < 20; i++)
			{
				array[i] = 0;
				array4[i] = 0;
				array2[i] = 0;
				array3[i] = 0;
			}
			for (int i = 0; i < 920; i++)
			{
				if (num10 < (int)this.calibration_buffer[i])
				{
					num10 = (int)this.calibration_buffer[i];
				}
			}
			if (num10 < this.minAmp)
			{
				return 0;
			}
			for (int i = 2; i < 919; i++)
			{
				if ((int)this.calibration_buffer[i - 1] < (int)this.calibration_buffer[i])
				{
					this.slope_counter++;
				}
				else
				{
					this.slope_counter = 0;
				}
				// Local maxima above half the largest sample enter a 20-slot list in falling
				// amplitude order: a new peak takes the first slot it beats and pushes that entry
				// down, and the weakest falls off. 0 marks an empty slot, which works because
				// positions start at 2.
				if ((int)this.calibration_buffer[i - 1] < (int)this.calibration_buffer[i] && (int)this.calibration_buffer[i + 1] <= (int)this.calibration_buffer[i] && (float)this.calibration_buffer[i] > (float)num10 * 0.5f)
				{
					int num12 = 0;
					num5 = i;
					for (int j = 0; j < 20; j++)
					{
						if (array[j] == 0)
						{
							array[j] = num5;
							num5 = 0;
						}
						else if (this.calibration_buffer[array[j]] < this.calibration_buffer[num5])
						{
							num12 = array[j];
							array[j] = num5;
							num5 = num12;
						}
					}
				}
			}
			// Of any two peaks closer than 45 samples, the lower is removed by shifting the rest
			// up, and the scan restarts from the first pair.
			for (int i = 0; i < 20 && array[i] > 0; i++)
			{
				for (int j = i + 1; j < 20 && array[j] > 0; j++)
				{
					if (array[i] - array[j] < 45 && array[i] - array[j] > -45)
					{
						int num12;
						if ((int)this.calibration_buffer[array[i]] > (int)this.calibration_buffer[array[j]])
						{
							num12 = j;
						}
						else
						{
							num12 = i;
						}
						int k;
						for (k = num12; k < 19; k++)
						{
							array[k] = array[k + 1];
						}
						array[k] = 0;
						i = -1;
						j = 20;
					}
				}
			}
			// Each peak scores a point for every other peak within 20% of its amplitude and
			// another within 20% of its slope.
			for (int i = 0; i < 20 && array[i] != 0; i++)
			{
				for (int j = 0; j < 20 && array[j] != 0; j++)
				{
					num3 = 0;
					double num13 = (double)this.calibration_buffer[array[i]];
					double num14 = (double)this.calibration_buffer[array[j]];
					if (num13 < num14)
					{
						double num15 = num14;
						num14 = num13;
						num13 = num15;
					}
					if (i != j && (num13 - num14) / num13 < 0.20000000298023224)
					{
						array3[i]++;
					}
					num8 = 1;
					num9 = 0;
					num7 = -1;
					// Walks back while samples keep falling, so num7 ends as the rise length: for
					// 10, 20, 40, 80 after a sample of at least 10 it is 3, and the slope is 80 /
					// 3 = 26 in integer division.
					for (num3 = array[i]; num3 > 1; num3--)
					{
						if (num8 <= num9)
						{
							break;
						}
						num8 = (int)this.calibration_buffer[num3];
						num9 = (int)this.calibration_buffer[num3 - 1];
						num7++;
					}
					if (num7 > 0)
					{
						num13 = (double)(this.calibration_buffer[array[i]] / num7);
						array2[i] = num7;
					}
					else
					{
						num13 = (double)this.calibration_buffer[array[i]];
						array2[i] = num7;
					}
					num8 = 1;
					num9 = 0;
					num7 = -1;
					for (num3 = array[j]; num3 > 1; num3--)
					{
						if (num8 <= num9)
						{
							break;
						}
						num8 = (int)this.calibration_buffer[num3];
						num9 = (int)this.calibration_buffer[num3 - 1];
						num7++;
					}
					if (num7 > 0)
					{
						num14 = (double)(this.calibration_buffer[array[j]] / num7);
					}
					else
					{
						num14 = (double)this.calibration_buffer[array[j]];
					}
					if (num13 < num14)
					{
						double num15 = num14;
						num14 = num13;
						num13 = num15;
					}
					if (i != j && (num13 - num14) / num13 < 0.20000000298023224)
					{
						array3[i]++;
					}
					if (array3[i] > num11)
					{
						num11 = array3[i];
					}
				}
			}
			// Mean amplitude of the top-scoring peaks; peaks scoring at most 70% of the top score
			// or below half that mean are then dropped.
			for (int i = 0; i < 20; i++)
			{
				if (array3[i] == num11)
				{
					num2 = (int)this.calibration_buffer[array[i]] + num2;
					num6++;
				}
			}
			if (num6 > 0)
			{
				num2 /= num6;
			}
			num = 0;
			for (int i = 0; i < 20; i++)
			{
				if (array3[i] <= num11 * 70 / 100 || num2 / 2 > (int)this.calibration_buffer[array[i]])
				{
					array3[i] = 0;
				}
				else
				{
					num++;
				}
			}
			int num17 = 0;
			int num18 = 1040;
			int num19 = 0;
			num4 = 0;
			// Kept peaks fill the templates round-robin; as the list is ordered by amplitude,
			// earliest and latest positions are tracked separately, and timeCount becomes the
			// samples after the latest.
			for (int i = 0; i < 20; i++)
			{
				if (array3[i] > 0)
				{
					if (num18 > array[i])
					{
						num18 = array[i];
					}
					if (num17 < array[i])
					{
						num17 = array[i];
					}
					this.threshDetect[num4].amp = (int)this.calibration_buffer[array[i]];
					if (array2[i] > 0)
					{
						this.threshDetect[num4].slope = (int)(this.calibration_buffer[array[i]] / (short)array2[i]);
					}
					else
					{
						this.threshDetect[num4].slope = (int)this.calibration_buffer[array[i]];
					}
					num4 = (num4 + 1) % 5;
					num19++;
					if (this.calibrate == 1)
					{
						this.timeCount = 920 - num17;
					}
				}
			}
			this.slope_counter++;
			// Mean gap is span over count minus 1: peaks at 100, 300, 500 and 700 give 600 / 3 =
			// 200 samples, which each template filled here takes as its time.
			if (num19 < 2 || (num17 - num18) / (num19 - 1) < 60)
			{
				return 0;
			}
			for (int i = 0; i < num19; i++)
			{
				this.threshDetect[i % 5].time = (num17 - num18) / (num19 - 1);
				this.calibrate = 0;
				// The last three buffered samples seed the boundary look-back for the block that
				// follows.
				this.ecg_amp_temp[0] = this.calibration_buffer[917];
				this.ecg_amp_temp[1] = this.calibration_buffer[918];
				this.ecg_amp_temp[2] = this.calibration_buffer[919];
			}
			return 1;
		}

		/// <summary>
		/// True once all 200 interval slots have been written at least once.
		/// </summary>
		public bool IsPeakFull()
		{
			return this.peaks_full;
		}

		/// <summary>
		/// Returns the stored arrays themselves in slot order, not copies; the newest entry is in
		/// the slot before peak_count.
		/// </summary>
		public double[] GetPeaks(bool msec)
		{
			if (msec)
			{
				return this.peaks_in_msec;
			}
			return this.peaks_in_sec;
		}

		/// <summary>
		/// The R-R intervals in milliseconds, oldest first.
		/// </summary>
		public int[] GetPeaks()
		{
			int[] intervals = new int[this.peaks.Length];
			for (int i = 0; i < intervals.Length; i++)
			{
				// Integer conversion: 184 samples gives 184 * 1000 / 230 = 800 ms, and unwritten
				// slots give 0.
				intervals[i] = this.peaks[(this.peak_count + i) % this.peaks.Length] * 1000 / 230;
			}
			return intervals;
		}
	}
}
