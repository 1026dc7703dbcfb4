/*
 * Runs a blocking TCP server on port 2010 that serves one client connection at a time, in one of
 * two modes. In request mode, each 20-byte request with a two-byte header, a 4-byte number and a
 * 4-character id is checked by an 8-bit sum, and the matching patient's record is read, marked and
 * sent back. In the other mode, incoming 512-byte packets carrying six marker bytes are loaded
 * into the patient container and saved. Both loops share the listener, socket, buffers and a
 * static listening flag, and each runs until Shutdown stops the listener.
 */
using System;
using System.Text;
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace TorvoTro 
{
    class FileServer
    {
        private const long classId = 15;
        private PatientContainer _patientContainer;
        private int FILE_TCP_PORT = 2010;
        private TcpListener _server;
        private IPAddress _localAddr;
        private byte[] _receive_buffer;
        private byte[] _send_buffer;
        private int _port;
        private int _bytes_received;
        private byte _checksum;
        /// <summary>
        /// Static, so the flag is shared by every instance; while one loop runs, a later call to
        /// either listening method on any instance returns at once.
        /// </summary>
        private static bool _isListening;
        private Socket _socket;
        private int _dsnRequest;
        private char[] _uniqueId;
        private Patient _tempPatient;

        public FileServer(PatientContainer patientContainer)
        {
            _receive_buffer = new byte[512];
            _send_buffer = new byte[512];
            _uniqueId = new char[4];
            _patientContainer = patientContainer;
            _port = FILE_TCP_PORT;
            _localAddr = IPAddress.Any;
            _server = new TcpListener( _localAddr, _port );
            // The listener is started here, so connections can queue before either listening loop
            // begins accepting them.
            _server.Start();
        }

        /// <summary>
        /// This is what ends a blocked loop: stopping the listener makes a pending AcceptSocket
        /// throw, and closing the socket ends a pending Receive with a SocketException.
        /// </summary>
        public void Shutdown()
        {
            if (_server != null)
            {
                _server.Stop();
            }
            if(_socket != null){
                try
                {
                    _socket.Shutdown(SocketShutdown.Both);
                }
                catch { }
                _socket.Close();
            }
        }

        public void StopListening()
        {            
        }

        /// <summary>
        /// Blocks the calling thread until the listener is stopped.
        /// </summary>
        public void StartListening()
        {
            int count = 0;
            if( _isListening == true )
                return;
            
            _isListening = true;
            while (_isListening)
            {
                _isListening = true;
            try
            {
                _socket = _server.AcceptSocket();
            }
            catch
            {
                // Shutdown stopped the listener.
                _isListening = false;
                break;
            }

            // Each connection is served to completion before the next AcceptSocket, so a second
            // client waits until the first disconnects.
            while( _socket.Connected == true)
            {
                try
                {
                    // A request may arrive split across reads: read until all 20 bytes are in or
                    // the client closes.
                    _bytes_received = 0;
                    do
                    {
                        count = _socket.Receive(_receive_buffer, _bytes_received, 20 - _bytes_received, SocketFlags.None);
                        _bytes_received += count;
                    } while (count > 0 && _bytes_received < 20);
                    // A full 20-byte request that fails the header or checksum test is dropped
                    // without a reply, and the connection stays open.
                    if (_bytes_received == 20)
                    {
                        if (_receive_buffer[0] == 255 && _receive_buffer[1] == 0)
                        {
                            // The byte sum wraps modulo 256: if bytes 0 to 18 add up to 257, byte
                            // 19 must hold 1.
                            _checksum = 0;
                            for (int i = 0; i < _bytes_received - 1; i++)
                            {
                                _checksum += _receive_buffer[i];
                            }
                            if (_checksum == _receive_buffer[_bytes_received - 1])
                            {
                                ExtractRequestInfo();
                                if (_tempPatient != null)
                                {
                                    // The send buffer is replaced by the returned array, and the
                                    // marking step writes up to offset 496 and the last byte, so
                                    // the record must be at least 497 bytes long.
                                    _send_buffer = _patientContainer.fileHandling.ReadPatientData(_tempPatient.data_file_handle, _dsnRequest, 1);
                                    PacketRallenor(ref _send_buffer);
                                }
                                // The record is sent only when the error check returns non-zero;
                                // otherwise the request gets no reply.
                                if (_tempPatient != null && _patientContainer.fileHandling.CheckForErrors(_send_buffer) != 0)
                                {                                    
                                    _socket.Send(_send_buffer);
                                    Console.Out.WriteLine("Sent IP ({0}) ID {1}{2} DSN # {3}", _socket.LocalEndPoint.ToString(), _tempPatient.device_id[0], _tempPatient.device_id[1],_dsnRequest);
                                }
                            }
                        }
                    }
                    else if (count == 0)
                    {
                        _socket.Shutdown(SocketShutdown.Both);
                        _socket.Close();
                        break;
                    }
                }
                catch (SocketException)
                {
                    Console.Error.WriteLine("Error with 12");
                    try
                    {
                        // The socket is already closed when Shutdown ended the receive.
                        _socket.Shutdown(SocketShutdown.Both);
                    }
                    catch { }
                    _socket.Close();
                    break;
                }
            }
            }

        }

        /// <summary>
        /// Same accept and teardown structure as StartListening, but receives 512-byte packets and
        /// stores them instead of answering.
        /// </summary>
        public void StartRallenorListening()
        {
            int count = 0;
            if (_isListening == true)
                return;

            _isListening = true;
            while (_isListening)
            {
                _isListening = true;
                try
                {
                    _socket = _server.AcceptSocket();
                }
                catch
                {
                    // Shutdown stopped the listener.
                    _isListening = false;
                    break;
                }

                while (_socket.Connected == true)
                {
                    try
                    {
                        // A record may arrive split across reads: read until all 512 bytes are in
                        // or the client closes.
                        _bytes_received = 0;
                        do
                        {
                            count = _socket.Receive(_receive_buffer, _bytes_received, 512 - _bytes_received, SocketFlags.None);
                            _bytes_received += count;
                        } while (count > 0 && _bytes_received < 512);
                        // Unlike the send path, which accepts any non-zero result, the error check
                        // here must return exactly 1. CheckRallenorPack tests only the markers,
                        // not the final sum byte.
                        if (_bytes_received == 512 && CheckRallenorPack(_receive_buffer) && _patientContainer.fileHandling.CheckForErrors(_receive_buffer) == 1)
                        {
                            // The broadcast address string is passed as the packet's source, not
                            // the client's address.
                            _patientContainer.LoadPatientData(ref _receive_buffer, IPAddress.Broadcast.ToString(), false, true, false);
                            _patientContainer.SaveFileData(_receive_buffer);
                        }
                        else if (count == 0)
                        {
                            _socket.Shutdown(SocketShutdown.Both);
                            _socket.Close();
                            break;
                        }
                    }
                    catch (SocketException)
                    {
                        Console.Error.WriteLine("Error with 12");
                        try
                        {
                            // The socket is already closed when Shutdown ended the receive.
                            _socket.Shutdown(SocketShutdown.Both);
                        }
                        catch { }
                        _socket.Close();
                        break;
                    }
                }
            }
        }

        private void ExtractRequestInfo()
        {
            // Bytes 2 to 5 are read big-endian: 00 00 01 02 gives 258.
            _dsnRequest = ((int)_receive_buffer[2]) << 24 | ((int)_receive_buffer[3]) << 16 | ((int)_receive_buffer[4]) << 8 | (int)_receive_buffer[5];
            // Bytes 6 to 9 become the 4-character id, with any non-ASCII byte decoded as '?'.
            Encoding.ASCII.GetChars(_receive_buffer, 6, 4, _uniqueId, 0);
            // A null result means no patient matched, and the request loop then sends nothing.
            _tempPatient = _patientContainer.GetPatientById(_uniqueId);
        }

        /// <summary>
        /// Writes the six markers that CheckRallenorPack tests at even offsets 486 to 496, leaving
        /// the odd bytes between them untouched. It then stores the wrapping byte sum of all
        /// earlier bytes in the last byte.
        /// </summary>
        private void PacketRallenor(ref byte[] buffer)
        {
            buffer[486] = 0xFF;
            buffer[488] = 0xFE;
            buffer[490] = 0xFD;
            buffer[492] = 0xFC;
            buffer[494] = 0xFB;
            buffer[496] = 0xFA;
            // The markers are written before summing so that the checksum covers them.
            byte crc = 0;

            for (int i = 0; i < buffer.Length - 1; i++)
            {
                crc += buffer[i];
            }

            buffer[buffer.Length - 1] = crc;
        }

        private bool CheckRallenorPack(byte[] buffer)
        {
            if (buffer[486] == 0xFF && buffer[488] == 0xFE && buffer[490] == 0xFD && buffer[492] == 0xFC && buffer[494] == 0xFB && buffer[496] == 0xFA)                          
                return true;
            return false;
        }
    }
}
