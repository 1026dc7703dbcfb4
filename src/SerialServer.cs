/*
 * Reads fixed 512-byte frames from a serial port set to 115200 baud, 8 data bits, no parity and
 * one stop bit, and passes each valid frame to the PatientContainer. The DataReceived handler
 * keeps a sliding window of the last 512 bytes. When the window holds the marker bytes and
 * PatientFileHandling.CheckForErrors returns 1, the handler loads and saves the frame and records
 * the receive time. AutoConnect uses that time to decide whether to rescan ports, and during a
 * scan it waits for the handler to set _isConnected.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO.Ports;


namespace TorvoTro
{
    public class SerialServer
    {
		private const long classId = 31;

        private SerialPort _serialPort;
        private bool _isConnected;
        /// <summary>
        /// Static, so all instances share one window, and each constructor replaces it.
        /// </summary>
        private static Queue<byte> _receiveBuf;
        private PatientContainer _patientContainer;
        private PatientFileHandling _fileHandler;

        /// <summary>
        /// DateTime ticks of the last accepted frame; 0 until one arrives, so the first AutoConnect
        /// always scans.
        /// </summary>
        private long _lastReceiveTime;

        public SerialServer(PatientContainer patientContainer)
		{
			_receiveBuf = new Queue<byte>();
			_patientContainer = patientContainer;
            _fileHandler = new PatientFileHandling();

			/* create serial port	*/
			_serialPort = new SerialPort();
			/* setup serial port	*/
			_serialPort.BaudRate = 115200;
			_serialPort.DataBits = 8;
			_serialPort.Parity = Parity.None;
			_serialPort.DtrEnable = true;
			_serialPort.RtsEnable = true;
			_serialPort.StopBits = StopBits.One;

			/* setup receive event */
			_serialPort.DataReceived += new SerialDataReceivedEventHandler(OnDataReceived);
		}

        private void OnDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Runs on the port's event thread, which can set _isConnected while AutoConnect is
            // busy-waiting.
            while (_serialPort.IsOpen && _serialPort.BytesToRead > 0)
            {
                
                // Dropping the oldest byte keeps the window at 512, so a frame is found at
                // whatever byte offset it starts.
                if (_receiveBuf.Count >= 512) _receiveBuf.Dequeue(); // Dump Byte

                try
                {
                    _receiveBuf.Enqueue((byte)_serialPort.ReadByte()); // Add Byte
                }
                catch
                {

                }

                if (_receiveBuf.Count == 512 && CheckSerialPack(_receiveBuf.ToArray()) && _fileHandler.CheckForErrors(_receiveBuf.ToArray()) == 1)
                {
                    _isConnected = true;
                    byte[] temp = _receiveBuf.ToArray();
                    // Emptying the window makes the next frame build up from scratch so the same
                    // bytes are not matched twice.
                    _receiveBuf.Clear();
                    // temp is passed by ref, so SaveFileData receives the array as LoadPatientData
                    // leaves it.
                    _patientContainer.LoadPatientData(ref temp, null, true, true, false);
                    _patientContainer.SaveFileData(temp);
                    _lastReceiveTime = DateTime.Now.Ticks;

                }
            }
        }

        public int SendDataPacket(byte[] sendPacket)
        {
            
			// Returns 0 only when Write throws; with the port closed nothing is written and 1 is
			// still returned.
			int sendState = 1;

			if(_serialPort.IsOpen){
			    try{
				    _serialPort.Write(sendPacket, 0, sendPacket.Length);
			    } catch {
				    sendState = 0;
			    }
            }

			return sendState;
        }

        private bool CheckSerialPack(byte[] buffer)
        {

            // Requires 255 down to 250 at the even offsets 486 to 496.
            if (buffer[486] == 255 && buffer[488] == 254 &&
                buffer[490] == 253 && buffer[492] == 252 &&
                buffer[494] == 251 && buffer[496] == 250)
                return true;
            else
                return false;
        }

        public void Shutdown()
        {

            if (_serialPort != null)
            {
                 _serialPort.Dispose();
            }

        }

        public void AutoConnect()
        {
            long lastComCheckMs = 0;
            string[] portNames = SerialPort.GetPortNames();
            DateTime currentTime;

            // If Recieved in Last Ten Seconds Skip
            if (DateTime.Now.Ticks - _lastReceiveTime < 10000 * 10000)
            {
                // Ticks are 100 ns each, so 10000 * 10000 is 10 seconds; a frame within that time
                // skips the scan.
                return;
            }

            _isConnected = false;

            for (int i = 0; !_isConnected && i < portNames.Length; i++)
            {
                try
                {
                    if (_serialPort.IsOpen)
                    {
                        _serialPort.Close();
                    }

                    _serialPort.PortName = portNames[i];

                    _serialPort.Open();

                    currentTime = DateTime.Now;

                    lastComCheckMs = currentTime.Ticks;

                    // Busy-waits 1.4 seconds (1400 * 10000 ticks) on the open port so
                    // OnDataReceived can set _isConnected and end the scan; a port that fails to
                    // open is skipped by the catch.
                    do
                    {
                        currentTime = DateTime.Now;

                    } while (currentTime.Ticks - lastComCheckMs < 1400 * 10000);

                }
                catch
                {

                }
            }
        }

        public bool IsConnected()
        {
            return _isConnected;
        }

    }
}
