/*
 * Builds the fixed 20-byte command packets sent to the monitoring device. Every builder allocates
 * a zeroed array, writes the 0xFF start marker at index 0 and one of the command codes below at
 * index 1, then copies its arguments into payload bytes 2 to 17. Each one finishes the same way:
 * byte 18 holds the sum of bytes 0 through 17 modulo 256, and byte 19 is left zero. The class
 * keeps no state, so the builders may be called in any order, and each call returns a new array
 * that the caller owns.
 */
namespace TorvoTro
{
class CommandFactory
    {
        private const long classId = 5;

		/// <summary>
		/// Command codes written at index 1 of a packet; this byte is what tells one packet kind
		/// from another here, and the values go out unchanged, so they must match what the device
		/// expects.
		/// </summary>
		public const byte TAKE_BP_MEASUREMENT = 1;
        public const byte STOP_BP_MEASUREMENT = 2;
        public const byte NORMAL_MODE = 3;
        public const byte PROGRESSIVE_DELAY_MODE = 4;
        public const byte CLEAR_MEMORY = 5;
        public const byte FIND = 6;
        public const byte EDIT_CONFIGURATION = 7;
        public const byte ALARM_CONFIGURATION_BP = 8;
        public const byte ALARM_CONFIGURATION_OEM3 = 9;
        public const byte MUTE_ALARM = 10;
        public const byte ENTER_MEDICAL_ID = 11;
        public const byte ADD_LSI = 12;
        public const byte ADD_GCS = 13;
        public const byte ADD_RADIAL = 14;
        public const byte ADD_RESP = 15;
        public const byte ADD_TEMP = 16;
        public const byte ADD_CO2 = 17;
        public const byte NIBP_INTERVAL = 18;
        public const byte ALARM_CONFIGURATION = 19;
        public const byte FACTORY_DEFAULT = 20;
        public const byte SOFTWARE_FILTER = 21;
        public const byte DONGLE_SEND_UNIQUE = 50;
        public const byte EDIT_SERIAL_NUMBER = 100;
		public CommandFactory()
        {
        }

        /// <summary>
        /// Packet with no payload: bytes 2 to 17 stay zero, so the checksum is just 0xFF plus the
        /// code, 255 + 1 = 256, and 256 % 256 puts 0 in byte 18.
        /// </summary>
        public byte[] CreatePacketTakeBp()
        {
            // new byte[20] is zero-filled, so payload bytes that are never set add nothing to the
            // checksum and are sent as zero.
            byte[] SendPacket = new byte[20];
            SendPacket[0] = 0xFF;
            SendPacket[1] = TAKE_BP_MEASUREMENT;
            int checksum = 0;
            // Sums bytes 0 to 17 only; byte 18 is the checksum slot itself and byte 19 comes after
            // it, so neither may be part of the sum. The int cannot overflow, since the sum is at
            // most 18 × 255 = 4590.
            for (int i = 0; i < 18; i++)
            {
                checksum += SendPacket[i];
            }
            // % 256 keeps the low 8 bits of the sum, so the cast to byte loses nothing.
            SendPacket[18] = (byte)((checksum) % 256);
            // The last byte is zero in every packet this class builds.
            SendPacket[19] = (byte)0;
            return SendPacket;
        }
        /// <summary>
        /// Same layout as CreatePacketTakeBp; 255 + 2 = 257, so byte 18 is 1.
        /// </summary>
        public byte[] CreatePacketStopBp()
        {

            byte[] SendPacket = new byte[20];
            SendPacket[0] = 0xFF;
            SendPacket[1] = STOP_BP_MEASUREMENT;
            int checksum = 0;
            for (int i = 0; i < 18; i++)
            {
                checksum += SendPacket[i];
            }
            SendPacket[18] = (byte)((checksum) % 256);
            SendPacket[19] = (byte)0;
            return SendPacket;
        }

        /// <summary>
        /// No payload; 255 + 3 = 258 gives checksum 2.
        /// </summary>
        public byte[] CreatePacketNormal()
        {
            byte[] SendPacket = new byte[20];
            SendPacket[0] = 0xFF;
            SendPacket[1] = NORMAL_MODE;
            int checksum = 0;
            for (int i = 0; i < 18; i++)
            {
                checksum += SendPacket[i];
            }
            SendPacket[18] = (byte)((checksum) % 256);
            SendPacket[19] = (byte)0;
            return SendPacket;
        }

