/*
 * Settings dialog for the active patient, opened by the main form, which reads the current
 * graphing options into its controls and sends them back on OK. The constructor gives up and
 * closes before building any controls when there is no active patient or the peek id differs from
 * the empty id. Once it is open, a one-second timer keeps the RS232 label in step with the main
 * form's serial state. A list of active dongles shows whether the active patient is linked to one,
 * and connecting a dongle needs a login first. User accounts can be added, changed or deleted
 * through the main form's `_security` object, which saves its user data after each success.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorvoTro
{
    public partial class RallenorFrm : Form
    {
        private const Int64 classId = 40;

        private Patient _patient;
        private MainForm _mainForm;
        private Dongle[] _dongles;
        private CommandFactory _commandFactory;
        /// <summary>
        /// Starts at 20, and `GetGraphingOptions` overwrites it by ref only in panel views 1 and 3.
        /// Only 20, 50 or 80 picks a radio button; any other value leaves all three unchecked.
        /// </summary>
        int zeroLine = 20;
        Timer _timer;
        /// <summary>
        /// Starts false on every open and is changed only by the Login button. It gates the dongle
        /// Connect button, not the user-account section.
        /// </summary>
        bool _logged;

        public RallenorFrm(MainForm mainForm)
        {
            _mainForm = mainForm;
            _patient = _mainForm._patientContainer.GetPatientById(Patient.unique_id_active);
            _logged = false;

            // Both checks must pass to go on. The patient found for `unique_id_active` must exist,
            // and `unique_id_peek` must equal `EMPTY_UNIQUE_ID`. Otherwise the main form's dialog
            // state is reset and the constructor returns before `InitializeComponent`.
            if (_patient == null || !PatientContainer.CompareUniqueId(Patient.unique_id_peek, Patient.EMPTY_UNIQUE_ID))
            {
                _mainForm.DialogCloseReset();
                Close();
                return;
            }

            InitializeComponent();
            
            // Needs the controls from `InitializeComponent`, since it sets their visibility and
            // checked state.
            Initialize();

            // The serial label starts as "Not Connected" from the designer, so a live connection
            // shows only after the first tick, about a second later.
            _timer = new Timer();
            _timer.Tick += TimerHandling;
            _timer.Interval = 1000;
            _timer.Enabled = true;
            _timer.Start();

            TopMost = true;

            base.Show();
        }

        /// <summary>
        /// The Tick handler for timer
        /// </summary>
        private void TimerHandling(object sender, EventArgs e)
        {
            if (_mainForm.IsSerialConnected())
            {
                _lblSerial.Text = "RS232 Status: Connected";
            }
            else
            {
                _lblSerial.Text = "RS232 Status: Not Connected";
            }
        }
        /// <summary>
        /// Every way of closing runs through here: OK, Cancel, About and the window's own close. So
        /// the main form's dialog state is always reset.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            _mainForm.DialogCloseReset();
            base.OnClosing(e);
        }

        private void Initialize()
        {
            // Panel 1 shows the graph-lines and sweep boxes but hides full height. Panel 3 shows
            // all three boxes. Any other view hides those boxes, the percentage buttons and the
            // dongle group, and never reads the stored options.
            Int32 panel = _mainForm.GetPanelView();
            bool graphingLines = false, slew = false, fullHeight = false;
			
            if (panel == 1)
            {
                _cbGraphLines.Visible = true;
                _cbSlew.Visible = true;
                _cbFullHeight.Visible = false;
                _mainForm.GetGraphingOptions(ref graphingLines, ref slew, ref fullHeight, ref zeroLine);
                if (zeroLine == 20)
                {
                   _rb20.Checked = true;
                }
                else if (zeroLine == 50)
                {
                    _rb50.Checked = true;
                }
                else if (zeroLine == 80)
                { 
                   _rb80.Checked = true;
                }
            }
            else if (panel == 3)
            {
                _cbGraphLines.Visible = true;
                _cbSlew.Visible = true;
                _cbFullHeight.Visible = true;
                _mainForm.GetGraphingOptions(ref graphingLines, ref slew, ref fullHeight, ref zeroLine);
                if (zeroLine == 20)
                {
                    _rb20.Checked = true;
                }
                else if (zeroLine == 50)
                {
                    _rb50.Checked = true;
                }
                else if (zeroLine == 80)
                {
                    _rb80.Checked = true;
                }

            }
            else
            {
                _cbGraphLines.Visible = false;
                _cbSlew.Visible = false;
                _cbFullHeight.Visible = false;
                _groupBox3.Visible = false;
                _rb20.Visible = false;
                _rb50.Visible = false;
                _rb80.Visible = false;
            }

            // These run after the branch. In a view other than 1 or 3 the three locals are still
            // false, so all three boxes end up unchecked.
            _cbGraphLines.Checked = graphingLines;
            _cbSlew.Checked = slew;
            _cbFullHeight.Checked = fullHeight;

            // Must exist before a dongle Connect click, which builds its packet with this factory.
            _commandFactory = new CommandFactory();
            LoadDongleInfo();
        }
        private void LoadDongleInfo()
        {
            Patient patient;
            string text;
            bool connected = false;
            Int32 selectedDongleId = -1;
            Int32 foundSelected = -1;

            // The selection is remembered by dongle id, not by row, so it survives a reload where
            // rows move. On the first load nothing is selected, so `_dongles` is not read before
            // it is filled.
            if (_lbDongle.SelectedIndex > -1)
            {
                selectedDongleId = _dongles[_lbDongle.SelectedIndex].dongle_id;
            }

            _dongles = _mainForm.GetActiveDongles();
            
            _lbDongle.Items.Clear();
            
            for (Int32 i = 0; i < _dongles.Length; i++)
            {
                // A dongle whose `unique_id` matches a known patient shows that patient's device
                // id. Otherwise the row shows only the dongle id.
                if ((patient = _mainForm._patientContainer.GetPatientById(_dongles[i].unique_id)) != null)
                {
                    text = string.Format("Dongle ID: {0} --> {1}", _dongles[i].dongle_id, new string(patient.device_id));

                    // The active patient counts as connected when the first four entries of its
                    // `unique_id` equal those of any listed dongle.
                    if (_patient.unique_id[0] == _dongles[i].unique_id[0] &&
                        _patient.unique_id[1] == _dongles[i].unique_id[1] &&
                        _patient.unique_id[2] == _dongles[i].unique_id[2] &&
                        _patient.unique_id[3] == _dongles[i].unique_id[3])
                    {
                        connected = true;
                    }
                }
                else
                {
                    text = String.Format("Dongle ID: {0}", _dongles[i].dongle_id);
                }

                // Example: dongle id 5 was selected in row 0 and now comes back in row 2, so
                // `foundSelected` becomes 2 and row 2 is reselected.
                if (selectedDongleId == _dongles[i].dongle_id)
                {
                    foundSelected = i;
                }

                _lbDongle.Items.Add(text);
            }

            if (foundSelected > -1)
            {
                _lbDongle.SelectedIndex = foundSelected;
            }
            
            if (!connected)
            {
                _lblDongle.Text = string.Format("Status: Patient {0} is not connected to a EtCO2 dongle", new string(_patient.device_id));
            }
            else
            {
                // The number shown is the patient's own `dongle_number`, not read from the matched
                // dongle.
                _lblDongle.Text = string.Format("Status: Patient {0} is connected to EtCO2 dongle: {1}", new string(_patient.device_id), _patient.dongle_number);
            }
        }

        private void _btnOk_Click(object sender, EventArgs e)
        {
            // Stays 20 when no radio is checked. In a panel view other than 1 or 3 the radios are
            // hidden and none is checked, so OK sends 20 with all three flags unchecked.
            int _graphHeight = 20;
            if (_rb20.Checked)
            {
                _graphHeight = 20;
            }
            else if (_rb50.Checked)
            {
                _graphHeight = 50;
            }
            else if (_rb80.Checked)
            {
                _graphHeight = 80;
            }

            _mainForm.UpdateGraphingOptions(_cbGraphLines.Checked, _cbSlew.Checked, _cbFullHeight.Checked, _graphHeight);
            
            Close();
        }

        private void _cbxSilenceAlarms_Click(object sender, EventArgs e)
        {
            
        }

        private void _cbxResumeAlarms_Click(object sender, EventArgs e)
        {
            
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Connect button for EtCO2 dongle
        /// </summary>
        private void _btnDongle_Click(object sender, EventArgs e)
        {
            // Without a successful login the click only shows a red "Login First" label and sends
            // nothing.
            if (!_logged)
            {
                _lblLogin.Text = "Login First";
                _lblLogin.BackColor = System.Drawing.Color.Red;
                return;
            }
            if (_dongles != null &&
                _lbDongle.SelectedIndex > -1)
            {
                // Queues a packet built from the active patient's `unique_id` on the selected
                // dongle through `AddCommand`. Nothing is sent when the list is empty or has no
                // selection.
                _dongles[_lbDongle.SelectedIndex].AddCommand(_commandFactory.CreatePacketDongleUnique(_patient.unique_id));
            }
        }

        private void _btnLogin_Click(object sender, EventArgs e)
        {
            // Return codes as handled here: 1 means a wrong username, 2 a wrong password, and 3
            // success. Any other value leaves `_logged` and the label unchanged.
            int findValue = _mainForm._security.CheckUser(_tbxUsername.Text, _tbxPassword.Text);

            switch (findValue)
            {
                case 1:
                    _logged = false;
                    _lblLogin.Text = "Incorrect username";
                    // Resets any red background left by a refused dongle click to the form's own
                    // color.
                    _lblLogin.BackColor = BackColor;
                    break;

                case 2:
                    _logged = false;
                    _lblLogin.Text = "Incorrect password";
                    _lblLogin.BackColor = BackColor;
                    break;

                case 3:
                    _logged = true;
                    _lblLogin.Text = "Logged in";
                    _lblLogin.BackColor = System.Drawing.Color.LightGreen;
                    break;
            }
        }

        private void _btnAbout_Click(object sender, EventArgs e)
        {
            AboutFrm a = new AboutFrm();
            a.Show();
            // Closing runs `OnClosing`, so the main form is reset while the About form stays open.
            this.Close();
        }

        /// <summary>
        /// Runs whenever this button's checked state changes, whether it is checked or unchecked.
        /// It sets the whole add-mode layout without reading `Checked`. In add mode the second
        /// password box confirms the first.
        /// </summary>
        private void _rbAdd_CheckedChanged(object sender, EventArgs e)
        {
            _lblEdit.Text = "Confirm";
            _lblUser.Visible = true;
            _lblNew.Visible = true;
            _lblEdit.Visible = true;
            _lblAdPass.Visible = true;
            _lblAdUser.Visible = true;
            _tbUser.Visible = true;
            _tbPassword.Visible = true;
            _tbEditNew.Visible = true;
            _tbAdPass.Visible = true;
            _tbAdUser.Visible = true;
        }

        /// <summary>
        /// Delete needs only the username and the admin login, so both password boxes and their
        /// labels are hidden.
        /// </summary>
        private void _rbDelete_CheckedChanged(object sender, EventArgs e)
        {
            _lblUser.Visible = true;
            _lblNew.Visible = false;
            _lblEdit.Visible = false;
            _lblAdPass.Visible = true;
            _lblAdUser.Visible = true;
            _tbUser.Visible = true;
            _tbPassword.Visible = false;
            _tbEditNew.Visible = false;
            _tbAdPass.Visible = true;
            _tbAdUser.Visible = true;
        }

        /// <summary>
        /// Modify hides the admin fields and relabels the second box "New Password". `ModifyUser`
        /// then receives username, current password and new password in that order.
        /// </summary>
        private void _rdModify_CheckedChanged(object sender, EventArgs e)
        {
            _lblEdit.Text = "New Password";
            _lblUser.Visible = true;
            _lblNew.Visible = true;
            _lblEdit.Visible = true;
            _lblAdPass.Visible = false;
            _lblAdUser.Visible = false;
            _tbUser.Visible = true;
            _tbPassword.Visible = true;
            _tbEditNew.Visible = true;
            _tbAdPass.Visible = false;
            _tbAdUser.Visible = false;
        }

        /// <summary>
        /// Each branch stops at the first failed check and leaves the fields as they are. Fields
        /// are cleared and `SaveUserData` is called only after the `_security` call succeeds.
        /// </summary>
        private void _btnEnter_Click(object sender, EventArgs e)
        {
            if (_rbAdd.Checked)
            {
                // Add requires the admin credentials to give code 3 from `CheckUser` before the
                // confirm match or the add is tried.
                if (_mainForm._security.CheckUser(_tbAdUser.Text, _tbAdPass.Text) != 3)
                {
                    _lblStatus.Text = "Incorrect Admin Username or Password";
                    return;
                }
                if (_tbPassword.Text != _tbEditNew.Text)
                {
                    _lblStatus.Text = "Confirm password does not match";
                    return;
                }

                // A result of 7 is reported as a duplicate username, and any other value as
                // success.
                if (_mainForm._security.AddNewUser(_tbUser.Text, _tbPassword.Text) == 7)
                {
                    _lblStatus.Text = "Username already exists, please try again";
                    return;
                }
                else
                {
                    _lblStatus.Text = _tbUser.Text + " has been successfully added";
                }
                _tbUser.Text = "";
                _tbPassword.Text = "";
                _tbEditNew.Text = "";
                _tbAdUser.Text = "";
                _tbAdPass.Text = "";
               
                _mainForm._security.SaveUserData();
            }
            else if (_rdModify.Checked)
            {
                // Modify checks only that the user exists, with no admin check. A result of 7 from
                // `ModifyUser` counts as failure.
                if(!_mainForm._security.UserExist(_tbUser.Text))
                {
                    _lblStatus.Text = "The username does not exist";
                    return;
                }
                if (_mainForm._security.ModifyUser(_tbUser.Text, _tbPassword.Text,_tbEditNew.Text) == 7)
                {
                    _lblStatus.Text = "Error has occurred";
                    return;
                }
                else 
                {
                    _lblStatus.Text = _tbUser.Text + " has been successfully modified";
                }

                _tbUser.Text = "";
                _tbPassword.Text = "";
                _tbEditNew.Text = "";
                _tbAdUser.Text = "";
                _tbAdPass.Text = "";

                _mainForm._security.SaveUserData();
            }
            else if (_rbDelete.Checked)
            {
                // Delete checks the admin first, then that the user exists, then treats 7 from
                // `DeleteUser` as failure.
                if (_mainForm._security.CheckUser(_tbAdUser.Text, _tbAdPass.Text) != 3)
                {
                    _lblStatus.Text = "Incorrect Admin Username or Password";
                    return;
                }
                if (!_mainForm._security.UserExist(_tbUser.Text))
                {
                    _lblStatus.Text = "The username does not exist";
                    return;
                }
                if (_mainForm._security.DeleteUser(_tbUser.Text) == 7)
                {
                    _lblStatus.Text = "Error has occurred";
                    return;
                }
                else 
                {
                    _lblStatus.Text = _tbUser.Text + " has been successfully deleted";
                }
                _tbUser.Text = "";
                _tbPassword.Text = "";
                _tbEditNew.Text = "";
                _tbAdUser.Text = "";
                _tbAdPass.Text = "";

                _mainForm._security.SaveUserData();
            }
        }

        private void _btnRs232_Click(object sender, EventArgs e)
        {
            // The main form makes the connection attempt. This dialog's label shows the outcome
            // only on the next timer tick.
            _mainForm.InitializeAutoConnect();
        }
    }
}
