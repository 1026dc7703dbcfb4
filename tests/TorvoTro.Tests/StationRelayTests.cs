/*
 * Exercises how records travel between stations: the station forwarding live records over UDP port
 * 2009, answering 20-byte history requests, a client station taking relayed records and asking for
 * the ones it lacks, and the TCP file server on port 2010. To see the outgoing UDP traffic, a test
 * shuts down the station's own listener and binds port 2009 itself, then filters packets by
 * length. Sent messages are built by hand with a 20-byte layout whose last byte is a checksum over
 * the first 19.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MonitorStandIn;
using Xunit;

namespace TorvoTro.Tests
{
    public class StationRelayTests
    {
        /// <summary>
        /// This is where relayed records are sent so that the station under test receives them on
        /// its listener.
        /// </summary>
        private static readonly IPEndPoint STATION_2009 = new IPEndPoint(IPAddress.Loopback, 2009);

        /// <summary>Takes UDP 2009 from the station's listener, to see what is sent there.</summary>
        private static UdpClient TakeTheWire(Station station)
        {
            // The station's listener must release port 2009 before the test can bind it.
            station.Container._fileUdpClient.Shutdown();
            UdpClient wire = new UdpClient(2009);
            // With the timeout, Receive throws after 8 seconds instead of blocking a test forever
            // when no packet comes.
            wire.Client.ReceiveTimeout = 8000;
            return wire;
        }

        /// <summary>
        /// Packets of any other length are dropped, so callers wait only for 512-byte records or
        /// 20-byte requests.
        /// </summary>
        private static byte[] Next(UdpClient wire, int length)
        {
            IPEndPoint from = null;
            byte[] packet;
            while ((packet = wire.Receive(ref from)).Length != length)
            {
            }
            return packet;
        }

        [Fact]
        public void The_Server_relays_live_records_to_the_address_setting_and_answers_a_data_request_with_the_stored_record()
        {
            using (Station station = Station.Start(MivarelConfig.HIGH))
            using (BedsideMonitor monitor = Station.Monitor("RL01"))
            {
                Patient patient = station.WaitForPatient("RL01");
                station.Form.SelectPatient(patient.unique_id);
                using (UdpClient wire = TakeTheWire(station))
                {
                    byte[] relayed = Next(wire, 512);
                    // Bytes 3 to 6 of a record carry the patient's unique id.
                    Assert.Equal("RL01", Encoding.ASCII.GetString(relayed, 3, 4));
                    // The test treats a CheckForErrors result of 1 as a valid record.
                    Assert.Equal(1, new PatientFileHandling().CheckForErrors(relayed));

                    new RallenorServer(station.Container).RequestHistoryPacket(patient.unique_id, 1, "127.0.0.1");
                    byte[] request = Next(wire, 20);
                    // Expected request layout: 0xFE, 0x02, the four id bytes, then the sequence
                    // number as three big-endian bytes, here 0, 0, 1.
                    Assert.Equal(new byte[] { 0xFE, 0x02, (byte)'R', (byte)'L', (byte)'0', (byte)'1', 0, 0, 1 }, request.Take(9));
                    // For that request, GetFileResponse must return the same bytes the patient
                    // file holds for record 1.
                    Assert.Equal(new PatientFileHandling().ReadPatientData(patient.data_file_handle, 1, 1), station.Container.GetFileResponse(request));

                    // Once the static unique_id_perm is cleared, the same request must produce an
                    // empty answer.
                    Patient.unique_id_perm = Patient.EMPTY_UNIQUE_ID;
                    Assert.Empty(station.Container.GetFileResponse(request));
                }
            }
        }

        [Fact]
        public void The_Client_takes_relayed_records_broadcasts_asks_for_what_it_lacks_and_stores_the_answers()
        {
            using (Station station = Station.Start(MivarelConfig.TEST))
            using (UdpClient relay = new UdpClient())
            {
                BedsideMonitor server = new BedsideMonitor("RL02") { Hr = 88 };
                // Records 20 and 21 arrive first, so the client sees a gap from 0 to 19, and
                // pumping between sends lets each one be handled.
                foreach (int dsn in new[] { 20, 21 })
                {
                    relay.Send(server.Record(dsn), 512, STATION_2009);
                    Station.Pump(300);
                }
                Patient patient = station.WaitForPatient("RL02");
                Assert.Equal(88, patient.hr);
                // The patient takes its file address from the record's sender, which is loopback
                // here.
                Assert.Equal("127.0.0.1", patient.file_ip_address);

                HashSet<int> requested = new HashSet<int>();
                bool broadcast = false;
                using (UdpClient wire = TakeTheWire(station))
                {
                    // The loop ends only after a broadcast has been seen and 20 distinct sequence
                    // numbers have been asked for.
                    while (!broadcast || requested.Count < 20)
                    {
                        byte[] message = Next(wire, 20);
                        // A broadcast is recognised by bytes 1 and 2 being 0x01 and 0x0F.
                        broadcast |= message[1] == 0x01 && message[2] == 0x0F;
                        if (message[1] == 0x02)
                        {
                            // Bytes 6 to 8 form a big-endian 24-bit sequence number, so 0, 0, 19
                            // gives 19.
                            requested.Add(message[6] << 16 | message[7] << 8 | message[8]);
                        }
                    }
                }
                // Exactly the missing records 0 to 19 are requested, and none of the two already
                // received.
                Assert.Equal(Enumerable.Range(0, 20), requested.OrderBy(d => d));

                // Port 2009 is still held by the test's wire, which was disposed above, so a new
                // RallenorServer is put in place and bound so the station receives again.
                station.Container._fileUdpClient = new RallenorServer(station.Container);
                station.Container._fileUdpClient.ConnectServer(2009);
                foreach (int dsn in requested)
                {
                    relay.Send(server.Record(dsn), 512, STATION_2009);
                }
                PatientFileHandling files = new PatientFileHandling();
                // After the answers arrive, all 22 records, 0 to 21, must be stored and pass
                // CheckForErrors.
                Assert.True(Station.WaitFor(() => Enumerable.Range(0, 22).All(dsn =>
                    files.CheckForErrors(files.ReadPatientData(patient.data_file_handle, dsn, 1)) == 1), 5000));
            }
        }

        [Fact]
        public void A_relayed_record_that_is_not_512_valid_bytes_makes_no_patient()
        {
            using (Station station = Station.Start(MivarelConfig.TEST))
            using (UdpClient relay = new UdpClient())
            {
                byte[] record = new BedsideMonitor("RL03").Record(5);
                byte[] badChecksum = (byte[])record.Clone();
                // Byte 511 holds the checksum, so changing it by one invalidates the record
                // without changing its length.
                badChecksum[511]++;
                // Three rejects: 500 bytes, 513 bytes, and 512 bytes with a wrong checksum.
                foreach (byte[] bad in new[] { record.Take(500).ToArray(), record.Concat(new byte[1]).ToArray(), badChecksum })
                {
                    relay.Send(bad, bad.Length, STATION_2009);
                }
                Station.Pump(1000);
                Assert.Empty(station.Container.GetAllActivePatient());
                Assert.Empty(station.Form.GetActiveDongles());

                // The intact record does make a patient, which shows the rejections came from the
                // record and not from the setup.
                relay.Send(record, 512, STATION_2009);
                Assert.NotNull(station.WaitForPatient("RL03"));
            }
        }

        [Fact]
        public void The_file_server_answers_a_request_with_the_stored_record_and_skips_an_unknown_patient()
        {
            using (Station station = Station.Start(MivarelConfig.HIGH))
            using (BedsideMonitor monitor = Station.Monitor("FS01"))
            using (TcpClient client = new TcpClient())
            {
                Patient patient = station.WaitForPatient("FS01");
                Assert.True(Station.WaitFor(() => patient.data_sequence_number >= 3, 5000));
                // Reading at least three records before connecting means record 2 exists when it
                // is asked for.
                client.Connect(IPAddress.Loopback, 2010);
                client.ReceiveTimeout = 5000;
                NetworkStream stream = client.GetStream();
                foreach (string uid in new[] { "NONE", "FS01" })
                {
                    byte[] request = new byte[20];
                    // The request is 20 bytes with 0xFF first, 2 at byte 5, the id at bytes 6 to 9
                    // and the checksum of bytes 0 to 18 at byte 19.
                    request[0] = 0xFF;
                    request[5] = 2;
                    Encoding.ASCII.GetBytes(uid, 0, 4, request, 6);
                    request[19] = BedsideMonitor.Checksum(request, 19);
                    // Each request arrives in two parts.
                    stream.Write(request, 0, 8);
                    stream.Flush();
                    // The pause makes the server receive the first 8 bytes alone before the
                    // remaining 12.
                    Thread.Sleep(300);
                    stream.Write(request, 8, 12);
                }
                byte[] reply = new byte[512];
                // The first 512-byte reply is expected to be for FS01, so the request for NONE
                // must have produced no reply.
                Assert.True(BedsideMonitor.Read(stream, reply));
                Assert.Equal("FS01", Encoding.ASCII.GetString(reply, 3, 4));
                // Byte 17 of the reply must hold 2, the value the request put at byte 5.
                Assert.Equal(2, reply[17]);
                // Six fixed bytes are checked at every other offset from 486 to 496.
                Assert.Equal(new byte[] { 0xFF, 0xFE, 0xFD, 0xFC, 0xFB, 0xFA }, new[] { reply[486], reply[488], reply[490], reply[492], reply[494], reply[496] });
                Assert.Equal(BedsideMonitor.Checksum(reply, 511), reply[511]);
            }
        }
    }
}
