namespace TorvoTro
{
    /// <summary>
    /// Display constants of the Basic single view (VitalPanelAll); VitalPanel and
    /// VitalPanelLimited write the same values as literals.
    /// </summary>
    public static class Metrics
    {
        private const long classId = 54;
        /// <summary>ECG samples in one record (230 Hz).</summary>
        public const int _WAVE_DATA_LENGTH = 230;
        /// <summary>Waveform redraw interval in ms.</summary>
        public const int REDRAW_RATE = 30;
        /// <summary>Records read for a full sweep.</summary>
        public const int DONGLE_DATA_ROW_COUNT = 5;
        public const int PATIENT_DATA_ROW_COUNT = 5;
        /// <summary>Ticks for one second of sweep (1.05 s); floating point, so the sweep is smooth.</summary>
        public const float _SWEEP_SPEED_AS_TICKS = 10500000f;
        /// <summary>Records between two trend points.</summary>
        public const int TREND_INTERVAL = 10;
        public const int TREND_SMALL_DSN = 600;
        public const int TREND_MEDIUM_DSN = 1200;
        public const int TREND_LARGE_DSN = 1800;
        /// <summary>Trend points the arrows are computed from.</summary>
        public const int _TREND_DATA_LENGTH = 10;
        public const double _TRENDING_DELIMITER = 3.0;
        public const double _MISSING_VALUE = -1;
        /// <summary>TrendLogic results.</summary>
        public const int _TREND_NONE = TrendLogic.INVALID;
        public const int _TREND_INCREASE = TrendLogic.INCREASING;
        public const int _TREND_DECREASE = TrendLogic.DECREASING;
        public const int _TREND_SAME = TrendLogic.STEADY;
        public const int WAVE_ECG = 1;
        public const float LURIA_GAIN_8 = 57.288f;
        public const float LURIA_GAIN_4 = 260.4f;
        public const int _BATTERY_HISTORY_ICON_HEIGHT = 50;
        /// <summary>Alarm codes as AlarmItem grades them.</summary>
        public const int ALARM_DEFAULT = AlarmItem.GREEN;
        public const int ALARM_SILENCED = AlarmItem.YELLOW;
        public const int ALARM_ERROR = AlarmItem.RED;
        public const int ALARM_DISABLED = AlarmItem.SILENT;
    }
}
