using System;

namespace TorvoTro
{
    /// <summary>
    /// Class for HRV point.
    /// </summary>
    public class HRVPoint
    {
        /// <summary>
        /// Holds one HRV result; LF_HF is the reciprocal of HF_LF.
        /// </summary>
        public DateTime time;
        public double HF;
        public double LF;
        public double HF_LF;
        public double LF_HF;
    }
}
