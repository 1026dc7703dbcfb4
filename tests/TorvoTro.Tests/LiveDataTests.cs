using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MonitorStandIn;
using Xunit;

namespace TorvoTro.Tests
{
    public class LiveDataTests
    {
        private static byte[] Stored(Patient patient, int dsn)
        {
            // Reads one normal-size record at sequence number dsn from the patient's open data
            // file.
            return new PatientFileHandling().ReadPatientData(patient.data_file_handle, dsn, PatientFileHandling.NORMAL_DATA_PACKET);
        }

        [Fact]
        public void Live_records_make_a_patient_shown_in_the_single_view_and_stored_by_sequence_number()
        {
            using (Station station = Station.Start(MivarelConfig.HIGH))
            using (BedsideMonitor monitor = Station.Monitor("LV01"))
            {
                Patient patient = station.WaitForPatient("LV01");
                Assert.True(Station.WaitFor(() => patient.data_sequence_number >= 2, 5000));
                Assert.Equal(75, patient.hr);
                Assert.Equal(120, patient.bp_sys);
                // The data file is named after the unique ID, in a folder relative to the working
                // directory.
                Assert.True(File.Exists("MIVAREL DATA/LV01.dat"));
                byte[] stored = Stored(patient, 2);
                Assert.Equal(1, new PatientFileHandling().CheckForErrors(stored));
                // Only bytes 45 to 389 are compared with what the monitor sent.
                Assert.Equal(monitor.Record(2).Skip(45).Take(345), stored.Skip(45).Take(345));

                station.Form.SelectPatient(patient.unique_id);
                // Gives the window time to process the selection before the panel is looked up.
                Station.Pump(1500);
                VitalPanel panel = station.Form.Controls.OfType<VitalPanel>().Single();
                Assert.Same(patient, panel._workingPatient);

                // The systolic byte is an offset from the diastolic one, so it means nothing without it.
                monitor.Dia = 0;
                Assert.True(Station.WaitFor(() => patient.bp_dia == -1, 5000));
                Assert.Equal(-1, patient.bp_sys);
            }
        }

        [Fact]
        public void A_patient_whose_monitor_falls_silent_leaves_after_five_seconds()
        {
            using (Station station = Station.Start(MivarelConfig.HIGH))
            {
                BedsideMonitor monitor = Station.Monitor("SL01");
                Patient patient = station.WaitForPatient("SL01");
                // Disposing the monitor stops its records. The timer starts right after, so the
                // measured delay covers only the silence.
                monitor.Dispose();
                int silent = System.Environment.TickCount;
                Assert.True(Station.WaitFor(() => station.Container.GetPatientById("SL01".ToCharArray()) == null, 9000));
                // A removal before 4 s or after 9 s fails. That brackets the five-second timeout
                // named in the test.
                Assert.InRange(System.Environment.TickCount - silent, 4000, 9000);
                Assert.Empty(station.Container.GetAllActivePatient());
            }
        }

        [Fact]
        public void Toolbar_and_dialog_commands_reach_the_monitor_and_are_cleared_by_its_acknowledgement()
        {
            using (Station station = Station.Start(MivarelConfig.HIGH))
            using (BedsideMonitor monitor = Station.Monitor("CM01"))
            {
                Patient patient = station.WaitForPatient("CM01");
                station.Form.SelectPatient(patient.unique_id);
                // This queues a take-reading command before the GCS dialog adds its own command.
                station.Form._tsbTake.PerformClick();
                GcsFrm gcs = new GcsFrm(station.Form);
                ((NumericUpDown)Station.Get(gcs, "_numEyes")).Value = 2;
                ((NumericUpDown)Station.Get(gcs, "_numVerbal")).Value = 3;
                ((NumericUpDown)Station.Get(gcs, "_numMotor")).Value = 4;
                Station.Click(gcs, "_btnOk");
                // Right after OK, at least one command slot is busy, waiting for acknowledgement.
                Assert.False(patient.sendCommands.All(c => c.CanAddCommand()));

                // The GCS total 9 is 2 + 3 + 4. Reading 1 means the take command came back.
                Assert.True(Station.WaitFor(() => patient.gcs == 9 && patient.taking_reading == 1, 8000));
                Assert.True(Station.WaitFor(() => patient.sendCommands.All(c => c.CanAddCommand()), 3000));
                // Distinct allows repeated sends, but no other command type may reach the monitor.
                Assert.Equal(new byte[] { CommandFactory.TAKE_BP_MEASUREMENT, CommandFactory.ADD_GCS }, monitor.Commands.Select(c => c[1]).Distinct());
            }
        }
    
        private static bool AllStored(Patient patient, int last)
        {
            // Every record from 0 to last, inclusive, must read back without errors. A single gap
            // fails the check.
            return Enumerable.Range(0, last + 1).All(dsn => new PatientFileHandling().CheckForErrors(Stored(patient, dsn)) == 1);
        }

        [Fact]
        public void The_Server_back_fills_the_history_of_the_patient_assigned_to_its_display()
        {
            using (Station station = Station.Start(MivarelConfig.HIGH))
            using (BedsideMonitor monitor = Station.Monitor("HS01", 300))
            {
                Patient patient = station.WaitForPatient("HS01");
                // History is not yet complete before selection. Selecting the patient is what
                // triggers the back-fill in this edition.
                Assert.False(AllStored(patient, 300));
                station.Form.SelectPatient(patient.unique_id);
                Assert.True(Station.WaitFor(() => AllStored(patient, 300), 30000));
                Assert.Equal(monitor.Record(123).Skip(45).Take(345), Stored(patient, 123).Skip(45).Take(345));
            }
        }

        [Fact]
        public void The_Basic_edition_back_fills_the_history_of_every_patient()
        {
            using (Station station = Station.Start(MivarelConfig.LIMITED_HIGH))
            using (BedsideMonitor monitor = Station.Monitor("HB01", 200))
            {
                Patient patient = station.WaitForPatient("HB01");
                // The patient is not permanent, and its history is still back-filled without any
                // selection.
                Assert.False(patient.IS_PATIENT_PERM);
                Assert.True(Station.WaitFor(() => AllStored(patient, 200), 40000));
            }
        }
    
        [Fact]
        public void Closing_the_window_shows_the_progress_stops_the_threads_and_frees_the_port()
        {
            Station station = Station.Start(MivarelConfig.HIGH);
            try
            {
                station.Form.Close();

                Assert.True(station.Form.IsDisposed);
                // The closing progress form must also be gone.
                Assert.True(((Form)Station.Get(station.Form, "progress")).IsDisposed);
                Assert.True(PatientContainer.stopAllThreads);
                // Binding port 2001 again would throw if the station still held it.
                using (System.Net.Sockets.UdpClient rebind = new System.Net.Sockets.UdpClient(2001))
                {
                }
            }
            finally
            {
                // This cleanup runs even when an assert fails. ResetStatics matters because
                // stopAllThreads stays true after this test.
                station.Container._fileUdpClient.Shutdown();
                Station.StopFileServer();
                Station.ResetStatics();
            }
        }
    }
}
