using System;

namespace TorvoTro
{
    /// <summary>
    /// The alarm item class used in the alarm system code
    /// </summary>
    public class AlarmItem
    {
        private const long classId = 1;

        public const int SPO2 = 1;
        public const int HR = 2;
        public const int SBP = 3;
        public const int DBP = 4;
        public const int MAP = 5;
        public const int RR = 6;
        public const int ETCO2 = 7;
        public const int TEMPERATURE = 8;
        public const int SI = 9;
        public const int LSI = 10;
        public const int PP = 11;
        public const int HRC = 12;
        public const int HRV = 13;
        public const int GCS = 14;
        public const int RTS = 15;
        public const int FTS = 16;
        public const int RADIAL = 17;

        public const int MODE_GREATER = 1;
        public const int MODE_LESS = 2;

        /// <summary>
        /// INVALID has a value distinct from every color code, so callers can tell them apart by value.
        /// </summary>
        public const int INVALID = 0;
        public const int GREEN = 1;
        public const int YELLOW = 2;
        public const int RED = 3;
        public const int SILENT = 4;

        /// <summary>
        /// A silenced alarm stays quiet for up to two minutes, measured in ticks.
        /// </summary>
        public const long MAX_TIMELIMIT = (long)TimeSpan.TicksPerMinute * 2; // 2 minutes

        public int _id;
        public int _colorCode;
        public int _logicMode;
        public bool _silent;
        public long _silentTimer;
        public bool _isAudible;
        public int _limit;

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="id">Unique ID.</param>
        /// <param name="colorCode">Set color code, RED, YELLOW, GREEN or SILENT codes.</param>
        /// <param name="logicMode">Logic modes are GREATER or LESS.</param>
        /// <param name="limit">Value to limit an alarm.</param>
        public AlarmItem(int id, int colorCode, int logicMode, int limit)
        {
            _id = id;
            _colorCode = colorCode;
            _logicMode = logicMode;
            _limit = limit;
            _silent = false;
        }

        /// <summary>
        /// Set the limit of the alarm item.
        /// </summary>
        /// <param name="id">Unique ID.</param>
        /// <param name="logicMode">GREATER or LESS.</param>
        /// <param name="limit">Limit value.</param>
        /// <returns>Returns 0 if there is an error.  Returns 1 if set is successful.</returns>
        public int SetLimit(int id, int logicMode, int limit)
        {
            // Both the ID and the mode must match to change the limit; if either one differs, the
            // call is rejected.
            if (id != _id || _logicMode != logicMode)
            {
                // Caller not really asking to change limit        
                return 0;
            }
            _limit = limit;

            return 1;
        }

        /// <summary>
        /// Test the logic of the alarm for the changes.
        /// </summary>
        /// <param name="id">Unique ID.</param>
        /// <param name="value">New value.</param>
        /// <returns>Return int value corresponding to result of test.</returns>
        public int TestLogic(int id, double value)
        {
            // Check to see if we need to reset the alarm silencing
            CheckSilenceStatus();

            // A value of -1 means no reading and never triggers a color.
            if (_id != id || value == -1)
            {
                // Caller not really asking if value within limit
                return INVALID;
            }

            switch (_logicMode)
            {
                case MODE_GREATER:
                    // Limits are inclusive: a value equal to the limit gives the alarm's color.
                    if (value >= _limit)
                    {
                        return _colorCode;
                    }
                    else
                    {
                        return GREEN;
                    }

                case MODE_LESS:
                    if (value <= _limit)
                    {
                        return _colorCode;
                    }
                    else
                    {
                        return GREEN;
                    }
            }
            // An unknown logic mode never alarms.
            return GREEN;
        }

        /// <summary>
        /// Set the silent flag for the alarm.
        /// </summary>
        /// <param name="isSilent">Set the silent flag.</param>
        public void SetAlarmSilent(bool isSilent)
        {
            _silent = isSilent;
            _silentTimer = DateTime.Now.Ticks;
        }

