/*
 * Holds one monitored patient's latest vitals, identity bytes, LSI records, pending commands and
 * open data file, and turns them into display text. Raw readings sit in public int and float
 * fields, where -1 (INVALID_VALUE) means no reading. ClearPatient sets that empty state.
 * CreateNewPatient fills the identity from a received packet and opens the patient's .dat file
 * through SetFileHandles. CalcVitals derives shock index, pulse pressure, MAP, FTS and RTS from
 * the raw readings. The plain string properties show "--" for missing data, the _PD set shows
 * "NaN" instead, and the _VAL set returns numbers; static id arrays are shared by every instance
 * and compared with each patient's own unique_id.
 */
using System;
using System.IO;


namespace TorvoTro
{
    public class Patient
    {
		private const long classId = 19;
		
        /// <summary>
        /// Lifecycle states 0 to 4 are plain values, while 0x10, 0x20 and 0x40 are separate bits
        /// above them; the code here only ever assigns INACTIVE, ACTIVE, OPENING and CLOSING to
        /// status.
        /// </summary>
        public enum Status : int {
			INACTIVE		= 0,
			ACTIVE			= 0x01,
			PENDING			= 0x02,
			CLOSING			= 0x03,
			OPENING			= 0x04,
			SENSOR_DISCONNECTED	= 0x40,
			ARTIFACT		= 0x20,
			OUT_OF_TRACK		= 0x10
		};

		/// <summary>
		/// Index numbers 0 to 42 for the reading kinds, one per kind with no gaps.
		/// </summary>
		public enum Vitals : int {
			STATUS			= 0,
			HR			= 1,		/* beats per minute */
			SPO2			= 2,		/* percentage */
			SPO2_HR_STATUS		= 3,
			BP_SYS			= 4,		/* mmHg */
			BP_STATUS		= 5,		/* 0 = Invalid, 1 = Valid */
			BP_MODE			= 6,		/* 0 = Manual, 1 = Auto */
			BP_INTERVAL		= 7,		/* minutes between auto reading */
			BP_AUTO			= 8,		/* 0 = Single, 1 = Continuous */
			HR_SOURCE		= 9,		/* 0 = Wave Extract, 1 = ECG */
			ECG_AUTO_SCALE		= 10,		/* 0 = manual, 1 = auto */
			DSN			= 11,		/* DayTime */
			CURRENT_DSN		= 12,		/* DayTime */
			FIRST_BAD_BLOCK		= 13,		/* DayTime */
			TEMPERATURE		= 14,
			ETCO2			= 15,
			RR			= 16,
			MAP			= 17,
			PP			= 18,
			FTS			= 19,
			RTS			= 20,
			GCS_E			= 21,
			GCS_M			= 22,
			GCS_V			= 23,
			RADIAL_PULSE		= 24,
			RADIAL_PULSE_DSN	= 25,		/* DayTime */
			LSI_CONF_HIGH		= 26,		/* 0 = look at conf_low */
			LSI_CONF_LOW		= 27,		/* 1-99 confidence */
			TAKING_READING		= 28,		/* 0 = valid */
			LAST_LSI_OFFSET		= 29,		/* Continous Mode offset for last LSI */
			ALL_DATA_RETRIEVED	= 30,		/* 0 = false, 1 = true */
			DONGLE_NUMBER		= 31,
			sim			= 32,
			HRV_LF			= 33,		/* low-frequency variability in HR */
			HRV_HF			= 34,		/* high-frequency variability in HR */
			HRC			= 35,		/* Heart Rate Complexity */
			LSI_PROB		= 36,		/* LSI Probability */
			UNIQUE_ID		= 37,		/* 4 Byte Unique-Id for Dongle */
			MEDICAL_ID		= 38,
			DEVICE_ID_ADDRESS	= 39,		/* IP V4.0 address */
			DEVICE_ID		= 40,		/* 2-Byte Device ID */
			MONITORING_START	= 41,		/* LSI Duration Start */
			MONITORING_STOP		= 42		/* LSI Duration Stop */
		}

		/// <summary>
		/// Radial pulse codes; RADIAL, RADIAL_PD and CalcFts compare radial_pulse with these same
		/// numbers written as literals.
		/// </summary>
		public const int NONE = 1;
		public const int WEAK = 2;
		public const int NORMAL = 3;

        public const int MAX_PATIENTS = 20;

		/// <summary>
		/// Size of lsi_record; ClearPatient also uses it as the default timeOutLimit.
		/// </summary>
		public const int MAX_LSI = 10;
		/// <summary>
		/// Number of command slots; when no slot accepts a buffer, AddCommand drops it without
		/// notice.
		/// </summary>
		public const int MAX_COMMANDS = 5;
        /// <summary>
        /// Sentinel for a missing reading; most display properties test for exactly -1, so a real
        /// value of -1 would look missing.
        /// </summary>
        public const int INVALID_VALUE = -1;
        public const int STATUS_ACTIVE = (int)Status.ACTIVE;
        /// <summary>
        /// Marks a patient about to be wiped by the inactivity thread.
        /// </summary>
        public const int STATUS_CLEARING = (int)Status.CLOSING;
        /// <summary>
        /// Length of the ring of processed record indices, one per R-R interval the peak detector
        /// holds.
        /// </summary>
        public const int FULL_DATA_AMOUNT = 200;
		
