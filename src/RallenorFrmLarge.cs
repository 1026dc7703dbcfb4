/*
 * Settings window that reads the main form's graphing options into checkboxes and radio buttons
 * and writes them back on OK, manages user accounts through the main form's security object, and
 * shows the serial link status. The constructor opens the window only when an active patient is
 * found and no peek id is set, then builds the controls, loads options and starts a one-second
 * timer that polls the connection. Every close path ends in OnClosing, which calls the main form's
 * DialogCloseReset. Account changes are saved through SaveUserData only after a successful add,
 * modify or delete.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace TorvoTro
{
    public class RallenorFrmLarge : Form
    {
        private const long classId = 40;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Defaults to 20 and is overwritten by reference in Initialize when the panel view is 1 or
        /// 3; any returned value other than 20, 50 or 80 leaves all three percentage buttons
        /// unchecked.
        /// </summary>
        private int zeroLine = 20;
        private Label _lblSettingsOptions;
        private Button _btnCancel;
        private Button _btnOk;
        private GroupBox _gbxAuthorization;
        private TextBox _tbxPassword;
        private TextBox _tbxUsername;
        private Label _lblPassword;
        private Label _lblUsername;
        private Button _btnLogin;
        private Label _lblLogin;
        private GroupBox groupBox1;
        private CheckBox _cbSlew;
        private CheckBox _cbGraphLines;
        private CheckBox _cbFullHeight;
        private RadioButton _rb50;
        private RadioButton _rb80;
        private RadioButton _rb20;
        private Button _btnAbout;
        private GroupBox groupBox2;
        private RadioButton _rdModify;
        private RadioButton _rbDelete;
        private RadioButton _rbAdd;
        private TextBox _tbUser;
        private Button _btnEnter;
        private Label _lblAdPass;
        private Label _lblAdUser;
        private TextBox _tbAdPass;
        private TextBox _tbAdUser;
        private Label _lblNew;
        private Label _lblEdit;
        private Label _lblUser;
        private TextBox _tbPassword;
        private TextBox _tbEditNew;
        private Label _lblStatus;
        private GroupBox groupBox3;
        private Button _btnRs232;
        private Label label2;
        private Label _lblSerial;
        private Patient _patient;
        private MainForm _mainForm;
        private Dongle[] _dongles;
        private CommandFactory _commandFactory;
        private Timer _timer;
        /// <summary>
        /// Set only by the login handler, where a CheckUser result of 3 makes it true, and read by
        /// the dongle handler.
        /// </summary>
        private bool _logged;

        public RallenorFrmLarge( MainForm mainForm )
        {
            _mainForm = mainForm;
            // The active patient id selects the patient; a null result, or a peek id that differs
            // from the empty id, makes the constructor stop below before any controls are created.
            _patient = _mainForm._patientContainer.GetPatientById( Patient.unique_id_active );
            _logged = false;
            if ( _patient == null || ( PatientContainer.CompareUniqueId( Patient.unique_id_peek, Patient.EMPTY_UNIQUE_ID ) == false ) )
            {
                // Lets the main form reset its dialog state on this early path, just as OnClosing
                // does on a normal close.
                _mainForm.DialogCloseReset();
                Close();
                return;
            }

            // InitializeComponent must run before Initialize, which sets Visible and Checked on
            // the controls it creates.
            InitializeComponent();
            Initialize();

            // This resolves to the Windows Forms timer, so Tick runs on the UI thread and can set
            // label text directly.
            _timer = new Timer();
            _timer.Tick += new EventHandler( TimerHandling );
            _timer.Interval = 1000; // in miliseconds			
            _timer.Enabled = true;
            _timer.Start();

            TopMost = true;
            Show();
        }

        private void TimerHandling( object sender, EventArgs e )
        {
            // Polled once per tick, so a connection made from the Connect button shows here within
            // about a second.
            if ( _mainForm.IsSerialConnected() )
            {
                _lblSerial.Text = "RS232 Status: Connected";
            }
            else
            {
                _lblSerial.Text = "RS232 Status: Not Connected";
            }
        }

        protected override void OnClosing( CancelEventArgs e )
        {
            // Runs on every close, including OK, Cancel and About, so the main form is always told
            // the dialog is gone.
            _mainForm.DialogCloseReset();
            base.OnClosing( e );
        }

        private void Initialize()
        {
            // Only views 1 and 3 load graphing options; with any other view nothing is loaded, all
            // graphing controls are hidden and the three checkboxes end up unchecked.
            int graphState = _mainForm.GetPanelView();
            bool graphingLines = false;
            bool slew = false;
            bool fullHeight = false;

            if ( graphState == 1 )
            {
                _cbGraphLines.Visible = true;
                _cbSlew.Visible = true;
                _cbFullHeight.Visible = false;

                // zeroLine is passed by reference, so this call overwrites the field, e.g. a
                // returned 50 checks _rb50 below.
                _mainForm.GetGraphingOptions( ref graphingLines, ref slew, ref fullHeight, ref zeroLine );
                if ( zeroLine == 20 )
                {
                    _rb20.Checked = true;
                }
                else if ( zeroLine == 50 )
                {
                    _rb50.Checked = true;
                }
                else if ( zeroLine == 80 )
                {
                    _rb80.Checked = true;
                }
            }
            else if ( graphState == 3 )
            {
                _cbGraphLines.Visible = true;
                _cbSlew.Visible = true;
                _cbFullHeight.Visible = true;

                _mainForm.GetGraphingOptions( ref graphingLines, ref slew, ref fullHeight, ref zeroLine );
                if ( zeroLine == 20 )
                {
                    _rb20.Checked = true;
                }
                else if ( zeroLine == 50 )
                {
                    _rb50.Checked = true;
                }
                else if ( zeroLine == 80 )
                {
                    _rb80.Checked = true;
                }
            }
            else
            {
                _cbGraphLines.Visible = false;
                _cbSlew.Visible = false;
                _cbFullHeight.Visible = false;
                _rb20.Visible = false;
                _rb50.Visible = false;
                _rb80.Visible = false;
            }

            // Applied in every branch; in the hidden case the locals are still false, so all three
            // boxes are cleared.
            _cbGraphLines.Checked = graphingLines;
            _cbSlew.Checked = slew;
            _cbFullHeight.Checked = fullHeight;

            _commandFactory = new CommandFactory();

            LoadDongleInfo();
        }


        private void LoadDongleInfo()
        {
        }

        /// <summary>			
        /// Clean up any resources being used.			
        /// </summary>			
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if ( components != null )
                    components.Dispose();
                // The timer may be null when the constructor returned early, so it is checked
                // before it is stopped and released.
                if ( _timer != null )
                {
                    _timer.Stop();
                    _timer.Dispose();
                }

            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the controls and wires their events; the authorization group and the login fields
        /// inside it start hidden, and Add is the checked account mode.
        /// </summary>
        private void InitializeComponent()
        {
            this._lblSettingsOptions = new System.Windows.Forms.Label();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOk = new System.Windows.Forms.Button();
            this._gbxAuthorization = new System.Windows.Forms.GroupBox();
            this._lblLogin = new System.Windows.Forms.Label();
            this._btnLogin = new System.Windows.Forms.Button();
            this._tbxPassword = new System.Windows.Forms.TextBox();
            this._tbxUsername = new System.Windows.Forms.TextBox();
            this._lblPassword = new System.Windows.Forms.Label();
            this._lblUsername = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._rb50 = new System.Windows.Forms.RadioButton();
            this._rb80 = new System.Windows.Forms.RadioButton();
            this._rb20 = new System.Windows.Forms.RadioButton();
            this._cbFullHeight = new System.Windows.Forms.CheckBox();
            this._cbSlew = new System.Windows.Forms.CheckBox();
            this._cbGraphLines = new System.Windows.Forms.CheckBox();
            this._btnAbout = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._lblStatus = new System.Windows.Forms.Label();
            this._btnEnter = new System.Windows.Forms.Button();
            this._lblAdPass = new System.Windows.Forms.Label();
            this._lblAdUser = new System.Windows.Forms.Label();
            this._tbAdPass = new System.Windows.Forms.TextBox();
            this._tbAdUser = new System.Windows.Forms.TextBox();
            this._lblNew = new System.Windows.Forms.Label();
            this._lblEdit = new System.Windows.Forms.Label();
            this._lblUser = new System.Windows.Forms.Label();
            this._tbPassword = new System.Windows.Forms.TextBox();
            this._tbEditNew = new System.Windows.Forms.TextBox();
            this._rdModify = new System.Windows.Forms.RadioButton();
            this._rbDelete = new System.Windows.Forms.RadioButton();
            this._rbAdd = new System.Windows.Forms.RadioButton();
            this._tbUser = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this._btnRs232 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this._lblSerial = new System.Windows.Forms.Label();
            this._gbxAuthorization.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblSettingsOptions
            // 
            this._lblSettingsOptions.AutoSize = true;
            this._lblSettingsOptions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblSettingsOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblSettingsOptions.Location = new System.Drawing.Point(258, 14);
            this._lblSettingsOptions.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblSettingsOptions.Name = "_lblSettingsOptions";
            this._lblSettingsOptions.Size = new System.Drawing.Size(238, 31);
            this._lblSettingsOptions.TabIndex = 0;
            this._lblSettingsOptions.Text = "Settings and Options";
            // 
            // _btnCancel
            // 
            this._btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnCancel.Location = new System.Drawing.Point(690, 612);
            this._btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(150, 60);
            this._btnCancel.TabIndex = 14;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _btnOk
            // 
            this._btnOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnOk.Location = new System.Drawing.Point(522, 612);
            this._btnOk.Margin = new System.Windows.Forms.Padding(4);
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = new System.Drawing.Size(150, 60);
            this._btnOk.TabIndex = 13;
            this._btnOk.Text = "OK";
            this._btnOk.UseVisualStyleBackColor = true;
            this._btnOk.Click += new System.EventHandler(this._btnOk_Click);
            // 
            // _gbxAuthorization
            // 
            this._gbxAuthorization.Controls.Add(this._lblLogin);
            this._gbxAuthorization.Controls.Add(this._btnLogin);
            this._gbxAuthorization.Controls.Add(this._tbxPassword);
            this._gbxAuthorization.Controls.Add(this._tbxUsername);
            this._gbxAuthorization.Controls.Add(this._lblPassword);
            this._gbxAuthorization.Controls.Add(this._lblUsername);
            this._gbxAuthorization.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._gbxAuthorization.Location = new System.Drawing.Point(29, 757);
            this._gbxAuthorization.Margin = new System.Windows.Forms.Padding(4);
            this._gbxAuthorization.Name = "_gbxAuthorization";
            this._gbxAuthorization.Padding = new System.Windows.Forms.Padding(4);
            this._gbxAuthorization.Size = new System.Drawing.Size(308, 121);
            this._gbxAuthorization.TabIndex = 12;
            this._gbxAuthorization.TabStop = false;
            this._gbxAuthorization.Text = "Authorization";
            this._gbxAuthorization.Visible = false;
            // 
            // _lblLogin
            // 
            this._lblLogin.AutoSize = true;
            this._lblLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblLogin.Location = new System.Drawing.Point(13, 97);
            this._lblLogin.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblLogin.Name = "_lblLogin";
            this._lblLogin.Size = new System.Drawing.Size(0, 29);
            this._lblLogin.TabIndex = 7;
            // 
            // _btnLogin
            // 
            this._btnLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnLogin.Location = new System.Drawing.Point(229, 23);
            this._btnLogin.Margin = new System.Windows.Forms.Padding(4);
            this._btnLogin.Name = "_btnLogin";
            this._btnLogin.Size = new System.Drawing.Size(55, 57);
            this._btnLogin.TabIndex = 6;
            this._btnLogin.Text = "Login";
            this._btnLogin.UseVisualStyleBackColor = true;
            this._btnLogin.Visible = false;
            this._btnLogin.Click += new System.EventHandler(this._btnLogin_Click);
            // 
            // _tbxPassword
            // 
            this._tbxPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._tbxPassword.Location = new System.Drawing.Point(89, 55);
            this._tbxPassword.Margin = new System.Windows.Forms.Padding(4);
            this._tbxPassword.Name = "_tbxPassword";
            this._tbxPassword.Size = new System.Drawing.Size(131, 34);
            this._tbxPassword.TabIndex = 5;
            this._tbxPassword.Visible = false;
            // 
            // _tbxUsername
            // 
            this._tbxUsername.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._tbxUsername.Location = new System.Drawing.Point(89, 23);
            this._tbxUsername.Margin = new System.Windows.Forms.Padding(4);
            this._tbxUsername.Name = "_tbxUsername";
            this._tbxUsername.Size = new System.Drawing.Size(131, 34);
            this._tbxUsername.TabIndex = 4;
            this._tbxUsername.Visible = false;
            // 
            // _lblPassword
            // 
            this._lblPassword.AutoSize = true;
            this._lblPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPassword.Location = new System.Drawing.Point(4, 64);
            this._lblPassword.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblPassword.Name = "_lblPassword";
            this._lblPassword.Size = new System.Drawing.Size(126, 29);
            this._lblPassword.TabIndex = 3;
            this._lblPassword.Text = "Password:";
            this._lblPassword.Visible = false;
            // 
            // _lblUsername
            // 
            this._lblUsername.AutoSize = true;
            this._lblUsername.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblUsername.Location = new System.Drawing.Point(4, 27);
            this._lblUsername.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblUsername.Name = "_lblUsername";
            this._lblUsername.Size = new System.Drawing.Size(130, 29);
            this._lblUsername.TabIndex = 2;
            this._lblUsername.Text = "Username:";
            this._lblUsername.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._rb50);
            this.groupBox1.Controls.Add(this._rb80);
            this.groupBox1.Controls.Add(this._rb20);
            this.groupBox1.Controls.Add(this._cbFullHeight);
            this.groupBox1.Controls.Add(this._cbSlew);
            this.groupBox1.Controls.Add(this._cbGraphLines);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(17, 53);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(370, 283);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Graphing Control";
            // 
            // _rb50
            // 
            this._rb50.AutoSize = true;
            this._rb50.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rb50.Location = new System.Drawing.Point(139, 218);
            this._rb50.Margin = new System.Windows.Forms.Padding(4);
            this._rb50.Name = "_rb50";
            this._rb50.Size = new System.Drawing.Size(82, 33);
            this._rb50.TabIndex = 5;
            this._rb50.TabStop = true;
            this._rb50.Text = "50%";
            this._rb50.UseVisualStyleBackColor = true;
            // 
            // _rb80
            // 
            this._rb80.AutoSize = true;
            this._rb80.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rb80.Location = new System.Drawing.Point(257, 216);
            this._rb80.Margin = new System.Windows.Forms.Padding(4);
            this._rb80.Name = "_rb80";
            this._rb80.Size = new System.Drawing.Size(82, 33);
            this._rb80.TabIndex = 4;
            this._rb80.TabStop = true;
            this._rb80.Text = "80%";
            this._rb80.UseVisualStyleBackColor = true;
            // 
            // _rb20
            // 
            this._rb20.AutoSize = true;
            this._rb20.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rb20.Location = new System.Drawing.Point(21, 216);
            this._rb20.Margin = new System.Windows.Forms.Padding(4);
            this._rb20.Name = "_rb20";
            this._rb20.Size = new System.Drawing.Size(82, 33);
            this._rb20.TabIndex = 3;
            this._rb20.TabStop = true;
            this._rb20.Text = "20%";
            this._rb20.UseVisualStyleBackColor = true;
            // 
            // _cbFullHeight
            // 
            this._cbFullHeight.AutoSize = true;
            this._cbFullHeight.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._cbFullHeight.Location = new System.Drawing.Point(21, 144);
            this._cbFullHeight.Margin = new System.Windows.Forms.Padding(4);
            this._cbFullHeight.Name = "_cbFullHeight";
            this._cbFullHeight.Size = new System.Drawing.Size(287, 33);
            this._cbFullHeight.TabIndex = 2;
            this._cbFullHeight.Text = "Set Full Height (50 mm)";
            this._cbFullHeight.UseVisualStyleBackColor = true;
            // 
            // _cbSlew
            // 
            this._cbSlew.AutoSize = true;
            this._cbSlew.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._cbSlew.Location = new System.Drawing.Point(21, 97);
            this._cbSlew.Margin = new System.Windows.Forms.Padding(4);
            this._cbSlew.Name = "_cbSlew";
            this._cbSlew.Size = new System.Drawing.Size(297, 33);
            this._cbSlew.TabIndex = 1;
            this._cbSlew.Text = "Sweep Time (5 Second)";
            this._cbSlew.UseVisualStyleBackColor = true;
            // 
            // _cbGraphLines
            // 
            this._cbGraphLines.AutoSize = true;
            this._cbGraphLines.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._cbGraphLines.Location = new System.Drawing.Point(21, 50);
            this._cbGraphLines.Margin = new System.Windows.Forms.Padding(4);
            this._cbGraphLines.Name = "_cbGraphLines";
            this._cbGraphLines.Size = new System.Drawing.Size(257, 33);
            this._cbGraphLines.TabIndex = 0;
            this._cbGraphLines.Text = "Graphing Lines (ON)";
            this._cbGraphLines.UseVisualStyleBackColor = true;
            // 
            // _btnAbout
            // 
            this._btnAbout.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnAbout.Location = new System.Drawing.Point(17, 11);
            this._btnAbout.Margin = new System.Windows.Forms.Padding(4);
            this._btnAbout.Name = "_btnAbout";
            this._btnAbout.Size = new System.Drawing.Size(187, 34);
            this._btnAbout.TabIndex = 17;
            this._btnAbout.Text = "About";
            this._btnAbout.UseVisualStyleBackColor = true;
            this._btnAbout.Click += new System.EventHandler(this._btnAbout_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this._lblStatus);
            this.groupBox2.Controls.Add(this._btnEnter);
            this.groupBox2.Controls.Add(this._lblAdPass);
            this.groupBox2.Controls.Add(this._lblAdUser);
            this.groupBox2.Controls.Add(this._tbAdPass);
            this.groupBox2.Controls.Add(this._tbAdUser);
            this.groupBox2.Controls.Add(this._lblNew);
            this.groupBox2.Controls.Add(this._lblEdit);
            this.groupBox2.Controls.Add(this._lblUser);
            this.groupBox2.Controls.Add(this._tbPassword);
            this.groupBox2.Controls.Add(this._tbEditNew);
            this.groupBox2.Controls.Add(this._rdModify);
            this.groupBox2.Controls.Add(this._rbDelete);
            this.groupBox2.Controls.Add(this._rbAdd);
            this.groupBox2.Controls.Add(this._tbUser);
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(395, 53);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox2.Size = new System.Drawing.Size(445, 534);
            this.groupBox2.TabIndex = 18;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Username Control";
            // 
            // _lblStatus
            // 
            this._lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblStatus.Location = new System.Drawing.Point(7, 396);
            this._lblStatus.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblStatus.Name = "_lblStatus";
            this._lblStatus.Size = new System.Drawing.Size(292, 116);
            this._lblStatus.TabIndex = 14;
            this._lblStatus.Text = "Status:";
            // 
            // _btnEnter
            // 
            this._btnEnter.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnEnter.Location = new System.Drawing.Point(337, 356);
            this._btnEnter.Margin = new System.Windows.Forms.Padding(4);
            this._btnEnter.Name = "_btnEnter";
            this._btnEnter.Size = new System.Drawing.Size(100, 60);
            this._btnEnter.TabIndex = 13;
            this._btnEnter.Text = "Apply";
            this._btnEnter.UseVisualStyleBackColor = true;
            this._btnEnter.Click += new System.EventHandler(this._btnEnter_Click);
            // 
            // _lblAdPass
            // 
            this._lblAdPass.AutoSize = true;
            this._lblAdPass.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblAdPass.Location = new System.Drawing.Point(8, 309);
            this._lblAdPass.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblAdPass.Name = "_lblAdPass";
            this._lblAdPass.Size = new System.Drawing.Size(200, 29);
            this._lblAdPass.TabIndex = 12;
            this._lblAdPass.Text = "Admin Password:";
            // 
            // _lblAdUser
            // 
            this._lblAdUser.AutoSize = true;
            this._lblAdUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblAdUser.Location = new System.Drawing.Point(8, 256);
            this._lblAdUser.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblAdUser.Name = "_lblAdUser";
            this._lblAdUser.Size = new System.Drawing.Size(204, 29);
            this._lblAdUser.TabIndex = 11;
            this._lblAdUser.Text = "Admin Username:";
            // 
            // _tbAdPass
            // 
            this._tbAdPass.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._tbAdPass.Location = new System.Drawing.Point(224, 304);
            this._tbAdPass.Margin = new System.Windows.Forms.Padding(4);
            this._tbAdPass.Name = "_tbAdPass";
            this._tbAdPass.PasswordChar = '*';
            this._tbAdPass.Size = new System.Drawing.Size(213, 34);
            this._tbAdPass.TabIndex = 4;
            // 
            // _tbAdUser
            // 
            this._tbAdUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._tbAdUser.Location = new System.Drawing.Point(224, 253);
            this._tbAdUser.Margin = new System.Windows.Forms.Padding(4);
            this._tbAdUser.Name = "_tbAdUser";
            this._tbAdUser.Size = new System.Drawing.Size(213, 34);
            this._tbAdUser.TabIndex = 3;
            // 
            // _lblNew
            // 
            this._lblNew.AutoSize = true;
            this._lblNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblNew.Location = new System.Drawing.Point(8, 150);
            this._lblNew.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblNew.Name = "_lblNew";
            this._lblNew.Size = new System.Drawing.Size(120, 29);
            this._lblNew.TabIndex = 8;
            this._lblNew.Text = "Password";
            // 
            // _lblEdit
            // 
            this._lblEdit.AutoSize = true;
            this._lblEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblEdit.Location = new System.Drawing.Point(8, 203);
            this._lblEdit.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblEdit.Name = "_lblEdit";
            this._lblEdit.Size = new System.Drawing.Size(97, 29);
            this._lblEdit.TabIndex = 7;
            this._lblEdit.Text = "Confirm";
            // 
            // _lblUser
            // 
            this._lblUser.AutoSize = true;
            this._lblUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblUser.Location = new System.Drawing.Point(8, 97);
            this._lblUser.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblUser.Name = "_lblUser";
            this._lblUser.Size = new System.Drawing.Size(124, 29);
            this._lblUser.TabIndex = 6;
            this._lblUser.Text = "Username";
            // 
            // _tbPassword
            // 
            this._tbPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._tbPassword.Location = new System.Drawing.Point(224, 145);
            this._tbPassword.Margin = new System.Windows.Forms.Padding(4);
            this._tbPassword.Name = "_tbPassword";
            this._tbPassword.PasswordChar = '*';
            this._tbPassword.Size = new System.Drawing.Size(213, 34);
            this._tbPassword.TabIndex = 1;
            // 
            // _tbEditNew
            // 
            this._tbEditNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._tbEditNew.Location = new System.Drawing.Point(224, 198);
            this._tbEditNew.Margin = new System.Windows.Forms.Padding(4);
            this._tbEditNew.Name = "_tbEditNew";
            this._tbEditNew.PasswordChar = '*';
            this._tbEditNew.Size = new System.Drawing.Size(213, 34);
            this._tbEditNew.TabIndex = 2;
            // 
            // _rdModify
            // 
            this._rdModify.AutoSize = true;
            this._rdModify.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rdModify.Location = new System.Drawing.Point(332, 39);
            this._rdModify.Margin = new System.Windows.Forms.Padding(4);
            this._rdModify.Name = "_rdModify";
            this._rdModify.Size = new System.Drawing.Size(105, 33);
            this._rdModify.TabIndex = 16;
            this._rdModify.Text = "Modify";
            this._rdModify.UseVisualStyleBackColor = true;
            this._rdModify.CheckedChanged += new System.EventHandler(this._rdModify_CheckedChanged);
            // 
            // _rbDelete
            // 
            this._rbDelete.AutoSize = true;
            this._rbDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rbDelete.Location = new System.Drawing.Point(172, 39);
            this._rbDelete.Margin = new System.Windows.Forms.Padding(4);
            this._rbDelete.Name = "_rbDelete";
            this._rbDelete.Size = new System.Drawing.Size(105, 33);
            this._rbDelete.TabIndex = 15;
            this._rbDelete.Text = "Delete";
            this._rbDelete.UseVisualStyleBackColor = true;
            this._rbDelete.CheckedChanged += new System.EventHandler(this._rbDelete_CheckedChanged);
            // 
            // _rbAdd
            // 
            this._rbAdd.AutoSize = true;
            this._rbAdd.Checked = true;
            this._rbAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rbAdd.Location = new System.Drawing.Point(25, 39);
            this._rbAdd.Margin = new System.Windows.Forms.Padding(4);
            this._rbAdd.Name = "_rbAdd";
            this._rbAdd.Size = new System.Drawing.Size(77, 33);
            this._rbAdd.TabIndex = 15;
            this._rbAdd.TabStop = true;
            this._rbAdd.Text = "Add";
            this._rbAdd.UseVisualStyleBackColor = true;
            this._rbAdd.CheckedChanged += new System.EventHandler(this._rbAdd_CheckedChanged);
            // 
            // _tbUser
            // 
            this._tbUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._tbUser.Location = new System.Drawing.Point(224, 92);
            this._tbUser.Margin = new System.Windows.Forms.Padding(4);
            this._tbUser.Name = "_tbUser";
            this._tbUser.Size = new System.Drawing.Size(213, 34);
            this._tbUser.TabIndex = 0;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this._btnRs232);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this._lblSerial);
            this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox3.Location = new System.Drawing.Point(17, 371);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox3.Size = new System.Drawing.Size(370, 216);
            this.groupBox3.TabIndex = 19;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Serial Control";
            // 
            // _btnRs232
            // 
            this._btnRs232.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnRs232.Location = new System.Drawing.Point(21, 148);
            this._btnRs232.Margin = new System.Windows.Forms.Padding(4);
            this._btnRs232.Name = "_btnRs232";
            this._btnRs232.Size = new System.Drawing.Size(166, 60);
            this._btnRs232.TabIndex = 2;
            this._btnRs232.Text = "Connect";
            this._btnRs232.UseVisualStyleBackColor = true;
            this._btnRs232.Click += new System.EventHandler(this._btnRs232_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(16, 92);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(273, 29);
            this.label2.TabIndex = 1;
            this.label2.Text = "Attempt RS232 Connect:";
            // 
            // _lblSerial
            // 
            this._lblSerial.AutoSize = true;
            this._lblSerial.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblSerial.Location = new System.Drawing.Point(16, 43);
            this._lblSerial.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblSerial.Name = "_lblSerial";
            this._lblSerial.Size = new System.Drawing.Size(330, 29);
            this._lblSerial.TabIndex = 0;
            this._lblSerial.Text = "RS232 Status: Not Connected";
            // 
            // RallenorFrmLarge
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 741);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this._btnAbout);
            this.Controls.Add(this._btnOk);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._gbxAuthorization);
            this.Controls.Add(this._lblSettingsOptions);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "RallenorFrmLarge";
            this.Text = "Settings and Options";
            this._gbxAuthorization.ResumeLayout(false);
            this._gbxAuthorization.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void _btnOk_Click( object sender, EventArgs e )
        {
            // The local shadows the field and falls back to 20 when no percentage button is
            // checked, e.g. when Initialize hid them all.
            int zeroLine = 20;
            if ( _rb20.Checked )
            {
                zeroLine = 20;
            }
            else if ( _rb50.Checked )
            {
                zeroLine = 50;
            }
            else if ( _rb80.Checked )
            {
                zeroLine = 80;
            }
            // Hidden checkboxes still pass their Checked values, which Initialize set from the
            // loaded options or to false.
            _mainForm.UpdateGraphingOptions( _cbGraphLines.Checked, _cbSlew.Checked, _cbFullHeight.Checked, zeroLine );
            Close();
        }

        private void _cbxSilenceAlarms_Click( object sender, EventArgs e )
        {
        }

        private void _cbxResumeAlarms_Click( object sender, EventArgs e )
        {
        }

        private void _btnCancel_Click( object sender, EventArgs e )
        {
            Close();
        }

        private void _btnDongle_Click( object sender, EventArgs e )
        {
            // Only shows a red prompt when not logged in; a logged-in click changes nothing here.
            if ( _logged == false )
            {
                _lblLogin.Text = "Login First";
                _lblLogin.BackColor = Color.Red;
            }
        }

        private void _btnLogin_Click( object sender, EventArgs e )
        {
            // CheckUser's result picks the branch: 1 and 2 report a wrong username or password and
            // clear the login, 3 logs in, and any other value leaves the label and _logged as they
            // were.
            int result = _mainForm._security.CheckUser( _tbxUsername.Text, _tbxPassword.Text );

            switch ( result )
            {
                case 1:
                    _logged = false;
                    _lblLogin.Text = "Incorrect username";
                    _lblLogin.BackColor = this.BackColor;
                    break;
                case 2:
                    _logged = false;
                    _lblLogin.Text = "Incorrect password";
                    _lblLogin.BackColor = this.BackColor;
                    break;
                case 3:
                    _logged = true;
                    _lblLogin.Text = "Logged in";
                    _lblLogin.BackColor = Color.LightGreen;
                    break;
                default:
                    break;
            }
        }

        private void _btnAbout_Click( object sender, EventArgs e )
        {
            // The About window is opened before this one closes, so the closing path through
            // OnClosing still runs afterwards.
            AboutFrm frmAbout = new AboutFrm();
            frmAbout.Show();
            Close();
        }

        /// <summary>
        /// These handlers do not test the sender's Checked value, so each runs both when its button
        /// is checked and when it is unchecked; the layout left on screen is the one set by
        /// whichever handler runs last.
        /// </summary>
        private void _rbAdd_CheckedChanged( object sender, EventArgs e )
        {
            // Add reuses the second password box as a confirmation, so its label is reset from the
            // Modify text.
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
        /// Delete needs only the username and the admin credentials, so both password rows are
        /// hidden.
        /// </summary>
        private void _rbDelete_CheckedChanged( object sender, EventArgs e )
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

        private void _rdModify_CheckedChanged( object sender, EventArgs e )
        {
            // In Modify the first box is read as the current password and the second as the new
            // one.
            _lblEdit.Text = "New Password";

            _lblUser.Visible = true;
            _lblNew.Visible = true;
            _lblEdit.Visible = true;

            // Modify hides the admin fields, and the Apply handler does not read them in this
            // mode.
            _lblAdPass.Visible = false;
            _lblAdUser.Visible = false;

            _tbUser.Visible = true;
            _tbPassword.Visible = true;
            _tbEditNew.Visible = true;

            _tbAdPass.Visible = false;
            _tbAdUser.Visible = false;
        }

        /// <summary>
        /// The mode comes from whichever account radio button is checked; each mode writes a
        /// message to the status label and clears the fields and saves only after a successful
        /// change.
        /// </summary>
        private void _btnEnter_Click( object sender, EventArgs e )
        {
            if ( _rbAdd.Checked == true )
            {
                // A CheckUser result of 3 is the only one taken as valid admin credentials,
                // matching the login handler.
                if ( _mainForm._security.CheckUser( _tbAdUser.Text, _tbAdPass.Text ) != 3 )
                {
                    _lblStatus.Text = "Incorrect Admin Username or Password";
                }
                else
                {
                    int result = 0;

                    // check if the new password matches 
                    if ( _tbPassword.Text != _tbEditNew.Text )
                    {
                        _lblStatus.Text = "Confirm password does not match";
                    }
                    else
                    {
                        result = _mainForm._security.AddNewUser( _tbUser.Text, _tbPassword.Text );
                        // 7 is read as a duplicate username; every other result is reported as
                        // success.
                        if ( result == 7 )
                        {
                            _lblStatus.Text = "Username already exists, please try again";
                        }
                        else
                        {
                            _lblStatus.Text = string.Format( "{0} has been successfully added", _tbUser.Text );

                            // empty the text boxes
                            _tbUser.Text = "";
                            _tbPassword.Text = "";
                            _tbEditNew.Text = "";

                            _tbAdUser.Text = "";
                            _tbAdPass.Text = "";

                            // save the data
                            _mainForm._security.SaveUserData();
                        }
                    }
                }
            }
            else if ( _rdModify.Checked == true )
            {
                // The username must exist before ModifyUser is called.
                if ( _mainForm._security.UserExist( _tbUser.Text ) == false )
                {
                    _lblStatus.Text = "The username does not exist";

                }
                else
                {
                    // Receives the username, the text of the first password box and the text of
                    // the second; a result of 7 is reported as an error.
                    int result = _mainForm._security.ModifyUser( _tbUser.Text, _tbPassword.Text, _tbEditNew.Text );

                    if ( result == 7 )
                    {
                        _lblStatus.Text = "Error has occurred";
                    }
                    else
                    {
                        _lblStatus.Text = string.Format( "{0} has been successfully modified", _tbUser.Text );

                        // empty the text boxes
                        _tbUser.Text = "";
                        _tbPassword.Text = "";
                        _tbEditNew.Text = "";

                        _tbAdUser.Text = "";
                        _tbAdPass.Text = "";

                        // save the data
                        _mainForm._security.SaveUserData();
                    }
                }
            }
            else if ( _rbDelete.Checked == true )
            {
                // Deletion checks admin credentials first and then that the user exists, so a
                // wrong admin login is reported even when the username is also unknown.
                if ( _mainForm._security.CheckUser( _tbAdUser.Text, _tbAdPass.Text ) != 3 )
                {
                    _lblStatus.Text = "Incorrect Admin Username or Password";
                }
                else if ( _mainForm._security.UserExist( _tbUser.Text ) == false )
                {
                    _lblStatus.Text = "The username does not exist";
                }
                else
                {
                    // As with add and modify, only a result of 7 counts as failure.
                    int result = _mainForm._security.DeleteUser( _tbUser.Text );

                    if ( result == 7 )
                    {
                        _lblStatus.Text = "Error has occurred";
                    }
                    else
                    {
                        _lblStatus.Text = string.Format( "{0} has been successfully deleted", _tbUser.Text );

                        // empty the text boxes
                        _tbUser.Text = "";
                        _tbPassword.Text = "";
                        _tbEditNew.Text = "";

                        _tbAdUser.Text = "";
                        _tbAdPass.Text = "";

                        // save the data
                        _mainForm._security.SaveUserData();
                    }

                }
            }
        }

        private void _btnRs232_Click( object sender, EventArgs e )
        {
            // Only starts the main form's connect routine; the status label changes on a later
            // timer tick, not here.
            _mainForm.InitializeAutoConnect();
        }
    }
}
