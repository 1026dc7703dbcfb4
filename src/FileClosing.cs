/*
 * Exports a closing patient's stored records as tab-separated text files with an .xls extension,
 * into one folder per patient under the data drive. WriteFiles picks or creates that folder and
 * sets the six file paths in the instance fields. It then runs the four writer methods in a fixed
 * order and closes the patient's data file last, so the writers can only run after WriteFiles has
 * set the paths and before that handle is closed. Each writer reads records one at a time by index
 * from the patient's or its paired Dongle's handle, decodes them through the shared
 * RallenorAdaptor, and appends formatted lines to a StringBuilder that is written to its stream as
 * ASCII. Numeric files get one row per record and waveform files one row per sample. The Fast
 * variants write the same data but stamp rows with clock time derived from the patient's
 * monitoring start instead of an elapsed counter or sample number.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
namespace TorvoTro
{
    /// <summary>
    /// WriteFiles stores the chosen folder and file paths in fields, and every private writer reads
    /// them from there. One instance therefore serves one export at a time, and each call to
    /// WriteFiles replaces the paths of the previous call.
    /// </summary>
    class FileClosing
    {
        /// <summary>
        /// Stand in for the class id.
        /// </summary>
        const long classId = 16;
        /// <summary>
        /// The upper folder where all patient data will be written.
        /// </summary>
        private string _directory;
        /// <summary>
        /// File to write the ECG too.
        /// </summary>
        private string _fileEcg;
        /// <summary>
        /// File to write the RESP waveform too.
        /// </summary>
        private string _fileResp;
        /// <summary>
        /// File to write the pleth too.
        /// </summary>
        private string _filePleth;
        /// <summary>
        /// File to write the RALLENOR numerics too.
        /// </summary>
        private string _fileNum;
        /// <summary>
        /// File to write the Dongles numerics file too.
        /// </summary>
        private string _fileNumDongle;
        /// <summary>
        /// File to write the Dongles respiration waveform too.
        /// </summary>
        private string _fileRespDongle;
        /// <summary>
        /// The rallenor data adaptor, handles translation of sensor specific vitals.
        /// </summary>
        RallenorAdaptor _rallenorAdaptor;
        /// <summary>
        /// Handles file access to the patient specific files.
        /// </summary>
        PatientFileHandling _fileHandling;
        /// <summary>
        /// Pointer to the main form.
        /// </summary>
        MainForm _mainform;

        /// <summary>
        /// Keeps the main form so the dongle writers can find the patient's Dongle through its
        /// _patientContainer. Also creates the single adaptor and file handler that every writer
        /// shares.
        /// </summary>
        public FileClosing(MainForm mainform)
        {
            _mainform = mainform;
            _rallenorAdaptor = new RallenorAdaptor();
            _fileHandling = new PatientFileHandling();
        }
        /// <summary>
        /// Controls writing of the patient files to disc in tab separated format.
        /// </summary>
        /// <param name="patient">the patient that is about to be disposed of, this patients files will be written</param>
        public void WriteFiles(Patient patient,ClosingFrm progress,int percent) 
        {
            string[] foldersNames = null;
            try
            {
                // Looks for an existing folder whose name ends in the patient's unique id, so a
                // patient exported again reuses the same folder. If the search throws, for example
                // because the data folder does not exist, the empty array sends control to the
                // create branch.
                foldersNames = Directory.GetDirectories(Program.DIRECTORY_DRIVE + "\\MIVAREL DATA", String.Format("*{0}", new String(patient.unique_id)));
            }
            catch
            {
                foldersNames = new string[0];
            }

            if (foldersNames.Length == 0)
            {
                // With no match, the new folder name is the monitoring start written as
                // month-day-year-hour-minute-second, then an underscore and the unique id. Because
                // the name ends in the id, a later search with the same pattern finds it.
                _directory = String.Format(Program.DIRECTORY_DRIVE + "\\MIVAREL DATA\\{0:MM-dd-yyyy-HH-mm-ss}_{1}", patient.monitoring_period_start, new String(patient.unique_id));
            }
             else{
                 // When several folders match, only the first one returned is used, and
                 // Directory.GetDirectories does not promise any particular order.
                 _directory = String.Format("{0}", foldersNames[0]);

            }
            // Each file name begins with a backslash because the writers join it to _directory by
            // plain string concatenation, and _directory has no trailing separator.
            _fileEcg = String.Format(@"\{0}_ecg.xls", new String(patient.unique_id));
            _fileResp = String.Format(@"\{0}_resp.xls", new String(patient.unique_id));
            _filePleth = String.Format(@"\{0}_pleth.xls", new String(patient.unique_id));
            _fileNum = String.Format(@"\{0}_numerics.xls", new String(patient.unique_id));
            _fileNumDongle = String.Format(@"\{0}_numerics_dongle.xls", new String(patient.unique_id));
            _fileRespDongle = String.Format(@"\{0}_resp_dongle.xls", new String(patient.unique_id));

            // A failed create is ignored; the writers' File.Open calls then fail inside their own
            // empty catches, and those files are not written.
            if (!Directory.Exists(_directory))
            {
                try
                {
                    Directory.CreateDirectory(_directory);
                }
                catch { }
            }


            // All four writers read from patient.data_file_handle or the dongle's handle, so these
            // calls must come before that handle is closed at the end of this method.
            CreateRallenorVitalsFile(patient);
            if (progress != null)
            {
                // Each of the first three steps reports percent / 4 and the last reports the
                // remainder. The four values therefore always add up to percent despite integer
                // division: percent 10 gives 2, 2, 2 and 4.
                progress.UpdateStatus(percent / 4);
                // Control.Update repaints the dialog at once, so the new status shows while this
                // thread is still busy writing files.
                progress.Update();
            }
            CreateDongleVitalsFile(patient);
            if (progress != null)
            {
                progress.UpdateStatus(percent / 4);
                progress.Update();
            }
            CreateRallenorWaveformFile(patient);
            if (progress != null)
            {
                progress.UpdateStatus(percent / 4);
                progress.Update();
            }
            CreateDongleWaveformFile(patient);
            if (progress != null)
            {
                progress.UpdateStatus(percent - percent / 4 * 3);
                progress.Update();
            }
            try
            {
                // Closed only after every writer has finished reading from it; any exception
                // thrown by Close is ignored.
                patient.data_file_handle.Close();
            }
            catch { }
        }
        /// <summary>
        /// Builds the patient numerics file from the patient's own record file. The TIME column is
        /// elapsed time, with each record index counted as one second from record 0.
        /// </summary>
        private void CreateRallenorVitalsFile(Patient patient)
        {
            /* USES RALLENOR HEAD UNIT VITALS
             * Sets file structure according to the vitals deemed most important.
             * Accesses emergency file that stores collection of patient structure 
             * deserializing them from byte[] to patient structure.
             * Writes numerical vital to specific column of data file.
             */
            Patient patientData = new Patient();
           
            byte[] buffer=null;

            Stream patientNum=null;
           
            // Presized at about 255 characters per record, because every row is built in memory
            // and the whole body is written in a single call after the loop.
            StringBuilder vitals = new StringBuilder(255 * patient.data_sequence_number);

            string serializedData;
            try
            {
                // FileMode.Create truncates any existing file, so rerunning the export replaces
                // the file instead of appending to it. If the open throws, patientNum stays null;
                // every later write and the close then land in empty catches, while the loop still
                // reads all the records.
                patientNum = File.Open(_directory + _fileNum, FileMode.Create);
                serializedData = String.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}\t{10}\t{11}\t{12}\t{13}\t{14}\t{15}\t{16}\t{17}\t{18}\t{19}\t{20}\t{21}\t{22}\n"
                    , "TIME","SPO2","HR","SBP","DBP","MAP","PP","ETCO2","TEMP","RR","SI","HRV HF","HRV LF","HRC","RTS","FTS","GCS","M","V","E","LSI_PROB","       CONF_INT","RADIAL");
                patientNum.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
            }
            catch { }
            int hours, minutes, seconds;
            for (int i = 0; i < patient.data_sequence_number; i++)
            {
                // Record index i is read as seconds: i = 3725 gives 1:02:05. Hours are not
                // zero-padded and keep growing past 23.
                hours = i / 3600;
                minutes = (i % 3600) / 60;
                seconds = i % 60;
                // Reads the single record at index i. The same patientData instance is passed by
                // ref to both extract calls on every pass and is then read to build the row.
                buffer = _fileHandling.ReadPatientData(patient.data_file_handle, i, 1);
                _rallenorAdaptor.extractPatient(buffer, ref patientData, null);
                _rallenorAdaptor.ExtractStoredManualData(buffer, ref patientData);
                // The 22 values after TIME follow the header's order, and the one under CONF_INT
                // is always the literal -1 rather than a decoded value.
                vitals.AppendFormat("{0}:{1:00}:{2:00}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}\t{10}\t{11}\t{12}\t{13}\t{14}\t{15}\t{16}\t{17}\t{18}\t{19}\t{20}\t{21}\t{22}\t{23}\t{24}\n",hours,minutes,seconds,
                    patientData.SPO2_VAL, patientData.HR_VAL, patientData.SYS_VAL, patientData.DIA_VAL, patientData.MAP_VAL, patientData.PP_VAL,
                    patientData.ETCO2_VAL, patientData.TEMP_VAL, patientData.RR_VAL,patientData.SI_VAL, patientData.HF_VAL, patientData.LF_VAL,
                    patientData.HRC_VAL, patientData.RTS_VAL, patientData.FTS_VAL, patientData.GCS_VAL, patientData.GCS_M_VAL, patientData.GCS_V_VAL,
                    patientData.GCS_E_VAL,patientData.LSI_VAL, -1,patientData.RADIAL);
            }
            serializedData = vitals.ToString();
            try
            {
                // Encoding.ASCII turns any character outside ASCII into '?', so the byte count and
                // the bytes written always match.
                patientNum.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
            }
            catch { }
            try
            {
                patientNum.Close();
            }
            catch { }
            
        }
        /// <summary>
        /// Writes the paired Dongle's ETCO2 and respiration values, one row per dongle record. The
        /// lookup is by the patient's unique id, and the method does nothing when no Dongle is
        /// found.
        /// </summary>
        private void CreateDongleVitalsFile(Patient patient) 
        {
            /* USES DONGLE VITALS
             * Sets file structure according to the vitals deemed most important.
             * Accesses dongle file for patient that owns the dongle deserializing them from byte[] to Dongle structure.
             * Writes numerical vital to specific column of data file.
             */
            Patient patientData = new Patient(); ;
            byte[] buffer;
            Stream dongleNum = null;
            Dongle dongle = null, dongleData = null;
           
            StringBuilder vitals = new StringBuilder(255 * patient.data_sequence_number);


            dongle = _mainform._patientContainer.GetDongleByPatientUniqueId(patient.unique_id);
            // Returning here, before File.Open, means no dongle numerics file is created for a
            // patient without a Dongle.
            if (dongle == null) { return; }
            string serializedData;
            try
            {
                dongleNum = File.Open(_directory + _fileNumDongle, FileMode.Create);
                serializedData = String.Format("{0}\t{1}\t{2}\n", "TIME", "ETCO2", "RESPERATION");
                dongleNum.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));

            }
            catch { }
            int hours, minutes, seconds;
            // TIME here is the dongle's own record index in seconds, counted from the dongle's
            // first record rather than the patient's.
            for (int i = 0; i < dongle.data_sequence_number; i++)
            {
                hours = i / 3600;
                minutes = (i % 3600) / 60;
                seconds = i % 60;
                buffer = _fileHandling.ReadDongleData(dongle.data_file_handle, i, 1);
                // dongleData starts as null and is passed by ref, so extractDongle has to supply
                // the instance that the next line reads its values from.
                _rallenorAdaptor.extractDongle(buffer, ref dongleData);
                vitals.AppendFormat("{0}:{1:00}:{2:00}\t{3}\t{4}\n", hours, minutes, seconds, dongleData.ETCO2_VAL, dongleData.RR_VAL);
            }
            serializedData = vitals.ToString();
            vitals.Length = 0;
            try
            {
                dongleNum.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
            }
            catch { }
            try
            {
                dongleNum.Close();
            }
            catch { }

        }

        /// <summary>
        /// Writes the ECG, respiration and pleth waveform files from the patient's records. Samples
        /// are numbered continuously across records, so each file reads as one long series.
        /// </summary>
        private void CreateRallenorWaveformFile(Patient patient)
        {
            
            /*USES RALLENOR HEAD UNIT 
             * Sets file structure according to the vitals deemed most important.
             * Accesses emergency file that stores collection of patient structure 
             * deserializing them from byte[] to patient structure.
             * Writes waveform samples to the waveform data files.
             */
            
            byte[] buffer;
            Stream waveEcg = null;
            Stream waveResp = null;
            Stream wavePleth = null;
            // These lengths set how many samples of each waveform are written per record: 230 ECG,
            // 10 respiration and 75 pleth. The same lengths become the SAMPLE RATE value in each
            // header.
            int[] patientEcgWave = new int[230];
            int[] patientLungWave = new int[10];
            int[] patientPlethWave = new int[75];
            int index;
            StringBuilder vitals = new StringBuilder(255000);
            /*RECORD WAVEFORMS
            */
            string serializedData;
            try
            {
                // All three opens share one try, so if an earlier open throws, the later streams
                // stay null and their files are not created.
                waveEcg = File.Open(_directory + _fileEcg, FileMode.Create);
                wavePleth = File.Open(_directory + _filePleth, FileMode.Create);
                waveResp = File.Open(_directory + _fileResp, FileMode.Create);
                // The header's first line is the per-record sample count, for example SAMPLE RATE
                // = 230 for ECG. The column titles follow on the second line.
                serializedData = String.Format("SAMPLE RATE = {2}\n{0}\t{1}\n","SAMPLE", "WAVEFORM",patientEcgWave.Length);
                waveEcg.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
                serializedData = String.Format("SAMPLE RATE = {2}\n{0}\t{1}\n", "SAMPLE", "WAVEFORM", patientPlethWave.Length);
                wavePleth.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
                serializedData = String.Format("SAMPLE RATE = {2}\n{0}\t{1}\n", "SAMPLE", "WAVEFORM", patientLungWave.Length);
                waveResp.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
            }
            catch { }
           
            //write waveforms to disk
            for (int i = 0; i < patient.data_sequence_number; i++)
            {
              
                buffer = _fileHandling.ReadPatientData(patient.data_file_handle, i, 1);
                _rallenorAdaptor.ExtractWaveforms(patientEcgWave, patientLungWave, patientPlethWave, buffer);

                // Sample numbers continue across records: record 2, ECG sample 5 is numbered 2 *
                // 230 + 5 = 465.
                index = i * patientEcgWave.Length;
                for (int k = 0; k < patientEcgWave.Length; k++)
                {
                    vitals.AppendFormat("{0}\t{1}\n",k+index,patientEcgWave[k]);
                    // The builder is flushed whenever k is a multiple of 10, that is after samples
                    // 0, 10, 20 and so on. With 230 ECG samples the last flush inside the loop is
                    // at 220, which leaves 221 to 229 for the write after the loop.
                    if (k % 10 == 0)
                    {
                        serializedData = vitals.ToString();
                        vitals.Length = 0;
                        try
                        {
                            waveEcg.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
                        }
                        catch { }
                    }
                }
               
                // This trailing flush must run before the respiration loop. The same builder is
                // reused for the next stream, so any leftover ECG lines would otherwise be written
                // into the respiration file.
                serializedData = vitals.ToString();
                vitals.Length = 0;
                try
                {
                    waveEcg.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
                }
                catch { }


                // With only 10 respiration samples, the flush inside the loop fires just at j = 0,
                // so samples 1 to 9 go out in the write after the loop.
                index = i * patientLungWave.Length;
                for (int j = 0; j < patientLungWave.Length; j++)
                {
                    vitals.AppendFormat("{0}\t{1}\n", j + index, patientLungWave[j]);
                    if (j % 10 == 0)
                    {
                        serializedData = vitals.ToString();
                        vitals.Length = 0;
                        try
                        {
                            waveResp.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
                        }
                        catch { }
                    }  
                }
                serializedData = vitals.ToString();
                vitals.Length = 0;
                try
                {
                    waveResp.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
                }
                catch { }

                // For 75 pleth samples the last flush inside the loop is at j = 70, which leaves
                // 71 to 74 for the write after the loop.
                index = i * patientPlethWave.Length;
                for (int j = 0; j < patientPlethWave.Length; j++)
                {
                    vitals.AppendFormat("{0}\t{1}\n", j + index, patientPlethWave[j]);
                    if (j % 10 == 0)
                    {
                        serializedData = vitals.ToString();
                        vitals.Length = 0;
                        try
                        {
                            wavePleth.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
                        }
                        catch { }
                    }  
                }
                serializedData = vitals.ToString();
                vitals.Length = 0;
                try
                {
                    wavePleth.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
                }
                catch { }

            }
            try
            {
                waveEcg.Close();
                wavePleth.Close();
                waveResp.Close();
            }
            catch { }
            
        }
        /// <summary>
        /// Writes the Dongle's respiration waveform at 20 samples per dongle record, numbered
        /// continuously. It does nothing when the patient has no Dongle.
        /// </summary>
        private void CreateDongleWaveformFile(Patient patient)
        {
            /* USES DONGLE VITALS
             * Sets file structure according to the vitals deemed most important.
             * Accesses dongle file that stores collection of dongle structure 
             * deserializing them from byte[] to dongle structure.
             * Writes waveform samples to the waveform data file.
             */
   
            byte[] buffer;
            Dongle dongle = null;
            Stream waveResp=null;
            int[] patientRespWave = new int[20];

            StringBuilder vitals = new StringBuilder(10000);

            dongle = _mainform._patientContainer.GetDongleByPatientUniqueId(patient.unique_id);
            // Returns before opening any stream, so no dongle waveform file is created for a
            // patient without a Dongle.
            if (dongle == null) { return; }
           
            /*RECORD WAVEFORMS
            */
            string serializedData;
            try
            {
                waveResp = File.Open(_directory + _fileRespDongle, FileMode.Create);
                serializedData = String.Format("SAMPLE RATE = {2}\n{0}\t{1}\n", "SAMPLE", "WAVEFORM", patientRespWave.Length);           
                waveResp.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
            }
            catch { }
            
            //write waveforms to disk
            int index;
            // The loop count comes from the sensor's own record count, as the reads do.
            for (int i = 0; i < dongle.data_sequence_number; i++)
            {
                
                buffer = _fileHandling.ReadDongleData(dongle.data_file_handle, i, 1);
                _rallenorAdaptor.ExtractDongleWaveform(patientRespWave, buffer);

                // Record 3, sample 7 is numbered 3 * 20 + 7 = 67.
                index = i * patientRespWave.Length;
                for (int j = 0; j < patientRespWave.Length; j++)
                {
                    vitals.AppendFormat("{0}\t{1}\n", index+j, patientRespWave[j]);
                    // Flushes after samples 0 and 10; samples 11 to 19 are written after the loop,
                    // before the next record is read. This keeps each record's lines in order in
                    // the file.
                    if (j % 10 == 0)
                    {
                        serializedData = vitals.ToString();
                        vitals.Length = 0;
                        try
                        {
                            waveResp.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
                        }
                        catch { }
                    }
                }
                serializedData = vitals.ToString();
                vitals.Length = 0;
                try
                {
                    waveResp.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
                }
                catch { }
            }
            try
            {
                waveResp.Close();
            }
            catch { }
        }


        /// <summary>
        /// Gives the same rows as CreateRallenorVitalsFile, but with separate TIME and DATE columns
        /// (24 columns in all). Each row's time is taken as monitoring_period_start plus i seconds.
        /// </summary>
        private void CreateRallenorVitalsFileFast(Patient patient)
        {
            /* USES RALLENOR HEAD UNIT VITALS
             * Sets file structure according to the vitals deemed most important.
             * Accesses emergency file that stores collection of patient structure 
             * deserializing them from byte[] to patient structure.
             * Writes numerical vital to specific column of data file.
             */
            Patient patientData = new Patient(); ;
            byte[] buffer = null;

            Stream patientNum = null;

            StringBuilder vitals = new StringBuilder(255 * patient.data_sequence_number);

            string serializedData;
            try
            {
                patientNum = File.Open(_directory + _fileNum, FileMode.Create);
                serializedData = String.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}\t{10}\t{11}\t{12}\t{13}\t{14}\t{15}\t{16}\t{17}\t{18}\t{19}\t{20}\t{21}\t{22}\t{23}\n"
                    , "TIME", "DATE", "SPO2", "HR", "SBP", "DBP", "MAP", "PP", "ETCO2", "TEMP", "RR", "SI", "HRV HF", "HRV LF", "HRC", "RTS", "FTS", "GCS", "M", "V", "E", "LSI_PROB", "       CONF_INT", "RADIAL");
                patientNum.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));

            }
            catch { }
            for (int i = 0; i < patient.data_sequence_number; i++)
            {
                buffer = _fileHandling.ReadPatientData(patient.data_file_handle, i, 1);
                _rallenorAdaptor.extractPatient(buffer, ref patientData, null);
                _rallenorAdaptor.ExtractStoredManualData(buffer, ref patientData);
               
                // new DateTime(TimeOfDay.Ticks) keeps only the time of day, shown as HH:mm:ss. new
                // DateTime(Date.Ticks) keeps only the date, shown with the current culture's short
                // date pattern. A start of 23:59:58 with i = 3 gives 00:00:01 on the following
                // date.
                vitals.AppendFormat("{0:HH:mm:ss}\t{1:d}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}\t{10}\t{11}\t{12}\t{13}\t{14}\t{15}\t{16}\t{17}\t{18}\t{19}\t{20}\t{21}\t{22}\t{23}\n"
                    ,new DateTime(patient.monitoring_period_start.AddSeconds(i).TimeOfDay.Ticks) ,new DateTime(patient.monitoring_period_start.AddSeconds(i).Date.Ticks)
                    , patientData.SPO2_VAL, patientData.HR_VAL, patientData.SYS_VAL, patientData.DIA_VAL, patientData.MAP_VAL, patientData.PP_VAL,
                    patientData.ETCO2_VAL, patientData.TEMP_VAL, patientData.RR_VAL, patientData.SI_VAL, patientData.HF_VAL, patientData.LF_VAL,
                    patientData.HRC_VAL, patientData.RTS_VAL, patientData.FTS_VAL, patientData.GCS_VAL, patientData.GCS_M_VAL, patientData.GCS_V_VAL,
                    patientData.GCS_E_VAL, patientData.LSI_VAL, -1, patientData.RADIAL);
            }
            serializedData = vitals.ToString();
            try
            {
                patientNum.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
            }
            catch { }
            try
            {
                patientNum.Close();
            }
            catch { }
        }
        /// <summary>
        /// Gives the same rows as CreateDongleVitalsFile, but stamps each with clock time and date.
        /// The dongle's records are placed so that its last record falls on the patient's last
        /// record.
        /// </summary>
        private void CreateDongleVitalsFileFast(Patient patient)
        {
            /* USES DONGLE VITALS
             * Sets file structure according to the vitals deemed most important.
             * Accesses dongle file for patient that owns the dongle deserializing them from byte[] to Dongle structure.
             * Writes numerical vital to specific column of data file.
             */
            Patient patientData = new Patient(); ;
            byte[] buffer;
            Stream dongleNum = null;
            Dongle dongle = null, dongleData = null;

            StringBuilder vitals = new StringBuilder(255 * patient.data_sequence_number);

            string serializedData;

            dongle = _mainform._patientContainer.GetDongleByPatientUniqueId(patient.unique_id);
            if (dongle == null) { return; }

            // offst lines up the two recordings' last records. With 600 patient records and 540
            // dongle records, offst is 60, so dongle record 0 is stamped 60 seconds after
            // monitoring_period_start. If the dongle has more records than the patient, offst is
            // negative and the stamps begin before the monitoring start.
            int offst = patient.data_sequence_number - dongle.data_sequence_number;
            try
            {
                dongleNum = File.Open(_directory + _fileNumDongle, FileMode.Create);
                serializedData = String.Format("{0}\t{1}\t{2}\t{3}\n", "TIME", "DATE", "ETCO2", "RESPERATION");

                dongleNum.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));

            }
            catch { }
            for (int i = 0; i < dongle.data_sequence_number; i++)
            {


                buffer = _fileHandling.ReadDongleData(dongle.data_file_handle, i, 1);
                _rallenorAdaptor.extractDongle(buffer, ref dongleData);


                vitals.AppendFormat("{0:HH:mm:ss}\t{1:d}\t{2}\t{3}\n"
                    , new DateTime(patient.monitoring_period_start.AddSeconds(offst + i).TimeOfDay.Ticks), new DateTime(patient.monitoring_period_start.AddSeconds(offst + i).Date.Ticks)
                    , dongleData.ETCO2_VAL, dongleData.RR_VAL);
            }

            serializedData = vitals.ToString();
            vitals.Length = 0;
            try
            {
                dongleNum.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
            }
            catch { }
            try
            {
                dongleNum.Close();
            }
            catch { }

        }

        /// <summary>
        /// Writes the same three waveform files as CreateRallenorWaveformFile, but stamps each
        /// sample with its clock time instead of a running number. The header is a single TIME and
        /// WAVEFORM line with no SAMPLE RATE.
        /// </summary>
        private void CreateRallenorWaveformFileFast(Patient patient)
        {

            /*USES RALLENOR HEAD UNIT 
             * Sets file structure according to the vitals deemed most important.
             * Accesses emergency file that stores collection of patient structure 
             * deserializing them from byte[] to patient structure.
             * Writes waveform samples to the waveform data files.
             */

            byte[] buffer;
            Stream waveEcg = null;
            Stream waveResp = null;
            Stream wavePleth = null;
            int[] patientEcgWave = new int[230];
            int[] patientLungWave = new int[10];
            int[] patientPlethWave = new int[75];
            StringBuilder vitals = new StringBuilder(255000);
            string serializedData;
            /*RECORD WAVEFORMS
            */
            try
            {
                waveEcg = File.Open(_directory + _fileEcg, FileMode.Create);
                wavePleth = File.Open(_directory + _filePleth, FileMode.Create);
                waveResp = File.Open(_directory + _fileResp, FileMode.Create);
                serializedData = String.Format("{0}\t{1}\n", "TIME", "WAVEFORM");
                waveEcg.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
                wavePleth.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
                waveResp.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
                

            }
            catch { }
            //write waveforms to disk
            for (int o = 0; o < patient.data_sequence_number; o++)
            {
                buffer = _fileHandling.ReadPatientData(patient.data_file_handle, o, 1);
                _rallenorAdaptor.ExtractWaveforms(patientEcgWave, patientLungWave, patientPlethWave, buffer);


                for (int k = 0; k < patientEcgWave.Length; k++)
                {
                    // Samples of record o are spread evenly over that record's second. ECG sample
                    // 115 of 230 falls at o * 1000 + 115 / 230 * 1000 = o * 1000 + 500 ms after
                    // monitoring_period_start. The stamp is printed as HH:mm:ss, a space, then
                    // milliseconds.
                    vitals.AppendFormat("{0:HH:mm:ss fff}\t{1}\n", new DateTime(patient.monitoring_period_start.AddMilliseconds(o * 1000 + (k / (float)patientEcgWave.Length) * 1000).Ticks)
                        , patientEcgWave[k]);
                    // Uses the same flush points as the numbered version: every tenth sample
                    // inside the loop, and the tail after the loop before the builder is reused
                    // for respiration.
                    if (k % 10 == 0)
                    {
                        serializedData = vitals.ToString();
                        vitals.Length = 0;
                        try
                        {
                            waveEcg.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
                        }
                        catch { }
                    }
                }
                serializedData = vitals.ToString();
                vitals.Length = 0;
                try
                {
                    waveEcg.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
                }
                catch { }



                for (int j = 0; j < patientLungWave.Length; j++)
                {
                    // The 10 respiration samples per record fall 100 ms apart; for example, j = 4
                    // is stamped 400 ms into the record's second.
                    vitals.AppendFormat("{0:HH:mm:ss fff}\t{1}\n", new DateTime(patient.monitoring_period_start.AddMilliseconds(o * 1000 + (j / (float)patientLungWave.Length) * 1000).Ticks)
                        , patientLungWave[j]);
                    if (j % 10 == 0)
                    {
                        serializedData = vitals.ToString();
                        vitals.Length = 0;
                        try
                        {
                            waveResp.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
                        }
                        catch { }
                    }
                }
                serializedData = vitals.ToString();
                vitals.Length = 0;
                try
                {
                    waveResp.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
                }
                catch { }


                for (int j = 0; j < patientPlethWave.Length; j++)
                {
                    // Pleth sample j = 15 falls at 15 / 75 * 1000 = 200 ms into the record's
                    // second.
                    vitals.AppendFormat("{0:HH:mm:ss fff}\t{1}\n", new DateTime(patient.monitoring_period_start.AddMilliseconds(o * 1000 + (j / (float)patientPlethWave.Length) * 1000).Ticks)
                        , patientPlethWave[j]);
                    if (j % 10 == 0)
                    {
                        serializedData = vitals.ToString();
                        vitals.Length = 0;
                        try
                        {
                            wavePleth.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
                        }
                        catch { }
                    }
                }
                serializedData = vitals.ToString();
                vitals.Length = 0;
                try
                {
                    wavePleth.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
                }
                catch { }

            }

            try
            {
                waveEcg.Close();
                wavePleth.Close();
                waveResp.Close();
            }
            catch { }
           

        }
        /// <summary>
        /// Timed form of CreateDongleWaveformFile. Stamps count from monitoring_period_start with
        /// dongle record i at i seconds, without the offst shift that CreateDongleVitalsFileFast
        /// applies.
        /// </summary>
        private void CreateDongleWaveformFileFast(Patient patient)
        {
            /* USES DONGLE VITALS
             * Sets file structure according to the vitals deemed most important.
             * Accesses dongle file that stores collection of dongle structure 
             * deserializing them from byte[] to dongle structure.
             * Writes waveform samples to the waveform data file.
             */
            
            byte[] buffer;
            Dongle dongle = null;
            Stream waveResp = null;
            int[] patientRespWave = new int[20];

            StringBuilder vitals = new StringBuilder(10000);

            dongle = _mainform._patientContainer.GetDongleByPatientUniqueId(patient.unique_id);
            if (dongle == null) { return; }

  
            /*RECORD WAVEFORMS
            */
            string serializedData;
            try
            {
                waveResp = File.Open(_directory + _fileRespDongle, FileMode.Create);
                serializedData = String.Format("{0}\t{1}\n", "TIME", "WAVEFORM");
                waveResp.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
                
            }
            catch { }
            
            //write waveforms to disk

            for (int i = 0; i < dongle.data_sequence_number; i++)
            {
                buffer = _fileHandling.ReadDongleData(dongle.data_file_handle, i, 1);
                _rallenorAdaptor.ExtractDongleWaveform(patientRespWave, buffer);


                for (int j = 0; j < patientRespWave.Length; j++)
                {
                    // 20 samples per record gives 50 ms steps. Sample j = 3 falls at i * 1000 +
                    // 150 ms and is shown with four fractional digits as .1500.
                    vitals.AppendFormat("{0:HH:mm:ss.ffff}\t{1}\n",new DateTime(patient.monitoring_period_start.AddMilliseconds(i*1000+(j/(float)patientRespWave.Length)*1000).Ticks)
                        , patientRespWave[j]);
                    if (j % 10 == 0)
                    {
                        serializedData = vitals.ToString();
                        vitals.Length = 0;
                        try
                        {
                            waveResp.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
                        }
                        catch { }
                    }
                }
                serializedData = vitals.ToString();
                vitals.Length = 0;
                try
                {
                    waveResp.Write(Encoding.ASCII.GetBytes(serializedData), 0, Encoding.ASCII.GetByteCount(serializedData));
                }
                catch { }
            }
            try
            {
                waveResp.Close();
            }
            catch { }
        }
    }
}
