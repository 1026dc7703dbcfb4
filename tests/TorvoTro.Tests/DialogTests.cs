using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MonitorStandIn;
using Xunit;

namespace TorvoTro.Tests
{
    public class DialogTests
    {
        [Fact]
        public void ConfigFrm_OK_sends_the_shown_configuration_and_limits_and_a_changed_medical_id()
        {
            using (Station station = Station.Start(MivarelConfig.HIGH))
            using (BedsideMonitor monitor = Station.Monitor("CF01"))
            {
                Patient patient = station.WaitForPatient("CF01");
                // The dialogs act on the selected patient, so selection must come before the
                // dialog is built.
                station.Form.SelectPatient(patient.unique_id);
                ConfigFrm config = new ConfigFrm(station.Form);
                ((TextBox)Station.Get(config, "_txtMedicalId")).Text = "MED00042";
                Station.Click(config, "_btnOk");

                // OK is expected to send at least three commands: the edited configuration, the
                // alarm limits and the changed medical ID. Each is then picked out by its type in
                // byte 1.
                Assert.True(Station.WaitFor(() => monitor.Commands.Count >= 3, 5000));
                byte[] edit = monitor.Commands.Single(c => c[1] == CommandFactory.EDIT_CONFIGURATION);
                Assert.Equal("01", Encoding.ASCII.GetString(edit, 2, 2));
                Assert.Equal(new byte[] { 15, 0, 1, 1 }, new[] { edit[7], edit[9], edit[10], edit[11] });
                byte[] alarm = monitor.Commands.Single(c => c[1] == CommandFactory.ALARM_CONFIGURATION);
                // Bytes 2 to 15 of the alarm command hold fourteen limit values, compared in
                // order.
                Assert.Equal(new byte[] { 90, 85, 50, 40, 120, 150, 90, 80, 160, 180, 50, 40, 90, 110 }, alarm.Skip(2).Take(14));
                byte[] medical = monitor.Commands.Single(c => c[1] == CommandFactory.ENTER_MEDICAL_ID);
                // The medical ID fills eight ASCII bytes starting at byte 2.
                Assert.Equal("MED00042", Encoding.ASCII.GetString(medical, 2, 8));
            }
        }

        [Fact]
        public void LsiFrm_OK_sends_the_chosen_intervention_which_comes_back_in_the_patient()
        {
            using (Station station = Station.Start(MivarelConfig.HIGH))
            using (BedsideMonitor monitor = Station.Monitor("LS01"))
            {
                Patient patient = station.WaitForPatient("LS01");
                station.Form.SelectPatient(patient.unique_id);
                LsiFrm lsi = new LsiFrm(station.Form);
                ((RadioButton[])Station.Get(lsi, "_rbtnLsi"))[Lsi.INTUBATION - 1].Checked = true;
                Station.Click(lsi, "_btnOk");

                // The intervention shows up in the patient only after the monitor echoes it back.
                // Checking lsi_record proves the round trip, not just the send.
                Assert.True(Station.WaitFor(() => patient.lsi_record[0].LSIID == Lsi.INTUBATION, 6000));
                // The only command sent carries ADD_LSI at byte 1 and the chosen LSI number at
                // byte 2.
                Assert.Equal(new byte[] { CommandFactory.ADD_LSI, Lsi.INTUBATION }, monitor.Commands.Single().Skip(1).Take(2));
            }
        }

        [Fact]
        public void ClosingFrm_sets_the_bar_with_text_and_adds_to_it_without_text()
        {
            using (ClosingFrm progress = new ClosingFrm(new Size(600, 300), new Point(100, 100)))
            {
                ProgressBar bar = (ProgressBar)Station.Get(progress, "_pbProgress");
                progress.UpdateStatus(70, "Saving Data");
                Assert.Equal("Saving Data", ((Label)Station.Get(progress, "_lblStatus")).Text);
                // Without text the value adds to the bar: 70 + 7 + 7 = 84.
                progress.UpdateStatus(7);
                progress.UpdateStatus(7);
                Assert.Equal(84, bar.Value);
                progress.UpdateStatus(30);
                // 84 + 30 would be 114, but the bar stops at 100.
                Assert.Equal(100, bar.Value);
            }
        }
    }
}
