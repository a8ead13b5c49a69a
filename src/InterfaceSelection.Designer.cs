namespace BMy42
{
    partial class InterfaceSelection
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
            this.grpInterface = new System.Windows.Forms.GroupBox();
            this.rdbSPI = new System.Windows.Forms.RadioButton();
            this.rdbI2C = new System.Windows.Forms.RadioButton();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpInterface.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpInterface
            // 
            this.grpInterface.Controls.Add(this.rdbSPI);
            this.grpInterface.Controls.Add(this.rdbI2C);
            this.grpInterface.Location = new System.Drawing.Point(12, 12);
            this.grpInterface.Name = "grpInterface";
            this.grpInterface.Size = new System.Drawing.Size(220, 60);
            this.grpInterface.TabIndex = 0;
            this.grpInterface.TabStop = false;
            this.grpInterface.Text = "Sensor interface";
            // 
            // rdbSPI
            // 
            this.rdbSPI.AutoSize = true;
            this.rdbSPI.Location = new System.Drawing.Point(16, 26);
            this.rdbSPI.Name = "rdbSPI";
            this.rdbSPI.Size = new System.Drawing.Size(45, 19);
            this.rdbSPI.TabIndex = 0;
            this.rdbSPI.Text = "SPI";
            // 
            // rdbI2C
            // 
            this.rdbI2C.AutoSize = true;
            this.rdbI2C.Location = new System.Drawing.Point(110, 26);
            this.rdbI2C.Name = "rdbI2C";
            this.rdbI2C.Size = new System.Drawing.Size(45, 19);
            this.rdbI2C.TabIndex = 1;
            this.rdbI2C.Text = "I2C";
            // 
            // btnApply
            // 
            this.btnApply.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(59)))), ((int)(((byte)(106)))));
            this.btnApply.ForeColor = System.Drawing.Color.White;
            this.btnApply.Location = new System.Drawing.Point(40, 84);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 1;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = false;
            this.btnApply.Click += new System.EventHandler(this.BtnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(59)))), ((int)(((byte)(106)))));
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(130, 84);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // InterfaceSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(244, 120);
            this.Controls.Add(this.grpInterface);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InterfaceSelection";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sensor Interface";
            this.Load += new System.EventHandler(this.InterfaceSelection_Load);
            this.grpInterface.ResumeLayout(false);
            this.grpInterface.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox grpInterface;
        private System.Windows.Forms.RadioButton rdbSPI;
        private System.Windows.Forms.RadioButton rdbI2C;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;
    }
}
