namespace TorvoTro
{
    partial class TempFrmLarge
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
        private CustomControls.TouchUpDown _numTemp;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOk = new System.Windows.Forms.Button();
            this._lblDegrees = new System.Windows.Forms.Label();
            this._lblEnterTemp = new System.Windows.Forms.Label();
            this._lblTempEntry = new System.Windows.Forms.Label();
            this._numTemp = new CustomControls.TouchUpDown();
            this.SuspendLayout();
            // 
            // _btnCancel
            // 
            this._btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnCancel.Location = new System.Drawing.Point(213, 195);
            this._btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(110, 61);
            this._btnCancel.TabIndex = 2;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _btnOk
            // 
            this._btnOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnOk.Location = new System.Drawing.Point(95, 195);
            this._btnOk.Margin = new System.Windows.Forms.Padding(4);
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = new System.Drawing.Size(110, 61);
            this._btnOk.TabIndex = 1;
            this._btnOk.Text = "OK";
            this._btnOk.UseVisualStyleBackColor = true;
            this._btnOk.Click += new System.EventHandler(this._btnOk_Click);
            // 
            // _lblDegrees
            // 
            this._lblDegrees.AutoSize = true;
            this._lblDegrees.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblDegrees.Location = new System.Drawing.Point(331, 115);
            this._lblDegrees.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblDegrees.Name = "_lblDegrees";
            this._lblDegrees.Size = new System.Drawing.Size(119, 29);
            this._lblDegrees.TabIndex = 23;
            this._lblDegrees.Text = "(degrees)";
            // 
            // _lblEnterTemp
            // 
            this._lblEnterTemp.AutoSize = true;
            this._lblEnterTemp.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblEnterTemp.Location = new System.Drawing.Point(8, 74);
            this._lblEnterTemp.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblEnterTemp.Name = "_lblEnterTemp";
            this._lblEnterTemp.Size = new System.Drawing.Size(334, 29);
            this._lblEnterTemp.TabIndex = 21;
            this._lblEnterTemp.Text = "Please enter theTemperature:";
            // 
            // _lblTempEntry
            // 
            this._lblTempEntry.AutoSize = true;
            this._lblTempEntry.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblTempEntry.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblTempEntry.Location = new System.Drawing.Point(80, 11);
            this._lblTempEntry.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblTempEntry.Name = "_lblTempEntry";
            this._lblTempEntry.Size = new System.Drawing.Size(215, 31);
            this._lblTempEntry.TabIndex = 20;
            this._lblTempEntry.Text = "Temperature Entry";
            // 
            // _numTemp
            // 
            this._numTemp.Location = new System.Drawing.Point(13, 107);
            this._numTemp.Margin = new System.Windows.Forms.Padding(4);
            this._numTemp.Name = "_numTemp";
            this._numTemp.Size = new System.Drawing.Size(310, 50);
            this._numTemp.TabIndex = 0;
            this._numTemp.Value = 850;
            this._numTemp.ValueChanged += new System.EventHandler(this._numTemp_ValueChanged);
            // 
            // TempFrmLarge
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(539, 269);
            this.Controls.Add(this._numTemp);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOk);
            this.Controls.Add(this._lblDegrees);
            this.Controls.Add(this._lblEnterTemp);
            this.Controls.Add(this._lblTempEntry);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "TempFrmLarge";
            this.Text = "Temperature";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
