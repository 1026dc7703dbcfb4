/*
 * Draws a 1024 by 20 pixel maroon strip that shows a fixed title on the left and the current time
 * starting at x = 500. A one-second Windows Forms timer drives Clock_Tick, which rewrites the time
 * label every second.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorvoTro
{
class TopMenuPanel : IPanelOptimized
    {
        private const long classId = 46;

        private Label _title;
        private Label _medicalId;
        private Label _timeDate;
        private Timer _clock;
        public TopMenuPanel()
        {
            BackColor = Color.Maroon;
            Size = new Size(1024, 20);

            _clock = new Timer();
            _clock.Interval = 1000;
            _clock.Enabled = true;

            _title = new Label();
            _title.ForeColor = Color.White;
            _title.Font = new Font(FontFamily.GenericMonospace, 15f, FontStyle.Bold);
            _title.Location = new Point(5, 0);
            _title.AutoSize=true;
            _title.Text = "Wireless Vitals Sign Monitor";

            _medicalId = new Label();


            _timeDate = new Label();
            _timeDate.ForeColor = Color.White;
            _timeDate.Font = new Font(FontFamily.GenericMonospace, 15f, FontStyle.Bold);
            _timeDate.Location = new Point(500, 0);
            _timeDate.AutoSize=true;
            // This placeholder stays on screen until the first tick, about one second after
            // construction.
            _timeDate.Text = "xx:xx:xx";

            Controls.Add(_title);
            Controls.Add(_timeDate);

            SetupHandlers();
            _clock.Start();
        }

        private void SetupHandlers()
        {
            _clock.Tick += new System.EventHandler(Clock_Tick);
        }


        /// <summary>
        /// Uses the local clock and the current culture's long time format.
        /// </summary>
        private void Clock_Tick(object sender, EventArgs e)
        {
            _timeDate.Text = DateTime.Now.ToLongTimeString();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            ResumeLayout(false);
        }
    }
}
