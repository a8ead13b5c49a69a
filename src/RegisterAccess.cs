using System;
using System.ComponentModel;
using System.Windows.Forms;
using BSTAsics;
using BSTProtocol;

namespace BMy42
{
    /// <summary>
    /// Register Access dialog: reads or writes one register of the sensor. The answer of the
    /// board comes back through the sensor view, which hands it to <see cref="UpdateData"/>.
    /// </summary>
    public partial class RegisterAccess : Form
    {
        #region Declarations
        /// <summary>
        /// The sensor view whose sensor object reads and writes the register.
        /// </summary>
        private BMy42 _bmy4XY;
        #endregion

        #region Constructor
        /// <summary>
        /// To initialise <see cref="RegisterAccess"/> object.
        /// </summary>
        /// <param name="bmy4XY">the sensor view</param>
        public RegisterAccess(BMy42 bmy4XY)
        {
            _bmy4XY = bmy4XY;
            InitializeComponent();
            registerAccess1.btnRead.Click += BtnRead_Click;
            registerAccess1.btnWrite.Click += BtnWrite_Click;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Set true before a close that should really dispose the form, otherwise closing only
        /// hides it.
        /// </summary>
        [DefaultValue(false)]
        public bool CloseForm { get; set; }

        /// <summary>
        /// Set while a read or write of this dialog waits for its answer. The sensor view routes
        /// the answer to <see cref="UpdateData"/> and clears the flag.
        /// </summary>
        [DefaultValue(false)]
        public bool RegisterAccessReadAndWrite { get; set; }
        #endregion

        #region Public Subroutines
        /// <summary>
        /// Shows the value the board answered for a register.
        /// </summary>
        /// <param name="address">register address of the answer</param>
        /// <param name="value">register value of the answer</param>
        public void UpdateData(byte address, byte value)
        {
            // The answer arrives on the board's thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<byte, byte>(UpdateData), address, value);
                return;
            }
            registerAccess1.ShowValue(address, value);
        }
        #endregion

        #region Event Handlers
        private void BtnRead_Click(object sender, EventArgs e)
        {
            byte address = (byte)registerAccess1.numAdressRegAccess.Value;
            // A single register; only I2C with the BMI263 variant reads the extra bytes.
            byte bytesToBeRead = 1;
            if (_bmy4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.I2C && _bmy4XY.Bmi2xyVariant == BMy42.BMI2xyVariants.BMI263)
            {
                bytesToBeRead = _bmy4XY.ExtraBytesforI2CSingleRegister;
            }
            _bmy4XY.ReadType = BMy42.ReadRequestType.RegisterAccess;
            RegisterAccessReadAndWrite = true;
            _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes(address, bytesToBeRead, 0, 1);
        }

        private void BtnWrite_Click(object sender, EventArgs e)
        {
            byte address = (byte)registerAccess1.numAdressRegAccess.Value;
            byte value = (byte)registerAccess1.numDataRegAccess.Value;
            _bmy4XY.ReadType = BMy42.ReadRequestType.RegisterAccess;
            RegisterAccessReadAndWrite = true;
            _bmy4XY.SensorObject.ObjBmiAsic.Write(address, value);
        }

        private void RegisterAccess_FormClosing(object sender, FormClosingEventArgs e)
        {
            _bmy4XY.RegisterAccessMenuItemCheckState = false;
            // Unless CloseForm is set, closing is cancelled and the dialog is only hidden.
            if (!CloseForm)
            {
                e.Cancel = true;
                Hide();
            }
        }
        #endregion
    }
}
