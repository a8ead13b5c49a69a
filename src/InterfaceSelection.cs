using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using BSTCommunication;
using BSTProtocol;
using BSTSensors;
using XMLConfigData;

namespace BMy42
{
    /// <summary>
    /// Sensor Interface dialog: switches the sensor interface between SPI and I2C with the
    /// communication settings of the sensor configuration.
    /// </summary>
    public partial class InterfaceSelection : Form
    {
        #region Declarations
        /// <summary>
        /// The sensor view; it holds the sensor configuration and power-cycles the sensor.
        /// </summary>
        private BMy42 _bmy4XY;

        /// <summary>
        /// The sensor whose interface is switched.
        /// </summary>
        private CAALX31 _objSensor;
        #endregion

        #region Constructor
        /// <summary>
        /// To initialise <see cref="InterfaceSelection"/> object.
        /// </summary>
        /// <param name="bmy4XY">the sensor view</param>
        /// <param name="objSensor">the sensor whose interface is switched</param>
        public InterfaceSelection(BMy42 bmy4XY, CAALX31 objSensor)
        {
            _bmy4XY = bmy4XY;
            _objSensor = objSensor;
            InitializeComponent();
        }
        #endregion

        #region Properties
        /// <summary>
        /// True when the dialog switched the interface; the sensor view then reloads the image
        /// and clears it.
        /// </summary>
        public bool Apply { get; set; }
        #endregion

        #region Public Subroutines
        /// <summary>
        /// Shows the interface the sensor uses now.
        /// </summary>
        public void InterfaceSelection_Load(object sender, EventArgs e)
        {
            rdbI2C.Checked = _objSensor.ObjSensorInterface == ESensorInterface.I2C;
            rdbSPI.Checked = !rdbI2C.Checked;
        }

        /// <summary>
        /// Switches the sensor to I2C with the configured I2C speed. The sensor is power-cycled so
        /// that it starts up on I2C.
        /// </summary>
        public void SelectI2C()
        {
            rdbI2C.Checked = true;
            List<AsicConfiguredData> configuredData = _bmy4XY.BMISensorConfig.GetAsicConfiguredDataList();
            CommunicationSetting commSettings = _bmy4XY.BMISensorConfig.GetCommSettings();
            SensorCommunicationSetup sensorCom = new I2CCommunicationSetup(configuredData, commSettings.I2CSettings.SelectedI2CSpeed);
            _objSensor.ObjSensorInterface = ESensorInterface.I2C;
            sensorCom.Initialise(false, false);
            sensorCom.ResetDelayForPowerDown = true;
            _bmy4XY.POReset();
            Thread.CurrentThread.Join(300);
        }

        /// <summary>
        /// Switches the sensor to SPI with the configured SPI speed, length and mode.
        /// </summary>
        public void SelectSPI()
        {
            rdbSPI.Checked = true;
            List<AsicConfiguredData> configuredData = _bmy4XY.BMISensorConfig.GetAsicConfiguredDataList();
            CommunicationSetting commSettings = _bmy4XY.BMISensorConfig.GetCommSettings();
            SensorCommunicationSetup sensorCom = new SPICommunicationSetup(configuredData, commSettings.SPISettings.SelectedSPICSpeed,
                commSettings.SPISettings.SelectedSPILength, commSettings.SPISettings.SelectedSPIMode);
            _objSensor.ObjSensorInterface = ESensorInterface.SPI;
            sensorCom.Initialise(false, false);
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Switches to the chosen interface, if it is not the one in use, and closes.
        /// </summary>
        private void BtnApply_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            ESensorInterface chosen = rdbI2C.Checked ? ESensorInterface.I2C : ESensorInterface.SPI;
            if (chosen != _objSensor.ObjSensorInterface)
            {
                if (chosen == ESensorInterface.I2C)
                {
                    SelectI2C();
                }
                else
                {
                    SelectSPI();
                }
                _objSensor.SensorInit();
                Apply = true;
            }
            Cursor = Cursors.Default;
            Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion
    }
}