        /// <summary>
        /// No payload; 255 + 4 = 259 gives checksum 3.
        /// </summary>
        public byte[] CreatePacketProgressive()
        {
            byte[] SendPacket = new byte[20];
            SendPacket[0] = 0xFF;
            SendPacket[1] = PROGRESSIVE_DELAY_MODE;
            int checksum = 0;
            for (int i = 0; i < 18; i++)
            {
                checksum += SendPacket[i];
            }
            SendPacket[18] = (byte)((checksum) % 256);
            SendPacket[19] = (byte)0;
            return SendPacket;
        }
        
        /// <summary>
        /// No payload; 255 + 5 = 260 gives checksum 4.
        /// </summary>
        public byte[] CreatePacketClear()
        {
            byte[] SendPacket = new byte[20];
            SendPacket[0] = 0xFF;
            SendPacket[1] = CLEAR_MEMORY;
            int checksum = 0;
            for (int i = 0; i < 18; i++)
            {
                checksum += SendPacket[i];
            }
            SendPacket[18] = (byte)((checksum) % 256);
            SendPacket[19] = (byte)0;
            return SendPacket;
        }
        /// <summary>
        /// No payload; 255 + 6 = 261 gives checksum 5.
        /// </summary>
        public byte[] CreatePacketFind()
        {
            byte[] SendPacket = new byte[20];
            SendPacket[0] = 0xFF;
            SendPacket[1] = FIND;
            int checksum = 0;
            for (int i = 0; i < 18; i++)
            {
                checksum += SendPacket[i];
            }
            SendPacket[18] = (byte)((checksum) % 256);
            SendPacket[19] = (byte)0;
            return SendPacket;
        }

        /// <summary>
        /// No payload; 255 + 10 = 265 gives checksum 9.
        /// </summary>
        public byte[] CreatePacketMute()
        {
            byte[] SendPacket = new byte[20];
            SendPacket[0] = 0xFF;
            SendPacket[1] = MUTE_ALARM;
            int checksum = 0;
            for (int i = 0; i < 18; i++)
            {
                checksum += SendPacket[i];
            }
            SendPacket[18] = (byte)((checksum) % 256);
            SendPacket[19] = (byte)0;
            return SendPacket;
        }

        /// <summary>
        /// Packs device settings into fixed payload slots; bytes 4, 5, 8, 16 and 17 are never set
        /// and stay zero. Flag arguments are reduced so that any nonzero value becomes 1, while
        /// nibp_reading_interval and nibp_mode are passed through unchecked.
        /// </summary>
        public byte[] CreatePacketConfig(char[] device_id,
                                         byte auto_bp, byte nibp_reading_interval, byte ecg_scale, byte hr_source, byte nibp_mode,
                                         byte ecg_gain_control, byte ecg_filter_control, byte filter_ecg, byte save_as_default)
        {
            byte[] SendPacket = new byte[20];
            SendPacket[0] = 0xFF;
            SendPacket[1] = EDIT_CONFIGURATION;
            // Only the first two characters of device_id are used. A shorter array throws
            // IndexOutOfRangeException and null throws NullReferenceException. The cast keeps only
            // the low 8 bits of each char, so characters above 255 are truncated.
            SendPacket[2] = (byte)device_id[0];
            SendPacket[3] = (byte)device_id[1];
            // Any nonzero auto_bp, for example 2 or 255, is sent as 1.
            SendPacket[6] = auto_bp == 0 ? (byte)0x00 : (byte)0x01;
            SendPacket[7] = nibp_reading_interval;
            // Values 0 to 5 pass through and anything larger is replaced by 0; for example,
            // ecg_scale 7 is sent as 0 while 3 is sent as 3.
            SendPacket[9] = ecg_scale > 5 ? (byte)0x00 : ecg_scale;
            SendPacket[10] = hr_source == 0 ? (byte)0x00 : (byte)0x01;
            SendPacket[11] = nibp_mode;
            SendPacket[12] = ecg_gain_control == 0 ? (byte)0x00 : (byte)0x01;
            SendPacket[13] = ecg_filter_control == 0 ? (byte)0x00 : (byte)0x01;
            SendPacket[14] = filter_ecg == 0 ? (byte)0x00 : (byte)0x01;
            SendPacket[15] = save_as_default == 0 ? (byte)0x00 : (byte)0x01;

            // Worked example: with device_id "AB" (65, 66) and every other argument zero, the sum
            // is 255 + 7 + 65 + 66 = 393, so byte 18 becomes 393 − 256 = 137.
            int checksum = 0;
            for (int i = 0; i < 18; i++)
            {
                checksum += SendPacket[i];
            }
            SendPacket[18] = (byte)((checksum) % 256);
            SendPacket[19] = (byte)0;
            return SendPacket;
        }

