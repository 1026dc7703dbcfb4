// Stand-in for a bedside monitor, a device that cannot be had here. It speaks the monitor's side
// of the station's wire formats: one 512-byte record a second to <station>:2001, the station's
// 20-byte commands on UDP 2004 (acknowledged in byte 474 of the next record), and its stored
// records on TCP 2006 for the station's 8-byte history requests. Every byte is computed from the
// values it is given.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace MonitorStandIn
{
    /// <summary>
    /// Builds each 512-byte record from its public fields and from computed ECG and waveform
    /// samples, not from any measurement. The base class calls MakeRecord in sequence-number order,
    /// so the beat state (_sample, _nextBeat, _beat) carries from one record to the next. Apply
    /// checks the frame and checksum, keeps each accepted command, and updates the fields it names
    /// under the shared lock. It also queues the command's code, which later records report in up
    /// to five slots, every second byte from 474 to 482. A pending _lsi value appears in one record
    /// only.
    /// </summary>
    public class BedsideMonitor : StandInDevice
    {
        public const int RECORD_SIZE = 512;
        public const int SAMPLES = 230;

        public string UniqueId;
        public string DeviceId = "01";
        public string MedicalId = "????????";
        public int Hr = 75, Spo2 = 97, Sys = 120, Dia = 80, Rr = 16, Etco2 = 35;
        public double Temp = 98.6;
        public int GcsE = 4, GcsV = 5, GcsM = 6, Radial = 3;
        /// <summary>Beat-to-beat variation in ECG samples: the interval alternates +/- this.</summary>
        public int HrVariation;
        public int Battery = 90, BpAuto, BpMode = 1, BpInterval = 15, EcgScale, HrSource = 1, Gain, Filter, FilterEcg = 1;
        /// <summary>HR low yellow/red, high yellow/red; SBP x4; DBP x4; SpO2 yellow, red (bytes 497-510).</summary>
        public byte[] Limits = { 50, 40, 120, 150, 90, 80, 160, 180, 50, 40, 90, 110, 90, 85 };
        public bool TakingReading;
        public List<byte[]> Commands = new List<byte[]>();

        private Queue<byte> _acks = new Queue<byte>();
        private int _indicator, _lsi = 255;
        private long _nextBeat = 100, _sample;
        private int _beat;

        public BedsideMonitor(string uniqueId)
        {
            UniqueId = uniqueId;
        }

        protected override string Name
        {
            get { return UniqueId; }
        }

        protected override byte[] MakeRecord(int dsn)
        {
            byte[] r = new byte[RECORD_SIZE];
            Encoding.ASCII.GetBytes(DeviceId.PadRight(2).Substring(0, 2), 0, 2, r, 1);
            Encoding.ASCII.GetBytes(UniqueId, 0, 4, r, 3);
            Encoding.ASCII.GetBytes(MedicalId.PadRight(8, '?').Substring(0, 8), 0, 8, r, 7);
            r[15] = (byte)(dsn >> 16); r[16] = (byte)(dsn >> 8); r[17] = (byte)dsn;
            r[18] = (byte)Battery; r[19] = (byte)EcgScale; r[20] = (byte)BpAuto; r[21] = (byte)BpMode;
            r[23] = (byte)HrSource; r[24] = (byte)FilterEcg; r[25] = (byte)BpInterval; r[26] = (byte)BpInterval;
            r[27] = (byte)Spo2; r[28] = (byte)Hr;
            r[30] = (byte)(Sys - Dia); r[31] = (byte)Dia; r[32] = 1;
            r[33] = (byte)_indicator; r[34] = (byte)(TakingReading ? 1 : 0);
            for (int i = 0; i < 10; i++)
            {
                r[35 + i] = (byte)(128 + 100 * Math.Sin(2 * Math.PI * Rr / 60.0 * (dsn + i / 10.0)));
            }
            int[] ecg = new int[SAMPLES];
            for (int i = 0; i < SAMPLES; i++, _sample++)
            {
                if (_sample == _nextBeat + 8)
                {
                    _nextBeat += 230 * 60 / Math.Max(Hr, 1) + (_beat++ % 2 == 0 ? HrVariation : -HrVariation);
                }
                long d = Math.Abs(_sample - _nextBeat);
                ecg[i] = 2048 + (d < 8 ? (int)(800 * (8 - d) / 8) : 0);
            }
            for (int i = 0, j = 45; i < SAMPLES; i += 2, j += 3)
            {
                r[j] = (byte)(ecg[i] >> 4);
                r[j + 1] = (byte)(((ecg[i] & 15) << 4) | (ecg[i + 1] >> 8));
                r[j + 2] = (byte)ecg[i + 1];
            }
            for (int i = 0; i < 75; i++)
            {
                double phase = ((dsn + i / 75.0) * Hr / 60.0) % 1.0;
                r[391 + i] = (byte)(40 + 160 * Math.Exp(-Math.Pow((phase - 0.3) / 0.12, 2)));
            }
            r[466] = (byte)GcsE; r[467] = (byte)GcsV; r[468] = (byte)GcsM;
            r[469] = (byte)Radial;
            r[470] = (byte)Math.Round((Temp - 85) * 10);
            r[471] = (byte)Rr; r[472] = (byte)Etco2;
            r[473] = (byte)_lsi;
            _lsi = 255;
            for (int slot = 474; slot <= 482 && _acks.Count > 0; slot += 2)
            {
                r[slot] = _acks.Dequeue();
            }
            r[484] = (byte)Gain; r[485] = (byte)Filter;
            for (int i = 0; i < 6; i++)
            {
                r[486 + 2 * i] = (byte)(0xFF - i);
            }
            Array.Copy(Limits, 0, r, 497, 14);
            r[511] = Checksum(r, 511);
            return r;
        }

        /// <summary>
        /// Applies a station command (20 bytes: FF, code, payload, checksum in byte 18); its code is
        /// acknowledged in the next record.
        /// </summary>
        public override bool Apply(byte[] c)
        {
            if (c.Length != 20 || c[0] != 0xFF || Checksum(c, 18) != c[18])
            {
                return false;
            }
            lock (_lock)
            {
                Commands.Add(c);
                switch (c[1])
                {
                    case 1: TakingReading = true; break;
                    case 2: TakingReading = false; break;
                    case 7:
                        DeviceId = Encoding.ASCII.GetString(c, 2, 2);
                        BpAuto = c[6]; BpInterval = c[7]; EcgScale = c[9]; HrSource = c[10];
                        BpMode = c[11]; Gain = c[12]; Filter = c[13]; FilterEcg = c[14];
                        break;
                    case 11: MedicalId = Encoding.ASCII.GetString(c, 2, 8); break;
                    case 12: _lsi = c[2]; break;
                    case 13: GcsE = c[2]; GcsV = c[3]; GcsM = c[4]; _indicator |= 0x02; break;
                    case 14: Radial = c[2]; _indicator |= 0x04; break;
                    case 15: Rr = c[2]; _indicator |= 0x10; break;
                    case 16: Temp = 85 + c[2] / 10.0; _indicator |= 0x08; break;
                    case 17: Etco2 = c[2]; _indicator |= 0x20; break;
                    case 19:
                        Limits[12] = c[2]; Limits[13] = c[3];
                        Array.Copy(c, 4, Limits, 0, 12);
                        break;
                }
                _acks.Enqueue(c[1]);
            }
            return true;
        }

        public void Start(IPEndPoint station, int firstDsn)
        {
            Start(station, firstDsn, 2004, 2006);
        }

        /// <summary>
        /// A request FF 00 dsn(3) sum FE 01|02 gets the record, or the ten records from it.
        /// </summary>
        protected override void Answer(NetworkStream stream, byte[] q)
        {
            int dsn = q[2] << 16 | q[3] << 8 | q[4];
            int count = q[7] == 2 ? 10 : 1;
            Console.WriteLine("{0} history request {1} x{2}", UniqueId, dsn, count);
            for (int i = dsn; i < dsn + count && i < Count && q[0] == 0xFF; i++)
            {
                stream.Write(Record(i), 0, RECORD_SIZE);
            }
        }
    }
}
