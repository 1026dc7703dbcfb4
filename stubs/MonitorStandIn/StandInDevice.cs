// What the stand-in monitor and dongle share: their stored records (made in order of sequence
// number), a record a second to the station, a UDP port for the station's 20-byte commands and a
// TCP port for its history requests.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace MonitorStandIn
{
    public abstract class StandInDevice : IDisposable
    {
        public IPAddress Local = IPAddress.Loopback;

        protected object _lock = new object();
        private List<byte[]> _records = new List<byte[]>();
        private volatile bool _stop;
        private UdpClient _sender, _commands;
        private TcpListener _history;

        /// <summary>The stored record of a sequence number; records are made in order up to it.</summary>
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

        public int Count
        {
            get { lock (_lock) { return _records.Count; } }
        }

        protected abstract string Name { get; }

        protected abstract byte[] MakeRecord(int dsn);

        /// <summary>Applies a station command; false when it is not one for this device.</summary>
        public abstract bool Apply(byte[] command);

        /// <summary>Writes the records a history request asks for.</summary>
        protected abstract void Answer(NetworkStream stream, byte[] request);

        /// <summary>
        /// Sends one record a second from firstDsn on; the records before it are kept for history
        /// requests.
        /// </summary>
        protected void Start(IPEndPoint station, int firstDsn, int commandPort, int historyPort)
        {
            Record(Math.Max(firstDsn - 1, 0));
            _sender = new UdpClient(new IPEndPoint(Local, 0));
            _commands = new UdpClient(new IPEndPoint(Local, commandPort));
            _history = new TcpListener(Local, historyPort);
            _history.Start();
            Run(() =>
            {
                for (int dsn = firstDsn; !_stop; dsn++)
                {
                    byte[] record = Record(dsn);
                    _sender.Send(record, record.Length, station);
                    Thread.Sleep(1000);
                }
            });
            Run(ReceiveCommands);
            Run(ServeHistory);
        }

        private static void Run(ThreadStart work)
        {
            new Thread(work) { IsBackground = true }.Start();
        }

        private void ReceiveCommands()
        {
            IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
            while (!_stop)
            {
                try
                {
                    byte[] c = _commands.Receive(ref from);
                    bool applied = Apply(c);
                    Console.WriteLine("{0} command {1} {2}: {3}", Name, c.Length > 1 ? c[1] : 0, applied ? "applied" : "refused", BitConverter.ToString(c));
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>Answers each 8-byte request on a connection that stays open.</summary>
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
                Run(() =>
                {
                    try
                    {
                        using (NetworkStream stream = client.GetStream())
                        {
                            byte[] request = new byte[8];
                            while (!_stop && Read(stream, request))
                            {
                                if (Checksum(request, 5) == request[5] && request[6] == 0xFE)
                                {
                                    Answer(stream, request);
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    client.Close();
                });
            }
        }

        public static byte Checksum(byte[] data, int length)
        {
            int sum = 0;
            for (int i = 0; i < length; i++)
            {
                sum += data[i];
            }
            return (byte)sum;
        }

        public static bool Read(NetworkStream stream, byte[] buffer)
        {
            for (int got = 0, n; got < buffer.Length; got += n)
            {
                if ((n = stream.Read(buffer, got, buffer.Length - got)) <= 0)
                {
                    return false;
                }
            }
            return true;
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
