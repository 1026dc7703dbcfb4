using System;
using System.Net;
using System.Net.Sockets;

namespace TorvoTro
{
    using System;
    using System.Net;
    using System.Net.Sockets;

    class CommandClient
    {
        #region Constants
        private const long classId = 6;
        public const int UDP_DONGLE_SEND_PORT = 2015;
        public const int UDP_RALLENOR_SEND_PORT = 2004;
        #endregion Constants

        #region Class Variables
        // Flag: Has Dispose already been called?
        bool _disposed = false;
        private Socket _clientSocket;
        #endregion Class Variables


        #region Constructors
        public CommandClient()
        {
        }
        #endregion Constructors

        #region Public Methods
        /// <summary>
        /// Opens a new UDP socket for each call and sends one datagram. Any failure, including an
        /// unparsable address, is only written to stderr and never reaches the caller.
        /// </summary>
        public void SendCommandPacket(byte[] buffer, string address, int port)
        {
            try
            {
                EndPoint serverEndPoint = new IPEndPoint(
                IPAddress.Parse(address), port);

                _clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                // A blocking send that cannot finish within 100 ms throws and lands in the catch.
                _clientSocket.SendTimeout = 100;
                _clientSocket.SendTo(buffer, serverEndPoint);
            }
            catch
            {
                Console.Error.WriteLine("Error with 10");
                
                // The socket is still null here when IPAddress.Parse threw before the socket was
                // created.
                if (_clientSocket != null) _clientSocket.Close();
            }
            finally
            {
                // Runs whether or not the send failed.
                Dispose();
            }
        }
        #endregion

        #region Dispose Functions
        /// <summary>
        /// Releases the client socket.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Dispose method that does the dispose
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this._disposed)
            {
                // If disposing equals true, dispose all managed
                // and unmanaged resources.
                if (disposing)
                {
                    if (_clientSocket != null) _clientSocket.Close();
                }

                // Note disposing has been done.
                _disposed = true;
            }
        }
        #endregion Dispose Functions
    }
}
