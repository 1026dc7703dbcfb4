/*
 * Formatting helpers that turn vital readings into display text, showing a placeholder whenever a
 * reading equals its invalid marker.
 */
using System;
using System.Globalization;

namespace TorvoTro
{
    public static class PatientUtil
    {
        /// <summary>
        /// A temperature with no reading, as Patient.INVALID_VALUE.
        /// </summary>
        public const float NULL_TEMP = Patient.INVALID_VALUE;

        public enum Bp_Mode
        {
            AUTO_MODE = 1,
            TURBO_MODE = 2
        }

        public enum Bp_Auto
        {
            AUTO_OFF = 0,
            AUTO_ON = 1
        }

        // Format vital sign data value into a string.
        public static string VitalsToString(int value, int invalid, string invalidString)
        {
            // Integers compare exactly and are written with invariant culture.
            if (value != invalid)
                return value.ToString(CultureInfo.InvariantCulture);

            return invalidString;
        }

        public static string VitalsToString(float value, float invalid, string invalidString)
        {
            // Floats within 0.01 of the marker count as invalid. Others print with one decimal in
            // the current culture, so 98.64 shows as 98.6.
            if (Math.Abs(value - invalid) > 0.01f)
                return value.ToString("0.0");

            return invalidString;
        }
    }
}