        /// <summary>
        /// Copies the eight sbp and dbp thresholds into bytes 2 to 9 in argument order, with no
        /// range or ordering checks. Unlike in CreatePacketConfig, save_as_default is sent raw
        /// rather than reduced to 0 or 1.
        /// </summary>
        public byte[] CreatePacketAlarmBp(byte sbp_low_yellow, byte sbp_low_red, byte sbp_high_yellow, byte sbp_high_red,
                                byte dbp_low_yellow, byte dbp_low_red, byte dbp_high_yellow, byte dbp_high_red, byte save_as_default)
        {
            byte[] SendPacket = new byte[20];
            SendPacket[0] = 0xFF;
            SendPacket[1] = ALARM_CONFIGURATION_BP;
            SendPacket[2] = sbp_low_yellow;
            SendPacket[3] = sbp_low_red;
            SendPacket[4] = sbp_high_yellow;
            SendPacket[5] = sbp_high_red;
            SendPacket[6] = dbp_low_yellow;
            SendPacket[7] = dbp_low_red;
            SendPacket[8] = dbp_high_yellow;
            SendPacket[9] = dbp_high_red;
            SendPacket[10] = save_as_default;

            int checksum = 0;
            for (int i = 0; i < 18; i++)
            {
                checksum += SendPacket[i];
            }
            SendPacket[18] = (byte)((checksum) % 256);
            SendPacket[19] = (byte)0;
            return SendPacket;
        }


        /// <summary>
        /// Writes the four hr thresholds to bytes 2 to 5, the two spo2 thresholds to bytes 6 and 7,
        /// and save_as_default to byte 8, all raw; bytes 9 to 17 stay zero.
        /// </summary>
        public byte[] CreatePacketAlarmOem3(byte hr_low_yellow, byte hr_low_red, byte hr_high_yellow, byte hr_high_red,
                                       byte spo2_yellow, byte spo2_red, byte save_as_default)
        {
            byte[] SendPacket = new byte[20];
            SendPacket[0] = 0xFF;
            SendPacket[1] = ALARM_CONFIGURATION_OEM3;
            SendPacket[2] = hr_low_yellow;
            SendPacket[3] = hr_low_red;
            SendPacket[4] = hr_high_yellow;
            SendPacket[5] = hr_high_red;
            SendPacket[6] = spo2_yellow;
            SendPacket[7] = spo2_red;
            SendPacket[8] = save_as_default;
            int checksum = 0;
            for (int i = 0; i < 18; i++)
            {
                checksum += SendPacket[i];
            }
            SendPacket[18] = (byte)((checksum) % 256);
            SendPacket[19] = (byte)0;
            return SendPacket;
        }

        /// <summary>
        /// Combines both alarm payloads, but the byte order differs from the argument order and
        /// from CreatePacketAlarmOem3. spo2 comes first at bytes 2 and 3, then hr at 4 to 7, sbp at
        /// 8 to 11, dbp at 12 to 15 and save_as_default at 16. Byte 17 stays zero.
        /// </summary>
        public byte[] CreatePacketAlarm(byte hr_low_yellow, byte hr_low_red, byte hr_high_yellow, byte hr_high_red,
                                        byte spo2_yellow, byte spo2_red,
                                        byte sbp_low_yellow, byte sbp_low_red, byte sbp_high_yellow, byte sbp_high_red,
                                        byte dbp_low_yellow, byte dbp_low_red, byte dbp_high_yellow, byte dbp_high_red,
                                        byte save_as_default)
        {
            byte[] SendPacket = new byte[20];
            SendPacket[0] = 0xFF;
            SendPacket[1] = ALARM_CONFIGURATION;

            // spo2 leads the payload here, ahead of the hr values that come first in the parameter
            // list; moving it would shift every later field.
            SendPacket[2] = spo2_yellow;
            SendPacket[3] = spo2_red;
            SendPacket[4] = hr_low_yellow;
            SendPacket[5] = hr_low_red;
            SendPacket[6] = hr_high_yellow;
            SendPacket[7] = hr_high_red;
            SendPacket[8] = sbp_low_yellow;
            SendPacket[9] = sbp_low_red;
            SendPacket[10] = sbp_high_yellow;
            SendPacket[11] = sbp_high_red;
            SendPacket[12] = dbp_low_yellow;
            SendPacket[13] = dbp_low_red;
            SendPacket[14] = dbp_high_yellow;
            SendPacket[15] = dbp_high_red;
            SendPacket[16] = save_as_default;
            int checksum = 0;
            for (int i = 0; i < 18; i++)
            {
                checksum += SendPacket[i];
            }
            SendPacket[18] = (byte)((checksum) % 256);
            SendPacket[19] = (byte)0;
            return SendPacket;
        }

