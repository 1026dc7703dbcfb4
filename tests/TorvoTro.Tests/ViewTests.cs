using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using MonitorStandIn;
using Xunit;

namespace TorvoTro.Tests
{
    public class ViewTests
    {
        /// <summary>A toolbar item's click, as the toolbar raises it.</summary>
        internal static void Toolbar(Station station, string item)
        {
            typeof(MainForm).GetMethod("ToolStripHandler", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(station.Form, new object[] { Station.Get(station.Form, item), EventArgs.Empty });
        }

        /// <summary>A click on the n-th cell of the patient strip.</summary>
        internal static void ClickStrip(Station station, int cell)
        {
            PatientListView strip = (PatientListView)Station.Get(station.Form, "_patientListView");
            Control cells = (Control)Station.Get(strip, "_pbListCells");
            typeof(PatientListView).GetMethod("MouseClickHandle", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(strip, new object[] { cells, new MouseEventArgs(MouseButtons.Left, 1, cells.Width / 7 * cell + 5, 5, 0) });
        }

        internal static BedsideMonitor[] Monitors(int count)
        {
            return Enumerable.Range(0, count).Select(i =>
            {
                BedsideMonitor monitor = new BedsideMonitor("MV0" + i) { Local = IPAddress.Parse("127.0.0." + (i + 2)), Hr = 70 + i };
                monitor.Start(new IPEndPoint(IPAddress.Loopback, 2001), 0);
                return monitor;
            }).ToArray();
        }

        [Fact]
        public void The_Basic_edition_starts_in_the_list_and_opens_its_limited_single_view()
        {
            using (Station station = Station.Start(MivarelConfig.LIMITED_HIGH))
            using (BedsideMonitor monitor = Station.Monitor("BV01"))
            {
                Assert.Single(station.Form.Controls.OfType<PatientListPanel>());
                Patient patient = station.WaitForPatient("BV01");
                station.Form.SelectPatient(patient.unique_id);
                Station.Pump(1500);
                Assert.Same(patient, station.Form.Controls.OfType<VitalPanelLimited>().Single()._workingPatient);
            }
        }

        [Fact]
        public void The_multi_view_shows_the_four_patients_chosen_on_the_strip()
        {
            using (Station station = Station.Start(MivarelConfig.HIGH))
            {
                BedsideMonitor[] monitors = Monitors(4);
                try
                {
                    Assert.True(Station.WaitFor(() => station.Container.GetAllActivePatient().Length == 4, 5000));
                    Toolbar(station, "_tsbMulti");
                    Station.Pump(1200);
                    for (int cell = 0; cell < 4; cell++)
                    {
                        ClickStrip(station, cell);
                    }
                    Station.Pump(1200);
                    NursePatientPanel[] panels = (NursePatientPanel[])Station.Get(station.Form.Controls.OfType<NursesPanel>().Single(), "_nursePatientPanel");
                    Assert.Equal(station.Container.GetAllActivePatient().Select(p => new string(p.unique_id)).OrderBy(u => u),
                        panels.Select(p => new string(p._workingPatient.unique_id)).OrderBy(u => u));
                }
                finally
                {
                    foreach (BedsideMonitor monitor in monitors) monitor.Dispose();
                }
            }
        }
    }
}
