using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace TorvoTro
{
    /// <summary>
    /// Creates UDP client used for file handling.
    /// </summary>
    public class FileUdpClient
    {
        private const long classId = 14; //ClassID
        
        /// <summary>
        /// File packets go out as broadcasts on this port.
        /// </summary>
        public const int UDP_FILE_SEND_PORT = 2009;

        private bool _disposed;

        private UdpClient udpClient;
        private List<Byte[]> SendQueue = new List<Byte[]>(20);

        private Byte[] send_buffer;
        private IPAddress ipAddress;
        
        /// <summary>
        /// Constructor, creates UDP client connection.
        /// </summary>
        public FileUdpClient()
        {
            udpClient = new UdpClient();
            udpClient.EnableBroadcast = true;
            send_buffer = new Byte[512];
            // Connecting to the broadcast address of the settings fixes the default destination,
            // so Send needs no endpoint.
            ipAddress = IPAddress.Parse(MivarelConfig.GET_INSTANCE()._broadcastAddress);
            // A failed connect is only logged; the client stays non-null and later sends are
            // caught in BroadcastPacket.
            try
            {
                udpClient.Connect(ipAddress, UDP_FILE_SEND_PORT);
            }
            catch
            {
                Console.Error.WriteLine("Could not create File UDP Connection");
            }
        }

        /// <summary>
        /// Broadcast packet on UDP port.
        /// </summary>
        /// <param name="buffer">Sending buffer.</param>
        public void BroadcastPacket(Byte[] buffer)
        {
            try
            {
                if (udpClient != null)
                {
                    udpClient.Send(buffer, buffer.Length);
                }
            }
            catch
            {
                Console.Error.WriteLine("Error with 13");
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the flag is set; the UdpClient is not closed here.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                _disposed = true;
            }
        }
    }
}
