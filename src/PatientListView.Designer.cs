namespace TorvoTro
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public delegate void PatientSelectionChanged(object sender, EventArgs e);

    public class PatientListView : UserControl
    {
        /// <summary>
        /// Unique class identifier number 
        /// </summary>
        private const long classId = 40L;
        // 7 viewable patient selection locations
        private const int VIEWABLE_CELLS = 7;
        // Invalid
        private const int INVALID = -1;
        // drawn position of cells
        private const int MOVE_LEFT = 1;
        // drawn position of cells
        private const int MOVE_RIGHT = 2;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        // ScrollBarLeft Button
        private PictureBox _prevScroll;
        // ScrollBarRight Button 
        private PictureBox _nextScroll;
        // Patient Cell Arrows 
        private PictureBox _pbListCells;
        // The program's single external instance of the PatientContainer
        private PatientContainer _patientsContainer;
        // The list of active patients 
        private Patient[] _activePatients;
        // The index of the beginning of the displayed patients
        private int _positionIndex;
        // The maximum number of patients that can be viewed at a time
        private int _maxSelections;
        // The last selected patient 
        private int _lastSelected;
        // List of selected patients
        private char[][] _selectedUnqueIds;
        private Brush COLOR_SELECTION_BG = Brushes.Navy;
        private Brush COLOR_PEEKING_BG = Brushes.DarkGray;
        private Brush COLOR_PERM_BG = Brushes.Navy;
        private Pen COLOR_SELECTION_BORDER = Pens.Navy;
        private Pen COLOR_PEEKING_BORDER = Pens.DarkGreen;
        private Pen COLOR_PERM_BORDER = Pens.Lime;
        private Pen COLOR_CELL_DIVIDER = Pens.Blue;
        private Color COLOR_DEFAULT_BORDER = Color.Navy;
        private char[] DEFAULT_UNIQUE_ID = "0000".ToCharArray();
        private Font _font;
        private Font _fontSmall;
        private Rectangle[] _cellRects;
        private Boolean _isLoaded;
        

        private int _leftSeverity;
        private int _rightSeverity;

        /// <summary>
        /// PatientListView Constructor
        /// </summary>
        public PatientListView(Point location, Size size, PatientContainer patientContainer)
        {
            this._isLoaded = false;

            Reset();
            this._patientsContainer = patientContainer;
            InitializeComponent();

            this._isLoaded = true;

            this._nextScroll.MouseClick    += new MouseEventHandler(this.MouseClickHandle);
            this._prevScroll.MouseClick    += new MouseEventHandler(this.MouseClickHandle);
            this._pbListCells.MouseClick   += new MouseEventHandler(this.MouseClickHandle);
            
            this.Location = location;
            this.Size = size;
            this.Show();
        }
        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._nextScroll = new System.Windows.Forms.PictureBox();
            this._prevScroll = new System.Windows.Forms.PictureBox();
            this._pbListCells = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this._nextScroll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._prevScroll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pbListCells)).BeginInit();
            this.SuspendLayout();
            // 
            // _nextScroll
            // 
            this._nextScroll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._nextScroll.BackColor = System.Drawing.Color.Black;
            this._nextScroll.BackgroundImage = global::TorvoTro.Properties.Resources.pa_ria;
            this._nextScroll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this._nextScroll.Location = new System.Drawing.Point(716, 0);
            this._nextScroll.Name = "_nextScroll";
            this._nextScroll.Size = new System.Drawing.Size(40, 149);
            this._nextScroll.TabIndex = 1;
            this._nextScroll.TabStop = false;
            // 
            // _prevScroll
            // 
            this._prevScroll.BackColor = System.Drawing.Color.Black;
            this._prevScroll.BackgroundImage = global::TorvoTro.Properties.Resources.pa_lia;
            this._prevScroll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this._prevScroll.Dock = System.Windows.Forms.DockStyle.Left;
            this._prevScroll.InitialImage = null;
            this._prevScroll.Location = new System.Drawing.Point(0, 0);
            this._prevScroll.Name = "_prevScroll";
            this._prevScroll.Size = new System.Drawing.Size(40, 150);
            this._prevScroll.TabIndex = 0;
            this._prevScroll.TabStop = false;
            // 
            // _pbListCells
            // 
            this._pbListCells.Location = new System.Drawing.Point(46, 0);
            this._pbListCells.Name = "_pbListCells";
            this._pbListCells.Size = new System.Drawing.Size(664, 150);
            this._pbListCells.TabIndex = 2;
            this._pbListCells.TabStop = false;
            // 
            // PatientListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this._pbListCells);
            this.Controls.Add(this._nextScroll);
            this.Controls.Add(this._prevScroll);
            this.Name = "PatientListView";
            this.Size = new System.Drawing.Size(758, 150);
            ((System.ComponentModel.ISupportInitialize)(this._nextScroll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._prevScroll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pbListCells)).EndInit();
            this.ResumeLayout(false);

        }

        public event PatientSelectionChanged SelectionChange;
        #endregion
        #region Public Methods
        /// <summary>
        /// Resets the value of the PatientListView
        /// </summary>
        public void Reset()
        {
            this._cellRects = new Rectangle[VIEWABLE_CELLS];
            this._font = new Font("Arial Black", 20F, FontStyle.Bold);
            this._fontSmall = new Font("Arial", 13F, FontStyle.Bold);
            this._positionIndex = INVALID;
            this._positionIndex = 0;
            this._lastSelected = 0;
            SetMaxSelections(1);
            this._activePatients = new Patient[0];
            this._leftSeverity = 0;
            this._rightSeverity = 0;
        }

        /// <summary>
        /// Set the max selection for a list view.
        /// </summary>
        /// <param name="maxSelections"></param>
        public void SetMaxSelections(int maxSelections)
        {
            this._lastSelected = 0;
            this._maxSelections = maxSelections;
            this._selectedUnqueIds = new char[this._maxSelections][];
            for (int i = 0; i < this._maxSelections; i++)
            {
                this._selectedUnqueIds[i] = DEFAULT_UNIQUE_ID;
            }
            Patient.unique_id_peek = Patient.EMPTY_UNIQUE_ID;
            Patient.unique_id_perm = Patient.EMPTY_UNIQUE_ID;
            Patient.unique_id_active = Patient.EMPTY_UNIQUE_ID;
            

            if (this._isLoaded)
            {
                DrawPatientList();
            }
        }

        /// <summary>
        /// Update the patient list to reflect recent changes.
        /// </summary>
        public void UpdatePatientList()
        {
            this._activePatients = _patientsContainer.GetAllActivePatient();
            #region Update List on patient Removed
            // Validate that the this._positionIndex is valid for the new
            if (this._activePatients.Length < this._positionIndex + VIEWABLE_CELLS)
            {
                if (this._activePatients.Length < VIEWABLE_CELLS)
                {
                    this._positionIndex = 0;
                }
                else
                {
                    this._positionIndex = this._activePatients.Length - VIEWABLE_CELLS;
                }
            }
            #endregion

            GetSeverityArrows(true);
            DrawPatientList();
            UpdateScrollButtonImages();
            // Notify the main form to configure it's display
            ((MainForm)this.Parent).SetPatients();
        }

        /// <summary>
        /// Determines the severity of alarms off screen
        /// </summary>
        private void GetSeverityArrows(Boolean toggleSeverity)
        {
            int left = 0;
            int right = 0;
            for (int i = 0; i < this._activePatients.Length; i++)
            {
                if (this._activePatients[i].max_alarm_severity == 2 || this._activePatients[i].max_alarm_severity == 3)
                {
                    if (i < this._positionIndex)
                    {
                        left = Math.Max(left, this._activePatients[i].max_alarm_severity);
                    }
                    else if (i >= this._positionIndex + VIEWABLE_CELLS)
                    {
                        right = Math.Max(right, this._activePatients[i].max_alarm_severity);
                    }
                }
            }
            this._leftSeverity = left;
            this._rightSeverity = right;
        }

        /// <summary>
        /// Updates the display.
        /// </summary>
        private void DrawPatientList()
        {
            Bitmap bitm;
            Graphics g;
            Brush fontColor;
            string displayText;
            Point drawPoint = new Point();
            Rectangle rectArea = _pbListCells.ClientRectangle;
            Size size = rectArea.Size;
            bitm = new Bitmap(size.Width, _pbListCells.ClientRectangle.Size.Height);
            g = Graphics.FromImage(bitm);

            g.Clear(Color.Black);
            for (int i = 0; i < this._cellRects.Length; i++)
            {
                if (this._positionIndex + i < this._activePatients.Length)
                {
                    if ((this._maxSelections == 1 && this._activePatients[this._positionIndex + i].IS_PATIENT_PERM)
                        || (this._maxSelections > 1 && this._activePatients[this._positionIndex + i].IS_PATIENT_ACTIVE))
                    {
                        g.FillRectangle(COLOR_PERM_BG, _cellRects[i]);
                        g.DrawRectangle(COLOR_PERM_BORDER, _cellRects[i]);
                    }
                    else if (this._activePatients[this._positionIndex + i].IS_PATIENT_PEEKING)
                    {
                        g.FillRectangle(COLOR_PEEKING_BG, this._cellRects[i]);
                        g.DrawRectangle(COLOR_PEEKING_BORDER, this._cellRects[i]);

                    }
                    else if (PatientInSelectionList(this._activePatients[this._positionIndex + i].unique_id))
                    {
                        g.FillRectangle(COLOR_SELECTION_BG, _cellRects[i]);
                    }


                    if (this._activePatients[this._positionIndex + i].IS_PATIENT_PEEKING)
                    {
                        fontColor = Brushes.White;
                    }
                    else if (this._activePatients[this._positionIndex + i].max_alarm_severity == 3)
                    {
                        fontColor = Brushes.Red;
                    }
                    else if (this._activePatients[this._positionIndex + i].max_alarm_severity == 2)
                    {
                        fontColor = Brushes.Yellow;
                    }
                    else
                    {
                        fontColor = Brushes.Lime;
                    }
                    displayText = String.Format("{0}", new String(this._activePatients[this._positionIndex + i].device_id));
                    drawPoint.X = (int)(_cellRects[i].X + (_cellRects[i].Width / 2) - (g.MeasureString(displayText, _font).Width / 2));
                    drawPoint.Y = _font.Height / 2;
                    g.DrawString(displayText, _font, fontColor, drawPoint);
                    displayText = String.Format("{0}", new String(this._activePatients[this._positionIndex + i].unique_id));
                    drawPoint.X = (int)(_cellRects[i].X + (_cellRects[i].Width / 2) - (g.MeasureString(displayText, _fontSmall).Width / 2));
                    drawPoint.Y = (_font.Height / 2) + _font.Height;
                    g.DrawString(displayText, _fontSmall, fontColor, drawPoint);
                }
                if (i < _cellRects.Length - 1)
                {
                    g.DrawLine(COLOR_CELL_DIVIDER, new Point(_cellRects[i].Right + 1, _cellRects[i].Top), new Point(_cellRects[i].Right + 1, _cellRects[i].Bottom));
                }
            }
            g.Dispose();
            this._pbListCells.Image = bitm;
        }

        /// <summary>
        /// Updates the scroll button images.
        /// </summary>
        private void UpdateScrollButtonImages()
        {
            if (this._rightSeverity == 3)
            {
                this._nextScroll.BackgroundImage = global::TorvoTro.Properties.Resources.pa_rh;
            }
            else if (this._rightSeverity == 2)
            {
                this._nextScroll.BackgroundImage = global::TorvoTro.Properties.Resources.pa_rm;
            }
            else if (this._positionIndex + VIEWABLE_CELLS < this._activePatients.Length)
            {
                this._nextScroll.BackgroundImage = global::TorvoTro.Properties.Resources.pa_ra;
            }
            else
            {
                this._nextScroll.BackgroundImage = global::TorvoTro.Properties.Resources.pa_ria;
            }

            if (this._positionIndex == 0)
            {
                this._prevScroll.BackgroundImage = global::TorvoTro.Properties.Resources.pa_lia;
            }
            else{
                if(_leftSeverity == 3){
                    this._prevScroll.BackgroundImage = global::TorvoTro.Properties.Resources.pa_lh;
                }
                else if(_leftSeverity == 2){
                    this._prevScroll.BackgroundImage = global::TorvoTro.Properties.Resources.pa_lm;
                }else{
                    this._prevScroll.BackgroundImage = global::TorvoTro.Properties.Resources.pa_la;
                }
            }
        }

        /// <summary>
        /// Updates the display with the new list of selections.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">the never used </param>
        public void PatientListChange(Object sender, EventArgs e)
        {
            UpdatePatientList();
        }

        /// <summary>
        ///  Compares two unique ids
        /// </summary>
        /// <param name="unique_id"></param>
        /// <param name="compare_unique_id"></param>
        /// <returns></returns>
        public Boolean CompareUniqueId(char[] unique_id, char[] compare_unique_id)
        {
            return (unique_id[0] == compare_unique_id[0]
                 && unique_id[1] == compare_unique_id[1]
                 && unique_id[2] == compare_unique_id[2]
                 && unique_id[3] == compare_unique_id[3]);
        }

        #endregion

        #region Private Event Handlers
        private void MouseClickHandle(Object sender, MouseEventArgs e)
        {
            Boolean shouldUpdate = false;
            if (sender.Equals(this._nextScroll))
            {
                if (this._positionIndex + VIEWABLE_CELLS < this._activePatients.Length)
                {
                    this._positionIndex++;
                    shouldUpdate = true;
                }
            }
            else if (sender.Equals(this._prevScroll))
            {
                if (this._positionIndex > 0)
                {
                    this._positionIndex--;
                    shouldUpdate = true;
                }
            }
            GetSeverityArrows(false);

            if (sender.Equals(this._pbListCells))
            {
                int localCell = Math.Min(e.Location.X / _cellRects[0].Width, VIEWABLE_CELLS - 1);
                if (this._positionIndex + localCell >= this._activePatients.Length)
                {
                    return;
                }


                Boolean isInSelectionList = false;
                for (int i = 0; i < this._selectedUnqueIds.Length; i++)
                {
                    if (CompareUniqueId(this._activePatients[this._positionIndex + localCell].unique_id, this._selectedUnqueIds[i]))
                    {
                        isInSelectionList = true;
                    }
                }
                /* 
                    * In the event that the user selected a patient that has not been selected by
                    * by this display, then we do the appropriate set
                    */
                shouldUpdate = true;
                // Dialog result of made by the user
                Boolean usePatientAsPerm = false;
                if (!isInSelectionList)
                {
                    if (this._maxSelections == 1)
                    {
                        usePatientAsPerm = (MessageBox.Show(String.Format("Would you like to assign this Patient {0} to this display",
                            new String(this._activePatients[this._positionIndex + localCell].device_id)), "Change Patient Display",
                                MessageBoxButtons.YesNo)) == DialogResult.Yes;

                        if (usePatientAsPerm)
                        {
                            Patient.unique_id_perm = this._activePatients[this._positionIndex + localCell].unique_id;
                            Patient.unique_id_active = this._activePatients[this._positionIndex + localCell].unique_id;
                            Patient.unique_id_peek = Patient.EMPTY_UNIQUE_ID;

                            this._selectedUnqueIds[this._lastSelected] = this._activePatients[this._positionIndex + localCell].unique_id;
                            this._lastSelected = (this._lastSelected + 1) % this._maxSelections;
                        }
                        else
                        {
                            Patient.unique_id_peek = this._activePatients[this._positionIndex + localCell].unique_id;
                            Patient.peek_start_time = Environment.TickCount;
                        }

                        if(CompareUniqueId(Patient.unique_id_peek, Patient.unique_id_perm)){
                            Patient.unique_id_peek = DEFAULT_UNIQUE_ID;
                        }
                    }
                    else if (this._maxSelections > 1)
                    {
                        this._selectedUnqueIds[this._lastSelected] = this._activePatients[this._positionIndex + localCell].unique_id;
                        this._lastSelected = (this._lastSelected + 1) % this._maxSelections;
                        Patient.unique_id_active = this._activePatients[this._positionIndex + localCell].unique_id;
                    }
                }
                else // THE USER SELECTED A PATIENT ALREADY VIEWING THIS WINDOW
                {
                    if (this._maxSelections == 1)
                    {
                        // If they selected the perm patient, we want to suspend peeking
                        
                        if (this._activePatients[this._positionIndex + localCell].IS_PATIENT_PERM)
                        {
                            Patient.unique_id_perm = this._activePatients[this._positionIndex + localCell].unique_id;
                            Patient.unique_id_peek = Patient.EMPTY_UNIQUE_ID;
                        }
                    }
                    else if (this._maxSelections > 1)
                    {
                        Patient.unique_id_active = this._activePatients[this._positionIndex + localCell].unique_id;
                    }
                }
                
                ((MainForm)this.Parent).SetPatients();      // Update Display on the MainForm
            }
            // Redraw the i Cells;
            if (shouldUpdate)
            {
                DrawPatientList();
                UpdateScrollButtonImages();
            }
        }
        #endregion
        #region Public Patient Listview interaction
        public void SelectPatient(char[] unique_id)
        {
                this._lastSelected = (this._lastSelected + 1) % this._maxSelections;
                this._selectedUnqueIds[this._lastSelected] = unique_id;
                Patient.unique_id_active = unique_id;
                Patient.unique_id_perm = unique_id;
        }


        public void AutoAdjustView()
        {
            int total = this._activePatients.Length;
            if (this._selectedUnqueIds[this._lastSelected] != Patient.EMPTY_UNIQUE_ID)
            {
                int selectedIndex = this.GetPatientIndexById(this._selectedUnqueIds[this._lastSelected]);
                if (selectedIndex >= 0)
                {

                    if (VIEWABLE_CELLS > total)
                    {
                        this._positionIndex = 0;
                    }
                    else if (selectedIndex + VIEWABLE_CELLS > total)
                    {
                        this._positionIndex = total - VIEWABLE_CELLS;
                    }
                    else
                    {
                        this._positionIndex = selectedIndex;
                    }
                    GetSeverityArrows(false);
                    DrawPatientList();
                    UpdateScrollButtonImages();
                }
            }
        }

        /// <summary>
        /// Returns the index of the active patient with the given unique id, or INVALID if it is not listed.
        /// </summary>
        /// <param name="uniqueId"></param>
        /// <returns></returns>
        private int GetPatientIndexById(char[] uniqueId)
        {
            for (int i = this._activePatients.Length - 1; i >= 0; i--)
            {
                if (CompareUniqueId(this._activePatients[i].unique_id, uniqueId))
                {
                    return i;
                }
            }
            return INVALID;
        }

        /// <summary>
        /// This function determines whether or not a unique_id has been selected:
        /// </summary>
        /// <param name="unique_id"></param>
        /// <returns></returns>
        private bool PatientInSelectionList(char[] unique_id)
        {
            for (int b = 0; b < this._selectedUnqueIds.Length; b++)
            {
                if (PatientContainer.CompareUniqueId(unique_id, this._selectedUnqueIds[b]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This function gets the patient from the PatientContainer of a particular device list:
        /// </summary>
        /// <returns>the patients that are selected</returns>
        public Patient[] GetViewablePatient()
        {
            Patient[] p = new Patient[this._maxSelections];
            if (this._maxSelections == 1)
            {
                if (!PatientContainer.CompareUniqueId(Patient.unique_id_peek, Patient.EMPTY_UNIQUE_ID))
                {
                    p[0] = this._patientsContainer.GetPatientById(Patient.unique_id_peek);
                }
                else if (!PatientContainer.CompareUniqueId(Patient.unique_id_perm, Patient.EMPTY_UNIQUE_ID))
                {
                    p[0] = this._patientsContainer.GetPatientById(Patient.unique_id_perm);
                }
                else
                {
                    p[0] = this._patientsContainer.GetPatientById(this._selectedUnqueIds[0]);
                }
            }
            else
            {
                for (int i = 0; i < p.Length; i++)
                {
                    p[i] = this._patientsContainer.GetPatientById(this._selectedUnqueIds[i]);
                }
            }
            return p;
        }

        protected override void OnResize(EventArgs e)
        {
            this._prevScroll.Size = new Size(this._prevScroll.Size.Width, this.ClientRectangle.Height);
            this._nextScroll.Size = new Size(this._prevScroll.Size.Width, this.ClientRectangle.Height);
            this._nextScroll.Location = new Point(this.Size.Width - this._nextScroll.Width, 0);
            this._pbListCells.Location = new Point(this._prevScroll.Width, 0);
            this._pbListCells.Size = new Size(this.Width - (this._prevScroll.Width * 2), this.ClientRectangle.Height);
            int i;
            for (i = 0; i < this._cellRects.Length; i++)
            {
                this._cellRects[i] = new Rectangle((_pbListCells.Size.Width / 7) * i, 0, (_pbListCells.Size.Width / 7) - 1, _pbListCells.Size.Height - 2);
            }
            
            DrawPatientList();
            UpdateScrollButtonImages();
        }

        #endregion
        /// <summary>
        /// This event handler informs the MainForm when the 
        /// selection changed.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnSelectionChanged(EventArgs e)
        {
            if (SelectionChange != null)
                SelectionChange(this, e);
            }
        }
    }
