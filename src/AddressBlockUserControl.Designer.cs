namespace BMy42
{
    partial class AddressBlockUserControl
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

        private void InitializeComponent()
        {
            this.grpLabel = new System.Windows.Forms.Label();
            this.fieldColletionPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // grpLabel
            // 
            this.grpLabel.AutoSize = true;
            this.grpLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpLabel.Location = new System.Drawing.Point(9, 9);
            this.grpLabel.Name = "grpLabel";
            this.grpLabel.Size = new System.Drawing.Size(53, 15);
            this.grpLabel.TabIndex = 0;
            this.grpLabel.Text = "Feature:";
            this.grpLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fieldColletionPanel
            // 
            this.fieldColletionPanel.AutoSize = true;
            this.fieldColletionPanel.Location = new System.Drawing.Point(3, 28);
            this.fieldColletionPanel.Name = "fieldColletionPanel";
            this.fieldColletionPanel.Size = new System.Drawing.Size(334, 143);
            this.fieldColletionPanel.TabIndex = 1;
            // 
            // AddressBlockUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.fieldColletionPanel);
            this.Controls.Add(this.grpLabel);
            this.Name = "AddressBlockUserControl";
            this.Size = new System.Drawing.Size(342, 180);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public System.Windows.Forms.Label grpLabel;
        private System.Windows.Forms.FlowLayoutPanel fieldColletionPanel;
    }
}
