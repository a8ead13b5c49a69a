namespace BMy42
{
    partial class RegisterAccessControl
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblAddress = new System.Windows.Forms.Label();
            this.numAdressRegAccess = new System.Windows.Forms.NumericUpDown();
            this.lblData = new System.Windows.Forms.Label();
            this.numDataRegAccess = new System.Windows.Forms.NumericUpDown();
            this.btnRead = new System.Windows.Forms.Button();
            this.btnWrite = new System.Windows.Forms.Button();
            this.lblValue = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numAdressRegAccess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDataRegAccess)).BeginInit();
            this.SuspendLayout();
            // 
            // lblAddress
            // 
            this.lblAddress.AutoSize = true;
            this.lblAddress.Location = new System.Drawing.Point(12, 14);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(86, 15);
            this.lblAddress.TabIndex = 0;
            this.lblAddress.Text = "Address (hex)";
            // 
            // numAdressRegAccess
            // 
            this.numAdressRegAccess.Hexadecimal = true;
            this.numAdressRegAccess.Location = new System.Drawing.Point(110, 12);
            this.numAdressRegAccess.Maximum = new decimal(new int[] { 127, 0, 0, 0 });
            this.numAdressRegAccess.Name = "numAdressRegAccess";
            this.numAdressRegAccess.Size = new System.Drawing.Size(60, 21);
            this.numAdressRegAccess.TabIndex = 1;
            // 
            // lblData
            // 
            this.lblData.AutoSize = true;
            this.lblData.Location = new System.Drawing.Point(12, 44);
            this.lblData.Name = "lblData";
            this.lblData.Size = new System.Drawing.Size(69, 15);
            this.lblData.TabIndex = 2;
            this.lblData.Text = "Data (hex)";
            // 
            // numDataRegAccess
            // 
            this.numDataRegAccess.Hexadecimal = true;
            this.numDataRegAccess.Location = new System.Drawing.Point(110, 42);
            this.numDataRegAccess.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numDataRegAccess.Name = "numDataRegAccess";
            this.numDataRegAccess.Size = new System.Drawing.Size(60, 21);
            this.numDataRegAccess.TabIndex = 3;
            // 
            // btnRead
            // 
            this.btnRead.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(59)))), ((int)(((byte)(106)))));
            this.btnRead.ForeColor = System.Drawing.Color.White;
            this.btnRead.Location = new System.Drawing.Point(190, 10);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(75, 23);
            this.btnRead.TabIndex = 4;
            this.btnRead.Text = "Read";
            this.btnRead.UseVisualStyleBackColor = false;
            // 
            // btnWrite
            // 
            this.btnWrite.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(59)))), ((int)(((byte)(106)))));
            this.btnWrite.ForeColor = System.Drawing.Color.White;
            this.btnWrite.Location = new System.Drawing.Point(190, 40);
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.Size = new System.Drawing.Size(75, 23);
            this.btnWrite.TabIndex = 5;
            this.btnWrite.Text = "Write";
            this.btnWrite.UseVisualStyleBackColor = false;
            // 
            // lblValue
            // 
            this.lblValue.AutoSize = true;
            this.lblValue.Location = new System.Drawing.Point(12, 80);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new System.Drawing.Size(0, 15);
            this.lblValue.TabIndex = 6;
            // 
            // RegisterAccessControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblAddress);
            this.Controls.Add(this.numAdressRegAccess);
            this.Controls.Add(this.lblData);
            this.Controls.Add(this.numDataRegAccess);
            this.Controls.Add(this.btnRead);
            this.Controls.Add(this.btnWrite);
            this.Controls.Add(this.lblValue);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "RegisterAccessControl";
            this.Size = new System.Drawing.Size(284, 121);
            ((System.ComponentModel.ISupportInitialize)(this.numAdressRegAccess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDataRegAccess)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblAddress;
        /// <summary>
        /// Register address; the sensor view sets its range from the sensor configuration.
        /// </summary>
        public System.Windows.Forms.NumericUpDown numAdressRegAccess;
        private System.Windows.Forms.Label lblData;
        /// <summary>
        /// Value to write; a read shows the answer here.
        /// </summary>
        public System.Windows.Forms.NumericUpDown numDataRegAccess;
        /// <summary>
        /// Reads the register at the address.
        /// </summary>
        public System.Windows.Forms.Button btnRead;
        /// <summary>
        /// Writes the data to the register at the address.
        /// </summary>
        public System.Windows.Forms.Button btnWrite;
        private System.Windows.Forms.Label lblValue;
    }
}
