/*
 * Edits the limits of every alarm item that has one alarm id, for the active patient. The
 * constructor loads the items from the main form's alarm handler into originalItems, makes
 * editable copies in alarmItems, builds one row of labels and a spinner per copy, and then bounds
 * the spinners. Each spinner change writes a scaled integer into its copy and reruns the ordering
 * check, whose result in errors blocks the OK button. OK copies the limits back onto the original
 * items and, once a successful login has enabled the checkbox, also saves each one as a default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace TorvoTro
{
    /// <summary>
    /// This class is responsible for the alarm control dialog which is used to set the alarm limits etc.
    /// 
    /// The alarm is initialized from the active patient. If there is no active patient the dialog closes.
    /// 
    /// The user can choose to save the defaults once they have logged in successfully.
    /// </summary>
    public class AlarmFrm : IPatientDialog
    {

        private const long classId = 3;

        /// <summary>
        /// Editable copies shown in the dialog; index i matches originalItems[i] and
        /// _numLimitArray[i].
        /// </summary>
        List<AlarmItem> alarmItems = new List<AlarmItem>();
        /// <summary>
        /// Items returned by the alarm handler; OK writes the edited limits into them.
        /// </summary>
        List<AlarmItem> originalItems = new List<AlarmItem>();

        private MainForm _mainForm;
        private int _alarmId;

        private AlarmItem _tempAlarm;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox _cbxSave;
        private System.Windows.Forms.GroupBox _gbxAlarmControl;
        private System.Windows.Forms.GroupBox _gbxAuthorization;
        private System.Windows.Forms.TextBox _tbxPassword;
        private System.Windows.Forms.TextBox _tbxUsername;
        private System.Windows.Forms.Label _lblPassword;
        private System.Windows.Forms.Label _lblUsername;
        private System.Windows.Forms.Button _btnOk;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Label[] _lblLogicArray;
        private System.Windows.Forms.Label[] _lblCodeArray;
        private System.Windows.Forms.NumericUpDown[] _numLimitArray;
        /// <summary>
        /// Indexed by an item's logic mode minus one, so mode 1 shows "&gt;=" and mode 2 shows
        /// "&lt;=".
        /// </summary>
        private string[] _strModes = { ">=", "<=" };
        private Button _btnDefaults;
        private Button _btnLogin;
        private Label _lblStatus;
        private int _decimalPlaces;
        /// <summary>
        /// Scale between the integer limits stored on the items and the decimal values shown in the
        /// spinners.
        /// </summary>
        private int _multiplier;

        /// <summary>
        /// AlarmFrm constructor
        /// </summary>
        /// <param name="mainForm"></param>
        /// <param name="alarmId"></param>
        
        public AlarmFrm(MainForm mainForm, int alarmId, int decimalPlaces)
        {
            _mainForm = mainForm;
            _patient = _mainForm.GetActivePatient();
            _alarmId = alarmId;
            _decimalPlaces = decimalPlaces;
            
            // For example, 2 decimal places gives 100, so a stored limit of 3750 is shown as
            // 37.50.
            if (decimalPlaces > 0) _multiplier = (int)Math.Pow(10, decimalPlaces);
            else _multiplier = 1;
            
            // Without an active patient the form closes at once and nothing is built or shown.
            if (_patient == null)
            {
                _mainForm.DialogCloseReset();
                Close();
                return;
            }

            // The order matters: the group box must exist before rows are added to it, the copies
            // must exist before the arrays are sized from them, and the spinners must exist before
            // InitializeMinMax bounds them.
            InitializeComponent();
            Location = _mainForm.Location;
            InitalizeAlarmData();
            CreateAlarmComponents();
            InitializeMinMax();
            TopMost = true;
            this.Show();
        }


        /// <summary>
        /// Loops through the alarm items which belong to the alarm type
        /// and copies the current logic, threshold, etc. to the temporary alarm items in the class. These are the copies
        /// which are displayed and can be manipulated before being written to the actual alarm items in the alarm table
        /// which control the alarm logic.
        /// </summary>
        public void InitalizeAlarmData()
        {
            // Both lists are cleared first, so calling this again reloads rather than appends.
            this.originalItems.Clear();
            this.alarmItems.Clear();
            this.originalItems.AddRange(_mainForm._alarmHandler.GetAlarmsById(AlarmItem.ValToTypeString(_alarmId)));

            // Only the id, color code, logic mode and limit are carried into each copy.
            for (int i = 0; i < originalItems.Count; i++)
                this.alarmItems.Add(new AlarmItem(originalItems[i]._id, originalItems[i]._colorCode, originalItems[i]._logicMode, originalItems[i]._limit));
        }

        /// <summary>
        /// Finds the minimum and maximum values the limit textbox values can possibly be based on the alarm type.
        /// </summary>
        public void InitializeMinMax()
        {
            decimal _max = 0;
            decimal _min = 0;

            // The bounds are in displayed units, after division by _multiplier; only id 14 raises
            // the minimum above 0, and ids not listed get a maximum of 254.
            switch (_alarmId)
            {
                case 2:
                    _max = 300;
                    break;
                case 1:
                    _max = 100;
                    break;
                case 3:
                    _max = 400;
                    break;
                case 4:
                    _max = 255;
                    break;
                case 14:
                    _max = 15;
                    _min = 3;
                    break;
                case 6:
                    _max = 100;
                    break;
                case 8:
                    _max = (decimal)110.4;
                    break;
                case 7:
                    _max = 100;
                    break;
                default:
                    _max = 254;
                    break;
            }
            // Setting these bounds after the values are loaded lets NumericUpDown clamp any stored
            // value that falls outside them.
            foreach (NumericUpDown num in this._numLimitArray)
            {
                num.Minimum = _min;
                num.Maximum = _max; 
            }
        }

        /// <summary>
        /// AlarmFrm construction and initialization
        /// </summary>
        private void CreateAlarmComponents()
        {
            // All three arrays have one slot per alarm item, so every later loop can use one index
            // for items and controls.
            this._lblLogicArray = new System.Windows.Forms.Label[this.alarmItems.Count];
            this._lblCodeArray = new System.Windows.Forms.Label[this.alarmItems.Count];
            this._numLimitArray = new System.Windows.Forms.NumericUpDown[this.alarmItems.Count];

            for (int i = 0; i < this.alarmItems.Count; i++)
            {
                this._lblCodeArray[i] = new System.Windows.Forms.Label();
                this._lblCodeArray[i].AutoSize = true;
                this._lblCodeArray[i].Size = new System.Drawing.Size(33, 13);
                this._lblCodeArray[i].TabIndex = 17;
                this._lblCodeArray[i].Text = AlarmItem.ValToCodeStr(this.alarmItems[i]._colorCode);

                this._lblLogicArray[i] = new System.Windows.Forms.Label();
                this._lblLogicArray[i].AutoSize = true;
                this._lblLogicArray[i].Size = new System.Drawing.Size(33, 13);
                this._lblLogicArray[i].TabIndex = 17;
                this._lblLogicArray[i].Text = this._strModes[this.alarmItems[i]._logicMode - 1];
                
                this._numLimitArray[i] = new System.Windows.Forms.NumericUpDown();
                this._numLimitArray[i].DecimalPlaces = _decimalPlaces;
                // A wide temporary maximum so the stored value can be assigned below before
                // InitializeMinMax narrows the range.
                this._numLimitArray[i].Maximum = new decimal(new int[] { 1500, 0, 0, 0 });
                this._numLimitArray[i].Size = new System.Drawing.Size(86, 20);
                // Integer division is avoided by casting to decimal first: a limit of 375 with one
                // decimal place becomes 37.5.
                this._numLimitArray[i].Value = (decimal)alarmItems[i]._limit / _multiplier;
                this._numLimitArray[i].ValueChanged += HandleLimitChange;
                
                // Rows are 30 pixels apart; the code label sits at the left, the logic label 60
                // pixels in, and the spinner is right-aligned 20 pixels from the group box width.
                this._lblLogicArray[i].Location = new System.Drawing.Point(this._gbxAlarmControl.Location.X + 60,this._gbxAlarmControl.Location.Y + (30*i));
                this._lblCodeArray[i].Location = new System.Drawing.Point(this._gbxAlarmControl.Location.X + 10, this._gbxAlarmControl.Location.Y + (30*i));
                this._numLimitArray[i].Location = new System.Drawing.Point(this._gbxAlarmControl.Location.X + this._gbxAlarmControl.Size.Width - this._numLimitArray[i].Width - 20, this._gbxAlarmControl.Location.Y + (30*i));
                this._gbxAlarmControl.Controls.Add(this._lblLogicArray[i]);
                this._gbxAlarmControl.Controls.Add(this._lblCodeArray[i]);
                this._gbxAlarmControl.Controls.Add(this._numLimitArray[i]);
            }
        }

        /// <summary>
        /// When the form closes the main form's dialog state is reset and the form is disposed
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Resets the main form's dialog state on every close, whether from OK, Cancel or the
            // window itself.
            _mainForm.DialogCloseReset();
            base.OnClosing(e);
            this.Dispose();
        }

        /// <summary>
        /// When the user changes a threshold in either of the limit text fields the alarm item associated
        /// is changed. No actual change is made to the real alarm values yet but is saved to a temporary
        /// alarm item so the user can check the threshold before committing the changes. Checks for any erorrs
        /// in the thresholds and marks them if so.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleLimitChange(object sender, EventArgs e)
        {
            // The sender is found by its position, and that index picks the matching copy in
            // alarmItems.
            for (int i = 0; i < this._numLimitArray.Length; i++)
            {
                if (sender.Equals(this._numLimitArray[i]))
                {
                    // Converts back to stored units; for example 37.56 with a multiplier of 10
                    // gives 375, because the cast to int drops the fraction.
                    alarmItems[i]._limit = (int)(this._numLimitArray[i].Value * _multiplier);
                }
            }
            // Every change recomputes the check across all rows, so fixing one limit can clear the
            // red marks on others.
            errors = CheckAlarmLogicErrors();
        }

        /// <summary>
        /// If the user hits the OK button and has no errors in their entries the values are loaded as 
        /// final alarm values (if there are errors then a message is displayed)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _btnOk_Click(object sender, EventArgs e)
        {
            // errors holds the result of the last check run by a spinner change.
            if (errors)
            {
                this._lblStatus.Text = "Fix Logic Errors!";
                return;
            }

            // Only the limits are copied back; logic mode and color code stay as they were loaded.
            for (int i = 0; i < this.originalItems.Count; i++)
            {
                originalItems[i]._limit = alarmItems[i]._limit;

                // The checkbox is disabled until a login succeeds, so defaults are saved only
                // after that.
                if (this._cbxSave.Checked)
                    _mainForm._alarmHandler.SaveXmlDefaults(originalItems[i]);
            }

            this.Close();
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void _btnDefaults_Click(object sender, EventArgs e)
        {
            // Defaults are looked up by the id of the first original item, so at least one item
            // must be loaded.
            this.alarmItems = _mainForm._alarmHandler.LoadAlarmsFromDefaults(this.originalItems[0]._id);
            for (int i = 0; i < this.originalItems.Count; i++)
            {
                // Setting Value raises ValueChanged whenever the value differs, so
                // HandleLimitChange writes each default back into the new copies.
                this._numLimitArray[i].Value = (decimal)this.alarmItems[i]._limit / _multiplier;
            }

            CheckAlarmLogicErrors();
        }

        /// <summary>
        /// Responds to the button with the login command which checks and sees if the user
        /// is authorized to save the defaults.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _btnLogin_Click(object sender, EventArgs e)
        {                        
            // CheckUser reports 1 for a bad username, 2 for a bad password and 3 for success; any
            // other result leaves the status label unchanged.
            switch (_mainForm._security.CheckUser(this._tbxUsername.Text, this._tbxPassword.Text))
            {
                case 1:
                    _lblStatus.Text = "Incorrect username";
                    this._lblStatus.BackColor = this.BackColor;
                    break;
                case 2:
                    _lblStatus.Text = "Incorrect password";
                    this._lblStatus.BackColor = this.BackColor;
                    break;
                case 3:
                    _lblStatus.Text = "Logged in";
                    this._lblStatus.BackColor = Color.LightGreen;
                    // Both controls stay enabled for the rest of this dialog's life once a login
                    // succeeds.
                    this._btnDefaults.Enabled = true;
                    this._cbxSave.Enabled = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// This checks if there are any alarm erorrs in which an alarm is in the wrong logical order. 
        /// 
        /// For example - a high alarm is set to a value lower than the low alarm (by accident) - this
        /// would normally mean that the high alarm that was configured would never occur.
        /// </summary>
        /// <returns>True if any errors are found</returns>
        private bool CheckAlarmLogicErrors()
        {
            // Slots run from low to high: [0] color code 3 with "<=", [1] code 2 with "<=", [2]
            // code 2 with ">=", [3] code 3 with ">=". Valid limits rise strictly from slot to
            // slot, and slots with no matching item stay 0.
            int[] limits = new int[4];
            int errors = 0;

            for(int i = 0; i < alarmItems.Count; i++)
            {
                if(alarmItems[i]._colorCode == 3)
                {
                    if(alarmItems[i]._logicMode == 1)
                        limits[3] = alarmItems[i]._limit;         
                    else if(alarmItems[i]._logicMode == 2)
                        limits[0] = alarmItems[i]._limit;           
                }
                else if(alarmItems[i]._colorCode == 2)
                {
                    if(alarmItems[i]._logicMode == 1)
                        limits[2] = alarmItems[i]._limit;         
                    else if(alarmItems[i]._logicMode == 2)
                        limits[1] = alarmItems[i]._limit;           
                }
            }

            // Any alarm that is not logical in relation to the others is marked red
            if(this.alarmItems.Count == 2)
            {
                // With two items, the ">=" pair is compared when both of its slots are set, and
                // the "<=" pair is compared otherwise.
                if(limits[2] != 0 && limits[3] != 0)
                {
                    if(limits[2] >= limits[3])
                    {
                        errors = 1;
                        this._numLimitArray[0].BackColor = System.Drawing.Color.Red;
                        this._numLimitArray[1].BackColor = System.Drawing.Color.Red;
                    }
                    else
                    {
                        this._numLimitArray[0].BackColor = System.Drawing.Color.White;
                        this._numLimitArray[1].BackColor = System.Drawing.Color.White;
                    }
                }
                else if(limits[0] >= limits[1])
                {
                    errors = 1;
                    this._numLimitArray[0].BackColor = System.Drawing.Color.Red;
                    this._numLimitArray[1].BackColor = System.Drawing.Color.Red;
                }
                else
                {
                    this._numLimitArray[0].BackColor = System.Drawing.Color.White;
                    this._numLimitArray[1].BackColor = System.Drawing.Color.White;
                }
            }
            
            else if(this.alarmItems.Count == 4)
            {
                // Each bit marks a spinner: bit 1 for [0], 2 for [1], 4 for [2] and 8 for [3]. For
                // example, limits 10, 20, 15, 30 fail only slot 1 against slot 2, setting bits 2
                // and 4, so the second and third spinners turn red.
                if(limits[2] >= limits[3])
                {
                    errors |= 4;
                    errors |= 8;
                }
                if(limits[0] >= limits[1])
                {
                    errors |= 1;
                    errors |= 2;
                }
                if(limits[1] >= limits[2])
                {
                    errors |= 2;
                    errors |= 4;
                }

                if((errors & 1) != 0)
                {
                    this._numLimitArray[0].BackColor = System.Drawing.Color.Red;
                }
                else
                {
                    this._numLimitArray[0].BackColor = System.Drawing.Color.White;
                }
                if((errors & 2) != 0)
                {
                    this._numLimitArray[1].BackColor = System.Drawing.Color.Red;
                }
                else
                {
                    this._numLimitArray[1].BackColor = System.Drawing.Color.White;
                }
                if((errors & 4) != 0)
                {
                    this._numLimitArray[2].BackColor = System.Drawing.Color.Red;
                }
                else
                {
                    this._numLimitArray[2].BackColor = System.Drawing.Color.White;
                }
                if((errors & 8) != 0)
                {
                    this._numLimitArray[3].BackColor = System.Drawing.Color.Red;
                }
                else
                {
                    this._numLimitArray[3].BackColor = System.Drawing.Color.White;
                }
            }

            // Any item count other than 2 or 4 runs no comparisons and reports no errors.
            if (errors > 0)
                return true;

            return false;
        }

        #region Boring windows form stuff

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when it was created and disposal is explicit.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Generated by the defautl windows designer component kit
        /// </summary>
        private void InitializeComponent()
        {
            this._cbxSave = new System.Windows.Forms.CheckBox();
            this._gbxAlarmControl = new System.Windows.Forms.GroupBox();
            this._btnDefaults = new System.Windows.Forms.Button();
            this._gbxAuthorization = new System.Windows.Forms.GroupBox();
            this._lblStatus = new System.Windows.Forms.Label();
            this._btnLogin = new System.Windows.Forms.Button();
            this._tbxPassword = new System.Windows.Forms.TextBox();
            this._tbxUsername = new System.Windows.Forms.TextBox();
            this._lblPassword = new System.Windows.Forms.Label();
            this._lblUsername = new System.Windows.Forms.Label();
            this._btnOk = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._gbxAlarmControl.SuspendLayout();
            this._gbxAuthorization.SuspendLayout();
            this.SuspendLayout();
            // 
            // _cbxSave
            // 
            this._cbxSave.AutoSize = true;
            this._cbxSave.Enabled = false;
            this._cbxSave.Location = new System.Drawing.Point(12, 307);
            this._cbxSave.Name = "_cbxSave";
            this._cbxSave.Size = new System.Drawing.Size(107, 17);
            this._cbxSave.TabIndex = 7;
            this._cbxSave.Text = "Save as Defaults";
            this._cbxSave.UseVisualStyleBackColor = true;
            // 
            // _gbxAlarmControl
            // 
            this._gbxAlarmControl.Controls.Add(this._btnDefaults);
            this._gbxAlarmControl.Controls.Add(this._cbxSave);
            this._gbxAlarmControl.Location = new System.Drawing.Point(12, 35);
            this._gbxAlarmControl.Name = "_gbxAlarmControl";
            this._gbxAlarmControl.Size = new System.Drawing.Size(217, 330);
            this._gbxAlarmControl.TabIndex = 8;
            this._gbxAlarmControl.TabStop = false;
            this._gbxAlarmControl.Text = "Alarm Control";
            // 
            // _btnDefaults
            // 
            this._btnDefaults.Enabled = false;
            this._btnDefaults.Location = new System.Drawing.Point(136, 278);
            this._btnDefaults.Name = "_btnDefaults";
            this._btnDefaults.Size = new System.Drawing.Size(75, 48);
            this._btnDefaults.TabIndex = 8;
            this._btnDefaults.Text = "Restore Factory Defaults";
            this._btnDefaults.UseVisualStyleBackColor = true;
            this._btnDefaults.Click += new System.EventHandler(this._btnDefaults_Click);
            // 
            // _gbxAuthorization
            // 
            this._gbxAuthorization.Controls.Add(this._lblStatus);
            this._gbxAuthorization.Controls.Add(this._btnLogin);
            this._gbxAuthorization.Controls.Add(this._tbxPassword);
            this._gbxAuthorization.Controls.Add(this._tbxUsername);
            this._gbxAuthorization.Controls.Add(this._lblPassword);
            this._gbxAuthorization.Controls.Add(this._lblUsername);
            this._gbxAuthorization.Location = new System.Drawing.Point(-1, 377);
            this._gbxAuthorization.Name = "_gbxAuthorization";
            this._gbxAuthorization.Size = new System.Drawing.Size(242, 124);
            this._gbxAuthorization.TabIndex = 9;
            this._gbxAuthorization.TabStop = false;
            this._gbxAuthorization.Text = "Authorization";
            // 
            // _lblStatus
            // 
            this._lblStatus.AutoSize = true;
            this._lblStatus.ForeColor = System.Drawing.Color.Red;
            this._lblStatus.Location = new System.Drawing.Point(22, 97);
            this._lblStatus.Name = "_lblStatus";
            this._lblStatus.Size = new System.Drawing.Size(111, 13);
            this._lblStatus.TabIndex = 7;
            this._lblStatus.Text = "Status: Not Logged In";
            // 
            // _btnLogin
            // 
            this._btnLogin.Location = new System.Drawing.Point(183, 30);
            this._btnLogin.Name = "_btnLogin";
            this._btnLogin.Size = new System.Drawing.Size(41, 53);
            this._btnLogin.TabIndex = 6;
            this._btnLogin.Text = "Login";
            this._btnLogin.UseVisualStyleBackColor = true;
            this._btnLogin.Click += new System.EventHandler(this._btnLogin_Click);
            // 
            // _tbxPassword
            // 
            this._tbxPassword.Location = new System.Drawing.Point(72, 63);
            this._tbxPassword.Name = "_tbxPassword";
            this._tbxPassword.PasswordChar = '*';
            this._tbxPassword.Size = new System.Drawing.Size(105, 20);
            this._tbxPassword.TabIndex = 5;
            // 
            // _tbxUsername
            // 
            this._tbxUsername.Location = new System.Drawing.Point(72, 30);
            this._tbxUsername.Name = "_tbxUsername";
            this._tbxUsername.Size = new System.Drawing.Size(105, 20);
            this._tbxUsername.TabIndex = 4;
            // 
            // _lblPassword
            // 
            this._lblPassword.AutoSize = true;
            this._lblPassword.Location = new System.Drawing.Point(8, 70);
            this._lblPassword.Name = "_lblPassword";
            this._lblPassword.Size = new System.Drawing.Size(56, 13);
            this._lblPassword.TabIndex = 3;
            this._lblPassword.Text = "Password:";
            // 
            // _lblUsername
            // 
            this._lblUsername.AutoSize = true;
            this._lblUsername.Location = new System.Drawing.Point(8, 33);
            this._lblUsername.Name = "_lblUsername";
            this._lblUsername.Size = new System.Drawing.Size(58, 13);
            this._lblUsername.TabIndex = 2;
            this._lblUsername.Text = "Username:";
            // 
            // _btnOk
            // 
            this._btnOk.Location = new System.Drawing.Point(40, 523);
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = new System.Drawing.Size(72, 30);
            this._btnOk.TabIndex = 10;
            this._btnOk.Text = "OK";
            this._btnOk.UseVisualStyleBackColor = true;
            this._btnOk.Click += new System.EventHandler(this._btnOk_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Location = new System.Drawing.Point(130, 523);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(72, 30);
            this._btnCancel.TabIndex = 11;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // AlarmFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(242, 565);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOk);
            this.Controls.Add(this._gbxAuthorization);
            this.Controls.Add(this._gbxAlarmControl);
            this.Name = "AlarmFrm";
            this.Text = "Alarm Control";
            this._gbxAlarmControl.ResumeLayout(false);
            this._gbxAlarmControl.PerformLayout();
            this._gbxAuthorization.ResumeLayout(false);
            this._gbxAuthorization.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// False until the first limit change, so OK works on loaded values that were never
        /// checked.
        /// </summary>
        private bool errors;
    }
}
