/*
 * Fetches one 512-byte packet per call over a blocking TCP socket reached through WinsockTcp.
 * RequestHistoryPacket connects on first use, builds a request for the DSN, sends all of it, reads
 * exactly 512 bytes and queues them in _readBuffer. Any socket failure closes the socket, clears
 * connected and returns -1. ExtractRallenorPackets then slides a 512-byte window over the queued
 * bytes and returns the first window that passes the marker and error checks. The isServer flag
 * selects an 8-byte or a 20-byte request format.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace TorvoTro
{
    public class HistoryClientWsock : IDisposable
    {
        private const long classId = 30;   // for logging

        // Constants
        public const int RALLENOR_PORT = 2006;
        public const int FILE_PORT = 2007;

        /// <summary>
        /// _readBuffer holds received bytes not yet examined. _extractionBuffer is the sliding
        /// window, kept across calls so a packet split between two reads can still be found.
        /// </summary>
        private Queue<Byte> _readBuffer;
        private Queue<Byte> _extractionBuffer;

        private string _address;
        private bool _disposed;

        private int _port;
        private bool _isServer;
        private Char[] _uniqueId;
        private Char[] _medicalId;

        /// <summary>
        /// Tracks whether file_sync_socket is open. The socket is reused across requests until a
        /// failure or CloseSocket.
        /// </summary>
        private Boolean connected;
        private SOCKET file_sync_socket;
        private WinsockTcp winsocktcp;

        private PatientFileHandling _fileHandling;

        private Object obj = new Object();

        public HistoryClientWsock(String address, int port, bool isServer, Char[] uniqueId, Char[] medicalId)
        {
            _address = address;
            _port = port;
            _isServer = isServer;
            _uniqueId = uniqueId;
            _medicalId = medicalId;

            _readBuffer = new Queue<Byte>();
            _extractionBuffer = new Queue<Byte>();

            _fileHandling = new PatientFileHandling();

            winsocktcp = new WinsockTcp();
            connected = false;
            file_sync_socket = 0;
        }

        public int RequestHistoryPacket(int dsn)
        {
            byte[] requestMessage;
            byte[] receiveMessage = new byte[512];

            int numBytesReceived = 0, numBytesSent = 0;
            int timeout = 100;

            if (!connected)
            {
                file_sync_socket = winsocktcp.ConnectSocket(_address, (ushort)_port);
                if (file_sync_socket == -1)
                {
                    connected = false;
                    return -1;
                }
                else
                {
                    connected = true;
                    unsafe
                    {
                        // Applies a socket option once per connection, passing the 4-byte value of
                        // timeout (100).
                        WinsockTcp.setsockopt(file_sync_socket, 65535, 4102, (char*)&timeout, 4);
                    }
                }
            }

            requestMessage = CreateRequestPacket(dsn);
            // send may take fewer bytes than offered, so the loop advances by the count sent until
            // the whole request is out.
            for (int loop = 0; loop < requestMessage.Length; )
            {
                unsafe
                {
                    fixed (byte* p_requestMessage = &requestMessage[loop])
                    {
                        numBytesSent = WinsockTcp.send(file_sync_socket, p_requestMessage, (requestMessage.Length - loop), 0);
                    }
                }
                if (numBytesSent == -1)
                {
                    connected = false;
                    WinsockTcp.shutdown(file_sync_socket, 0);
                    WinsockTcp.closesocket(file_sync_socket);
                    return -1;
                }
                loop += numBytesSent;
            }

            // Reads until exactly 512 bytes have arrived. Zero means the peer closed and a
            // negative value an error; both close the socket.
            for (int loop = 0; loop < receiveMessage.Length; )
            {
                unsafe
                {
                    fixed (byte* p_receiveMessage = &receiveMessage[loop])
                    {
                        numBytesReceived = WinsockTcp.recv(file_sync_socket, p_receiveMessage, receiveMessage.Length - loop, 0);
                    }
                }

                if (numBytesReceived <= 0)
                {
                    connected = false;
                    WinsockTcp.shutdown(file_sync_socket, 0);
                    WinsockTcp.closesocket(file_sync_socket);
                    return -1;
                }
                loop += numBytesReceived;
            }

            /// Enqueue received packet
            for (int loop = 0; loop < receiveMessage.Length; loop++)
            {
                _readBuffer.Enqueue(receiveMessage[loop]);
            }

            // 1 means one packet's worth of bytes was queued; ExtractRallenorPackets retrieves it.
            return 1;
        }

        public void CloseSocket()
        { 
            if (connected == true)
            {
                connected = false;
                WinsockTcp.shutdown(file_sync_socket, 0);
                WinsockTcp.closesocket(file_sync_socket);
            }
        }

        /// <summary>
        /// Moves bytes one at a time from _readBuffer into the 512-byte window, dropping the oldest
        /// byte once the window is full. It returns a copy as soon as the window passes
        /// CheckRallenorPack and CheckForErrors returns nonzero. It returns null if the queued
        /// bytes run out first; bytes after a found packet stay queued for the next call.
        /// </summary>
        public byte[] ExtractRallenorPackets()
        {
            byte[] validPacket = null;

            while (_readBuffer.Count > 0)
            {
                /// remove leading byte if extraction buffer is full
                if (_extractionBuffer.Count >= 512)
                {
                    _extractionBuffer.Dequeue();
                }

                /// enqueue new byte
                _extractionBuffer.Enqueue(_readBuffer.Dequeue());

                /// check for valid packets
                if (_extractionBuffer.Count >= 512 && CheckRallenorPack(_extractionBuffer.ToArray()) && _fileHandling.CheckForErrors(_extractionBuffer.ToArray()) != 0)
                {
                    validPacket = _extractionBuffer.ToArray();
                    // Clearing the window means the next packet is assembled only from bytes after
                    // this one.
                    _extractionBuffer.Clear();
                    return validPacket;
                }
            }

            return validPacket;
        }

        /// <summary>
        /// Server form: the 8-byte layout of HistoryClient's single request, with a 24-bit DSN and
        /// a checksum over bytes 0–4. Otherwise 20 bytes: a 32-bit DSN at 2–5, then four uniqueId
        /// and eight medicalId characters cut to their low bytes, a zero at 18, and at 19 the low
        /// byte of the sum of bytes 0–18. uniqueId needs at least 4 entries and medicalId at least
        /// 8.
        /// </summary>
        private byte[] CreateRequestPacket(int dsnRequest)
        {
            byte[] requestMessage;
            int checkSum = 0;

            if (_isServer)
            {
                requestMessage = new byte[8];
                requestMessage[0] = 0xFF;
                requestMessage[1] = 0x00;
                requestMessage[2] = (byte)((dsnRequest >> 16) & 0xFF);
                requestMessage[3] = (byte)((dsnRequest >> 8) & 0xFF);
                requestMessage[4] = (byte)(dsnRequest & 0xFF);

                for (int loop = 0; loop < 5; loop++)
                {
                    checkSum += requestMessage[loop];
                }
                requestMessage[5] = (byte)(checkSum);

                requestMessage[6] = 0xFE;
                requestMessage[7] = 0x01;
            }
            else
            {
                requestMessage = new byte[20];
                requestMessage[0] = 0xFF;
                requestMessage[1] = 0x00;

                requestMessage[2] = (byte)((dsnRequest >> 24) & 0xFF);
                requestMessage[3] = (byte)((dsnRequest >> 16) & 0xFF);
                requestMessage[4] = (byte)((dsnRequest >> 8) & 0xFF);
                requestMessage[5] = (byte)(dsnRequest & 0xFF);

                requestMessage[6] = (byte)(_uniqueId[0]);
                requestMessage[7] = (byte)(_uniqueId[1]);
                requestMessage[8] = (byte)(_uniqueId[2]);
                requestMessage[9] = (byte)(_uniqueId[3]);

                requestMessage[10] = (byte)(_medicalId[0]);
                requestMessage[11] = (byte)(_medicalId[1]);
                requestMessage[12] = (byte)(_medicalId[2]);
                requestMessage[13] = (byte)(_medicalId[3]);
                requestMessage[14] = (byte)(_medicalId[4]);
                requestMessage[15] = (byte)(_medicalId[5]);
                requestMessage[16] = (byte)(_medicalId[6]);
                requestMessage[17] = (byte)(_medicalId[7]);

                requestMessage[18] = 0;
                checkSum = 0;
                for (int loop = 0; loop < 19; loop++)
                {
                    checkSum += requestMessage[loop];
                }
                requestMessage[19] = (byte)(checkSum);
            }

            return requestMessage;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                _disposed = true;
            }
        }

        /// <summary>
        /// Same marker test as HistoryClient; the buffer needs at least 497 bytes.
        /// </summary>
        private bool CheckRallenorPack(byte[] buffer)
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
