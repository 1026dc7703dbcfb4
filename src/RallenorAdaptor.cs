/*
 * Translates between fixed-size device packets and Patient/Dongle records. Patient packets are 512
 * bytes and dongle packets are 32 bytes, both with a 24-bit big-endian data sequence number (DSN).
 * extractPatient decodes the vitals fields. The ExtractWaveforms overloads unpack the respiration,
 * pleth and 12-bit packed ECG samples from runs of concatenated packets. PacketManualData,
 * ExtractCommandsPacket and ExtractStoredManualData share bytes 474–496, where FF pairs mean "no
 * value". ExtractMaxTrendValues re-reads stored packets through PatientFileHandling and reuses
 * extractPatient to build bucketed maximum trends, while the ConvertToMv methods rescale raw ECG
 * counts.
 */
using System;

namespace TorvoTro
{
    class RallenorAdaptor
    {
        private const long classId = 41;
        /// <summary>
        /// Matches the literal 512 used as the patient packet length and stride throughout this
        /// class.
        /// </summary>
        public const int    RALLENOR_PATIENT_DATA_SIZE = 512;
        /// <summary>
        /// Value ids accepted by InsertValue; HRV_LF (10) also serves as the number of lsi_record
        /// slots scanned in ExtractManualData.
        /// </summary>
        public const int    GCS_E = 1;
        public const int    GCS_M = 2;
        public const int    GCS_V = 3;
        public const int    LSI_PROB = 4;
        public const int    RTS = 5;
        public const int    FTS = 6;
        public const int    RADIAL = 7;
        public const int    TEMP = 8;
        public const int    HRC = 9;
        public const int    HRV_LF = 10;
        public const int    HRV_HF = 11;
        public const int    LSI_CONF = 12;

        public const int    MVASPECT = 7;
        public const int    MV15 = 6;
        public const int    MV10 = 5;
        public const int    MV5 = 4;
        public const int    MV2 = 3;
        public const int    MV1 = 2;
        public const int    MV0_5 = 1;

        /// <summary>
        /// Bit masks tested against vitals_indicator, which extractPatient takes from packet byte
        /// 33; this class tests the NIBP, GCS and RADIAL bits.
        /// </summary>
        public const uint   INDICATOR_NIBP      = (0x0001);
        public const uint   INDICATOR_GCS       = (0x0002);
        public const uint   INDICATOR_RADIAL    = (0x0004);
        public const uint   INDICATOR_TEMPERATURE = (0x0008);
        public const uint   INDICATOR_RESP      = (0x0010);
        public const uint   INDICATOR_ETCO2     = (0x0020);
        public const uint   INDICATOR_TCP       = (0x0080);


        public RallenorAdaptor()
        {

        }   


        /// <summary>
        /// Writes manual values big-endian at bytes 480–490, scaled by 100 where fractional. For
        /// example, hrc 1.25 becomes 125 and is written as 0x00 0x7D. When hrc is -1, bytes 480–481
        /// are left as they were rather than set to FF.
        /// </summary>
        public void PacketManualData(ref byte[] rawData, Patient temp_patient_record)
        {
            int temp;
            if (temp_patient_record.hrc != -1)
            {
                temp = (int)(temp_patient_record.hrc * 100);
                rawData[480] = (byte)((temp >> 8) & 255);
                rawData[481] = (byte)(temp & 255);
            }
            // The two HRV values are written as a pair: if either is -1, both fields (482–483 and
            // 486–487) become FF FF, so ExtractStoredManualData reads both as invalid. Bytes
            // 484–485 are skipped because extractPatient reads ECG gain and filter there.
            if (temp_patient_record.hrv_hf != -1 && temp_patient_record.hrv_lf != -1)
            {
                temp = (int)(temp_patient_record.hrv_lf * 100);
                rawData[482] = (byte)((temp >> 8) & 255);
                rawData[483] = (byte)(temp & 255);
                temp = (int)(temp_patient_record.hrv_hf * 100);
                rawData[486] = (byte)((temp >> 8) & 255);
                rawData[487] = (byte)(temp & 255);
            }
            else
            {
                rawData[482] = 255;
                rawData[483] = 255;
                rawData[486] = 255;
                rawData[487] = 255;
            }
            // Negative LSI values are written as 255. Values above 255 are truncated by the byte
            // cast.
            if (temp_patient_record.lsi_prob >= 0)
            {
                rawData[488] = (byte)(temp_patient_record.lsi_prob);
            }
            else
            {
                rawData[488] = 255;
            }
            if (temp_patient_record.lsi_conf_high >= 0)
            {
                rawData[489] = (byte)(temp_patient_record.lsi_conf_high);
            }
            else
            {
                rawData[489] = 255;
            }
            if (temp_patient_record.lsi_conf_low >= 0)
            {
                rawData[490] = (byte)(temp_patient_record.lsi_conf_low);
            }
            else
            {
                rawData[490] = 255;
            }
        }

