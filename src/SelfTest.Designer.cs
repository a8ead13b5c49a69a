namespace BMy42
{
    partial class SelfTest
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
            this.btnTriggerSelfTest = new System.Windows.Forms.Button();
            this.lblXAxisStatus = new System.Windows.Forms.Label();
            this.lblYAxisStatus = new System.Windows.Forms.Label();
            this.lblZAxisStatus = new System.Windows.Forms.Label();
            this.lblNote = new System.Windows.Forms.Label();
            this.btnGyroSelfTest = new System.Windows.Forms.Button();
            this.lblResult = new System.Windows.Forms.Label();
            this.lblResultValue = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnTriggerSelfTest
            // 
            this.btnTriggerSelfTest.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(59)))), ((int)(((byte)(106)))));
            this.btnTriggerSelfTest.ForeColor = System.Drawing.Color.White;
            this.btnTriggerSelfTest.Location = new System.Drawing.Point(12, 12);
            this.btnTriggerSelfTest.Name = "btnTriggerSelfTest";
            this.btnTriggerSelfTest.Size = new System.Drawing.Size(150, 25);
            this.btnTriggerSelfTest.TabIndex = 0;
            this.btnTriggerSelfTest.Text = "Trigger Accel Self Test";
            this.btnTriggerSelfTest.UseVisualStyleBackColor = false;
            // 
            // lblXAxisStatus
            // 
            this.lblXAxisStatus.AutoSize = true;
            this.lblXAxisStatus.Location = new System.Drawing.Point(12, 48);
            this.lblXAxisStatus.Name = "lblXAxisStatus";
            this.lblXAxisStatus.Size = new System.Drawing.Size(73, 15);
            this.lblXAxisStatus.TabIndex = 1;
            this.lblXAxisStatus.Text = "Self Test X: ";
            // 
            // lblYAxisStatus
            // 
            this.lblYAxisStatus.AutoSize = true;
            this.lblYAxisStatus.Location = new System.Drawing.Point(12, 70);
            this.lblYAxisStatus.Name = "lblYAxisStatus";
            this.lblYAxisStatus.Size = new System.Drawing.Size(73, 15);
            this.lblYAxisStatus.TabIndex = 2;
            this.lblYAxisStatus.Text = "Self Test Y: ";
            // 
            // lblZAxisStatus
            // 
            this.lblZAxisStatus.AutoSize = true;
            this.lblZAxisStatus.Location = new System.Drawing.Point(12, 92);
            this.lblZAxisStatus.Name = "lblZAxisStatus";
            this.lblZAxisStatus.Size = new System.Drawing.Size(73, 15);
            this.lblZAxisStatus.TabIndex = 3;
            this.lblZAxisStatus.Text = "Self Test Z: ";
            // 
            // lblNote
            // 
            this.lblNote.Location = new System.Drawing.Point(12, 116);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(330, 34);
            this.lblNote.TabIndex = 4;
            // 
            // btnGyroSelfTest
            // 
            this.btnGyroSelfTest.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(59)))), ((int)(((byte)(106)))));
            this.btnGyroSelfTest.ForeColor = System.Drawing.Color.White;
            this.btnGyroSelfTest.Location = new System.Drawing.Point(12, 158);
            this.btnGyroSelfTest.Name = "btnGyroSelfTest";
            this.btnGyroSelfTest.Size = new System.Drawing.Size(150, 25);
            this.btnGyroSelfTest.TabIndex = 5;
            this.btnGyroSelfTest.Text = "Trigger Gyro Self Test";
            this.btnGyroSelfTest.UseVisualStyleBackColor = false;
            this.btnGyroSelfTest.Click += new System.EventHandler(this.BtnGyroSelfTest_Click);
            // 
            // lblResult
            // 
            this.lblResult.AutoSize = true;
            this.lblResult.Location = new System.Drawing.Point(12, 194);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(124, 15);
            this.lblResult.TabIndex = 6;
            this.lblResult.Text = "Gyro Self Test Result:";
            // 
            // lblResultValue
            // 
            this.lblResultValue.AutoSize = true;
            this.lblResultValue.Location = new System.Drawing.Point(142, 194);
            this.lblResultValue.Name = "lblResultValue";
            this.lblResultValue.Size = new System.Drawing.Size(0, 15);
            this.lblResultValue.TabIndex = 7;
            // 
            // SelfTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(354, 222);
            this.Controls.Add(this.btnTriggerSelfTest);
            this.Controls.Add(this.lblXAxisStatus);
            this.Controls.Add(this.lblYAxisStatus);
            this.Controls.Add(this.lblZAxisStatus);
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.btnGyroSelfTest);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.lblResultValue);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "SelfTest";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Self Test";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelfTest_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Starts the accel self-test; the sensor view attaches its handler.
        /// </summary>
        public System.Windows.Forms.Button btnTriggerSelfTest;
        /// <summary>
        /// X axis verdict of the accel self-test.
        /// </summary>
        public System.Windows.Forms.Label lblXAxisStatus;
        /// <summary>
        /// Y axis verdict of the accel self-test.
        /// </summary>
        public System.Windows.Forms.Label lblYAxisStatus;
        /// <summary>
        /// Z axis verdict of the accel self-test.
        /// </summary>
        public System.Windows.Forms.Label lblZAxisStatus;
        /// <summary>
        /// Note shown after the accel self-test.
        /// </summary>
        public System.Windows.Forms.Label lblNote;
        /// <summary>
        /// Starts the gyro self-test.
        /// </summary>
        public System.Windows.Forms.Button btnGyroSelfTest;
        private System.Windows.Forms.Label lblResult;
        /// <summary>
        /// Verdict of the gyro self-test.
        /// </summary>
        public System.Windows.Forms.Label lblResultValue;
    }
}
