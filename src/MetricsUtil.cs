/*
 * Converts temperatures between Fahrenheit and Celsius, either as whole tenths of a degree using
 * truncating integer math or as floats.
 */
namespace TorvoTro
{
static class MetricsUtil
    {
        public static int FtoC10(int tempF10)
        {
            return (tempF10 - 320) * 5 / 9;
        }
        public static int CtoF10(int tempC10)
        {
            return 320 + tempC10 * 9 / 5;
        }

        public static float FtoC(float tempF)
        {
            return ((tempF - 32.0f) * 5.0f) / 9.0f;
        }
        public static float CtoF(float tempC)
        {
            return 32.0f + ((tempC * 9.0f) / 5.0f);
        }
    }
}
