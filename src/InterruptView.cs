using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using BSTAsics;
using BSTProtocol;

namespace BMy42
{
    /// <summary>
    /// Interrupt View: the interrupt pin settings (INT1_IO_CTRL 0x53, INT2_IO_CTRL 0x54,
    /// INT_LATCH 0x55) and the interrupt mapping (feature map 0x56 / 0x57, data map 0x58), one
    /// check box per bit, read from and written to the sensor.
    /// </summary>
    public partial class InterruptView : Form
    {
        #region Declarations
        /// <summary>
        /// First register of the block 0x53 to 0x58 this view shows.
        /// </summary>
        private const byte FirstRegister = 0x53;

        /// <summary>
        /// Number of registers in the block 0x53 to 0x58.
        /// </summary>
        private const byte NumberOfRegisters = 6;

        /// <summary>
        /// Bit names of the pin control registers 0x53 / 0x54, bit 0 first.
        /// </summary>
        private static readonly string[] PinBitNames = { "Edge triggered", "Active high", "Open drain", "Output enable", "Input enable" };

        /// <summary>
        /// Bit names of the data interrupt map 0x58, bit 0 first.
        /// </summary>
        private static readonly string[] DataMapBitNames =
        {
            "INT1 FIFO full", "INT1 FIFO watermark", "INT1 data ready", "INT1 error",
            "INT2 FIFO full", "INT2 FIFO watermark", "INT2 data ready", "INT2 error"
        };

        /// <summary>
        /// The sensor view whose sensor object reads and writes the registers.
        /// </summary>
        private BMy42 _bmy4XY;

        /// <summary>
        /// Check boxes per register of the block, index = register - 0x53, inner index = bit.
        /// </summary>
        private CheckBox[][] _registerBits = new CheckBox[NumberOfRegisters][];
        #endregion

        #region Constructor
        /// <summary>
        /// To initialise <see cref="InterruptView"/> object.
        /// </summary>
        /// <param name="bmy4XY">the sensor view</param>
        public InterruptView(BMy42 bmy4XY)
        {
            _bmy4XY = bmy4XY;
            InitializeComponent();
            _registerBits[0] = AddBitCheckBoxes(flpInt1Pin, PinBitNames);
            _registerBits[1] = AddBitCheckBoxes(flpInt2Pin, PinBitNames);
            _registerBits[2] = new CheckBox[] { chkLatch };
            _registerBits[3] = AddBitCheckBoxes(flpInt1Map, FeatureBitNames());
            _registerBits[4] = AddBitCheckBoxes(flpInt2Map, FeatureBitNames());
            _registerBits[5] = AddBitCheckBoxes(flpDataMap, DataMapBitNames);
            ModifyIntPinName();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Set true before a close that should really dispose the form, otherwise closing only
        /// hides it.
        /// </summary>
        [DefaultValue(false)]
        public bool CloseForm { get; set; }
        #endregion

        #region Public Subroutines
        /// <summary>
        /// Hides what the BMI2xy sensors do not have: the edge control bit of the pin registers.
        /// </summary>
        public void HideControlsForBMI260()
        {
            _registerBits[0][0].Hide();
            _registerBits[1][0].Hide();
        }

        /// <summary>
        /// Enables or disables the INT1 pin settings and the INT1 data interrupts; interrupt
        /// streaming uses the INT1 pin while it runs.
        /// </summary>
        /// <param name="enable">enable state</param>
        public void Int1Chkboxes(bool enable)
        {
            foreach (CheckBox bit in _registerBits[0])
            {
                bit.Enabled = enable;
            }
            for (int bit = 0; bit < 4; bit++)
            {
                _registerBits[5][bit].Enabled = enable;
            }
        }

        /// <summary>
        /// Enables or disables the feature interrupt check boxes one by one; a minimal image has
        /// no features to map.
        /// </summary>
        /// <param name="enable">enable state</param>
        public void EnableInterruptsForMinimalImage(bool enable)
        {
            foreach (CheckBox bit in _registerBits[3])
            {
                bit.Enabled = enable;
            }
            foreach (CheckBox bit in _registerBits[4])
            {
                bit.Enabled = enable;
            }
        }

        /// <summary>
        /// Enables or disables the feature (micro controller) interrupt map groups as a whole. A
        /// check box disabled on its own stays disabled.
        /// </summary>
        /// <param name="enable">enable state</param>
        public void MicroControllerInterruptsEnable(bool enable)
        {
            grpInt1Map.Enabled = enable;
            grpInt2Map.Enabled = enable;
        }

        /// <summary>
        /// Names the feature interrupt check boxes after the features mapped to each bit.
        /// </summary>
        /// <param name="needToChangeMenuItem">true after the image changed: mapped bits are shown again</param>
        public void ModifyIntPinName(bool needToChangeMenuItem = false)
        {
            string[] bitNames = FeatureBitNames();
            for (int bit = 0; bit < bitNames.Length; bit++)
            {
                foreach (CheckBox[] map in new[] { _registerBits[3], _registerBits[4] })
                {
                    if (_bmy4XY.FeaturesAndIntMapping != null && _bmy4XY.FeaturesAndIntMapping.ContainsKey(bitNames[bit]))
                    {
                        // A '/'-separated feature list is shown with spaces, as in the Interrupts
                        // window: "a/b" shows "a / b".
                        map[bit].Text = _bmy4XY.FeaturesAndIntMapping[bitNames[bit]].Replace("/", " / ");
                        if (needToChangeMenuItem)
                        {
                            map[bit].Visible = true;
                        }
                    }
                    else if (_bmy4XY.CurrentSensorType == BMy42.SensorType.BMA4xy)
                    {
                        map[bit].Visible = false;
                    }
                    else
                    {
                        map[bit].Text = "Unused " + bitNames[bit].ToUpper().Replace(' ', '_');
                    }
                }
            }
        }
        #endregion

        #region Private Subroutines
        /// <summary>
        /// Keys of the feature interrupt bits in the sensor view's mapping: "Bit 0" to "Bit 7".
        /// </summary>
        private static string[] FeatureBitNames()
        {
            string[] names = new string[8];
            for (int bit = 0; bit < names.Length; bit++)
            {
                names[bit] = "Bit " + bit;
            }
            return names;
        }

        /// <summary>
        /// Adds one check box per bit to a panel, bit 0 first.
        /// </summary>
        private static CheckBox[] AddBitCheckBoxes(FlowLayoutPanel panel, string[] names)
        {
            CheckBox[] bits = new CheckBox[names.Length];
            for (int bit = 0; bit < names.Length; bit++)
            {
                bits[bit] = new CheckBox { Text = names[bit], AutoSize = true, Name = panel.Name + "Bit" + bit };
                panel.Controls.Add(bits[bit]);
            }
            return bits;
        }

        /// <summary>
        /// Sets the check boxes from the register values the sensor view's memory map holds.
        /// </summary>
        private void ShowRegisters()
        {
            for (int register = 0; register < NumberOfRegisters; register++)
            {
                byte value = _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)(FirstRegister + register)];
                for (int bit = 0; bit < _registerBits[register].Length; bit++)
                {
                    _registerBits[register][bit].Checked = ((value >> bit) & 0x01) == 1;
                }
            }
        }

