namespace BMy42
{
    partial class FieldUserControl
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
            this.components = new System.ComponentModel.Container();
            this.grpLabel = new System.Windows.Forms.Label();
            this.labelRange = new System.Windows.Forms.Label();
            this.formatedUpdownBox1 = new FormatedUpdownBox(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.formatedUpdownBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // grpLabel
            // 
            this.grpLabel.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
            this.grpLabel.AutoEllipsis = true;
            this.grpLabel.AutoSize = true;
            this.grpLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpLabel.Location = new System.Drawing.Point(3, 8);
            this.grpLabel.Name = "grpLabel";
            this.grpLabel.Size = new System.Drawing.Size(37, 15);
            this.grpLabel.TabIndex = 0;
            this.grpLabel.Text = "Field:";
            this.grpLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelRange
            // 
            this.labelRange.AutoSize = true;
            this.labelRange.Location = new System.Drawing.Point(228, 9);
            this.labelRange.Name = "labelRange";
            this.labelRange.Size = new System.Drawing.Size(0, 13);
            this.labelRange.TabIndex = 2;
            this.labelRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // formatedUpdownBox1
            // 
            this.formatedUpdownBox1.Hexadecimal = true;
            this.formatedUpdownBox1.Location = new System.Drawing.Point(162, 4);
            this.formatedUpdownBox1.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.formatedUpdownBox1.Name = "formatedUpdownBox1";
            this.formatedUpdownBox1.Size = new System.Drawing.Size(53, 20);
            this.formatedUpdownBox1.TabIndex = 1;
            this.formatedUpdownBox1.ValueChanged += new System.EventHandler(this.FormatedUpdownBox1ValueChanged);
            // 
            // FieldUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelRange);
            this.Controls.Add(this.formatedUpdownBox1);
            this.Controls.Add(this.grpLabel);
            this.Name = "FieldUserControl";
            this.Size = new System.Drawing.Size(294, 27);
            ((System.ComponentModel.ISupportInitialize)(this.formatedUpdownBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public System.Windows.Forms.Label grpLabel;
        private FormatedUpdownBox formatedUpdownBox1;
        private System.Windows.Forms.Label labelRange;
    }
}
