/*
 * Keeps two fixed tables of twenty slots, one for patient records and one for dongle records. It
 * fills them from raw packets passed to LoadPatientData or LoadDongleData, and writes each packet
 * through PatientFileHandling to that record's data file at its sequence number. Background
 * threads started from the constructor and kept in static fields then work on those tables.
 * History workers scan each file for records that CheckForErrors reports as 0 and ask history
 * clients to resend them; other threads resend queued commands, compute HRV, HRC and LSI values
 * from stored records, and expire silent records. The static stopAllThreads flag ends the worker
 * loops, DestroyThreads sets it and joins the threads, and a lock-guarded list of recent
 * connection failures keeps history workers away from the same patient for 30 seconds.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using TorvoTro;

namespace TorvoTro
{
    /// <summary>
    /// Handler type for the Changed event, which RemoveInactivePatients raises through OnChanged
    /// with EventArgs.Empty after it marks at least one patient record for clearing.
    /// </summary>
    public delegate void ChangedEventHandler(object sender, EventArgs e);

    public class PatientContainer
    {
        private const long classId = 18;
        private static object obj = new object(); 
        /// <summary>
        /// Width of the window of sequence numbers the completeness checks look at: only records
        /// from data_sequence_number minus 16370 up to the newest are scanned. With a newest number
        /// of 20000 the scan starts at 3630; below 16370 it starts at 0.
        /// </summary>
        public const int MAX_CONTINUIOUS_DSN = 16370;
        /// <summary>
        /// Sizes both record tables, historyThreads and the capacity of the connection error list,
        /// and is the modulus for the round-robin selector used by the secondary history workers.
        /// </summary>
        public const int MAX_PATIENTS = 20;
        /// <summary>
        /// Used as a distance of ten records in two places: ProcessHrCalculations publishes HRV and
        /// HRC values only when the peak detector is within this many records of the newest one,
        /// and ProcessLsiCalculations runs the model only once its scan is at least this far past
        /// lsiVars.DSN.
        /// </summary>
        public const int MAX_LSI = 10;
        /// <summary>
        /// Length of historyLimitedThreads; the constructor fills it with a loop bounded by
        /// MAX_LIMITED_THREADS, which has the same value.
        /// </summary>
        public const int MAX_COMMANDS = 5;
        /// <summary>
        /// Slots are allocated once in the constructor and never replaced by this class, so lookups
        /// index them without null checks. A patient slot counts as free when all four chars of its
        /// unique_id are '\0'; a dongle slot counts as free when its status is STATUS_INACTIVE.
        /// </summary>
        private Patient[] patientRecords; 
        private Dongle[] dongleRecords;
        private RallenorAdaptor rallenorAdaptor = new RallenorAdaptor();
        private NewLsiCalculations lsiCalculation = new NewLsiCalculations();
        private FileClosing _fileClosing;
        /// <summary>
        /// Ids of patients whose history connection failed, each with the TickCount at which it was
        /// added; entries older than CONNECTION_ERROR_TIMEOUT_MSEC are dropped by
        /// CheckOutdatedConnectionErrors. All access locks on the list object itself, and its
        /// initial capacity of MAX_PATIENTS is also the limit InsertConnectionError enforces.
        /// </summary>
        private volatile List<PatientConnectionError> _connectionTimouts;
        private const int CONNECTION_ERROR_TIMEOUT_MSEC = 30 * 1000;
        /// <summary>
        /// When a patient's uploadComplete flag is already set, the limited history workers still
        /// treat it as finished unless at least this many records are missing from the scanned
        /// range.
        /// </summary>
        private const int MIN_MISSING_COUNT_REQ = 30;
        public event ChangedEventHandler Changed;

        /// <summary>
        /// These thread fields are static while the methods they run are instance methods, so the
        /// constructor starts each thread only for the first instance; a later instance finds them
        /// non-null and starts none of them for its own records. historyThreads holds the
        /// per-patient file workers started by InstertHistoryHandler and historyLimitedThreads the
        /// secondary workers.
        /// </summary>
        private static Thread[] historyThreads = new Thread[MAX_PATIENTS];
        private static Thread[] historyLimitedThreads = new Thread[MAX_COMMANDS];
        private static Thread sendCommandThread;
        private static Thread patientProcessThread;
        private static Thread inactivePatientThread;
        private static Thread historyProcessThread;
        private static Thread historyDongleProcessThread;
        private static Thread historyProcessUdpThread;
        private static Thread historyFileThread;
        /// <summary>
        /// Static and reassigned by every constructor, unlike the thread fields, so
        /// SendPatientCommands uses the most recently created client.
        /// </summary>
        private static CommandClient commandClient;
        public PatientFileHandling fileHandling = new PatientFileHandling();
        public RallenorServer _fileUdpClient = null;
        public HistoryClient _historyClient = null;
        public HistoryDongleClient _historyDongleClient = null;
        /// <summary>
        /// Set by SetPatientPerm and cleared by the history loops whenever they pick a patient
        /// again; only _StartRequestingSecondaryHistory reads it.
        /// </summary>
        private bool patientPermChange = false;
        private MivarelConfig _info;
        private char[] unique_id_perm;
        /// <summary>
        /// Ring of the last Patient.FULL_DATA_AMOUNT record numbers fed to a peak detector, written
        /// at hrvIndexCounter, which wraps with a modulus.
        /// </summary>
        private int[] hrvProcessedIndex;
        public const int MAX_LIMITED_THREADS = 5;
        /// <summary>
        /// Round-robin cursor into patientRecords shared by the five secondary workers; it is
        /// advanced only while holding _historySelectorLock.
        /// </summary>
        private volatile static int _patientHistorySelector = 0;
        /// <summary>
        /// One row per secondary worker, indexed by the number the worker was started with, holding
        /// the id it is working on so the others skip that patient. Its five rows match
        /// MAX_LIMITED_THREADS.
        /// </summary>
        private volatile static char[][] _patientHistorySelected = new char[5][];
        private static object _historySelectorLock = new object();
        /// <summary>
        /// Checked by every background loop; DestroyThreads sets it to true, and nothing in this
        /// class sets it back to false.
        /// </summary>
        public static bool stopAllThreads = false;
        private int hrvIndexCounter;
        private int udpLastCount;
        private int udpCurrentCount;

        /// <summary>
        /// The edition read from MivarelConfig decides which history workers are started. The command
        /// and inactivity threads are always started.
        /// </summary>
        public PatientContainer()
        { 
            // The edition from the configuration singleton decides below which history threads
            // start, so it must be read before them.
            _info = MivarelConfig.GET_INSTANCE();

            // The capacity given here is what InsertConnectionError compares Count against, so at
            // most twenty failed ids are held at once.
            _connectionTimouts = new List<PatientConnectionError>(MAX_PATIENTS);
            // Create database
            patientRecords = new Patient[MAX_PATIENTS];
            // Every slot gets a Patient object up front, so lookups and workers can read fields of
            // any slot without checking for null.
            for (int i = 0; i < MAX_PATIENTS; i++)
            {
                patientRecords[i] = new Patient();
            }

            // Each selector row starts as its own four-char array of '\0', so the id comparisons
            // made while selecting never meet a null row.
            for (int i = 0; i < _patientHistorySelected.Length; i++)
            {
                _patientHistorySelected[i] = new char[4];
            }

            dongleRecords = new Dongle[MAX_PATIENTS];
            for (int i = 0; i < MAX_PATIENTS; i++)
            {
                dongleRecords[i] = new Dongle();
            }

            unique_id_perm = new char[4];
            hrvProcessedIndex = new int[Patient.FULL_DATA_AMOUNT];

            // TEST and HIGH both open the RallenorServer that _fileUdpClient refers to; in
            // LIMITED_HIGH it stays null, so code calling _fileUdpClient depends on one of these
            // editions. Only HIGH starts the primary and dongle history threads here; TEST starts
            // per-patient file workers later through InstertHistoryHandler.
            if (_info._edition == MivarelConfig.TEST
                || _info._edition == MivarelConfig.HIGH)
            {
                _fileUdpClient = new RallenorServer(this);
                _fileUdpClient.ConnectServer(2009);

                // HIGH runs the same limited primary worker as LIMITED_HIGH, not
                // StartRequestingPrimaryHistory.
                if (historyProcessThread == null && _info._edition == MivarelConfig.HIGH)
                {
                    historyProcessThread = new Thread(new ThreadStart(StartRequestingLimitedPrimaryHistory));
                    historyProcessThread.Priority = ThreadPriority.Normal;
                    historyProcessThread.IsBackground = true;
                    historyProcessThread.Start();
                }
                if (historyDongleProcessThread == null && _info._edition == MivarelConfig.HIGH)
                {
                    historyDongleProcessThread = new Thread(new ThreadStart(StartRequestingPrimaryHistoryDongle));
                    historyDongleProcessThread.Priority = ThreadPriority.Normal;
                    historyDongleProcessThread.IsBackground = true;
                    historyDongleProcessThread.Start();
                }
            }
            else if (_info._edition ==
                    MivarelConfig.LIMITED_HIGH)
            {
                if (historyProcessThread == null)
                {
                    historyProcessThread = new Thread(new ThreadStart(StartRequestingLimitedPrimaryHistory));
                    historyProcessThread.Priority = ThreadPriority.Normal;
                    historyProcessThread.IsBackground = true;
                    historyProcessThread.Start();
                }

                // Starts one secondary worker per selector row; the loop index is boxed and passed
                // to Start, and the worker uses it as its row in _patientHistorySelected.
                for (int i = 0; i < MAX_LIMITED_THREADS; i++)
                {
                    if (historyLimitedThreads[i] == null)
                    {
                        historyLimitedThreads[i] =
                                new Thread(new ParameterizedThreadStart(StartRequestingLimitedSecondaryHistory));
                        historyLimitedThreads[i].Priority = ThreadPriority.Normal;
                        historyLimitedThreads[i].IsBackground = true;
                        historyLimitedThreads[i].Start(i);
                    }
                }
            }

            commandClient = new CommandClient();

            // These three threads are started for every edition, each once per process because the
            // checks are on static fields.
            if (sendCommandThread == null)
            {
                sendCommandThread = new Thread(new ThreadStart(SendPatientCommands));
                sendCommandThread.Priority = ThreadPriority.BelowNormal;
                sendCommandThread.IsBackground = true;
                sendCommandThread.Start();
            }
            if (inactivePatientThread == null)
            {
                inactivePatientThread = new Thread(new ThreadStart(RemoveInactivePatients));
                inactivePatientThread.Priority = ThreadPriority.BelowNormal;
                inactivePatientThread.IsBackground = true;
                inactivePatientThread.Start();
            }
            if (patientProcessThread == null)
            {
                patientProcessThread = new Thread(new ThreadStart(PatientProcesses));
                patientProcessThread.Priority = ThreadPriority.BelowNormal;
                patientProcessThread.IsBackground = true;
                patientProcessThread.Start();
            }
        }

        
        /// <summary>
        /// Linear scan of all twenty slots that returns the first active record whose first four id
        /// chars match, or null. The argument must hold at least four chars once an active slot is
        /// compared, or an IndexOutOfRangeException is thrown; slots that are not STATUS_ACTIVE
        /// never match.
        /// </summary>
        public Patient GetPatientById(char[] unique_id)
        {
            for (int i = 0; i < MAX_PATIENTS; i++)
            {
                if (patientRecords[i].status == Patient.STATUS_ACTIVE && 
                        patientRecords[i].unique_id[0] == unique_id[0] && 
                        patientRecords[i].unique_id[1] == unique_id[1] && 
                        patientRecords[i].unique_id[2] == unique_id[2] && 
                        patientRecords[i].unique_id[3] == unique_id[3])
                {
                    return patientRecords[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Same scan as GetPatientById but yields the slot index, or -1 when no active record
        /// matches, so callers can index patientRecords directly.
        /// </summary>
        public int GetPatientIndexById(char[] unique_id)
        {
            for (int i = 0; i < MAX_PATIENTS; i++)
            {
                if (patientRecords[i].status == Patient.STATUS_ACTIVE && 
                    patientRecords[i].unique_id[0] == unique_id[0] && 
                    patientRecords[i].unique_id[1] == unique_id[1] && 
                    patientRecords[i].unique_id[2] == unique_id[2] && 
                    patientRecords[i].unique_id[3] == unique_id[3])
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Matches on dongle_id alone without checking status, so a slot that is not active but
        /// still holds the id is returned; -1 means no slot has it.
        /// </summary>
        public int GetDongleIndexById(int dongle_id)
        {
            for (int i = 0; i < MAX_PATIENTS; i++)
            {
                if (dongleRecords[i].dongle_id == dongle_id)
                {
                    return i;
                }
            }
            return -1;
        }
        
        /// <summary>
        /// Same scan as GetDongleIndexById, returning the record itself or null.
        /// </summary>
        public Dongle GetDongleById(int dongle_id)
        {
            for (int i = 0; i < MAX_PATIENTS; i++)
            {
                if (dongleRecords[i].dongle_id == dongle_id)
                {
                    return dongleRecords[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Compares the dongle's stored unique_id with the argument and, unlike
        /// GetDongleByPatientUniqueId, ignores status.
        /// </summary>
        public int GetDongleIndexByUniqueId(char[] unique_id)
        {
            for (int i = 0; i < MAX_PATIENTS; i++)
            {
                if (dongleRecords[i].unique_id[0] == unique_id[0] &&
                        dongleRecords[i].unique_id[1] == unique_id[1] &&
                        dongleRecords[i].unique_id[2] == unique_id[2] &&
                        dongleRecords[i].unique_id[3] == unique_id[3])
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// A dongle's unique_id holds the id of the patient it belongs to, so this finds the active
        /// dongle of that patient; StartRequestingPrimaryHistoryDongle relies on it.
        /// </summary>
        public Dongle GetDongleByPatientUniqueId(char[] unique_id)
        {
            for (int i = 0; i < MAX_PATIENTS; i++)
            {
                if (dongleRecords[i].status == Dongle.STATUS_ACTIVE &&
                        dongleRecords[i].unique_id[0] == unique_id[0] &&
                        dongleRecords[i].unique_id[1] == unique_id[1] &&
                        dongleRecords[i].unique_id[2] == unique_id[2] &&
                        dongleRecords[i].unique_id[3] == unique_id[3])
                {
                    return dongleRecords[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Entry point for a raw packet: its length alone decides whether it is a patient packet,
        /// exactly RALLENOR_PATIENT_DATA_SIZE bytes, or a dongle packet. It updates or creates the
        /// matching record and stores the packet in that record's file. The result is a status
        /// constant of Patient or Dongle, or 0 when a new record was needed but all twenty slots
        /// were taken. isHisotiral lets an older packet through the sequence check.
        /// </summary>
        public int LoadPatientData(ref byte[] rawData, String ipAddress,
                                        bool isSerial, bool isFromRallenor,
                                        bool isHisotiral)
        {
            bool isPatient = (rawData.Length == RallenorAdaptor.RALLENOR_PATIENT_DATA_SIZE);

            int index;
            if (isPatient)
            {
                // Only active records are searched, so a packet whose id sits in a slot that is
                // not active goes down the new-record branch.
                index = GetPatientIndexById(GetUniqueId(rawData));
                if (index > -1)
                {
                    this.patientRecords[index].isSerial = isSerial;
                    // The data sequence number is a 24-bit big-endian value starting at
                    // PATIENT_DATA_DSN_MSB: bytes 0x01, 0x02, 0x03 give 65536 + 512 + 3 = 66051.
                    int received_dsn = (rawData[PatientFileHandling.PATIENT_DATA_DSN_MSB]) << 16 |
                                    (rawData[PatientFileHandling.PATIENT_DATA_DSN_MSB + 1]) << 8 |
                                    (rawData[PatientFileHandling.PATIENT_DATA_DSN_MSB + 2]);

                    // A live packet is processed only when it is newer than the record; a
                    // historical one is always processed so that gaps in the file can be filled.
                    if (received_dsn > this.patientRecords[index].data_sequence_number ||
                            isHisotiral == true)
                    {
                        // Manual data and commands are taken from the packet and the record's
                        // manual data is then packed back into rawData, so the bytes saved below
                        // carry the record's current manual values; the packing must follow the
                        // extraction.
                        rallenorAdaptor.ExtractManualData(ref rawData, ref this.patientRecords[index]);
                        rallenorAdaptor.ExtractCommandsPacket(ref rawData, ref this.patientRecords[index]);
                        rallenorAdaptor.PacketManualData(ref rawData, this.patientRecords[index]);
                        // Only a packet newer than the record updates its live values, so a
                        // historical packet for an older number fills the file without rolling the
                        // displayed values back.
                        if (this.patientRecords[index].data_sequence_number < received_dsn)
                        {
                            rallenorAdaptor.extractPatient(rawData, ref this.patientRecords[index], null);
                        }
                        // Packets marked isFromRallenor move the live address and set ip_changed,
                        // which makes the history workers drop their client and connect again.
                        // Other packets update file_ip_address instead and, only when that address
                        // changes, refresh lastFileUdpRecievemSec, the timestamp
                        // StartRequestingFileHistory compares against 4000 ms. An empty ipAddress
                        // changes neither.
                        if (ipAddress != String.Empty && isFromRallenor == true && ipAddress != this.patientRecords[index].ip_address)
                        {
                            this.patientRecords[index].ip_address = ipAddress;
                            this.patientRecords[index].ip_changed = true;
                        }
                        else if (ipAddress != String.Empty && isFromRallenor == false &&
                                    ipAddress != this.patientRecords[index].file_ip_address)
                        {
                            this.patientRecords[index].lastFileUdpRecievemSec = Environment.TickCount;
                            this.patientRecords[index].file_ip_address = ipAddress;
                        }
                        // lastUdpReceivemSec is what CheckPatientOutdated measures the 1030 ms age
                        // against.
                        this.patientRecords[index].lastUdpReceivemSec = Environment.TickCount;
                        this.patientRecords[index].lastTcpRequestmSec = Environment.TickCount;

                        // SaveFileData locates the slot again by id and writes the packet at its
                        // own sequence number, so a historical packet lands in its gap.
                        SaveFileData(rawData);
                    }
                    // The result depends on the record's IS_PATIENT_ACTIVE flag, not on whether
                    // the packet passed the sequence check.
                    if (this.patientRecords[index].IS_PATIENT_ACTIVE == true)
                    {
                        return Patient.STATUS_CLEARING;
                    }
                    else
                    {
                        return Patient.STATUS_ACTIVE;
                    }
                }
                else
                {
                    // An unknown id takes the first slot whose id is all '\0'; the slot's status
                    // plays no part, so a slot that still holds an old id is not reused.
                    for (int i = 0; i < MAX_PATIENTS; i++)
                    {
                        if (patientRecords[i].unique_id[0] == '\0' &&
                                patientRecords[i].unique_id[1] == '\0' &&
                                patientRecords[i].unique_id[2] == '\0' &&
                                patientRecords[i].unique_id[3] == '\0')
                        {
                            // A new record has no earlier sequence number, so extractPatient runs
                            // here unconditionally after the same manual data and command steps as
                            // above.
                            patientRecords[i].CreateNewPatient(rawData, ipAddress);
                            patientRecords[i].isSerial = isSerial;
                            rallenorAdaptor.ExtractManualData(ref rawData, ref this.patientRecords[i]);
                            rallenorAdaptor.ExtractCommandsPacket(ref rawData, ref this.patientRecords[i]);
                            rallenorAdaptor.PacketManualData(ref rawData, this.patientRecords[i]);
                            rallenorAdaptor.extractPatient(rawData, ref this.patientRecords[i], null);
                            this.patientRecords[i].lastUdpReceivemSec = Environment.TickCount;
                            this.patientRecords[i].lastTcpRequestmSec = Environment.TickCount;

                            // InstertHistoryHandler is called for both editions but starts a file
                            // worker only in TEST.
                            if (_info._edition == MivarelConfig.LIMITED_HIGH ||
                                    _info._edition == MivarelConfig.TEST)
                            {
                                InstertHistoryHandler(patientRecords[i].unique_id);
                            }
                            SaveFileData(rawData);
                            // Replays manual data from every stored record of this patient on the
                            // calling thread, so its cost grows with the number of records already
                            // in the file.
                            LoadExistingLsi(this.patientRecords[i]);
                            return Patient.STATUS_ACTIVE;
                        }
                    }
                }
            }
            else
            {
                // Byte 10 of a dongle packet holds the dongle id.
                index = GetDongleIndexById((int)rawData[10]);
                if (index > -1)
                {
                    int patientIndex = -1;
                    rallenorAdaptor.extractDongle(rawData, ref dongleRecords[index]);
                    // The data file is created on the first packet that arrives once the dongle
                    // reports an id other than UNIQUE_ID_UNKNOWN, and not again while a handle
                    // exists.
                    if (dongleRecords[index].data_file_handle == null && 
                        !CompareUniqueId(dongleRecords[index].unique_id, Dongle.UNIQUE_ID_UNKNOWN))
                    {
                        dongleRecords[index].CreateRecord();
                    }
                    // When the patient this dongle belongs to is active, its dongle_number is
                    // linked back to this dongle.
                    patientIndex = GetPatientIndexById(dongleRecords[index].unique_id);
                    dongleRecords[index].lastUdpReceivemSec = Environment.TickCount;
                    if (patientIndex > -1)
                    {
                        patientRecords[patientIndex].dongle_number = dongleRecords[index].dongle_id;
                    }
                    return Dongle.STATUS_ACTIVE;
                }
                else
                {
                    // A new dongle takes the first slot with STATUS_INACTIVE; no file is created
                    // here, that waits for a later packet on the branch above.
                    for (int i = 0; i < MAX_PATIENTS; i++)
                    {
                        if (dongleRecords[i].status == Dongle.STATUS_INACTIVE)
                        {
                            dongleRecords[i].CreateNewDongle(rawData, ipAddress);
                            rallenorAdaptor.extractDongle(rawData, ref dongleRecords[i]);
                            return Dongle.STATUS_ACTIVE;
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Same as the dongle branch of LoadPatientData except that it never creates a data file
        /// and does not refresh lastUdpReceivemSec, so packets passed only through here leave
        /// CheckDongleOutdated seeing the dongle as stale.
        /// </summary>
        public int LoadDongleData(ref byte[] rawData, String ipAddress)
        {
            int index = GetDongleIndexById((int)rawData[10]);
            if (index > -1)
            {
                int patientIndex = -1;
                rallenorAdaptor.extractDongle(rawData, ref dongleRecords[index]);
                patientIndex = GetPatientIndexById(dongleRecords[index].unique_id);
                if (patientIndex > -1)
                {
                    patientRecords[patientIndex].dongle_number = dongleRecords[index].dongle_id;
                }
                return Dongle.STATUS_ACTIVE;
            }
            else
            {
                for (int i = 0; i < MAX_PATIENTS; i++)
                {
                    if (dongleRecords[i].status == Dongle.STATUS_INACTIVE)
                    {
                        dongleRecords[i].CreateNewDongle(rawData, ipAddress);
                        rallenorAdaptor.extractDongle(rawData, ref dongleRecords[i]);
                        return Dongle.STATUS_ACTIVE;
                    }
                }
            }

            return 0;
        }

        public void LoadManualDataDsn()
        {}

        /// <summary>
        /// Marks each slot with a matching id as peeking and records DateTime.Now in ticks of 100
        /// ns; every other slot loses the flag. Status is not checked, so a matching slot that is
        /// not active is marked too.
        /// </summary>
        public void SetPatientPeeking(char[] unique_id)
        {
            for (int i = 0; i < MAX_PATIENTS; i++)
            {
                if (patientRecords[i].unique_id[0] == unique_id[0] &&
                        patientRecords[i].unique_id[1] == unique_id[1] &&
                        patientRecords[i].unique_id[2] == unique_id[2] &&
                        patientRecords[i].unique_id[3] == unique_id[3])
                {
                    patientRecords[i].isPeeking = true;
                    patientRecords[i].peekStartTime = DateTime.Now.Ticks;
                }
                else
                {
                    patientRecords[i].isPeeking = false;
                }
            }
        }
        /// <summary>
        /// Returns the active record whose id equals the static Patient.unique_id_perm, or null.
        /// The primary history workers call this to find the patient to work on.
        /// </summary>
        public Patient GetPatientPerm()
        {
            for (int i = 0; i < MAX_PATIENTS; i++)
            {
                if (patientRecords[i].status == Patient.STATUS_ACTIVE &&
                        patientRecords[i].unique_id[0] == Patient.unique_id_perm[0] &&
                        patientRecords[i].unique_id[1] == Patient.unique_id_perm[1] &&
                        patientRecords[i].unique_id[2] == Patient.unique_id_perm[2] &&
                        patientRecords[i].unique_id[3] == Patient.unique_id_perm[3])
                {
                    return patientRecords[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Stores the id in the static Patient.unique_id_perm, which all instances share, and sets
        /// patientPermChange. Returns false without changes when that id is already set; the
        /// history loops pick up a new id when they next call GetPatientPerm.
        /// </summary>
        public bool SetPatientPerm(char[] unique_id)
        {
            if (IsPatientPerm(unique_id) == false)
            {
                Patient.unique_id_perm[0] = unique_id[0];
                Patient.unique_id_perm[1] = unique_id[1];
                Patient.unique_id_perm[2] = unique_id[2];
                Patient.unique_id_perm[3] = unique_id[3];
                patientPermChange = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks only the first four chars, so a longer argument matches on its prefix.
        /// </summary>
        public bool IsPatientPerm(char[] unique_id)
        {
            return unique_id[0] == Patient.unique_id_perm[0] &&
                    unique_id[1] == Patient.unique_id_perm[1] &&
                    unique_id[2] == Patient.unique_id_perm[2] &&
                    unique_id[3] == Patient.unique_id_perm[3];
        }

        /// <summary>
        /// Writes a packet to the file of the record it belongs to, using the same length rule as
        /// LoadPatientData. Patient packets are written only when an active slot has the id; dongle
        /// packets only when the dongle slot already has a file handle.
        /// </summary>
        public void SaveFileData(byte[] data)
        {
            bool isPatient = (data.Length == RallenorAdaptor.RALLENOR_PATIENT_DATA_SIZE);

            int index = -1;
            int currentDsn = 0;
            if (isPatient == true)
            {
                index = GetPatientIndexById(GetUniqueId(data));
                if (index >= 0)
                {
                    currentDsn = (data[PatientFileHandling.PATIENT_DATA_DSN_MSB]) << 16 |
                                    (data[PatientFileHandling.PATIENT_DATA_DSN_MSB + 1]) << 8 |
                                    (data[PatientFileHandling.PATIENT_DATA_DSN_MSB + 2]);

                    fileHandling.WritePatientData(patientRecords[index].data_file_handle, data, currentDsn);
                }
            }
            else
            {
                index = GetDongleIndexById((int)data[10]);
                if (index >= 0 && dongleRecords[index].data_file_handle != null)
                {
                    // A dongle packet keeps its sequence number big-endian in bytes 1 to 3, unlike
                    // the patient layout.
                    currentDsn = (data[1]) << 16 |
                                    (data[2]) << 8 |
                                    (data[3]);
                    fileHandling.WriteDongleData(dongleRecords[index].data_file_handle, data, currentDsn);
                }
            }
        }

        /// <summary>
        /// The id is four ASCII bytes at offsets 3 to 6 of a patient packet. Bytes above 0x7F
        /// decode to '?', and data shorter than seven bytes makes GetChars throw.
        /// </summary>
        public char[] GetUniqueId(byte[] data)
        {
            char[] unique_id = new char[4];
            Encoding.ASCII.GetChars(data, 3, 4, unique_id, 0);

            return unique_id;
        }

        /// <summary>
        /// When fewer than four bytes remain after offset, the array is returned with its default
        /// '\0' chars instead of throwing.
        /// </summary>
        public char[] GetUniqueId(byte[] data, int offset)
        {
            char[] unique_id = new char[4];
            if (offset + 4 > data.Length)
            {
                return unique_id;
            }
            Encoding.ASCII.GetChars(data, offset, 4, unique_id, 0);

            return unique_id;
        }

        /// <summary>
        /// Snapshot of active records in slot order; the array holds the live objects, so changes
        /// made by the worker threads show through it.
        /// </summary>
        public Patient[] GetAllActivePatient()
        {
            List<Patient> activePatients = new List<Patient>();
            
            for (int i = 0; i < MAX_PATIENTS; i++)
            {
                if (patientRecords[i].status == Patient.STATUS_ACTIVE) 
                    activePatients.Add(patientRecords[i]);
            }

            return activePatients.ToArray();
        }

        /// <summary>
        /// Sorted with Dongle.Comparer, unlike GetAllActivePatient, which keeps slot order.
        /// </summary>
        public Dongle[] GetAllActiveDongle()
        {
            List<Dongle> activeDongles = new List<Dongle>();

            for (int i = 0; i < MAX_PATIENTS; i++)
            {
                if (dongleRecords[i].status == Dongle.STATUS_ACTIVE)
                    activeDongles.Add(dongleRecords[i]);
            }
            activeDongles.Sort(Dongle.Comparer);

            return activeDongles.ToArray();
        }

        /// <summary>
        /// Runs on patientProcessThread: every 5 s, HR calculations first and LSI calculations
        /// second, because the first call moves each record's first_bad_block, which the second
        /// uses as its upper bound.
        /// </summary>
        public void PatientProcesses()
        {
            while (stopAllThreads == false)
            {
                Thread.Sleep(5000);
                ProcessHrCalculations();
                ProcessLsiCalculations();
            }

        }

        /// <summary>
        /// Starts a StartRequestingFileHistory worker for one patient in the first historyThreads
        /// slot that is empty or holds a finished thread, then stops looking. Every branch requires
        /// the TEST edition, so in LIMITED_HIGH nothing is started; when all twenty slots hold
        /// running threads the call does nothing.
        /// </summary>
        public void InstertHistoryHandler(char[] unique_id)
        {
            if (_info._edition == MivarelConfig.LIMITED_HIGH || 
                    _info._edition == MivarelConfig.TEST)
            {
                for (int i = 0; i < MAX_PATIENTS; i++)
                {
                    // A finished Thread can't be started again, so its slot gets a new Thread
                    // object before Start.
                    if (historyThreads[i] != null && historyThreads[i].IsAlive == false &&
                        _info._edition == MivarelConfig.TEST)
                    {
                        historyThreads[i].Abort();
                        if (_info._edition != MivarelConfig.LIMITED_HIGH)
                            {
                                historyThreads[i] = new Thread(new ParameterizedThreadStart(StartRequestingFileHistory));
                            }
                        historyThreads[i].Priority = ThreadPriority.BelowNormal;
                        historyThreads[i].IsBackground = true;
                        historyThreads[i].Start(unique_id);
                        break;
                    }
                    else if (historyThreads[i] == null && _info._edition == MivarelConfig.TEST)
                    {
                        if (_info._edition != MivarelConfig.LIMITED_HIGH)
                        {
                            historyThreads[i] = new Thread(new ParameterizedThreadStart(StartRequestingFileHistory));
                        }
                        historyThreads[i].Priority = ThreadPriority.BelowNormal;
                        historyThreads[i].IsBackground = true;
                        historyThreads[i].Start(unique_id);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first sequence number, from the later of first_bad_block and the window
        /// start, whose record CheckForErrors reports as 0, or the start itself when none is found
        /// below data_sequence_number. An unknown id returns 1. The scan stops early if the patient
        /// stops being active or is serial.
        /// </summary>
        public int GetFirstBadBlock(char[] unique_id)
        {
            Patient tempPatient = GetPatientById(unique_id);
            if (tempPatient == null)
            {
                return 1;
            }
            
            int curIndex;
            // Keeps the start inside the last 16370 numbers: with data_sequence_number 30000 and
            // first_bad_block 100 the scan starts at 13630.
            if (tempPatient.data_sequence_number - tempPatient.first_bad_block > MAX_CONTINUIOUS_DSN)
            {
                curIndex = tempPatient.data_sequence_number - MAX_CONTINUIOUS_DSN;
            }
            else
	        {
                curIndex = tempPatient.first_bad_block;
	        }
            

            int returnIndex = curIndex;
            bool got_first_good_block = false;
            for (int i = curIndex; (got_first_good_block == false && tempPatient != null &&
                    i < tempPatient.data_sequence_number && tempPatient.status == Patient.STATUS_ACTIVE &&
                    tempPatient.isSerial == false); i++)
            {
                byte[] rawData = this.fileHandling.ReadPatientData(
                                        tempPatient.data_file_handle, i, PatientFileHandling.NORMAL_DATA_PACKET);
                if (this.fileHandling.CheckForErrors(rawData) == 0)
                {
                    returnIndex = i;
                    got_first_good_block = true;
                }
            }
            return returnIndex;
        }

        /// <summary>
        /// Scans the window from max(0, newest - 16370) up to, but not including, the newest
        /// number. Records with a nonzero CheckForErrors result count as uploaded; firstBadDsn gets
        /// the first one reporting 0, or the end of the range when none does. Returns true when
        /// every record in the range is present, including an empty range, and false for an unknown
        /// patient, leaving firstBadDsn and bulkRequest as they were.
        /// </summary>
        public bool CheckPatientCompleted(char[] unique_id, ref int firstBadDsn, ref int uploadCount, ref bool bulkRequest)
        {
            uploadCount = 0;
            int firstDsn, lastDsn, i;
            int missingCount = 0;
            
            Patient tempPatient = GetPatientById(unique_id);
            if (tempPatient == null)
            {
                return false;
            }
            lastDsn = tempPatient.data_sequence_number;
            
            if (lastDsn > MAX_CONTINUIOUS_DSN)
            {
                firstDsn = lastDsn - MAX_CONTINUIOUS_DSN;
            }
            else
            {
                firstDsn = 0;
            }
            firstBadDsn = -1;

            // Records are read from the file one at a time, so a full window costs up to 16370
            // reads per call.
            for (i = firstDsn; i < lastDsn; i++)
            {
                byte[] rawData = this.fileHandling.ReadPatientData(
                                        tempPatient.data_file_handle, i, PatientFileHandling.NORMAL_DATA_PACKET);
                if (this.fileHandling.CheckForErrors(rawData) != 0)
                {
                    uploadCount++;
                }
                else if (firstBadDsn == -1)
                {
                    firstBadDsn = i;
                }
            }
            if (firstBadDsn == -1)
            {
                firstBadDsn = i;
            }
            // missingCount is the range size minus uploaded records. bulkRequest is set when more
            // than 500 are missing or uploaded records are fewer than four times the missing ones:
            // with 1000 in range and 900 uploaded, 900 < 400 fails and 100 is not over 500, so it
            // stays false; with 300 uploaded, 700 missing sets it.
            missingCount = i - firstDsn - uploadCount;

            if (missingCount > 500 || uploadCount < (missingCount << 2))
            {
                bulkRequest = true;
            }
            else
            {
                bulkRequest = false;
            }
            // With the newest number at 0 the loop is empty, firstBadDsn becomes 0 and the result
            // is true.
            return (uploadCount >= (i - firstDsn)) ? true : false;
        }

        /// <summary>
        /// Same as the first overload, but the range starts at lastFirstBadDsn when that is above
        /// the window start, so callers can move past records that never arrive. If lastFirstBadDsn
        /// is at or above the newest number the loop does not run and the result is true with
        /// firstBadDsn equal to lastFirstBadDsn.
        /// </summary>
        public bool CheckPatientCompleted(char[] unique_id, ref int firstBadDsn, ref int uploadCount, ref bool bulkRequest, int lastFirstBadDsn)
        {
            uploadCount = 0;
            int firstDsn, lastDsn, i;
            int missingCount = 0;

            Patient tempPatient = GetPatientById(unique_id);
            if (tempPatient == null)
            {
                return false;
            }
            lastDsn = tempPatient.data_sequence_number;

            if (lastDsn > MAX_CONTINUIOUS_DSN)
            {
                firstDsn = lastDsn - MAX_CONTINUIOUS_DSN;
            }
            else
            {
                firstDsn = 0;
            }
            if (lastFirstBadDsn > firstDsn)
            {
                firstDsn = lastFirstBadDsn;
            }
            firstBadDsn = -1;

            for (i = firstDsn; i < lastDsn; i++)
            {
                byte[] rawData = this.fileHandling.ReadPatientData(
                                        tempPatient.data_file_handle, i, PatientFileHandling.NORMAL_DATA_PACKET);
                if (this.fileHandling.CheckForErrors(rawData) != 0)
                {
                    uploadCount++;
                }
                else if (firstBadDsn == -1)
                {
                    firstBadDsn = i;
                }
            }
            if (firstBadDsn == -1)
            {
                firstBadDsn = i;
            }
            missingCount = i - firstDsn - uploadCount;

            if (missingCount > 500 || uploadCount < (missingCount << 2))
            {
                bulkRequest = true;
            }
            else
            {
                bulkRequest = false;
            }
            return (uploadCount >= (i - firstDsn)) ? true : false;
        }


        /// <summary>
        /// Same as the overload above, and also hands missingCount back to the caller, which the
        /// limited workers compare with MIN_MISSING_COUNT_REQ.
        /// </summary>
        public bool CheckPatientCompleted(char[] unique_id, ref int firstBadDsn, ref int uploadCount, ref int missingCount,
                                            ref bool bulkRequest, int lastFirstBadDsn)
        {
            uploadCount = 0;
            missingCount = 0;
            int firstDsn, lastDsn, i;

            Patient tempPatient = GetPatientById(unique_id);
            if (tempPatient == null)
            {
                return false;
            }
            lastDsn = tempPatient.data_sequence_number;

            if (lastDsn > MAX_CONTINUIOUS_DSN)
            {
                firstDsn = lastDsn - MAX_CONTINUIOUS_DSN;
            }
            else
            {
                firstDsn = 0;
            }
            if (lastFirstBadDsn > firstDsn)
            {
                firstDsn = lastFirstBadDsn;
            }
            firstBadDsn = -1;

            for (i = firstDsn; i < lastDsn; i++)
            {
                byte[] rawData = this.fileHandling.ReadPatientData(
                                        tempPatient.data_file_handle, i, PatientFileHandling.NORMAL_DATA_PACKET);
                if (this.fileHandling.CheckForErrors(rawData) != 0)
                {
                    uploadCount++;
                }
                else if (firstBadDsn == -1)
                {
                    firstBadDsn = i;
                }
            }
            if (firstBadDsn == -1)
            {
                firstBadDsn = i;
            }
            missingCount = i - firstDsn - uploadCount;

            if (missingCount > 500 || uploadCount < (missingCount << 2))
            {
                bulkRequest = true;
            }
            else
            {
                bulkRequest = false;
            }
            return (uploadCount >= (i - firstDsn)) ? true : false;
        }

        /// <summary>
        /// Same scan as the first CheckPatientCompleted overload over the dongle's file, using the
        /// static CheckDongleForErrors. The id is looked up with GetDongleByPatientUniqueId, so
        /// only an active dongle holding that id is checked.
        /// </summary>
        public bool CheckDongleCompleted(char[] unique_id, ref int firstBadDsn, ref int uploadCount, ref bool bulkRequest)
        {
            uploadCount = 0;
            int firstDsn, lastDsn, i;
            int missingCount = 0;

            Dongle tempDongle = GetDongleByPatientUniqueId(unique_id);
            if (tempDongle == null)
            {
                return false;
            }
            lastDsn = tempDongle.data_sequence_number;

            if (lastDsn > MAX_CONTINUIOUS_DSN)
            {
                firstDsn = lastDsn - MAX_CONTINUIOUS_DSN;
            }
            else
            {
                firstDsn = 0;
            }
            firstBadDsn = -1;

            for (i = firstDsn; i < lastDsn; i++)
            {
                byte[] rawData = this.fileHandling.ReadDongleData(
                                        tempDongle.data_file_handle, i, PatientFileHandling.NORMAL_DATA_PACKET);
                if (PatientFileHandling.CheckDongleForErrors(rawData) != 0)
                {
                    uploadCount++;
                }
                else if (firstBadDsn == -1)
                {
                    firstBadDsn = i;
                }
            }
            if (firstBadDsn == -1)
            {
                firstBadDsn = i;
            }
            missingCount = i - firstDsn - uploadCount;

            if (missingCount > 500 || uploadCount < (missingCount << 2))
            {
                bulkRequest = true;
            }
            else
            {
                bulkRequest = false;
            }
            return (uploadCount >= (i - firstDsn)) ? true : false;
        }



        /// <summary>
        /// Runs on historyDongleProcessThread in the HIGH edition. Every 200 ms it makes sure it
        /// follows the dongle of the current perm patient, then walks down from the dongle's newest
        /// sequence number and asks _historyDongleClient to resend from each record reported
        /// missing. It also asks for the newest record when no dongle packet arrived for over 1030
        /// ms.
        /// </summary>
        public void StartRequestingPrimaryHistoryDongle()
        {
            Patient tempPatient = null;
            Dongle tempDongle = null;
            byte[] rawData = null;
            int uploadCount = 0;
            int curIndex;
            bool uploadComplete;
            bool bulkRequest = false;
            int check = 0;
            int missCount = 0;
            // _historyDongleClient is a public field, replaced when this thread starts.
            _historyDongleClient = new HistoryDongleClient(this);

            while (stopAllThreads == false)
            {
                Thread.Sleep(200);
                // A new selection happens whenever the dongle or patient is gone, inactive, no
                // longer perm or has a changed address; the client is reset each time, and a
                // dongle without a data file is not followed because there is nothing to scan.
                if (tempDongle == null || tempDongle.status != Dongle.STATUS_ACTIVE ||
                        tempPatient == null || tempPatient.IS_PATIENT_PERM == false ||
                        tempPatient.status != Patient.STATUS_ACTIVE ||
                        tempPatient.ip_changed == true)
                {

                    tempPatient = GetPatientPerm();
                    _historyDongleClient.Reset();
                    patientPermChange = false;
                    tempDongle = null;
                    if (tempPatient != null)
                    {
                        tempDongle = GetDongleByPatientUniqueId(tempPatient.unique_id);
                        if (tempDongle != null)
                        {
                            if (tempDongle.data_file_handle != null)
                            {
                                _historyDongleClient.SetPatient(tempDongle.ip_address, 2016);
                                tempPatient.ip_changed = false;
                            }
                            else
                            {
                                tempDongle = null;
                            }
                        }
                    }
                }
                if (stopAllThreads == false && tempDongle != null &&
                        tempDongle.status == Dongle.STATUS_ACTIVE && tempPatient != null &&
                        tempPatient.status == Patient.STATUS_ACTIVE &&
                        tempPatient.ip_changed == false)
                {
                    // The first bad number comes back in missCount, which bounds the walk below;
                    // bulk mode is then forced off for dongles.
                    uploadComplete = CheckDongleCompleted(tempDongle.unique_id, ref missCount, 
                        ref uploadCount, ref bulkRequest);
                    bulkRequest = false;
                    tempDongle.uploadComplete = uploadComplete;

                    for (curIndex = tempDongle.data_sequence_number; tempDongle != null &&
                            tempDongle.status == Dongle.STATUS_ACTIVE &&
                            tempPatient.IS_PATIENT_PERM == true &&
                            tempPatient.isSerial == false && tempPatient.status == Patient.STATUS_ACTIVE &&
                            (missCount <= curIndex) &&
                            uploadComplete == false && tempPatient.ip_changed == false;
                            curIndex--)
                    {

                        rawData = this.fileHandling.ReadDongleData(
                                                tempDongle.data_file_handle, curIndex, 
                                                PatientFileHandling.NORMAL_DATA_PACKET);
                        check = PatientFileHandling.CheckDongleForErrors(rawData);
                        // A missing record is only requested when it is within 16377 of the
                        // newest. The index is rounded down to a multiple of 33, so 100 becomes
                        // 99, and the walk continues below that point.
                        if (check == 0 && tempDongle.data_sequence_number - curIndex < 16377)
                        {
                            curIndex -= curIndex % 33;
                            Console.WriteLine("Dongle Req {0}", curIndex);
                            if (curIndex < 0) curIndex = 0;
                            if (CheckDongleOutdated(tempDongle))
                            {
                                _historyDongleClient.StartClient(tempDongle.data_sequence_number, false);
                                Console.WriteLine("Dongle Outdated DSN");
                            }
                            Console.WriteLine("Dongle Bad {0}", curIndex);
                            _historyDongleClient.StartClient(curIndex, false);
                        }
                    }
                    // After the walk, the newest record is also asked for when the dongle has been
                    // silent for over 1030 ms.
                    if (CheckDongleOutdated(tempDongle))
                    {
                        _historyDongleClient.StartClient(tempDongle.data_sequence_number, false);
                        Console.WriteLine("Dongle Outdated DSN");
                    }
                }
            }
        }


        /// <summary>
        /// Primary history loop for the perm patient over HistoryClient. Every 5 s it reconnects
        /// when the patient or its address changes, checks completeness and walks down from the
        /// newest record to the first missing one, asking the client to resend from each missing
        /// record. The patient's uploadComplete flag is only updated while it is still false, and
        /// uploadingActive is true for the duration of a walk.
        /// </summary>
        public void StartRequestingPrimaryHistory()
        {
            Patient tempPatient = null;
            byte[] rawData = null;
            int uploadCount = 0;
            int curIndex;
            bool uploadComplete;
            bool bulkRequest = false;
            int check = 0;
            int missCount = 0;
            _historyClient = new HistoryClient(this);

            while (stopAllThreads == false)
            {
                Thread.Sleep(5000);
                if (tempPatient == null || tempPatient.IS_PATIENT_PERM == false ||
                        tempPatient.status != Patient.STATUS_ACTIVE ||
                        tempPatient.ip_changed == true)
                {
                    
                    tempPatient = GetPatientPerm();
                    _historyClient.Reset();
                    patientPermChange = false;
                    // Serial patients are selected but no client address is set for them, and the
                    // walk below skips them.
                    if (tempPatient != null && tempPatient.isSerial == false)
                    {
                        _historyClient.SetPatient(tempPatient.ip_address, 2006);
                        tempPatient.ip_changed = false;
                    }
                }
                if (stopAllThreads == false && tempPatient != null &&
                        tempPatient.status == Patient.STATUS_ACTIVE &&
                        tempPatient.ip_changed == false)
                {
                    uploadComplete = CheckPatientCompleted(tempPatient.unique_id, ref missCount, ref uploadCount, ref bulkRequest);
                    if (tempPatient.uploadComplete == false)
                    {
                        tempPatient.uploadComplete = uploadComplete;
                        tempPatient.uploadingActive = true;
                    }

                    for (curIndex = tempPatient.data_sequence_number; stopAllThreads == false && 
                            tempPatient.IS_PATIENT_PERM == true &&
                            tempPatient.isSerial == false && tempPatient.status == Patient.STATUS_ACTIVE &&
                            (missCount <= curIndex) &&
                            uploadComplete == false && tempPatient.ip_changed == false;
                            curIndex--)
                    {

                        rawData = this.fileHandling.ReadPatientData(
                                                tempPatient.data_file_handle, curIndex, 
                                                PatientFileHandling.NORMAL_DATA_PACKET);
                        check = this.fileHandling.CheckForErrors(rawData);
                        if (check == 0 && tempPatient.data_sequence_number - curIndex < 16377)
                        {
                            // In bulk mode the index steps back 10 more and an odd result is
                            // raised to even: 57 becomes 47 and then 48. A negative odd value has
                            // a negative remainder, so 5 becomes -5, is not raised, and is then
                            // clamped to 0.
                            if (bulkRequest)
                            {
                                curIndex -= 10;
                                if (curIndex % 2 == 1)
                                    curIndex++;
                            }
                            else if (CheckPatientOutdated(tempPatient))
                            {
                                // Reached only outside bulk mode when no packet came for over 1030
                                // ms, so the newest record is asked for before the gap.
                                _historyClient.StartClient(tempPatient.data_sequence_number, false);
                                Console.WriteLine("Outdated DSN");
                            }
                            Console.WriteLine("Bad {0}", curIndex);
                            if (curIndex < 0)
                                curIndex = 0;
                            _historyClient.StartClient(curIndex, bulkRequest);
                        }
                    }
                    if (tempPatient != null)
                    {
                        tempPatient.uploadingActive = false;
                    }
                    if (CheckPatientOutdated(tempPatient))
                    {
                        _historyClient.StartClient(tempPatient.data_sequence_number, false);
                        Console.WriteLine("Outdated DSN");
                    }
                }    
            }
        }

        /// <summary>
        /// Runs on historyProcessThread in HIGH and LIMITED_HIGH. Every second it works on the perm
        /// patient, skipping one with no address, an active TCP link or a connection error in the
        /// last 30 s. Each pass checks completeness from lastfirstBadDsn, requests each missing
        /// record from the newest down, and checks again; a failed StartClient marks a connection
        /// error, which is recorded in _connectionTimouts and ends work on the patient.
        /// </summary>
        public void StartRequestingLimitedPrimaryHistory()
        {
            string uniqueIdInsert = String.Empty;
            int curUploaded = 0;
            Patient tempPatient = null;
            byte[] rawData = null;
            int missCount = 0;
            int uploadCount = 0;
            bool uploadComplete = false;
            bool bulkRequest = false;
            int firstBadDsn = 0;
            int check = 0;
            int curIndex = 0;
            int lastfirstBadDsn = 0;
            // Each limited worker keeps its own HistoryClient for its whole life and disposes it
            // only after the loop ends.
            HistoryClient requestClient = new HistoryClient(this);
            int errorCount = 0;
            bool isConnectionError = false;
            bool isSomethingDetected = false;
            while (stopAllThreads == false)
            {
                Thread.Sleep(1000);
                
                // A new selection is made when no patient is held, it lost perm status, became
                // inactive, changed address, or the client is not set.
                if (tempPatient == null || tempPatient.IS_PATIENT_PERM == false ||
                        tempPatient.status != Patient.STATUS_ACTIVE ||
                        tempPatient.ip_changed == true || requestClient.IsClientSet() == false)
                {
                    // All progress state is reset before a new selection so a different patient
                    // never inherits another's scan position.
                    isConnectionError = false;
                    errorCount = 0;
                    check = 0;
                    bulkRequest = false;
                    curUploaded = 0;
                    uploadComplete = false;
                    missCount = 0;
                    firstBadDsn = 0;
                    uploadCount = 0;
                    curIndex = 0;
                    lastfirstBadDsn = 0;
                    tempPatient = GetPatientPerm();
                    patientPermChange = false;
                    // Expired errors are dropped first so a patient whose 30 s have passed can be
                    // picked again.
                    CheckOutdatedConnectionErrors();
                    if (tempPatient != null)
                    {
                        uniqueIdInsert = new String(tempPatient.unique_id);
                        // A rejected patient leaves tempPatient null, so no client is set and the
                        // next pass, a second later, tries the selection again.
                        if (tempPatient.ip_address == String.Empty || tempPatient.IS_TCP_ACTIVE ||
                            tempPatient.IS_PATIENT_PERM == false ||
                                CheckForConnectionError(uniqueIdInsert))
                        {
                            tempPatient = null;
                        }
                    }

                    if (tempPatient != null && tempPatient.status == Patient.STATUS_ACTIVE &&
                            tempPatient.isSerial == false)
                    {
                        requestClient.Reset();
                        requestClient.SetPatient(tempPatient.ip_address, 2006);
                        tempPatient.ip_changed = false;
                    }
                }
                if (stopAllThreads == false && tempPatient != null &&
                        tempPatient.status == Patient.STATUS_ACTIVE &&
                        tempPatient.ip_changed == false)
                {
                    // This overload also returns missCount, the number of records missing from the
                    // range starting at lastfirstBadDsn.
                    uploadComplete = CheckPatientCompleted(tempPatient.unique_id, ref firstBadDsn, ref uploadCount,
                                                            ref missCount, ref bulkRequest, lastfirstBadDsn);
                    if (tempPatient.uploadComplete == false)
                    {
                        tempPatient.uploadComplete = uploadComplete;
                        tempPatient.uploadingActive = true;
                    }
                    else
                    {
                        // A patient already flagged complete is treated as finished unless at
                        // least MIN_MISSING_COUNT_REQ records are missing; with 12 missing,
                        // nothing is requested.
                        if (missCount < MIN_MISSING_COUNT_REQ)
                        {
                            uploadComplete = true;
                        }
                    }

                    curIndex = tempPatient.data_sequence_number;
                    curUploaded++;
                    // Progress rule for records that never arrive: when the first missing number
                    // moves, it is adopted and the pass counter resets; if it stays put for four
                    // more passes, lastfirstBadDsn is raised by one so the next check starts past
                    // it. Starting from 0 with record 120 missing, pass one adopts 120, passes two
                    // to five leave it, and after pass five the scan starts at 121.
                    if (firstBadDsn != lastfirstBadDsn &&
                        lastfirstBadDsn < tempPatient.data_sequence_number)
                    {
                        lastfirstBadDsn = firstBadDsn;
                        curUploaded = 0;
                    }
                    else if (curUploaded > 3)
                    {
                        lastfirstBadDsn++;
                        curUploaded = 0;
                    }

                    if (uploadComplete == false)
                    {
                        isSomethingDetected = true;
                    }

                    // The walk stops at the first failed request, when the patient changes state,
                    // or once it has passed below firstBadDsn.
                    while (stopAllThreads == false && isConnectionError == false && 
                            tempPatient.IS_PATIENT_PERM == true &&
                            tempPatient.isSerial == false && tempPatient.status == Patient.STATUS_ACTIVE &&
                            (firstBadDsn <= curIndex) &&
                            uploadComplete == false && tempPatient.ip_changed == false)
                    {
                        rawData = this.fileHandling.ReadPatientData(
                                                tempPatient.data_file_handle, curIndex,
                                                PatientFileHandling.NORMAL_DATA_PACKET);
                        check = this.fileHandling.CheckForErrors(rawData);
                        // Only missing records within 16377 of the newest are requested; older
                        // gaps are passed over.
                        if (check == 0 && tempPatient.data_sequence_number - curIndex < 16377)
                        {
                            if (bulkRequest)
                            {
                                curIndex -= 10;
                                if (curIndex % 2 == 1)
                                    curIndex++;
                            } 
                            if (curIndex < 0)
                                curIndex = 0;
                            // StartClient returning false is the only source of a connection error
                            // in this loop.
                            if (requestClient.StartClient(curIndex, bulkRequest) == false)
                            {
                                isConnectionError = true;
                            }
                        }
                        curIndex--;
                    }
                    if (stopAllThreads == false && tempPatient != null &&
                        tempPatient.status == Patient.STATUS_ACTIVE &&
                        tempPatient.ip_changed == false)
                    {
                        // Checked again after the walk so uploadComplete reflects the requests
                        // just made; that result decides below whether the patient is dropped.
                        uploadComplete = CheckPatientCompleted(tempPatient.unique_id, ref firstBadDsn, ref uploadCount,
                                                                ref bulkRequest, lastfirstBadDsn);
                        if (tempPatient.uploadComplete == false)
                        {
                            tempPatient.uploadComplete = uploadComplete;
                            tempPatient.uploadingActive = true;
                        }
                    }
                    // errorCount counts passes since selection, so from the third pass on the
                    // block below runs on every pass.
                    errorCount++;
                    
                    if (isConnectionError || errorCount >= 3 ||
                            uploadComplete == true || stopAllThreads == true || tempPatient == null ||
                            tempPatient.status != Patient.STATUS_ACTIVE ||
                            tempPatient.ip_changed == true ||
                            tempPatient.IS_PATIENT_PERM == false)
                    {
                        if (isConnectionError == true)
                        {
                            // The error list may be full; the loop retries every second until an
                            // entry expires and the id fits, holding this worker meanwhile.
                            while (InsertConnectionError(uniqueIdInsert) == false)
                            {
                                Thread.Sleep(1000);
                            }
                        }
                        if (tempPatient != null)
                        {
                            tempPatient.uploadingActive = false;
                        }
                        // The patient is dropped after a connection error, a finished upload or
                        // losing perm status, and the client is shut down, so the next pass makes
                        // a new selection.
                        if (isConnectionError || uploadComplete == true ||
                            tempPatient.IS_PATIENT_PERM == false)
                        {
                            tempPatient = null;
                        }
                        if (tempPatient == null && requestClient != null)
                        {
                            requestClient.Shutdown();
                        }
                        // Once any pass of this worker has found an incomplete upload, each run of
                        // this block waits another 5 s.
                        if (isSomethingDetected == true)
                        {
                            Thread.Sleep(5000);
                        }
                    }
                }
            }
            // Reached only after stopAllThreads is set.
            if (requestClient != null)
            {
                requestClient.Shutdown();
                requestClient.Dispose();
            }
        }

        /// <summary>
        /// One of five secondary workers, each started with its row number. Where the primary
        /// worker handles the perm patient, these take the other patients in turn: under the
        /// selector lock a worker frees its row, advances the shared cursor by one slot and claims
        /// that patient unless another row already holds its id. The rest of a pass follows
        /// StartRequestingLimitedPrimaryHistory, with the perm tests reversed so a patient that
        /// becomes perm is handed back.
        /// </summary>
        public void StartRequestingLimitedSecondaryHistory(object index)
        {
            int curUploaded = 0;
            Patient tempPatient = null;
            byte[] rawData = null;
            int missCount = 0;
            int uploadCount = 0;
            bool uploadComplete = false;
            bool bulkRequest = false;
            int firstBadDsn = 0;
            int check = 0;
            int curIndex = 0;
            int lastfirstBadDsn = 0;
            // Boxed row number from the constructor's loop; it picks this worker's row in
            // _patientHistorySelected.
            int selectorIndex = (int)index;
            bool getSelectedPerson = true;
            HistoryClient requestClient = new HistoryClient(this);
            int errorCount = 0;
            bool isConnectionError = false;
            bool isSomethingDetected = false;
            while (stopAllThreads == false)
            {
                Thread.Sleep(1000);

                if (tempPatient == null ||
                         tempPatient.status != Patient.STATUS_ACTIVE ||
                        tempPatient.ip_changed == true || requestClient.IsClientSet() == false)
                {
                    isConnectionError = false;
                    errorCount = 0;
                    check = 0;
                    bulkRequest = false;
                    curUploaded = 0;
                    uploadComplete = false;
                    missCount = 0;
                    firstBadDsn = 0;
                    uploadCount = 0;
                    curIndex = 0;
                    lastfirstBadDsn = 0;
                    lock (_historySelectorLock)
                    {
                        isSomethingDetected = false;
                        // The worker's own row is cleared before the comparison, so it can take
                        // the same patient again when the cursor comes back to it.
                        _patientHistorySelected[selectorIndex] = Patient.EMPTY_UNIQUE_ID;
                        // The cursor is shared, so with five workers each taking one step, a
                        // worker reaches a given slot at irregular intervals; slots are taken
                        // regardless of status and inactive ones are filtered out by the later
                        // status tests.
                        _patientHistorySelector = (_patientHistorySelector + 1) % MAX_PATIENTS;
                        tempPatient = patientRecords[_patientHistorySelector];
                        
                        // A patient already held in any of the five rows is left to that worker,
                        // and this pass does nothing.
                        if (CompareUniqueId(_patientHistorySelected[0], tempPatient.unique_id) ||
                            CompareUniqueId(_patientHistorySelected[1], tempPatient.unique_id) ||
                            CompareUniqueId(_patientHistorySelected[2], tempPatient.unique_id) ||
                            CompareUniqueId(_patientHistorySelected[3], tempPatient.unique_id) ||
                            CompareUniqueId(_patientHistorySelected[4], tempPatient.unique_id) )
                        {
                            getSelectedPerson = true;
                        } else {
                            getSelectedPerson = false;
                        }
                        if (getSelectedPerson == false)
                        {
                            // The row keeps a reference to the patient's own id array, not a copy.
                            _patientHistorySelected[selectorIndex] = tempPatient.unique_id;
                        }
                        else
                        {
                            tempPatient = null;
                        }
                    }

                    CheckOutdatedConnectionErrors();

                    if (tempPatient != null)
                    {
                        // Unlike the primary worker, the perm patient is refused here, and the
                        // connection error lookup uses the id string from this worker's row.
                        if (tempPatient.ip_address == String.Empty || tempPatient.IS_TCP_ACTIVE ||
                            tempPatient.IS_PATIENT_PERM == true ||
                                CheckForConnectionError(new String(_patientHistorySelected[selectorIndex])))
                        {
                            tempPatient = null;
                        }
                    }

                    if (tempPatient != null && tempPatient.status == Patient.STATUS_ACTIVE &&
                            tempPatient.isSerial == false)
                    {
                        requestClient.Reset();
                        requestClient.SetPatient(tempPatient.ip_address, 2006);
                        tempPatient.ip_changed = false;
                    }
                }
                if (stopAllThreads == false && tempPatient != null &&
                        tempPatient.status == Patient.STATUS_ACTIVE &&
                        tempPatient.ip_changed == false)
                {
                    uploadComplete = CheckPatientCompleted(tempPatient.unique_id, ref firstBadDsn, ref uploadCount, 
                                                            ref missCount, ref bulkRequest, lastfirstBadDsn);
                    if (tempPatient.uploadComplete == false)
                    {
                        tempPatient.uploadComplete = uploadComplete;
                        tempPatient.uploadingActive = true;
                    }
                    else
                    {
                        if (missCount < MIN_MISSING_COUNT_REQ)
                        {
                            uploadComplete = true;
                        }
                    }

                    curIndex = tempPatient.data_sequence_number;
                    curUploaded++;
                    if (firstBadDsn != lastfirstBadDsn &&
                        lastfirstBadDsn < tempPatient.data_sequence_number)
                    {
                        lastfirstBadDsn = firstBadDsn;
                        curUploaded = 0;
                    }
                    else if (curUploaded > (MAX_LIMITED_THREADS-2))
                    {
                        // MAX_LIMITED_THREADS - 2 equals 3, giving the same four-pass rule as the
                        // primary worker before the start is raised by one.
                        lastfirstBadDsn++;
                        curUploaded = 0;
                    }

                    if (uploadComplete == false)
                    {
                        isSomethingDetected = true;
                    }

                    // The walk runs only while the patient is not perm, so it stops once this
                    // patient becomes the perm one.
                    while (stopAllThreads == false &&
                        isConnectionError == false && 
                            tempPatient.IS_PATIENT_PERM == false &&
                            tempPatient.isSerial == false && tempPatient.status == Patient.STATUS_ACTIVE &&
                            (firstBadDsn <= curIndex) &&
                            uploadComplete == false && tempPatient.ip_changed == false)
                    {
                        rawData = this.fileHandling.ReadPatientData(
                                                tempPatient.data_file_handle, curIndex,
                                                PatientFileHandling.NORMAL_DATA_PACKET);
                        check = this.fileHandling.CheckForErrors(rawData);
                        if (check == 0 && tempPatient.data_sequence_number - curIndex < 16377)
                        {
                            if (bulkRequest)
                            {
                                curIndex -= 10;
                                if (curIndex % 2 == 1)
                                    curIndex++;
                            }
                            if (curIndex < 0)
                                curIndex = 0;
                            if (requestClient.StartClient(curIndex, bulkRequest) == false)
                            {
                                isConnectionError = true;
                            }
                        }
                        curIndex--;
                    }

                    if (stopAllThreads == false && tempPatient != null &&
                        tempPatient.status == Patient.STATUS_ACTIVE &&
                        tempPatient.ip_changed == false)
                    {
                        uploadComplete = CheckPatientCompleted(tempPatient.unique_id, ref firstBadDsn, ref uploadCount,
                                                                ref bulkRequest, lastfirstBadDsn);
                        if (tempPatient.uploadComplete == false)
                        {
                            tempPatient.uploadComplete = uploadComplete;
                            tempPatient.uploadingActive = true;
                        }
                    }
                    errorCount++;
                    if (isConnectionError || errorCount >= 3 ||
                            uploadComplete == true || stopAllThreads == true || tempPatient == null ||
                            tempPatient.status != Patient.STATUS_ACTIVE ||
                            tempPatient.ip_changed == true ||
                            tempPatient.IS_PATIENT_PERM == true)
                    {
                        if (isConnectionError == true)
                        {
                            // Recorded under the id string from this worker's row; the insert is
                            // retried every second while the list is full.
                            while (InsertConnectionError(new String(_patientHistorySelected[selectorIndex])) == false)
                            {
                                Thread.Sleep(1000);
                            }
                        }
                        if (tempPatient != null)
                        {
                            tempPatient.uploadingActive = false;
                        }
                        if (isConnectionError || uploadComplete == true ||
                            tempPatient.IS_PATIENT_PERM == true)
                        {
                            tempPatient = null;
                        }
                        if (tempPatient == null && requestClient != null)
                        {
                            requestClient.Shutdown();
                        }
                        
                        if (isSomethingDetected == true)
                        {
                            Thread.Sleep(5000);
                        }
                    }
                }
            }
            if (requestClient != null)
            {
                requestClient.Shutdown();
                requestClient.Dispose();
            }
        }


        /// <summary>
        /// Works on one patient given as a char[] id until that slot stops being active or
        /// stopAllThreads is set. Each pass, about every 900 ms, it reconnects when needed, runs
        /// the lastFirstBadDsn form of the completeness check with the same four-pass rule as the
        /// limited workers, and requests missing records from the newest down. A perm patient also
        /// gets its newest record requested when no packet came for over 1030 ms.
        /// </summary>
        public void StartRequestingSecondaryHistory(Object unique_id_obj)
        {
            char[] unique_id = new char[4];
            int curUploaded = 0;
            Patient tempPatient = null;
            byte[] rawData = null;
            int uploadCount = 0;
            bool uploadComplete;
            bool bulkRequest = false;
            int firstBadDsn = 0;
            int check = 0;
            int curIndex = 0;
            int lastfirstBadDsn = 0;
            HistoryClient requestClient = new HistoryClient(this);
            unique_id = unique_id_obj as char[];
            tempPatient = GetPatientById(unique_id);
            while (stopAllThreads == false && tempPatient != null &&
                    tempPatient.status == Patient.STATUS_ACTIVE)
            {
                Thread.Sleep(900);
                if (tempPatient == null || tempPatient.status != Patient.STATUS_ACTIVE ||
                        tempPatient.ip_changed == true || requestClient.IsClientSet() == false)
                {
                    tempPatient = GetPatientById(unique_id);
                    requestClient.Reset();
                    patientPermChange = false;
                    if (tempPatient != null && tempPatient.isSerial == false)
                    {
                        requestClient.SetPatient(tempPatient.ip_address, 2006);
                        tempPatient.ip_changed = false;
                    }
                }
                if (stopAllThreads == false && tempPatient != null &&
                        tempPatient.status == Patient.STATUS_ACTIVE &&
                        tempPatient.ip_changed == false)
                {
                    // The first missing number from lastfirstBadDsn on comes back in firstBadDsn
                    // and bounds the walk.
                    uploadComplete = CheckPatientCompleted(tempPatient.unique_id, ref firstBadDsn, ref uploadCount, ref bulkRequest, lastfirstBadDsn);
                    tempPatient.uploadComplete = uploadComplete;

                    curIndex = tempPatient.data_sequence_number;
                    curUploaded++;
                    if (firstBadDsn != lastfirstBadDsn &&
                        lastfirstBadDsn < tempPatient.data_sequence_number)
                    {
                        lastfirstBadDsn = firstBadDsn;
                        curUploaded = 0;
                    }
                    else if (curUploaded > 3)
                    {
                        lastfirstBadDsn++;
                        curUploaded = 0;
                    }
                    while (stopAllThreads == false &&
                            tempPatient.isSerial == false && tempPatient.status == Patient.STATUS_ACTIVE &&
                            (firstBadDsn <= curIndex) &&
                            uploadComplete == false && tempPatient.ip_changed == false)
                    {
                        rawData = this.fileHandling.ReadPatientData(
                                                tempPatient.data_file_handle, curIndex,
                                                PatientFileHandling.NORMAL_DATA_PACKET);
                        check = this.fileHandling.CheckForErrors(rawData);
                        if (check == 0 && tempPatient.data_sequence_number - curIndex < 16377)
                        {
                            if (bulkRequest)
                            {
                                curIndex -= 10;
                                if (curIndex % 2 == 1)
                                    curIndex++;
                            }
                            else if (tempPatient.IS_PATIENT_PERM == true && CheckPatientOutdated(tempPatient))
                            {
                                requestClient.StartClient(tempPatient.data_sequence_number, bulkRequest);
                                Console.WriteLine("Outdated DSN");
                            }
                            if (curIndex < 0)
                                curIndex = 0;
                            requestClient.StartClient(curIndex, bulkRequest);
                        }
                        curIndex--;
                    }
                    // After the walk a perm patient that is outdated also gets its newest record
                    // requested.
                    if (tempPatient.IS_PATIENT_PERM == true && CheckPatientOutdated(tempPatient))
                    {
                        requestClient.StartClient(tempPatient.data_sequence_number, false);
                        Console.WriteLine("Outdated DSN");
                    }
                    // The client is shut down at the end of every pass, not only when the loop
                    // ends.
                    if (requestClient != null)
                        requestClient.Shutdown();
                }
            }
            if (requestClient != null)
            {
                requestClient.Shutdown();
                requestClient.Dispose();
            }
        }

        /// <summary>
        /// Performs the same steps as StartRequestingSecondaryHistory.
        /// </summary>
        public void __StartRequestingSecondaryHistory(Object unique_id_obj)
        {
            char[] unique_id = new char[4];
            int curUploaded = 0;
            Patient tempPatient = null;
            byte[] rawData = null;
            int uploadCount = 0;
            bool uploadComplete;
            bool bulkRequest = false;
            int firstBadDsn = 0;
            int check = 0;
            int curIndex = 0;
            int lastfirstBadDsn = 0;
            HistoryClient requestClient = new HistoryClient(this);
            unique_id = unique_id_obj as char[];
            tempPatient = GetPatientById(unique_id);
            while (stopAllThreads == false && tempPatient != null &&
                    tempPatient.status == Patient.STATUS_ACTIVE)
            {
                Thread.Sleep(900);
                if (tempPatient == null || tempPatient.status != Patient.STATUS_ACTIVE ||
                       tempPatient.ip_changed == true || requestClient.IsClientSet() == false)
                {
                    tempPatient = GetPatientById(unique_id);
                    requestClient.Reset();
                    patientPermChange = false;
                    if (tempPatient != null && tempPatient.isSerial == false)
                    {
                        requestClient.SetPatient(tempPatient.ip_address, 2006);
                        tempPatient.ip_changed = false;
                    }
                }
                if (stopAllThreads == false && tempPatient != null &&
                        tempPatient.status == Patient.STATUS_ACTIVE &&
                        tempPatient.ip_changed == false)
                {
                    uploadComplete = CheckPatientCompleted(tempPatient.unique_id, ref firstBadDsn, ref uploadCount, ref bulkRequest, lastfirstBadDsn);
                    tempPatient.uploadComplete = uploadComplete;

                    curIndex = tempPatient.data_sequence_number;
                    curUploaded++;
                    if (firstBadDsn != lastfirstBadDsn &&
                        lastfirstBadDsn < tempPatient.data_sequence_number)
                    {
                        lastfirstBadDsn = firstBadDsn;
                        curUploaded = 0;
                    } 
                    else if (curUploaded > 3)
                    {
                        lastfirstBadDsn++;
                        curUploaded = 0;
                    }
                    while (stopAllThreads == false &&
                            tempPatient.isSerial == false && tempPatient.status == Patient.STATUS_ACTIVE &&
                            (firstBadDsn <= curIndex) &&
                            uploadComplete == false && tempPatient.ip_changed == false)
                    {
                            rawData = this.fileHandling.ReadPatientData(
                                                    tempPatient.data_file_handle, curIndex,
                                                    PatientFileHandling.NORMAL_DATA_PACKET);
                            check = this.fileHandling.CheckForErrors(rawData);
                            if (check == 0 && tempPatient.data_sequence_number - curIndex < 16377)
                            {
                                if (bulkRequest)
                                {
                                    curIndex -= 10;
                                    if (curIndex % 2 == 1)
                                        curIndex++;
                                    }
                                else if (tempPatient.IS_PATIENT_PERM == true && CheckPatientOutdated(tempPatient))
                                {
                                    requestClient.StartClient(tempPatient.data_sequence_number, bulkRequest);
                                    Console.WriteLine("Outdated DSN");
                                }
                                if (curIndex < 0)
                                    curIndex = 0;
                                requestClient.StartClient(curIndex, bulkRequest);
                        }
                        curIndex--;
                    }
                    if (tempPatient.IS_PATIENT_PERM == true && CheckPatientOutdated(tempPatient))
                    {
                        requestClient.StartClient(tempPatient.data_sequence_number, false);
                        Console.WriteLine("Outdated DSN");
                    }
                    if (requestClient != null)
                        requestClient.Shutdown();
                }
            }
            if (requestClient != null)
            {
                requestClient.Shutdown();
                requestClient.Dispose();
            }
        }

        /// <summary>
        /// Makes one pass, not a loop, over the patient read from GetPatientPerm: it clamps
        /// first_bad_block to the last 16370 numbers, walks down from the newest record, counts
        /// records CheckForErrors reports as nonzero and asks the file server through
        /// _fileUdpClient to resend the others. The pass ends early when patientPermChange is set
        /// or the patient changes state.
        /// </summary>
        public void _StartRequestingSecondaryHistory(Object unique_id_obj)
        {
            char[] unique_id = new char[4];
            int uploadCount = 0;
            int curIndex;
            int check = 0;
            int missCount = 0;
            Patient tempPatient = null;
            byte[] rawData = null;

            // tempPatient is still null here, so the perm patient is always read.
            if (patientPermChange == true || tempPatient == null)
            {
                tempPatient = GetPatientPerm();
                patientPermChange = false;
            }
            if (tempPatient != null && tempPatient.data_sequence_number - tempPatient.first_bad_block > MAX_CONTINUIOUS_DSN)
            {
                // With 20000 as the newest number and first_bad_block at 1000, first_bad_block
                // becomes 3630.
                tempPatient.first_bad_block = tempPatient.data_sequence_number - MAX_CONTINUIOUS_DSN;
            }
            if (tempPatient != null)
            {
                tempPatient.first_bad_block = GetFirstBadBlock(unique_id);
                missCount = tempPatient.first_bad_block;
            }
            else
            {
                missCount = 0;
            }

            if (tempPatient != null)
            {
                // A NullReferenceException, for example from _fileUdpClient, which is null in
                // LIMITED_HIGH, ends the pass without a message.
                try
                {
                    for (curIndex = tempPatient.data_sequence_number;
                            patientPermChange == false && stopAllThreads == false && tempPatient != null &&
                                   tempPatient.IS_PATIENT_PERM == false &&
                                   curIndex >= tempPatient.first_bad_block &&
                                   (tempPatient.data_sequence_number - curIndex) < MAX_CONTINUIOUS_DSN &&
                                   tempPatient.status == Patient.STATUS_ACTIVE &&
                                   tempPatient.isSerial == false;
                            curIndex--)
                    {
                        rawData = this.fileHandling.ReadPatientData(
                                                tempPatient.data_file_handle, curIndex, 
                                                PatientFileHandling.NORMAL_DATA_PACKET);
                        check = this.fileHandling.CheckForErrors(rawData);
                        if (check != 0)
                        {
                            missCount += 1;
                        }
                        else
                        {
                            if (tempPatient.data_sequence_number - curIndex < 16377)
                                _fileUdpClient.RequestHistoryPacketFromHub(
                                                        tempPatient.unique_id, curIndex);
                        }
                        if (tempPatient.data_sequence_number > 0)
                        {
                            // missCount starts at first_bad_block and grows by one per present
                            // record, and uploadCount is that total times 100 over the newest
                            // number in integer arithmetic: 250 and a newest number of 1000 give
                            // 25. uploadPercent is only ever raised by this loop.
                            uploadCount = missCount * 100 / tempPatient.data_sequence_number;
                        }
                        if (tempPatient.uploadPercent < uploadCount)
                        {
                            tempPatient.uploadPercent = uploadCount;
                        }
                        
                    }
                }
                catch(NullReferenceException)
                {
                }
            }
        }

        /// <summary>
        /// Per-patient worker started by InstertHistoryHandler in TEST. Every 900 ms, while the
        /// patient is active and has a file_ip_address, it walks down from the newest record and
        /// asks _fileUdpClient to resend each missing one to that address. tempPatient is fetched
        /// once and never replaced, so the loop runs until stopAllThreads is set, idling while the
        /// slot is inactive.
        /// </summary>
        public void StartRequestingFileHistory(Object unique_id_obj)
        {
            char[] unique_id = unique_id_obj as char[];
            Patient tempPatient = null;
            byte[] rawData = null;
            int uploadCount = 0;
            int curIndex;
            bool uploadComplete;
            bool bulkRequest = false;
            int check = 0;
            int missCount = 0;
            _historyClient = new HistoryClient(this);
            tempPatient = GetPatientById(unique_id);

            while (stopAllThreads == false && tempPatient != null)
            {
                Thread.Sleep(900);
                if (stopAllThreads == false && tempPatient != null &&
                        tempPatient.file_ip_address != String.Empty &&
                        tempPatient.status == Patient.STATUS_ACTIVE)
                {
                    // The first missing number comes back in missCount and bounds the walk.
                    uploadComplete = CheckPatientCompleted(tempPatient.unique_id, ref missCount, ref uploadCount, ref bulkRequest);
                    tempPatient.uploadComplete = uploadComplete;

                    for (curIndex = tempPatient.data_sequence_number; 
                            tempPatient.isSerial == false && 
                            tempPatient.file_ip_address != String.Empty && 
                            tempPatient.status == Patient.STATUS_ACTIVE &&
                            (missCount <= curIndex) && 
                            uploadComplete == false; 
                            curIndex--)
                    {
                        
                        rawData = this.fileHandling.ReadPatientData(
                                                tempPatient.data_file_handle, curIndex, 
                                                PatientFileHandling.NORMAL_DATA_PACKET);
                        check = this.fileHandling.CheckForErrors(rawData);
                        // Records reported as 0 within 16377 of the newest are requested one by
                        // one; there is no bulk stepping here.
                        if (check == 0 && tempPatient.data_sequence_number - curIndex < 16377)
                        {
                            Console.WriteLine("File Bad {0}", curIndex);
                            _fileUdpClient.RequestHistoryPacket(tempPatient.unique_id, curIndex, tempPatient.file_ip_address);
                        }
                        // When no packet has come from the file address for over 4000 ms, the
                        // address is cleared; that ends the walk, and the outer check then idles
                        // until LoadPatientData stores an address again.
                        if (Environment.TickCount - tempPatient.lastFileUdpRecievemSec > 4000)
                        {
                            tempPatient.file_ip_address = String.Empty;
                        }
                    }
                }
            }
        }

        

        /// <summary>
        /// Like StartRequestingPrimaryHistory, but connects to the perm patient's file_ip_address
        /// and requests missing records without bulk stepping or an outdated check inside the walk.
        /// A patient without a file address is dropped and selection repeats every 900 ms.
        /// </summary>
        public void StartRequestingFileHistoryTcp()
        {
            Patient tempPatient = null;
            byte[] rawData = null;
            int uploadCount = 0;
            int curIndex;
            bool uploadComplete;
            bool bulkRequest = false;
            int check = 0;
            int missCount = 0;
            _historyClient = new HistoryClient(this);

            while (stopAllThreads == false)
            {
                Thread.Sleep(900);
                if (tempPatient == null || tempPatient.IS_PATIENT_PERM == false ||
                        tempPatient.status != Patient.STATUS_ACTIVE ||
                        tempPatient.ip_changed == true)
                {

                    tempPatient = GetPatientPerm();
                    _historyClient.Reset();
                    patientPermChange = false;
                    if (tempPatient != null && tempPatient.isSerial == false &&
                            tempPatient.file_ip_address != String.Empty)
                    {
                        _historyClient.SetPatient(tempPatient.file_ip_address, 2020);
                        tempPatient.ip_changed = false;
                    }
                    else
                    {
                        tempPatient = null;
                    }
                }
                if (stopAllThreads == false && tempPatient != null &&
                        tempPatient.status == Patient.STATUS_ACTIVE &&
                        tempPatient.ip_changed == false)
                {
                    uploadComplete = CheckPatientCompleted(tempPatient.unique_id, ref missCount, ref uploadCount, ref bulkRequest);
                    tempPatient.uploadComplete = uploadComplete;

                    for (curIndex = tempPatient.data_sequence_number;
                            tempPatient.IS_PATIENT_PERM == true &&
                            tempPatient.isSerial == false && tempPatient.status == Patient.STATUS_ACTIVE &&
                            (missCount <= curIndex) &&
                            uploadComplete == false && tempPatient.ip_changed == false; curIndex--)
                    {

                        rawData = this.fileHandling.ReadPatientData(
                                                tempPatient.data_file_handle, curIndex, 
                                                PatientFileHandling.NORMAL_DATA_PACKET);
                        check = this.fileHandling.CheckForErrors(rawData);
                        // Records reported as nonzero are logged as Good and not requested.
                        if (check == 0 && tempPatient.data_sequence_number - curIndex < 16377)
                        {
                            _historyClient.StartClient(curIndex, bulkRequest);
                        }
                        else
                        {
                            Console.WriteLine("Good {0}", curIndex);
                        }
                    }
                    if (CheckPatientOutdated(tempPatient))
                    {
                        _historyClient.StartClient(tempPatient.data_sequence_number, false);
                        Console.WriteLine("Outdated DSN");
                    }
                }
            }
        }
        /// <summary>
        /// Returns a new HistoryClientWsock for the patient's live address outside the HIGH
        /// edition, or null in HIGH or when the address is null.
        /// </summary>
        private HistoryClientWsock CreateHistoryClientWsock(Patient tempPatient)
        {
            HistoryClientWsock _wsockHistory = null;
            if (_wsockHistory == null && _info._edition != MivarelConfig.HIGH && 
                tempPatient.ip_address != null)
            {
                if (_wsockHistory == null)
                {
                    _wsockHistory = new HistoryClientWsock(tempPatient.ip_address, 2006, true, null, null);
                }
            }
            return _wsockHistory;
        }

        /// <summary>
        /// True when more than 1030 ms have passed since the last live packet: with TickCount at
        /// 50000 and the last packet at 48900 the gap is 1100, so the patient counts as outdated
        /// and the workers ask for the newest record.
        /// </summary>
        private bool CheckPatientOutdated(Patient tempPatient)
        {
            long udpDiff = Environment.TickCount - tempPatient.lastUdpReceivemSec;
            if (udpDiff > 1030)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same 1030 ms rule applied to a dongle's lastUdpReceivemSec.
        /// </summary>
        private bool CheckDongleOutdated(Dongle tempDongle)
        {
            long udpDiff = Environment.TickCount - tempDongle.lastUdpReceivemSec;
            if (udpDiff > 1030)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Asks the given client for the record after the newest one when the patient is outdated
        /// by the same 1030 ms rule.
        /// </summary>
        private void CheckPatientOutdatedWsock(HistoryClientWsock client, Patient tempPatient)
        {
            long udpDiff = Environment.TickCount - tempPatient.lastUdpReceivemSec;
            if (udpDiff > 1030)
            {
                client.RequestHistoryPacket(tempPatient.data_sequence_number + 1);
            }
        }

        public void ParseHistoryPacket(byte[] tcpData)
        {
        }

        /// <summary>
        /// Runs on sendCommandThread about once a second. Each pending command in an active
        /// patient's or dongle's sendCommands is retried through the shared commandClient; for
        /// patients, a command whose AddRetry result is not 1 is listed by device id in a message,
        /// unless its type is 11. The message is shown after the sweep.
        /// </summary>
        public void SendPatientCommands()
        {
            string connectionErrorMessage;
            bool messageBoxShowed = false;
            while (stopAllThreads == false)
            {
                connectionErrorMessage = "The following patient commands were not sent: \n";
                messageBoxShowed = false;
                for (int i = 0; stopAllThreads == false && i < MAX_PATIENTS; i++)
                {
                    if (patientRecords[i].status == Patient.STATUS_ACTIVE)
                    {
                        for (int j = 0; j < patientRecords[i].sendCommands.Length; j++)
                        {
                            // Only slots where CanAddCommand is false are handled; AddRetry is
                            // called once per sweep on each of them, and a result of 1 sends the
                            // buffer again.
                            if (patientRecords[i].sendCommands[j].CanAddCommand() == false)
                            {
                                if (patientRecords[i].sendCommands[j].AddRetry() == 1)
                                {
                                    // Serial patients take part in the retry count but nothing is
                                    // sent for them.
                                    if (patientRecords[i].isSerial == false)
                                    {
                                        commandClient.SendCommandPacket(
                                                patientRecords[i].sendCommands[j].COMMAND_BUFFER, 
                                                patientRecords[i].ip_address, 2004);
                                    }
                                }
                                else if (patientRecords[i].sendCommands[j].GetCommandType() != 11)
                                {
                                    connectionErrorMessage += "Device ID: " + patientRecords[i].device_id[0] +
                                                                                patientRecords[i].device_id[1] + '\n';
                                    messageBoxShowed = true;
                                }
                            }
                        }
                    }
                }
                for (int i = 0; stopAllThreads == false && i < MAX_PATIENTS; i++)
                {
                    if (dongleRecords[i].status == Dongle.STATUS_ACTIVE)
                    {
                        for (int j = 0; j < dongleRecords[i].sendCommands.Length; j++)
                        {
                            // For dongles the && keeps AddRetry from being called on slots where
                            // CanAddCommand is true, and a result other than 1 is not reported.
                            if (dongleRecords[i].sendCommands[j].CanAddCommand() == false &&
                                    dongleRecords[i].sendCommands[j].AddRetry() == 1)
                            {
                                commandClient.SendCommandPacket(
                                        dongleRecords[i].sendCommands[j].COMMAND_BUFFER, 
                                        dongleRecords[i].ip_address, 2015);
                            }
                        }
                    }
                }
                if (messageBoxShowed)
                {
                    // MessageBox.Show blocks this thread until the box is closed, so no command is
                    // resent while it is open.
                    System.Windows.Forms.MessageBox.Show(connectionErrorMessage);
                }
                if (stopAllThreads == false)
                {
                    Thread.Sleep(RallenorServer.SECOND_IN_MILLISECONDS);
                }
            }
        }
        /// <summary>
        /// For each slot, runs the stored records between the peak detector's last_dsn and
        /// first_bad_block through that detector. Once the detector holds a full set of peaks, HRV
        /// and HRC are computed from them and published to the record when it is near the newest
        /// data. New HRC and HRV objects are made on every call.
        /// </summary>
        private void ProcessHrCalculations()
        {
            HRC hrc = new HRC();
            HRV hrv = new HRV(4);
            HRVPoint hrvPoint;
            Patient tempPatient;
            byte[] rawData = null;
            bool isPatientCompleted;
            int i = 0;
            int uploadCount = 0;
            bool bulkRequest = false;
            double hrcValue = 0;
            // The same three buffers are reused for every record of every slot; ExtractWaveforms
            // fills them before each Process call.
            int[] sPo2Wavform = new int[400 - 170];
            int[] pulWavform = new int[10];
            int[] respWavform = new int[75]; 
            for (i = 0; i < MAX_PATIENTS; i++)
            {
                hrcValue = 0;
                isPatientCompleted = true;
                tempPatient = patientRecords[i];
                // first_bad_block moves on to the first record still missing from the file, so
                // both calculations run up to it.
                CheckPatientCompleted(tempPatient.unique_id, ref tempPatient.first_bad_block, ref uploadCount,
                                        ref bulkRequest, tempPatient.first_bad_block);
                // The status check means inactive slots do no work, although the completeness
                // check above still runs for them and returns without changing first_bad_block.
                for (int j = tempPatient.peakDetector.last_dsn;
                        j < tempPatient.first_bad_block &&
                        tempPatient.status == Patient.STATUS_ACTIVE && isPatientCompleted == true; j++)
                {
                    try
                    {
                        
                        rawData = this.fileHandling.ReadPatientData(
                                                tempPatient.data_file_handle, j,
                                                PatientFileHandling.NORMAL_DATA_PACKET);
                        // Only records reported as 1 are used; 0 and any other value are skipped.
                        if (this.fileHandling.CheckForErrors(rawData) == 1)
                        {
                            rallenorAdaptor.ExtractWaveforms(sPo2Wavform, pulWavform, respWavform, rawData);
                            tempPatient.peakDetector.Process(sPo2Wavform, j);
                            // hrvProcessedIndex is one ring for all patients, so entries from
                            // different slots interleave.
                            hrvProcessedIndex[hrvIndexCounter] = j;
                            hrvIndexCounter = (hrvIndexCounter + 1) % Patient.FULL_DATA_AMOUNT;
                            if (tempPatient.peakDetector.IsPeakFull())
                            {
                                hrvPoint = hrv.ComputeHRV(tempPatient.peakDetector.GetPeaks());
                                hrcValue = hrc.ComputeHrc(tempPatient.peakDetector.GetPeaks(), true);
                                // Values are published only when the detector is within MAX_LSI of
                                // the newest record, so catching up through old history doesn't
                                // overwrite live values: newest 5000 with last_dsn 4995 publishes,
                                // last_dsn 4000 doesn't.
                                if (tempPatient.data_sequence_number - 
                                        tempPatient.peakDetector.last_dsn < MAX_LSI)
                                {
                                    patientRecords[i].hrv_hf = (float)hrvPoint.HF;
                                    patientRecords[i].hrv_lf = (float)hrvPoint.LF;
                                    patientRecords[i].hrc = (float)hrcValue;
                                }
                            }
                        }
                    }
                    catch 
                    {
                        // An exception costs only the current record; the walk continues with the
                        // next one.
                        Console.Error.WriteLine("Error with 2");
                    }
                }
            }
        }

        /// <summary>
        /// For each slot, rebuilds a window of up to MAX_PEAK_BIN_SIZE records per vital sign
        /// ending at lsiVars.DSN, then slides it forward over stored records up to first_bad_block.
        /// Once the scan is at least MAX_LSI records past lsiVars.DSN with a full window, the
        /// values go to lsiVars and through employMLP, and the resulting confidence bounds are
        /// packed into the record and written back to the file at that position.
        /// </summary>
        private void ProcessLsiCalculations()
        {
            byte[] rawData = null;
            Patient tempPatient;
            Patient tempPatient2 = new Patient();

            int i = 0;
            double sysProb = 0;
            double sysConf = 0;
            for (i = 0; i < MAX_PATIENTS; i++)
            {
                // Each patient gets its own window.
                Queue<double> curSys = new Queue<double>(PatientPeakBin.MAX_PEAK_BIN_SIZE);
                Queue<double> curDia = new Queue<double>(PatientPeakBin.MAX_PEAK_BIN_SIZE);
                Queue<double> curMap = new Queue<double>(PatientPeakBin.MAX_PEAK_BIN_SIZE);
                Queue<double> curHr = new Queue<double>(PatientPeakBin.MAX_PEAK_BIN_SIZE);
                Queue<double> curSpo2 = new Queue<double>(PatientPeakBin.MAX_PEAK_BIN_SIZE);
                Queue<double> curRr = new Queue<double>(PatientPeakBin.MAX_PEAK_BIN_SIZE);
                Queue<double> curSi = new Queue<double>(PatientPeakBin.MAX_PEAK_BIN_SIZE);
                Queue<double> curPp = new Queue<double>(PatientPeakBin.MAX_PEAK_BIN_SIZE);
                sysProb = -1;
                sysConf = -1;
                tempPatient = patientRecords[i];
                // The window is prefilled only when lsiVars.DSN exceeds the window size, so inside
                // this branch the start is always positive and the ternary's 0 branch is not
                // taken.
                if (tempPatient.lsiVars.DSN - PatientPeakBin.MAX_PEAK_BIN_SIZE > 0)
                {
                    for (int j = (tempPatient.lsiVars.DSN - PatientPeakBin.MAX_PEAK_BIN_SIZE < 0 ? 
                            0 : tempPatient.lsiVars.DSN - PatientPeakBin.MAX_PEAK_BIN_SIZE);
                            j < tempPatient.lsiVars.DSN; j++)
                    {
                        rawData = this.fileHandling.ReadPatientData(
                                    tempPatient.data_file_handle, j,
                                    PatientFileHandling.NORMAL_DATA_PACKET);
                        // Missing records enqueue -1 in every queue so positions in all eight
                        // windows stay aligned with record numbers.
                        if (this.fileHandling.CheckForErrors(rawData) == 1)
                        {
                            rallenorAdaptor.extractPatient(rawData, ref tempPatient2, null);
                            curSys.Enqueue(tempPatient2.SYS_VAL);
                            curDia.Enqueue(tempPatient2.DIA_VAL);
                            curMap.Enqueue(tempPatient2.MAP_VAL);
                            curHr.Enqueue(tempPatient2.HR_VAL);
                            curSpo2.Enqueue(tempPatient2.SPO2_VAL);
                            curRr.Enqueue(tempPatient2.RR_VAL);
                            curSi.Enqueue(tempPatient2.SI_VAL);
                            curPp.Enqueue(tempPatient2.PP_VAL);
                        }
                        else
                        {
                            curSys.Enqueue(-1);
                            curDia.Enqueue(-1);
                            curMap.Enqueue(-1);
                            curHr.Enqueue(-1);
                            curSpo2.Enqueue(-1);
                            curRr.Enqueue(-1);
                            curSi.Enqueue(-1);
                            curPp.Enqueue(-1);
                        }
                    }
                }
                // The forward scan runs only for an active slot whose newest number is above the
                // window size.
                for (int j = tempPatient.lsiVars.DSN; j < tempPatient.first_bad_block &&
                        tempPatient.status == Patient.STATUS_ACTIVE && tempPatient.data_sequence_number > 
                        PatientPeakBin.MAX_PEAK_BIN_SIZE; j++)
                {
                    try
                    {

                        rawData = this.fileHandling.ReadPatientData(
                                                tempPatient.data_file_handle, j,
                                                PatientFileHandling.NORMAL_DATA_PACKET);
                        // Dequeuing before enqueuing keeps each window at MAX_PEAK_BIN_SIZE
                        // entries at most; it happens for missing records too, which then add -1.
                        if (curSys.Count >= PatientPeakBin.MAX_PEAK_BIN_SIZE)
                        {
                            curSys.Dequeue();
                            curDia.Dequeue();
                            curMap.Dequeue();
                            curHr.Dequeue();
                            curSpo2.Dequeue();
                            curRr.Dequeue();
                            curSi.Dequeue();
                            curPp.Dequeue();
                        }
                        if (this.fileHandling.CheckForErrors(rawData) == 1)
                        {
                            tempPatient2.ClearPatient();
                            rallenorAdaptor.extractPatient(rawData, ref tempPatient2, null);
                            curSys.Enqueue(tempPatient2.SYS_VAL);
                            curDia.Enqueue(tempPatient2.DIA_VAL);
                            curMap.Enqueue(tempPatient2.MAP_VAL);
                            curHr.Enqueue(tempPatient2.HR_VAL);
                            curSpo2.Enqueue(tempPatient2.SPO2_VAL);
                            curRr.Enqueue(tempPatient2.RR_VAL);
                            curSi.Enqueue(tempPatient2.SI_VAL);
                            curPp.Enqueue(tempPatient2.PP_VAL);
                            // sysProb and sysConf start at -1 for each slot and keep the last
                            // model result across later records, so once the model has run, every
                            // later stored record in the scan is written back with that result.
                            if (j - tempPatient.lsiVars.DSN >= MAX_LSI && curSys.Count >= PatientPeakBin.MAX_PEAK_BIN_SIZE )
                            {
                                double gcs = tempPatient2.GCS_VAL;
                                int posChange = j;
                                tempPatient.lsiVars.SetVars(curSys.ToArray(), curDia.ToArray(), curMap.ToArray(),
                                              curHr.ToArray(), curSpo2.ToArray(), curRr.ToArray(), curSi.ToArray(),
                                              curPp.ToArray(), gcs, posChange);
                                double[] input = tempPatient.lsiVars.VarToArrayFakeGcs(-1);
                                // employMLP reports its result through sysProb and sysConf, which
                                // stay at -1 until it is first called for this slot.
                                lsiCalculation.employMLP(input, input.Length, ref sysProb, ref sysConf);
                            }
                            
                            // Bounds are probability plus and minus confidence in percent,
                            // truncated to int: 0.5 and 0.25 give 75 and 25.
                            if (sysConf > -1)
                            {
                                tempPatient.lsi_prob = (int)((sysProb) * 100);
                                tempPatient.lsi_prob = -1;
                                tempPatient.lsi_conf_high = (int)((sysProb + sysConf) * 100);
                                tempPatient.lsi_conf_low = (int)((sysProb - sysConf) * 100);
                                // The record's values are packed into this record's bytes and
                                // written back at position j, so the file holds the LSI fields for
                                // that record.
                                rallenorAdaptor.PacketManualData(ref rawData, tempPatient);
                                this.fileHandling.WritePatientData(tempPatient.data_file_handle, rawData, j);
                            }
                            tempPatient.lsi_prob = -1;
                        }
                        else
                        {
                            curSys.Enqueue(-1);
                            curDia.Enqueue(-1);
                            curMap.Enqueue(-1);
                            curHr.Enqueue(-1);
                            curSpo2.Enqueue(-1);
                            curRr.Enqueue(-1);
                            curSi.Enqueue(-1);
                            curPp.Enqueue(-1);
                        }
                    }
                    catch 
                    {
                        Console.Error.WriteLine("Error with 3");
                    }
                }
            }
        }

        /// <summary>
        /// Runs on inactivePatientThread about once a second. It drops expired connection errors,
        /// moves active patients whose monitoring_period_end is more than 5 s past into
        /// STATUS_CLEARING, clears dongles more than 10 s past at once, raises Changed, then clears
        /// the marked patients. In TEST it also sends a hub broadcast through _fileUdpClient every
        /// fifth pass.
        /// </summary>
        public void RemoveInactivePatients()
        {
            int sinceLastHubBroadcast = 0;
            while (stopAllThreads == false)
            {
                CheckOutdatedConnectionErrors();
                bool sendUpdate = false;
                for (int i = 0; i < MAX_PATIENTS; i++)
                {
                    if (patientRecords[i].status == Patient.STATUS_ACTIVE)
                    {
                        DateTime currentTime = DateTime.Now;
                        // Ticks are 100 ns, so dividing by 10,000,000 gives whole seconds,
                        // truncated: a gap of 5.9 s gives 5, which is not over 5, so a record is
                        // marked only after 6 full seconds.
                        long timeDiff = (currentTime.Ticks - patientRecords[i].monitoring_period_end.Ticks) / 10000000;
                        if (timeDiff > 5)
                        {
                            patientRecords[i].status = Patient.STATUS_CLEARING;
                            sendUpdate = true;
                        }
                    }
                    if (dongleRecords[i].status == Dongle.STATUS_ACTIVE)
                    {
                        // Dongles get a 10 s limit and are cleared directly, without a clearing
                        // state or the Changed event.
                        long timeDiff = (DateTime.Now.Ticks - dongleRecords[i].monitoring_period_end.Ticks) / 10000000;
                        if (timeDiff > 10)
                        {
                            dongleRecords[i].ClearDongle();
                        }
                    }
                    
                }
                // Changed is raised while the records are still in STATUS_CLEARING and hold their
                // data; they are cleared only afterwards.
                if (sendUpdate == true)
                {
                    OnChanged(EventArgs.Empty);
                }
                for (int i = 0; i < MAX_PATIENTS; i++)
                {
                    if (patientRecords[i].status == Patient.STATUS_CLEARING)
                    {
                        patientRecords[i].ClearPatient();
                    }
                }
                // sinceLastHubBroadcast counts passes, so with the 1 s sleep the broadcast goes
                // out about every 5 s.
                sinceLastHubBroadcast++;
                if (_info._edition == MivarelConfig.TEST && sinceLastHubBroadcast >= 5)
                {
                    sinceLastHubBroadcast = 0;
                    _fileUdpClient.SendHubBroadcast();
                }
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Sets stopAllThreads, spins on TickCount for up to 1000 ms while the main threads are
        /// still alive, then joins every thread without a timeout. The spin keeps a core busy; each
        /// join blocks until that loop reaches its flag check, which can take a full sleep, such as
        /// the 5 s in PatientProcesses, or longer if the thread is blocked in a call.
        /// </summary>
        public void DestroyThreads()
        {
            int timeStart = Environment.TickCount;
            int timeCurrent = Environment.TickCount;
            stopAllThreads = true;
            while (((sendCommandThread != null && sendCommandThread.IsAlive == true) ||
                    (patientProcessThread != null && patientProcessThread.IsAlive == true) ||
                    (inactivePatientThread != null && inactivePatientThread.IsAlive == true) ||
                    (historyProcessUdpThread != null && historyProcessUdpThread.IsAlive == true) ||
                    (historyDongleProcessThread != null && historyDongleProcessThread.IsAlive == true) ||
                    (historyProcessThread != null && historyProcessThread.IsAlive == true)) &&
                    (timeCurrent - timeStart < 1000))
            {
                timeCurrent = Environment.TickCount;
            }
            if (historyProcessThread != null)
            {
                historyProcessThread.Join();
            }
            if (historyDongleProcessThread != null)
            {
                historyDongleProcessThread.Join();
            }
            if (historyProcessUdpThread != null)
            {
                historyProcessUdpThread.Join();
            }
            if (sendCommandThread != null)
            {
                sendCommandThread.Join();
            }
            if (patientProcessThread != null)
            {
                patientProcessThread.Join();
            }
            if (inactivePatientThread != null)
            {
                inactivePatientThread.Join();
            }
            if (historyFileThread != null)
            {
                historyFileThread.Join();
            }
            // historyThreads holds the per-patient file workers, which also stop only on the flag.
            for (int i = 0; i < historyThreads.Length; i++)
            {
                if (historyThreads[i] != null)
                {
                    historyThreads[i].Join();
                }
            }
            for (int i = 0; i < historyLimitedThreads.Length; i++)
            {
                if (historyLimitedThreads[i] != null)
                {
                    historyLimitedThreads[i].Join();
                }
            }

        }

        /// <summary>
        /// Serves a file record to a request: bytes 2 to 5 are the patient id, one char per byte,
        /// and bytes 6 to 8 a big-endian record number, so 0x00 0x10 0x00 asks for 4096. Only the
        /// perm patient's records are served; anything else, including a request shorter than nine
        /// bytes, yields an empty array.
        /// </summary>
        public byte[] GetFileResponse(byte[] rawData)
        {
            char[] unique_id = new char[4];
            Patient tempPatient;
            if (rawData == null || rawData.Length < 9)
            {
                return new byte[0];
            }
            Array.Copy(rawData, 2, unique_id, 0, 4);
            int fileIndex = (rawData[6] << 16) + (rawData[7] << 8) + (rawData[8]);
            tempPatient = GetPatientById(unique_id);
            // The range includes data_sequence_number itself, from 0 up.
            if (tempPatient != null && tempPatient.IS_PATIENT_PERM &&
                    fileIndex >= 0 && fileIndex <= tempPatient.data_sequence_number)
            {
                Console.WriteLine("Sending File {0}", fileIndex);
                return fileHandling.ReadPatientData(tempPatient.data_file_handle, fileIndex, PatientFileHandling.NORMAL_DATA_PACKET);
            }
            return new byte[0];
        }

        /// <summary>
        /// Replays manual data from records 0 up to the one before data_sequence_number in
        /// ascending order, skipping records CheckForErrors doesn't report as 1, so the newest
        /// stored record is applied last.
        /// </summary>
        private void LoadExistingLsi(Patient patient)
        {
            byte[] rawData = null;
            for (int i = 0; i < patient.data_sequence_number; i++)
            {
                rawData = this.fileHandling.ReadPatientData(
                                            patient.data_file_handle, i,
                                            PatientFileHandling.NORMAL_DATA_PACKET);
                if (this.fileHandling.CheckForErrors(rawData) == 1)
                {
                    rallenorAdaptor.ExtractManualData(ref rawData, ref patient);
                }
            }
        }

        /// <summary>
        /// Walks backwards so RemoveAt doesn't shift entries still to be checked; with the 30000 ms
        /// timeout, an entry added at tick 10000 is removed on the first call after tick 40000. Any
        /// exception is swallowed.
        /// </summary>
        private void CheckOutdatedConnectionErrors()
        {
            lock (_connectionTimouts) try
            {
                for (int i = _connectionTimouts.Count - 1; i >= 0; i--)
                {
                    if (Environment.TickCount - _connectionTimouts[i]._timestamp > CONNECTION_ERROR_TIMEOUT_MSEC)
                    {
                        _connectionTimouts.RemoveAt(i);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// True when the id string is in the list, whatever its age; callers prune expired entries
        /// first.
        /// </summary>
        private bool CheckForConnectionError(string uniqueIdInsert)
        {
            bool isErrorFound = false;
            lock (_connectionTimouts) try
            {
                for (int i = _connectionTimouts.Count - 1; i >= 0 && isErrorFound == false; i--)
                {
                    if (String.Compare(_connectionTimouts[i]._uniqueId, uniqueIdInsert) == 0)
                    {
                        isErrorFound = true;
                    }
                }
            }
            catch
            {
            }
            return isErrorFound;
        }

        /// <summary>
        /// Returns true when the id is already listed, without refreshing its timestamp, or was
        /// just added; false only when the list holds its initial capacity of twenty entries, which
        /// the Count check keeps from growing. Callers spin on false until
        /// CheckOutdatedConnectionErrors frees an entry.
        /// </summary>
        private bool InsertConnectionError(string uniqueIdInsert)
        {
            bool isInserted = false;
            lock (_connectionTimouts) try
            {
                for (int i = _connectionTimouts.Count - 1; i >= 0 && isInserted == false; i--)
                {
                    if (String.Compare(_connectionTimouts[i]._uniqueId, uniqueIdInsert) == 0)
                    {
                        isInserted = true;
                    }
                }
                if (!isInserted && _connectionTimouts.Count < _connectionTimouts.Capacity)
                {
                    _connectionTimouts.Add(new PatientConnectionError(uniqueIdInsert, Environment.TickCount));
                    isInserted = true;
                }
            }
            catch
            {
            }
            return isInserted;
        }

        /// <summary>
        /// Raises Changed with this instance as sender; without subscribers nothing happens.
        /// Handlers run on the calling thread, here inactivePatientThread.
        /// </summary>
        protected virtual void OnChanged(EventArgs e)
        {
            if (Changed != null)
            {
                Changed(this, e);
            }
        }

        /// <summary>
        /// Compares the first four chars of two ids; both arrays must hold at least four chars.
        /// </summary>
        public static bool CompareUniqueId(char[] unique_id, char[] unique_id_compare)
        {
            return (unique_id[0] == unique_id_compare[0] &&
                    unique_id[1] == unique_id_compare[1] &&
                    unique_id[2] == unique_id_compare[2] &&
                    unique_id[3] == unique_id_compare[3]);
        }
    }
}
