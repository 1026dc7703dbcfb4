// Stand-in for the Winsock (ws2_32) calls of HistoryClientWsock: the ws2_32 library does not
// exist under Mono on Linux, so each SOCKET number here names a managed
// System.Net.Sockets.Socket kept in a table. Only the calls the program makes are provided.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace TorvoTro
{
    /// <summary>
    /// A socket number as Winsock hands it out; -1 is the invalid socket.
    /// </summary>
    public struct SOCKET
    {
        private int _number;

        public static implicit operator SOCKET(int number)
        {
            SOCKET socket;
            socket._number = number;
            return socket;
        }

        public static implicit operator int(SOCKET socket)
        {
            return socket._number;
        }
    }

    public class WinsockTcp
    {
        private const int SOL_SOCKET = 65535;
        private const int SO_RCVTIMEO = 4102;
        private static Dictionary<int, Socket> _sockets = new Dictionary<int, Socket>();
        private static int _nextSocket = 1;
        private static object _lock = new object();

        /// <summary>
        /// Opens a TCP connection; returns -1 when it cannot be made.
        /// </summary>
        public SOCKET ConnectSocket(string address, ushort port)
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                socket.Connect(IPAddress.Parse(address), port);
            }
            catch (Exception)
            {
                socket.Close();
                return -1;
            }
            lock (_lock)
            {
                _sockets[_nextSocket] = socket;
                return _nextSocket++;
            }
        }

        private static Socket Find(SOCKET s)
        {
            lock (_lock)
            {
                Socket socket;
                _sockets.TryGetValue(s, out socket);
                return socket;
            }
        }

        /// <summary>
        /// Only SOL_SOCKET/SO_RCVTIMEO (a receive timeout in ms) is known; anything else fails.
        /// </summary>
        public static unsafe int setsockopt(SOCKET s, int level, int optname, char* optval, int optlen)
        {
            Socket socket = Find(s);
            if (socket == null || level != SOL_SOCKET || optname != SO_RCVTIMEO || optlen < 4)
            {
                return -1;
            }
            socket.ReceiveTimeout = *(int*)optval;
            return 0;
        }

        public static unsafe int send(SOCKET s, byte* buf, int len, int flags)
        {
            Socket socket = Find(s);
            byte[] data = new byte[len];
            Marshal.Copy((IntPtr)buf, data, 0, len);
            try
            {
                return socket.Send(data, 0, len, SocketFlags.None);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public static unsafe int recv(SOCKET s, byte* buf, int len, int flags)
        {
            Socket socket = Find(s);
            byte[] data = new byte[len];
            int received;
            try
            {
                received = socket.Receive(data, 0, len, SocketFlags.None);
            }
            catch (Exception)
            {
                return -1;
            }
            Marshal.Copy(data, 0, (IntPtr)buf, received);
            return received;
        }

        /// <summary>
        /// how: 0 receive, 1 send, 2 both, as in Winsock.
        /// </summary>
        public static int shutdown(SOCKET s, int how)
        {
            Socket socket = Find(s);
            try
            {
                socket.Shutdown(how == 0 ? SocketShutdown.Receive : how == 1 ? SocketShutdown.Send : SocketShutdown.Both);
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public static int closesocket(SOCKET s)
        {
            Socket socket = Find(s);
            if (socket == null)
            {
                return -1;
            }
            lock (_lock)
            {
                _sockets.Remove(s);
            }
            socket.Close();
            return 0;
        }
    }
}
