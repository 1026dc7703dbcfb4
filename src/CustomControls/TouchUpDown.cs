/*
 * A touch-friendly numeric spinner: a text box with plus and minus buttons around an integer held
 * within a minimum and maximum, shown with an implied decimal point. The stored integer is what
 * counts, and the text is redrawn from it by SetTextValue. A button press steps the value once and
 * then repeats on a timer while the button is held. Typed digits are reparsed on each text change
 * but only clamped to the range when the text box loses focus, which raises
 * ValueAutoCorrectedEvent. ValueChanged fires on button press, on button release and on each text
 * edit that parses.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace TorvoTro.CustomControls
{
    public class TouchUpDown : UserControl
    {
        /// <summary>
        /// Raised with only the sender when TextLostFocus had to pull the value back into range.
        /// </summary>
        public delegate void ValueAutoCorrected(object sender);
        public event ValueAutoCorrected ValueAutoCorrectedEvent;
        public event EventHandler ValueChanged;

        private System.ComponentModel.IContainer components;
        private TextBox mNumericTextBox;
        private Button mBtnDown;
        private Button mBtnUp;

        private int mMinimum;
        private int mMaximum;
        private int mDecimalPlaces;
        /// <summary>
        /// Integer value with the decimal point implied by mDecimalPlaces, e.g. 1234 with 2 places
        /// means 12.34.
        /// </summary>
        private int mCurrentValue;
        private Timer mIncrementTimer;
        private bool mIncrement;
        private bool mDecrement;
        /// <summary>
        /// False during the timer's first 500 ms interval; the first tick only flips it and
        /// shortens the interval to 100 ms, which gives a hold delay before auto-repeat.
        /// </summary>
        private bool mStarted;
        private int mIncrementIntervalHold;
        /// <summary>
        /// Set by KeyDown when the key is not a digit or Backspace, or when Shift is held, so the
        /// following KeyPress can swallow the character; this also blocks '.' and '-'.
        /// </summary>
        private bool mNonNumberEntered;

        private bool mValidateChange = true;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            mNumericTextBox = new TextBox();
            mBtnDown = new Button();
            mBtnUp = new Button();
            this.SuspendLayout();
            //
            // mNumericTextBox
            //
            mNumericTextBox.Anchor = AnchorStyles.None;
            mNumericTextBox.Font = new Font("Microsoft Sans Serif", 13.8F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            mNumericTextBox.Location = new Point(0, 0);
            mNumericTextBox.Margin = new Padding(8, 8, 8, 8);
            mNumericTextBox.Name = "mNumericTextBox";
            mNumericTextBox.Size = new Size(161, 28);
            mNumericTextBox.TabIndex = 0;
            mNumericTextBox.TextChanged += new EventHandler(mNumericTextBox_TextChanged);
            mNumericTextBox.KeyDown += new KeyEventHandler(DataDownValidation);
            mNumericTextBox.KeyPress += new KeyPressEventHandler(DataPressValidation);
            mNumericTextBox.LostFocus += new EventHandler(TextLostFocus);
            //
            // mBtnDown
            //
            mBtnDown.Anchor = AnchorStyles.None;
            mBtnDown.Font = new Font("Microsoft Sans Serif", 16.2F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            mBtnDown.Location = new Point(215, 0);
            mBtnDown.Margin = new Padding(8, 8, 8, 8);
            mBtnDown.Name = "mBtnDown";
            mBtnDown.Size = new Size(56, 29);
            mBtnDown.TabIndex = 1;
            mBtnDown.Text = "-";
            mBtnDown.UseVisualStyleBackColor = true;
            mBtnDown.MouseDown += new MouseEventHandler(MouseDown);
            mBtnDown.MouseUp += new MouseEventHandler(MouseUp);
            //
            // mBtnUp
            //
            mBtnUp.Anchor = AnchorStyles.None;
            mBtnUp.Font = new Font("Microsoft Sans Serif", 16.2F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            mBtnUp.Location = new Point(160, 0);
            mBtnUp.Margin = new Padding(8, 8, 8, 8);
            mBtnUp.Name = "mBtnUp";
            mBtnUp.Size = new Size(56, 29);
            mBtnUp.TabIndex = 2;
            mBtnUp.Text = "+";
            mBtnUp.UseVisualStyleBackColor = true;
            mBtnUp.MouseDown += new MouseEventHandler(MouseDown);
            mBtnUp.MouseUp += new MouseEventHandler(MouseUp);
            //
            // TouchUpDown
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(mBtnUp);
            this.Controls.Add(mBtnDown);
            this.Controls.Add(mNumericTextBox);
            this.Margin = new Padding(2, 2, 2, 2);
            this.Name = "TouchUpDown";
            this.Size = new Size(271, 29);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public TouchUpDown()
        {
            InitializeComponent();
            mBtnDown.Height = mNumericTextBox.Height;
            mBtnDown.Height = mNumericTextBox.Height;
            mIncrement = false;
            mDecrement = false;
            // Default range is 12 to 100; mCurrentValue starts at 0, so SetMinMax raises it to 12,
            // though the text box stays empty until something calls SetTextValue.
            SetMinMax(12, 100);
            SetDecimalPlaces(0);

            mIncrementTimer = new Timer();
            mIncrementTimer.Interval = 500;
            mIncrementTimer.Tick += new EventHandler(TimerTick);
            mIncrementIntervalHold = 1;
        }

        public TouchUpDown(int minimum, int maximum, int decimalPlaces)
        {
            InitializeComponent();
            mIncrement = false;
            mDecrement = false;
            SetMinMax(minimum, maximum);
            SetDecimalPlaces(decimalPlaces);

            mIncrementTimer = new Timer();
            mIncrementTimer.Interval = 500;
            mIncrementTimer.Tick += new EventHandler(TimerTick);
            mIncrementIntervalHold = 1;
        }

        /// <summary>
        /// Set the rate at which numbers are incremented and decremented
        /// </summary>
        public void SetIntervalHold(int value)
        {
            // Step size for each auto-repeat tick; the step on the initial press stays 1.
            mIncrementIntervalHold = value;
        }

        /// <summary>
        /// Handles the timers tick event
        /// </summary>
        private void TimerTick(object sender, EventArgs e)
        {
            if (!mStarted)
            {
                mStarted = true;
                mIncrementTimer.Interval = 100;
                return;
            }

            // Only the flag of the held button is set while the timer runs; if neither is set, the
            // tick decreases.
            if (mIncrement)
                Increase(mIncrementIntervalHold);
            else
                Decrease(mIncrementIntervalHold);
        }

        /// <summary>
        /// Set the numebr of decimal places to be used by the UpDown
        /// </summary>
        public void SetDecimalPlaces(int decimalPlaces)
        {
            mDecimalPlaces = decimalPlaces;
        }


        /// <summary>
        /// Set the minimum and maximum value
        /// </summary>
        public void SetMinMax(int minimum, int maximum)
        {
            mMaximum = maximum;
            mMinimum = minimum;

            // Clamps the stored value into the new range but does not redraw the text; e.g. a
            // value of 150 with a new maximum of 100 becomes 100 while the box keeps its old text.
            if (mCurrentValue < mMinimum)
                mCurrentValue = mMinimum;
            else if (mCurrentValue > mMaximum)
                mCurrentValue = mMaximum;
        }



        private void mNumericTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void DataDownValidation(object sender, KeyEventArgs e)
        {
            mNonNumberEntered = false;

            // Top-row and numpad digits pass, as does Backspace for deleting; any other key is
            // marked for rejection.
            if ((e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9) && (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9) && e.KeyCode != Keys.Back)
                mNonNumberEntered = true;
            if (Control.ModifierKeys == Keys.Shift)
                mNonNumberEntered = true;
        }

        private void DataPressValidation(object sender, KeyPressEventArgs e)
        {
            if (mNonNumberEntered == true)
            {
                // Stop the character from being entered into the control since it is non-numerical.
                e.Handled = true;
            }
        }

        private int ValidateValue(int value)
        {
            if (value < mMinimum)
                return mMinimum;
            else if (value > mMaximum)
                return mMaximum;
            else
                return value;
        }


        /// <summary>
        /// Decreases the value by the specified amount, decreasing to minimum
        /// </summary>
        public void Decrease(int value)
        {
            // Clamps only at the minimum, then redraws the text, whose TextChanged handler
            // reparses it.
            mCurrentValue -= value;

            if (mCurrentValue < mMinimum)
                mCurrentValue = mMinimum;

            SetTextValue(mCurrentValue);
        }

        /// <summary>
        /// Increases the value by the specified amount, increasing to maximum
        /// </summary>
        public void Increase(int value)
        {
            mCurrentValue += value;

            if (mCurrentValue > mMaximum)
                mCurrentValue = mMaximum;

            SetTextValue(mCurrentValue);
        }


        private void MouseDown(object sender, MouseEventArgs e)
        {
            if (sender.Equals(mBtnDown))
            {
                Decrease(1);
                mDecrement = true;
            }
            else if (sender.Equals(mBtnUp))
            {
                Increase(1);
                mIncrement = true;
            }

            // Resetting mStarted and the 500 ms interval on each press makes every hold wait
            // before it repeats in 100 ms steps.
            mStarted = false;
            mIncrementTimer.Interval = 500;
            mIncrementTimer.Start();

            OnChanged(EventArgs.Empty);
        }

        private void MouseUp(object sender, MouseEventArgs e)
        {
            if (sender.Equals(mBtnDown))
            {
                mDecrement = false;
            }
            else if (sender.Equals(mBtnUp))
            {
                mIncrement = false;
            }

            mStarted = false;
            mIncrementTimer.Stop();
            OnChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Updates the Current Value upon a TextChanged event
        /// </summary>
        private void mNumericTextBox_TextChanged(object sender, EventArgs e)
        {
            /*Handles the autocorrection of text input
            * First the cursor position is recorded
            * Then a decimal point is added before the last 2 digits (if applicable)
            * Finally, the Current Value is calculated and set, cursor position revised
            */
            if (mValidateChange && mNumericTextBox.Text.Length > mDecimalPlaces)
            {
                StringBuilder stringNumeric = new System.Text.StringBuilder(mNumericTextBox.Text);
                int selectionStart = mNumericTextBox.SelectionStart;
                int numericValue = 0;
                int indexFirstDecimal = 0;
                bool changeOcurred = false;

                if (mDecimalPlaces > 0 && mNumericTextBox.Text.Length > 1)
                {
                    // With two decimal places, typing 4 after "1.23" gives "1.234": the point at
                    // index 1 is not at Length-2 (3), so it is removed and inserted again; all
                    // points are stripped below, so only the digits 1234 count, and SetTextValue
                    // redraws them as "12.34".
                    indexFirstDecimal = mNumericTextBox.Text.IndexOf('.');

                    if (indexFirstDecimal != mNumericTextBox.Text.Length - 2)
                    {
                        if (indexFirstDecimal != -1)
                        {
                            stringNumeric.Remove(indexFirstDecimal, 1);
                        }
                        stringNumeric.Insert(mNumericTextBox.Text.Length - 2, ".");

                        changeOcurred = true;
                        // Moves the caret one place right to make room for the inserted point.
                        selectionStart += 1;
                    }
                }
                // A digit string that does not parse, such as one that overflows int, leaves the
                // value unchanged and raises no ValueChanged.
                if (!int.TryParse(stringNumeric.Replace(".", "").ToString(), out numericValue))
                    return;

                // The typed value is stored without clamping; range limits are applied later, in
                // TextLostFocus.
                mCurrentValue = numericValue;
                if (mCurrentValue != numericValue || changeOcurred)
                {
                    SetTextValue(mCurrentValue);
                    mValidateChange = true;
                    mNumericTextBox.SelectionStart = selectionStart;
                }
                OnChanged(e);
            }
            else if (!mValidateChange)
            {
                mValidateChange = true;
            }
        }

        private void SetTextValue(int value)
        {
            string returnString = value.ToString();

            if (mDecimalPlaces > 0)
            {
                // Pads to at least mDecimalPlaces+1 digits so a digit always comes before the
                // point: with 2 places, 5 becomes "005" and then "0.05", and -5 becomes "-005" and
                // then "-0.05".
                returnString = value.ToString(new string('0', mDecimalPlaces + 1));
                returnString = returnString.Insert(returnString.Length - mDecimalPlaces, ".");
            }
            mNumericTextBox.Text = returnString;
        }

        /// <summary>
        /// Gets or sets the current value of the UpDown
        /// </summary>
        public int Value
        {
            get
            {
                return mCurrentValue;
            }
            set
            {
                // Unlike typed input, assigned values are clamped at once before the text is
                // redrawn.
                mCurrentValue = ValidateValue(value);
                SetTextValue(mCurrentValue);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Size size = this.Size;

            if (size.Width <= 0)
                return;

            // The buttons get a fixed 70x28 size and are right-aligned, minus at the far right and
            // plus beside it; at width 271 minus sits at 201, plus at 131, and the text box gets
            // 126 pixels.
            mBtnDown.Size = new Size(70, 28);
            mBtnUp.Size = new Size(70, 28);
            mNumericTextBox.Height = 38;
            mBtnDown.Location = new Point(this.Size.Width - mBtnDown.Width, 0);
            mBtnUp.Location = new Point(mBtnDown.Left - mBtnUp.Width, 0);
            mNumericTextBox.Width = mBtnUp.Left - 5;

            mNumericTextBox.Location = new Point(0, 0);

            if (mNumericTextBox != null)
            {
                // The control's height follows whatever height the text box ends up with.
                if (this.Height != mNumericTextBox.Size.Height)
                    this.Height = mNumericTextBox.Size.Height;
            }
        }

        protected virtual void OnChanged(EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(this, e);
        }

        #region VALUE AUTO CORRECTED
        private void TextLostFocus(object sender, EventArgs e)
        {
            int previousValue = mCurrentValue;
            // Clamps a typed out-of-range value, e.g. 150 with maximum 100 becomes 100, rewrites
            // the text, and only then raises ValueAutoCorrectedEvent.
            mCurrentValue = ValidateValue(mCurrentValue);
            SetTextValue(mCurrentValue);

            if (mCurrentValue != previousValue)
            {
                OnValueAutoCorrected();
            }
        }
        private void OnValueAutoCorrected()
        {
            if (ValueAutoCorrectedEvent != null)
                ValueAutoCorrectedEvent(this);
        }
        #endregion

    }
}
