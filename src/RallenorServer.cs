/*
 * Receives UDP datagrams on one port and turns them into 512-byte records for a PatientContainer,
 * in one of two modes chosen by ConnectServer. On a live port, the receive callback appends each
 * datagram to a circular byte buffer and tags its start offset with the sender's address. A
 * background thread meanwhile scans that buffer for the trailer marker bytes, copies out complete
 * records that pass the error check, loads them as live data and, when a FileUdpClient exists,
 * relays them. On the file port, the callback handles each datagram directly: 20-byte commands
 * note a hub broadcast or answer a data request, and 512-byte records are loaded as historical
 * data. The hub address is static and shared by all instances, so hub-directed requests and
 * replies send nothing until a hub broadcast has been recorded.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Threading;

namespace TorvoTro
{
    public class RallenorServer
    {
        #region Constants
        private const long classId = 42;
        // One tag for each record that the process buffer can hold unread.
        private const int MAX_IP_TAGS = BUFFER_SIZE / PACKET_SIZE + 1;
        /// <summary>
        /// Not a multiple of PACKET_SIZE, so a record can straddle the end of the ring at any
        /// offset and every copy has to handle the wrap.
        /// </summary>
        private const int BUFFER_SIZE = 30481;
        private const int PACKET_SIZE = 512;
        public const int RALLENOR_UDP_PORT = 2001;
        public const int FILE_UDP_PORT = 2009;
        public const int SECOND_IN_MILLISECONDS = 1000;
        #endregion

        #region Class Variables
        private byte[] processArray;
        private string _ipAddress;
        private Socket receiveSocket;
        private Socket sendSocket;
        private EndPoint bindEndPoint;
        /// <summary>
        /// Shared receive buffer for both callbacks; only one receive is outstanding at a time,
        /// because each callback re-arms the next receive only after it has finished with the data.
        /// </summary>
        private byte[] recBuffer;
        private byte[] returnBuffer;
        private PatientContainer _patientContainer;
        private PatientFileHandling _fileHandler;
        private bool isFileServer;
        #endregion

        #region Member Variables
        private bool _stopThread;
        private Thread _processThread;
        private byte[] _processBuffer;
        /// <summary>
        /// _lastRead is advanced only by the processing thread and _lastWrite only by the receive
        /// callback; volatile lets each side see the other's latest index. The ring is empty when
        /// they are equal, so the writer always leaves at least one byte free.
        /// </summary>
        private volatile int _lastRead;
        private volatile int _lastWrite;
        private byte[] _rallenorPacket;

        /// <summary>
        /// Ring of sender addresses, each with the process-buffer offset where its datagram's bytes
        /// begin; _ipLastWrite is advanced by the callback, _ipLastRead by the processing thread.
        /// </summary>
        private IpAddressTag[] _ipTags;
        private int _ipLastRead;
        private int _ipLastWrite;

        /// <summary>
        /// Static, so a hub address recorded by the file-port instance is used by every instance's
        /// hub requests and data-request replies.
        /// </summary>
        private static string _hubIpAddress = string.Empty;
        /// <summary>
        /// Environment.TickCount, in milliseconds, when the last valid hub broadcast was recorded.
        /// </summary>
        private static int _lastHubBroadcast = 0;
        #endregion
        #region Constructors
        /// <summary>
        /// Allocates both rings and creates, but does not start, the processing thread;
        /// ConnectServer starts it.
        /// </summary>
        public RallenorServer(PatientContainer patientContainer)
        {   _info = MivarelConfig.GET_INSTANCE();

            _patientContainer = patientContainer;
            _fileHandler = new PatientFileHandling();
            _processBuffer = new byte[BUFFER_SIZE];
            _lastRead = 0;
            _lastWrite = 0;
            _rallenorPacket = new byte[PACKET_SIZE];

            _ipTags = new IpAddressTag[MAX_IP_TAGS];
            for (int i = 0; i < _ipTags.Length; i++)
                _ipTags[i] = new IpAddressTag();
            _ipLastRead = 0;
            _ipLastWrite = 0;

            _processThread = new Thread(ProcessRallenorData);
            _processThread.IsBackground = true;
            _processThread.Priority = ThreadPriority.Normal;
        }
        #endregion
        #region Public Functions

        /// <summary>
        /// Shuts down connections and the processing thread.
        /// </summary>
        public void Shutdown()
        {
            // Set first so the processing thread leaves its outer loop.
            _stopThread = true;
            // Closing the socket completes the pending receive; EndReceiveFrom then throws, and
            // the callback's catches absorb both that and the failed re-arm.
            if (receiveSocket != null)
            {
                // A UDP socket is never connected, so it is closed without a Shutdown.
                receiveSocket.Close();
            }
            if (sendSocket != null)
            {
                sendSocket.Shutdown(SocketShutdown.Both);
                sendSocket.Close();
            }

            // Join blocks until ProcessRallenorData returns.
            if (_processThread != null)
                _processThread.Join();
        }
        /// <summary>
        /// Used to Connect to RALLENOR server for receiving new data
        /// </summary>
        public int ConnectServer(int port)
        {
            // Because the thread is started here, this method can be called only once per
            // instance: a second Thread.Start throws.
            _stopThread = false;
            _processThread.Start();

            // The port alone selects the mode: the file port gets MessageFileReceivedCallback, any
            // other port the ring-buffer path.
            if (port == FILE_UDP_PORT)
                isFileServer = true;
            // The Server edition relays the live records it accepts to the other stations.
            else if (_info._edition == MivarelConfig.HIGH)
                _fileUdpClient = new FileUdpClient();
            
            receiveSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

            // Binds on every local IPv4 address; the sender of each datagram is read from a fresh
            // endpoint in the callback, not from this variable.
            bindEndPoint = new IPEndPoint(IPAddress.Any, port);
            recBuffer = new byte[2048];
            processArray = new byte[PACKET_SIZE];

            receiveSocket.Bind(bindEndPoint); //Bind the socket for listening

            if (isFileServer)
                receiveSocket.BeginReceiveFrom(recBuffer, 0, recBuffer.Length, SocketFlags.None, ref bindEndPoint, new AsyncCallback(MessageFileReceivedCallback), this);
            else
                receiveSocket.BeginReceiveFrom(recBuffer, 0, recBuffer.Length, SocketFlags.None, ref bindEndPoint, new AsyncCallback(MessageReceivedCallback), this);
            // Always 1; failures in socket creation or Bind surface as exceptions instead.
            return 1;
        }
        /// <summary>
        /// Sends one datagram to the given address on FILE_UDP_PORT, so every outgoing packet lands
        /// on file-mode receivers; EnableBroadcast lets the address be a broadcast address. An
        /// unparsable address sends nothing, and socket errors are swallowed.
        /// </summary>
        public void SendPacket(byte[] sendData, string ip_address)
        {
            IPAddress sendAddress;

            Socket packetSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            packetSocket.EnableBroadcast = true;
            if (!IPAddress.TryParse(ip_address, out sendAddress))
                return;

            try
            {
                // Connect on a UDP socket only fixes the default destination; no handshake takes
                // place, so Send goes straight to that endpoint.
                packetSocket.Connect(new IPEndPoint(sendAddress, RallenorServer.FILE_UDP_PORT));
                if (packetSocket.Connected)
                    packetSocket.Send(sendData); //The Actual Sending of Data
                packetSocket.Close();
            }
            catch (SocketException)
            {
            }
        }

        #endregion

        #region Callback Functions
        /// <summary>
        /// Asynchronous callback used when data is received from a RALLENOR
        /// </summary>
        private void MessageReceivedCallback(IAsyncResult result)
        {
            EndPoint tempEndPoint = new IPEndPoint(0, 0);
            int length = 0;

            try
            {
                length = receiveSocket.EndReceiveFrom(result, ref tempEndPoint);
                _ipAddress = tempEndPoint.ToString();
                // EndPoint.ToString gives address and port separated by a colon; the port is cut
                // off here.
                _ipAddress = _ipAddress.Substring(0, _ipAddress.IndexOf(':'));

                // Both indices are read once so the free-space test and the copy use one
                // consistent view while the processing thread moves _lastRead.
                int read = _lastRead;
                int write = _lastWrite;

                if (write >= read)
                {
                    // Free space is BUFFER_SIZE + read - write and must exceed length strictly, so
                    // write never lands on read, which would make a full ring look empty. A
                    // datagram that does not fit is dropped and gets no tag.
                    if (BUFFER_SIZE + read - write > length)
                    {
                        // Example: read 100, write 30000, length 512 leaves 581 free; 30512 passes
                        // the end, so 481 bytes go to the tail and 31 to the start, and _lastWrite
                        // becomes 31.
                        if (write + length > BUFFER_SIZE)
                        {
                            Array.Copy(recBuffer, 0, _processBuffer, write, BUFFER_SIZE - write);
                            Array.Copy(recBuffer, BUFFER_SIZE - write, _processBuffer, 0, length - (BUFFER_SIZE - write));

                            // The tag stores the offset where this datagram starts, which the
                            // processing thread compares against _lastRead.
                            _ipTags[_ipLastWrite].SetIpAddress(_ipAddress, write);
                            _ipLastWrite = (_ipLastWrite + 1) % MAX_IP_TAGS;
                        }
                        else
                        {
                            Array.Copy(recBuffer, 0, _processBuffer, write, length);

                            _ipTags[_ipLastWrite].SetIpAddress(_ipAddress, write);
                            _ipLastWrite = (_ipLastWrite + 1) % MAX_IP_TAGS;
                        }

                        _lastWrite = (_lastWrite + length) % BUFFER_SIZE;
                    }
                }
                else
                {
                    // Here the free gap is read - write, and since write + length stays below read
                    // no wrap can occur, so one copy suffices.
                    if (read - write > length)
                    {
                        Array.Copy(recBuffer, 0, _processBuffer, write, length);
                        _lastWrite = (_lastWrite + length) % BUFFER_SIZE;

                        _ipTags[_ipLastWrite].SetIpAddress(_ipAddress, write);
                        _ipLastWrite = (_ipLastWrite + 1) % MAX_IP_TAGS;
                    }
                }
            }
            catch
            {
                // A failed receive clears the address; the re-arm below still runs, so one bad
                // receive does not stop listening.
                Console.Error.WriteLine("Error with 20");
                _ipAddress = "";
            }

            try
            {
                // Once the socket is closed this throws, and the empty catch ends the receive
                // chain.
                receiveSocket.BeginReceiveFrom(recBuffer, 0, recBuffer.Length, SocketFlags.None, ref bindEndPoint, new AsyncCallback(MessageReceivedCallback), this); //Restart listening to UDP input
            }
            catch
            {
            }
        }
        private void MessageFileReceivedCallback(IAsyncResult result)
        {
            EndPoint tempEndPoint = new IPEndPoint(0L, 0);
            int messageLen = 0;

            try
            {
                messageLen = receiveSocket.EndReceiveFrom(result, ref tempEndPoint);
                // The port is kept here and stripped only where the address is used.
                _ipAddress = tempEndPoint.ToString();
            }
            catch
            {
                Console.Error.WriteLine("Error with 20");
                _ipAddress = "";
            }

            // A failed receive leaves messageLen at 0, so neither the command nor the record
            // branch runs. Exactly 20 bytes means a command, with its code in byte 1.
            if (messageLen == 20)
            {
                Console.WriteLine("File Command: {0}", recBuffer[1]);
                switch (recBuffer[1])
                {
                    case 1:    //Note that this is the last time the hub was seen
                        // Only a broadcast with the expected header, identity bytes and trailer
                        // counts, and only an instance whose edition equals Category.Hub records
                        // the hub's address and time.
                        if (CheckBroadcastMessage(recBuffer))
                        {
                            if (_info._edition == (short)Category.Hub)
                            {
                                _lastHubBroadcast = Environment.TickCount;
                                _hubIpAddress = _ipAddress.Substring(0, _ipAddress.IndexOf(':'));
                            }
                        }
                        break;

                    case 2:    //Data Request
                        // The reply goes to the recorded hub address, not to this datagram's
                        // sender, and only when the container produced a non-empty buffer that
                        // passes the error check.
                        returnBuffer = _patientContainer.GetFileResponse(recBuffer);

                        if (returnBuffer != null && returnBuffer.Length > 0 && _hubIpAddress != string.Empty)
                            if (_fileHandler.CheckForErrors(returnBuffer) == 1)
                                SendPacket(returnBuffer, _hubIpAddress);
                        break;
                }
            }
            else
            {
                // Any other length is ignored unless it is a full 512-byte record passing the
                // error check.
                if (messageLen == RallenorServer.PACKET_SIZE && _fileHandler.CheckForErrors(recBuffer) == 1)
                {

                    // Guards the Substring below.
                    if (_ipAddress.IndexOf(':') > 0)
                    {
                        // The record alone is passed, as a historical one: it may be a relayed live
                        // record or the answer to a data request.
                        Array.Copy(recBuffer, processArray, PACKET_SIZE);
                        // processArray is passed by ref, so the container may replace it;
                        // recBuffer itself is never handed over.
                        _patientContainer.LoadPatientData(ref processArray, _ipAddress.Substring(0, _ipAddress.IndexOf(':')), false, false, true);
                        // Logs bytes 15 to 17 joined big-endian into one 24-bit number.
                        Console.WriteLine(string.Format("File RCV: {0}",(recBuffer[15] << 16 | recBuffer[16] << 8 | recBuffer[17])));
                    }
                }
            }

            try
            {   //Restart listening to UDP input
                receiveSocket.BeginReceiveFrom(recBuffer, 0, recBuffer.Length, SocketFlags.None, ref bindEndPoint, new AsyncCallback(MessageFileReceivedCallback), this);
            }
            catch
            {
            }
        }
        #endregion


        /// <summary>
        /// Recognises a record by six marker bytes at even offsets 486 to 496 from its start, 0xFF
        /// down to 0xFA, the same values the 20-byte commands carry at bytes 14 to 19.
        /// </summary>
        private bool CheckRallenorPack(byte[] buffer)
        {
            if ((buffer[PACKET_SIZE - 26] == 0xFF) && (buffer[PACKET_SIZE - 24] == 0xFE) &&
                (buffer[PACKET_SIZE - 22] == 0xFD) && (buffer[PACKET_SIZE - 20] == 0xFC) &&
                (buffer[PACKET_SIZE - 18] == 0xFB) && (buffer[PACKET_SIZE - 16] == 0xFA))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Builds command 1 with five 0x0F identity bytes, which CheckBroadcastMessage accepts, and
        /// sends it to the configured broadcast address on the file port.
        /// </summary>
        public void SendHubBroadcast()
        {
            byte[] buffer = new byte[20];
            //command
            buffer[0] = 0xfe;
            buffer[1] = 0x01;
            //uniqueId
            buffer[2] = buffer[3] = buffer[4] = buffer[5] = buffer[6] = 0x0f;
            //patient DSN
            buffer[7] = buffer[8] = buffer[9] = 0x00;
            //history DSN
            buffer[10] = buffer[11] = buffer[12] = buffer[13] = 0x00;
            //end
            buffer[14] = 0xff; buffer[15] = 0xfe; buffer[16] = 0xfd; buffer[17] = 0xfc;
            buffer[18] = 0xfb; buffer[19] = 0xfa;

            SendPacket(buffer, _info._broadcastAddress);
        }

        /// <summary>
        /// Checks byte 0, the five 0x0F identity bytes and the six-byte trailer; byte 1 is not
        /// checked, as the caller has already switched on it.
        /// </summary>
        private bool CheckBroadcastMessage(byte[] rawData)
        {
            if (rawData[0] == 0xfe && rawData[14] == 0xff &&
                rawData[15] == 0xfe && rawData[16] == 0xfd &&
                rawData[17] == 0xfc && rawData[18] == 0xfb &&
                rawData[19] == 0xfa && rawData[2] == 0x0f &&
                rawData[3] == 0x0f && rawData[4] == 0x0f &&
                rawData[5] == 0x0f && rawData[6] == 0x0f)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Builds a command-2 data request: the first four chars of unique_id, each truncated to a
        /// byte, then the low 24 bits of dsn big-endian, so dsn 0x012345 puts 0x01, 0x23, 0x45 in
        /// bytes 6 to 8. Bytes 9 to 13 stay zero, and unique_id needs at least four elements.
        /// </summary>
        public void RequestHistoryPacket(char[] unique_id, int dsn, string ip_address)
        {
            byte[] buffer = new byte[20];

            buffer[0] = (byte)0xfe;
            buffer[1] = (byte)0x02;
            buffer[2] = (byte)unique_id[0];
            buffer[3] = (byte)unique_id[1];
            buffer[4] = (byte)unique_id[2];
            buffer[5] = (byte)unique_id[3];
            buffer[6] = (byte)((dsn >> 16) & 0xff);
            buffer[7] = (byte)((dsn >> 8) & 0xff);
            buffer[8] = (byte)(dsn & 0xff);

            buffer[14] = 0xff; buffer[15] = 0xfe; buffer[16] = 0xfd; buffer[17] = 0xfc;
            buffer[18] = 0xfb; buffer[19] = 0xfa;

            SendPacket(buffer, ip_address);
        }

        /// <summary>
        /// Same request as RequestHistoryPacket, but sent to the recorded hub; until a hub
        /// broadcast has been noted it returns without sending.
        /// </summary>
        public void RequestHistoryPacketFromHub(char[] unique_id, int dsn)
        {
            byte[] buffer = new byte[20];

            if (_hubIpAddress == string.Empty)
                return;

            buffer[0] = (byte)0xfe;
            buffer[1] = (byte)0x02;
            buffer[2] = (byte)unique_id[0];
            buffer[3] = (byte)unique_id[1];
            buffer[4] = (byte)unique_id[2];
            buffer[5] = (byte)unique_id[3];
            buffer[6] = (byte)((dsn >> 16) & 0xff);
            buffer[7] = (byte)((dsn >> 8) & 0xff);
            buffer[8] = (byte)(dsn & 0xff);

            buffer[14] = 0xff; buffer[15] = 0xfe; buffer[16] = 0xfd; buffer[17] = 0xfc;
            buffer[18] = 0xfb; buffer[19] = 0xfa;

            SendPacket(buffer, _hubIpAddress);
        }

        /// <summary>
        /// Scans the ring byte by byte until the marker bytes line up, so leading garbage or a
        /// rejected record is skipped one byte at a time until a record aligns.
        /// </summary>
        private void ProcessRallenorData()
        {
            int count = 0;
            string ipAddress = string.Empty;
            while (!_stopThread)
            {
                // The 1 ms pause keeps the idle loop from spinning; the inner loop then drains
                // everything written so far without checking _stopThread.
                Thread.Sleep(1);


                while (_lastRead != _lastWrite)
                {
                    // A tag is taken only when its start offset equals the read position, so an
                    // address goes with the record that begins where its datagram began.
                    if (_ipLastRead != _ipLastWrite && _ipTags[_ipLastRead]._index == _lastRead)
                    {
                        ipAddress = _ipTags[_ipLastRead]._ipAddress;
                        _ipLastRead = ++_ipLastRead % MAX_IP_TAGS;
                    }

                    // The marker test takes its offsets modulo BUFFER_SIZE, so a record straddling
                    // the ring's end is still recognised.
                    if (CheckRallenorPack(_processBuffer, _lastRead, BUFFER_SIZE))
                    {
                        // Example: _lastRead 30200 gives 30712, past the end, so 281 bytes come
                        // from the tail and 231 from the start.
                        if (_lastRead + PACKET_SIZE < BUFFER_SIZE)
                            Array.Copy(_processBuffer, _lastRead, _rallenorPacket, 0, PACKET_SIZE);
                        else
                        {
                            Array.Copy(_processBuffer, _lastRead,_rallenorPacket, 0, BUFFER_SIZE - _lastRead);
                            Array.Copy(_processBuffer, 0, _rallenorPacket, BUFFER_SIZE - _lastRead, PACKET_SIZE - (BUFFER_SIZE - _lastRead));
                        }

                            if (PatientFileHandling.CheckForErrorsStatic(_rallenorPacket) == 1)
                            {
                                // Loaded as live data, unlike the file path; relaying happens only
                                // when ConnectServer created a FileUdpClient.
                                _patientContainer.LoadPatientData(ref _rallenorPacket, ipAddress, false, true, false);
                                if (_fileUdpClient != null)
                                    _fileUdpClient.BroadcastPacket(_rallenorPacket);

                                if (ipAddress == string.Empty)
                                    Console.Out.Write("No IP ->");
                                // Cleared so the next record needs its own tag to get an address.
                                ipAddress = string.Empty;
                                
                                Console.Out.WriteLine(++count);
                                
                                //Need to clear out old ips tags
                                if (_ipLastRead != _ipLastWrite)
                                {
                                    // Drops one pending tag whose start lies after _lastRead
                                    // within this record's 512 bytes, or below _lastRead but
                                    // before the record's end taken modulo BUFFER_SIZE, which
                                    // covers the wrapped part.
                                    if (_ipTags[_ipLastRead]._index > _lastRead && _ipTags[_ipLastRead]._index < _lastRead + PACKET_SIZE
                                        || _ipTags[_ipLastRead]._index < _lastRead && _ipTags[_ipLastRead]._index < (_lastRead + PACKET_SIZE) % BUFFER_SIZE)
                                    {
                                        _ipLastRead = ++_ipLastRead % MAX_IP_TAGS;
                                    }
                                }

                                // The wrap at the end of the loop brings this back into range, so
                                // 30200 + 512 = 30712 becomes 231.
                                _lastRead += PACKET_SIZE;
                            }
                            else
                            {
                                // A marker match that fails the error check moves only one byte,
                                // so a record starting inside it can still be found.
                                _lastRead++;
                            }
                    }
                    else
                    {
                        // Any unaligned byte clears the held address, so an address taken for this
                        // position is not carried to a later record.
                        _lastRead++;

                        if (ipAddress != string.Empty)
                        {
                            ipAddress = string.Empty;
                        }
                    }

                    if (_lastRead >= BUFFER_SIZE)
                        _lastRead %= BUFFER_SIZE;
                }
            }
        }

        /// <summary>
        /// Same marker test as the single-argument overload but relative to offset, with each index
        /// taken modulo size so the test reads across the wrap.
        /// </summary>
        private bool CheckRallenorPack(byte[] buffer, int offset, int size)
        {
            if ((buffer[(offset + PACKET_SIZE - 26) % size] == 0xFF) && (buffer[(offset + PACKET_SIZE - 24) % size] == 0xFE) &&
                (buffer[(offset + PACKET_SIZE - 22) % size] == 0xFD) && (buffer[(offset + PACKET_SIZE - 20) % size] == 0xFC) &&
                (buffer[(offset + PACKET_SIZE - 18) % size] == 0xFB) && (buffer[(offset + PACKET_SIZE - 16) % size] == 0xFA))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Fetched in the constructor; read for the edition and the broadcast address.
        /// </summary>
        private MivarelConfig _info;
        /// <summary>
        /// Created only by ConnectServer for a non-file port in the HIGH edition; while it is null,
        /// records are not relayed.
        /// </summary>
        private FileUdpClient _fileUdpClient;
    }
}