        /// <summary>
        /// Check the silence status.
        /// </summary>
        public void CheckSilenceStatus()
        {
            if (_silent)
            {
                // Check if elapsed time longer than our max silence time limit
                if (DateTime.Now.Ticks - _silentTimer > MAX_TIMELIMIT)
                {
                    // Reset silence
                    _silent = false;
                }
            }
        }

        /// <summary>
        /// Convert an int value to a type string.
        /// </summary>
        /// <param name="typeVal">Value to convert.</param>
        /// <returns>Return the type string.</returns>
        public static string ValToTypeString(int typeVal)
        {
            // These strings must match TypeToVal exactly so the two conversions round-trip.
            switch (typeVal)
            {
                case 1:
                    return "SPO2";
                case 2:
                    return "HR";
                case 3:
                    return "BPSYS";
                case 4:
                    return "BPDIA";
                case 5:
                    return "BPMAP";
                case 6:
                    return "RR";
                case 7:
                    return "ETCO2";
                case 8:
                    return "TEMP";
                case 9:
                    return "SI";
                case 10:
                    return "LSI";
                case 11:
                    return "PP";
                case 12:
                    return "HRC";
                case 13:
                    return "HRV";
                case 14:
                    return "GCS";
                case 15:
                    return "RTS";
                case 16:
                    return "FTS";
                case 17:
                    return "RADIAL";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Convert a type string to an int value.
        /// </summary>
        /// <param name="typeStr">Type to convert.</param>
        /// <returns>Returns an int value.</returns>
        public static int TypeToVal(string typeStr)
        {
            switch (typeStr)
            {
                case "SPO2":
                    return 1;
                case "HR":
                    return 2;
                case "BPSYS":
                    return 3;
                case "BPDIA":
                    return 4;
                case "BPMAP":
                    return 5;
                case "RR":
                    return 6;
                case "ETCO2":
                    return 7;
                case "TEMP":
                    return 8;
                case "SI":
                    return 9;
                case "LSI":
                    return LSI;
                case "PP":
                    return PP;
                case "HRC":
                    return AlarmItem.HRC;
                case "HRV":
                    return AlarmItem.HRV;
                case "GCS":
                    return GCS;
                case "RTS":
                    return RTS;
                case "FTS":
                    return FTS;
                case "RADIAL":
                    return RADIAL;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Convert an int to a color code string.
        /// </summary>
        /// <param name="codeVal">Value to convert.</param>
        /// <returns>Returns string of code.</returns>
        public static string ValToCodeStr(int codeVal)
        {
            switch (codeVal)
            {
                case 1:
                    return "GREEN";
                case 2:
                    return "YELLOW";
                case 3:
                    return "RED";
            }
            return null;
        }

        /// <summary>
        /// Convert code string to int value.
        /// </summary>
        /// <param name="codeStr">String to convert.</param>
        /// <returns></returns>
        public static int CodeToVal(string codeStr)
        {
            switch (codeStr)
            {
                case "GREEN":
                    return 1;
                case "YELLOW":
                    return 2;
                case "RED":
                    return 3;
            }
            return -1;
        }

        /// <summary>
        /// Convert an int to a logic mode string.
        /// </summary>
        /// <param name="codeVal">Value to convert.</param>
        /// <returns>Returns string of code.</returns>
        public static string ValToLogicStr(int codeVal)
        {
            switch (codeVal)
            {
                case 1:
                    return "GREATER";
                case 2:
                    return "LESS";
            }
            return null;
        }

        /// <summary>
        /// Convert logic string to int value.
        /// </summary>
        /// <param name="codeStr">String to convert.</param>
        /// <returns></returns>
        public static int LogicToVal(string codeStr)
        {
            switch (codeStr)
            {
                case "GREATER":
                    return 1;
                case "LESS":
                    return 2;
            }
            return -1;
        }

        /// <summary>
        /// Property for Audible bool value.
        /// </summary>
        public bool AUDIBLE
        {
            get
            {
                return _isAudible;
            }
            set
            {
                _isAudible = value;
            }
        }
    }
}
