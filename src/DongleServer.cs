using System;
using System.Net;
using System.Net.Sockets;

namespace TorvoTro
{
    /// <summary>
    /// Class that takes care of getting patient data from the dongle.
    /// </summary>
    class DongleServer
    {
        private const long classId = 9;
        
        public const int DONGLE_UDP_PORT = 2011;

        private string _ipAddress;
        private Socket receiveSocket;
        private EndPoint bindEndPoint;
        private byte[] recBuffer;

        private PatientContainer _patientContainer;
        private PatientFileHandling _fileHandler;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="patientContainer"></param>
        public DongleServer(PatientContainer patientContainer)
        {
            // Set variables.
            _patientContainer = patientContainer;

            _fileHandler = new PatientFileHandling();
        }

        /// <summary>
        /// Shut down the server
        /// </summary>
        public void Shutdown()
        {
            if (receiveSocket != null)
            {
                // A UDP socket is never connected, so it is closed without a Shutdown; closing
                // makes a pending BeginReceiveFrom complete, and the callback then swallows the
                // failure to re-arm.
                receiveSocket.Close();
            }
        }

        /// <summary>
        /// Start the UDP server to recieve information from the dongle.
        /// </summary>
        /// <param name="port">The port to start the server on</param>
        /// <returns>Always 1.</returns>
        public int ConnectServer(int port)
        {
            receiveSocket = new Socket(AddressFamily.InterNetwork,
                                        SocketType.Dgram, ProtocolType.Udp);
            bindEndPoint = new IPEndPoint(IPAddress.Any, port);
            // Each datagram is read into one shared 32-byte buffer; longer datagrams cannot be
            // read whole.
            recBuffer = new byte[32];
            
            receiveSocket.Bind(bindEndPoint);
            receiveSocket.BeginReceiveFrom(recBuffer, 0, recBuffer.Length,
                                            SocketFlags.None, ref bindEndPoint, new AsyncCallback(MessageReceivedCallback), this);
            return 1;
        }

        #region Internal Dongle
        /// <summary>
        /// Callback for a message recieved, loads and stores the patient data and restarts receiving.
        /// </summary>
        /// <param name="result"></param>
        private void MessageReceivedCallback(IAsyncResult result)
        {
            // A fresh endpoint receives the sender address so bindEndPoint keeps the local bind
            // address.
            EndPoint RemoteEndPoint = new IPEndPoint(0, 0);
            try
            {
                int received = receiveSocket.EndReceiveFrom(result, ref RemoteEndPoint);
                Array.Clear(recBuffer, received, recBuffer.Length - received);
                _ipAddress = RemoteEndPoint.ToString();
            }
            catch
            {
                Console.Error.WriteLine("Error with 0");
                // An empty address has no colon, so the check below skips processing after a
                // failed receive.
                _ipAddress = "";
            }
            
            // Data is used only if it passes the dongle error check and the sender string has an
            // "address:port" form; the port is stripped before loading.
            if ((PatientFileHandling.CheckDongleForErrors(recBuffer) == 1) && (_ipAddress.IndexOf(':') > 0))
            {

                // Load the received data into the patient container
                _patientContainer.LoadPatientData(ref recBuffer, _ipAddress.Substring(0, _ipAddress.IndexOf(':')), true, true, false);

                // Save the received buffer
                _patientContainer.SaveFileData(recBuffer);
            }
            // Receiving is always re-armed, even after a bad packet, so one error does not stop
            // the server.
            try
            {
                receiveSocket.BeginReceiveFrom(recBuffer, 0, recBuffer.Length,
                                                SocketFlags.None, ref bindEndPoint, new AsyncCallback(MessageReceivedCallback), this);
            }
            catch
            {
            }
        }
        
        #endregion Internal Dongle
    }
}