        // The inverse of PacketManualData for a stored record (in a live record these bytes carry
        // command acknowledgements): HRC, HRV LF and HRV HF times 100, FF FF for none.
        public void ExtractStoredManualData(byte[] rawData, ref Patient temp_patient_record)
        {
            temp_patient_record.hrc = StoredManualValue(rawData, 480);
            temp_patient_record.hrv_lf = StoredManualValue(rawData, 482);
            temp_patient_record.hrv_hf = StoredManualValue(rawData, 486);
        }

        /// <summary>
        /// Reads a big-endian 16-bit value and divides it by 100. For example, 0x01 0x2C gives 300,
        /// which becomes 3.00. The pair FF FF maps to Patient.INVALID_VALUE instead of 655.35.
        /// </summary>
        private float StoredManualValue(byte[] rawData, int index)
        {
            if (rawData[index] == 255 && rawData[index + 1] == 255)
            {
                return Patient.INVALID_VALUE;
            }
            return (((int)rawData[index]) << 8 | ((int)rawData[index + 1])) / 100f;
        }

        /// <summary>
        /// Records the LSI id in byte 473 against the current data_sequence_number. Byte value 255
        /// means there is nothing to record.
        /// </summary>
        public void ExtractManualData(ref byte[] rawData, ref Patient temp_patient_record)
        {
            int temp = ((int)rawData[15]) << 16 | ((int)rawData[16]) << 8 | ((int)rawData[17]);

            if (rawData[473] != (byte)255)
            {
                bool flag = false;
                int count = -1;
                PatientFileHandling fileHandling = new PatientFileHandling();
                byte LSIID = rawData[473];
                // Scans the slots in order until the first free one (LSIID 255). Setting i to
                // HRV_LF ends the loop there, so a matching entry after a free slot is not seen.
                // If all ten slots are used, count stays -1 and nothing is stored.
                for (int i = 0; i < HRV_LF; i++)
                {
                    // A match needs both the same LSIID and the same DSN. The same id seen in a
                    // later packet therefore takes a new slot.
                    if (temp_patient_record.lsi_record[i].LSIID == LSIID && temp_patient_record.lsi_record[i].DSN == temp_patient_record.data_sequence_number)
                    {
                        flag = true;
                    }
                    else
                    {
                        if (temp_patient_record.lsi_record[i].LSIID == 255)
                        {
                            count = i;
                            i = HRV_LF;
                        }
                    }
                }
                if (flag == false && count > -1)
                {
                    temp_patient_record.lsi_record[count].SetLsi(LSIID, temp, temp_patient_record.data_sequence_number);
                }
            }
        }

        /// <summary>
        /// Each nonzero byte at 474, 476, 478, 480 and 482 names a command that the device
        /// acknowledged. That command is removed from the patient's pending list for the current
        /// DSN.
        /// </summary>
        public void ExtractCommandsPacket(ref byte[] rawData, ref Patient temp_patient_record)
        {
            int temp;
            temp = rawData[474];
            if (temp > 0)
            {
                temp_patient_record.RemoveCommand((byte)temp, temp_patient_record.data_sequence_number);
            }
            temp = rawData[476];
            if (temp > 0)
            {
                temp_patient_record.RemoveCommand((byte)temp, temp_patient_record.data_sequence_number);
            }
            temp = rawData[478];
            if (temp > 0)
            {
                temp_patient_record.RemoveCommand((byte)temp, temp_patient_record.data_sequence_number);
            }
            temp = rawData[480];
            if (temp > 0)
            {
                temp_patient_record.RemoveCommand((byte)temp, temp_patient_record.data_sequence_number);
            }
            temp = rawData[482];
            if (temp > 0)
            {
                temp_patient_record.RemoveCommand((byte)temp, temp_patient_record.data_sequence_number);
            }

            // After the acknowledgements are consumed, bytes 474–483 and 486–496 are set to FF.
            // The later manual-data fields then read as "none" unless PacketManualData rewrites
            // them. Bytes 484–485, which hold the ECG gain and filter, are kept.
            rawData[474] = 255;
            rawData[475] = 255;
            rawData[476] = 255;
            rawData[477] = 255;
            rawData[478] = 255;
            rawData[479] = 255;
            rawData[480] = 255;
            rawData[481] = 255;
            rawData[482] = 255;
            rawData[483] = 255;
            rawData[486] = 255;
            rawData[487] = 255;
            rawData[488] = 255;
            rawData[489] = 255;
            rawData[490] = 255;
            rawData[491] = 255;
            rawData[492] = 255;
            rawData[493] = 255;
            rawData[494] = 255;
            rawData[495] = 255;
            rawData[496] = 255;
        }

