namespace TorvoTro
{
    /// <summary>
    /// The sliding window of vitals given to the LSI model.
    /// </summary>
    public class PatientPeakBin
    {
        private const long classId = 53;
        /// <summary>
        /// Window length in records (seconds).
        /// </summary>
        public const int MAX_PEAK_BIN_SIZE = 180;
    }
}