        /// <summary>
        /// Sends exactly the first eight characters of medical_id in bytes 2 to 9. A shorter array
        /// throws IndexOutOfRangeException, extra characters are ignored, and bytes 10 to 17 stay
        /// zero. Each char is cast to byte, which keeps only its low 8 bits.
        /// </summary>
        public byte[] CreatePacketMedicalId(char[] medical_id)
        {
            byte[] SendPacket = new byte[20];
            SendPacket[0] = 0xFF;
            SendPacket[1] = ENTER_MEDICAL_ID;
            SendPacket[2] = (byte)medical_id[0];
            SendPacket[3] = (byte)medical_id[1];
            SendPacket[4] = (byte)medical_id[2];
            SendPacket[5] = (byte)medical_id[3];
            SendPacket[6] = (byte)medical_id[4];
            SendPacket[7] = (byte)medical_id[5];
            SendPacket[8] = (byte)medical_id[6];
            SendPacket[9] = (byte)medical_id[7];
            int checksum = 0;
            for (int i = 0; i < 18; i++)
            {
                checksum += SendPacket[i];
            }
            SendPacket[18] = (byte)((checksum) % 256);
            SendPacket[19] = (byte)0;
            return SendPacket;
        }

        /// <summary>
        /// filter_enabled is sent unchanged, not reduced to 0 or 1 as the flags in
        /// CreatePacketConfig are.
        /// </summary>
        public byte[] CreateSoftwareFilterPacket(byte filter_enabled)
        {
            byte[] SendPacket = new byte[20];
            SendPacket[0] = 0xFF;
            SendPacket[1] = SOFTWARE_FILTER;
            SendPacket[2] = filter_enabled;
            int checksum = 0;
            for (int i = 0; i < 18; i++)
            {
                checksum += SendPacket[i];
            }
            SendPacket[18] = (byte)((checksum) % 256);
            SendPacket[19] = (byte)0;
            return SendPacket;
        }


        /// <summary>
        /// This builder and the Radial, Resp, Temp and Co2 builders put their single argument in
        /// byte 2 unchanged, leaving bytes 3 to 17 zero.
        /// </summary>
        public byte[] CreatePacketLsi(byte lsi_type)
        {
            byte[] SendPacket = new byte[20];
            SendPacket[0] = 0xFF;
            SendPacket[1] = ADD_LSI;
            SendPacket[2] = lsi_type;
            int checksum = 0;
            for (int i = 0; i < 18; i++)
            {
                checksum += SendPacket[i];
            }
            SendPacket[18] = (byte)((checksum) % 256);
            SendPacket[19] = (byte)0;
            return SendPacket;
        }

        /// <summary>
        /// The three gcs values go to bytes 2, 3 and 4 in argument order, unchecked.
        /// </summary>
        public byte[] CreatePacketGcs(byte gcs_e, byte gcs_v, byte gcs_m)
        {
            byte[] SendPacket = new byte[20];
            SendPacket[0] = 0xFF;
            SendPacket[1] = ADD_GCS;
            SendPacket[2] = gcs_e;
            SendPacket[3] = gcs_v;
            SendPacket[4] = gcs_m;
            int checksum = 0;
            for (int i = 0; i < 18; i++)
            {
                checksum += SendPacket[i];
            }
            SendPacket[18] = (byte)((checksum) % 256);
            SendPacket[19] = (byte)0;
            return SendPacket;
        }

        public byte[] CreatePacketRadial(byte radial)
        {
            byte[] SendPacket = new byte[20];
            SendPacket[0] = 0xFF;
            SendPacket[1] = ADD_RADIAL;
            SendPacket[2] = radial;
            int checksum = 0;
            for (int i = 0; i < 18; i++)
            {
                checksum += SendPacket[i];
            }
            SendPacket[18] = (byte)((checksum) % 256);
            SendPacket[19] = (byte)0;
            return SendPacket;
        }

