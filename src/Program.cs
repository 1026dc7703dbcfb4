/*
 * Starts the Windows Forms application. It records the drive of the working directory, refuses to
 * start while another process of the same name exists, shows the warning box, and then runs
 * MainClass on the STA thread. Exceptions that escape Application.Run are caught in Main, and
 * those reported through AppDomain.UnhandledException reach ExceptionHandler. Both paths format
 * the same message, write it to the error log, show a fatal-error box and exit the application.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace TorvoTro
{
    static class Program
    {
        /// <summary>The drive reference, can be any drive, our backups run on C and upgrades on D as an example.</summary>
       public static string DIRECTORY_DRIVE = string.Empty;
       private const long classId = 36;

        /// <summary>
        /// Entry point of the porgram.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Splits on backslash and keeps the first part, so a working directory of
            // C:\Apps\Suite gives C:.
            string drive = Environment.CurrentDirectory;
            string[] directories = drive.Split('\\');
            DIRECTORY_DRIVE = directories[0];
            
            if (IsApplicationAlreadyRunning() == true)
            {
                MessageBox.Show("The RALLENOR Management Suite software is already running in the background.  Please use the current runningsoftware or exit to restart",
                "Software Running Error");
                return;
            }
            // Visual styles and the text rendering default must be set before any window is
            // created, which is why these calls come before WarningFrm and MainClass.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Registered before any form runs so that exceptions on other threads are also logged.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(ExceptionHandler);
            WarningFrm.ShowBox();

            try
            {
                Application.Run(new MainClass());
            }
            catch (Exception err)
            {
                ErrorLogger logger = ErrorLogger.INSTANCE;
                string message = String.Format("MESSAGE: \n{0}\n\nSOURCE: \n{1}\n\nTARGET SITE: \n{2}\n\nINNER EXCEPTION: \n{3}\n\nSTACK TRACE: \n{4}",
                    err.Message, err.Source, err.TargetSite, err.InnerException, err.StackTrace);
                logger.LogError(message, "Main");
                MessageBox.Show("A fatal error has occured, Please foward the error log for further review", "RALLENOR Software: Fatal Error");
                Application.Exit();
            }
        }

        /// <summary>
        /// Base exception handler for the program.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void ExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            ErrorLogger logger = ErrorLogger.INSTANCE;
            Exception err = (Exception)e.ExceptionObject;
            string message = String.Format("MESSAGE: \n{0}\n\nSOURCE: \n{1}\n\nTARGET SITE: \n{2}\n\nINNER EXCEPTION: \n{3}\n\nSTACK TRACE: \n{4}",
                err.Message, err.Source, err.TargetSite, err.InnerException, err.StackTrace);
            logger.LogError(message, "Main");
            MessageBox.Show("A fatal error has occured, Please foward the error log for further review", "RALLENOR Software: Fatal Error");
            Application.Exit();
        }

        /// <summary>
        /// Accesor method used to check if the application is aready running.
        /// </summary>
        /// <returns>True if application is already running, otherwise false.</returns>
        private static bool IsApplicationAlreadyRunning()
        {
            String currentProcessName = Process.GetCurrentProcess().ProcessName;
            Process[] processes = Process.GetProcessesByName(currentProcessName);
            // The list includes this process, so more than one entry means another copy with the
            // same process name is running.
            if (processes.Length > 1)
            {
                return true;
            }
            return false;
        }
    }
}
