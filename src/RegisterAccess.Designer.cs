namespace BMy42
{
    partial class RegisterAccess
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
            this.registerAccess1 = new RegisterAccessControl();
            this.SuspendLayout();
            // 
            // registerAccess1
            // 
            this.registerAccess1.BackColor = System.Drawing.Color.White;
            this.registerAccess1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.registerAccess1.Location = new System.Drawing.Point(0, 0);
            this.registerAccess1.Name = "registerAccess1";
            this.registerAccess1.Size = new System.Drawing.Size(284, 121);
            this.registerAccess1.TabIndex = 0;
            // 
            // RegisterAccess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(284, 121);
            this.Controls.Add(this.registerAccess1);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "RegisterAccess";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Register Access";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RegisterAccess_FormClosing);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Address, data and the Read / Write buttons.
        /// </summary>
        public RegisterAccessControl registerAccess1;
    }
}