        public byte[] CreatePacketResp(byte respitory_rate)
        {
            byte[] SendPacket = new byte[20];
            SendPacket[0] = 0xFF;
            SendPacket[1] = ADD_RESP;
            SendPacket[2] = respitory_rate;
            int checksum = 0;
            for (int i = 0; i < 18; i++)
            {
                checksum += SendPacket[i];
            }
            SendPacket[18] = (byte)((checksum) % 256);
            SendPacket[19] = (byte)0;
            return SendPacket;
        }

        /// <summary>
        /// temperature must already fit in one byte; nothing here scales or converts it.
        /// </summary>
        public byte[] CreatePacketTemp(byte temperature)
        {
            byte[] SendPacket = new byte[20];
            SendPacket[0] = 0xFF;
            SendPacket[1] = ADD_TEMP;
            SendPacket[2] = temperature;
            int checksum = 0;
            for (int i = 0; i < 18; i++)
            {
                checksum += SendPacket[i];
            }
            SendPacket[18] = (byte)((checksum) % 256);
            SendPacket[19] = (byte)0;
            return SendPacket;
        }

        public byte[] CreatePacketCo2(byte co2)
        {
            byte[] SendPacket = new byte[20];
            SendPacket[0] = 0xFF;
            SendPacket[1] = ADD_CO2;
            SendPacket[2] = co2;
            int checksum = 0;
            for (int i = 0; i < 18; i++)
            {
                checksum += SendPacket[i];
            }
            SendPacket[18] = (byte)((checksum) % 256);
            SendPacket[19] = (byte)0;
            return SendPacket;
        }
        /// <summary>
        /// Copies serial[0] to serial[3] into bytes 2 to 5. A shorter array throws
        /// IndexOutOfRangeException, and anything past index 3 is ignored. The lowercase 0xff is
        /// the same start marker as 0xFF elsewhere.
        /// </summary>
        public byte[] CreatePackeSerial(byte[] serial)
        {
            byte[] SendPacket = new byte[20];
            SendPacket[0] = 0xff;
            SendPacket[1] = EDIT_SERIAL_NUMBER;
            SendPacket[2] = serial[0];
            SendPacket[3] = serial[1];
            SendPacket[4] = serial[2];
            SendPacket[5] = serial[3];

            int checksum = 0;
            for (int i = 0; i < 18; i++)
            {
                checksum += SendPacket[i];
            }
            SendPacket[18] = (byte)((checksum) % 256);
            SendPacket[19] = (byte)0;
            return SendPacket;
        }
        /// <summary>
        /// No payload; 255 + 20 = 275 gives checksum 19.
        /// </summary>
        public byte[] CreatePackeFactoryDefaults()
        {
            byte[] SendPacket = new byte[20];
            SendPacket[0] = 0xff;
            SendPacket[1] = FACTORY_DEFAULT;
            
            int checksum = 0;
            for (int i = 0; i < 18; i++)
            {
                checksum += SendPacket[i];
            }
            SendPacket[18] = (byte)((checksum) % 256);
            SendPacket[19] = (byte)0;
            return SendPacket;
        }

        /// <summary>
        /// Sends the first four chars of unique_id in bytes 2 to 5, each truncated to its low 8
        /// bits; fewer than four throws IndexOutOfRangeException. Example: "1234" is 49, 50, 51 and
        /// 52, so the sum is 255 + 50 + 202 = 507 and byte 18 is 251.
        /// </summary>
        public byte[] CreatePacketDongleUnique(char[] unique_id)
        {
            byte[] SendPacket = new byte[20];

            SendPacket[0] = 0xff;
            SendPacket[1] = DONGLE_SEND_UNIQUE;
            SendPacket[2] = (byte)unique_id[0];
            SendPacket[3] = (byte)unique_id[1];
            SendPacket[4] = (byte)unique_id[2];
            SendPacket[5] = (byte)unique_id[3];
            SendPacket[6] = (byte)0;
            int checksum = 0;
            for (int i = 0; i < 18; i++)
            {
                checksum += SendPacket[i];
            }
            SendPacket[18] = (byte)((checksum) % 256);
            SendPacket[19] = (byte)0;
            return SendPacket;
        }
    }
}
