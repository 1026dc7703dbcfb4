namespace TorvoTro
{
    partial class RallenorFrm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label _lblSettingsOptions;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnOk;
        private System.Windows.Forms.GroupBox _gbxAuthorization;
        private System.Windows.Forms.TextBox _tbxPassword;
        private System.Windows.Forms.TextBox _tbxUsername;
        private System.Windows.Forms.Label _lblPassword;
        private System.Windows.Forms.Label _lblUsername;
        private System.Windows.Forms.GroupBox _groupBox3;
        private System.Windows.Forms.Label _lblDongle;
        private System.Windows.Forms.Button _btnDongle;
        private System.Windows.Forms.ListBox _lbDongle;
        private System.Windows.Forms.Button _btnLogin;
        private System.Windows.Forms.Label _lblLogin;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox _cbSlew;
        private System.Windows.Forms.CheckBox _cbGraphLines;
        private System.Windows.Forms.CheckBox _cbFullHeight;
        private System.Windows.Forms.RadioButton _rb50;
        private System.Windows.Forms.RadioButton _rb80;
        private System.Windows.Forms.RadioButton _rb20;
        private System.Windows.Forms.Button _btnAbout;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton _rdModify;
        private System.Windows.Forms.RadioButton _rbDelete;
        private System.Windows.Forms.RadioButton _rbAdd;
        private System.Windows.Forms.TextBox _tbUser;
        private System.Windows.Forms.Button _btnEnter;
        private System.Windows.Forms.Label _lblAdPass;
        private System.Windows.Forms.Label _lblAdUser;
        private System.Windows.Forms.TextBox _tbAdPass;
        private System.Windows.Forms.TextBox _tbAdUser;
        private System.Windows.Forms.Label _lblNew;
        private System.Windows.Forms.Label _lblEdit;
        private System.Windows.Forms.Label _lblUser;
        private System.Windows.Forms.TextBox _tbPassword;
        private System.Windows.Forms.TextBox _tbEditNew;
        private System.Windows.Forms.Label _lblStatus;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button _btnRs232;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label _lblSerial;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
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
            this._groupBox3 = new System.Windows.Forms.GroupBox();
            this._lblDongle = new System.Windows.Forms.Label();
            this._btnDongle = new System.Windows.Forms.Button();
            this._lbDongle = new System.Windows.Forms.ListBox();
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
            this._lblSerial = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._btnRs232 = new System.Windows.Forms.Button();
            this._gbxAuthorization.SuspendLayout();
            this._groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblSettingsOptions
            // 
            this._lblSettingsOptions.AutoSize = true;
            this._lblSettingsOptions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblSettingsOptions.Location = new System.Drawing.Point(79, 9);
            this._lblSettingsOptions.Name = "_lblSettingsOptions";
            this._lblSettingsOptions.Size = new System.Drawing.Size(107, 15);
            this._lblSettingsOptions.TabIndex = 0;
            this._lblSettingsOptions.Text = "Settings and Options";
            // 
            // _btnCancel
            // 
            this._btnCancel.Location = new System.Drawing.Point(140, 565);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(72, 30);
            this._btnCancel.TabIndex = 14;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _btnOk
            // 
            this._btnOk.Location = new System.Drawing.Point(62, 565);
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = new System.Drawing.Size(72, 30);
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
            this._gbxAuthorization.Location = new System.Drawing.Point(22, 615);
            this._gbxAuthorization.Name = "_gbxAuthorization";
            this._gbxAuthorization.Size = new System.Drawing.Size(231, 98);
            this._gbxAuthorization.TabIndex = 12;
            this._gbxAuthorization.TabStop = false;
            this._gbxAuthorization.Text = "Authorization";
            this._gbxAuthorization.Visible = true;
            // 
            // _lblLogin
            // 
            this._lblLogin.AutoSize = true;
            this._lblLogin.Location = new System.Drawing.Point(10, 79);
            this._lblLogin.Name = "_lblLogin";
            this._lblLogin.Size = new System.Drawing.Size(0, 13);
            this._lblLogin.TabIndex = 7;
            // 
            // _btnLogin
            // 
            this._btnLogin.Location = new System.Drawing.Point(172, 19);
            this._btnLogin.Name = "_btnLogin";
            this._btnLogin.Size = new System.Drawing.Size(41, 46);
            this._btnLogin.TabIndex = 6;
            this._btnLogin.Text = "Login";
            this._btnLogin.UseVisualStyleBackColor = true;
            this._btnLogin.Visible = true;
            this._btnLogin.Click += new System.EventHandler(this._btnLogin_Click);
            // 
            // _tbxPassword
            // 
            this._tbxPassword.Location = new System.Drawing.Point(67, 45);
            this._tbxPassword.Name = "_tbxPassword";
            this._tbxPassword.PasswordChar = '*';
            this._tbxPassword.Size = new System.Drawing.Size(99, 20);
            this._tbxPassword.TabIndex = 5;
            this._tbxPassword.Visible = true;
            // 
            // _tbxUsername
            // 
            this._tbxUsername.Location = new System.Drawing.Point(67, 19);
            this._tbxUsername.Name = "_tbxUsername";
            this._tbxUsername.Size = new System.Drawing.Size(99, 20);
            this._tbxUsername.TabIndex = 4;
            this._tbxUsername.Visible = true;
            // 
            // _lblPassword
            // 
            this._lblPassword.AutoSize = true;
            this._lblPassword.Location = new System.Drawing.Point(3, 52);
            this._lblPassword.Name = "_lblPassword";
            this._lblPassword.Size = new System.Drawing.Size(56, 13);
            this._lblPassword.TabIndex = 3;
            this._lblPassword.Text = "Password:";
            this._lblPassword.Visible = true;
            // 
            // _lblUsername
            // 
            this._lblUsername.AutoSize = true;
            this._lblUsername.Location = new System.Drawing.Point(3, 22);
            this._lblUsername.Name = "_lblUsername";
            this._lblUsername.Size = new System.Drawing.Size(58, 13);
            this._lblUsername.TabIndex = 2;
            this._lblUsername.Text = "Username:";
            this._lblUsername.Visible = true;
            // 
            // _groupBox3
            // 
            this._groupBox3.Controls.Add(this._lblDongle);
            this._groupBox3.Controls.Add(this._btnDongle);
            this._groupBox3.Controls.Add(this._lbDongle);
            this._groupBox3.Location = new System.Drawing.Point(274, 262);
            this._groupBox3.Name = "_groupBox3";
            this._groupBox3.Size = new System.Drawing.Size(233, 176);
            this._groupBox3.TabIndex = 15;
            this._groupBox3.TabStop = false;
            this._groupBox3.Text = "EtCO2 Dongle Control";
            this._groupBox3.Visible = true;
            // 
            // _lblDongle
            // 
            this._lblDongle.AutoSize = true;
            this._lblDongle.Location = new System.Drawing.Point(3, 120);
            this._lblDongle.Name = "_lblDongle";
            this._lblDongle.Size = new System.Drawing.Size(40, 13);
            this._lblDongle.TabIndex = 2;
            this._lblDongle.Text = "Status:";
            this._lblDongle.Visible = true;
            // 
            // _btnDongle
            // 
            this._btnDongle.Location = new System.Drawing.Point(6, 94);
            this._btnDongle.Name = "_btnDongle";
            this._btnDongle.Size = new System.Drawing.Size(75, 23);
            this._btnDongle.TabIndex = 1;
            this._btnDongle.Text = "Connect";
            this._btnDongle.UseVisualStyleBackColor = true;
            this._btnDongle.Visible = true;
            this._btnDongle.Click += new System.EventHandler(this._btnDongle_Click);
            // 
            // _lbDongle
            // 
            this._lbDongle.FormattingEnabled = true;
            this._lbDongle.Location = new System.Drawing.Point(6, 19);
            this._lbDongle.Name = "_lbDongle";
            this._lbDongle.Size = new System.Drawing.Size(221, 69);
            this._lbDongle.TabIndex = 0;
            this._lbDongle.Visible = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._rb50);
            this.groupBox1.Controls.Add(this._rb80);
            this.groupBox1.Controls.Add(this._rb20);
            this.groupBox1.Controls.Add(this._cbFullHeight);
            this.groupBox1.Controls.Add(this._cbSlew);
            this.groupBox1.Controls.Add(this._cbGraphLines);
            this.groupBox1.Location = new System.Drawing.Point(13, 43);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(234, 124);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Graphing Control";
            // 
            // _rb50
            // 
            this._rb50.AutoSize = true;
            this._rb50.Location = new System.Drawing.Point(76, 88);
            this._rb50.Name = "_rb50";
            this._rb50.Size = new System.Drawing.Size(45, 17);
            this._rb50.TabIndex = 5;
            this._rb50.TabStop = true;
            this._rb50.Text = "50%";
            this._rb50.UseVisualStyleBackColor = true;
            // 
            // _rb80
            // 
            this._rb80.AutoSize = true;
            this._rb80.Location = new System.Drawing.Point(127, 88);
            this._rb80.Name = "_rb80";
            this._rb80.Size = new System.Drawing.Size(45, 17);
            this._rb80.TabIndex = 4;
            this._rb80.TabStop = true;
            this._rb80.Text = "80%";
            this._rb80.UseVisualStyleBackColor = true;
            // 
            // _rb20
            // 
            this._rb20.AutoSize = true;
            this._rb20.Location = new System.Drawing.Point(21, 88);
            this._rb20.Name = "_rb20";
            this._rb20.Size = new System.Drawing.Size(45, 17);
            this._rb20.TabIndex = 3;
            this._rb20.TabStop = true;
            this._rb20.Text = "20%";
            this._rb20.UseVisualStyleBackColor = true;
            // 
            // _cbFullHeight
            // 
            this._cbFullHeight.AutoSize = true;
            this._cbFullHeight.Location = new System.Drawing.Point(21, 65);
            this._cbFullHeight.Name = "_cbFullHeight";
            this._cbFullHeight.Size = new System.Drawing.Size(135, 17);
            this._cbFullHeight.TabIndex = 2;
            this._cbFullHeight.Text = "Set Full Height (50 mm)";
            this._cbFullHeight.UseVisualStyleBackColor = true;
            // 
            // _cbSlew
            // 
            this._cbSlew.AutoSize = true;
            this._cbSlew.Location = new System.Drawing.Point(21, 42);
            this._cbSlew.Name = "_cbSlew";
            this._cbSlew.Size = new System.Drawing.Size(140, 17);
            this._cbSlew.TabIndex = 1;
            this._cbSlew.Text = "Sweep Time (5 Second)";
            this._cbSlew.UseVisualStyleBackColor = true;
            // 
            // _cbGraphLines
            // 
            this._cbGraphLines.AutoSize = true;
            this._cbGraphLines.Location = new System.Drawing.Point(21, 19);
            this._cbGraphLines.Name = "_cbGraphLines";
            this._cbGraphLines.Size = new System.Drawing.Size(122, 17);
            this._cbGraphLines.TabIndex = 0;
            this._cbGraphLines.Text = "Graphing Lines (ON)";
            this._cbGraphLines.UseVisualStyleBackColor = true;
            // 
            // _btnAbout
            // 
            this._btnAbout.Location = new System.Drawing.Point(13, 9);
            this._btnAbout.Name = "_btnAbout";
            this._btnAbout.Size = new System.Drawing.Size(57, 28);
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
            this.groupBox2.Location = new System.Drawing.Point(13, 246);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(231, 313);
            this.groupBox2.TabIndex = 18;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Username Control";
            // 
            // _lblStatus
            // 
            this._lblStatus.Location = new System.Drawing.Point(6, 246);
            this._lblStatus.Name = "_lblStatus";
            this._lblStatus.Size = new System.Drawing.Size(219, 64);
            this._lblStatus.TabIndex = 14;
            this._lblStatus.Text = "Status:";
            // 
            // _btnEnter
            // 
            this._btnEnter.Location = new System.Drawing.Point(150, 212);
            this._btnEnter.Name = "_btnEnter";
            this._btnEnter.Size = new System.Drawing.Size(75, 23);
            this._btnEnter.TabIndex = 13;
            this._btnEnter.Text = "Apply";
            this._btnEnter.UseVisualStyleBackColor = true;
            this._btnEnter.Click += new System.EventHandler(this._btnEnter_Click);
            // 
            // _lblAdPass
            // 
            this._lblAdPass.AutoSize = true;
            this._lblAdPass.Location = new System.Drawing.Point(6, 180);
            this._lblAdPass.Name = "_lblAdPass";
            this._lblAdPass.Size = new System.Drawing.Size(88, 13);
            this._lblAdPass.TabIndex = 12;
            this._lblAdPass.Text = "Admin Password:";
            // 
            // _lblAdUser
            // 
            this._lblAdUser.AutoSize = true;
            this._lblAdUser.Location = new System.Drawing.Point(6, 154);
            this._lblAdUser.Name = "_lblAdUser";
            this._lblAdUser.Size = new System.Drawing.Size(90, 13);
            this._lblAdUser.TabIndex = 11;
            this._lblAdUser.Text = "Admin Username:";
            // 
            // _tbAdPass
            // 
            this._tbAdPass.Location = new System.Drawing.Point(125, 177);
            this._tbAdPass.Name = "_tbAdPass";
            this._tbAdPass.PasswordChar = '*';
            this._tbAdPass.Size = new System.Drawing.Size(100, 20);
            this._tbAdPass.TabIndex = 4;
            // 
            // _tbAdUser
            // 
            this._tbAdUser.Location = new System.Drawing.Point(125, 151);
            this._tbAdUser.Name = "_tbAdUser";
            this._tbAdUser.Size = new System.Drawing.Size(100, 20);
            this._tbAdUser.TabIndex = 3;
            // 
            // _lblNew
            // 
            this._lblNew.AutoSize = true;
            this._lblNew.Location = new System.Drawing.Point(6, 84);
            this._lblNew.Name = "_lblNew";
            this._lblNew.Size = new System.Drawing.Size(53, 13);
            this._lblNew.TabIndex = 8;
            this._lblNew.Text = "Password";
            // 
            // _lblEdit
            // 
            this._lblEdit.AutoSize = true;
            this._lblEdit.Location = new System.Drawing.Point(6, 110);
            this._lblEdit.Name = "_lblEdit";
            this._lblEdit.Size = new System.Drawing.Size(42, 13);
            this._lblEdit.TabIndex = 7;
            this._lblEdit.Text = "Confirm";
            // 
            // _lblUser
            // 
            this._lblUser.AutoSize = true;
            this._lblUser.Location = new System.Drawing.Point(6, 58);
            this._lblUser.Name = "_lblUser";
            this._lblUser.Size = new System.Drawing.Size(55, 13);
            this._lblUser.TabIndex = 6;
            this._lblUser.Text = "Username";
            // 
            // _tbPassword
            // 
            this._tbPassword.Location = new System.Drawing.Point(125, 81);
            this._tbPassword.Name = "_tbPassword";
            this._tbPassword.PasswordChar = '*';
            this._tbPassword.Size = new System.Drawing.Size(100, 20);
            this._tbPassword.TabIndex = 1;
            // 
            // _tbEditNew
            // 
            this._tbEditNew.Location = new System.Drawing.Point(125, 107);
            this._tbEditNew.Name = "_tbEditNew";
            this._tbEditNew.PasswordChar = '*';
            this._tbEditNew.Size = new System.Drawing.Size(100, 20);
            this._tbEditNew.TabIndex = 2;
            // 
            // _rdModify
            // 
            this._rdModify.AutoSize = true;
            this._rdModify.Location = new System.Drawing.Point(136, 19);
            this._rdModify.Name = "_rdModify";
            this._rdModify.Size = new System.Drawing.Size(56, 17);
            this._rdModify.TabIndex = 16;
            this._rdModify.Text = "Modify";
            this._rdModify.UseVisualStyleBackColor = true;
            this._rdModify.CheckedChanged += new System.EventHandler(this._rdModify_CheckedChanged);
            // 
            // _rbDelete
            // 
            this._rbDelete.AutoSize = true;
            this._rbDelete.Location = new System.Drawing.Point(74, 19);
            this._rbDelete.Name = "_rbDelete";
            this._rbDelete.Size = new System.Drawing.Size(56, 17);
            this._rbDelete.TabIndex = 15;
            this._rbDelete.Text = "Delete";
            this._rbDelete.UseVisualStyleBackColor = true;
            this._rbDelete.CheckedChanged += new System.EventHandler(this._rbDelete_CheckedChanged);
            // 
            // _rbAdd
            // 
            this._rbAdd.AutoSize = true;
            this._rbAdd.Checked = true;
            this._rbAdd.Location = new System.Drawing.Point(19, 19);
            this._rbAdd.Name = "_rbAdd";
            this._rbAdd.Size = new System.Drawing.Size(44, 17);
            this._rbAdd.TabIndex = 15;
            this._rbAdd.TabStop = true;
            this._rbAdd.Text = "Add";
            this._rbAdd.UseVisualStyleBackColor = true;
            this._rbAdd.CheckedChanged += new System.EventHandler(this._rbAdd_CheckedChanged);
            // 
            // _tbUser
            // 
            this._tbUser.Location = new System.Drawing.Point(125, 55);
            this._tbUser.Name = "_tbUser";
            this._tbUser.Size = new System.Drawing.Size(100, 20);
            this._tbUser.TabIndex = 0;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this._btnRs232);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this._lblSerial);
            this.groupBox3.Location = new System.Drawing.Point(16, 173);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(227, 67);
            this.groupBox3.TabIndex = 19;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Serial Control";
            // 
            // _lblSerial
            // 
            this._lblSerial.AutoSize = true;
            this._lblSerial.Location = new System.Drawing.Point(6, 16);
            this._lblSerial.Name = "_lblSerial";
            this._lblSerial.Size = new System.Drawing.Size(151, 13);
            this._lblSerial.TabIndex = 0;
            this._lblSerial.Text = "RS232 Status: Not Connected";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(122, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Attemp RS232 Connect:";
            // 
            // _btnRs232
            // 
            this._btnRs232.Location = new System.Drawing.Point(134, 36);
            this._btnRs232.Name = "_btnRs232";
            this._btnRs232.Size = new System.Drawing.Size(56, 23);
            this._btnRs232.TabIndex = 2;
            this._btnRs232.Text = "Connect";
            this._btnRs232.UseVisualStyleBackColor = true;
            this._btnRs232.Click += new System.EventHandler(this._btnRs232_Click);
            // 
            // RallenorFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 720);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this._btnAbout);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._groupBox3);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOk);
            this.Controls.Add(this._gbxAuthorization);
            this.Controls.Add(this._lblSettingsOptions);
            this.Name = "RallenorFrm";
            this.Text = "Settings and Options";
            this._gbxAuthorization.ResumeLayout(false);
            this._gbxAuthorization.PerformLayout();
            this._groupBox3.ResumeLayout(false);
            this._groupBox3.PerformLayout();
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
    }
}
