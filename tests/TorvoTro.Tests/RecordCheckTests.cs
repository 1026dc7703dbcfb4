using System.Linq;
using System.Net;
using System.Net.Sockets;
using MonitorStandIn;
using Xunit;

namespace TorvoTro.Tests
{
    public class RecordCheckTests
    {
        /// <summary>
        /// Builds one record for the id and data sequence number with the given heart rate; Clone
        /// gives the test its own array, so damaging it does not touch the array the monitor
        /// returned.
        /// </summary>
        private static byte[] Record(string uniqueId, int dsn, int hr = 75)
        {
            BedsideMonitor monitor = new BedsideMonitor(uniqueId);
            monitor.Hr = hr;
            return (byte[])monitor.Record(dsn).Clone();
        }

        [Fact]
        public void Records_with_a_bad_checksum_markers_or_length_make_no_patient()
        {
            using (Station station = Station.Start(MivarelConfig.HIGH))
            using (UdpClient udp = new UdpClient())
            {
                byte[] checksum = Record("RC02", 1);
                // Byte 511 holds the checksum, as the marker case shows, so bumping it alone
                // breaks only the checksum.
                checksum[511]++;
                byte[] marker = Record("RC03", 1);
                marker[490] = 0;
                // Recomputing byte 511 over the first 511 bytes leaves the zeroed byte at 490 as
                // the only fault.
                marker[511] = BedsideMonitor.Checksum(marker, 511);
                byte[] shortRecord = Record("RC04", 1).Take(500).ToArray();
                // RC01 is the only valid record and is sent last; after it appears, Pump gives the
                // other three more time, and exactly one active patient must remain.
                foreach (byte[] bad in new[] { checksum, marker, shortRecord, Record("RC01", 1) })
                {
                    udp.Send(bad, bad.Length, new IPEndPoint(IPAddress.Loopback, 2001));
                }

                Assert.NotNull(station.WaitForPatient("RC01"));
                Station.Pump(500);
                Assert.Single(station.Container.GetAllActivePatient());
            }
        }

        [Fact]
        public void An_older_live_record_is_not_applied_but_a_history_record_is_stored()
        {
            using (Station station = Station.Start(MivarelConfig.HIGH))
            {
                byte[] live = Record("RC05", 5, 80);
                byte[] older = Record("RC05", 3, 120);
                station.Container.LoadPatientData(ref live, "127.0.0.1", false, true, false);
                station.Container.LoadPatientData(ref older, "127.0.0.1", false, true, false);
                Patient patient = station.Container.GetPatientById("RC05".ToCharArray());
                Assert.Equal(80, patient.hr);
                // CheckForErrors on record 3 read back from the patient's file gives 0 here and 1
                // after the next load, which differs from the earlier ones only in its last flag
                // being set.
                Assert.Equal(0, new PatientFileHandling().CheckForErrors(new PatientFileHandling().ReadPatientData(patient.data_file_handle, 3, 1)));

                byte[] history = Record("RC05", 3, 120);
                station.Container.LoadPatientData(ref history, "127.0.0.1", false, true, true);
                Assert.Equal(80, patient.hr);
                Assert.Equal(1, new PatientFileHandling().CheckForErrors(new PatientFileHandling().ReadPatientData(patient.data_file_handle, 3, 1)));
            }
        }

        [Fact]
        public void A_patient_made_by_its_first_serial_record_is_a_serial_patient()
        {
            using (Station station = Station.Start(MivarelConfig.HIGH))
            {
                byte[] serial = Record("RC06", 1);
                // A null address with the third flag set is the serial path; the patient does not
                // exist yet, so this first record decides isSerial.
                station.Container.LoadPatientData(ref serial, null, true, true, false);
                Assert.True(station.Container.GetPatientById("RC06".ToCharArray()).isSerial);
            }
        }
    }
}
