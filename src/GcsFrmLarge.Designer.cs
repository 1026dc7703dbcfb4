namespace TorvoTro
{
    partial class GcsFrmLarge
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._lblGcsEntry = new System.Windows.Forms.Label();
            this._lblEyes = new System.Windows.Forms.Label();
            this._lblMotor = new System.Windows.Forms.Label();
            this._lblVerbal = new System.Windows.Forms.Label();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOk = new System.Windows.Forms.Button();
            this._lbl14 = new System.Windows.Forms.Label();
            this._lbl16 = new System.Windows.Forms.Label();
            this._lbl15 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this._numEyes = new CustomControls.TouchUpDown();
            this._numVerbal = new CustomControls.TouchUpDown();
            this._numMotor = new CustomControls.TouchUpDown();
            this.SuspendLayout();
            // 
            // _lblGcsEntry
            // 
            this._lblGcsEntry.AutoSize = true;
            this._lblGcsEntry.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblGcsEntry.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblGcsEntry.Location = new System.Drawing.Point(107, 11);
            this._lblGcsEntry.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblGcsEntry.Name = "_lblGcsEntry";
            this._lblGcsEntry.Size = new System.Drawing.Size(126, 31);
            this._lblGcsEntry.TabIndex = 10;
            this._lblGcsEntry.Text = "GCS Entry";
            // 
            // _lblEyes
            // 
            this._lblEyes.AutoSize = true;
            this._lblEyes.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblEyes.Location = new System.Drawing.Point(16, 58);
            this._lblEyes.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblEyes.Name = "_lblEyes";
            this._lblEyes.Size = new System.Drawing.Size(72, 29);
            this._lblEyes.TabIndex = 10;
            this._lblEyes.Text = "Eyes:";
            // 
            // _lblMotor
            // 
            this._lblMotor.AutoSize = true;
            this._lblMotor.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblMotor.Location = new System.Drawing.Point(16, 170);
            this._lblMotor.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblMotor.Name = "_lblMotor";
            this._lblMotor.Size = new System.Drawing.Size(81, 29);
            this._lblMotor.TabIndex = 10;
            this._lblMotor.Text = "Motor:";
            // 
            // _lblVerbal
            // 
            this._lblVerbal.AutoSize = true;
            this._lblVerbal.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblVerbal.Location = new System.Drawing.Point(16, 114);
            this._lblVerbal.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblVerbal.Name = "_lblVerbal";
            this._lblVerbal.Size = new System.Drawing.Size(89, 29);
            this._lblVerbal.TabIndex = 10;
            this._lblVerbal.Text = "Verbal:";
            // 
            // _btnCancel
            // 
            this._btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnCancel.Location = new System.Drawing.Point(153, 220);
            this._btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(110, 61);
            this._btnCancel.TabIndex = 5;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _btnOk
            // 
            this._btnOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnOk.Location = new System.Drawing.Point(33, 220);
            this._btnOk.Margin = new System.Windows.Forms.Padding(4);
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = new System.Drawing.Size(110, 61);
            this._btnOk.TabIndex = 4;
            this._btnOk.Text = "OK";
            this._btnOk.UseVisualStyleBackColor = true;
            this._btnOk.Click += new System.EventHandler(this._btnOk_Click);
            // 
            // _lbl14
            // 
            this._lbl14.AutoSize = true;
            this._lbl14.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lbl14.Location = new System.Drawing.Point(412, 58);
            this._lbl14.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lbl14.Name = "_lbl14";
            this._lbl14.Size = new System.Drawing.Size(63, 29);
            this._lbl14.TabIndex = 16;
            this._lbl14.Text = "(1-4)";
            // 
            // _lbl16
            // 
            this._lbl16.AutoSize = true;
            this._lbl16.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lbl16.Location = new System.Drawing.Point(412, 170);
            this._lbl16.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lbl16.Name = "_lbl16";
            this._lbl16.Size = new System.Drawing.Size(63, 29);
            this._lbl16.TabIndex = 17;
            this._lbl16.Text = "(1-6)";
            // 
            // _lbl15
            // 
            this._lbl15.AutoSize = true;
            this._lbl15.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lbl15.Location = new System.Drawing.Point(412, 114);
            this._lbl15.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lbl15.Name = "_lbl15";
            this._lbl15.Size = new System.Drawing.Size(63, 29);
            this._lbl15.TabIndex = 18;
            this._lbl15.Text = "(1-5)";
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.Location = new System.Drawing.Point(33, 289);
            this.button1.Margin = new System.Windows.Forms.Padding(4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(230, 61);
            this.button1.TabIndex = 6;
            this.button1.Text = "Clear";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // _numEyes
            // 
            this._numEyes.Location = new System.Drawing.Point(112, 58);
            this._numEyes.Name = "_numEyes";
            this._numEyes.Size = new System.Drawing.Size(293, 50);
            this._numEyes.TabIndex = 19;
            this._numEyes.Value = 12;
            // 
            // _numVerbal
            // 
            this._numVerbal.Location = new System.Drawing.Point(112, 114);
            this._numVerbal.Name = "_numVerbal";
            this._numVerbal.Size = new System.Drawing.Size(293, 50);
            this._numVerbal.TabIndex = 20;
            this._numVerbal.Value = 12;
            // 
            // _numMotor
            // 
            this._numMotor.Location = new System.Drawing.Point(112, 170);
            this._numMotor.Name = "_numMotor";
            this._numMotor.Size = new System.Drawing.Size(293, 50);
            this._numMotor.TabIndex = 21;
            this._numMotor.Value = 12;
            // 
            // GcsFrmLarge
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(559, 354);
            this.Controls.Add(this._numMotor);
            this.Controls.Add(this._numVerbal);
            this.Controls.Add(this._numEyes);
            this.Controls.Add(this.button1);
            this.Controls.Add(this._lbl15);
            this.Controls.Add(this._lbl16);
            this.Controls.Add(this._lbl14);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOk);
            this.Controls.Add(this._lblVerbal);
            this.Controls.Add(this._lblMotor);
            this.Controls.Add(this._lblEyes);
            this.Controls.Add(this._lblGcsEntry);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "GcsFrmLarge";
            this.Text = "GCS";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _lblGcsEntry;
        private System.Windows.Forms.Label _lblEyes;
        private System.Windows.Forms.Label _lblMotor;
        private System.Windows.Forms.Label _lblVerbal;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnOk;
        private System.Windows.Forms.Label _lbl14;
        private System.Windows.Forms.Label _lbl16;
        private System.Windows.Forms.Label _lbl15;
        private System.Windows.Forms.Button button1;
        private CustomControls.TouchUpDown _numEyes;
        private CustomControls.TouchUpDown _numVerbal;
        private CustomControls.TouchUpDown _numMotor;


    }
}
