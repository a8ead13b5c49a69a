namespace BMy42
{
    partial class InterruptView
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
            this.grpInt1Pin = new System.Windows.Forms.GroupBox();
            this.flpInt1Pin = new System.Windows.Forms.FlowLayoutPanel();
            this.grpInt2Pin = new System.Windows.Forms.GroupBox();
            this.flpInt2Pin = new System.Windows.Forms.FlowLayoutPanel();
            this.chkLatch = new System.Windows.Forms.CheckBox();
            this.grpInt1Map = new System.Windows.Forms.GroupBox();
            this.flpInt1Map = new System.Windows.Forms.FlowLayoutPanel();
            this.grpInt2Map = new System.Windows.Forms.GroupBox();
            this.flpInt2Map = new System.Windows.Forms.FlowLayoutPanel();
            this.grpDataMap = new System.Windows.Forms.GroupBox();
            this.flpDataMap = new System.Windows.Forms.FlowLayoutPanel();
            this.btnRead = new System.Windows.Forms.Button();
            this.btnWrite = new System.Windows.Forms.Button();
            this.grpInt1Pin.SuspendLayout();
            this.grpInt2Pin.SuspendLayout();
            this.grpInt1Map.SuspendLayout();
            this.grpInt2Map.SuspendLayout();
            this.grpDataMap.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpInt1Pin
            // 
            this.grpInt1Pin.Controls.Add(this.flpInt1Pin);
            this.grpInt1Pin.Location = new System.Drawing.Point(12, 12);
            this.grpInt1Pin.Name = "grpInt1Pin";
            this.grpInt1Pin.Size = new System.Drawing.Size(190, 160);
            this.grpInt1Pin.TabIndex = 0;
            this.grpInt1Pin.TabStop = false;
            this.grpInt1Pin.Text = "INT1 pin (0x53)";
            // 
            // flpInt1Pin
            // 
            this.flpInt1Pin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpInt1Pin.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpInt1Pin.Name = "flpInt1Pin";
            this.flpInt1Pin.TabIndex = 0;
            // 
            // grpInt2Pin
            // 
            this.grpInt2Pin.Controls.Add(this.flpInt2Pin);
            this.grpInt2Pin.Location = new System.Drawing.Point(212, 12);
            this.grpInt2Pin.Name = "grpInt2Pin";
            this.grpInt2Pin.Size = new System.Drawing.Size(190, 160);
            this.grpInt2Pin.TabIndex = 1;
            this.grpInt2Pin.TabStop = false;
            this.grpInt2Pin.Text = "INT2 pin (0x54)";
            // 
            // flpInt2Pin
            // 
            this.flpInt2Pin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpInt2Pin.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpInt2Pin.Name = "flpInt2Pin";
            this.flpInt2Pin.TabIndex = 0;
            // 
            // chkLatch
            // 
            this.chkLatch.AutoSize = true;
            this.chkLatch.Location = new System.Drawing.Point(420, 24);
            this.chkLatch.Name = "chkLatch";
            this.chkLatch.Size = new System.Drawing.Size(150, 19);
            this.chkLatch.TabIndex = 2;
            this.chkLatch.Text = "Latched (0x55)";
            // 
            // grpInt1Map
            // 
            this.grpInt1Map.Controls.Add(this.flpInt1Map);
            this.grpInt1Map.Location = new System.Drawing.Point(12, 182);
            this.grpInt1Map.Name = "grpInt1Map";
            this.grpInt1Map.Size = new System.Drawing.Size(190, 260);
            this.grpInt1Map.TabIndex = 3;
            this.grpInt1Map.TabStop = false;
            this.grpInt1Map.Text = "INT1 feature map (0x56)";
            // 
            // flpInt1Map
            // 
            this.flpInt1Map.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpInt1Map.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpInt1Map.Name = "flpInt1Map";
            this.flpInt1Map.TabIndex = 0;
            // 
            // grpInt2Map
            // 
            this.grpInt2Map.Controls.Add(this.flpInt2Map);
            this.grpInt2Map.Location = new System.Drawing.Point(212, 182);
            this.grpInt2Map.Name = "grpInt2Map";
            this.grpInt2Map.Size = new System.Drawing.Size(190, 260);
            this.grpInt2Map.TabIndex = 4;
            this.grpInt2Map.TabStop = false;
            this.grpInt2Map.Text = "INT2 feature map (0x57)";
            // 
            // flpInt2Map
            // 
            this.flpInt2Map.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpInt2Map.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpInt2Map.Name = "flpInt2Map";
            this.flpInt2Map.TabIndex = 0;
            // 
            // grpDataMap
            // 
            this.grpDataMap.Controls.Add(this.flpDataMap);
            this.grpDataMap.Location = new System.Drawing.Point(412, 182);
            this.grpDataMap.Name = "grpDataMap";
            this.grpDataMap.Size = new System.Drawing.Size(190, 260);
            this.grpDataMap.TabIndex = 5;
            this.grpDataMap.TabStop = false;
            this.grpDataMap.Text = "Data interrupt map (0x58)";
            // 
            // flpDataMap
            // 
            this.flpDataMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpDataMap.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpDataMap.Name = "flpDataMap";
            this.flpDataMap.TabIndex = 0;
            // 
            // btnRead
            // 
            this.btnRead.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(59)))), ((int)(((byte)(106)))));
            this.btnRead.ForeColor = System.Drawing.Color.White;
            this.btnRead.Location = new System.Drawing.Point(420, 100);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(75, 23);
            this.btnRead.TabIndex = 6;
            this.btnRead.Text = "Read";
            this.btnRead.UseVisualStyleBackColor = false;
            this.btnRead.Click += new System.EventHandler(this.BtnRead_Click);
            // 
            // btnWrite
            // 
            this.btnWrite.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(59)))), ((int)(((byte)(106)))));
            this.btnWrite.ForeColor = System.Drawing.Color.White;
            this.btnWrite.Location = new System.Drawing.Point(510, 100);
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.Size = new System.Drawing.Size(75, 23);
            this.btnWrite.TabIndex = 7;
            this.btnWrite.Text = "Write";
            this.btnWrite.UseVisualStyleBackColor = false;
            this.btnWrite.Click += new System.EventHandler(this.BtnWrite_Click);
            // 
            // InterruptView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(614, 454);
            this.Controls.Add(this.grpInt1Pin);
            this.Controls.Add(this.grpInt2Pin);
            this.Controls.Add(this.chkLatch);
            this.Controls.Add(this.grpInt1Map);
            this.Controls.Add(this.grpInt2Map);
            this.Controls.Add(this.grpDataMap);
            this.Controls.Add(this.btnRead);
            this.Controls.Add(this.btnWrite);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "InterruptView";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Interrupt View";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InterruptView_FormClosing);
            this.VisibleChanged += new System.EventHandler(this.InterruptView_VisibleChanged);
            this.grpInt1Pin.ResumeLayout(false);
            this.grpInt2Pin.ResumeLayout(false);
            this.grpInt1Map.ResumeLayout(false);
            this.grpInt2Map.ResumeLayout(false);
            this.grpDataMap.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox grpInt1Pin;
        private System.Windows.Forms.FlowLayoutPanel flpInt1Pin;
        private System.Windows.Forms.GroupBox grpInt2Pin;
        private System.Windows.Forms.FlowLayoutPanel flpInt2Pin;
        private System.Windows.Forms.CheckBox chkLatch;
        private System.Windows.Forms.GroupBox grpInt1Map;
        private System.Windows.Forms.FlowLayoutPanel flpInt1Map;
        private System.Windows.Forms.GroupBox grpInt2Map;
        private System.Windows.Forms.FlowLayoutPanel flpInt2Map;
        private System.Windows.Forms.GroupBox grpDataMap;
        private System.Windows.Forms.FlowLayoutPanel flpDataMap;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.Button btnWrite;
    }
}
