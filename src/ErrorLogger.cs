/*
 * Appends timestamped error entries to log/error.log through one shared, lazily created instance.
 * The constructor makes sure the directory and file exist and opens an appending writer. Each
 * LogError call writes a timestamp line, a version line and the message, then closes and clears
 * the writer, so the next call reopens the file.
 */
using System;
using System.IO;

namespace TorvoTro {
    internal class ErrorLogger
    {
        /// <summary>
        /// Unique class identifier number 
        /// </summary>
        private const long classId = 47L;
        // error log
        public StreamWriter errorLog;
        private static ErrorLogger instance = null;
        private static Object objLock = new Object();
        private ErrorLogger()
        {
            // Create the log dir if it does not already exists
            if (!Directory.Exists("log"))
            {
                Directory.CreateDirectory("log");
            }
            // Create the log file if it does not already exists
            if (!File.Exists("log//error.log"))
            {
                FileStream fs = File.Create("log//error.log");
                fs.Close();
            }
            // The true argument opens in append mode, so entries from earlier runs are kept.
            this.errorLog = new StreamWriter("log//error.log", true);
        }

        public void LogError(string strError, string strSource)
        {
            // After any earlier LogError the writer is closed and null, so it is reopened here.
            if (this.errorLog == null)
            {
                this.errorLog = new StreamWriter("log//error.log", true);
            }
            // Log the error
            string strErrorMsg = String.Format("{0:MM/dd/yyyy hh:mm:ss}\n", DateTime.Now);
            String format = "Version: {0}.{1}.{2}{3}\n";
            // Yields "Version: 1.0.8 " with a trailing space from the char argument.
            string strSubsubVer = String.Format(format, 1, 0, 8, ' ');
            errorLog.WriteLine(strErrorMsg + strSubsubVer + strError + "\n");
            errorLog.Close();
            errorLog = null;
        }

        public static ErrorLogger INSTANCE
        {
            get
            {
                // The check and creation both run under the lock, so concurrent first calls build
                // only one instance.
                lock (objLock)
                {
                    if (instance == null)
                    {
                        instance = new ErrorLogger();
                    }
                }
                return instance;
            }
        }
    }
}
