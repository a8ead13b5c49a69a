/*
 * Loads and starts the BMy42 sensor view, switches between the OIS and primary data sources,
 * resets the plotters, and runs the accelerometer self-test. BMY42_Load hooks up the protocol and
 * memory-map events, sets up controls and sensor communication, reads the ID registers and starts
 * the background worker. BMy42_Shown then reads the whole memory, picks the RAM configuration
 * folder from the chip ID at register 0x00 and the revision at 0x01, and runs configuration
 * selection while _ramUpdateAfterUILoad is true. The self-test writes accelerometer registers
 * through the shared memory map with pauses between writes, collects two data sets, and compares
 * them against limits from the XML configuration. Most methods share BMISensorConfig, the memory
 * maps under ObjBmiAsic, and flags such as _isbmiOIS.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BSTAsics;
using BaseMasterView;
using BSTASICS;
using BSTBoard;
using BSTMVDLLInterface;
using BSTProtocol;
using BSTSensors;
using BSTUserControlLib;
using BSTUtil;
using DataValidationUtility;
using SensorSerializerManager;
using static BMy42.Properties.Resources;
using static DataValidationUtility.DataValidator;
using static BSTUserControlLib.UserControlSelfTest;

namespace BMy42
{
    public partial class BMy42 : BaseSensorView, IMVDLLPlugin
    {
        #region Private Methods

        /// <summary>
        /// Recomputes the accelerometer sampling time from the selected interface, the rate
        /// textbox, _accelSamples and bAccelAswstate, and sets the X axis to that many samples. It
        /// then clears the plot, switches zoom and data-cursor modes off if they are on, resets the
        /// quad unit, and restarts plotting with the play button at image index 1.
        /// </summary>
        private void ImuFusionPlotterReset_Click(object sender, EventArgs e)
        {
            _accelSamplingTime = CInterfaceSelection.CalculateSensorSamplingTime(((Asic)_objSensor.ObjBmiAsic).SelectedSensorInterface, Convert.ToDouble(txtAccelSamplingRate.DoubleValue), _accelSamples, bAccelAswstate);
            ImuFusionAlgoPlotter.plotSetRangeXAxis(0, CInterfaceSelection.NumberOfSamples(_accelSamplingTime));
            ImuFusionAlgoPlotter.ResetPlotter();
            ImuFusionAlgoPlotter.PlotterAxesZoom_Click(null, null);
            // Each mode is switched off only if it is on, and Cursor() is called after its
            // checkbox changes, so a plotter with neither mode active skips both calls.
            if (ImuFusionAlgoPlotter.PlotterZoombox.Checked)
            {
                ImuFusionAlgoPlotter.PlotterZoombox.Checked = false;
                ImuFusionAlgoPlotter.PlotterPlay.ImageIndex = 1;
                ImuFusionAlgoPlotter.Cursor();
            }
            if (ImuFusionAlgoPlotter.PlotterDataCursor.Checked)
            {
                ImuFusionAlgoPlotter.PlotterDataCursor.Checked = false;
                ImuFusionAlgoPlotter.Cursor();
            }
            ImuFusionAlgoPlotter.QuadUnitReset();
            ImuFusionAlgoPlotter.PlotterPlay.ImageIndex = 1;
            ImuFusionAlgoPlotter.plotPlay();
        }
        /// <summary>
        /// To Enable and Disable some of the controls, based on either OIS of Primary Interfaces is selected
        /// </summary>
        private void EnableControlsForOIS(bool enable)
        {
            tabControlGeneralSettings.Enabled = enable;
            SensorSettingsPanel.Enabled = enable;
        }
        /// <summary>
        /// This function is called once, after radio button for OIS is chosen
        /// </summary>
        private void rdBtnOISData_CheckedChanged(object sender, EventArgs e)
        {
            if (rdBtnOISData.Checked)
            {
                _isbmiOIS = true;
                SwitchInterface();
                // Magnetometer and interrupt streaming are switched off after SwitchInterface when
                // OIS is chosen. Leaving OIS does not switch them back on.
                if (chkMagEnable.Checked) // set ON while in primary interface
                {
                    chkMagEnable.Checked = false;
                }
                if (chkInterruptStreaming.Checked)  // in OIS Interrupt Streaming should be with note
                {
                    chkInterruptStreaming.Checked = false;
                }
            }
            else
            {
                _isbmiOIS = false;
            }
            // The configuration menu is unchecked only when entering OIS. Leaving OIS enables it
            // again but leaves it unchecked.
            if (_isbmiOIS)
            {
                ConfigurationToolStripMenuItem.Checked = !_isbmiOIS;
            }
            ConfigurationToolStripMenuItem.Enabled = !_isbmiOIS;
            // The configuration form is closed on every change of this radio button, in either
            // direction.
            CloseConfigForm();
            binaryViewToolStripMenuItem1.Enabled = !_isbmiOIS;
            fifoViewToolStripMenuItem.Enabled = !_isbmiOIS;
            offsetViewToolStripMenuItem.Enabled = !_isbmiOIS;
            interruptViewToolStripMenuItem.Enabled = !_isbmiOIS;
            selfTestToolStripMenuItem.Enabled = !_isbmiOIS;
            crtToolStripMenuItem1.Enabled = !_isbmiOIS;
            interruptsToolStripMenuItem.Enabled = !_isbmiOIS;
            nvmProgramToolStripMenuItem1.Enabled = !_isbmiOIS;
            DisableResetSettingsControls(!_isbmiOIS);
            EnableControlsForOIS(!_isbmiOIS);
            // _dataExport is null until the export window has been created, so this step is
            // skipped before then. Once it exists, the magnetometer, sensor-time and temperature
            // boxes are checked when OIS is left and unchecked when OIS is chosen.
            if (_dataExport != null)  // For BMI263, disable the Magneto check boxes in the Data Export Window, when OIS Data Source is selected
            {
                _dataExport.chkMag.Checked = !_isbmiOIS;
                _dataExport.panMag.Enabled = !_isbmiOIS;
                _dataExport.chkSensorTime.Checked = !_isbmiOIS;
                _dataExport.chkSensorTime.Enabled = !_isbmiOIS;
                _dataExport.chkTempDegCelcius.Checked = !_isbmiOIS;
                _dataExport.chkTempRaw.Checked = !_isbmiOIS;
                _dataExport.chkTempRaw.Enabled = _dataExport.chkTempDegCelcius.Enabled = !_isbmiOIS;
            }
        }
        /// <summary>
        /// This function is called once, after radio button for Primary Interface is chosen
        /// </summary>
        private void rdBtnPrimaryInterfaceData_CheckedChanged(object sender, EventArgs e)
        {
            if (rdBtnPrimaryInterfaceData.Checked && _formLoaded == true)
            {
                PrimaryInterface();
                // The RAM image is flashed and read back, and the menus are enabled here, only for
                // the TalvaVan image or when the revision at register 0x01 equals
                // RevIdforBMI263C4Sample.
                if ((IsTalvaVanImage) || (SensorObject.ObjBmiAsic._bmy4xyMMP[0x01] == RevIdforBMI263C4Sample))
                {
                    FlashRamImage();
                    ReadImage_BMI260();
                    ConfigurationToolStripMenuItem.Enabled = true;
                    binaryViewToolStripMenuItem1.Enabled = true;
                    fifoViewToolStripMenuItem.Enabled = true;
                    offsetViewToolStripMenuItem.Enabled = true;
                    interruptViewToolStripMenuItem.Enabled = true;
                    selfTestToolStripMenuItem.Enabled = true;
                    crtToolStripMenuItem1.Enabled = true;
                    interruptsToolStripMenuItem.Enabled = true;
                    nvmProgramToolStripMenuItem1.Enabled = true;
                }
            }
        }
        /// <summary>
        /// This function is called once, after clicking on reset button placed on respective plotter 
        /// </summary>
        private void InterruptsPlotterReset_Click(object sender, EventArgs e)
        {
            _accelSamplingTime = CInterfaceSelection.CalculateSensorSamplingTime(((Asic)_objSensor.ObjBmiAsic).SelectedSensorInterface, Convert.ToDouble(txtAccelSamplingRate.DoubleValue), _accelSamples, bAccelAswstate);
            UserCtrlInterruptsPlotter.plotSetRangeXAxis(0, CInterfaceSelection.NumberOfSamples(_accelSamplingTime));
            UserCtrlInterruptsPlotter.ResetPLotter();
            UserCtrlInterruptsPlotter.AccelAxesZoom_Click(null, null);
            if (UserCtrlInterruptsPlotter.AccelZoombox.Checked)
            {
                UserCtrlInterruptsPlotter.AccelZoombox.Checked = false;
                UserCtrlInterruptsPlotter.AccelPlay.ImageIndex = 1;
                UserCtrlInterruptsPlotter.Cursor();
            }
            if (UserCtrlInterruptsPlotter.AccelDataCursor.Checked)
            {
                UserCtrlInterruptsPlotter.AccelDataCursor.Checked = false;
                UserCtrlInterruptsPlotter.Cursor();
            }
            UserCtrlInterruptsPlotter.AccelPlay.ImageIndex = 1;
            UserCtrlInterruptsPlotter.plotPlay();
        }
        /// <summary>
        /// Gets BMI sensor configured data from the XML file
        /// </summary>
        private void InitXmlConfiguration()
        {
            if (BMISensorConfig == null)
            {
                BMISensorConfig = new XMLConfigLib.ReadBmiSensorConfig(_xmlFileName);
            }
            EngineeringVersion = BMISensorConfig.GetConfiguredBmiData().EngineeringVersion;
            InterruptStreamingEnabled = BMISensorConfig.GetConfiguredBmiData().InterruptStreamingEnabled;
            // The configured accelerometer resolution is narrowed to a byte by the cast.
            AccelResolution = (byte)BMISensorConfig.GetConfiguredBmiData().AccelerometerResolution;
            // The gyroscope plotter resolution is set only for the BMI260 sensor type, so
            // UserCtrlGyroPlotter must already exist when this runs.
            if (CurrentSensorType == SensorType.BMI260)
            {
                UserCtrlGyroPlotter.Resolution = (byte)BMISensorConfig.GetConfiguredBmiData().GyroscopeResolution;
            }
        }
        /// <summary>
        /// Adds the channel names and axes for the current(VDD and VDDIO) plotter
        /// </summary>
        private void CurrentPlotterSettings()
        {
            objcurrentPlotter.getAccelDockPosition();
            List<string> axesNames = new List<string>();
            axesNames.Add("VDD Power");
            axesNames.Add("VDD Current");
            axesNames.Add("VDDIO Power");
            axesNames.Add("VDDIO Current");
            objcurrentPlotter.Channels = 4; //power and current details
            objcurrentPlotter.AxesNames(axesNames);
            // The reset button handler is attached on every call to this method.
            objcurrentPlotter.AccelReset.Click += ResetCurrent_Click;
            objcurrentPlotter.SetYAxisRange(-2, 100); //power and current details minimum and maximum limit 
            objcurrentPlotter.plotSetRangeXAxis(0, 5); //static 5ms time
            objcurrentPlotter.ResetPLotter();
        }
        /// <summary>
        /// When clicked on reset buttom, it resets the current plotter
        /// </summary>
        private void ResetCurrent_Click(object sender, EventArgs e)
        {
            objcurrentPlotter.ResetPLotter();
            objcurrentPlotter.SetYAxisRange(-2, 100);
        }
        /// <summary>
        /// Placeholder to initialize variables
        /// </summary>
        private void InitMembers()
        {
            // Clears the cached chip ID string and starts paging from page 0.
            m_strChipId = "";
            PageNo = 0;
        }
        /// <summary>
        /// Function to initialize form
        /// </summary>
        private void InitUserInterface()
        {
            InitializeComponent();
            InitXmlConfiguration();
            InitViewManager(dockingManager1, false);
            UserCtrlMagPlotter.MagInterrupt.Visible = false;
        }
        /// <summary>
        /// To display and select protocol configuration for the board used
        /// </summary>
        public void SensorInterface()
        {
            InterfaceSelection = new InterfaceSelection(this, _objSensor);
            InterfaceSelection.ShowDialog();
            // Joining the current thread with a timeout blocks the UI thread for about 500 ms
            // before Apply is checked.
            Thread.CurrentThread.Join(500);
            if (InterfaceSelection.Apply)
            {
                Cursor = Cursors.WaitCursor;
                FindRAMPatchFilesAndDownload();
                ChangeIntNameInPlotterAndPanels();
                if (CurrentSensorType == SensorType.BMI260)
                {
                    PlotterReset();
                    SensorObject.ObjBmiAsic._bmy4xyMMP.FirstTimeUpdate = true;
                    SensorObject.ObjBmiAsic._bmy4xyShadowMMP.FirstTimeUpdate = true;
                    ReadImage_BMI260();
                    // The OIS data source is made unavailable when the chip ID at register 0x00 is
                    // 39 or 160 and the image is either TalvaVan or the C4 revision.
                    if (((SensorObject.ObjBmiAsic._bmy4xyMMP[0x00] == 39) || (SensorObject.ObjBmiAsic._bmy4xyMMP[0x00] == 160))
                     && ((IsTalvaVanImage) || (SensorObject.ObjBmiAsic._bmy4xyMMP[0x01] == RevIdforBMI263C4Sample)))
                    {
                        rdBtnOISData.Enabled = false;
                    }
                    // Register 0x7D is read before the write below. Over I2C with the BMI263
                    // variant, ExtraBytesforI2CSingleRegister bytes are read instead of 1.
                    if (((Asic)SensorObject.ObjBmiAsic).SelectedSensorInterface == ESensorInterface.I2C)
                    {
                        if (Bmi2xyVariant == BMI2xyVariants.BMI263)
                        {
                            ((BmiAsic)SensorObject.ObjBmiAsic).ReadBytes(0x7D, ExtraBytesforI2CSingleRegister, (byte)ReadRequestType.General, (byte)Interfaces.Primary);
                        }
                        else
                        {
                            ((BmiAsic)SensorObject.ObjBmiAsic).ReadBytes(0x7D, 1, (byte)ReadRequestType.General, (byte)Interfaces.Primary);
                        }
                    }
                    else
                    {
                        ((BmiAsic)SensorObject.ObjBmiAsic).ReadBytes(0x7D, 1, (byte)ReadRequestType.General, (byte)Interfaces.Primary);
                    }
                    ((Asic)SensorObject.ObjBmiAsic).Write(0x7D, 4, EWriteRespone.WithoutResponse);
                    // The value 4 was sent to 0x7D without waiting for a reply, so this 100 ms
                    // pause gives the device time before FirstTimeUpdate is cleared on both memory
                    // maps.
                    Thread.CurrentThread.Join(100);
                    SensorObject.ObjBmiAsic._bmy4xyMMP.FirstTimeUpdate = false;
                    SensorObject.ObjBmiAsic._bmy4xyShadowMMP.FirstTimeUpdate = false;
                    // BMI290 waits another 200 ms and then enables the accelerometer and gyroscope
                    // and its HoDma-supported configurations.
                    if (SensorName == "BMI290")
                    {
                        Thread.CurrentThread.Join(200);
                        EnableAccelGyroSensor();
                        EnableHoDmaSupportedConfigurations();
                    }
                }
                else
                {
                    // Sensor types other than BMI260 read the full image from address 0x00 and
                    // then wait 1000 ms before the same write to 0x7D.
                    PlotterReset();
                    SensorObject.ObjBmiAsic._bmy4xyMMP.FirstTimeUpdate = true;
                    SensorObject.ObjBmiAsic._bmy4xyShadowMMP.FirstTimeUpdate = true;
                    ((Asic)SensorObject.ObjBmiAsic).ReadImage(0x00);
                    Thread.CurrentThread.Join(1000);
                    ((Asic)SensorObject.ObjBmiAsic).Write(0x7D, 4, EWriteRespone.WithoutResponse);
                    Thread.CurrentThread.Join(100);
                    SensorObject.ObjBmiAsic._bmy4xyMMP.FirstTimeUpdate = false;
                    SensorObject.ObjBmiAsic._bmy4xyShadowMMP.FirstTimeUpdate = false;
                }
                Cursor = Cursors.Default;
            }
            InterfaceSelection.Apply = false;
        }
        /// <summary>
        /// To trigger the self-test of BMA accelerometer
        /// </summary>
        private void BtnTriggerSelfTest_Click(object sender, EventArgs e)
        {
            // _isSelfTest is true only while the self-test runs. BMy42AccelSelfTest catches
            // exceptions inside its try block, so the flag is cleared afterwards on failure as
            // well.
            _isSelfTest = true;
            if (CurrentSensorType == SensorType.BMA4xy)
            {
                // Passing true selects the 4g range and the resolution taken from the
                // configuration entry. Other types use 8g and a fixed 16-bit resolution.
                BMy42AccelSelfTest(true);
            }
            else
            {
                BMy42AccelSelfTest();
            }
            _isSelfTest = false;
        }
        /// <summary>
        /// Gets the axis-wise differential thresholds for the self-test data
        /// </summary>
        /// <param name="resolution">resolution value</param>
        /// <param name="xAxisDiffernce">To hold the value of x-axis threshold for the self-test data</param>
        /// <param name="yAxisDiffernce">To hold the value of y-axis threshold for the self-test data</param>
        /// <param name="zAxisDiffernce">To hold the value of z-axis threshold for the self-test data</param>
        /// <returns>Returns self-test factor value</returns>
        private double FindSelfTestThresholdAndFactor(int resolution, ref short xAxisDiffernce, ref short yAxisDiffernce, ref short zAxisDiffernce)
        {
            double selfTestThresholdFactor = 0;
            switch (resolution)
            {
                case (int)ResolutionValue.SixteenBit:
                    selfTestThresholdFactor = 0.248;
                    break;
                case (int)ResolutionValue.TwelveBit:
                    selfTestThresholdFactor = 3.93;
                    break;
            }
            // BMA45 is checked before BMA42. Example: a BMA42 name on SID 90 with twelve-bit
            // resolution returns 3.93 with all three limits at 1800, while the same name on
            // another SID gets X 400, Y 800 and Z 400.
            if (SensorName.Contains("BMA45"))
            {
                xAxisDiffernce = 1800;
                yAxisDiffernce = 1800;
                zAxisDiffernce = 1800;
            }
            else if (SensorName.Contains("BMA42"))
            {
                if (CBoard.SID == 58 || CBoard.SID == 90 || CBoard.SID == 122 || CBoard.SID == 337)
                {
                    xAxisDiffernce = 1800;
                    yAxisDiffernce = 1800;
                    zAxisDiffernce = 1800;
                }
                else
                {
                    xAxisDiffernce = 400;
                    yAxisDiffernce = 800;
                    zAxisDiffernce = 400;
                }
            }
            return selfTestThresholdFactor;
        }
        /// <summary>
        /// Compare the Self Test Data with over all threshold
        /// </summary>
        /// <param name="bma4xy">Flag for BMA4xy sensors</param>
        private void BMy42AccelSelfTest(bool bma4xy = false)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                ReadType = ReadRequestType.SelfTest;
                short xAxisDiffernce = default, yAxisDiffernce = default, zAxisDiffernce = default;
                // These three overall-limit lists are used only by the DoSelfTest overload for
                // non-BMA4xy sensor types.
                List<short> overallThreshold_Positive = new List<short> { 10200, 1800 };
                List<short> overallThreshold_Negative = new List<short> { -1800, -10200 };
                List<short> overallThreshold = new List<short> { 10200, 800 };
                double selfTestThresholdFactor = 0;
                _selfTest.lblXAxisStatus.Text = "Self Test X: ";
                _selfTest.lblYAxisStatus.Text = "Self Test Y: ";
                _selfTest.lblZAxisStatus.Text = "Self Test Z: ";
                _selfTest.lblNote.Text = string.Empty;
                // The trigger button stays disabled and grey until the test ends or the catch
                // block enables it again.
                _selfTest.btnTriggerSelfTest.Enabled = false;
                _selfTest.btnTriggerSelfTest.BackColor = SystemColors.ControlDark;
                _selfTest.btnTriggerSelfTest.ForeColor = Color.White;
                // A new UserControlSelfTest and new positive and negative data objects are created
                // on each run, so no samples are carried over from an earlier run.
                objSelfTest = new UserControlSelfTest();
                postiveAxisData = new accelData();
                negativeAxisData = new accelData();
                _objSensor.ObjBmiAsic._bmy4xyMMP.AccelEnable = true;
                Thread.CurrentThread.Join(500);
                if (bma4xy)
                {
                    _objSensor.ObjBmiAsic._bmy4xyMMP.AccelRange = (byte)AccelerationRange.Baseg4;
                }
                else
                {
                    _objSensor.ObjBmiAsic._bmy4xyMMP.AccelRange = (byte)AccelerationRange.Baseg8;
                }
                Thread.CurrentThread.Join(500);
                _objSensor.ObjBmiAsic._bmy4xyMMP.AccelODR = (byte)OutputDataRates.Hz400;
                Thread.CurrentThread.Join(500);
                // Self-test amplitude is 0 for BMA45 names, the listed board SIDs or the BMI260
                // type, and 1 for other BMA42 names. Any other case leaves the register as it was.
                if (SensorName.Contains("BMA45") || CBoard.SID == 58 || CBoard.SID == 90 || CBoard.SID == 122 || CBoard.SID == 337 || CurrentSensorType == SensorType.BMI260)
                {
                    _objSensor.ObjBmiAsic._bmy4xyMMP.AccSelfTestAmp = 0x00;
                }
                else if (SensorName.Contains("BMA42"))
                {
                    _objSensor.ObjBmiAsic._bmy4xyMMP.AccSelfTestAmp = 0x01;
                }
                Thread.CurrentThread.Join(500);
                _objSensor.ObjBmiAsic._bmy4xyMMP.PerformanceMode = (byte)BmiPowerMode.High_Performance;
                Thread.CurrentThread.Join(500);
                Cursor = Cursors.WaitCursor;
                // Two captures, with true and then false, come before the comparison of
                // postiveAxisData and negativeAxisData. The wait cursor stays on during both.
                GetDataFromSensor(true);
                GetDataFromSensor(false);
                Cursor = Cursors.Default;
                // The threshold entry is looked up by the chip ID read from register 0x00 and then
                // by SensorName.
                string[] selfTestThresholds = BMISensorConfig.GetConfiguredBmiData().ChipIdsAndRAMPatches[_objSensor.ObjBmiAsic._bmy4xyMMP[0x00]][SensorName];
                if (selfTestThresholds != null)
                {
                    int resolution = default;
                    // The factor and limits are computed only when the entry has more than two
                    // strings. Otherwise the factor stays 0 and the per-axis limits stay 0.
                    if (selfTestThresholds.Count() > 2)
                    {
                        if (bma4xy)
                        {
                            // The third string is parsed as hexadecimal, so the text "10" gives 16
                            // before it is matched against the resolution cases.
                            resolution = Convert.ToInt32(selfTestThresholds[2], 16);
                        }
                        else
                        {
                            resolution = (int)ResolutionValue.SixteenBit;
                        }
                        selfTestThresholdFactor = FindSelfTestThresholdAndFactor(resolution, ref xAxisDiffernce, ref yAxisDiffernce, ref zAxisDiffernce);
                    }
                }
                // The same fixed value of 10 is passed to both DoSelfTest overloads.
                byte percentage = 10;
                List<string> testStatus;
                // BMA4xy types are judged against per-axis difference limits, and other types
                // against the overall positive, negative and combined lists.
                if (CurrentSensorType == SensorType.BMA4xy)
                {
                    testStatus = objSelfTest.DoSelfTest(postiveAxisData, negativeAxisData, percentage, xAxisDiffernce, yAxisDiffernce, zAxisDiffernce, selfTestThresholdFactor);
                }
                else
                {
                    testStatus = objSelfTest.DoSelfTest(postiveAxisData, negativeAxisData, percentage, overallThreshold_Positive, overallThreshold_Negative, overallThreshold, selfTestThresholdFactor);
                }
                // The first three status strings returned are taken as the X, Y and Z results.
                _selfTest.lblXAxisStatus.Text = testStatus[0];
                _selfTest.lblYAxisStatus.Text = testStatus[1];
                _selfTest.lblZAxisStatus.Text = testStatus[2];
                Thread.CurrentThread.Join(100);
                // The self-test is switched off after the result is shown, and the button is
                // enabled again; after an exception the catch below enables it.
                _objSensor.ObjBmiAsic._bmy4xyMMP.AccSelfTestEn = 0x00;
                Thread.CurrentThread.Join(500);
                _selfTest.lblNote.Text = Properties.Resources.selfTestWarning.ToString();
                _selfTest.btnTriggerSelfTest.Enabled = true;
                _selfTest.btnTriggerSelfTest.BackColor = Color.FromArgb(0, 59, 106);
                _selfTest.btnTriggerSelfTest.ForeColor = Color.White;
            }
            catch (Exception exception)
            {
                // Logs the full exception, restores the cursor and enables the trigger button
                // again before telling the user the self-test failed.
                BSTTraceLog.WriteLineIf(BSTTraceLog.Sm_TraceLevelSwitch.TraceInfo, "Error while executing accel self-test\n" + exception.ToString());
                Cursor = Cursors.Default;
                _selfTest.btnTriggerSelfTest.Enabled = true;
                _selfTest.btnTriggerSelfTest.BackColor = Color.FromArgb(0, 59, 106);
                MessageBox.Show("Error while executing accel self-test.", "Development Desktop", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// This function is used to perform sensor specific initialization task
        /// , when GUI is about to display
        /// </summary>
        /// <param name="sender">Sender value</param>
        /// <param name="e">Eventargs</param>
        private void BMY42_Load(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            // Turns off the Windows Forms check that would otherwise raise an exception when
            // controls are touched from other threads, such as the protocol event handlers
            // subscribed below.
            Control.CheckForIllegalCrossThreadCalls = false;
            try
            {
                ((XMLConfigLib.ReadConfiguredData)BMISensorConfig).PopulateUIConfiguration(dockingManager1, panelsToolStripMenuItem);
            }
            catch (Exception exception)
            {
                BSTTraceLog.WriteLineIf(BSTTraceLog.Sm_TraceLevelSwitch.TraceInfo, "Exception in populating UI from xml\n" + exception.Message);
                MessageBox.Show("Invalid sensor configuration file. Please reinstall the application and try again.", "Development Desktop", MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Without a valid UI layout from the configuration file the view cannot be built,
                // so the process exits after the message.
                Environment.Exit(0);
            }
            MdiParent = (Syncfusion.Windows.Forms.Office2007Form)(object)NextGenHost;
            Dock = DockStyle.Fill;
            Host.DisableLoadAndSaveSettingsMenuItems(false);
            Protocol.ReadWriteFullResponseEvent += Protocol_MemoryMapUpdate;
            Protocol.Controlsupdate += Protocol_Controlsupdate;
            CAALX31MMP.ASICPropertyUpdateEvent += CAALX31MMP_ASICPropertyUpdateEvent;
            CAALX31MMP.BinaryViewUpdateEvent += CAALX31MMP_BinaryViewUpdateEvent;
            // Export register visibility is read only when a configuration reader exists.
            if (BMISensorConfig != null)
            {
                ExportRegVisibility = BMISensorConfig.GetConfiguredBmiData().ExportRegVisibility;
            }
            // Controls, interface configuration and first communication are set up before any
            // register is read below.
            InitialiseControls();
            ConfigSensorInterface();
            InitialSensorCommunication();
            if (CurrentSensorType == SensorType.BMA4xy)
            {
                HideControlsForBMA4xy();
                EnableControlsForBMA4xy();
            }
            else
            {
                HideConrtolsForBMI2xy();
            }
            EnableRAMPatchMenuItem();
            // SPI connections get a multi-IO configuration of 512 and 512 for the board's target
            // slot before the first reads.
            if (((Asic)SensorObject.ObjBmiAsic).SelectedSensorInterface == ESensorInterface.SPI)
            {
                Protocol.Set.MultiIOConfiguration(512, 512, 0, (CommandHeaderType)CBoard.TargetSlot);
            }
            tabControlGeneralSettings.TabPages.RemoveAt(1);
            _binaryView = new BinaryView(this);
            _registerAccess = new RegisterAccess(this);
            // ReadType is set to general settings, and then three bytes are read from 0x00 and
            // from 0x7C on the primary interface.
            ReadType = ReadRequestType.GeneralSettings;
            ((BmiAsic)_objSensor.ObjBmiAsic).ReadBytes(0x00, 3, (byte)ReadRequestType.General, (byte)Interfaces.Primary);
            ((BmiAsic)_objSensor.ObjBmiAsic).ReadBytes(0x7C, 3, (byte)ReadRequestType.General, (byte)Interfaces.Primary);
            // For BMA4xy, 2 is written to 0x7C and the self-test menu is shown and enabled.
            if (CurrentSensorType == SensorType.BMA4xy)
            {
                ((Asic)_objSensor.ObjBmiAsic).Write(0x7C, 2);
                selfTestToolStripMenuItem.Visible = true;
                selfTestToolStripMenuItem.Enabled = true;
            }
            _objSensor.SensorInit();
            Cursor = Cursors.WaitCursor;
            GetMinMaxRegAddressValue();
            SetDefaultViewAlignment();
            // Power details are set up only for the four listed WiBoard types.
            if (CBoard.BoardType == CBoard.EBoardtype.WiBoardAndroid || CBoard.BoardType == CBoard.EBoardtype.WiBoardV2 || CBoard.BoardType == CBoard.EBoardtype.WiBoardV3 || CBoard.BoardType == CBoard.EBoardtype.WiBoard2V2)
            {
                SetBoardPowerDetails();
            }
            _firmwareUpdateForm = new FirmwareUpdate(this);
            // WiBoardV2 and V3 read register 0x00 once more after the firmware form is created.
            if (CBoard.BoardType == CBoard.EBoardtype.WiBoardV2 || CBoard.BoardType == CBoard.EBoardtype.WiBoardV3)
            {
                ((BmiAsic)_objSensor.ObjBmiAsic).ReadBytes(0x00, 1, (byte)ReadRequestType.General, (byte)Interfaces.Primary);
            }
            ObjCRT = new CRT(this);
            Thread.CurrentThread.Join(500);
            // Cancellation is enabled and Bgw_DoWork is attached before RunWorkerAsync, because
            // work starts as soon as that call is made.
            bg.WorkerSupportsCancellation = true;
            Cursor = Cursors.WaitCursor;
            Host.DisableLoadAndSaveSettingsMenuItems(false);
            Host.LoadSaveRequired(false);
            bg.DoWork += Bgw_DoWork;
            bg.RunWorkerAsync();
            bTransmit = true;
            // The data-validation panel starts hidden, and the validator shows or hides it later
            // through HandleDataValidationUIDisplay.
            DataValidator.Instance.HandleDataValidatorUIDisplay = HandleDataValidationUIDisplay;
            _sensorTimeLogger = new SensorTimeLogger(this);
            dataValidationUI.Hide();
            // After a VDD/VDDIO reset, the utility calls back into this view to reapply the
            // general settings.
            Utility.PerformInitializeAfterVddvddioReset = ResetSensorAfterVddVddioUpdate;
        }
        /// <summary>
        /// Runs the general-settings reset handler with null sender and arguments, as if the reset
        /// button had been clicked.
        /// </summary>
        private void ResetSensorAfterVddVddioUpdate()
        {
            btnResetGenSettings_Click(null, null);
        }
        /// <summary>
        /// Display callback registered with DataValidator in BMY42_Load. true shows the validation
        /// panel and false hides it.
        /// </summary>
        private void HandleDataValidationUIDisplay(bool enable)
        {
            if (enable)
            {
                dataValidationUI.Show();
            }
            else
            {
                dataValidationUI.Hide();
            }
        }
        /// <summary>
        /// This function is used to Get RAM Versions Enum Values from the chip-id
        /// </summary>
        /// <param name="chipId">Chip Id</param>
        private void BMy42GetControlNamesforMultipleRAM(int chipId)
        {
            List<string> ram_values = new List<string>();
            if (_bmy42VariantsWithMultipleRAM != null && _bmy42VariantsWithMultipleRAM.ContainsKey(chipId))
            {
                ram_values = _bmy42VariantsWithMultipleRAM[chipId];
            }
            // With three or more names, the first three buttons are labelled. Chip IDs 36 and 42
            // in register 0x00 also label a fourth, and 39 labels a fourth and fifth. Example:
            // chip 39 with five names fills rdbSelection1 through rdbselection5.
            if (_bmy42VariantsWithMultipleRAM != null && ram_values.Count > 2) // three ram versions are available for the chipid read.
            {
                rdbSelection1.Text = _bmy42VariantsWithMultipleRAM[chipId][0];
                rdbSelection2.Text = _bmy42VariantsWithMultipleRAM[chipId][1];
                rdbSelection3.Text = _bmy42VariantsWithMultipleRAM[chipId][2];
                if (SensorObject.ObjBmiAsic._bmy4xyMMP[0x00] == 36 || SensorObject.ObjBmiAsic._bmy4xyMMP[0x00] == 42)
                {
                    rdbSelection4.Text = _bmy42VariantsWithMultipleRAM[chipId][3];
                }
                else if (SensorObject.ObjBmiAsic._bmy4xyMMP[0x00] == 39) // Five ram versions are there for BMI323
                {
                    rdbSelection4.Text = _bmy42VariantsWithMultipleRAM[chipId][3];
                    rdbselection5.Text = _bmy42VariantsWithMultipleRAM[chipId][4];
                }
            }
            else if (_bmy42VariantsWithMultipleRAM != null && ram_values.Count == 2) // two ram versions are available for the chipid read.
            {
                rdbSelection1.Text = _bmy42VariantsWithMultipleRAM[chipId][0];
                rdbSelection2.Text = _bmy42VariantsWithMultipleRAM[chipId][1];
            }
        }
        /// <summary>
        /// To fill the ODR in the combo box
        /// </summary>
        private void BMy42_Shown(object sender, EventArgs e)
        {
            AddAccelODRItems();
            AddMagODR();
            Thread.CurrentThread.Join(100);
            ((BmiAsic)_objSensor.ObjBmiAsic).ReadBytes(0x00, 3, (byte)ReadRequestType.General, (byte)Interfaces.Primary);
            Thread.CurrentThread.Join(100);
            ReadEntireMemory();
            Cursor = Cursors.WaitCursor;
            Thread.CurrentThread.Join(200);
            Cursor = Cursors.WaitCursor;
            _ramUpdateAfterUILoad = true;
            // For BMI260 types, _ramFilePath is chosen from the chip ID at 0x00 and the revision
            // at 0x01. Each folder is under the application startup path in BMIConfigurationFiles.
            if (CurrentSensorType == SensorType.BMI260)
            {
                // For chip ID 160 the revision is compared with the C3 ID, the C4 ID and 0 in
                // turn. An unsupported C2 or C3 sample shows a message and asks the host to unload
                // the UI.
                if (SensorObject.ObjBmiAsic._bmy4xyMMP[0x00] == 160)
                {
                    //Samples C2, C3 and C4 are supported
                    if (SensorObject.ObjBmiAsic._bmy4xyMMP[0x01] == RevIdforBMI263C3Sample)
                    {
                        //Sample C3 is supported
                        if (BMISensorConfig.GetConfiguredBmiData().BMI263C3Support)
                        {
                            _ramFilePath = Application.StartupPath + "\\BMIConfigurationFiles\\C3\\";
                            crtToolStripMenuItem1.Visible = true;
                            crtToolStripMenuItem1.Enabled = true;
                        }
                        else
                        {
                            MessageBox.Show("The current version of Development Desktop does not support the  C2 and C3 sample of BMI263.", "Development Desktop", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            Host.DataFromDll("UnloadUI", false);
                        }
                    }
                    if (SensorObject.ObjBmiAsic._bmy4xyMMP[0x01] == RevIdforBMI263C4Sample)
                    {
                        //Sample C4 is supported
                        _ramFilePath = Application.StartupPath + "\\BMIConfigurationFiles\\C4\\";
                        crtToolStripMenuItem1.Visible = true;
                        crtToolStripMenuItem1.Enabled = true;
                    }
                    if (SensorObject.ObjBmiAsic._bmy4xyMMP[0x01] == 0)
                    {
                        //Sample C2 is supported
                        if (BMISensorConfig.GetConfiguredBmiData().BMI263C2Support)
                        {
                            _ramFilePath = Application.StartupPath + "\\BMIConfigurationFiles\\C2\\";
                            IsTalvaVanImage = true;
                            if (BMISensorConfig.GetConfiguredBmiData().NVMProgrammingVisibility)
                            {
                                nvmProgramToolStripMenuItem1.Visible = true;
                                nvmProgramToolStripMenuItem1.Enabled = true;
                            }
                        }
                        else
                        {
                            MessageBox.Show("The current version of Development Desktop does not support the  C2 and C3 sample of BMI263.", "Development Desktop", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            Host.DataFromDll("UnloadUI", false);
                        }
                    }
                }
                else
                {
                    // For other chip IDs, bit 5 of register 0x01 selects the C2 folder with the
                    // CRT menu, and bit 4 selects C1 with CRT and NVM hidden. Example: 0x30 has
                    // both bits set, so the bit 5 test wins and C2 is used. With neither bit set,
                    // the path is left unchanged.
                    if (((SensorObject.ObjBmiAsic._bmy4xyMMP[0x01] & 0x20) >> 5) == 1)
                    {
                        _ramFilePath = Application.StartupPath + "\\BMIConfigurationFiles\\C2\\";
                        crtToolStripMenuItem1.Visible = true;
                        crtToolStripMenuItem1.Enabled = true;
                        if (BMISensorConfig.GetConfiguredBmiData().NVMProgrammingVisibility)
                        {
                            nvmProgramToolStripMenuItem1.Visible = true;
                            nvmProgramToolStripMenuItem1.Enabled = true;
                        }
                    }
                    else if (((SensorObject.ObjBmiAsic._bmy4xyMMP[0x01] & 0x10) >> 4) == 1)
                    {
                        //Production Sample C1
                        _ramFilePath = Application.StartupPath + "\\BMIConfigurationFiles\\C1\\";
                        crtToolStripMenuItem1.Visible = false;
                        crtToolStripMenuItem1.Enabled = false;
                        nvmProgramToolStripMenuItem1.Visible = false;
                        nvmProgramToolStripMenuItem1.Enabled = false;
                    }
                }
                // The chip ID read from register 0x00 is passed in, so the fourth and fifth label
                // checks in that method agree with the dictionary key.
                BMy42GetControlNamesforMultipleRAM(SensorObject.ObjBmiAsic._bmy4xyMMP[0x00]);
            }
            // Only when the sample and its support files pass the check are the calibration popup,
            // BMA4xy configuration selection and LoadConfiguration run.
            if (CheckBMy42SampleVersionAndSupportFiles())
            {
                if (!BaseUtilityManager.Instance.IsCalibrationDone)
                {
                    // A completed BMI290 calibration stops Shown here (the host loads the view
                    // again) and skips the rest, including resetting _ramUpdateAfterUILoad.
                    bool bmi290CalibrationStatus = ShowBmi290CalibrationPopup();
                    if (!bmi290CalibrationStatus)
                    {
                        return;
                    }
                }
                ShowBma4xyConfigurationSelection();
                LoadConfiguration();
            }
            // BMI2xy configuration selection runs whether or not that check passed, and the
            // RAM-update flag is cleared after it.
            ShowBmi2xyConfigurationSelection();
            _ramUpdateAfterUILoad = false;
            // The gyro cross-sense evaluation button appears only when the configuration enables
            // it and the type is BMI260.
            if (BMISensorConfig.GetConfiguredBmiData().GyroCrossSenseEvaluationVisibility && CurrentSensorType == SensorType.BMI260)
            {
                btnStartEvaluation.Visible = true;
            }
            AlignGeneralSettings();
            UpdateUiForBmi290();
            // BMI290 gets its HoDma-supported configurations enabled again after the UI updates.
            if (SensorName == "BMI290")
            {
                EnableHoDmaSupportedConfigurations();
                Cursor = Cursors.WaitCursor;
            }
        }
        #endregion
    }     
}
