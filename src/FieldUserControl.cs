/*
 * Shows one register field as a label, a hexadecimal up-down box and its allowed range, and passes
 * the field's value in and out as a ushort. SetFieldInfo must run before use, because it sets the
 * box's maximum and digit count from the field's bit width.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BMy42
{
    public partial class FieldUserControl : UserControl
    {
        /// <summary>
        /// Called on every value change, including values set through SetData, with the new value
        /// and the field name (null before SetFieldInfo).
        /// </summary>
        public Action<ushort, string> FieldValueChanged { get; set; }

        private Field _fieldInfo = null;

        public FieldUserControl()
        {
            InitializeComponent();
        }

        public bool ReadOnly
        {
            get
            {
                return formatedUpdownBox1.ReadOnly;
            }

            // The box is disabled as well as made ReadOnly, which also blocks its up-down buttons.
            set
            {
                formatedUpdownBox1.ReadOnly = value;
                formatedUpdownBox1.Enabled = !value;
            }
        }

        public void SetFieldInfo(Field fieldInfo)
        {
            _fieldInfo = fieldInfo;
            grpLabel.Text = fieldInfo.Name + " :";
            // Maximum is 2^BitWidth - 1, for example 31 for 5 bits, shown as "(0x0 - 0x1F)".
            int maxRange = (int)Math.Pow(2, fieldInfo.BitWidth) - 1;
            formatedUpdownBox1.Maximum = maxRange;
            // Number of hex digits needed, rounded up with a minimum of one: 5 bits give 2, 8 bits
            // give 2, 0 bits give 1.
            int length;
            if (0 == fieldInfo.BitWidth % 4)
            {
                length = (0 == (fieldInfo.BitWidth / 4)) ? 1 : (fieldInfo.BitWidth / 4);
            }
            else
            {
                length = (fieldInfo.BitWidth / 4) + 1;
            }

            formatedUpdownBox1.Length = length;

            labelRange.Text = "(0x0 - 0x" + maxRange.ToString("X") + ")";

            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(grpLabel, fieldInfo.Description);
            toolTip1.SetToolTip(formatedUpdownBox1, fieldInfo.Description);
            toolTip1.SetToolTip(this, fieldInfo.Description);
        }

        public void SetData(ushort data)
        {
            // The NumericUpDown setter throws ArgumentOutOfRangeException for a value above the
            // Maximum set in SetFieldInfo.
            formatedUpdownBox1.Value = data;
        }

        public ushort GetData()
        {
            return (ushort)formatedUpdownBox1.Value;
        }

        private void FormatedUpdownBox1ValueChanged(object sender, EventArgs e)
        {
            FieldValueChanged?.Invoke((ushort)formatedUpdownBox1.Value, _fieldInfo?.Name);
        }
    }
}
