using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using MonitorStandIn;
using Xunit;

namespace TorvoTro.Tests
{
    public class DongleTests
    {
        /// <summary>
        /// The Etco2 of 41 and Rr of 12 are the values the first test asserts. A firstDsn above 0
        /// makes records 0 to firstDsn-1 at start; they are never sent live and exist only in the
        /// dongle's history store on TCP 2016.
        /// </summary>
        private static EtCO2Dongle Dongle(int id, string patientId, int firstDsn = 0)
        {
            EtCO2Dongle dongle = new EtCO2Dongle(id) { PatientId = patientId, Etco2 = 41, Rr = 12 };
            dongle.Start(new IPEndPoint(IPAddress.Loopback, 2011), firstDsn);
            return dongle;
        }

        [Fact]
        public void A_dongle_record_reaches_its_patient_through_the_dongle_server_and_is_stored()
        {
            using (Station station = Station.Start(MivarelConfig.HIGH))
            using (BedsideMonitor monitor = Station.Monitor("DN01", 30))
            {
                Patient patient = station.WaitForPatient("DN01");
                Dongle received;
                using (EtCO2Dongle dongle = Dongle(7, "DN01"))
                {
                    Assert.True(Station.WaitFor(() => patient.dongle_number == 7, 5000));
                    received = station.Container.GetDongleByPatientUniqueId(patient.unique_id);
                    Assert.Equal(41, received.etco2);
                    Assert.Equal(12, received.respitory_rate);
                    Assert.True(File.Exists("MIVAREL DATA/dongle_7_DN01.dat"));
                }

                // The export writes the dongle's own records, here fewer than its patient's.
                Station.Pump(1200);
                new FileClosing(station.Form).WriteFiles(patient, null, 0);
                string folder = "MIVAREL DATA/" + patient.monitoring_period_start.ToString("MM-dd-yyyy-HH-mm-ss") + "_DN01";
                // The dongle is disposed before this point, so no more of its records arrive while
                // the count is compared. For example, a last sequence number of 5 expects 2 + 5 *
                // 20 = 102 lines.
                Assert.Equal(2 + received.data_sequence_number * 20, File.ReadAllLines(folder + "/DN01_resp_dongle.xls").Length);
            }
        }

        [Fact]
        public void Connect_in_the_settings_assigns_the_chosen_dongle_to_the_active_patient()
        {
            Station.UseOutputFolder();
            // The login below reads these credentials; the file is deleted at the end of the test.
            File.WriteAllText("bin/user.dat", "admin\tsecret\n");
            using (Station station = Station.Start(MivarelConfig.HIGH))
            using (BedsideMonitor monitor = Station.Monitor("DN02"))
            using (EtCO2Dongle dongle = Dongle(9, "????"))
            {
                Patient patient = station.WaitForPatient("DN02");
                // The dongle still carries the unassigned id "????", and the wait requires exactly
                // one active dongle before index 0 is chosen in the settings list.
                Assert.True(Station.WaitFor(() => station.Form.GetActiveDongles().Length == 1, 5000));
                station.Form.SelectPatient(patient.unique_id);
                RallenorFrm settings = new RallenorFrm(station.Form);
                ((TextBox)Station.Get(settings, "_tbxUsername")).Text = "admin";
                ((TextBox)Station.Get(settings, "_tbxPassword")).Text = "secret";
                Station.Click(settings, "_btnLogin");
                ((ListBox)Station.Get(settings, "_lbDongle")).SelectedIndex = 0;
                Station.Click(settings, "_btnDongle");

                Assert.True(Station.WaitFor(() => dongle.PatientId == "DN02", 5000));
                Assert.True(Station.WaitFor(() => patient.dongle_number == 9, 5000));
                settings.Close();
            }
            // This line runs only when every assertion above has passed, because a failed Assert
            // throws out of the method.
            File.Delete("bin/user.dat");
        }

        [Fact]
        public void The_Server_back_fills_the_dongle_history_of_its_patient()
        {
            using (Station station = Station.Start(MivarelConfig.HIGH))
            using (BedsideMonitor monitor = Station.Monitor("DN03"))
            {
                Patient patient = station.WaitForPatient("DN03");
                station.Form.SelectPatient(patient.unique_id);
                // With firstDsn 100, records 0 to 99 never arrive live. The wait below passes only
                // when all 100 can be read back from the data file and each passes
                // CheckDongleForErrors with 1, within 20 seconds.
                using (EtCO2Dongle dongle = Dongle(5, "DN03", 100))
                {
                    Assert.True(Station.WaitFor(() => patient.dongle_number == 5, 5000));
                    Dongle received = station.Container.GetDongleByPatientUniqueId(patient.unique_id);
                    PatientFileHandling files = new PatientFileHandling();
                    Assert.True(Station.WaitFor(() => Enumerable.Range(0, 100).All(dsn =>
                        PatientFileHandling.CheckDongleForErrors(files.ReadDongleData(received.data_file_handle, dsn, 1)) == 1), 20000));

                    // When its patient leaves the display the worker resets its open connection.
                    // The reset raced the receive that it ends, so it is repeated.
                    for (int i = 0; i < 200; i++)
                    {
                        HistoryDongleClient client = new HistoryDongleClient(station.Container);
                        client.SetPatient("127.0.0.1", HistoryDongleClient.DONGLE_PORT);
                        Assert.True(client.StartClient(33, false));
                        client.Reset();
                    }
                }
            }
        }
    }
}
