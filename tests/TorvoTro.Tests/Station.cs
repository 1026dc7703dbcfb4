/*
 * Wraps one MainClass run for the tests. Settings are written and read, the data folder is
 * cleared, MainClass is built, and its form, patient container and server are taken out of private
 * fields by reflection. Helpers let a test pump Windows Forms messages, wait on a condition, click
 * a private button or start a monitor aimed at UDP 2001. Dispose stops the threads and servers,
 * then clears static threads and ids so the next Start in the same process begins afresh. Parallel
 * tests are turned off because these statics and ports are shared.
 */
using System;
using System.IO;
using System.Net;
using MonitorStandIn;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TorvoTro.Tests
{
    /// <summary>
    /// One station as MainClass joins it, started from a settings file the test writes, and torn
    /// down so that the next test can start another one in the same process.
    /// </summary>
    internal sealed class Station : IDisposable
    {
        public MainClass Main;
        public MainForm Form;
        public PatientContainer Container;
        public RallenorServer Server;

        /// <summary>
        /// Covers public and private, static and instance members, so Get and the static lookups
        /// below can reach any field.
        /// </summary>
        private static readonly BindingFlags ANY = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

        public static void UseOutputFolder()
        {
            // The settings file and MIVAREL DATA are relative paths, so they resolve against the
            // test output folder.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Program.DIRECTORY_DRIVE = Environment.CurrentDirectory;
        }

        public static void WriteSettings(int edition, string extra = "")
        {
            UseOutputFolder();
            // Each setting is one name-tab-value line; extra is appended after them, so a test can
            // add its own lines.
            File.WriteAllText("bin/mivarel_config.dat", "edition\t" + edition + "\niconStyle\t1\nmetricType\t0\nbroadcast\t127.0.0.1\n" + extra);
            // Read again at once so the singleton holds these values before MainClass is built.
            MivarelConfig.GET_INSTANCE().ReadConfigData();
        }

        /// <summary>Starts MainClass for the edition; the patient data folder starts empty.</summary>
        public static Station Start(int edition, string extra = "")
        {
            WriteSettings(edition, extra);
            if (Directory.Exists("MIVAREL DATA"))
            {
                Directory.Delete("MIVAREL DATA", true);
            }
            Station station = new Station();
            station.Main = new MainClass();
            // MainClass keeps these in private fields read here by name; if a field is not found,
            // GetField returns null and Get throws.
            station.Form = (MainForm)Get(station.Main, "_mainform");
            station.Container = (PatientContainer)Get(station.Main, "_patientList");
            station.Server = (RallenorServer)Get(station.Main, "_server");
            return station;
        }

        /// <summary>Starts a stand-in monitor sending to this station's UDP 2001.</summary>
        public static BedsideMonitor Monitor(string uniqueId, int firstDsn = 0)
        {
            BedsideMonitor monitor = new BedsideMonitor(uniqueId);
            monitor.Start(new IPEndPoint(IPAddress.Loopback, 2001), firstDsn);
            return monitor;
        }

        public Patient WaitForPatient(string uniqueId, int milliseconds = 5000)
        {
            Patient patient = null;
            // The lambda stores each lookup in patient, so the non-null result is returned; after
            // a timeout it stays null.
            WaitFor(() => (patient = Container.GetPatientById(uniqueId.ToCharArray())) != null, milliseconds);
            return patient;
        }

        public static object Get(object owner, string name)
        {
            return owner.GetType().GetField(name, ANY).GetValue(owner);
        }

        public static void Click(object form, string button)
        {
            ((Button)Get(form, button)).PerformClick();
        }

        /// <summary>Lets the form's timers and painting run for the given time.</summary>
        public static void Pump(int milliseconds)
        {
            int start = Environment.TickCount;
            // The difference of tick counts stays right when Environment.TickCount wraps past
            // int.MaxValue, since the subtraction is unchecked int arithmetic.
            while (Environment.TickCount - start < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Returns true as soon as condition holds, checked before each 50 ms step, or false once
        /// more than milliseconds have passed; a condition already true returns at once without
        /// pumping.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            int start = Environment.TickCount;
            while (!condition())
            {
                if (Environment.TickCount - start > milliseconds)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return true;
        }

        public void Dispose()
        {
            // Container threads stop first, then the servers and the file UDP client, which may be
            // null, and only then is the form disposed.
            Container.DestroyThreads();
            Server.Shutdown();
            ((DongleServer)Get(Main, "_dongleServer")).Shutdown();
            if (Container._fileUdpClient != null)
            {
                Container._fileUdpClient.Shutdown();
            }
            Form.Dispose();
            StopFileServer();
            ResetStatics();
        }

        /// <summary>As the close does: abort the TCP 2010 thread; then free the port for the next station.</summary>
        public static void StopFileServer()
        {
            // These MainForm fields are static, hence GetValue(null); with no thread nothing was
            // started here and nothing is freed.
            Thread thread = (Thread)typeof(MainForm).GetField("_tcpServerThread", ANY).GetValue(null);
            if (thread != null)
            {
                thread.Abort();
                // Join waits until the aborted thread has ended before the server is shut and the
                // static listening flag and thread field are cleared.
                thread.Join();
                ((FileServer)typeof(MainForm).GetField("_fileServer", ANY).GetValue(null)).Shutdown();
                typeof(FileServer).GetField("_isListening", ANY).SetValue(null, false);
                typeof(MainForm).GetField("_tcpServerThread", ANY).SetValue(null, null);
            }
        }

        /// <summary>The worker threads are static: clear them so the next container starts its own.</summary>
        public static void ResetStatics()
        {
            // Static Thread fields are set to null, and static Thread arrays are cleared in place,
            // keeping their length with every slot null.
            foreach (FieldInfo field in typeof(PatientContainer).GetFields(ANY))
            {
                if (field.IsStatic && field.FieldType == typeof(Thread))
                {
                    field.SetValue(null, null);
                }
                else if (field.IsStatic && field.FieldType == typeof(Thread[]))
                {
                    Array.Clear((Array)field.GetValue(null), 0, ((Array)field.GetValue(null)).Length);
                }
            }
            typeof(MainForm).GetField("_autoConnectThread", ANY).SetValue(null, null);
            // The flag is set back to false so the next station starts with it cleared.
            PatientContainer.stopAllThreads = false;
            // Fresh four-character buffers replace the shared id buffers left by the last run.
            Patient.unique_id_perm = new char[4];
            Patient.unique_id_active = new char[4];
            Patient.unique_id_peek = new char[4];
        }
    }
}
