/*
 * Holds the receive buffer and the accumulation buffer, with read and write offsets, that
 * HistoryClient's receive callback fills and ExtractData consumes and compacts.
 */
using System.Net.Sockets;

namespace TorvoTro
{
    public class StateObject
    {
        public volatile byte[] receiveBuffer = new byte[RECEIVE_BUFFER_SIZE];
        public volatile byte[] processBuffer = new byte[PROCESS_BUFFER_SIZE];

        public volatile int lastRead = 0;
        public volatile int lastWrite = 0;
        public int lastDsn = 0;

        public const int PROCESS_BUFFER_SIZE = 5012;
        public const int RECEIVE_BUFFER_SIZE = 1024;
    }
}
