namespace BMy42
{
	partial class ConfigForm
	{
		private System.ComponentModel.IContainer components = null;

		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			buttonConfigRead = new System.Windows.Forms.Button();
			panel1 = new System.Windows.Forms.Panel();
			btnWriteConfig = new System.Windows.Forms.Button();
			btnReadConfig = new System.Windows.Forms.Button();
			flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			panel1.SuspendLayout();
			SuspendLayout();
			buttonConfigRead.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			buttonConfigRead.BackColor = System.Drawing.Color.FromArgb(0, 59, 106);
			buttonConfigRead.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			buttonConfigRead.ForeColor = System.Drawing.Color.White;
			buttonConfigRead.Location = new System.Drawing.Point(-6, -110);
			buttonConfigRead.Name = "buttonConfigRead";
			buttonConfigRead.Size = new System.Drawing.Size(104, 29);
			buttonConfigRead.TabIndex = 6;
			buttonConfigRead.Text = "Read";
			buttonConfigRead.UseVisualStyleBackColor = false;
			buttonConfigRead.Visible = false;
			panel1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			panel1.Controls.Add(btnWriteConfig);
			panel1.Controls.Add(btnReadConfig);
			panel1.Location = new System.Drawing.Point(0, 497);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(1041, 75);
			panel1.TabIndex = 8;
			btnWriteConfig.BackColor = System.Drawing.Color.FromArgb(0, 59, 105);
			btnWriteConfig.ForeColor = System.Drawing.Color.White;
			btnWriteConfig.Location = new System.Drawing.Point(846, 22);
			btnWriteConfig.Name = "btnWriteConfig";
			btnWriteConfig.Size = new System.Drawing.Size(133, 31);
			btnWriteConfig.TabIndex = 215;
			btnWriteConfig.Text = "&Write";
			btnWriteConfig.UseVisualStyleBackColor = false;
			btnWriteConfig.Click += new System.EventHandler(ButtonConfigWrite_Click);
			btnReadConfig.BackColor = System.Drawing.Color.FromArgb(0, 59, 105);
			btnReadConfig.ForeColor = System.Drawing.Color.White;
			btnReadConfig.Location = new System.Drawing.Point(673, 22);
			btnReadConfig.Name = "btnReadConfig";
			btnReadConfig.Size = new System.Drawing.Size(133, 31);
			btnReadConfig.TabIndex = 215;
			btnReadConfig.Text = "&Read";
			btnReadConfig.UseVisualStyleBackColor = false;
			btnReadConfig.Click += new System.EventHandler(ButtonConfigRead_Click);
			flowLayoutPanel1.AutoScroll = true;
			flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			flowLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
			flowLayoutPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			flowLayoutPanel1.Location = new System.Drawing.Point(6, 3);
			flowLayoutPanel1.Name = "flowLayoutPanel1";
			flowLayoutPanel1.Size = new System.Drawing.Size(1023, 483);
			flowLayoutPanel1.TabIndex = 9;
			AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.SystemColors.ButtonHighlight;
			ClientSize = new System.Drawing.Size(1041, 572);
			Controls.Add(flowLayoutPanel1);
			Controls.Add(panel1);
			Controls.Add(buttonConfigRead);
			Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			Name = "ConfigForm";
			ShowIcon = false;
			SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			Text = "Feature configuration settings";
			WindowState = System.Windows.Forms.FormWindowState.Maximized;
			FormClosing += new System.Windows.Forms.FormClosingEventHandler(ConfigForm_FormClosing);
			Load += new System.EventHandler(ConfigForm_Load);
			SizeChanged += new System.EventHandler(ConfigForm_SizeChanged);
			panel1.ResumeLayout(false);
			ResumeLayout(false);
		}

		public System.Windows.Forms.Button buttonConfigRead;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnWriteConfig;
		private System.Windows.Forms.Button btnReadConfig;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
	}
}
