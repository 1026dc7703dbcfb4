/*
 * Batch test harness that reads vitals text files from a fixed folder, turns each line into 19
 * inputs for NewLsiCalculations.employMLP and writes the softmax result to CSV. ProcessLsi reads
 * files whose lines already hold the 19 inputs. ProcessAllFiles opens a reader and two writers in
 * the shared fields for each .txt file and calls ProcessRealTimeLsi. ProcessRealTimeLsi builds the
 * inputs itself from sliding windows of readings through LsiVars. It relies on reader, writer and
 * writer3 being open before it is called.
 */
using System;
using System.IO;
using System.Linq;

namespace TorvoTro
{
    class TestLsi
    {
        StreamReader reader;
        StreamWriter writer;
        StreamWriter writer2;
        StreamWriter writer3;
        /// <summary>
        /// Folder for all inputs and outputs, under Program.DIRECTORY_DRIVE.
        /// </summary>
        string path = Program.DIRECTORY_DRIVE + "\\Documents and Settings\\Administrator\\Desktop\\Test\\";
        /// <summary>
        /// Files read by ProcessLsi; its length also sets how many passes ProcessRealTimeLsi makes.
        /// </summary>
        string[] filename = new string[] { "6.txt" };
        NewLsiCalculations lsiCalculations = new NewLsiCalculations();

        public TestLsi()
        {
        }

        int hr_counter;
        int hr_sum;
        int[] hr_array = new int[20];

        public void ProcessLsi()
        {
            double[] values = new double[19];
            double val;
            double resultSoftmax = 0;
            double resultMax = 0;
            string line;
            int hr;
            // One CSV gathers the results of every listed file, one row per input line, giving the
            // file name and the softmax result.
            writer = new StreamWriter(File.Open(String.Format("{0}{1}.csv", path, "output"), FileMode.Create));
            for (int i = 0; i < filename.Length; i++)
            {
                hr = 0;
                reader = new StreamReader(File.Open(String.Format("{0}{1}", path, filename[i]), FileMode.Open));
                while ((reader.Peek() >= 0))
                {
                    string lines = reader.ReadLine();

                    try
                    {

                        string[] linesArray = lines.Split(',');
                        // Each line must hold at least 19 comma-separated numbers; a short or
                        // non-numeric line throws, is written to the console, and adds no row.
                        for (int k = 0; k < 19; k++)
                        {
                            val = double.Parse(linesArray[k]);
                            values[k] = val == -999 ? -999 : val;
                        }
                        // employMLP fills resultSoftmax and resultMax; only resultSoftmax is
                        // written.
                        lsiCalculations.employMLP(values, 19, ref resultSoftmax, ref resultMax);
                        line = String.Format("{0}  {1}",filename[i],resultSoftmax);
                        writer.WriteLine(line);
                    }
                    catch (Exception e)
                    {
                        Console.Write(e.ToString());    
                    }

                    hr++;
                }
                reader.Close();
            }
            writer.Close();
        }

        public void ProcessAllFiles()
        {
            string[] files = null;
            files = System.IO.Directory.GetFiles(path);
            for (int i = 0; i < files.Length; i++)
            {
                if (files[i].Contains(".txt"))
                {
                    // Drops the 4-character extension and adds a folder: a file ending in 6.txt
                    // gets a 6_false_false folder beside it, holding output.csv and inputVars.csv.
                    string tempPath = String.Format("{0}_false_false\\", files[i].Remove(files[i].Length - 4));
                    System.IO.Directory.CreateDirectory(tempPath);
                    this.reader = new StreamReader(File.Open(files[i], FileMode.Open));
                    this.writer = new StreamWriter(File.Open(String.Format("{0}{1}.csv", tempPath, "output"), FileMode.Create));
                    this.writer3 = new StreamWriter(File.Open(String.Format("{0}{1}.csv", tempPath, "inputVars"), FileMode.Create));
                    // ProcessRealTimeLsi reads from this.reader and writes to writer and writer3,
                    // closing all three before it returns.
                    this.ProcessRealTimeLsi();
                    this.writer.Close();
                    if (this.writer2 != null)
                    {
                        this.writer2.Close();
                    }
                    this.writer3.Close();
                    this.reader.Close();
                }
            }
        }

