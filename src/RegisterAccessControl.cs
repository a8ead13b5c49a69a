using System;
using System.Windows.Forms;

namespace BMy42
{
    /// <summary>
    /// The controls of the Register Access dialog: register address, data, Read and Write.
    /// </summary>
    public partial class RegisterAccessControl : UserControl
    {
        /// <summary>
        /// To initialise <see cref="RegisterAccessControl"/> object.
        /// </summary>
        public RegisterAccessControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows a register value, in hex in the data box and in binary in the value label.
        /// </summary>
        /// <param name="address">register address</param>
        /// <param name="value">register value</param>
        public void ShowValue(byte address, byte value)
        {
            numDataRegAccess.Value = value;
            // For example address 0x40 holding 0xA8 shows "0x40 = 0xA8 (1010 1000)".
            string binary = Convert.ToString(value, 2).PadLeft(8, '0');
            lblValue.Text = string.Format("0x{0:X2} = 0x{1:X2} ({2} {3})", address, value, binary.Substring(0, 4), binary.Substring(4));
        }
    }
}
