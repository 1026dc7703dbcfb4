#region Boring windows form stuff

namespace TorvoTro
{
    partial class TempFrm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnOk;
        private System.Windows.Forms.Label _lblDegrees;
        private System.Windows.Forms.Label _lblEnterTemp;
        private System.Windows.Forms.Label _lblTempEntry;
        private System.Windows.Forms.NumericUpDown _numTemp;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Generated designer code
        /// </summary>
        private void InitializeComponent()
        {
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOk = new System.Windows.Forms.Button();
            this._lblDegrees = new System.Windows.Forms.Label();
            this._lblEnterTemp = new System.Windows.Forms.Label();
            this._lblTempEntry = new System.Windows.Forms.Label();
            this._numTemp = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this._numTemp)).BeginInit();
            this.SuspendLayout();
            // 
            // _btnCancel
            // 
            this._btnCancel.Location = new System.Drawing.Point(90, 158);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(72, 30);
            this._btnCancel.TabIndex = 2;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _btnOk
            // 
            this._btnOk.Location = new System.Drawing.Point(12, 158);
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = new System.Drawing.Size(72, 30);
            this._btnOk.TabIndex = 1;
            this._btnOk.Text = "OK";
            this._btnOk.UseVisualStyleBackColor = true;
            this._btnOk.Click += new System.EventHandler(this._btnOk_Click);
            // 
            // _lblDegrees
            // 
            this._lblDegrees.AutoSize = true;
            this._lblDegrees.Location = new System.Drawing.Point(81, 88);
            this._lblDegrees.Name = "_lblDegrees";
            this._lblDegrees.Size = new System.Drawing.Size(51, 13);
            this._lblDegrees.TabIndex = 23;
            this._lblDegrees.Text = "(degrees)";
            // 
            // _lblEnterTemp
            // 
            this._lblEnterTemp.AutoSize = true;
            this._lblEnterTemp.Location = new System.Drawing.Point(9, 70);
            this._lblEnterTemp.Name = "_lblEnterTemp";
            this._lblEnterTemp.Size = new System.Drawing.Size(147, 13);
            this._lblEnterTemp.TabIndex = 21;
            this._lblEnterTemp.Text = "Please enter theTemperature:";
            // 
            // _lblTempEntry
            // 
            this._lblTempEntry.AutoSize = true;
            this._lblTempEntry.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblTempEntry.Location = new System.Drawing.Point(60, 9);
            this._lblTempEntry.Name = "_lblTempEntry";
            this._lblTempEntry.Size = new System.Drawing.Size(96, 15);
            this._lblTempEntry.TabIndex = 20;
            this._lblTempEntry.Text = "Temperature Entry";
            // 
            // _numTemp
            // 
            this._numTemp.DecimalPlaces = 1;
            this._numTemp.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this._numTemp.Location = new System.Drawing.Point(12, 86);
            this._numTemp.Maximum = new decimal(new int[] {
            1105,
            0,
            0,
            65536});
            this._numTemp.Minimum = new decimal(new int[] {
            849,
            0,
            0,
            65536});
            this._numTemp.Name = "_numTemp";
            this._numTemp.Size = new System.Drawing.Size(63, 20);
            this._numTemp.TabIndex = 0;
            this._numTemp.Value = new decimal(new int[] {
            850,
            0,
            0,
            65536});
            this._numTemp.ValueChanged += new System.EventHandler(this._numTemp_ValueChanged);
            // 
            // TempFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(203, 200);
            this.Controls.Add(this._numTemp);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOk);
            this.Controls.Add(this._lblDegrees);
            this.Controls.Add(this._lblEnterTemp);
            this.Controls.Add(this._lblTempEntry);
            this.Name = "TempFrm";
            this.Text = "Temperature";
            ((System.ComponentModel.ISupportInitialize)(this._numTemp)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
