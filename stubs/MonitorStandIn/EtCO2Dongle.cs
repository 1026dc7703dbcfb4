// Stand-in for an EtCO2 dongle, a device that cannot be had here: one 32-byte record a second to
// <station>:2011 carrying "????" as patient id until the station's command 50 (UDP 2015) assigns
// one, and its stored records on TCP 2016 for the station's dongle history requests, 33 records
// to a block.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace MonitorStandIn
{
    public class EtCO2Dongle : StandInDevice
    {
        public const int RECORD_SIZE = 32;
        public const int BLOCK = 33;

        public int DongleId;
        public string PatientId = "????";
        public int Etco2 = 38, Rr = 14;

        public EtCO2Dongle(int dongleId)
        {
            DongleId = dongleId;
        }

        protected override string Name
        {
            get { return "dongle " + DongleId; }
        }

        protected override byte[] MakeRecord(int dsn)
        {
            byte[] r = new byte[RECORD_SIZE];
            r[0] = 0xF7;
            r[1] = (byte)(dsn >> 16); r[2] = (byte)(dsn >> 8); r[3] = (byte)dsn;
            r[4] = (byte)Etco2; r[5] = (byte)Rr;
            Encoding.ASCII.GetBytes(PatientId, 0, 4, r, 6);
            r[10] = (byte)DongleId;
            for (int i = 0; i < 20; i++)
            {
                double phase = ((dsn + i / 20.0) * Rr / 60.0) % 1.0;
                r[11 + i] = (byte)(phase < 0.5 ? 10 : 10 + Etco2 * 4);
            }
            r[31] = Checksum(r, 31);
            return r;
        }

        /// <summary>Command 50 (20 bytes, patient id in bytes 2-5) assigns the dongle to a patient.</summary>
        public override bool Apply(byte[] c)
        {
            if (c.Length != 20 || c[0] != 0xFF || Checksum(c, 18) != c[18] || c[1] != 50)
            {
                return false;
            }
            lock (_lock)
            {
                PatientId = Encoding.ASCII.GetString(c, 2, 4);
            }
            return true;
        }

        public void Start(IPEndPoint station, int firstDsn)
        {
            Start(station, firstDsn, 2015, 2016);
        }

        /// <summary>A request F7 01|02 dsn(3) sum FE 01 gets 33 records from it.</summary>
        protected override void Answer(NetworkStream stream, byte[] q)
        {
            int dsn = q[2] << 16 | q[3] << 8 | q[4];
            Console.WriteLine("dongle {0} history request {1}", DongleId, dsn);
            for (int i = dsn; i < dsn + BLOCK && i < Count && q[0] == 0xF7; i++)
            {
                stream.Write(Record(i), 0, RECORD_SIZE);
            }
        }
    }
}
