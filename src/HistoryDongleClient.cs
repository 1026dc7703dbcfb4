/*
 * Runs a TCP client that requests numbered 32-byte records (DSNs) from a dongle and hands each
 * valid record to a PatientContainer. SetPatient supplies the endpoint, and StartClient connects,
 * starts the receive loop once per connection, sends an 8-byte request and waits briefly for an
 * answer. ReceiveCallback appends incoming bytes to the StateObjectDongle process buffer and
 * re-arms itself. ExtractData scans that buffer for valid records, saves them and signals the
 * waiting caller. Shutdown, Reset and ProcessException tear the socket down and release any thread
 * blocked on one of the three ManualResetEvents.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Timers;
using System.IO;
using System.IO.Ports;
using System.Threading;
namespace TorvoTro
{
    /// <summary>
    /// Holds the receive state shared by ReceiveCallback and ExtractData. New bytes are appended at
    /// lastWrite, records are consumed from lastRead, and the unread tail is then moved back to
    /// index 0.
    /// </summary>
    public class StateObjectDongle
    {
        /// <summary>
        /// Five receive buffers' worth of space; the receive buffer itself holds 33 records of 32
        /// bytes.
        /// </summary>
        public const int PROCESS_BUFFER_SIZE = 5280;
        public const int RECEIVE_BUFFER_SIZE = 1056;
        public volatile System.Net.Sockets.Socket workSocket=null;
        public volatile Byte[] receiveBuffer = new Byte[StateObjectDongle.RECEIVE_BUFFER_SIZE];
        public volatile Byte[] processBuffer = new Byte[StateObjectDongle.PROCESS_BUFFER_SIZE];
        public volatile int lastRead = 0;
        public volatile int lastWrite = 0;
        /// <summary>
        /// DSN bookkeeping slot that no code shown here reads.
        /// </summary>
        public int lastDsn = 0;
    }

    /// <summary>
    /// Only one request is meant to be in flight at a time, because a single request buffer, state
    /// object and event set are shared between the caller and the socket callbacks.
    /// </summary>
    public class HistoryDongleClient: IDisposable
    {
        private const Int64 classId = 30;

        private const int REQUEST_MESSAGE_SIZE = 8;
        private const int RECEIVE_MESSAGE_SIZE = 32;
        public const int DONGLE_PORT = 2016; 
        
        private IPAddress _address;
        private IPEndPoint _endPoint;
        private string _strIpAddress;
        private int _port;
        private bool _isClientSet;        
        private volatile System.Net.Sockets.Socket _clientSocket = null;
        
        private bool _isMultiRequest;
        private int _stopDsn;
        private int _receivedDsn;
        
        private Byte[] _requestMessage;
        private Byte[] _rallenorPacket;
        
        public int dsn_count = 0;
        public static int start_time = 0;
        public static int stop_time = 0;
        public static int speed = 0;
        public static int request_dsn = 0;
        
        /// <summary>
        /// Replaced whenever a new socket is created, so leftover bytes from an earlier connection
        /// are discarded.
        /// </summary>
        private StateObjectDongle _stateObject = new StateObjectDongle();
        
        private ManualResetEvent _connectDone; 
        private ManualResetEvent _sendDone;
        private ManualResetEvent _receiveDone;
      

        private AsyncCallback _connectAsync;
        private AsyncCallback _sendAsync;
        private AsyncCallback _receiveAsync;
        private Exception _exception;

        private PatientContainer _patientContainer;
        private PatientFileHandling _patientFileHandler;
        
        private int dbg_startTime;
        private int dbg_stopTime;
        private int dbg_dsnCount;
        private int dbg_speed;
        private bool _disposed;

        public HistoryDongleClient(PatientContainer patientContainer)
        {
            _patientContainer = patientContainer;
            _patientFileHandler = new PatientFileHandling();
            // Also builds the events and callback delegates, so every public method depends on
            // this call having run.
            this.Reset();
        }

        /// <summary>
        /// Closes a connected socket and rebuilds all per-connection state, so the next StartClient
        /// opens a fresh connection.
        /// </summary>
        public void Reset()
        {
            _address = null;
            _endPoint = null;
            _port = -1;
            _strIpAddress = "";
            if (_clientSocket != null)
            {
                if(_clientSocket.Connected)
                    Shutdown();
            }
            _clientSocket = null;

            _stateObject = new StateObjectDongle();

            _isMultiRequest = false;
            _stopDsn = 0;
            
            _requestMessage = new Byte[REQUEST_MESSAGE_SIZE];
            _rallenorPacket = new Byte[RECEIVE_MESSAGE_SIZE];
            
            _connectDone = new ManualResetEvent(false);
            _sendDone = new ManualResetEvent(false);
            _receiveDone = new ManualResetEvent(false);

            _connectAsync = new AsyncCallback(ConnectCallback);
            _sendAsync = new AsyncCallback(SendCallback);
            _receiveAsync = new AsyncCallback(ReceiveCallback);
            _exception = null;

            _disposed = false;
            _isClientSet = false;
        }

        /// <summary>
        /// IPAddress.Parse throws on a malformed address, and in that case _isClientSet stays
        /// false.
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
        /// Returns false when the connect fails or an exception is raised. It returns true once the
        /// request is sent, even if the 500 ms wait times out before any record arrives.
        /// </summary>
        public Boolean StartClient(int dsnRequest, Boolean multiReq)
        {            
            try
            {
                if (_clientSocket == null)
                {
                    _clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);                    
                    _stateObject = new StateObjectDongle();
                    // The result is not used; the call only logs an existing connection to the
                    // same address.
                    CheckConcurrentTcpConnection();
                }
               
                if (!_clientSocket.Connected)
                {
                    _clientSocket.BeginConnect(_endPoint, _connectAsync, _clientSocket);
                    // Blocks until ConnectCallback signals, either on success or through
                    // ProcessException after a failure.
                    _connectDone.WaitOne();
                    _connectDone.Reset();
                    if (!_clientSocket.Connected)
                    {
                        return false;
                    }
                
                
                    dbg_startTime = Environment.TickCount;
                    dbg_dsnCount = 0;
                    // The receive loop is started only on a new connection; later calls on the
                    // same socket only send.
                    Receive(_clientSocket);

                    System.Console.WriteLine("Connecting");
                }
                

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
                // Receive results arrive asynchronously, so this wait is capped at 500 ms and the
                // event is reset for the next call.
                _receiveDone.WaitOne(500, false);
                _receiveDone.Reset();



                return true;
            }
            catch (Exception e)
            {
                Shutdown();
                System.Console.WriteLine("{{{2}}}  " + e.ToString());
            }
            return false;
        } 

        /// <summary>
        /// On failure ProcessException closes the socket and still sets the event, so StartClient
        /// never waits forever.
        /// </summary>
        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {                
                Socket client = (Socket)ar.AsyncState;
                client.EndConnect(ar);
                _connectDone.Set();
            }
            catch (Exception e)
            {
                this.ProcessException(e, _connectDone);
                System.Console.WriteLine("{{{3}}}  " + e.ToString());
            }
        }
        private void Receive(Socket client)
        {
            try
            {
                _stateObject.workSocket = client;
                // No state object is passed; the callback reads the socket from
                // _stateObject.workSocket, which Shutdown clears.
                client.BeginReceive(_stateObject.receiveBuffer, 0, StateObjectDongle.RECEIVE_BUFFER_SIZE, 0, _receiveAsync, null);
                
            }
            catch (Exception e)
            {
                System.Console.WriteLine("{{{4}}}  " + e.ToString());
            }
        }

        /// <summary>
        /// Each completion appends the bytes to the process buffer, extracts records once at least
        /// 32 bytes are buffered, and starts the next receive.
        /// </summary>
        private void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                Socket client = _stateObject.workSocket;
                if (client == null)
                { 
                    return; 
                }
                int bytesRead = client.EndReceive(ar);
                if (bytesRead > 0)
                {
                    Array.Copy(_stateObject.receiveBuffer, 0, _stateObject.processBuffer, _stateObject.lastWrite, bytesRead);
                    _stateObject.lastWrite += bytesRead;
                }

                if (_stateObject.lastWrite >= RECEIVE_MESSAGE_SIZE)
                {
                    ExtractData();
                    // A single request is answered by the first extraction pass. A multi request
                    // is signalled only from ExtractData, when the stop DSN arrives.
                    if (!_isMultiRequest)
                    { 
                        _receiveDone.Set(); 
                    }
                }
                // A zero-byte read means the server closed the connection, so the loop ends there;
                // the next failed send shuts the socket down.
                if (bytesRead == 0)
                {
                    _receiveDone.Set();
                    return;
                }
                client.BeginReceive(_stateObject.receiveBuffer, 0, StateObjectDongle.RECEIVE_BUFFER_SIZE, 0, _receiveAsync, null);
                
            }
            catch (Exception e)
            {
                this.ProcessException(e, _receiveDone);
                System.Console.WriteLine("{{{1}}}  " + e.ToString());
            }
        }

        /// <summary>
        /// Asks for a run of records; _stopDsn is set nine past the first DSN, so ten records are
        /// expected before the caller is released. Example: dsnRequest 100 gives _stopDsn 109.
        /// </summary>
        private void CreateMultiRequestPacket(int dsnRequest)
        {
            int checksum = 0;
            _isMultiRequest = true;
            _stopDsn = dsnRequest + 9;
            _requestMessage[0] = 247; // F7
            _requestMessage[1] = 2; // MSG_TYPE   
            // The DSN is sent as three big-endian bytes, so any bits above 0xFFFFFF are dropped.
            _requestMessage[2] = (Byte)((dsnRequest >> 16) & 0xFF); // DSN 1           
            _requestMessage[3] = (Byte)((dsnRequest >> 8) & 0xFF);  // DSN 2
            _requestMessage[4] = (Byte)(dsnRequest & 0xFF);         // DSN 3
            for (int i = 0; i < 5; i++)
            {
                // The checksum is the low byte of the sum of the first five bytes. Example: DSN
                // 0x000102 with type 1 gives 247+1+0+1+2 = 251.
                checksum += _requestMessage[i];
            }
            _requestMessage[5] = (Byte)checksum;  //CHECKSUM

            _requestMessage[6] = 254; // FE
            _requestMessage[7] = 1; // ACCESS WORD
        }

        /// <summary>
        /// Builds the same 8-byte frame with message type 1 and clears the multi-request flag, so
        /// the next record pass releases the caller.
        /// </summary>
        private void CreateRequestPacket(int dsnRequest)
        {
            int checksum = 0;
            _isMultiRequest = false;

            _requestMessage[0] = 247; // F7
            _requestMessage[1] = 1; // MESSAGE_TYPE
            _requestMessage[2] = (Byte)((dsnRequest >> 16) & 0xFF);  //DSN
            _requestMessage[3] = (Byte)((dsnRequest >> 8) & 0xFF);   //DSN
            _requestMessage[4] = (Byte)(dsnRequest & 0xFF);          //DSN
            for (int i = 0; i < 5; i++)
            {
                checksum += _requestMessage[i];
            }
            _requestMessage[5] = (Byte)checksum;  //CHECKSUM

            _requestMessage[6] = 254; // FE
            _requestMessage[7] = 1; // ACCESS WORD
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only closes the socket. Unlike Shutdown, it does not null the socket, clear workSocket
        /// or shut down the connection.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    if (_clientSocket != null)
                    {
                        _clientSocket.Close();
                    }
                }
                _disposed = true;
            }
        }

        /// <summary>
        /// Safe to call repeatedly: a null socket is skipped, and Shutdown and Disconnect run only
        /// while the socket reports itself connected.
        /// </summary>
        public void Shutdown()
        {
            // The receive that the shutdown completes then ends without re-arming.
            _stateObject.workSocket = null;
            if (_clientSocket != null)
            {
                if (_clientSocket.Connected)
                {
                    _clientSocket.Shutdown(SocketShutdown.Both);
                    _clientSocket.Disconnect(false);
                }
                _clientSocket.Close();
                _clientSocket = null;
            }
        }
        

        /// <summary>
        /// Walks the buffer one byte at a time until CheckDongleForErrors accepts a 32-byte record
        /// at lastRead. Each accepted record is consumed whole, and each rejected byte is skipped
        /// so the stream can resynchronise.
        /// </summary>
        private void ExtractData()
        {
            String s = "";
            while (_stateObject.lastWrite - _stateObject.lastRead >= RECEIVE_MESSAGE_SIZE)
            {
                if (PatientFileHandling.CheckDongleForErrors(_stateObject.processBuffer, _stateObject.lastRead) == 1)
                {                    
                    // The same 32-byte array is refilled and handed to SaveFileData for each
                    // record.
                    Array.Copy(_stateObject.processBuffer, (int)_stateObject.lastRead,  _rallenorPacket, 0, RECEIVE_MESSAGE_SIZE);
                    _patientContainer.SaveFileData(_rallenorPacket);
                    
                    // The DSN is read big-endian from record bytes 1 to 3, the same layout used in
                    // the request.
                    _receivedDsn = (_stateObject.processBuffer[_stateObject.lastRead + 1] << 16) |
                                    (_stateObject.processBuffer[_stateObject.lastRead + 2] << 8) |
                                    (_stateObject.processBuffer[_stateObject.lastRead + 3]);
                    s += String.Format("{0}, ", _receivedDsn);
                   
                    if (_isMultiRequest && _stopDsn == _receivedDsn)
                    {
                        _receiveDone.Set();
                    }

                    _stateObject.lastRead += RECEIVE_MESSAGE_SIZE;
                    dbg_dsnCount++;

                    // The count starts at zero, so the first report comes after 999 records. The
                    // speed is records per minute: 999 records in 3000 ms gives 999*60000/3000 =
                    // 19980.
                    if (dbg_dsnCount % 1000 == 999)
                    {
                        dbg_stopTime = Environment.TickCount;
                        speed = dbg_dsnCount * 60000 / (dbg_stopTime - dbg_startTime);
                        Console.WriteLine("Dongle Speed {0}", speed);
                        dbg_startTime = Environment.TickCount;
                        dbg_dsnCount = 0;
                        
                    }
                }
                else
                {
                    _stateObject.lastRead++;
                }
            }
            Console.WriteLine(s);
            // Moves the incomplete tail, always under 32 bytes, to the front so the next receive
            // appends directly after it.
            Array.Copy(_stateObject.processBuffer, (int)_stateObject.lastRead, _stateObject.processBuffer, 0, _stateObject.lastWrite-_stateObject.lastRead);
            _stateObject.lastWrite = _stateObject.lastWrite - _stateObject.lastRead;
            _stateObject.lastRead = 0;
        }
        private void Send(Socket client, Byte[] byteData)
        {
            // The completion only sets _sendDone, which no code shown here waits on.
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
        public bool isConnected()
        {
            if (_clientSocket == null)
                return false;
            else
                return _clientSocket.Connected;
        }

        /// <summary>
        /// Order matters here: the socket is closed before the waiting thread wakes, so the woken
        /// thread finds the client already torn down.
        /// </summary>
        private void ProcessException(Exception ex, ManualResetEvent waitingEvent)
        {
            Shutdown();
            _exception = ex;
            if (waitingEvent != null)
            {
                waitingEvent.Set();
            }
        }
        public bool IsClientSet()
        {
            return _isClientSet;
        }

        /// <summary>
        /// Returns true on the first active TCP connection whose remote address matches the dongle
        /// address, whatever its state.
        /// </summary>
        private Boolean CheckConcurrentTcpConnection()
        {
            Boolean ret = false;

            IPGlobalProperties ipGlobal = IPGlobalProperties.GetIPGlobalProperties();
            TcpConnectionInformation[] tcpConnections = ipGlobal.GetActiveTcpConnections();
            for (int i = 0; i < tcpConnections.Length; i++)
            {

                if (tcpConnections[i].RemoteEndPoint.Address.Equals(_address))
                {
                    Console.WriteLine("Dongle Connection Exists: {0}, {1}", _address.ToString(), tcpConnections[i].State.ToString());
                    return true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Checks six marker bytes at even offsets 486 to 496, descending from 0xFF to 0xFA,
        /// counted from offset. The buffer must extend at least 497 bytes past offset.
        /// </summary>
        private static Boolean CheckRallenorPack(Byte[] buffer, int offset)
        {
            if (buffer[offset + 486] == 0xFF && buffer[offset + 488] == 0xFE && buffer[offset + 490] == 0xFD
                && buffer[offset + 492] == 0xFC && buffer[offset + 494] == 0xFB && buffer[offset + 496] == 0xFA)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same marker test as the overload above, with the markers counted from the start of the
        /// buffer.
        /// </summary>
        private static Boolean CheckRallenorPack(Byte[] buffer)
        {
            if (buffer[486] == 0xFF && buffer[488] == 0xFE
                && buffer[490] == 0xFD && buffer[492] == 0xFC
                && buffer[494] == 0xFB && buffer[496] == 0xFA)
            {
                return true;
            }
            return false;
        }
    }
}