        /// <summary>
        /// Four identity characters copied from the start packet; they name the .dat file and are
        /// compared with the static perm, peek and active ids.
        /// </summary>
        public char[] unique_id = new char[4];
        /// <summary>
        /// Eight characters; MEDICAL_ID prints the first six as two-digit numbers and the last two
        /// as text.
        /// </summary>
        public char[] medical_id = new char[8];
        /// <summary>
        /// Holds a Status value as an int; ClearPatient sets 0, which is INACTIVE.
        /// </summary>
        public int status;
        public int hr;
        public int spo2;
        public int spo2_hr_status;
        public int battery_life;
        public int bp_sys;
        public int bp_dia;
        /// <summary>
        /// Written by CalcMap; MAP and MAP_VAL recompute from bp_sys and bp_dia instead of reading
        /// this field.
        /// </summary>
        public int bp_map;
        public int bp_status;
        public int bp_mode;
        public int bp_interval;
        public int bp_auto;
        public int hr_source;
        public int ecg_auto_scale;
        /// <summary>
        /// ClearPatient resets it to 0; PERCENT_COMPLETE reports progress only once it is above 0,
        /// and AddCommand stamps each new command with it.
        /// </summary>
        public int data_sequence_number;
        public int current_data_sequence_number;
        public int first_bad_block;
        public int last_bad_block;
        public int data_sequence_number_start;
        public int etco2;
        public int respiration_rate;
        public int pp;
        public int fts;
        public int rts;
        /// <summary>
        /// Cleared to -1 and not set by CalcVitals; the GCS property prints this field rather than
        /// the computed sum.
        /// </summary>
        public int gcs;
        public int gcs_e;
        public int gcs_m;
        public int gcs_v;
        public int gcs_dsn;
        public int radial_pulse;
        public int radial_pulse_dsn;
        public int taking_reading;
        public int last_lsi_offset;
        public int all_data_retrieved;
        public int dongle_number;
        public int ecg_gain_control;
        public int ecg_filter_control;
        public int nibp_time_next_reading;
        public int lsi_type;
        public int extended_mode;
        public int filter_ecg;
        public int sbp_low_yellow;
        public int sbp_low_red;
        public int sbp_high_yellow;
        public int sbp_high_red;
        public int dbp_low_yellow;
        public int dbp_low_red;
        public int dbp_high_yellow;
        public int dbp_high_red;
        public int spo2_yellow;
        public int spo2_red;
        public int hr_low_yellow;
        public int hr_low_red;
        public int hr_high_yellow;
        public int hr_high_red;
        public int ecg_saturation;
        /// <summary>
        /// Bit flags; IS_TCP_ACTIVE reads bit 0x80.
        /// </summary>
        public int vitals_indicator;
        public int max_alarm_severity;
        public int lsi_severity;
        /// <summary>
        /// Float readings that also use -1 for missing; si is written by CalcShockIndex.
        /// </summary>
        public float temperature;
        public float si;
        public float hrv_lf;
        public float hrv_hf;
        public float hrc;
        /// <summary>
        /// -1 when missing; LSI labels values above 50 as High.
        /// </summary>
        public int lsi_prob;
        public int lsi_conf_high;
        public int lsi_conf_low;
        public char[] device_ip_address = new char[16];
        public char[] device_id = new char[2];
        /// <summary>
        /// One Lsi per slot; ClearPatient and CreateNewPatient put a fresh Lsi in every slot so no
        /// entry is null.
        /// </summary>
        public Lsi[] lsi_record = new Lsi[MAX_LSI];
        public bool isMedicalSet;
        /// <summary>
        /// The start is back-dated by the seconds count in the start packet; the end is the moment
        /// the packet was handled.
        /// </summary>
        public DateTime monitoring_period_start;
        public DateTime monitoring_period_end;
        public DateTime gcs_datatime;
        public DateTime radial_datatime;
        /// <summary>
        /// Stream for the patient's .dat file opened by SetFileHandles; null when no file has been
        /// opened since the last clear.
        /// </summary>
        public Stream data_file_handle;
        /// <summary>
        /// Static, so one set of ids is shared by all Patient instances; each IS_PATIENT_* property
        /// compares its array with the instance's unique_id character by character.
        /// </summary>
        public static char[] unique_id_perm = new char[4];
        public static char[] unique_id_peek = new char[4];
        public static char[] unique_id_active = new char[4];
        public static char[] EMPTY_UNIQUE_ID = { (char)'0', (char)'0', (char)'0', (char)'0' };
		public static int peek_start_time = 0;

        /// <summary>
        /// True when bit 0x80 of vitals_indicator is set.
        /// </summary>
        public bool IS_TCP_ACTIVE
        {
            get
            {
                return ((vitals_indicator & 0x80) != 0);
            }
        }

        /// <summary>
        /// True when all four characters of this patient's unique_id equal the shared
        /// unique_id_perm; IS_PATIENT_PEEKING and IS_PATIENT_ACTIVE do the same with the peek and
        /// active ids.
        /// </summary>
        public bool IS_PATIENT_PERM
        {
            get
            {
                if (unique_id_perm[0] == unique_id[0] &&
                    unique_id_perm[1] == unique_id[1] &&
                    unique_id_perm[2] == unique_id[2] &&
                    unique_id_perm[3] == unique_id[3])
                    return true;
                else
                    return false;
            }
        }
		
