// Stand-in for an EtCO2 dongle, a device that cannot be had here: one 32-byte record a second to
// <station>:2011 carrying "????" as patient id until the station's command 50 (UDP 2015) assigns
// one, and its stored records on TCP 2016 for the station's dongle history requests, 33 records
// to a block.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MonitorStandIn
{
    public class EtCO2Dongle : IDisposable
    {
        public const int RECORD_SIZE = 32;
        public const int BLOCK = 33;

        public int DongleId;
        public string PatientId = "????";
        public IPAddress Local = IPAddress.Loopback;
        public int Etco2 = 38, Rr = 14;

        private List<byte[]> _records = new List<byte[]>();
        private object _lock = new object();
        private volatile bool _stop;
        private UdpClient _sender, _commands;
        private TcpListener _history;

        public EtCO2Dongle(int dongleId)
        {
            DongleId = dongleId;
        }

        public byte[] Record(int dsn)
        {
            lock (_lock)
            {
                while (_records.Count <= dsn)
                {
                    _records.Add(MakeRecord(_records.Count));
                }
                return _records[dsn];
            }
        }

        private byte[] MakeRecord(int dsn)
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
            r[31] = BedsideMonitor.Checksum(r, 31);
            return r;
        }

        /// <summary>Command 50 (20 bytes, patient id in bytes 2-5) assigns the dongle to a patient.</summary>
        public bool Apply(byte[] c)
        {
            if (c.Length != 20 || c[0] != 0xFF || BedsideMonitor.Checksum(c, 18) != c[18] || c[1] != 50)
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
            Record(Math.Max(firstDsn - 1, 0));
            _sender = new UdpClient(new IPEndPoint(Local, 0));
            _commands = new UdpClient(new IPEndPoint(Local, 2015));
            _history = new TcpListener(Local, 2016);
            _history.Start();
            Thread send = new Thread(() =>
            {
                for (int dsn = firstDsn; !_stop; dsn++)
                {
                    byte[] record = Record(dsn);
                    _sender.Send(record, record.Length, station);
                    Thread.Sleep(1000);
                }
            });
            Thread commands = new Thread(() =>
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                while (!_stop)
                {
                    try
                    {
                        byte[] c = _commands.Receive(ref from);
                        Console.WriteLine("dongle {0} command {1} {2}: {3}", DongleId, c.Length > 1 ? c[1] : 0, Apply(c) ? "applied" : "refused", BitConverter.ToString(c));
                    }
                    catch (Exception)
                    {
                    }
                }
            });
            Thread history = new Thread(ServeHistory);
            foreach (Thread t in new[] { send, commands, history })
            {
                t.IsBackground = true;
                t.Start();
            }
        }

        /// <summary>Answers each 8-byte request (F7 01|02 dsn(3) sum FE 01) with 33 records from it.</summary>
        private void ServeHistory()
        {
            while (!_stop)
            {
                TcpClient client;
                try
                {
                    client = _history.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                new Thread(() =>
                {
                    try
                    {
                        using (NetworkStream stream = client.GetStream())
                        {
                            byte[] q = new byte[8];
                            while (!_stop && BedsideMonitor.Read(stream, q))
                            {
                                if (q[0] != 0xF7 || BedsideMonitor.Checksum(q, 5) != q[5] || q[6] != 0xFE)
                                {
                                    continue;
                                }
                                int dsn = q[2] << 16 | q[3] << 8 | q[4];
                                Console.WriteLine("dongle {0} history request {1}", DongleId, dsn);
                                for (int i = dsn; i < dsn + BLOCK && i < _records.Count; i++)
                                {
                                    stream.Write(Record(i), 0, RECORD_SIZE);
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    client.Close();
                }) { IsBackground = true }.Start();
            }
        }

        public void Dispose()
        {
            _stop = true;
            if (_sender != null) _sender.Close();
            if (_commands != null) _commands.Close();
            if (_history != null) _history.Stop();
        }
    }
}
