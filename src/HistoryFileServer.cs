/*
 * Runs a TCP server that accepts one client and reads a stream of fixed 512-byte packets, each
 * recognised by a marker pattern near its end. StartServerListening begins a single accept,
 * AcceptCallback stores the client socket and starts a receive loop, and each received chunk is
 * appended to the shared StateFileObject buffer. Once 512 bytes are buffered, ExtractData scans
 * for packets, decodes a 24-bit number from each and compacts the buffer. Completion and failure
 * are signalled through ManualResetEvents, and errors also record the exception in _exception.
 * Reset builds the buffers, events and callback delegates, so it must run before listening starts.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace TorvoTro
{
    /// <summary>
    /// Per-connection state shared by the accept and receive callbacks: receiveBuffer takes each
    /// raw read, and processBuffer holds unscanned bytes from lastRead up to lastWrite.
    /// </summary>
    public class StateFileObject
    {
        /// <summary>
        /// At the start of each receive callback fewer than 512 bytes are buffered, so appending
        /// one 1024-byte read ends below offset 1536.
        /// </summary>
        public const int PROCESS_BUFFER_SIZE = 5012;
        public const int RECEIVE_BUFFER_SIZE = 1024;

        /// <summary>
        /// Volatile because these fields are written and read on thread-pool callback threads.
        /// </summary>
        public volatile Socket workSocket;
        public volatile int lastRead;
        public volatile int lastWrite;
        public volatile byte[] receiveBuffer = new byte[RECEIVE_BUFFER_SIZE];
        public volatile byte[] processBuffer = new byte[StateFileObject.PROCESS_BUFFER_SIZE];
        public int lastDsn;
    }

    public class HistoryFileServer : IDisposable
    {
        private const long classId = 30;

        /// <summary>
        /// Sizes of the _requestMessage and _rallenorPacket arrays that Reset allocates.
        /// </summary>
        private const int REQUEST_MESSAGE_SIZE = 20;
        private const int RECEIVE_MESSAGE_SIZE = 20;

        public const int FILE_PORT = 2020;

        private IPAddress _address;
        private IPEndPoint _endPoint;
        private string _strIpAddress;
        private int _port;
        private bool _isClientSet;      // bool set when ini provides client
        /// <summary>
        /// The socket that Shutdown, isConnected and Dispose inspect; AcceptCallback stores the
        /// accepted socket in _stateObject instead.
        /// </summary>
        private volatile Socket _listenerSocket;
        private StateFileObject _stateObject = new StateFileObject();
        /// <summary>
        /// Selects the completion rule: when false, _receiveDone is set after any extraction pass;
        /// when true, it is set only when a packet's number equals _stopDsn.
        /// </summary>
        private bool _isMultiRequest;
        private int _stopDsn;
        /// <summary>
        /// Number decoded from the most recent packet found by ExtractData.
        /// </summary>
        private int _receivedDsn;
        private byte[] _requestMessage;
        private byte[] _rallenorPacket;

        public int dsn_count;
        public static int start_time;    // only used as debug value
        public static int stop_time;
        public static int speed;
        public static int request_dsn;

        // network blocking wait vars
        private ManualResetEvent _connectDone;
        /// <summary>
        /// Callers can wait on these; Reset replaces them with new unsignalled instances.
        /// </summary>
        private ManualResetEvent _sendDone;
        private ManualResetEvent _receiveDone;
        private AsyncCallback _connectAsync;
        private AsyncCallback _sendAsync;
        private AsyncCallback _receiveAsync;
        private AsyncCallback _acceptAsync;
        private Exception _exception;

        // file vars
        private PatientContainer _patientContainer;
        private PatientFileHandling _patientFileHandler;

        // debug
        private int dbg_startTime;
        /// <summary>
        /// Used only to compute and print the packets-per-minute rate in ExtractData.
        /// </summary>
        private int dbg_stopTime;
        private int dbg_dsnCount;
        private int dbg_speed;

        private bool _disposed;

        private bool _stopThread;

        private char[] _requestedUniqueId;
        private int _requestedDsn;

        private TcpListener _listener;

        /// <summary>
        /// Reset runs here so the buffers, events and callback delegates exist before
        /// StartServerListening uses them.
        /// </summary>
        public HistoryFileServer(PatientContainer patientContainer)
        {
            this._patientContainer = patientContainer;
            this._patientFileHandler = new PatientFileHandling();
            this.Reset();
        }

        // reset to nothing
        public void Reset()
        {
            // Returns the object to its unconfigured state, closing any listener and accepted
            // socket and discarding buffered data.
            this._address = null;
            this._endPoint = null;
            this._port = -1;
            this._strIpAddress = "";
            this._stopThread = false;
            this._requestedUniqueId = new char[4];

            // Shutdown closes the client-facing socket before the listener itself is stopped.
            if (this._listener != null)
            {
                this.Shutdown();
                this._listener.Stop();
            }
            if (this._stateObject != null && this._stateObject.workSocket != null)
            {
                this._stateObject.workSocket.Close();
            }
            this._listener = null;
            // A new state object discards buffered bytes and resets both offsets to zero.
            this._stateObject = new StateFileObject();
            this._isMultiRequest = false;
            this._stopDsn = 0;
            this._requestMessage = new byte[REQUEST_MESSAGE_SIZE];
            this._rallenorPacket = new byte[RECEIVE_MESSAGE_SIZE];
            this._connectDone = new ManualResetEvent(false);
            this._sendDone = new ManualResetEvent(false);
            this._receiveDone = new ManualResetEvent(false);
            // These delegates are the ones passed to every BeginSend, BeginReceive and
            // BeginAcceptSocket call.
            this._sendAsync = new AsyncCallback(SendCallback);
            this._receiveAsync = new AsyncCallback(ReceiveCallback);
            this._acceptAsync = new AsyncCallback(AcceptCallback);
            this._exception = null;
            this._disposed = false;
            this._isClientSet = false;
        }

        // put in ip addr & set unit's IP address
        public void SetPatient(string address, int port)
        {
            // IPAddress.Parse throws on text that is not an IP address; in that case _isClientSet
            // stays unchanged. The parsed address is what CheckConcurrentTcpConnection compares
            // against.
            this._strIpAddress = address;
            this._address = IPAddress.Parse(address);
            this._port = port;
            this._endPoint = new IPEndPoint(IPAddress.Parse(address), port);
            this._isClientSet = true;
        }

        public void StartServerListening(int port)
        {
            this._port = port;
            // Binds to all local interfaces on the given port.
            this._endPoint = new IPEndPoint(IPAddress.Any, this._port);
            this._stateObject = new StateFileObject();
            try
            {
                // The state object was replaced just above, so workSocket is null here and a new
                // listener is created.
                if (this._stateObject.workSocket == null || !this._stateObject.workSocket.Connected)
                {
                    this._listener = new TcpListener(this._endPoint);
                    this._listener.Start();
                    // Only one accept is started, and AcceptCallback does not start another, so
                    // only the first client is taken. The listener is passed as async state so the
                    // callback can end the accept.
                    this._listener.BeginAcceptSocket(this._acceptAsync, this._listener);
                }
            }
            catch (Exception)
            {
                // Failures such as a port already in use are only logged; no exception reaches the
                // caller.
                System.Console.WriteLine("ERROR Server Listening");
            }
        }

        private void AcceptCallback(IAsyncResult ar)
        {
            // If ending the accept fails, ProcessException sets _receiveDone so a thread waiting
            // for data is released.
            try
            {
                // Get the tcp listening object from the async state
                TcpListener listener = (TcpListener)ar.AsyncState;

                // Get the client's socket object (Pack Worker IP)
                Socket sock = listener.EndAcceptSocket(ar);

                // Store the client's socket in the state object.
                this._stateObject.workSocket = sock;

                // Signal the thread that the connection has finished
                this._connectDone.Set();

                // Start receiving from the client
                this.Receive(this._stateObject.workSocket);
            }
            catch (Exception e)
            {
                ProcessException(e, this._receiveDone);
                System.Console.WriteLine("{{{1}}}  " + e.ToString());
            }
        }

        private void Receive(Socket client)
        {
            // The async state is null because ReceiveCallback takes the socket from _stateObject.
            try
            {
                // Remember the client's socket object
                this._stateObject.workSocket = client;

                // Begin reading in some data so we know when to stop requesting
                client.BeginReceive(this._stateObject.receiveBuffer, 0, StateFileObject.RECEIVE_BUFFER_SIZE, 0, this._receiveAsync, null);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("{{{4}}}  " + e.ToString());
            }
        }

        private void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                // The socket comes from shared state, so it reflects whichever client
                // AcceptCallback or Receive stored last.
                Socket client = this._stateObject.workSocket;

                // End the asynchronous reading
                int bytesRead = client.EndReceive(ar);

                // If we read some bytes, we need to process the data
                if (bytesRead > 0)
                {
                    // Appends the new chunk after existing data; for example, with lastWrite at
                    // 300 and 1024 bytes read, lastWrite becomes 1324.
                    Array.Copy(this._stateObject.receiveBuffer, 0, this._stateObject.processBuffer, this._stateObject.lastWrite, bytesRead);
                    this._stateObject.lastWrite += bytesRead;
                }

                // Try extracting data if we have at least one rallenor packet
                if (this._stateObject.lastWrite >= 512)
                {
                    // Runs only once at least one full 512-byte packet could be present;
                    // afterwards fewer than 512 bytes remain buffered.
                    this.ExtractData();

                    // When we have reached our limit
                    //  - multi requests: we will have stopped requesting in SendCallback
                    //  - single requests: signal
                    if (!this._isMultiRequest)
                    {
                        this._receiveDone.Set();
                    }
                }

                // Remote side closed the connection
                if (bytesRead == 0)
                {
                    // A zero-byte read means the peer closed the connection. Data already buffered
                    // was processed above, and no further receive is started. Otherwise a new
                    // receive is started with the same buffer, continuing the loop.
                    client.Close();
                    return;
                }

                // Keep the ball rolling
                client.BeginReceive(this._stateObject.receiveBuffer, 0, StateFileObject.RECEIVE_BUFFER_SIZE, 0, this._receiveAsync, null);
            }
            catch (Exception e)
            {
                // Errors, including reads on a socket closed by Reset or Dispose, are recorded and
                // release any waiter on _receiveDone.
                ProcessException(e, this._receiveDone);
                System.Console.WriteLine("{{{1}}}  " + e.ToString());
            }
        }

        // Public implementation of Dispose pattern callable by consumers.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Protected implementation of Dispose pattern.
        private void Dispose(bool disposing)
        {
            // Runs its cleanup at most once; later calls do nothing. It does not close or reset
            // the wait events.
            if (!this._disposed)
            {
                if (disposing)
                {
                    if (this._listenerSocket != null)
                    {
                        this._listenerSocket.Close();
                    }
                    if (this._listener != null)
                    {
                        this._listener.Stop();
                    }
                    if (this._stateObject.workSocket != null)
                    {
                        this._stateObject.workSocket.Close();
                    }
                }
                
                this._disposed = true;
            }
        }

        public void Shutdown()
        {
            if (this._listenerSocket != null)
            {
                if (this._listenerSocket.Connected)
                {
                    // Disconnect comes before Shutdown and Close; clearing the field afterwards
                    // makes repeated calls do nothing.
                    this._listenerSocket.Disconnect(false);
                    this._listenerSocket.Shutdown(SocketShutdown.Both);
                }
                this._listenerSocket.Close();
                this._listenerSocket = null;
            }
        }

        /// <summary>
        /// Slides a window one byte at a time over the buffered data, and only starts a test while
        /// a full 512 bytes remain from lastRead, so the marker check stays inside written data. A
        /// match advances lastRead by a whole packet, which keeps the scan aligned after one packet
        /// is found.
        /// </summary>
        private void ExtractData()
        {
            // only examine positions that hold a complete 512 byte rallenor packet
            while (this._stateObject.lastWrite - this._stateObject.lastRead >= 512)
            {
                // Look for rallenor packet
                if (CheckRallenorPack(this._stateObject.processBuffer, this._stateObject.lastRead))
                {
                    // Get the dsn for manual reception
                    this._receivedDsn = (int)this._stateObject.processBuffer[this._stateObject.lastRead + 15] << 16 |
                            (int)this._stateObject.processBuffer[this._stateObject.lastRead + 16] << 8 |
                            (int)this._stateObject.processBuffer[this._stateObject.lastRead + 17];

                    // The number comes from bytes 15 to 17 of the packet, read most significant
                    // first: bytes 0x01, 0x02 and 0x03 give 0x010203, which is 66051.
                    if (this._isMultiRequest && this._stopDsn == this._receivedDsn)
                    {
                        this._receiveDone.Set();
                    }

                    // one rallenor packet is 512 bytes
                    this._stateObject.lastRead += 512;

                   /* debug */
                    dbg_dsnCount++;
                    if (dbg_dsnCount % 1000 == 999)
                    {
                        dbg_stopTime = Environment.TickCount;
                        // Packets per minute: 999 packets in 3000 ms gives 999 * 60000 / 3000 =
                        // 19980.
                        HistoryFileServer.speed = dbg_dsnCount * 60000 / (dbg_stopTime - dbg_startTime);
                        Console.WriteLine("Speed {0}", HistoryFileServer.speed);
                        dbg_startTime = Environment.TickCount;
                        dbg_dsnCount = 0;
                    }/* end debug */
                }                
                else
                {
                    // No marker here, so advancing by one byte lets the scan find a packet that
                    // starts at any offset. Bytes skipped this way are discarded by the compaction
                    // below.
                    this._stateObject.lastRead++;
                }
            }

            // move data to beginning
            Array.Copy(this._stateObject.processBuffer, this._stateObject.lastRead, this._stateObject.processBuffer, 0, this._stateObject.lastWrite - this._stateObject.lastRead);
            // After compaction the unscanned tail starts at offset 0. For example, with lastWrite
            // 1324 and lastRead 1024, 300 bytes move to the front and lastWrite becomes 300.
            this._stateObject.lastWrite = this._stateObject.lastWrite - this._stateObject.lastRead;
            this._stateObject.lastRead = 0;
        }

        /// <summary>
        /// The socket is passed as async state so SendCallback can complete the send.
        /// </summary>
        private void Send(Socket client, byte[] byteData)
        {
            // Begin sending the data to the remote device.
            client.BeginSend(byteData, 0, byteData.Length, 0, this._sendAsync, client);
        }

        /// <summary>
        /// Sets _sendDone on success; on failure ProcessException records the error and also sets
        /// _sendDone, so a waiter should check _exception.
        /// </summary>
        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                // Retrieve the socket from the state object.
                Socket handler = (Socket)ar.AsyncState;

                // Complete sending the data.
                handler.EndSend(ar);

                // Signal that the request message has been sent
                this._sendDone.Set();
            }
            catch (Exception e)
            {
                ProcessException(e, this._sendDone);
                System.Console.WriteLine("{{{5}}}  " + e.ToString());
            }
        }

        /// <summary>
        /// Reports only on _listenerSocket, not on the accepted client in _stateObject.
        /// </summary>
        public bool isConnected()
        {
            if (this._listenerSocket == null)
            {
                return false;
            }

            return this._listenerSocket.Connected;
        }

        /// <summary>
        /// The socket is shut down and the exception stored before the event is set, so a woken
        /// waiter already sees _exception.
        /// </summary>
        private void ProcessException(Exception ex, ManualResetEvent waitingEvent)
        {
            this.Shutdown();

            this._exception = ex;

            if (waitingEvent != null)
            {
                waitingEvent.Set();
            }
        }

        public bool IsClientSet()
        {
            // True only after SetPatient succeeds; Reset clears it.
            return this._isClientSet;
        }

        #region CONNECTION HANDLING
        /* Check for sockets opened to same ip but not persistent */
        private bool CheckConcurrentTcpConnection()
        {
            // Scans every active TCP connection on this machine and matches only the remote
            // address, on any port. It returns true at the first match. When no address is set,
            // Equals gets null and never matches, so the result is false.
            System.Net.NetworkInformation.IPGlobalProperties ipProp = System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties();

            System.Net.NetworkInformation.TcpConnectionInformation[] tcpInfo = ipProp.GetActiveTcpConnections();

            for (int i = 0; i < tcpInfo.Length; i++)
            {
                if (tcpInfo[i].RemoteEndPoint.Address.Equals(this._address))
                {
                    System.Console.WriteLine("Connection Exists: {0}, {1}", this._address.ToString(), tcpInfo[i].State.ToString());
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region MISC HELPER FUNCTIONS
        /// <summary>
        /// A packet is recognised by bytes 0xff, 0xfe, 0xfd, 0xfc, 0xfb and 0xfa at offsets 486 to
        /// 496 in steps of two; the odd offsets between them are not checked. The caller must
        /// ensure offset + 496 lies inside the buffer.
        /// </summary>
        private static bool CheckRallenorPack(byte[] buffer, int offset)
        {
            // Extract rallenor data
            if (buffer[offset + 486] == 0xff && buffer[offset + 488] == 0xfe && buffer[offset + 490] == 0xfd &&
                    buffer[offset + 492] == 0xfc && buffer[offset + 494] == 0xfb && buffer[offset + 496] == 0xfa)
            {
                return true;
            }
            return false;
        }

        // check without offset
        private static bool CheckRallenorPack(byte[] buffer)
        {
            // Extract rallenor data
            if (buffer[486] == 0xff && buffer[488] == 0xfe && buffer[490] == 0xfd &&
                    buffer[492] == 0xfc && buffer[494] == 0xfb && buffer[496] == 0xfa)
            {
                // This overload applies the same marker test to a packet starting at offset 0, so
                // the buffer needs at least 497 bytes.
                return true;
            }
            return false;
        }
        #endregion
    }
}
