/*
 * Requests DSNs from a host over TCP and passes each 512-byte packet that arrives to a
 * PatientContainer. SetPatient stores the endpoint. One of the StartClient variants then connects
 * if needed, starts a receive loop, sends an 8-byte request for one DSN or a block of ten, and
 * waits up to 500 ms for the matching reply. ReceiveCallback appends incoming bytes to the shared
 * StateObject buffers and re-arms itself. ExtractData finds packets in those buffers by their
 * marker bytes, hands them on, and signals _receiveDone when the awaited DSN arrives. Shutdown
 * closes the socket and sets it to null, so the next StartClient call creates a fresh one.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Threading;
using System.IO;

namespace TorvoTro
{
    public class HistoryClient : IDisposable
    {
        private const long classId = 30;   // for logging

        #region global variables
        /// <summary>
        /// Length of every request built into _requestMessage by CreateRequestPacket and
        /// CreateMultiRequestPacket.
        /// </summary>
        private const int REQUEST_MESSAGE_SIZE = 8;
        /// <summary>
        /// Size of one packet in the reply stream. ReceiveCallback only calls ExtractData once this
        /// many bytes are buffered, and ExtractData consumes the buffer in steps of this size.
        /// </summary>
        private const int RECEIVE_MESSAGE_SIZE = 512;

        // Constants
        public const int RALLENOR_PORT = 2006;
        
        // Client address information
        private IPAddress _address;
        /// <summary>
        /// Built in SetPatient and cleared by Reset. While it is null, the connect in StartClient
        /// throws, and the call returns false.
        /// </summary>
        private IPEndPoint _endPoint;
        /// <summary>
        /// Text form of the address, passed to LoadPatientData with every loaded packet and printed
        /// in the bulk-receive log line.
        /// </summary>
        private String _strIpAddress;
        private int _port;
        /// <summary>
        /// Becomes true only when SetPatient completes without a parse exception; Reset clears it
        /// again.
        /// </summary>
        private bool _isClientSet;

        // Client connection
        private volatile Socket _clientSocket;
        /// <summary>
        /// Buffers shared by ReceiveCallback and ExtractData. A fresh instance comes with every new
        /// socket, so bytes left from an earlier connection start over at offset zero.
        /// </summary>
        private StateObject _stateObject = new StateObject();
        /// <summary>
        /// Set by the packet builders before each send and read on the receive side to decide when
        /// the current request is complete.
        /// </summary>
        private bool _isMultiRequest;
        private int _stopDsn;
        /// <summary>
        /// Last DSN decoded by ExtractData from bytes 15–17 of a packet.
        /// </summary>
        private int _receivedDsn;
        /// <summary>
        /// Reused for every request, so each send overwrites the previous request's bytes.
        /// </summary>
        private byte[] _requestMessage;
        /// <summary>
        /// Copy of the current packet, starting at index 0, handed by ref to LoadPatientData.
        /// </summary>
        private byte[] _rallenorPacket;
        private int _connectionErrors;
        private bool _disposed;

        // stats
        public int dsn_count;
        /// <summary>
        /// Static, so the speed that ExtractData writes is shared by every HistoryClient instance.
        /// </summary>
        public static int start_time, stop_time, speed, request_dsn;

        // Async flags
        private ManualResetEvent _connectDone;
        private ManualResetEvent _disconnectDone;
        private ManualResetEvent _sendDone;
        /// <summary>
        /// Set by ReceiveCallback, ExtractData and ProcessException. StartClient waits on it after
        /// sending, and Shutdown waits on it before closing.
        /// </summary>
        private ManualResetEvent _receiveDone;

        // Async callbacks
        private AsyncCallback _connectAsync;
        private AsyncCallback _sendAsync;
        private AsyncCallback _receiveAsync;
        private AsyncCallback _disconnectAsync;

        // Debug
        private Exception _exception;

        // Patient data
        private PatientContainer _patientContainer;
        private PatientFileHandling _patientFileHandler;

        /// <summary>
        /// Start tick and packet count for the throughput figure in ExtractData. Both restart on
        /// each new connection and after each report.
        /// </summary>
        private int dbg_startTime;
        private int dbg_stopTime;
        private int dbg_dsnCount;
        private int dbg_speed;
        #endregion

        public HistoryClient(PatientContainer patientContainer)
        {
            _patientContainer = patientContainer;
            _patientFileHandler = new PatientFileHandling();
            // Reset creates the buffers, wait handles and callback delegates, so it must run
            // before any other member uses them.
            Reset();
        }
        /// <summary>
        /// Returns the client to its unconfigured state: it closes a connected socket, clears the
        /// endpoint, and recreates buffers, handles and delegates. Because _isClientSet becomes
        /// false and _endPoint null, SetPatient must be called again before a connection can
        /// succeed.
        /// </summary>
        public void Reset()
        {
            _address = null;
            _endPoint = null;

            _port = -1;
            _strIpAddress = "";

            // Only a connected socket goes through Shutdown; otherwise the reference is just
            // cleared below.
            if (_clientSocket != null && _clientSocket.Connected)
            {
                Shutdown();
            }
            _clientSocket = null;

            _stateObject = new StateObject();
            _isMultiRequest = false;
            _stopDsn = 0;
            _requestMessage = new byte[REQUEST_MESSAGE_SIZE];
            _rallenorPacket = new byte[RECEIVE_MESSAGE_SIZE];

            // All handles start unsignalled; the StartClient variants reset them again before they
            // wait.
            _connectDone = new ManualResetEvent(false);
            _disconnectDone = new ManualResetEvent(false);
            _sendDone = new ManualResetEvent(false);
            _receiveDone = new ManualResetEvent(false);

            _connectAsync = new AsyncCallback(ConnectCallback);
            _sendAsync = new AsyncCallback(SendCallback);
            _receiveAsync = new AsyncCallback(ReceiveCallback);
            _disconnectAsync = new AsyncCallback(DisconnectCallback);

            _exception = null;
            _disposed = false;
            _isClientSet = false;

            _connectionErrors = 0;
        }

        #region Public methods
        /// <summary>
        /// If the address cannot be parsed, IPAddress.Parse throws after _strIpAddress has already
        /// been stored, and _isClientSet keeps its previous value.
        /// </summary>
        public void SetPatient(String address, int port)
        {
            _strIpAddress = address;
            _address = IPAddress.Parse(address);
            _port = port;

            _endPoint = new IPEndPoint(IPAddress.Parse(address), port);
            _isClientSet = true;
        }

        /// <summary>
        /// Connects synchronously when needed, sends one request and blocks up to 500 ms for the
        /// reply. It returns true once the request is sent, whether or not the reply came in time.
        /// It returns false after closing the socket if the connect or send fails. multiReq asks
        /// for a ten-DSN block starting at dsnRequest.
        /// </summary>
        public bool StartClient(int dsnRequest, bool multiReq)
        {
            try
            {
                /// create new socket instance
                if (_clientSocket == null)
                {
                    // A new socket gets a new StateObject so the buffer offsets start at zero.
                    _clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    _stateObject = new StateObject();
                }

                /// if socket is disconnected, wait for connect to finish
                if (_clientSocket != null && !_clientSocket.Connected)
                {
                    _connectDone.Reset();

                    try
                    {                    
                        _clientSocket.Connect(_endPoint);
                    }
                    catch (Exception)
                    {
                        _connectDone.Set();
                        // A failed connect closes the socket and sets it to null through Shutdown;
                        // the check below then turns that into a false return.
                        Shutdown();
                    }
                    

                    _connectDone.Set();
                    // _connectDone was set just above, so this wait returns at once. Success is
                    // judged only by the null and Connected check that follows.
                    _connectDone.WaitOne(1000);
                    if (_clientSocket == null || !_clientSocket.Connected)
                    {
                        Shutdown();
                        return false;
                    }

                    // Throughput timing restarts with each new connection.
                    dbg_startTime = Environment.TickCount;
                    dbg_dsnCount = 0;

                    /// beginning asynch client receive
                    Receive(_clientSocket);
                }

                /// send request packet if connected
                if (_clientSocket.Connected)
                {
                    _sendDone.Reset();
                    // Resetting before the send makes the wait below end only on this request's
                    // reply or on the timeout.
                    _receiveDone.Reset();
                    if (multiReq)
                    {
                        // The builders also set _isMultiRequest and _stopDsn, which must be in
                        // place before any reply can arrive.
                        CreateMultiRequestPacket(dsnRequest);
                        try
                        {
                            _clientSocket.Send(_requestMessage);
                        }
                        catch
                        {
                            Shutdown();
                            return false;
                        }
                    }
                    else
                    {
                        CreateRequestPacket(dsnRequest);
                        try
                        {
                            _clientSocket.Send(_requestMessage);
                        }
                        catch
                        {
                            Shutdown();
                            return false;
                        }
                    }

                    /// block new requests until last request has received
                    _receiveDone.WaitOne(500, false);
                    // Reached after the reply or after the 500 ms timeout; in the second case the
                    // reply may still be in flight.
                    return true;
                }
            }
            catch (Exception e)
            {
                Shutdown();
                Console.WriteLine("{{{2}}}  " + e.ToString());
            }

            return false;
        }

        /// <summary>
        /// Same flow as StartClient, but it connects with BeginConnect and sends through Send.
        /// ConnectCallback and SendCallback signal the handles. The one-second wait limits how long
        /// a slow connect can take before the call returns false.
        /// </summary>
        public bool _StartClient(int dsnRequest, bool multiReq)
        {
            try
            {
                /// create new socket instance
                if (_clientSocket == null)
                {
                    _clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    _stateObject = new StateObject();
                }

                /// if socket is disconnected, wait for connect to finish
                if (_clientSocket != null && !_clientSocket.Connected)
                {
                    _connectDone.Reset();
                    // The socket itself is passed as async state, and ConnectCallback casts it
                    // back.
                    _clientSocket.BeginConnect(_endPoint, _connectAsync, _clientSocket);
                    _connectDone.WaitOne(1000);
                    if (_clientSocket == null || !_clientSocket.Connected)
                    {
                        Shutdown();
                        return false;
                    }

                    dbg_startTime = Environment.TickCount;
                    dbg_dsnCount = 0;

                    /// beginning asynch client receive
                    Receive(_clientSocket);
                }

                /// send request packet if connected
                if (_clientSocket.Connected)
                {
                    _sendDone.Reset();
                    _receiveDone.Reset();
                    if (multiReq)
                    {
                        CreateMultiRequestPacket(dsnRequest);
                        Send(_clientSocket, _requestMessage);
                    }
                    else
                    {
                        CreateRequestPacket(dsnRequest);
                        Send(_clientSocket, _requestMessage);
                    }

                    /// block new requests until last request has received
                    _receiveDone.WaitOne(500, false);
                    return true;
                }
            }
            catch (Exception e)
            {
                Shutdown();
                Console.WriteLine("{{{2}}}  " + e.ToString());
            }

            return false;
        }

        /// <summary>
        /// Like StartClient, but it logs any existing TCP connection to the same address when
        /// creating a socket. After a failed connect it returns false without closing the socket,
        /// so the next call reuses that socket. Send errors reach the outer catch, which calls
        /// Shutdown and returns false.
        /// </summary>
        public bool StartFileClient(int dsnRequest, bool multiReq)
        {
            try
            {
                /// create new socket instance
                if (_clientSocket == null)
                {
                    _clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    _stateObject = new StateObject();
                    CheckConcurrentTcpConnection();
                }

                /// if socket is disconnected, wait for connect to finish
                if (!_clientSocket.Connected)
                {
                    _clientSocket.BeginConnect(_endPoint, _connectAsync, _clientSocket);
                    _connectDone.WaitOne(1000);
                    // Resetting after the wait leaves the handle unsignalled for the next connect
                    // attempt.
                    _connectDone.Reset();

                    if (_clientSocket == null || !_clientSocket.Connected)
                    {
                        return false;
                    }
                    dbg_startTime = Environment.TickCount;
                    dbg_dsnCount = 0;

                    /// beginning asynch client receive
                    Receive(_clientSocket);
                }

                /// send request packet
                if (multiReq)
                {
                    CreateMultiRequestPacket(dsnRequest);
                    Send(_clientSocket, _requestMessage);
                }
                else
                {
                    CreateRequestPacket(dsnRequest);
                    Send(_clientSocket, _requestMessage);
                }

                /// block new requests until last request has received
                _receiveDone.WaitOne(500, false);
                // Reset here so the next call's wait starts unsignalled.
                _receiveDone.Reset();

                return true;
            }
            catch (Exception e)
            {
                Shutdown();
                Console.WriteLine("{{{2}}}  " + e.ToString());
            }

            return false;
        }
        #endregion

        #region Client async methods
        /// <summary>
        /// Sets _connectDone whether or not the connect succeeded, and calls EndConnect only when
        /// the socket reports connected. Callers judge success from Connected.
        /// </summary>
        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                Socket client = (Socket)ar.AsyncState;
                if (client.Connected)
                {
                    client.EndConnect(ar);
                }
                _connectDone.Set();
            }
            catch (Exception e)
            {
                ProcessException(e, _connectDone);
                Console.WriteLine("{{{3}}}  " + e.ToString());
            }
        }

        /// <summary>
        /// Completes the BeginDisconnect started in _Shutdown and releases that method's unbounded
        /// wait.
        /// </summary>
        private void DisconnectCallback(IAsyncResult ar)
        {
            try
            {
                Socket client = (Socket)ar.AsyncState;
                client.EndDisconnect(ar);
                _disconnectDone.Set();
            }
            catch (Exception e)
            {
                ProcessException(e, _disconnectDone);
                Console.WriteLine("{{{7}}}  " + e.ToString());
            }
        }

        /// <summary>
        /// Starts the receive loop. The state argument is null because ReceiveCallback reads the
        /// socket and buffers from fields.
        /// </summary>
        private void Receive(Socket client)
        {
            try
            {
                client.BeginReceive(_stateObject.receiveBuffer, 0, StateObject.RECEIVE_BUFFER_SIZE, 0, _receiveAsync, null);
            }
            catch (Exception e)
            {
                Console.WriteLine("{{{4}}}  " + e.ToString());
            }
        }

        /// <summary>
        /// Runs after each completed receive. It appends the bytes to processBuffer and lets
        /// ExtractData consume whole packets once at least 512 bytes are buffered. It then re-arms
        /// the receive, so the loop lasts until the socket closes or fails.
        /// </summary>
        private void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                // The socket was already cleared or disconnected: release any waiter and end the
                // loop without re-arming.
                if (_clientSocket == null || !_clientSocket.Connected)
                {
                    _receiveDone.Set();
                    return;
                }

                int bytesRead = _clientSocket.EndReceive(ar);
                // Zero bytes means the peer closed the connection.
                if (bytesRead == 0)
                {
                    _receiveDone.Set();
                    Shutdown();
                    return;
                }
                if (bytesRead > 0)
                {
                    // Appends at lastWrite. ExtractData leaves fewer than 512 bytes behind, and
                    // one receive adds at most 1024, so lastWrite stays below 1536, inside the
                    // 5012-byte processBuffer.
                    Array.Copy(_stateObject.receiveBuffer, 0, _stateObject.processBuffer, _stateObject.lastWrite, bytesRead);
                    _stateObject.lastWrite += bytesRead;
                }

                if (_stateObject.lastWrite >= RECEIVE_MESSAGE_SIZE)
                {
                    ExtractData();
                    if (!_isMultiRequest)
                    {
                        // A single request is complete when the last decoded DSN equals the
                        // requested one or the next one. Block requests are signalled inside
                        // ExtractData instead.
                        if (_receivedDsn == _stopDsn || _receivedDsn == _stopDsn + 1)
                        {
                            _receiveDone.Set();
                        }
                    }
                }

                _clientSocket.BeginReceive(_stateObject.receiveBuffer, 0, StateObject.RECEIVE_BUFFER_SIZE, 0, _receiveAsync, null);
            }
            catch (Exception e)
            {
                // ProcessException closes the socket and then sets the handle, releasing a waiting
                // StartClient.
                ProcessException(e, _receiveDone);
                Console.WriteLine("{{{1}}}  " + e.ToString());
            }
        }

        /// <summary>
        /// The request packet for DSN's is as follows:
        ///     Byte[0]:    0xFF, CAT header
        ///     Byte[1]:    Zero, Tells server to read the entire packet
        ///     Byte[2]:    MSB of requested DSN
        ///     Byte[3]:    Mid. Byte of requested DSN
        ///     Byte[4]:    LSB of requested DSN
        ///     Byte[5]:    Checksum, is the sum of bytes[0:4]
        ///     Byte[6]:    0xFE, Size not known to ACS team
        ///     Byte[7]:    0x02, requests a block of ten DSN's.
        /// The response is a series of 512 byte RALLENOR packets.
        /// </summary>
        private void CreateMultiRequestPacket(int dsnRequest)
        {
            int checkSum = 0;

            _isMultiRequest = true;
            // The block covers ten DSNs, so the request ends when dsnRequest + 9 arrives; a
            // request for 100 ends at 109.
            _stopDsn = dsnRequest + 9;
            _requestMessage[0] = 0xFF;
            _requestMessage[1] = 0x00;
            // Only the low 24 bits of the DSN are sent, most significant byte first; 300 becomes
            // 0x00, 0x01, 0x2C.
            _requestMessage[2] = (byte)((dsnRequest >> 16) & 0xFF);
            _requestMessage[3] = (byte)((dsnRequest >> 8) & 0xFF);
            _requestMessage[4] = (byte)(dsnRequest & 0xFF);
            for (int loop = 0; loop < 5; loop++)
            {
                checkSum += _requestMessage[loop];
            }
            // The checksum is the low byte of the sum of bytes 0–4. For DSN 300 the sum is 255 + 0
            // + 0 + 1 + 44 = 300, stored as 44 (0x2C).
            _requestMessage[5] = (byte)(checkSum);
            _requestMessage[6] = 0xFE;
            _requestMessage[7] = 0x02;
        }

        /// <summary>
        /// The request packet for DSN's is as follows:
        ///     Byte[0]:    0xFF, CAT header
        ///     Byte[1]:    Zero, Tells server to read the entire packet
        ///     Byte[2]:    MSB of requested DSN
        ///     Byte[3]:    Mid. Byte of requested DSN
        ///     Byte[4]:    LSB of requested DSN
        ///     Byte[5]:    Checksum, is the sum of bytes[0:4]
        ///     Byte[6]:    0xFE, Size not known to ACS team
        ///     Byte[7]:    0x01, Old hub sends a 0.
        /// The response is a 512 byte RALLENOR packet.
        /// </summary>
        private void CreateRequestPacket(int dsnRequest)
        {
            int checkSum = 0;

            _isMultiRequest = false;
            // A single request ends at the requested DSN itself.
            _stopDsn = dsnRequest;
            _requestMessage[0] = 0xFF;
            _requestMessage[1] = 0x00;
            _requestMessage[2] = (byte)((dsnRequest >> 16) & 0xFF);
            _requestMessage[3] = (byte)((dsnRequest >> 8) & 0xFF);
            _requestMessage[4] = (byte)(dsnRequest & 0xFF);
            for (int loop = 0; loop < 5; loop++)
            {
                checkSum += _requestMessage[loop];
            }
            _requestMessage[5] = (byte)(checkSum);
            _requestMessage[6] = 0xFE;
            _requestMessage[7] = 0x01;
        }

        /// <summary>
        /// Builds a 20-byte request from the first four characters of unique_id, each cut to its
        /// low byte, and a 24-bit DSN. Bytes 9–13 stay zero, and bytes 14–19 hold a fixed
        /// descending marker. The array is only returned to the caller.
        /// </summary>
        public byte[] RequestHistoryPacketFromHub(char[] unique_id, int dsn)
        {
            byte[] requestMsg = new byte[20];

            requestMsg[0] = 0xFE;
            requestMsg[1] = 0x02;
            requestMsg[2] = (byte)unique_id[0];
            requestMsg[3] = (byte)unique_id[1];
            requestMsg[4] = (byte)unique_id[2];
            requestMsg[5] = (byte)unique_id[3];
            requestMsg[6] = (byte)((dsn >> 16) & 0xFF);
            requestMsg[7] = (byte)((dsn >> 8) & 0xFF);
            requestMsg[8] = (byte)(dsn & 0xFF);
            requestMsg[14] = 0xFF;
            requestMsg[15] = 0xFE;
            requestMsg[16] = 0xFD;
            requestMsg[17] = 0xFC;
            requestMsg[18] = 0xFB;
            requestMsg[19] = 0xFA;

            return requestMsg;
        }
        #endregion

        #region Shutdown methods
        /// <summary>
        /// Both Dispose paths come down to Shutdown.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            Shutdown();
        }

        /// <summary>
        /// Waits up to one second on each of the connect, send and receive handles, up to three
        /// seconds when none is signalled. It then shuts down, disconnects and closes the socket
        /// and clears the field. Errors from shutdown and disconnect are swallowed, so Close and
        /// the null assignment still run.
        /// </summary>
        public void Shutdown()
        {
            try
            {
                if (_clientSocket != null)
                {
                    /// wait for all async events to finish
                    try
                    {
                        _connectDone.WaitOne(1000);
                        _sendDone.WaitOne(1000);
                        _receiveDone.WaitOne(1000);
                    }
                    catch
                    {
                        /// catch exceptions if WaitOne() is not established
                        /// note: this was done before Marathon Run to prevent causing any problems
                    }

                    /// checking for NotSupported exception from _clientSocket.Shutdown()
                    try
                    {
                        // A bound but unconnected socket is also shut down; the surrounding catch
                        // absorbs any exception this raises.
                        if (_clientSocket.Connected || _clientSocket.IsBound)
                        {
                            _clientSocket.Shutdown(SocketShutdown.Both);
                        }

                        if (_clientSocket.Connected)
                        {
                            _clientSocket.Disconnect(false);
                        }

                        if (_clientSocket.Connected)
                        {
                            Console.WriteLine("Still Connected");
                        }
                        else
                        {
                            Console.WriteLine("Disconnected");
                        }
                    }
                    catch
                    {
                    }

                    _clientSocket.Close();
                    // Null tells the StartClient variants to create a new socket and tells
                    // ReceiveCallback to stop its loop.
                    _clientSocket = null;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("{{{6}}}  " + e.ToString());
            }
        }

        /// <summary>
        /// Other teardown path. It blocks with no timeout until DisconnectCallback signals, closes
        /// the socket, then polls every 100 ms until no TCP connection to the address remains or
        /// PatientContainer.stopAllThreads is set.
        /// </summary>
        public void _Shutdown()
        {
            if (_clientSocket != null && _clientSocket.Connected)
            {
                _clientSocket.Shutdown(SocketShutdown.Both);
                _clientSocket.BeginDisconnect(false, _disconnectAsync, _clientSocket);
                _disconnectDone.WaitOne();
                _disconnectDone.Reset();
                _clientSocket.Close();

                while (CheckConcurrentTcpConnection() && !PatientContainer.stopAllThreads)
                {
                    Thread.Sleep(100);
                }
                if (_clientSocket.Connected)
                {
                    Console.WriteLine("<< STILL CONNECTED >>");
                }
                _clientSocket = null;
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Scans processBuffer from lastRead one byte at a time until the marker check matches,
        /// then consumes 512 bytes as one packet. Leftover bytes are moved to the front so the next
        /// receive appends after them. For example, with lastWrite 1100 and packets at 0 and 512,
        /// lastRead ends at 1024 and the remaining 76 bytes move to offset 0.
        /// </summary>
        private void ExtractData()
        {
            while (_stateObject.lastWrite - _stateObject.lastRead >= RECEIVE_MESSAGE_SIZE)
            {
                if (CheckRallenorPack(_stateObject.processBuffer, _stateObject.lastRead))
                {
                    Array.Copy(_stateObject.processBuffer, _stateObject.lastRead, _rallenorPacket, 0, RECEIVE_MESSAGE_SIZE);
                    // Only packets for which CheckForErrors returns 1 are loaded, but every packet
                    // that passes the marker check still has its DSN decoded and counted.
                    if (_patientFileHandler.CheckForErrors(_rallenorPacket) == 1)
                    {
                        _patientContainer.LoadPatientData(ref _rallenorPacket, _strIpAddress, false, false, true);
                    }
                    // The DSN is read big-endian from packet bytes 15–17; 0x00, 0x01, 0x2C gives
                    // 300.
                    _receivedDsn = ((int)(_stateObject.processBuffer[_stateObject.lastRead + 15]) << 16 |
                        (int)(_stateObject.processBuffer[_stateObject.lastRead + 16]) << 8 |
                        (int)(_stateObject.processBuffer[_stateObject.lastRead + 17]));

                    // Block requests are completed here, when the last DSN of the block arrives.
                    if (_isMultiRequest && _stopDsn == _receivedDsn)
                    {
                        Console.Out.WriteLine("RCV: {1} bulk {0}", _receivedDsn, _strIpAddress);
                        _receiveDone.Set();
                    }

                    _stateObject.lastRead += RECEIVE_MESSAGE_SIZE;
                    dbg_dsnCount++;

                    // Reports after 999 packets. Speed is packets per minute, count × 60000 /
                    // elapsed ms, so 999 packets in 30000 ms gives 1998.
                    if (dbg_dsnCount % 1000 == 999)
                    {
                        dbg_stopTime = Environment.TickCount;
                        speed = dbg_dsnCount * 1000 * 60 / (dbg_stopTime - dbg_startTime);
                        Console.WriteLine("Speed {0}", speed);
                        dbg_startTime = Environment.TickCount;
                        dbg_dsnCount = 0;
                    }
                }
                else
                {
                    // No marker at this offset, so slide forward one byte to resynchronise.
                    _stateObject.lastRead++;
                }
            }

            Array.Copy(_stateObject.processBuffer, _stateObject.lastRead, _stateObject.processBuffer, 0, _stateObject.lastWrite - _stateObject.lastRead);
            _stateObject.lastWrite = _stateObject.lastWrite - _stateObject.lastRead;
            _stateObject.lastRead = 0;
        }
        #endregion
        
        #region
        /// <summary>
        /// Asynchronous send; SendCallback completes it and signals _sendDone.
        /// </summary>
        private void Send(Socket client, byte[] byteData)
        {
            client.BeginSend(byteData, 0, byteData.Length, 0, _sendAsync, client);
        }

        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                Socket client = (Socket)ar.AsyncState;
                int bytesSent = client.EndSend(ar);
                _sendDone.Set();
            }
            catch (Exception e)
            {
                ProcessException(e, _sendDone);
                Console.WriteLine("{{{5}}}  " + e.ToString());
            }
        }

        /// <summary>
        /// Check if the socket instance is connected; (to be used by DatasetPanel)
        /// </summary>
        /// <returns></returns>
        public Boolean isConnected()
        {
            // A socket that Shutdown has cleared counts as not connected.
            if (_clientSocket == null)
                return false;
            else
                return _clientSocket.Connected;
        }

        /// <summary>
        /// Calling Shutdown should have already caused the async event to terminate.
        /// The WaitHandle will have to be set manually for the asynch event to terminate.
        /// </summary>
        /// <param name="ex">The exception that was caught</param>
        /// <param name="waitingEvent">The manual event that is waiting</param>
        private void ProcessException(Exception ex, ManualResetEvent waitingEvent)
        {
            // Shutdown runs before the event is set, so its wait on this same event can use the
            // full one-second timeout. Setting the event afterwards releases any StartClient still
            // waiting. The exception is kept in _exception.
            Shutdown();
            _exception = ex;
            if (waitingEvent != null)
            {
                waitingEvent.Set();
            }
        }
        #endregion
        #region get set
        /// <summary>
        /// Check if an instance of HistoryClient has been set with an address and port;
        /// </summary>
        /// <returns>true if a client instance has been set, false otherwise</returns>
        public Boolean IsClientSet()
        {
            return _isClientSet;
        }
        #endregion
        /// <summary>
        /// Reports whether any active TCP connection on this machine has the stored address as its
        /// remote end, on any port, and logs the first match.
        /// </summary>
        private bool CheckConcurrentTcpConnection()
        {
            IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
            TcpConnectionInformation[] connections = properties.GetActiveTcpConnections();
            for (int loop = 0; loop < connections.Length; loop++)
            {
                if (connections[loop].RemoteEndPoint.Address.Equals(_address))
                {
                    Console.WriteLine("Connection Exists: {0}, {1}", _address.ToString(), connections[loop].State.ToString());
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Recognises a packet by six fixed marker bytes at even offsets 486–496 past offset; no
        /// other bytes are checked here.
        /// </summary>
        private static bool CheckRallenorPack(byte[] buffer, int offset)
        {
            if (buffer[offset + 486] == 0xFF &&
                buffer[offset + 488] == 0xFE &&
                buffer[offset + 490] == 0xFD &&
                buffer[offset + 492] == 0xFC &&
                buffer[offset + 494] == 0xFB &&
                buffer[offset + 496] == 0xFA)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same marker test for a packet that starts at index 0.
        /// </summary>
        private static bool CheckRallenorPack(byte[] buffer)
        {
            if (buffer[486] == 0xFF &&
                buffer[488] == 0xFE &&
                buffer[490] == 0xFD &&
                buffer[492] == 0xFC &&
                buffer[494] == 0xFB &&
                buffer[496] == 0xFA)
            {
                return true;
            }

            return false;
        }

    }
}
