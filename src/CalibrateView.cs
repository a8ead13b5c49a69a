/*
 * Shows a dialog that lets the user either skip calibration or run a BMI290 calibration sequence
 * on a worker thread. The sequence releases the host's current BLE or USB link, sets up SPI and
 * the driver API, then runs CRT, gyro FOC and accel FOC; each step runs only if the previous one
 * returned BMI2_OK. The result goes back to the UI thread, where success saves register offsets to
 * settings and closes the interface, and failure re-enables the buttons and resets the sensor.
 * Callers read IsSkipCalibration after the dialog closes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using BMy42.Properties;
using BSTPacketConv_CS;
using Google.Protobuf;

namespace BMy42
{
    public partial class CalibrateView : Form
    {
        #region Private Members

        /// <summary>
        /// Instance given to the constructor; in this class it is used only through its Host, to
        /// drop the existing BLE or USB connection before calibration.
        /// </summary>
        private BMy42 _bmiObject;
        #endregion

        #region Constructor

        /// <summary>
        /// Keeps the given instance and starts with IsSkipCalibration true, so closing the dialog
        /// without starting calibration counts as a skip.
        /// </summary>
        public CalibrateView(BMy42 bmyObj)
        {
            InitializeComponent();
            this._bmiObject = bmyObj;
            IsSkipCalibration = true;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether Skip Calibration
        /// </summary>
        public bool IsSkipCalibration { get; set; }

        /// <summary>
        /// Gets or sets the label message string
        /// </summary>
        public string LblMessageString { get; set; }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Btns the skip calibrate click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void BtnSkipCalibrateClick(object sender, EventArgs e)
        {
            // Skipping disables both action buttons before closing, so a second click cannot start
            // calibration while the form shuts down.
            Cursor = Cursors.WaitCursor;
            IsSkipCalibration = true;
            HandleButtonUI(false);
            Close();
        }

        /// <summary>
        /// Btns the calibrate click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void BtnCalibrateClick(object sender, EventArgs e)
        {
            // The hardware calls run on a pool thread so the form stays responsive, and every
            // control change is marshalled back with Invoke.
            Task.Run(() =>
            {
                Invoke(new MethodInvoker(
                    () =>
                    {
                        Cursor = Cursors.WaitCursor;
                        HandleButtonUI(false);
                    }));

                // Cleared as soon as calibration starts, so even a failed or faulted attempt
                // leaves IsSkipCalibration false.
                IsSkipCalibration = false;

                UpdateProgressMessage("Initializing BMI290 Sensor ....");
                // The host's current link is released according to the active interface before the
                // sensor is reinitialized over SPI.
                if (SensorSerializerManager.SerializerUtility.CommunicationInterface ==
                    CoinesCommIntf.BleInterface)
                {
                    _bmiObject.Host.DisconnectBleCommunication();
                }
                else
                {
                    _bmiObject.Host.USBUnsubscribeEvent(true, false);
                }

                // apiResponse ends as the first non-OK code or as BMI2_OK if every step passes;
                // for example, if CRT returns an error, both FOC steps are skipped and that error
                // code reaches HandleUiAfterCalibration.
                int apiResponse = PerformBmi290Initialization();
                if (apiResponse == Constants.BMI2_OK)
                {
                    UpdateProgressMessage("The CRT is in progress, Please ensure that the application board is placed on a level surface and remains stable.");
                    apiResponse = SensorSerializerManager.Handlers.BmiHandler.Bmi2SerializerHandler.Instance.Bmi2PerformBmi290Crt(74);
                    if (apiResponse == Constants.BMI2_OK)
                    {
                        UpdateProgressMessage("Gyro FOC is in progress...");
                        apiResponse = InitializeGyroAndPerformFoc();
                        if (apiResponse == Constants.BMI2_OK)
                        {
                            UpdateProgressMessage("Accel FOC is in progress, Please ensure that the application board is placed on a level surface and remains stable.");
                            apiResponse = InitializeAccelAndPerformFoc();
                        }
                    }
                }

                // The final code is handled on the UI thread, which restores the cursor and shows
                // the success or failure state.
                Invoke(new MethodInvoker(
                    () =>
                    {
                        Cursor = Cursors.Default;
                        HandleUiAfterCalibration(apiResponse);
                    }));
            }).ContinueWith(t =>
            {
                // A worker exception leaves the form usable so the user can retry or skip.
                Cursor = Cursors.Default;
                // The continuation runs only on fault and on the UI context captured when the
                // click handler ran, so it can touch controls directly; GetBaseException unwraps
                // the AggregateException to show the inner message.
                lblCalibrateMessage.Text = t.Exception.GetBaseException().Message;
                HandleButtonUI(true);
            }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Btns the close click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void BtnCloseClick(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Updates the progress message.
        /// </summary>
        /// <param name="message">The message.</param>
        private void UpdateProgressMessage(string message)
        {
            // Invoke blocks the worker until the label is updated, so messages show in step order.
            Invoke(new MethodInvoker(
                () =>
                {
                    lblCalibrateMessage.Text = message;
                }));
        }

        /// <summary>
        /// Handles the button UI.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        private void HandleButtonUI(bool enable)
        {
            // Enables or disables the Calibrate and Skip buttons and greys them out when disabled;
            // the Close button is not affected.
            btnSkipCalibrate.Enabled = enable;
            btnCalibrate.Enabled = enable;
            btnCalibrate.BackColor = enable ? Color.FromArgb(0, 59, 106) : SystemColors.ControlDark;
            btnSkipCalibrate.BackColor = enable ? Color.FromArgb(0, 59, 106) : SystemColors.ControlDark;
        }

        /// <summary>
        /// Performs the BMI290 initialization.
        /// </summary>
        /// <returns>Api results</returns>
        private int PerformBmi290Initialization()
        {
            int apiResponse;
            // All bus, speed, mode and supply settings on the shared handler singleton are
            // assigned before InitializeSpiInterface is called.
            SensorSerializerManager.Handlers.BmiHandler.Bmi2SerializerHandler.Instance.SensorId = SensorGateWayId.Primary;
            SensorSerializerManager.Handlers.BmiHandler.Bmi2SerializerHandler.Instance.SpiBus = CoinesSpiBus.BusSpi0;
            SensorSerializerManager.Handlers.BmiHandler.Bmi2SerializerHandler.Instance.SpiSpeed =
                CoinesSpiSpeed.SpiSpeed10Mhz;
            SensorSerializerManager.Handlers.BmiHandler.Bmi2SerializerHandler.Instance.SpiMode =
                CoinesSpiMode.SpiMode0;
            SensorSerializerManager.Handlers.BmiHandler.Bmi2SerializerHandler.Instance.Vdd = 3300;
            SensorSerializerManager.Handlers.BmiHandler.Bmi2SerializerHandler.Instance.VddIo =
                3300;

            apiResponse = SensorSerializerManager.Handlers.BmiHandler.Bmi2SerializerHandler.Instance
                    .InitializeSpiInterface(1);

            // The driver API is initialized only if SPI setup succeeded; otherwise the SPI error
            // code is returned unchanged.
            if (apiResponse == Constants.BMI2_OK)
            {
                apiResponse = SensorSerializerManager.Handlers.BmiHandler.Bmi2SerializerHandler.Instance.InitializeApi(2);
            }

            return apiResponse;
        }

        /// <summary>
        /// Initializes the accel and performs the foc.
        /// </summary>
        /// <returns>Api results</returns>
        private int InitializeAccelAndPerformFoc()
        {
            // Builds a config of type 0x00 with the accel sub-config filled in, applies it,
            // enables sensor 0, and then runs accel FOC; each call runs only if the previous one
            // returned BMI2_OK.
            Bmi2SensConfig sensorConfig = new Bmi2SensConfig();
            Bmi2SensConfigTypesPB bmi2SensConfigTypesPb = new Bmi2SensConfigTypesPB();
            sensorConfig.Type = 0x00;
            Bmi2AccelConfigPB bmi2AccelConfigPb = new Bmi2AccelConfigPB();
            bmi2AccelConfigPb.Odr = 0x07;
            bmi2AccelConfigPb.Range = 0x00;
            bmi2AccelConfigPb.Bwp = 0x02;
            bmi2SensConfigTypesPb.Acc = bmi2AccelConfigPb;
            sensorConfig.Cfg = bmi2SensConfigTypesPb;
            int apiResponse = SensorSerializerManager.Handlers.BmiHandler.Bmi2SerializerHandler.Instance.Bmi2SetSensorConfig(sensorConfig, 6);
            if (apiResponse == Constants.BMI2_OK)
            {
                Bmi2SensorList sensorList = new Bmi2SensorList();
                sensorList.Value.Add(0u);
                apiResponse = SensorSerializerManager.Handlers.BmiHandler.Bmi2SerializerHandler.Instance.Bmi2EnableSensor(sensorList, 3);
                if (apiResponse == Constants.BMI2_OK)
                {
                    // The FOC input is built with Sign 0x00 and Z 0x01 before being passed to the
                    // FOC call.
                    Bmi2AccelFocGValuePB focGValuePb = new Bmi2AccelFocGValuePB();
                    focGValuePb.Sign = 0x00;
                    focGValuePb.Z = 0x01;
                    apiResponse = SensorSerializerManager.Handlers.BmiHandler.Bmi2SerializerHandler.Instance.Bmi2PerformAccelFoc(focGValuePb, 64);
                }
            }

            return apiResponse;
        }

        /// <summary>
        /// Initializes the gyro and performs the foc.
        /// </summary>
        /// <returns>Api results</returns>
        private int InitializeGyroAndPerformFoc()
        {
            // Mirrors the accel path with config type 0x01, the gyro sub-config and sensor 1, and
            // ends with gyro FOC, which takes no value object.
            Bmi2SensConfig sensorConfig = new Bmi2SensConfig();
            Bmi2SensConfigTypesPB bmi2SensConfigTypesPb = new Bmi2SensConfigTypesPB();
            sensorConfig.Type = 0x01;
            Bmi2GyroConfigPB bmi2GyroConfigPb = new Bmi2GyroConfigPB();
            bmi2GyroConfigPb.Odr = 0x06;
            bmi2GyroConfigPb.Range = 0x00;
            bmi2GyroConfigPb.Bwp = 0x03;
            bmi2GyroConfigPb.NoisePerf = 0x00;
            bmi2GyroConfigPb.FilterPerf = 0x01;
            bmi2SensConfigTypesPb.Gyr = bmi2GyroConfigPb;
            sensorConfig.Cfg = bmi2SensConfigTypesPb;
            int apiResponse = SensorSerializerManager.Handlers.BmiHandler.Bmi2SerializerHandler.Instance.Bmi2SetSensorConfig(sensorConfig, 6);
            if (apiResponse == Constants.BMI2_OK)
            {
                Bmi2SensorList sensorList = new Bmi2SensorList();
                sensorList.Value.Add(1u);
                apiResponse = SensorSerializerManager.Handlers.BmiHandler.Bmi2SerializerHandler.Instance.Bmi2EnableSensor(sensorList, 3);
                if (apiResponse == Constants.BMI2_OK)
                {
                    apiResponse = SensorSerializerManager.Handlers.BmiHandler.Bmi2SerializerHandler.Instance.Bmi2PerformGyroFoc(65);
                }
            }

            return apiResponse;
        }

        /// <summary>
        /// Performs the read Gyro offset values.
        /// </summary>
        private void PerformReadGyroOffsetValues()
        {
            // Reads one byte from each of 10 consecutive registers, from 0x71 (i = 0) up to 0x7A
            // (i = 9).
            int regAddr = 0x71;
            uint dummyByte = 10;
            CoinesRegisterData readResponse = new CoinesRegisterData();
            for (int i = 0; i < 10; i++)
            {
                CoinesRegisterData readData = SensorSerializerManager.Handlers.BmiHandler.Bmi2SerializerHandler.Instance.SensorReadRegister(regAddr, 1, dummyByte);
                // A null read is skipped instead of recorded, so the saved list can hold fewer
                // than 10 entries, and later values move up to fill the gap.
                if (readData != null)
                {
                    readResponse.RegisterData.Add(readData.RegisterData.FirstOrDefault());
                }

                regAddr++;
            }

            // The collected protobuf message is serialized to JSON and stored in the OffsetValues
            // setting, and Save persists it.
            var rslt = JsonFormatter.Default.Format(readResponse);
            Settings.Default.OffsetValues = rslt.ToString();
            Settings.Default.Save();
        }

        /// <summary>
        /// Handles the UI after calibration.
        /// </summary>
        /// <param name="calibrationResult">The calibration result.</param>
        private void HandleUiAfterCalibration(int calibrationResult)
        {
            // On success the Calibrate and Skip buttons are hidden and Close is shown; the offset
            // registers are read before the communication interface is closed.
            if (calibrationResult == Constants.BMI2_OK)
            {
                lblCalibrateMessage.Text = "Calibration is succeed. Please close and proceed with Development Desktop application.";
                btnCalibrate.Visible = false;
                btnSkipCalibrate.Visible = false;
                btnClose.Visible = true;
                PerformReadGyroOffsetValues();
                SensorSerializerManager.Handlers.BmiHandler.Bmi3SerializerHandler.Instance.CloseCommInterface(SensorSerializerManager.SerializerUtility.CommunicationInterface);
            }
            else
            {
                // On failure both buttons are enabled again so the user can retry or skip, and the
                // sensor is reset.
                lblCalibrateMessage.Text =
                  "Calibration is failed! Please keep application board in a flat surface and try again";
                HandleButtonUI(true);
                ResetSensor();
            }

            // Restores the cursor on both paths after the outcome has been applied.
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Resets the sensor.
        /// </summary>
        private void ResetSensor()
        {
            // Closes the communication interface for the current interface type through the Bmi3
            // handler, as the success path also does.
            SensorSerializerManager.Handlers.BmiHandler.Bmi3SerializerHandler.Instance.CloseCommInterface(SensorSerializerManager.SerializerUtility.CommunicationInterface);
            // Joining the current thread cannot finish, so this waits the full 4000 ms and then
            // returns. Because the caller runs inside Invoke, the UI thread and the waiting worker
            // are both held for that time.
            Thread.CurrentThread.Join(4000);
        }
        #endregion
    }
}
