using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using BSTAsics;
using BSTProtocol;

namespace BMy42
{
    /// <summary>
    /// Self Test dialog. The accel self-test button is handled by the sensor view, which writes
    /// the X/Y/Z verdicts into the status labels; the gyro self-test (BMI260) is run here.
    /// </summary>
    public partial class SelfTest : Form
    {
        #region Declarations
        /// <summary>
        /// The sensor view whose sensor object runs the self-test.
        /// </summary>
        private BMy42 _bmy4XY;

        /// <summary>
        /// Released when the sensor view hands over the gyro self-test result register.
        /// </summary>
        private AutoResetEvent _gyroResultEvent = new AutoResetEvent(false);

        /// <summary>
        /// Value of the gyro self-test result register 0x6F.
        /// </summary>
        private byte _gyroSelfTestResult;
        #endregion

        #region Constructor
        /// <summary>
        /// To initialise <see cref="SelfTest"/> object.
        /// </summary>
        /// <param name="bmy4XY">the sensor view</param>
        public SelfTest(BMy42 bmy4XY)
        {
            _bmy4XY = bmy4XY;
            InitializeComponent();
            // Only the BMI2xy sensors have a gyroscope.
            if (_bmy4XY.CurrentSensorType != BMy42.SensorType.BMI260)
            {
                btnGyroSelfTest.Hide();
                lblResult.Hide();
                lblResultValue.Hide();
            }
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
        /// Gyro self-test result register (0x6F), set by the sensor view when the board answers.
        /// </summary>
        public byte GyroSelfTestResult
        {
            get { return _gyroSelfTestResult; }
            set
            {
                _gyroSelfTestResult = value;
                _gyroResultEvent.Set();
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Starts the gyro self-test, reads its result register and shows the verdict.
        /// </summary>
        private void BtnGyroSelfTest_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            btnGyroSelfTest.Enabled = false;
            lblResultValue.Text = string.Empty;
            try
            {
                _bmy4XY.ReadType = BMy42.ReadRequestType.SelfTest;
                // 0x02 in the command register 0x7E starts the gyro self-test (as the CRT window's
                // gyro BIST does); it runs for about a second.
                _bmy4XY.SensorObject.ObjBmiAsic.Write((byte)0x7E, (byte)0x02);
                Thread.CurrentThread.Join(1000);
                byte bytesToBeRead = 1;
                if (_bmy4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.I2C && _bmy4XY.Bmi2xyVariant == BMy42.BMI2xyVariants.BMI263)
                {
                    bytesToBeRead = _bmy4XY.ExtraBytesforI2CSingleRegister;
                }
                _gyroResultEvent.Reset();
                _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes(0x6F, bytesToBeRead, 0, 1);
                if (_gyroResultEvent.WaitOne(2000))
                {
                    // Bit 0 is the done flag and bits 1 to 3 the X, Y and Z verdicts; the test
                    // passes only with all four set.
                    bool passed = (_gyroSelfTestResult & 0x0F) == 0x0F;
                    lblResultValue.Text = string.Format("{0} (X: {1}, Y: {2}, Z: {3})",
                        passed ? "SUCCESS" : "FAILURE",
                        (_gyroSelfTestResult >> 1) & 0x01, (_gyroSelfTestResult >> 2) & 0x01, (_gyroSelfTestResult >> 3) & 0x01);
                }
                else
                {
                    lblResultValue.Text = "No answer from the sensor.";
                }
            }
            catch (Exception exception)
            {
                lblResultValue.Text = "FAILURE";
                BSTUtil.BSTTraceLog.WriteLineIf(BSTUtil.BSTTraceLog.Sm_TraceLevelSwitch.TraceError, "Error while executing gyro self-test\n" + exception.ToString());
            }
            btnGyroSelfTest.Enabled = true;
            Cursor = Cursors.Default;
        }

        private void SelfTest_FormClosing(object sender, FormClosingEventArgs e)
        {
            _bmy4XY.SelfTestMenuItemCheckState = false;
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
