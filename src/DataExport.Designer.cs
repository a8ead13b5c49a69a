namespace BMy42
{
    partial class DataExport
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
            this.chkSensorTime = new System.Windows.Forms.CheckBox();
            this.chkAccel = new System.Windows.Forms.CheckBox();
            this.chkGyro = new System.Windows.Forms.CheckBox();
            this.chkMag = new System.Windows.Forms.CheckBox();
            this.chkTempRaw = new System.Windows.Forms.CheckBox();
            this.chkTempDegCelcius = new System.Windows.Forms.CheckBox();
            this.chkHeadOrientation = new System.Windows.Forms.CheckBox();
            this.chkImu = new System.Windows.Forms.CheckBox();
            this.panMag = new System.Windows.Forms.Panel();
            this.panHeadOrientation = new System.Windows.Forms.Panel();
            this.lblFile = new System.Windows.Forms.Label();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblNote = new System.Windows.Forms.Label();
            this.saveFileDialogDataExport = new System.Windows.Forms.SaveFileDialog();
            this.panMag.SuspendLayout();
            this.panHeadOrientation.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkSensorTime
            // 
            this.chkSensorTime.AutoSize = true;
            this.chkSensorTime.Checked = true;
            this.chkSensorTime.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSensorTime.Location = new System.Drawing.Point(12, 12);
            this.chkSensorTime.Name = "chkSensorTime";
            this.chkSensorTime.Size = new System.Drawing.Size(200, 19);
            this.chkSensorTime.TabIndex = 0;
            this.chkSensorTime.Text = "Sensor time";
            this.chkSensorTime.CheckedChanged += new System.EventHandler(this.Selection_CheckedChanged);
            // 
            // chkAccel
            // 
            this.chkAccel.AutoSize = true;
            this.chkAccel.Checked = true;
            this.chkAccel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAccel.Location = new System.Drawing.Point(12, 36);
            this.chkAccel.Name = "chkAccel";
            this.chkAccel.Size = new System.Drawing.Size(200, 19);
            this.chkAccel.TabIndex = 1;
            this.chkAccel.Text = "Accelerometer";
            this.chkAccel.CheckedChanged += new System.EventHandler(this.Selection_CheckedChanged);
            // 
            // chkGyro
            // 
            this.chkGyro.AutoSize = true;
            this.chkGyro.Checked = true;
            this.chkGyro.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkGyro.Location = new System.Drawing.Point(12, 60);
            this.chkGyro.Name = "chkGyro";
            this.chkGyro.Size = new System.Drawing.Size(200, 19);
            this.chkGyro.TabIndex = 2;
            this.chkGyro.Text = "Gyroscope";
            this.chkGyro.CheckedChanged += new System.EventHandler(this.Selection_CheckedChanged);
            // 
            // chkMag
            // 
            this.chkMag.AutoSize = true;
            this.chkMag.Location = new System.Drawing.Point(0, 0);
            this.chkMag.Name = "chkMag";
            this.chkMag.Size = new System.Drawing.Size(200, 19);
            this.chkMag.TabIndex = 3;
            this.chkMag.Text = "Magnetometer";
            this.chkMag.CheckedChanged += new System.EventHandler(this.Selection_CheckedChanged);
            // 
            // chkTempRaw
            // 
            this.chkTempRaw.AutoSize = true;
            this.chkTempRaw.Checked = true;
            this.chkTempRaw.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTempRaw.Location = new System.Drawing.Point(12, 112);
            this.chkTempRaw.Name = "chkTempRaw";
            this.chkTempRaw.Size = new System.Drawing.Size(200, 19);
            this.chkTempRaw.TabIndex = 4;
            this.chkTempRaw.Text = "Temperature (LSB)";
            this.chkTempRaw.CheckedChanged += new System.EventHandler(this.Selection_CheckedChanged);
            // 
            // chkTempDegCelcius
            // 
            this.chkTempDegCelcius.AutoSize = true;
            this.chkTempDegCelcius.Checked = true;
            this.chkTempDegCelcius.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTempDegCelcius.Location = new System.Drawing.Point(12, 136);
            this.chkTempDegCelcius.Name = "chkTempDegCelcius";
            this.chkTempDegCelcius.Size = new System.Drawing.Size(200, 19);
            this.chkTempDegCelcius.TabIndex = 5;
            this.chkTempDegCelcius.Text = "Temperature (°C)";
            this.chkTempDegCelcius.CheckedChanged += new System.EventHandler(this.Selection_CheckedChanged);
            // 
            // chkHeadOrientation
            // 
            this.chkHeadOrientation.AutoSize = true;
            this.chkHeadOrientation.Location = new System.Drawing.Point(0, 0);
            this.chkHeadOrientation.Name = "chkHeadOrientation";
            this.chkHeadOrientation.Size = new System.Drawing.Size(200, 19);
            this.chkHeadOrientation.TabIndex = 6;
            this.chkHeadOrientation.Text = "Head orientation quaternion";
            this.chkHeadOrientation.CheckedChanged += new System.EventHandler(this.Selection_CheckedChanged);
            // 
            // chkImu
            // 
            this.chkImu.AutoSize = true;
            this.chkImu.Location = new System.Drawing.Point(0, 24);
            this.chkImu.Name = "chkImu";
            this.chkImu.Size = new System.Drawing.Size(200, 19);
            this.chkImu.TabIndex = 7;
            this.chkImu.Text = "IMU quaternion";
            this.chkImu.CheckedChanged += new System.EventHandler(this.Selection_CheckedChanged);
            // 
            // panMag
            // 
            this.panMag.Controls.Add(this.chkMag);
            this.panMag.Location = new System.Drawing.Point(12, 84);
            this.panMag.Name = "panMag";
            this.panMag.Size = new System.Drawing.Size(220, 24);
            this.panMag.TabIndex = 8;
            // 
            // panHeadOrientation
            // 
            this.panHeadOrientation.Controls.Add(this.chkHeadOrientation);
            this.panHeadOrientation.Controls.Add(this.chkImu);
            this.panHeadOrientation.Location = new System.Drawing.Point(12, 160);
            this.panHeadOrientation.Name = "panHeadOrientation";
            this.panHeadOrientation.Size = new System.Drawing.Size(220, 48);
            this.panHeadOrientation.TabIndex = 9;
            // 
            // lblFile
            // 
            this.lblFile.AutoSize = true;
            this.lblFile.Location = new System.Drawing.Point(12, 218);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(50, 15);
            this.lblFile.TabIndex = 10;
            this.lblFile.Text = "Log file";
            // 
            // txtFilePath
            // 
            this.txtFilePath.Location = new System.Drawing.Point(12, 238);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.ReadOnly = true;
            this.txtFilePath.Size = new System.Drawing.Size(260, 21);
            this.txtFilePath.TabIndex = 11;
            // 
            // btnBrowse
            // 
            this.btnBrowse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(59)))), ((int)(((byte)(106)))));
            this.btnBrowse.ForeColor = System.Drawing.Color.White;
            this.btnBrowse.Location = new System.Drawing.Point(280, 237);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 12;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = false;
            this.btnBrowse.Click += new System.EventHandler(this.BtnBrowse_Click);
            // 
            // lblNote
            // 
            this.lblNote.Location = new System.Drawing.Point(12, 268);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(343, 32);
            this.lblNote.TabIndex = 13;
            this.lblNote.Text = "The ticked values are logged to the file from the next start of streaming until it stops.";
            // 
            // saveFileDialogDataExport
            // 
            this.saveFileDialogDataExport.DefaultExt = "csv";
            this.saveFileDialogDataExport.Filter = "Comma Separated Values File(*.csv)|*.csv|Text files (*.txt)|*.txt";
            this.saveFileDialogDataExport.OverwritePrompt = false;
            this.saveFileDialogDataExport.Title = "Select a file for Data Export";
            // 
            // DataExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(367, 310);
            this.Controls.Add(this.chkSensorTime);
            this.Controls.Add(this.chkAccel);
            this.Controls.Add(this.chkGyro);
            this.Controls.Add(this.chkTempRaw);
            this.Controls.Add(this.chkTempDegCelcius);
            this.Controls.Add(this.panMag);
            this.Controls.Add(this.panHeadOrientation);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.txtFilePath);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblNote);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "DataExport";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Data Export";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DataExport_FormClosing);
            this.panMag.ResumeLayout(false);
            this.panMag.PerformLayout();
            this.panHeadOrientation.ResumeLayout(false);
            this.panHeadOrientation.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Logs the sensor time.
        /// </summary>
        public System.Windows.Forms.CheckBox chkSensorTime;
        /// <summary>
        /// Logs the accelerometer values.
        /// </summary>
        public System.Windows.Forms.CheckBox chkAccel;
        /// <summary>
        /// Logs the gyroscope values.
        /// </summary>
        public System.Windows.Forms.CheckBox chkGyro;
        /// <summary>
        /// Logs the magnetometer values.
        /// </summary>
        public System.Windows.Forms.CheckBox chkMag;
        /// <summary>
        /// Logs the temperature in LSB.
        /// </summary>
        public System.Windows.Forms.CheckBox chkTempRaw;
        /// <summary>
        /// Logs the temperature in degrees Celsius.
        /// </summary>
        public System.Windows.Forms.CheckBox chkTempDegCelcius;
        private System.Windows.Forms.CheckBox chkHeadOrientation;
        private System.Windows.Forms.CheckBox chkImu;
        /// <summary>
        /// Holds the magnetometer check box.
        /// </summary>
        public System.Windows.Forms.Panel panMag;
        private System.Windows.Forms.Panel panHeadOrientation;
        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.TextBox txtFilePath;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.SaveFileDialog saveFileDialogDataExport;
    }
}
