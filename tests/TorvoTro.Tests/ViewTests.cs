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
            // The named toolbar field is passed as the sender, so the handler acts as if that item
            // was clicked.
            typeof(MainForm).GetMethod("ToolStripHandler", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(station.Form, new object[] { Station.Get(station.Form, item), EventArgs.Empty });
        }

        /// <summary>A click on the n-th cell of the patient strip.</summary>
        internal static void ClickStrip(Station station, int cell)
        {
            PatientListView strip = (PatientListView)Station.Get(station.Form, "_patientListView");
            Control cells = (Control)Station.Get(strip, "_pbListCells");
            // The click lands 5 pixels into the cell, taking each cell as one seventh of the strip
            // width: width 700 and cell 2 give x = 205.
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
                // The limited edition opens with exactly one patient list panel.
                Assert.Single(station.Form.Controls.OfType<PatientListPanel>());
                Patient patient = station.WaitForPatient("BV01");
                station.Form.SelectPatient(patient.unique_id);
                Station.Pump(1500);
                // After selection, a single limited vital panel is shown for the selected patient.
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
                    // The multi view is opened and given time to lay out before the strip cells
                    // are clicked.
                    Toolbar(station, "_tsbMulti");
                    Station.Pump(1200);
                    for (int cell = 0; cell < 4; cell++)
                    {
                        ClickStrip(station, cell);
                    }
                    Station.Pump(1200);
                    NursePatientPanel[] panels = (NursePatientPanel[])Station.Get(station.Form.Controls.OfType<NursesPanel>().Single(), "_nursePatientPanel");
                    // Both sides are sorted by id, so only the set of shown patients is compared
                    // and not the panel order.
                    Assert.Equal(station.Container.GetAllActivePatient().Select(p => new string(p.unique_id)).OrderBy(u => u),
                        panels.Select(p => new string(p._workingPatient.unique_id)).OrderBy(u => u));
                }
                finally
                {
                    foreach (BedsideMonitor monitor in monitors) monitor.Dispose();
                }
            }
        }
    
        [Fact]
        public void The_strip_severity_is_red_for_a_red_SpO2_while_HR_is_in_range_and_green_for_readings_in_range()
        {
            using (Station station = Station.Start(MivarelConfig.HIGH))
            using (BedsideMonitor monitor = new BedsideMonitor("SV01") { Spo2 = 80 })
            using (BedsideMonitor normal = new BedsideMonitor("SV02") { Local = IPAddress.Parse("127.0.0.2") })
            {
                monitor.Start(new IPEndPoint(IPAddress.Loopback, 2001), 0);
                normal.Start(new IPEndPoint(IPAddress.Loopback, 2001), 0);
                Patient patient = station.WaitForPatient("SV01");
                Patient inRange = station.WaitForPatient("SV02");
                Station.Pump(2500);
                // HR stays at the monitor's default of 75, so the red severity of 3 comes from the
                // SpO2 of 80 alone.
                Assert.Equal(75, patient.hr);
                Assert.Equal(3, patient.max_alarm_severity);
                // Its HRC, HRV and LSI have no reading yet, and a missing reading raises no alarm.
                Assert.Equal(1, inRange.max_alarm_severity);
            }
        }

        [Fact]
        public void The_list_sorts_by_each_column_both_ways_and_ignores_the_blank_header()
        {
            using (Station station = Station.Start(MivarelConfig.LIMITED_HIGH))
            {
                BedsideMonitor[] monitors = Monitors(3);
                try
                {
                    Assert.True(Station.WaitFor(() => station.Container.GetAllActivePatient().Length == 3, 5000));
                    Station.Pump(1500);
                    PatientListPanel list = station.Form.Controls.OfType<PatientListPanel>().Single();
                    ListView view = (ListView)Station.Get(list, "_lvData");
                    Assert.Equal(3, view.Items.Count);
                    MethodInfo sort = typeof(PatientListPanel).GetMethod("SortColumn", BindingFlags.NonPublic | BindingFlags.Instance);
                    // Column 15 is the blank header, so it is only clicked, and the check below
                    // skips it; Math.Min keeps the cell lookup in range.
                    for (int column = 0; column <= 15; column++)
                    {
                        // Clicking the same column twice is expected to sort ascending first, then
                        // descending.
                        foreach (int direction in new[] { 1, -1 })
                        {
                            sort.Invoke(list, new object[] { view, new ColumnClickEventArgs(column) });
                            string[] cells = view.Items.Cast<ListViewItem>().Select(i => i.SubItems[Math.Min(column, 14)].Text).ToArray();
                            if (column < 15)
                            {
                                // Adjacent cells are compared as strings, so direction times the
                                // comparison must never be positive.
                                Assert.True(cells.Zip(cells.Skip(1), (a, b) => direction * string.Compare(a, b) <= 0).All(ordered => ordered));
                            }
                        }
                    }
                }
                finally
                {
                    foreach (BedsideMonitor monitor in monitors) monitor.Dispose();
                }
            }
        }

        [Fact]
        public void In_the_list_view_the_toolbar_enables_settings_locate_and_BP_when_patients_are_listed()
        {
            using (Station station = Station.Start(MivarelConfig.LIMITED_HIGH))
            using (BedsideMonitor monitor = Station.Monitor("TB01"))
            {
                station.WaitForPatient("TB01");
                Station.Pump(2500);
                // With a patient listed, these four items must be enabled while the other three
                // stay disabled.
                foreach (string enabled in new[] { "_tsbSettings", "_tsbLocate", "_tsbTake", "_tsbStop" })
                {
                    Assert.True(((ToolStripItem)Station.Get(station.Form, enabled)).Enabled, enabled);
                }
                foreach (string disabled in new[] { "_tsbConfig", "_tsbGcs", "_tsbTemp" })
                {
                    Assert.False(((ToolStripItem)Station.Get(station.Form, disabled)).Enabled, disabled);
                }
            }
        }

        [Fact]
        public void The_list_battery_cell_is_yellow_while_low_and_green_again_once_recharged()
        {
            using (Station station = Station.Start(MivarelConfig.LIMITED_HIGH))
            using (BedsideMonitor monitor = new BedsideMonitor("BT01") { Battery = 30 })
            {
                monitor.Start(new IPEndPoint(IPAddress.Loopback, 2001), 0);
                station.WaitForPatient("BT01");
                ListView view = (ListView)Station.Get(station.Form.Controls.OfType<PatientListPanel>().Single(), "_lvData");
                // A battery level of 30 must turn the battery cell, column 14, yellow.
                Assert.True(Station.WaitFor(() => view.Items.Count == 1 && view.Items[0].SubItems[14].ForeColor == System.Drawing.Color.Yellow, 5000));
                monitor.Battery = 90;
                // The cell text changes to 90 once the new level arrives, and the colour is
                // checked after a further pump.
                Assert.True(Station.WaitFor(() => view.Items[0].SubItems[14].Text == "90", 5000));
                Station.Pump(1200);
                Assert.Equal(System.Drawing.Color.Lime, view.Items[0].SubItems[14].ForeColor);
            }
        }
    }
}