        /// <summary>
        /// Register value from the check boxes; a disabled check box (or one in a disabled group)
        /// keeps the bit the memory map holds, so settings owned by interrupt streaming are not
        /// overwritten.
        /// </summary>
        private byte RegisterValue(int register)
        {
            byte value = _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)(FirstRegister + register)];
            for (int bit = 0; bit < _registerBits[register].Length; bit++)
            {
                CheckBox checkBox = _registerBits[register][bit];
                if (checkBox.Enabled)
                {
                    value = checkBox.Checked ? (byte)(value | (1 << bit)) : (byte)(value & ~(1 << bit));
                }
            }
            return value;
        }
        #endregion

        #region Event Handlers
        private void BtnRead_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            byte bytesToBeRead = NumberOfRegisters;
            // I2C with the BMI263 variant reads extra bytes.
            if (_bmy4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.I2C && _bmy4XY.Bmi2xyVariant == BMy42.BMI2xyVariants.BMI263)
            {
                bytesToBeRead += _bmy4XY.ExtraByteInI2C;
            }
            _bmy4XY.ReadType = BMy42.ReadRequestType.InterruptView;
            _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes(FirstRegister, bytesToBeRead, 0, 1);
            // The answer fills the memory map on the board's thread.
            Thread.CurrentThread.Join(300);
            ShowRegisters();
            Cursor = Cursors.Default;
        }

        private void BtnWrite_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            _bmy4XY.ReadType = BMy42.ReadRequestType.InterruptView;
            for (int register = 0; register < NumberOfRegisters; register++)
            {
                _bmy4XY.SensorObject.ObjBmiAsic.Write((byte)(FirstRegister + register), RegisterValue(register));
            }
            Cursor = Cursors.Default;
        }

        private void InterruptView_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                ShowRegisters();
            }
        }

        private void InterruptView_FormClosing(object sender, FormClosingEventArgs e)
        {
            _bmy4XY.InterruptViewMenuItemCheckState = false;
            // Unless CloseForm is set, closing is cancelled and the view is only hidden.
            if (!CloseForm)
            {
                e.Cancel = true;
                Hide();
            }
        }
        #endregion
    }
}
