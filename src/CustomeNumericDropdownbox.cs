using System;
using System.Windows.Forms;

namespace BMy42
{
    /// <summary>
    /// class to Avoid the "-" symbol in numerical up down box. 
    /// </summary>
    public partial class CustomeNumericDropdownbox : NumericUpDown 
    {

        public CustomeNumericDropdownbox()
        {
          InitializeComponent();
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Override the OnLeave event to check the symbol "-" and replace it with the current value.
        /// </summary>
        /// <param name="e">OnLeave event</param>
        protected override void OnLeave(EventArgs e)
        {
            // A lone "-" has no number; put the current value back as text before the base class
            // validates it on leave.
            if (this.Text=="-")
            {
                decimal txtVal = this.Value;
                this.Text = Convert.ToString(txtVal);
            }
            base.OnLeave(e);
        }
    }
}
