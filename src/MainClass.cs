/*
 * Runs the application as an ApplicationContext that owns the shared patient list, the main window
 * and two network servers. The constructor wires events and calls Start, which connects both
 * servers and shows the window. Closing the window shuts the servers down, and once it has closed
 * the message loop ends. Any change in the patient list asks the main window to close its open
 * dialog.
 */
using System;
using System.Windows.Forms;
using System.Timers;

namespace TorvoTro
{
	////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Class                : MainClass
  ///
	/// Description :
  ///   Acts as a central control point for the patient list, active MainForm, and
  /// the network connection.
	/// </summary>
	////////////////////////////////////////////////////////////////////////////////
	public class MainClass : ApplicationContext
	{
		// --------------------------------private vars
		PatientContainer 			_patientList;
		MainForm 							_mainform;
		RallenorServer						_server;
		RallenorServer						_fileUdpServer;
		DongleServer						_dongleServer;
		// -------------------------------Constructors
		public MainClass ()
		{
			_patientList = 	new PatientContainer ();
			_patientList.Changed += new ChangedEventHandler (OnPatientChanged);
			_mainform = 		new MainForm (_patientList);
			_mainform.FormClosing += new FormClosingEventHandler (OnMainformClosing);
			_mainform.FormClosed += new FormClosedEventHandler (OnMainformClosed);
			_server = 			new RallenorServer (_patientList);
			_dongleServer = 	new DongleServer (_patientList);
			// Events are hooked before Start shows the window, so its closing and closed events
			// are not missed.
			Start ();
		}

		void OnMainformClosed (object sender, FormClosedEventArgs e)
		{
			ExitThread ();
		}
		
		void OnMainformClosing (object sender, FormClosingEventArgs e)
		{
			_server.Shutdown ();
			_dongleServer.Shutdown ();
		}
		
		public void Start ()
		{
			_server.ConnectServer (2001);
			_dongleServer.ConnectServer (DongleServer.DONGLE_UDP_PORT);
			_mainform.Show();
		}
		
		void OnPatientChanged (object Sender, EventArgs e)
		{
			_mainform.AttemptDialogClose ();
		}
	
	}
}