        public bool IS_PATIENT_PEEKING 
		{
			get
			{
				if(unique_id_peek[0] == unique_id[0] &&
				   unique_id_peek[1] == unique_id[1] &&
				   unique_id_peek[2] == unique_id[2] &&
				   unique_id_peek[3] == unique_id[3])
					return true;
				else
					return false;
			}
		}

        public bool IS_PATIENT_ACTIVE
        {
            get
            {
                if (unique_id_active[0] == unique_id[0] &&
                    unique_id_active[1] == unique_id[1] &&
                    unique_id_active[2] == unique_id[2] &&
                    unique_id_active[3] == unique_id[3])
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Each display string shows "--" when its field holds -1, otherwise the value's default
        /// text.
        /// </summary>
        public string BATTERY 
        {
            get
            {
                if (battery_life == -1)
                    return "--";
                else
                    return "" + battery_life;
            }
        }
        
        public string SPO2 
        {
            get
            {
                if (spo2 == -1)
                    return "--";
                else
                    return "" + spo2;
            }
        }

        public string TEMP 
        {
            get
            {
                // Compares the float with -1 exactly; any other value, fractional ones included,
                // prints with default float formatting.
                if (temperature == -1)
                    return "--";
                else
                    return ""+temperature;
            }
        }

        public string SI 
        {
            get
            {
                // One decimal place, e.g. a heart rate of 100 over a systolic of 125 gives 0.8.
                if (si == -1)
                    return "--";
                else
                    return String.Format("{0:0.0}",si);
            }
        }

        public string ETCO2 
        {
            get
            {
                if (etco2 == -1)
                    return "--";
                else
                    return "" + etco2;
            }
        }

        public string RR 
        {
            get
            {
                if (respiration_rate == -1)
                    return "--";
                else
                    return "" + respiration_rate;
            }
        }

        public string DIA 
        {
            get
            {
                if (bp_dia == -1)
                    return "--";
                else
                    return "" + bp_dia;
            }
        }

        public string SYS 
        {
            get
            {
                if (bp_sys == -1)
                    return "--";
                else
                    return "" + bp_sys;
            }
        }

        public string MAP 
        {
            get
            {
                // Integer division truncates: 120 systolic and 80 diastolic give (120 + 160) / 3 =
                // 93, not 93.3.
                if (bp_sys == -1 || bp_dia == -1)
                    return "--";
                else
                    return "" + ((bp_sys + (bp_dia * 2)) / 3);
            }
        }

        public string HR 
        {
            get
            {
                // Goes through HR_VAL, so a reading of 255 or more also shows "--".
                if(HR_VAL == -1)
                    return "--";
                else
                    return "" + hr;
            }
        }

        public string LSI 
        {
            get
            {
                // Coarse label where 51 and up is High and 50 or less is Low; LSI_PD shows the
                // number itself.
                if (lsi_prob == -1)
                    return "--";
                else
                {
                    if (lsi_prob > 50)
                        return "High";
                    else
                        return "Low";
                }
            }
        }

        public string GCS 
        {
            get
            {
                // Prints the stored gcs field, but only when all three components are present;
                // GCS_PD prints the computed sum instead.
                if (GCS_VAL == -1)
                    return "--";
                else
                    return "" + gcs;
            }
        }

        public string HFLF 
        {
            get
            {
                // Ratio of hrv_hf to hrv_lf with one decimal, e.g. 300 and 200 give 1.5; zero or
                // negative on either side, which includes -1, shows "--" and avoids dividing by
                // zero.
                if (hrv_hf <= 0 || hrv_lf <= 0)
                    return "--";
                else
                    return String.Format("{0:0.0}",(hrv_hf/hrv_lf));
            }
        }

        public string LF 
        {
            get
            {
                // Rounded to a whole number.
                if (hrv_lf <= 0)
                    return "--";
                else
                    return "" + String.Format("{0:0}",hrv_lf);
            }
        }
		
        public string HF 
		{
			get
			{
				if(hrv_hf <= 0)
					return "--";
				else
					return "" + String.Format("{0:0}",hrv_hf);
			}
		}

        public string HRC 
        {
            get
            {
                if (hrc <= 0)
                    return "--";
                else
                    return String.Format("{0:0.0}",hrc);
            }
        }

        public string RADIAL 
        {
            get
            {
                // Maps the NONE, WEAK and NORMAL codes to words; any other value, not just -1,
                // shows "--".
                if (radial_pulse == -1)
                    return "--";
                else if (radial_pulse == 3)
                    return "NORMAL";
                else if (radial_pulse == 1)
                    return "NONE";
                else if (radial_pulse == 2)
                    return "WEAK";
                else
                    return "--";
            }
        }

        public string RADIAL_TIME 
        {
            get
            {
                // Splits a count of seconds, e.g. 3725 gives 1:02:05; hours do not wrap at 24.
                // ClearPatient sets radial_pulse_dsn to 0, so a cleared patient shows 0:00:00
                // rather than the placeholder.
                int hours = radial_pulse_dsn/3600;
                int minutes = (radial_pulse_dsn/60) % 60;
                int seconds = radial_pulse_dsn%60;
                
                if(radial_pulse_dsn == -1)
                    return "--:--:--";
                else
                    return String.Format("{0}:{1:00}:{2:00}",hours, minutes, seconds);
            }
        }

        public string PP 
        {
            get
            {
                if (pp == -1)
                    return "--";
                else
                    return "" + pp;
            }
        }

        public string FTS 
        {
            get
            {
                if (fts == -1)
                    return "--";
                else
                    return "" + fts;
            }
        }

        public string RTS 
        {
            get
            {
                if (rts == -1)
                    return "--";
                else
                    return "" + rts;
            }
        }

        public string GCS_M 
        {
            get
            {
                 if (GCS_VAL == -1)
                    return "--";
                else
                    return "" + gcs_m;
            }
        }

        public string GCS_V 
        {
            get
            {
                if (GCS_VAL == -1)
                    return "--";
                else
                    return "" + gcs_v;
            }
        }

        public string GCS_E 
        {
            get
            {
                if (GCS_VAL == -1)
                    return "--";
                else
                    return "" + gcs_e;
            }
        }

        public string GCS_TIME 
        {
            get
            {
                // Same seconds split as RADIAL_TIME, but gcs_dsn is cleared to -1, so a cleared
                // patient shows the placeholder.
                if(gcs_dsn == -1)
                    return "--:--:--";

                int hours = gcs_dsn/3600;
                int minutes = (gcs_dsn/60) % 60;
                int seconds = gcs_dsn%60;
                
                return String.Format("{0}:{1:00}:{2:00}",hours, minutes, seconds);
            }
        }


        /// <summary>
        /// Numeric accessors; most return the raw field, so -1 still means missing.
        /// </summary>
        public double SPO2_VAL
        {
            get
            {
                return spo2;
            }
        }

        public double TEMP_VAL 
        {
            get
            {
                return temperature;
            }
        }

        public double SI_VAL 
        {
            get
            {
                return si;
            }
        }

        public double ETCO2_VAL 
        {
            get
            {
                return etco2;
            }
        }

        public double RR_VAL 
        {
            get
            {
                return respiration_rate;
            }
        }

        public double DIA_VAL 
        {
            get
            {
                return bp_dia;
            }
        }

        public double SYS_VAL 
        {
            get
            {
                return bp_sys;
            }
        }

        public double MAP_VAL 
        {
            get
            {
                // Divides as int before widening to double, so 120 over 80 gives 93.0.
                if (bp_sys == -1 || bp_dia == -1)
                    return -1;
                else
                    return (bp_sys + (bp_dia * 2)) / 3;
            }
        }

        public double HR_VAL 
        {
            get
            {
                // Folds 255 and above into -1, so such a reading counts as missing like -1 itself.
                if (hr >= 255)
                    return -1;
                else
                    return hr;
            }
        }

        public double LSI_VAL 
        {
            get
            {
                return lsi_prob;
            }
        }

        public double HFLF_VAL 
        {
            get
            {
                // Only -1 on either side counts as missing here, whereas the string forms also
                // reject 0 and negatives.
                if (hrv_lf == -1 || hrv_hf == -1)
                    return -1;
                else
                    return hrv_hf / hrv_lf;
            }
        }

        public double LF_VAL 
        {
            get
            {
                return hrv_lf;
            }
        }

        public double HF_VAL 
        {
            get
            {
                return hrv_hf;
            }
        }

        public double HRC_VAL 
        {
            get
            {
                return hrc;
            }
        }

        public double RADIAL_VAL 
        {
            get
            {
                return radial_pulse;
            }
        }

        public double PP_VAL 
        {
            get
            {
                return pp;
            }
        }

        public double FTS_VAL 
        {
            get
            {
                return fts;
            }
        }

        public double RTS_VAL 
        {
            get
            {
                return rts;
            }
        }

        public double GCS_VAL
        {
            get
            {
                // Sum of the three components, e.g. 4 + 5 + 6 = 15; -1 when any component is -1.
                // CalcRts and the GCS display properties rely on this.
                if (GCS_M_VAL == -1 || GCS_V_VAL == -1 || GCS_E_VAL == -1)
                    return -1;
                else
                    return gcs_m + gcs_e + gcs_v;
            }
        }

        public double GCS_M_VAL 
        {
            get
            {
                return gcs_m;
            }
        }

        public double GCS_V_VAL 
        {
            get
            {
                return gcs_v;
            }
        }

        public double GCS_E_VAL 
        {
            get
            {
                return gcs_e;
            }
        }

        public float PERCENT_COMPLETE 
        {
            get
            {
                // Returns uploadPercent only once data_sequence_number is positive, otherwise 0.
                if (data_sequence_number > 0)
                    return uploadPercent;
                
                return 0;
            }
        }

        public string MEDICAL_ID 
        {
            get
            {
                // The first six characters print as the two-digit decimal of their code value and
                // the last two as themselves, so codes 7 and 12 in the first two slots give
                // "0712"; a code above 99 prints with three digits and lengthens the result.
                return String.Format("{0:00}{1:00}{2:00}{3:00}{4:00}{5:00}{6}{7}",
                    (int)medical_id[0],	 
					(int)medical_id[1],   
					(int)medical_id[2], 	
					(int)medical_id[3],	  
					(int)medical_id[4],	  
					(int)medical_id[5],		 
					medical_id[6],		 
					medical_id[7]);		 
            }
        }

        /********************************************************************************
         *  Peek Display
         *  Displays "NaN" in the place of missing data
         * ******************************************************************************/

        public string SPO2_PD
        {
            get
            {
                if (spo2 == -1)
                    return "NaN";
                else
                    return "" + spo2;
            }
        }

        public string TEMP_PD
        {
            get
            {
                if (temperature == -1)
                    return "NaN";
                else
                    return "" + temperature;
            }
        }

        public string SI_PD
        {
            get
            {
                if (si == -1)
                    return "NaN";
                else
                    return String.Format("{0:0.0}", si);
            }
        }

        public string ETCO2_PD
        {
            get
            {
                if (etco2 == -1)
                    return "NaN";
                else
                    return "" + etco2;
            }
        }

        public string RR_PD
        {
            get
            {
                if (respiration_rate == -1)
                    return "NaN";
                else
                    return "" + respiration_rate;
            }
        }

        public string DIA_PD
        {
            get
            {
                if (bp_dia == -1)
                    return "NaN";
                else
                    return "" + bp_dia;
            }
        }

        public string SYS_PD
        {
            get
            {
                if (bp_sys == -1)
                    return "NaN";
                else
                    return "" + bp_sys;
            }
        }

        public string MAP_PD
        {
            get
            {
                if (bp_sys == -1 || bp_dia == -1)
                    return "NaN";
                else
                    return "" + ((bp_sys + (bp_dia * 2)) / 3);
            }
        }

        public string GCS_PD
        {
            get
            {
                // Unlike GCS, prints the computed GCS_VAL sum, which shows as a whole number
                // because its parts are ints.
                if (GCS_VAL == -1)
                    return "NaN";
                else
                    return "" + GCS_VAL;
            }
        }

        public string GCS_M_PD
        {
            get
            {
                if (GCS_VAL == -1)
                    return "NaN";
                else
                    return "" + gcs_m;
            }
        }

        public string GCS_V_PD
        {
            get
            {
                if (GCS_VAL == -1)
                    return "NaN";
                else
                    return "" + gcs_v;
            }
        }

        public string GCS_E_PD
        {
            get
            {
                if (GCS_VAL == -1)
                    return "NaN";
                else
                    return "" + gcs_e;
            }
        }

        public string HR_PD
        {
            get
            {
                if (HR_VAL == -1)
                    return "NaN";
                else
                    return "" + hr;
            }
        }

        public string LSI_PD
        {
            get
            {
                // Prints the raw probability, where LSI prints High or Low.
                if (lsi_prob == -1)
                    return "NaN";
                else
                    return "" + lsi_prob;
            }
        }

        public string HFLF_PD
        {
            get
            {
                if (hrv_hf <= 0 || hrv_lf <= 0)
                    return "NaN";
                else
                    return String.Format("{0:0.0}", (hrv_hf / hrv_lf));
            }
        }

        public string LF_PD
        {
            get
            {
                if (hrv_lf <= 0)
                    return "NaN";
                else
                    return "" + String.Format("{0:0}", hrv_lf);
            }
        }

        public string HF_PD
        {
            get
            {
                if (hrv_hf <= 0)
                    return "NaN";
                else
                    return "" + String.Format("{0:0}", hrv_hf);
            }
        }

        public string HRC_PD
        {
            get
            {
                if (hrc <= 0)
                    return "NaN";
                else
                    return String.Format("{0:0.0}", hrc);
            }
        }

        public string RADIAL_PD
        {
            get
            {
                if (radial_pulse == -1)
                    return "NaN";
                else if (radial_pulse == 3)
                    return "NORMAL";
                else if (radial_pulse == 1)
                    return "NONE";
                else if (radial_pulse == 2)
                    return "WEAK";
                else
                    return "NaN";
            }
        }

        public string RADIAL_TIME_PD
        {
            get
            {
                // Checks -1 before splitting, but a cleared patient's 0 still prints 0:00:00.
                if (radial_pulse_dsn == -1)
                    return "NaN";

                int hours = radial_pulse_dsn / 3600;
                int minutes = (radial_pulse_dsn / 60) % 60;
                int seconds = radial_pulse_dsn % 60;

                return String.Format("{0}:{1:00}:{2:00}", hours, minutes, seconds);

            }
        }

        public string PP_PD
        {
            get
            {
                if (pp == -1)
                    return "NaN";
                else
                    return "" + pp;
            }
        }

        public string FTS_PD
        {
            get
            {
                if (fts == -1)
                    return "NaN";
                else
                    return "" + fts;
            }
        }

        public string RTS_PD
        {
            get
            {
                if (rts == -1)
                    return "NaN";
                else
                    return "" + rts;
            }
        }

        /// <summary>
        /// Millisecond counters cleared to 0 by ClearPatient.
        /// </summary>
        public int lastUdpReceivemSec;
        public int lastTcpRequestmSec;
        public int lastFileUdpRecievemSec;
        public bool timeOut;
        /// <summary>
        /// ClearPatient sets it to MAX_LSI, which is 10.
        /// </summary>
        public int timeOutLimit;
        public string path;
        public string lastError;
		public string file_ip_address = string.Empty;
        public bool isSerial;
		
        public string ip_address;
        public bool ip_changed;

        /// <summary>
        /// Fixed set of MAX_COMMANDS slots; ClearPatient fills each with a new Command, so
        /// AddCommand and RemoveCommand call into every slot without null checks.
        /// </summary>
        public Command[] sendCommands;
        public PeakDetector peakDetector;

        public bool uploadComplete;
        public int totalUploaded;
        public int uploadPercent;
        public bool isPeeking;
        public long peekStartTime;

        public bool uploadingActive;

        public LsiVars lsiVars;

		/// <summary>
		/// Runs ClearPatient so a new instance starts with readings at their missing or zero
		/// defaults, allocated arrays and no open file.
		/// </summary>
		public Patient()
		{
			ClearPatient();

		}

        /// <summary>
        /// Resets readings to -1 or 0, reallocates the id, LSI and command arrays, closes any open
        /// data file and replaces peakDetector and lsiVars. Fields it leaves alone, such as
        /// ip_address, ip_changed, totalUploaded, uploadPercent, bp_map, last_bad_block and
        /// peekStartTime, keep their old values.
        /// </summary>
        public void ClearPatient(){
            status = 0;
           
            battery_life = INVALID_VALUE;
            hr = INVALID_VALUE;
            spo2 = INVALID_VALUE;
            spo2_hr_status = INVALID_VALUE;
            bp_sys = INVALID_VALUE;
            bp_dia = INVALID_VALUE;
            bp_status = INVALID_VALUE;
            bp_mode = INVALID_VALUE;
            bp_interval = INVALID_VALUE;
            bp_auto = INVALID_VALUE;
            hr_source = INVALID_VALUE;
            ecg_auto_scale = INVALID_VALUE;

            // Sequence counters restart at 0 rather than -1, which keeps PERCENT_COMPLETE at 0
            // after a clear.
            data_sequence_number = 0;
            current_data_sequence_number = 0;
            first_bad_block = 0;
            data_sequence_number_start = 0;

            temperature = INVALID_VALUE;
            etco2 = INVALID_VALUE;
            respiration_rate = INVALID_VALUE;
            pp = INVALID_VALUE;
            fts = INVALID_VALUE;
            rts = INVALID_VALUE;
            gcs = INVALID_VALUE;

            gcs_e = INVALID_VALUE;
            gcs_m = INVALID_VALUE;
            gcs_v = INVALID_VALUE;
            gcs_dsn = INVALID_VALUE;

            radial_pulse = INVALID_VALUE;
            radial_pulse_dsn = 0;

            lsi_conf_high = 0;
            lsi_conf_low = 0;

            taking_reading = 0;
            last_lsi_offset = 0;
            all_data_retrieved = 0;
            dongle_number = INVALID_VALUE;

            ecg_gain_control = 0;
            ecg_filter_control = 0;
            nibp_time_next_reading = 0;
            lsi_type = 0;

            uploadComplete = false;
            isSerial = false;

            filter_ecg = 0;
            hr_low_yellow = 0;
            hr_low_red = 0;
            hr_high_yellow = 0;
            hr_high_red = 0;

            sbp_low_yellow = 0;
            sbp_low_red = 0;
            sbp_high_yellow = 0;
            sbp_high_red = 0;

            dbp_low_yellow = 0;
            dbp_low_red = 0;
            dbp_high_yellow = 0;
            dbp_high_red = 0;

            spo2_yellow = 0;
            spo2_red = 0;

            ecg_saturation = 0;
            vitals_indicator = 0;

            si = INVALID_VALUE;
            hrv_lf = INVALID_VALUE;
            hrv_hf = INVALID_VALUE;
            hrc = INVALID_VALUE;

            lsi_prob = INVALID_VALUE;

            lastUdpReceivemSec = 0;
            lastTcpRequestmSec = 0;
            lastFileUdpRecievemSec = 0;

            max_alarm_severity = 0;
            lsi_severity = 0;

            // New arrays rather than zeroing in place, so anyone still holding the old arrays
            // keeps their contents.
            unique_id = new char[4];
            medical_id = new char[8];
            device_ip_address = new char[16];
            device_id = new char[2];

            monitoring_period_start = new DateTime();
            monitoring_period_end = new DateTime();

            // Closes the previous stream before the reference is dropped so the file is not left
            // open.
            if (data_file_handle != null)
                data_file_handle.Close();

            data_file_handle = null;

            lsi_record = new Lsi[MAX_LSI];

            for (int x = 0; x < MAX_LSI; ++x) 
                lsi_record[x] = new Lsi();

            sendCommands = new Command[MAX_COMMANDS];

            for (int x = 0; x < sendCommands.Length; ++x)
                sendCommands[x] = new Command();
			
            timeOut = false;
            timeOutLimit = MAX_LSI;
            path = "";
            lastError = "";

            peakDetector = new PeakDetector();
            lsiVars = new LsiVars(-1);
            isMedicalSet = false;
            isPeeking = false;
            uploadingActive = false;
		}

        /// <summary>
        /// Parses a start packet: bytes 1-2 device id, 3-6 unique id, 7-14 medical id and 15-17 a
        /// big-endian seconds count; byte 0 is not read and the array must hold at least 18 bytes.
        /// Status is OPENING while parsing and ends ACTIVE only when SetFileHandles opens the file.
        /// </summary>
        public void CreateNewPatient(byte[] rawData, string ipAddress){
            
			// Closes the previous patient's file before the state is wiped.
			if(data_file_handle != null)
				ClosePatient();

			ClearPatient();
            
			status = (int)Status.OPENING;

			device_id[0] = (char)rawData[1];
			device_id[1] = (char)rawData[2];

			unique_id[0] = (char)rawData[3];
			unique_id[1] = (char)rawData[4];
			unique_id[2] = (char)rawData[5];
			unique_id[3] = (char)rawData[6];

			medical_id[0] = (char)rawData[7];
			medical_id[1] = (char)rawData[8];
			medical_id[2] = (char)rawData[9];
			medical_id[3] = (char)rawData[10];
			medical_id[4] = (char)rawData[11];
			medical_id[5] = (char)rawData[12];
			medical_id[6] = (char)rawData[13];
			medical_id[7] = (char)rawData[14];

            // Three bytes, high first: 0x00 0x0E 0x10 gives 3600 and places
            // monitoring_period_start one hour before now; the largest count is 16,777,215
            // seconds.
            int unix_timestamp = ((rawData[15] << 16) | (rawData[16] << 8) | rawData[17]);
			

            monitoring_period_start = DateTime.Now;
            monitoring_period_start = monitoring_period_start.AddSeconds(unix_timestamp * -1);
			
            monitoring_period_end = DateTime.Now;

            ip_address = ipAddress;
			lsi_record = new Lsi[MAX_LSI];

            for (int i = 0; i < MAX_LSI; ++i )
            {
                lsi_record[i] = new Lsi();
                lsi_record[i].STATUS = 0;
            }
            
            if (SetFileHandles() == 1)
                status = (int)Status.ACTIVE;
            else
                status = (int)Status.INACTIVE;
        }

        /// <summary>
        /// Each step reads only raw readings and never another step's output, so this order does
        /// not change the results; call it after new readings arrive to refresh si, pp, bp_map, fts
        /// and rts.
        /// </summary>
        public void CalcVitals(){
            CalcShockIndex();
            CalcPulsePressure();
			CalcMap();
			CalcFts();
			CalcRts();
        }

        /// <summary>
        /// Status passes through CLOSING while the stream closes and ends INACTIVE whether or not
        /// Close threw, with any failure kept in lastError; the stream reference itself stays set.
        /// </summary>
        public void ClosePatient(){
            status = (int)Status.CLOSING;

            try
            {
                data_file_handle.Close();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Error with 22");
                lastError = String.Format("Closing Patient: {0}", e.ToString());
            }

            status = (int)Status.INACTIVE;
        }

        /// <summary>
        /// Returns 1 when the patient's .dat stream is open and 0 otherwise, with the reason in
        /// lastError for a bad id or an IOException. The file is named after the unique id and
        /// lives in DIRECTORY_DRIVE\MIVAREL DATA, or in the first subfolder there whose name ends
        /// with the unique id.
        /// </summary>
        public int SetFileHandles(){
            int handles_state = 1;

			string[] directories = new string[0];
			string path_to_file;
			string file_name = new string(unique_id);

			// Rejects ids containing characters the platform forbids in file names before any path
			// is built from them.
			if(file_name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0) {
				lastError = "Creating File: unique id is not a valid file name";
				return 0;
			}

			if(!Directory.Exists(Program.DIRECTORY_DRIVE+"\\MIVAREL DATA")) {
				Directory.CreateDirectory(Program.DIRECTORY_DRIVE+"\\MIVAREL DATA");
			}
            
            try
            {

                // The pattern "*" plus the id matches folders whose name ends with the id; a
                // failed search leaves the array empty and falls back to the base folder.
                directories = Directory.GetDirectories(Program.DIRECTORY_DRIVE + "\\MIVAREL DATA", String.Format("*{0}", new string(unique_id)));
            }
            catch
            {

            }

            if (directories.Length == 0)
            {
                path_to_file = String.Format("{0}", Program.DIRECTORY_DRIVE + "\\MIVAREL DATA");
            }
            else
            {                 
                path_to_file = String.Format("{0}", directories[0]);
            }

            try{
				path = String.Format("{0}\\{1}.dat", path_to_file, new string(unique_id));

				// A new file is created, while an existing one opens read-write with ReadWrite
				// sharing so other handles can use it at the same time.
				if(!File.Exists(path))
				    data_file_handle = File.Create(path);
				else
					data_file_handle = File.Open(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
			}
			catch(IOException e) {
				Console.Error.WriteLine("Error with 19");
				lastError = String.Format("Creating File: {0}", e.ToString());
                handles_state = 0;
			}
			if(data_file_handle == null) {
                handles_state = 0;
			}
            return handles_state;


        }

		public void AddCommand(byte[] buffer)
		{
            for (int x = 0; x < sendCommands.Length; ++x)
            {
                if (sendCommands[x].CanAddCommand())
                {
                    sendCommands[x].SetCommandBuffer(buffer, data_sequence_number);
                    // Setting x to the length ends the loop once the first free slot has taken the
                    // buffer.
                    x = sendCommands.Length;
                }
                else if (sendCommands[x].GetCommandType() == buffer[1])
                {
                    // A slot checked before any free one already holds this command type
                    // (buffer[1]), so nothing is added.
                    return;
                }
            }
		}

		/// <summary>
		/// Offers the id and sequence number to every slot; each Command decides whether it
		/// matches.
		/// </summary>
		public void RemoveCommand(byte command_id, int dsn){
			for(int i = 0; i < sendCommands.Length; ++i){
				sendCommands[i].RemoveCommand(command_id, dsn);
			}
		}

		/// <summary>
		/// Index of the first slot whose LSIID is 255, or -1 when every slot has another id.
		/// </summary>
		public int GetLastLsiIndex(){
			for(int i = 0; i < lsi_record.Length; ++i){
				if(lsi_record[i].LSIID == 255)
					return i;
			}
			return -1;
		}

		public void Close(){

		}

        /// <summary>
        /// MemberwiseClone copies every field, then the id, LSI and command arrays are cloned so
        /// the copy's arrays can change without touching the original's. Array.Clone is shallow,
        /// and data_file_handle still refers to the same stream.
        /// </summary>
        public Patient CopyOf()
        {
			Patient copy = (Patient)MemberwiseClone();

			copy.unique_id = (char[])unique_id.Clone();
			copy.medical_id = (char[])medical_id.Clone();
			copy.device_ip_address = (char[])device_ip_address.Clone();
			copy.device_id = (char[])device_id.Clone();
			copy.lsi_record = (Lsi[])lsi_record.Clone();
			copy.sendCommands = (Command[])sendCommands.Clone();

			return copy;

        }

        /// <summary>
        /// Heart rate over systolic, e.g. 100 over 125 gives 0.8; -1 when either is missing or the
        /// heart rate is 0.
        /// </summary>
        private void CalcShockIndex()
        {
            if (bp_sys == -1 || hr == -1 || hr == 0)
            {
                si = -1;
                return;
            }
            si = ((float)hr) / ((float)bp_sys);
        }


        /// <summary>
        /// Systolic minus diastolic, e.g. 120 - 80 = 40, or -1 when either is missing.
        /// </summary>
        private void CalcPulsePressure()
        {
            if (bp_sys == -1 || bp_dia == -1){
                pp = -1;
                return;
            } 

            pp = bp_sys - bp_dia;
        }

        /// <summary>
        /// Same integer formula as MAP, stored in bp_map, so 120 over 80 gives 93.
        /// </summary>
        private void CalcMap()
        {
            if (bp_sys == -1 || bp_dia == -1)
            {
                bp_map = -1;
                return;
            }

            bp_map = (bp_dia * 2 + bp_sys) / 3;
        }

		/// <summary>
		/// Codes GCS, systolic and respiration rate to 0-4 each, weights them and truncates to int.
		/// GCS 15, systolic 120 and rate 16 code to 4, 4 and 4, giving 3.7472 + 2.9304 + 1.1632 =
		/// 7.8408, so rts is 7. A GCS outside 3 to 15, a missing systolic or a missing rate gives
		/// -1.
		/// </summary>
		private void CalcRts(){
			int t0 = 0;
			int t1 = 0;
			int t2 = 0; 
	
			// This local shadows the field, which is why results are written through this.rts.
			double rts = 0;
				
			if(GCS_VAL >= 13 && GCS_VAL <= 15)
				t0 = 4;
			else if(GCS_VAL >= 9 && GCS_VAL <= 12)
				t0 = 3;
			else if(GCS_VAL >= 6 && GCS_VAL <= 8)
				t0 = 2;
			else if(GCS_VAL >= 4 && GCS_VAL <= 5)
				t0 = 1;
			else if(GCS_VAL == 3)
				t0 = 0;
			else 
            {
                this.rts = -1;
				return;
            }

			if(bp_sys == -1){
				this.rts = -1;
				return;
			}
			else if(bp_sys > 89)
				t1 = 4;
			else if(bp_sys >= 76 && bp_sys <= 89)
				t1 = 3;
			else if(bp_sys >= 50 && bp_sys <= 75)
				t1 = 2;
			else if(bp_sys >= 1 && bp_sys <= 49)
				t1 = 1;
			else if(bp_sys <= 0)
				t1 = 0;

			if(respiration_rate == -1){
				this.rts = -1;
				return;
			}


			// Rates above 29 code to 3, one less than the 10-29 band; 0 or less codes to 0.
			if(respiration_rate >= 10 && respiration_rate <= 29)
				t2 = 4;
			else if(respiration_rate > 29)
				t2 = 3;
			else if(respiration_rate >= 6 && respiration_rate <= 9)
				t2 = 2;
			else if(respiration_rate >= 1 && respiration_rate <= 5)
				t2 = 1;
			else if(respiration_rate <= 0)
				t2 = 0;

			rts = (0.9368 * t0 + 0.7326 * t1 + 0.2908 * t2);
			this.rts = (int)rts;
		}
		
        /// <summary>
        /// Scores 0 to 2: one point when gcs_m is 6, and one for a radial pulse of 3 or, failing
        /// that, any systolic reading. gcs_m 6 with radial 3 gives 2; gcs_m 4, radial 2 and
        /// systolic 110 give 1. A gcs_m of 0 or less, or neither radial 3 nor a systolic reading,
        /// gives -1.
        /// </summary>
        private void CalcFts()
        {
            // This local shadows the field, so results are written through this.fts.
            int fts = 0;

            if (gcs_m == 6)
                ++fts;
            else if (gcs_m <= 0)
            {
                this.fts = -1;
                return;
            }
				
            if (radial_pulse == 3)
                ++fts;
            else if (bp_sys != -1)
                ++fts;
            else if (bp_sys == -1 && radial_pulse != 3)
            {
                this.fts = -1;
                return;
            }

            this.fts = fts;
        }
    }
}