        /// <summary>
        /// Decodes one 512-byte packet into temp_patient_record, creating it if null. A wrong
        /// length returns 0, but only after any new record has been assigned. Fields whose packet
        /// byte is invalid are not always reset: GCS, and the LSI confidence values when byte 488
        /// is 255, keep whatever the record held before. This matters when one record is reused
        /// across packets, as the trend methods do.
        /// </summary>
        public int extractPatient(byte[] rawData, ref Patient temp_patient_record, Patient latest_patient)
        {
            if (temp_patient_record == null)
            {
                temp_patient_record = new Patient();
            }

            if (rawData.Length != 512)
            {
                return 0;
            }
            Array.Copy(rawData, 1, temp_patient_record.device_id, 0, 2);
            Array.Copy(rawData, 3, temp_patient_record.unique_id, 0, 4);

            // The DSN is three bytes, most significant first. For example, 00 01 2C gives 300.
            temp_patient_record.data_sequence_number = ((int)rawData[15]) << 16 | ((int)rawData[16]) << 8 | ((int)rawData[17]);
            int temp;
            temp = rawData[18];
            temp_patient_record.battery_life = temp;
            temp = rawData[19];
            temp_patient_record.ecg_auto_scale = temp;
            temp = rawData[20];
            temp_patient_record.bp_auto = temp;
            temp = rawData[21];
            temp_patient_record.bp_mode = temp;
            // Byte 23 packs two fields: bit 0 is hr_source and bits 1–2 are ecg_saturation.
            temp = rawData[23];
            temp_patient_record.hr_source = temp & 1;
            temp = rawData[23];
            temp_patient_record.ecg_saturation = (temp >> 1) & 3;
            temp = rawData[24];
            temp_patient_record.filter_ecg = temp;
            temp = rawData[25];
            temp_patient_record.bp_interval = temp;
            temp = rawData[26];
            temp_patient_record.nibp_time_next_reading = temp;
            // SpO2 is valid only from 1 to 100. Zero or anything above 100 becomes -1.
            temp = rawData[27];
            if (temp > 100 || temp == 0)
            {
                temp = -1;
            }
            temp_patient_record.spo2 = temp;
            temp = rawData[28];
            if (temp == 255)
            {
                temp = -1;
            }
            temp_patient_record.hr = temp;
            temp = rawData[29];
            temp_patient_record.spo2_hr_status = temp;
            // Diastolic is read first because systolic is sent as an offset above it. For example,
            // byte 30 = 40 and byte 31 = 80 give bp_sys 120. If either byte is 0 or 255, bp_sys is
            // -1.
            temp = rawData[31];
            if (temp == 255 || temp == 0)
            {
                temp = -1;
            }
            temp_patient_record.bp_dia = temp;
            temp = rawData[30];
            if (temp != 255 && temp != 0 && temp_patient_record.bp_dia != -1)
            {
                temp_patient_record.bp_sys = temp + temp_patient_record.bp_dia;
            }
            else
            {
                temp_patient_record.bp_sys = -1;
            }
            temp = rawData[32];
            temp_patient_record.bp_status = temp;
            temp = rawData[33];
            temp_patient_record.vitals_indicator = temp;
            if (temp_patient_record.vitals_indicator != 0)
            {
                temp = -1;
            }
            temp = rawData[34];
            temp_patient_record.taking_reading = temp;
            temp = rawData[466];
            // GCS is taken only when all three components (bytes 466–468) are neither 0 nor 255.
            // gcs is their sum; for example, E4 V5 M6 gives 15.
            if (rawData[466] != 255 && rawData[467] != 255 && rawData[468] != 255 &&
                rawData[466] != 0 && rawData[467] != 0 && rawData[468] != 0)
            {
                temp = rawData[466];
                temp_patient_record.gcs_e = temp;
                temp = rawData[467];
                temp_patient_record.gcs_v = temp;
                temp = rawData[468];
                temp_patient_record.gcs_m = temp;
                temp_patient_record.gcs = rawData[466] + rawData[467] + rawData[468];
                // gcs_dsn only moves forward, and only while the GCS indicator bit is set. It
                // therefore keeps the DSN of the newest packet flagged as carrying a GCS reading.
                if ((temp_patient_record.vitals_indicator & INDICATOR_GCS) > 0 && temp_patient_record.gcs_dsn < temp_patient_record.data_sequence_number)
                {
                    temp_patient_record.gcs_dsn = temp_patient_record.data_sequence_number;
                }
            }
            temp = rawData[469];            
            if (temp != 255 && temp != 0)
            {
                temp_patient_record.radial_pulse = temp;
                temp = ((int)rawData[477]) << 16 | ((int)rawData[478]) << 8 | ((int)rawData[479]);
                if ((temp_patient_record.vitals_indicator & INDICATOR_RADIAL) > 0 && temp_patient_record.radial_pulse_dsn < temp_patient_record.data_sequence_number)
                {
                    temp_patient_record.radial_pulse_dsn = temp_patient_record.data_sequence_number;
                }
            }
            else
            {
                temp_patient_record.radial_pulse = -1;
            }
            // Temperature is sent as tenths above a base of 85. For example, a byte of 130 gives
            // 85 + 13.0 = 98.0. Zero and 255 mean no reading.
            temp = rawData[470];           
            if (temp != 255 && temp != 0)
            {
                temp_patient_record.temperature = 85 + ((float)temp) / 10;
            }
            else
            {
                temp_patient_record.temperature = -1;
            }
            temp = rawData[471];
            if (temp != 255 && temp != 0)
            {
                temp_patient_record.respiration_rate = temp;
            }
            else
            {
                temp_patient_record.respiration_rate = -1;
            }
            temp = rawData[472];
            if (temp != 255 && temp != 0)
            {
                temp_patient_record.etco2 = temp;
            }
            else
            {
                temp_patient_record.etco2 = -1;
            }
            temp = rawData[473];
            temp_patient_record.lsi_type = temp;
            //ECG gain/filter unpacking
            temp = rawData[484];
            temp_patient_record.ecg_gain_control = temp;
            temp = rawData[485];
            temp_patient_record.ecg_filter_control = temp;

            // Byte 488 equal to 255 marks no LSI result. Only lsi_prob is then set to -1, and the
            // confidence fields keep their previous values.
            if (rawData[488] != 255)
            {
                temp_patient_record.lsi_prob = rawData[488];
                temp_patient_record.lsi_conf_high = rawData[489];
                temp_patient_record.lsi_conf_low = rawData[490];
            }
            else
            {
                temp_patient_record.lsi_prob = -1;
            }
            //Set color range limits for displaying numerics in red/yellow
            temp_patient_record.hr_low_yellow = rawData[497];
            // Bytes 497–510 carry the yellow and red limits for HR, systolic, diastolic and SpO2,
            // copied as they are.
            temp_patient_record.hr_low_red = rawData[498];
            temp_patient_record.hr_high_yellow = rawData[499];
            temp_patient_record.hr_high_red = rawData[500];
            temp_patient_record.sbp_low_yellow = rawData[501];
            temp_patient_record.sbp_low_red = rawData[502];
            temp_patient_record.sbp_high_yellow = rawData[503];
            temp_patient_record.sbp_high_red = rawData[504];
            temp_patient_record.dbp_low_yellow = rawData[505];
            temp_patient_record.dbp_low_red = rawData[506];
            temp_patient_record.dbp_high_yellow = rawData[507];
            temp_patient_record.dbp_high_red = rawData[508];
            temp_patient_record.spo2_yellow = rawData[509];
            temp_patient_record.spo2_red = rawData[510];
            temp_patient_record.monitoring_period_end = DateTime.Now;

            // Runs last, after every field from this packet is in place.
            temp_patient_record.CalcVitals();

            return 1;
        }

