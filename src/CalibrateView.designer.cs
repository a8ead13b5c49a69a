namespace BMy42
{
    partial class CalibrateView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibrateView));
            this.lblCalibrateMessage = new System.Windows.Forms.Label();
            this.btnCalibrate = new System.Windows.Forms.Button();
            this.btnSkipCalibrate = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblCalibrateMessage
            // 
            this.lblCalibrateMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCalibrateMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCalibrateMessage.Location = new System.Drawing.Point(2, 24);
            this.lblCalibrateMessage.Name = "lblCalibrateMessage";
            this.lblCalibrateMessage.Size = new System.Drawing.Size(507, 92);
            this.lblCalibrateMessage.TabIndex = 0;
            this.lblCalibrateMessage.Text = "Please perform Calibration for better head orientation experience. If already done" +
    ", skip and proceed with Development Desktop.";
            this.lblCalibrateMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnCalibrate
            // 
            this.btnCalibrate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(59)))), ((int)(((byte)(106)))));
            this.btnCalibrate.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCalibrate.ForeColor = System.Drawing.SystemColors.Window;
            this.btnCalibrate.Location = new System.Drawing.Point(52, 129);
            this.btnCalibrate.Name = "btnCalibrate";
            this.btnCalibrate.Size = new System.Drawing.Size(165, 35);
            this.btnCalibrate.TabIndex = 1;
            this.btnCalibrate.Text = "Calibrate Now";
            this.btnCalibrate.UseVisualStyleBackColor = false;
            this.btnCalibrate.Click += new System.EventHandler(this.BtnCalibrateClick);
            // 
            // btnSkipCalibrate
            // 
            this.btnSkipCalibrate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(59)))), ((int)(((byte)(106)))));
            this.btnSkipCalibrate.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSkipCalibrate.ForeColor = System.Drawing.SystemColors.Window;
            this.btnSkipCalibrate.Location = new System.Drawing.Point(275, 129);
            this.btnSkipCalibrate.Name = "btnSkipCalibrate";
            this.btnSkipCalibrate.Size = new System.Drawing.Size(171, 35);
            this.btnSkipCalibrate.TabIndex = 2;
            this.btnSkipCalibrate.Text = "Skip and Proceed";
            this.btnSkipCalibrate.UseVisualStyleBackColor = false;
            this.btnSkipCalibrate.Click += new System.EventHandler(this.BtnSkipCalibrateClick);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(59)))), ((int)(((byte)(106)))));
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.ForeColor = System.Drawing.SystemColors.Window;
            this.btnClose.Location = new System.Drawing.Point(170, 129);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(165, 35);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Visible = false;
            this.btnClose.Click += new System.EventHandler(this.BtnCloseClick);
            // 
            // CalibrateView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(511, 188);
            this.ControlBox = false;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSkipCalibrate);
            this.Controls.Add(this.btnCalibrate);
            this.Controls.Add(this.lblCalibrateMessage);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CalibrateView";
            this.Text = "BMI290 Calibrate View";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblCalibrateMessage;
        private System.Windows.Forms.Button btnCalibrate;
        private System.Windows.Forms.Button btnSkipCalibrate;
        private System.Windows.Forms.Button btnClose;
    }
}
