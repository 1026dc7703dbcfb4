/*
 * Holds one intervention record: a code from the constants below, a time value dsn and a status.
 * An h:mm:ss string is built whenever the code and time are set together, and GetStringById turns
 * any code into a display name.
 */
namespace TorvoTro
{
    public class Lsi
    {
        private const long classId = 26;

        public const int ANGIOE = 1;
        public const int ANGIONE = 2;
        public const int BLOOD = 3;
        public const int CARDIOV = 4;
        public const int CHESTT = 5;
        public const int CPR = 6;
        public const int CRIC = 7;
        public const int INTUBATION = 8;
        public const int NEEDLED = 9;
        public const int PERICARD = 10;
        /// <summary>
        /// Marks a record with no intervention; GetStringById has no case for it and returns null.
        /// </summary>
        public const int LSI_NONE = 255;

        private string _timeStamp;
        private int _lsiId;
        private int _dsn;
        private int _status;    

        /// <summary>
        /// An empty record uses LSI_NONE and dsn -1 and leaves the timestamp null, since only the
        /// other constructor and SetLsi build it.
        /// </summary>
        public Lsi()
        {
            _lsiId = LSI_NONE;
            _dsn = -1;
        }

        public Lsi(int lsiId, int dsn, int maxDsn)
        {
            _lsiId = lsiId;
            _dsn = dsn;

            // dsn is treated as a count of seconds. 3725 gives 1 hour, 62 minutes mod 60 = 2, and
            // 5 seconds, formatted as 1:02:05; hours are not padded.
            _timeStamp = string.Format("{0:0}:{1:00}:{2:00}", _dsn / 3600, (_dsn % 3600) / 60, _dsn % 60);
        }

         public void SetLsi(int lsiId, int dsn, int maxDsn)
        {
            _lsiId = lsiId;
            _dsn = dsn;

            _timeStamp = string.Format("{0:0}:{1:00}:{2:00}", _dsn / 3600, (_dsn % 3600) / 60, _dsn % 60);
        }
        
        /// <summary>
        /// Works on the given id, not this record's own; unknown ids return null.
        /// </summary>
        public string GetStringById(int id)
        {
            switch (id)
            {
                case ANGIOE:
                    return "Angio-embolized";
                case ANGIONE:
                    return "Angio-nonebolized";
                case BLOOD:
                    return "Blood";
                case CARDIOV:
                    return "Cardioversion";
                case CHESTT:
                    return "Chest Tube";
                case CPR:
                    return "CPR";
                case CRIC:
                    return "Cric";
                case INTUBATION:
                    return "Intubation";
                case NEEDLED:
                    return "Needle Decompression";
                case PERICARD:
                    return "Pericardiocentesis";
            }

            return null;
        }


        // Property Definitions
        public int LSIID{ get { return _lsiId; } set { _lsiId = value; } }
        /// <summary>
        /// Setting DSN through the property does not rebuild TIMESTAMP; use SetLsi to keep the two
        /// matching.
        /// </summary>
        public int DSN { get { return _dsn; } set { _dsn = value; } }
        public int STATUS { get { return _status; } set { _status = value; } }
        public string TIMESTAMP { get { return _timeStamp; } }
    }
}