        /// <summary>
        /// Decodes a 32-byte dongle packet. The DSN is in bytes 1–3, EtCO2 is in byte 4,
        /// respiration rate is in byte 5, and bytes 6–9 hold the id characters. Any other length
        /// returns 0, after a null record has been replaced.
        /// </summary>
        public int extractDongle(byte[] rawData, ref Dongle temp_dongle_record)
        {
            if (temp_dongle_record == null)
            {
                temp_dongle_record = new Dongle();
            }

            if (rawData.Length != 32)
            {
                return 0;
            }

            temp_dongle_record.data_sequence_number = ((int)rawData[1]) << 16 | ((int)rawData[2]) << 8 | ((int)rawData[3]);
            int temp;
            temp = rawData[4];
            temp_dongle_record.etco2 = temp;
            temp = rawData[5];
            temp_dongle_record.respitory_rate = temp;
            temp_dongle_record.unique_id[0] = (char)rawData[6];
            temp_dongle_record.unique_id[1] = (char)rawData[7];
            temp_dongle_record.unique_id[2] = (char)rawData[8];
            temp_dongle_record.unique_id[3] = (char)rawData[9];
            temp_dongle_record.monitoring_period_end = DateTime.Now;
            return 1;
        }

        /// <summary>
        /// Only reports whether id is one of the cases LSI_PROB (4) through HRV_HF (11), returning
        /// 1. The GCS ids 1–3, LSI_CONF 12 and any other id return 0. rawData is not changed.
        /// </summary>
        public int InsertValue(ref byte[] rawData, int id, int value)
        {
            switch (id)
            {
                case LSI_PROB:
                    return 1;
                case RTS:
                    return 1;
                case FTS:
                    return 1;
                case RADIAL:
                    return 1;
                case TEMP:
                    return 1;
                case HRC:
                    return 1;
                case HRV_LF:
                    return 1;
                case HRV_HF:
                    return 1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Treats buffer as whole 512-byte packets; a trailing partial packet is ignored. Each
        /// packet yields 10 respiration samples (bytes 35–44), 75 pleth samples (bytes 391–465) and
        /// 230 ECG samples, so the outputs need at least 10, 75 and 230 entries per packet. This
        /// overload does not check for null.
        /// </summary>
        public void ExtractWaveforms(double[] ecg_buffer, double[] resp_buffer, double[] pleth_buffer, byte[] buffer)
        {
            int  i, j, num_packets, num_samples_ecg, num_samples_pleth, num_samples_resp;
            const int resp_size = 10;
            const int ecg_size = 345;
            const int pleth_size = 75;
            byte[] uncompressed_buffer = new byte[ecg_size];
            num_packets = buffer.Length / 512;
            for (int loop = 0; loop < num_packets; loop++)
            {
                // num_samples_ecg first holds the packet's byte offset. It is reassigned below to
                // the ECG output offset.
                num_samples_ecg = loop * 512;
                num_samples_resp = loop * resp_size;
                for (i = 0; i < resp_size; i++)
                {

                    resp_buffer[num_samples_resp + i] = (uint)(buffer[num_samples_ecg + i + 35]);

                }
                num_samples_pleth = loop * pleth_size;
                for (i = 0; i < pleth_size; i++)
                {
                    pleth_buffer[num_samples_pleth + i] = (uint)buffer[num_samples_ecg + i + 391];
                }

                // The 345 ECG bytes at 45–389 hold 115 groups of three bytes, each carrying two
                // 12-bit samples.
                Array.Copy(buffer, loop * 512 + 45, uncompressed_buffer, 0, 345);
                j = 0;

                num_samples_ecg = loop * 230;
                for (i = 0; i < 230; i += 2)
                {
                    // For example, bytes AB CD EF give the samples 0xABC (the first byte plus the
                    // high nibble of the second) and 0xDEF (the low nibble of the second plus the
                    // third).
                    ecg_buffer[num_samples_ecg + i] = (((uint)uncompressed_buffer[j]) << 4) | ((((uint)uncompressed_buffer[j + 1]) & 240) >> 4);
                    ecg_buffer[num_samples_ecg + i + 1] = ((((uint)uncompressed_buffer[j + 1]) & 15) << 8) | (uint)uncompressed_buffer[j + 2];
                    j += 3;

                }

            }
        }

        /// <summary>
        /// The layout is the same as the double overload. A null buffer returns at once, and a null
        /// resp_buffer skips only the respiration copy; pleth_buffer and ecg_buffer must not be
        /// null.
        /// </summary>
        public void ExtractWaveforms(int[] ecg_buffer, int[] resp_buffer, int[] pleth_buffer, byte[] buffer)
        {
            int i, j, num_packets, num_samples_ecg, num_samples_pleth, num_samples_resp;
            const int resp_size = 10;
            const int ecg_size = 345;
            const int pleth_size = 75;
            byte[] uncompressed_buffer = new byte[ecg_size];
            if (buffer == null)
            {
                return;
            }
            num_packets = buffer.Length / 512;
            for (int loop = 0; loop < num_packets; loop++)
            {
                num_samples_ecg = loop * 512;
                num_samples_resp = loop * resp_size;
                if(resp_buffer != null)                
                for (i = 0; i < resp_size; i++)
                {
                        

                        resp_buffer[num_samples_resp + i] = buffer[num_samples_ecg + i + 35];
                }
                num_samples_pleth = loop * pleth_size;
                for (i = 0; i < pleth_size; i++)
                {
                    pleth_buffer[num_samples_pleth + i] = buffer[num_samples_ecg + i + 391];
                }

                Array.Copy(buffer, loop * 512 + 45, uncompressed_buffer, 0, 345);
                j = 0;

                num_samples_ecg = loop * 230;
                for (i = 0; i < 230; i += 2)
                {
                    ecg_buffer[num_samples_ecg + i] = ((int)(uncompressed_buffer[j]) << 4) | (((int)(uncompressed_buffer[j + 1]) & 240) >> 4);
                    ecg_buffer[num_samples_ecg + i + 1] = (((int)(uncompressed_buffer[j + 1]) & 15) << 8) | (int)uncompressed_buffer[j + 2];
                    j += 3;

                }

            }
        }

        /// <summary>
        /// Like the int overload, but it also writes each packet's DSN into dsn_check[loop], so
        /// dsn_check needs one entry per whole packet. It reads bytes 15–17 before computing the
        /// packet count, so buffer must hold at least 18 bytes.
        /// </summary>
        public void ExtractWaveforms(int[] ecg_buffer, int[] resp_buffer, int[] pleth_buffer, byte[] buffer, int[] dsn_check)
        {
            int i, j, num_packets, num_samples_ecg, num_samples_pleth, temp_dsn, num_samples_resp;
            const int resp_size = 10;
            const int ecg_size = 345;
            const int pleth_size = 75;
            byte[] uncompressed_buffer = new byte[ecg_size];
            temp_dsn = ((int)buffer[15]) << 16 | ((int)buffer[16]) << 8 | ((int)buffer[17]);
            temp_dsn--;
            num_packets = buffer.Length / 512;
            for (int loop = 0; loop < num_packets; loop++)
            {
                num_samples_ecg = loop * 512;
                dsn_check[loop] = ((int)buffer[num_samples_ecg + 15]) << 16 | ((int)buffer[num_samples_ecg + 16]) << 8 | ((int)buffer[num_samples_ecg + 17]);
                if (dsn_check[loop] == (temp_dsn + 1) || dsn_check[loop] == 0)
                {
                    temp_dsn++;
                }
                            
                
                
                num_samples_resp = loop * resp_size;
                if (resp_buffer != null)
                    for (i = 0; i < resp_size; i++)
                    {


                        resp_buffer[num_samples_resp + i] = buffer[num_samples_ecg + i + 35];
                    }
                num_samples_pleth = loop * pleth_size;
                for (i = 0; i < pleth_size; i++)
                {
                    pleth_buffer[num_samples_pleth + i] = buffer[num_samples_ecg + i + 391];
                }

                Array.Copy(buffer, loop * 512 + 45, uncompressed_buffer, 0, 345);
                j = 0;

                num_samples_ecg = loop * 230;
                for (i = 0; i < 230; i += 2)
                {
                    ecg_buffer[num_samples_ecg + i] = ((int)(uncompressed_buffer[j]) << 4) | (((int)(uncompressed_buffer[j + 1]) & 240) >> 4);
                    ecg_buffer[num_samples_ecg + i + 1] = (((int)(uncompressed_buffer[j + 1]) & 15) << 8) | (int)uncompressed_buffer[j + 2];
                    j += 3;

                }

            }
        }

        /// <summary>
        /// Each 32-byte dongle packet contributes 20 samples from bytes 11–30. resp_buffer needs 20
        /// entries per whole packet, and a trailing partial packet is ignored.
        /// </summary>
        public void ExtractDongleWaveform(int[] resp_buffer, byte[] buffer)
        {
            int i, j, num_packets, num_samples_resp, num_samples_etco2;
            num_packets = buffer.Length / 32;
            for (int loop = 0; loop < num_packets; loop++)
            {
                num_samples_resp = (loop * 32);
                num_samples_etco2 = (loop * 20);
                for (i = 0; i < 20; i++)
                {
                    resp_buffer[num_samples_etco2 + i] = buffer[num_samples_resp + i + 11];
                }
            }
        }

        /// <summary>
        /// Splits the last 1800 records into spo2.Length buckets and stores the per-bucket maximum
        /// of each vital in the matching output arrays. The newest bucket goes to the last index,
        /// so each array fills from its end backward. Every output array needs at least spo2.Length
        /// entries, and an empty spo2 array throws DivideByZeroException.
        /// </summary>
        public void ExtractMaxTrendValues(int[] spo2, int[] hr, int[] nibp_sys, int[] nibp_dia, int[] rr, int[] etco2, int[] temp, int[] si, int[] lsi, int lastDsn, Patient patient, PatientFileHandling fileHandling)
        {
            byte[] entireFile = null;
            byte[] temp_buffer = new byte[512];
            int temp_spo2, temp_hr, temp_nibp_sys, temp_nibp_dia, temp_rr, temp_etco2, max_sample_rate;
            float max_temp, max_si, max_lsi;
            // This is the record count per bucket. For example, 60 buckets give 30 records each,
            // so bucket i starts at lastDsn - 30 * i. Above 1800 buckets the count is 0 and every
            // bucket stays -1.
            max_sample_rate = 1800 / spo2.Length;
            Patient temp_patient = new Patient();
            bool start = true;
            for (int i = 0; i < spo2.Length; i++)
            {
                // Once a bucket's start DSN reaches 0 or below, start becomes false for all later
                // buckets. Those buckets, and the rest of the arrays, keep their -1 defaults.
                if (lastDsn - (max_sample_rate * i) > 0)
                {
                    entireFile = fileHandling.ReadPatientData(patient.data_file_handle, lastDsn - (max_sample_rate * i), max_sample_rate);
                }
                else
                {
                    start = false;
                }
                // -1 is the "no data" start value. Fields that extractPatient sets to -1 never win
                // the comparison, so a bucket with no valid readings stays -1.
                temp_spo2 = -1;
                temp_hr = -1;
                temp_nibp_sys = -1;
                temp_nibp_dia = -1;
                temp_rr = -1;
                temp_etco2 = -1;                
                max_temp = -1;
                max_si = -1;
                max_lsi = -1;
                for (int j = 0; j < max_sample_rate && start != false; j++)
                {
                    Array.ConstrainedCopy(entireFile, j * 512, temp_buffer, 0, 512);
                    // A record is used only when CheckForErrors returns 1. The single temp_patient
                    // is reused for every record.
                    if (fileHandling.CheckForErrors(temp_buffer) == 1)
                    {
                        extractPatient(temp_buffer, ref temp_patient, null);
                        if (temp_spo2 < temp_patient.spo2)
                        {
                            temp_spo2 = temp_patient.spo2;
                        }
                        if (temp_hr < temp_patient.hr)
                        {
                            temp_hr = temp_patient.hr;
                        }
                        // Blood pressure counts only in records with the NIBP indicator bit set,
                        // so repeated values from non-reading packets are skipped.
                        if ((temp_patient.vitals_indicator & INDICATOR_NIBP) > 0)
                        {
                            if (temp_nibp_sys < temp_patient.bp_sys)
                            {
                                temp_nibp_sys = temp_patient.bp_sys;
                            }
                            if (temp_nibp_dia < temp_patient.bp_dia)
                            {
                                temp_nibp_dia = temp_patient.bp_dia;
                            }
                        }
                        if (temp_rr < temp_patient.respiration_rate)
                        {
                            temp_rr = temp_patient.respiration_rate;
                        }
                        if (temp_etco2 < temp_patient.etco2)
                        {
                            temp_etco2 = temp_patient.etco2;
                        }
                        if (max_temp < temp_patient.temperature)
                        {
                            max_temp = temp_patient.temperature;
                        }
                        if (max_si < temp_patient.si)
                        {
                            max_si = temp_patient.si;
                        }
                        
                        // LSI values above 100, such as the 255 a byte can carry, are excluded
                        // from the maximum.
                        if (max_lsi < temp_patient.lsi_prob && temp_patient.lsi_prob <= 100)
                        {
                            max_lsi = temp_patient.lsi_prob;
                        }
                    }
                }
                spo2[spo2.Length - 1 - i] = temp_spo2;
                hr[spo2.Length - 1 - i] = temp_hr;
                nibp_sys[spo2.Length - 1 - i] = temp_nibp_sys;
                nibp_dia[spo2.Length - 1 - i] = temp_nibp_dia;
                rr[spo2.Length - 1 - i] = temp_rr;
                etco2[spo2.Length - 1 - i] = temp_etco2;
                // Temperature and SI are stored as hundredths in the int arrays, for example 98.5
                // becomes 9850. The 0 and -1 values are passed through unscaled.
                temp[spo2.Length - 1 - i] = max_temp == 0 || max_temp == -1 ? (int)max_temp : (int)(max_temp * 100);
                si[spo2.Length - 1 - i] = max_si == 0 || max_si == -1 ? (int)max_si : (int)(max_si * 100);
                lsi[spo2.Length - 1 - i] = max_lsi == 0 || max_temp == -1 ? (int)max_lsi : (int)(max_lsi);
            }
        }


        /// <summary>
        /// Follows the same bucketing as the other overload but adds a GCS trend instead of EtCO2,
        /// SI and LSI. gcs is indexed by its own length, so it may differ in length from spo2.
        /// </summary>
        public void ExtractMaxTrendValues(int[] spo2, int[] hr, int[] nibp_sys, int[] nibp_dia, int[] rr, int[] temp, int[] gcs, int lastDsn, Patient patient, PatientFileHandling fileHandling)
        {
            byte[] entireFile = null;
            byte[] temp_buffer = new byte[512];
            int temp_spo2, temp_hr, temp_nibp_sys, temp_nibp_dia, temp_rr, max_sample_rate, temp_gcs;
            float max_temp;
            max_sample_rate = 1800 / spo2.Length;
            Patient temp_patient = new Patient();
            bool start = true;
            for (int i = 0; i < spo2.Length; i++)
            {
                if (lastDsn - (max_sample_rate * i) > 0)
                {
                    entireFile = fileHandling.ReadPatientData(patient.data_file_handle, lastDsn - (max_sample_rate * i), max_sample_rate);
                }
                else
                {
                    start = false;
                }
                temp_spo2 = -1;
                temp_hr = -1;
                temp_nibp_sys = -1;
                temp_nibp_dia = -1;
                temp_rr = -1;
                max_temp = -1;
                temp_gcs = -1;
                for (int j = 0; j < max_sample_rate && start != false; j++)
                {
                    Array.ConstrainedCopy(entireFile, j * 512, temp_buffer, 0, 512);
                    if (fileHandling.CheckForErrors(temp_buffer) == 1)
                    {
                        extractPatient(temp_buffer, ref temp_patient, null);
                        if (temp_spo2 < temp_patient.spo2)
                        {
                            temp_spo2 = temp_patient.spo2;
                        }
                        if (temp_hr < temp_patient.hr)
                        {
                            temp_hr = temp_patient.hr;
                        }
                        if ((temp_patient.vitals_indicator & INDICATOR_NIBP) > 0)
                        {
                            if (temp_nibp_sys < temp_patient.bp_sys)
                            {
                                temp_nibp_sys = temp_patient.bp_sys;
                            }
                            if (temp_nibp_dia < temp_patient.bp_dia)
                            {
                                temp_nibp_dia = temp_patient.bp_dia;
                            }
                        }
                        if (temp_rr < temp_patient.respiration_rate)
                        {
                            temp_rr = temp_patient.respiration_rate;
                        }
                        // GCS is not a maximum: each qualifying record overwrites temp_gcs, so the
                        // bucket keeps the last record that has the GCS bit set and GCS_VAL above
                        // 0.
                        if ((temp_patient.vitals_indicator & INDICATOR_GCS) > 0 && temp_patient.GCS_VAL > 0)
                        {
                            temp_gcs = temp_patient.gcs;
                        }
                        if (max_temp < temp_patient.temperature)
                        {
                            max_temp = temp_patient.temperature;
                        }
                    }
                }
                spo2[spo2.Length - 1 - i] = temp_spo2;
                hr[spo2.Length - 1 - i] = temp_hr;
                nibp_sys[spo2.Length - 1 - i] = temp_nibp_sys;
                nibp_dia[spo2.Length - 1 - i] = temp_nibp_dia;
                rr[spo2.Length - 1 - i] = temp_rr;
                gcs[gcs.Length - 1 - i] = temp_gcs;
                temp[spo2.Length - 1 - i] = max_temp == 0 || max_temp == -1 ? (int)max_temp : (int)(max_temp * 100);
            }
        }

        /// <summary>
        /// Accepts a 20-byte file request that starts with 255, 0 and whose last byte equals the
        /// low byte of the sum of bytes 0–18. For example, if bytes 0–18 sum to 300, byte 19 must
        /// be 44. It returns 1 on success and 0 otherwise.
        /// </summary>
        public int CheckFileRequestError(byte[] buffer)
        {
            int sum = 0;
            //Check size
            if (buffer.Length != 20)
            {
                return 0;
            }
            //Check Preamble
            if (buffer[0] != 255 || buffer[1] != 0)
            {
                return 0;
            }
            //Check CRC
            for (int i = 0; i < buffer.Length - 1; i++)
            {
                sum += buffer[i];
            }
            if (sum % 256 == buffer[19])
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// When bytes 7–14 show no medical id, it writes one in their place. The first six bytes
        /// are the time that lies data_sequence_number seconds before now, stored as second,
        /// minute, hour, day, month and years since 2000. The last two bytes are the device id. For
        /// example, a DSN of 3600 stamps the time one hour ago. isMedicalSet records which case
        /// applied.
        /// </summary>
        public void AutoSetMedicalId(ref byte[] rawData, Patient tempPatient)
        {
            if (!IsMedicalIdSet(rawData))
            {
                DateTime tempTime = DateTime.Now.AddSeconds(tempPatient.data_sequence_number * -1);
                tempPatient.isMedicalSet = false;
                rawData[7] = (byte)tempTime.Second;     //DOB
                rawData[8] = (byte)tempTime.Minute;     //DOB
                rawData[9] = (byte)tempTime.Hour;     //DOB 
                rawData[10] = (byte)tempTime.Day;      //DOB 
                rawData[11] = (byte)tempTime.Month;      //DOB
                rawData[12] = (byte)(tempTime.Year - 2000);      //DOB
                rawData[13] = (byte)tempPatient.device_id[0];
                rawData[14] = (byte)tempPatient.device_id[1];
            }
            else
            {
                tempPatient.isMedicalSet = true;
            }
        }

        public bool IsMedicalIdSet(byte[] rawData)
        {
            // An id is treated as unset only when all eight bytes 7–14 equal 63; any other byte
            // value counts as set.
            if (rawData[7] == 63 && rawData[8] == 63 && rawData[9] == 63 && rawData[10] == 63 && rawData[11] == 63 && rawData[12] == 63 && rawData[13] == 63 && rawData[14] == 63)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Rebases ECG counts to the smallest value between 1 and 4095 and scales them by a
        /// gain-dependent ratio. If no value falls in that range, the array is returned unchanged.
        /// Values equal to 255 are left unconverted.
        /// </summary>
        public void ConvertToMv(ref int[] values, int gain)
        {
            const int MIN_VAL = 4096;
            const int BAD_VAL = 255;

            int minValue = 4096;
            float ratio = 1;
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] > 0 && values[i] < minValue)
                {
                    minValue = values[i];
                }
            }
            if (minValue == MIN_VAL)
            {
                return;
            }

            if (gain > 0)
            {
                // With gain above 0 the ratio is 1/1.24. For example, with a minimum of 1000, a
                // value of 1124 becomes about 100 before the int cast truncates it. Otherwise the
                // ratio is also divided by 0.22, which enlarges the result.
                ratio = 1.0f / 1.24f / 1.00f;

            }
            else
            {
                ratio = 1.0f / 1.24f / 0.22f;
            }
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] != BAD_VAL)
                {
                    values[i] = (int)((values[i] - minValue) * ratio);
                }
            }
        }

        /// <summary>
        /// Maps each nonzero value around a fixed centre rather than the minimum. The minimum
        /// search is used only to return early when no value lies between 1 and 4095. With gain
        /// above 0, 1551 maps to 1250; zero values become -5000.
        /// </summary>
        public void ConvertToMvZero(ref int[] values, int gain)
        {
            const int MIN_VAL = 4096;
            const int BAD_VAL = 0;
            const int DOWN_VAL = 1551;
            const int UP_VAL = 1250;

            int minValue = 4096;
            float ratio = 1;
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] > 0 && values[i] < minValue)
                {
                    minValue = values[i];
                }
            }
            if (minValue == MIN_VAL)
            {
                return;
            }

            if (gain > 0)
            {
                ratio = 1.0f / 1.24f / 1.00f;

            }
            else
            {
                ratio = 1.0f / 1.24f / 0.22f;
            }
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] != BAD_VAL)
                {
                    values[i] = (int)((values[i] - DOWN_VAL) * ratio) + UP_VAL;
                }
                else
                {
                    values[i] = -5000;
                }
            }
        }
    }
}