        public void ProcessRealTimeLsi()
        {
            double NA_VALUE = -999;
            int bpCount = 1;
            int hrCount = 0;
            int spo2Count = 2;
            int respCount = 3;
            int tempCount = 4;
            int gscCount = 5;
            double[] values = new double[19];
            double resultSoftmax = 0;
            double resultMax = 0;

            double[] hrArr = new double[540];
            double[] bpArr = new double[540];
            double[] hcArr = new double[540];
            double[] spo2Arr60sec = new double[180];
            double[] gscArr60sec = new double[180];
            double[] hrArr60sec = new double[180];
            double[] respArr60sec = new double[180];
            double[] tempArr60sec = new double[180];

            double currBp = NA_VALUE;
            double currHr = NA_VALUE;
            double currHc = NA_VALUE;
            double currSpo2 = NA_VALUE;
            double currResp = NA_VALUE;
            double currTemp = NA_VALUE;
            double currGsc = NA_VALUE;
            double gscVal = NA_VALUE;

            string line;
            int counter = 0;
            LsiVars lsiVars = new LsiVars(NA_VALUE);
            // Windows start full of NA_VALUE, so history not yet read counts as absent rather than
            // as 0.
            hrArr = Enumerable.Repeat(NA_VALUE, 540).ToArray();
            bpArr = Enumerable.Repeat(NA_VALUE, 540).ToArray();
            spo2Arr60sec = Enumerable.Repeat(NA_VALUE, 180).ToArray();
            hrArr60sec = Enumerable.Repeat(NA_VALUE, 180).ToArray();
            hcArr = Enumerable.Repeat(NA_VALUE, 540).ToArray();
            gscArr60sec = Enumerable.Repeat(NA_VALUE, 180).ToArray();
            respArr60sec = Enumerable.Repeat(NA_VALUE, 180).ToArray();
            tempArr60sec = Enumerable.Repeat(NA_VALUE, 180).ToArray();
            writer3.WriteLine("gcs,initSbp,initHr,slopeSbp,meanSbp,slopeDbp,meanDbp,slopeMap,meanMap,slopeSpo2,meanSpo2,slopeRr,meanRr,slopeHr,meanHr,lowSbp,lowDbp,initSi,initPp");
            for (int j = 0; j < this.filename.Length; j++)
            {
                // Skips the header line.
                line = this.reader.ReadLine();
                counter = 0;

                while ((this.reader.Peek() >= 0))
                {
                    counter++;
                    line = this.reader.ReadLine();
                    try
                    {
                        // Fields are split on comma or tab and the index variables pick columns 0
                        // to 5; a line with fewer than 6 fields or a non-numeric one throws and is
                        // skipped, leaving the windows unchanged.
                        string[] words = line.Split(new char[] { ',', '\t' });
                        currResp = double.Parse(words[spo2Count]);
                        currHc = double.Parse(words[respCount]);
                        currHr = double.Parse(words[hrCount]);
                        currBp = double.Parse(words[bpCount]);
                        currSpo2 = double.Parse(words[gscCount]);
                        gscVal = double.Parse(words[tempCount]);
                        // A 0 in columns 2, 3, 0 or 1 marks that reading as missing.
                        if (currResp == 0)
                        {
                            currResp = NA_VALUE;
                        }
                        if (currHc == 0)
                        {
                            currHc = NA_VALUE;
                        }
                        if (currHr == 0)
                        {
                            currHr = NA_VALUE;
                        }
                        if (currBp == 0)
                        {
                            currBp = NA_VALUE;
                        }
                        // Column 5 counts only from 4 to 101 and column 4 only from 50 to 101;
                        // other values become NA_VALUE.
                        if (currSpo2 < 4 || currSpo2 > 101)
                        {
                            currSpo2 = NA_VALUE;
                        }
                        if (gscVal < 50 || gscVal > 101)
                        {
                            gscVal = NA_VALUE;
                        }
                        // Two derived values need a valid column-0 reading: column 3 divided by
                        // it, and it minus column 1. For 120, 80 and 110 in columns 3, 0 and 1
                        // these are 1.5 and -30, and any NA input makes the result NA.
                        if (currHr != 0 && currHr != NA_VALUE)
                        {
                            currTemp = currHc != NA_VALUE ? currHc / currHr : NA_VALUE;
                            currGsc = currBp != NA_VALUE ? currHr - currBp : NA_VALUE;
                        }
                        else
                        {
                            currTemp = NA_VALUE;
                            currGsc = NA_VALUE;
                        }
                        // Shifts every window left by one, dropping its oldest entry, so the
                        // newest reading goes in the last slot; the 540-long and 180-long windows
                        // hold the latest 540 and 180 parsed lines.
                        Array.Copy(hrArr, 1, hrArr, 0, 539);
                        Array.Copy(bpArr, 1, bpArr, 0, 539);
                        Array.Copy(spo2Arr60sec, 1, spo2Arr60sec, 0, 179);
                        Array.Copy(hrArr60sec, 1, hrArr60sec, 0, 179);
                        Array.Copy(hcArr, 1, hcArr, 0, 539);
                        Array.Copy(gscArr60sec, 1, gscArr60sec, 0, 179);
                        Array.Copy(respArr60sec, 1, respArr60sec, 0, 179);
                        Array.Copy(tempArr60sec, 1, tempArr60sec, 0, 179);
                        hrArr[539] = currHr;
                        bpArr[539] = currBp;
                        spo2Arr60sec[179] = currHc;
                        hrArr60sec[179] = currSpo2;
                        hcArr[539] = currResp;
                        gscArr60sec[179] = gscVal;
                        respArr60sec[179] = currTemp;
                        tempArr60sec[179] = currGsc;
                        // counter, the number of data lines read so far, goes to SetVars with the
                        // windows.
                        lsiVars.SetVars(hrArr, bpArr, hcArr, spo2Arr60sec, gscArr60sec, hrArr60sec, respArr60sec, tempArr60sec, NA_VALUE, counter);
                        // inputVars.csv gets one row per line, under the 19-name header written
                        // above.
                        line = lsiVars.ToString();
                        writer3.WriteLine(line);
                        values = lsiVars.VarToArray();
                        line = "";
                        for (int k = 0; k < 19; k++)
                        {
                            line += values[k].ToString() + ",";
                        }
                        // Only the softmax result reaches output.csv, one row per data line.
                        lsiCalculations.employMLP(values, 19, ref resultSoftmax, ref resultMax);
                        line = String.Format("{0}", resultSoftmax);
                        writer.WriteLine(line);


                    }
                    catch (Exception e)
                    {
                        Console.Write(e.ToString());
                    }
                }
                // Closes the shared streams, so a second call needs them reopened, as
                // ProcessAllFiles does.
                reader.Close();
            }
            writer.Close();
            if (writer2 != null)
            {
                writer2.Close();
            }
            writer3.Close();
        }
    }
}
