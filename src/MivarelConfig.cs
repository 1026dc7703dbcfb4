/*
 * Builds one shared settings object on first request: the constructor sets defaults, then the
 * settings file overrides any of the four known keys it contains. The lock in GET_INSTANCE covers
 * both creation and the first read, so callers get fully read values. Each file line is a name, a
 * tab and a value. A missing file leaves the defaults; a value that fails to parse stops the read.
 */
using System;
using System.IO;

namespace TorvoTro
{
    /// <summary>
    /// The edition value that marks the station which records hub broadcasts. It equals
    /// MivarelConfig.HIGH, the Server edition.
    /// </summary>
    public enum Category : short
    {
        Hub = 0
    }

    /// <summary>
    /// The station settings, read from a tab-separated name/value file under bin//. The file is
    /// read on first use, because PatientContainer reads the edition before MainForm reads the
    /// settings.
    /// </summary>
    public class MivarelConfig
    {
        private const long classId = 52L;
        /// <summary>
        /// Edition codes held in _edition; the file may set any value that parses as a short, not
        /// only these three.
        /// </summary>
        public const short HIGH = 0;
        public const short TEST = 1;
        public const short LIMITED_HIGH = 2;

        public enum METRIC_TYPE
        {
            FAHRENHEIT,
            CELSIUS
        }

        public short _edition;
        public int _iconStyle;
        public int _metricType;
        /// <summary>
        /// Where the Server relays live records and the Client sends its hub broadcast (UDP 2009).
        /// </summary>
        public string _broadcastAddress;
        private string _path;
        private static MivarelConfig instance = null;
        private static Object objLock = new Object();

        /// <summary>
        /// These defaults stay in effect for any key the file does not set; the broadcast default
        /// is 255.255.255.255.
        /// </summary>
        private MivarelConfig()
        {
            this._edition = HIGH;
            this._iconStyle = 1;
            this._metricType = (int)METRIC_TYPE.FAHRENHEIT;
            this._broadcastAddress = System.Net.IPAddress.Broadcast.ToString();
            this._path = "bin//mivarel_config.dat";
        }

        public static MivarelConfig GET_INSTANCE()
        {
            // Two threads asking first at the same time cannot both create and read, because the
            // second waits here until the instance is filled.
            lock (objLock)
            {
                if (instance == null)
                {
                    instance = new MivarelConfig();
                    instance.ReadConfigData();
                }
            }
            return instance;
        }

        /// <summary>
        /// Can be called again later; it overwrites only the keys found in the file and keeps all
        /// other current values.
        /// </summary>
        public void ReadConfigData()
        {
            if (File.Exists(_path))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(File.Open(_path, FileMode.Open, FileAccess.Read, FileShare.Read)))
                    {
                        char[] DELIM_ARR = new char[] { '\t' };
                        string line;
                        string[] parcel;
                        while ((line = sr.ReadLine()) != null)
                        {
                            // For example, "edition\t2" gives ["edition", "2"]; "edition 2" with a
                            // space gives one field and is skipped.
                            parcel = line.Split(DELIM_ARR);
                            if (parcel.Length < 2)
                            {
                                continue;
                            }
                            // Names must match case exactly; unknown names are ignored.
                            switch (parcel[0].Trim())
                            {
                                case "edition":
                                    this._edition = short.Parse(parcel[1].Trim());
                                    break;
                                case "iconStyle":
                                    this._iconStyle = int.Parse(parcel[1].Trim());
                                    break;
                                case "metricType":
                                    this._metricType = int.Parse(parcel[1].Trim());
                                    break;
                                case "broadcast":
                                    this._broadcastAddress = parcel[1].Trim();
                                    break;
                            }
                        }
                    }
                }
                catch
                {
                    // A bad number ends the loop here: later lines go unread, and keys already set
                    // keep their values.
                    System.Console.WriteLine("Mivarel Config Error");
                }
            }
        }
    }
}
