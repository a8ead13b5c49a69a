/*
 * Event handlers for a sensor evaluation form. They switch sensor features on and off, reflash the
 * RAM image, power-cycle the board and export register and noise data to a datalog. Most hardware
 * steps follow one pattern: set FirstTimeUpdate on both register maps, read the image, write 0x04
 * to 0x7D, read back, clear the flags. Fixed Thread.Join or Sleep waits separate the steps and
 * block the calling UI thread. The export path builds a new ExportRegister, then runs
 * GetSensorSettings and SaveRegisterValues. That captures register pages on the current interface,
 * switches interface, captures again, streams accelerometer data, and closes the datalog before
 * switching back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Threading;
using System.Drawing.Imaging;
using BSTAsics;
using BSTMVDLLInterface;
using BSTUtil;
using BSTSensors;
using BSTBoard;
using XMLConfigLib;
using BSTCommunication;
using SensorSerializerManager;
using BSTUserControlLib;
using BSTProtocol;
using Syncfusion.Windows.Forms.Tools;
using System.Media;
using BaseMasterView;

namespace BMy42
{
    public partial class BMy42 : BaseSensorView, IMVDLLPlugin
    {
        /// <summary>
        /// The enable flag only sets the visibility and enabled state of menu items. Flashing,
        /// reads, writes and plotter resets run whatever its value. Sensor types other than BMI260
        /// and BMA4xy only get the cursor change, the gyro uncheck and _ramUpdate set.
        /// </summary>
        private void EnableMenusControlsAndFlashRAMImage(bool enable)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // Setting Checked to false raises the gyro checkbox's CheckedChanged event only if the
            // box was checked.
            chkGyroEnable.Checked = false;
            _ramUpdate = true;

            if (CurrentSensorType == SensorType.BMI260)
            {
                // The NVM program item is touched only when the configured BMI data allows it;
                // otherwise it keeps its current state while the CRT item still follows enable.
                if (BMISensorConfig.GetConfiguredBmiData().NVMProgrammingVisibility)
                {
                    nvmProgramToolStripMenuItem1.Visible = enable;
                    nvmProgramToolStripMenuItem1.Enabled = enable;
                }
                crtToolStripMenuItem1.Visible = enable;
                crtToolStripMenuItem1.Enabled = enable;

                // Order matters: the image is read before flashing, and the plotters are reset
                // only after the flash and its waits.
                ReadImage_BMI260();
                Thread.Sleep(500);
                FlashRamImage();
                Thread.CurrentThread.Join(1000);
                Thread.CurrentThread.Join(500);
                PlotterReset();

                // FirstTimeUpdate stays true on both the main and shadow maps across the write and
                // read-back below. It is cleared only after the 10-second wait. btnPOReset_Click
                // and the BMA4xy branch use the same bracket.
                this.SensorObject.ObjBmiAsic._bmy4xyMMP.FirstTimeUpdate = true;
                this.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.FirstTimeUpdate = true;
                Thread.CurrentThread.Join(100);
                // This write uses the overload without an EWriteRespone argument, unlike the
                // BMA4xy branch and btnPOReset_Click, which pass WithoutResponse.
                this._objSensor.ObjBmiAsic.Write((byte)0x7D, (byte)0x04);
                Thread.CurrentThread.Join(300);

                this._objSensor.ObjBmiAsic.ReadBytes((byte)0x7D, (byte)1, (byte)0, (byte)1);

                // Blocks the calling thread for 10 seconds, so the form does not respond during
                // this time.
                Thread.CurrentThread.Join(10000);
                this._objSensor.ObjBmiAsic._bmy4xyMMP.FirstTimeUpdate = false;
                this._objSensor.ObjBmiAsic._bmy4xyShadowMMP.FirstTimeUpdate = false;
                // The six plotters are reset a second time after the flags are cleared. The BMA4xy
                // branch resets only the accel and mag plotters.
                AccelPlotter.ResetPLotter();
                GyroPlotter.ResetPlotter();
                MagPlotter.ResetPLotter();
                ImuHeadOrienPlotter.ResetPlotter();
                ImuFusionAlgoPlotter.ResetPlotter();
                UserCtrlInterruptsPlotter.ResetPLotter();

                // On I2C the BMI263 variant reads 0x7D with ExtraBytesforI2CSingleRegister as the
                // byte count; other variants read one byte. Any other interface first reads 0x00,
                // then reads 0x7D three times with 100 ms gaps.
                if (SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.I2C)
                {
                    if(Bmi2xyVariant == BMI2xyVariants.BMI263)
                    {
                        SensorObject.ObjBmiAsic.ReadBytes((byte)0x7D, ExtraBytesforI2CSingleRegister, (byte)0, (byte)1);
                    }
                    else
                    {
                        SensorObject.ObjBmiAsic.ReadBytes((byte)0x7D, (byte)1, (byte)0, (byte)1);
                    }
                }
                else
                {
                    ReadType = ReadRequestType.RegisterAccess;
                    this._objSensor.ObjBmiAsic.ReadBytes((byte)0x00, (byte)1, (byte)0, (byte)1);
                    this._objSensor.ObjBmiAsic.ReadBytes((byte)0x7D, (byte)1, (byte)0, (byte)1);
                    Thread.CurrentThread.Join(100);
                    this._objSensor.ObjBmiAsic.ReadBytes((byte)0x7D, (byte)1, (byte)0, (byte)1);
                    Thread.CurrentThread.Join(100);
                    this._objSensor.ObjBmiAsic.ReadBytes((byte)0x7D, (byte)1, (byte)0, (byte)1);
                }
                // The OIS data radio button is disabled only in the BMI260 branch; the BMA4xy
                // branch leaves it unchanged.
                rdBtnOISData.Enabled = false;
            }


            else if (CurrentSensorType == SensorType.BMA4xy)
            {

                // Byte 0 of the cached register image is compared with 0x16. Only on a match is
                // the self-test menu item set from enable and any open self-test window closed.
                if (this._objSensor.ObjBmiAsic._bmy4xyMMP[(byte)0] == 0x16)
                {
                    selfTestToolStripMenuItem.Enabled = enable;
                    selfTestToolStripMenuItem.Visible = enable;
                    if (_selfTest != null)
                    {
                        _selfTest.Close();
                    }
                }

                FlashRamImage();
                Thread.CurrentThread.Join(1000);
                PlotterReset();
                this.SensorObject.ObjBmiAsic._bmy4xyMMP.FirstTimeUpdate = true;
                this.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.FirstTimeUpdate = true;
                // Unlike the BMI260 branch, the image is read after the flags are set, rather than
                // before flashing.
                this.SensorObject.ObjBmiAsic.ReadImage((byte)0);
                Thread.CurrentThread.Join(1500);
                this.SensorObject.ObjBmiAsic.Write((byte)0x7D, (byte)0x04, EWriteRespone.WithoutResponse);
                Thread.CurrentThread.Join(100);
                this.SensorObject.ObjBmiAsic._bmy4xyMMP.FirstTimeUpdate = false;
                this.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.FirstTimeUpdate = false;
                AccelPlotter.ResetPLotter();
                MagPlotter.ResetPLotter();
            }

            this.Cursor = System.Windows.Forms.Cursors.Default;
        }


        /// <summary>
        /// With the custom option checked, the user types the mag rate. Otherwise the box is locked
        /// and filled from the ODR code of the selected combo item, capped at _maxSamplingRateMag.
        /// Example: if the code maps to 400 and the cap is 200, the box shows 200. An unmapped code
        /// also shows the cap.
        /// </summary>
        private void radbtnCustomMagSamplingRate_CheckChanged(object sender, EventArgs e)
        {
            if (radbtnCustomMagSamplingRate.Checked)
            {
                txtMagSamplingRate.Enabled = true;
            }
            else
            {
                double odrValue = 0;
                txtMagSamplingRate.Enabled = false;
                // Items here are DictionaryEntry values, and SelectedIndex must point at an
                // existing item. Convert.ToByte throws for values outside 0–255.
                DictionaryEntry item = (DictionaryEntry)cmbMagODR.Items[cmbMagODR.SelectedIndex];
                byte magODRValue = Convert.ToByte(item.Value);
                if (_ODRSamplingRate.TryGetValue(magODRValue, out odrValue))
                {
                    txtMagSamplingRate.DoubleValue = odrValue > _maxSamplingRateMag ? _maxSamplingRateMag : odrValue; 
                    
                }
                else 
                {
                    txtMagSamplingRate.DoubleValue = _maxSamplingRateMag;    
                }
            }
        }

        /// <summary>
        /// Same scheme as the mag handler, using _ODRSamplingRate with the cap _maxSamplingRate.
        /// The items are KeyValuePair&lt;string, int&gt;, so the selected one is found by counting
        /// through the collection.
        /// </summary>
        private void rdbtnAcccustom_CheckChanged(object sender, EventArgs e)
        {
            if (rdbtnAcccustom.Checked)
            {
                txtAccelSamplingRate.Enabled = true;
            }
            else
            {
                double odrValue = 0;
                byte i = 0;
                txtAccelSamplingRate.Enabled = false;
                byte accODRValue = 0;
                // If SelectedIndex matches no position, for example -1, accODRValue stays 0 and
                // code 0 is looked up.
                foreach (KeyValuePair<string, int> items in cmbAccODR.Items)
                {
                    if (i == cmbAccODR.SelectedIndex)
                    {
                        accODRValue = Convert.ToByte(items.Value);
                        break;
                    }
                    i++;
                }
                if (_ODRSamplingRate.TryGetValue(accODRValue, out odrValue))
                {
                    txtAccelSamplingRate.DoubleValue = odrValue > _maxSamplingRate ? _maxSamplingRate : odrValue;
                }
                else 
                {
                    txtAccelSamplingRate.DoubleValue = _maxSamplingRate;
                }
            }
        }

        /// <summary>
        /// Same as the accel handler, but the lookup uses _gyroODRSamplingRate and the cap is
        /// _maxSamplingRateGyro. Example: a mapped 1600 with a cap of 800 shows 800.
        /// </summary>
        private void rdbtnGyroCustom_CheckChanged(object sender, EventArgs e)
        {
            if (rdbtnGyroCustom.Checked)
            {
                txtGyroSamplingRate.Enabled = true;
            }
            else
            {
                double odrValue = 0;
                byte i = 0;
                txtGyroSamplingRate.Enabled = false;
                byte gyroODRValue = 0;
                foreach (KeyValuePair<string, int> items in cmbGyroODR.Items)
                {
                    if (i == cmbGyroODR.SelectedIndex)
                    {
                        gyroODRValue = Convert.ToByte(items.Value);
                        break;
                    }
                    i++;
                }
                if (_gyroODRSamplingRate.TryGetValue(gyroODRValue, out odrValue))
                {
                    txtGyroSamplingRate.DoubleValue = odrValue > _maxSamplingRateGyro ? _maxSamplingRateGyro : odrValue;
                }
                else 
                {
                    txtGyroSamplingRate.DoubleValue = _maxSamplingRateGyro;
                }
            }
        }

        /// <summary>
        /// The checkbox state is always written to the register map. Checking closes the
        /// configuration form and disables its menu item. Unchecking re-enables the item only if a
        /// firmware update form exists with more than one config and its response is 0 or 1. If
        /// that form is missing or has one or no config, the item keeps its current state.
        /// </summary>
        private void chkAdvancePowerSaveMode_CheckedChanged(object sender, EventArgs e)
        {
            SensorObject.ObjBmiAsic._bmy4xyMMP.AdvancePowerSave = chkAdvancePowerSaveMode.Checked;
            if (chkAdvancePowerSaveMode.Checked)
            {
                CloseConfigForm();
                ConfigurationToolStripMenuItem.Enabled = false;
            }
            else
            {
                if(_firmwareUpdateForm != null && _firmwareUpdateForm.ConfigList != null && _firmwareUpdateForm.ConfigList.Count > 1)
                {
                    if (_firmwareUpdateForm.FirmwareUpdateResponse == 0 || _firmwareUpdateForm.FirmwareUpdateResponse == 1 )
                    {
                        ConfigurationToolStripMenuItem.Enabled = true;
                    }
                    else
                    {
                        ConfigurationToolStripMenuItem.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// ReadType is set before any map change, so the register access that follows is tagged
        /// accordingly. The hardware is written only while bTransmit is true. _magControlsVisible
        /// always follows the checkbox so the UI stays in sync even without a connection.
        /// </summary>
        private void chkMagEnable_CheckedChanged(object sender, EventArgs e)
        {
            ReadType = ReadRequestType.RegisterAccess;
            if (chkMagEnable.Checked)
            {
                if(bTransmit)
                    this._objSensor.ObjBmiAsic._bmy4xyMMP.MagEnable = true;
                _magControlsVisible = true;
                // Runs the one-time magnetometer initialisation. It only acts while
                // InitialiseMagSensor is true.
                CheckAndInitializeMagSensor();
            }
            else
            {
                if(bTransmit)
                    this._objSensor.ObjBmiAsic._bmy4xyMMP.MagEnable = false;
                _magControlsVisible = false;
            }
            EnableDisableDataExpContorls();
            MagControlsVisible();
        }

        /// <summary>
        /// Each data export checkbox is enabled to match its main sensor checkbox and is always
        /// cleared, so the user must pick sensors again. The two temperature boxes are the
        /// exception: they are enabled and pre-checked when gyro or temperature is on. Does nothing
        /// while the data export window is null.
        /// </summary>
        private void EnableDisableDataExpContorls()
        {
            if(_dataExport != null)
            {
                if (chkMagEnable.Checked)
                {
                    _dataExport.chkMag.Enabled = true;
                    _dataExport.chkMag.Checked = false;
                }
                else
                {
                    _dataExport.chkMag.Enabled = false;
                    _dataExport.chkMag.Checked = false;
                }

                if (chkAccelEnable.Checked)
                {
                    _dataExport.chkAccel.Enabled = true;
                    _dataExport.chkAccel.Checked = false;
                }
                else
                {
                    _dataExport.chkAccel.Enabled = false;
                    _dataExport.chkAccel.Checked = false;
                }

                if (chkGyroEnable.Checked)
                {
                    _dataExport.chkGyro.Enabled = true;
                    _dataExport.chkGyro.Checked = false;
                }
                else
                {
                    _dataExport.chkGyro.Enabled = false;
                    _dataExport.chkGyro.Checked = false;
                }

                if (chkGyroEnable.Checked || chkTempEnable.Checked)
                {
                    _dataExport.chkTempRaw.Enabled = true;
                    _dataExport.chkTempDegCelcius.Enabled = true;
                    _dataExport.chkTempRaw.Checked = true;
                    _dataExport.chkTempDegCelcius.Checked = true;
                }
                else
                {
                    _dataExport.chkTempRaw.Enabled = false;
                    _dataExport.chkTempDegCelcius.Enabled = false;
                    _dataExport.chkTempRaw.Checked = false;
                    _dataExport.chkTempDegCelcius.Checked = false;
                }
            }
        }

        private void MagControlsVisible()
        {
            // Does nothing before the form is loaded; the mag tab is re-inserted at index 1 only
            // if it is not already there, so repeated calls do not duplicate it. Posted, not
            // waited for: a board answer runs this while the UI thread may wait for later answers.
            if (_formLoaded)
            {
                if (_magControlsVisible)
                {
                    this.BeginInvoke(new Action(() =>
                    {
                        if (!tabControlGeneralSettings.TabPages.Contains(tabPageMagSettings))
                        {
                            tabControlGeneralSettings.TabPages.Insert(1, tabPageMagSettings);
                        }
                        magnetometerToolStripMenuItem.Enabled = true;
                    }));
                }
                else
                {
                    // Hiding also hides the mag plotter panel if it is docked and visible, and
                    // unchecks the menu item so it cannot show the plotter for a disabled
                    // magnetometer.
                    this.BeginInvoke(new Action(() =>
                    {
                        tabControlGeneralSettings.TabPages.Remove(tabPageMagSettings);
                        if (dockingManager1.GetDockVisibility(panMagPlotter))
                        {
                            dockingManager1.SetDockVisibility(panMagPlotter, false);                    
                        }
                        magnetometerToolStripMenuItem.Checked = false;
                        magnetometerToolStripMenuItem.Enabled = false;
                    }));
                }
            }
        }

        /// <summary>
        /// One-shot guard: once either initialiser has run, InitialiseMagSensor is cleared. Later
        /// mag enables skip initialisation until btnPOReset_Click or SaveRegisterValues set the
        /// flag back to true.
        /// </summary>
        private void CheckAndInitializeMagSensor()
        {
            if (InitialiseMagSensor)
            {
                this.Cursor = Cursors.WaitCursor;
                // AKMConnected chooses the AKM initialiser; otherwise the generic magnetometer
                // initialiser runs.
                if (AKMConnected)
                {
                    InitialiseAKMSensor();
                }
                else
                {
                    InitializeMagnetometerSensor();
                }
                InitialiseMagSensor = false;
            }
        }

        /// <summary>
        /// Like the mag handler, this writes AccelEnable to the map only while bTransmit is true.
        /// The export checkboxes are refreshed in both cases.
        /// </summary>
        private void chkAccelEnable_CheckedChanged(object sender, EventArgs e)
        {
            if (chkAccelEnable.Checked)
            {
                if(bTransmit)
                {
                    ReadType = ReadRequestType.RegisterAccess;
                    this._objSensor.ObjBmiAsic._bmy4xyMMP.AccelEnable = true;
                }
            }
            else
            {
                if(bTransmit)
                {
                    ReadType = ReadRequestType.RegisterAccess;
                    this._objSensor.ObjBmiAsic._bmy4xyMMP.AccelEnable = false;
                }
            }
            EnableDisableDataExpContorls();
        }

        /// <summary>
        /// Acts only when the box becomes checked while transmitting; unchecking does nothing here.
        /// _isPullupImage is true only for the pull-up flash. The normal RAM image is then flashed
        /// again and read. The box is disabled afterwards; only btnPOReset_Click re-enables it, and
        /// only outside the BMI260 path.
        /// </summary>
        private void chkPullUpEnable_CheckedChanged(object sender, EventArgs e)
        {
            if (chkPullUpEnable.Checked && bTransmit)
            {
                Cursor = System.Windows.Forms.Cursors.WaitCursor;
                _isPullupImage = true;
                this.FlashPullupImage(true);
                _isPullupImage = false;
                FlashRamImage();
                SensorObject.ObjBmiAsic.ReadImage((byte)0);
                chkPullUpEnable.Enabled = false;
                Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Power-cycles the board with the voltages it currently reports: both supplies off, wait
        /// 50 ms plus DelayForPowerDown, both supplies on with the same values, wait 1 s. The UI
        /// and sensor state are then rebuilt from scratch, and the RAM patch files are downloaded
        /// again before the image is re-read.
        /// </summary>
        private void btnPOReset_Click(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            ushort vddValue = CBoard.VDDValue;
            ushort vddioValue = CBoard.VDDIOValue;
            CBoard.SetVDDVDDIO(false, vddValue, false, vddioValue);
            System.Threading.Thread.CurrentThread.Join(50);
            BSTSensors.CSensorGeneralSettings.SetDelay(DelayForPowerDown);
            System.Threading.Thread.CurrentThread.Join(DelayForPowerDown);
            CBoard.SetVDDVDDIO(true, vddValue, true, vddioValue);
            System.Threading.Thread.CurrentThread.Join(1000);
            ConfigurationToolStripMenuItem.Enabled = false;
            CloseConfigForm();
            ClearAllFields();
            // Marks the magnetometer for initialisation again, because the power cycle reset the
            // sensor. The next mag enable will run CheckAndInitializeMagSensor's initialiser.
            InitialiseMagSensor = true;
            // These unchecks run the gyro and mag handlers. The mag handler also hides the mag tab
            // and panel.
            chkGyroEnable.Checked = false;
            chkMagEnable.Checked = false;
            FindRAMPatchFilesAndDownload();
            System.Threading.Thread.CurrentThread.Join(500);
            ChangeIntNameInPlotterAndPanels();
            System.Threading.Thread.CurrentThread.Join(1000);

            // BMI260 reuses the read-image and 0x7D sequence of
            // EnableMenusControlsAndFlashRAMImage, with shorter waits and no plotter reset after
            // the flags are cleared. On non-I2C interfaces only one read of 0x7D is made.
            if (CurrentSensorType == SensorType.BMI260)
            {
                PlotterReset();
                SensorObject.ObjBmiAsic._bmy4xyMMP.FirstTimeUpdate = true;
                SensorObject.ObjBmiAsic._bmy4xyShadowMMP.FirstTimeUpdate = true;
                ReadImage_BMI260();
                System.Threading.Thread.CurrentThread.Join(100);
                SensorObject.ObjBmiAsic.Write((byte)0x7D, (byte)0x04, EWriteRespone.WithoutResponse);
                System.Threading.Thread.CurrentThread.Join(100);
                SensorObject.ObjBmiAsic._bmy4xyMMP.FirstTimeUpdate = false;
                SensorObject.ObjBmiAsic._bmy4xyShadowMMP.FirstTimeUpdate = false;

                if (SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.I2C)
                {
                    if (Bmi2xyVariant == BMI2xyVariants.BMI263)
                    {
                        SensorObject.ObjBmiAsic.ReadBytes((byte)0x7D, ExtraBytesforI2CSingleRegister, (byte)0, (byte)1);
                    }
                    else
                    {
                        SensorObject.ObjBmiAsic.ReadBytes((byte)0x7D, (byte)1, (byte)0, (byte)1);
                    }
                }
                else
                {
                    SensorObject.ObjBmiAsic.ReadBytes((byte)0x7D, (byte)1, (byte)0, (byte)1);
                }
            }

            else
            {
                SensorObject.ObjBmiAsic._bmy4xyMMP.FirstTimeUpdate = true;
                SensorObject.ObjBmiAsic._bmy4xyShadowMMP.FirstTimeUpdate = true;
                SensorObject.ObjBmiAsic.ReadImage((byte)0);
                Thread.CurrentThread.Join(1000);
                SensorObject.ObjBmiAsic.Write((byte)0x7D, (byte)0x04, EWriteRespone.WithoutResponse);
                Thread.CurrentThread.Join(100);
                SensorObject.ObjBmiAsic._bmy4xyMMP.FirstTimeUpdate = false;
                SensorObject.ObjBmiAsic._bmy4xyShadowMMP.FirstTimeUpdate = false;
                // Re-arms the pull-up option after the power cycle, but only if it was used.
                if (chkPullUpEnable.Checked)
                {
                    chkPullUpEnable.Enabled = true;
                    chkPullUpEnable.Checked = false;
                }
            }

            // Only for the sensor named "BMI290", which is matched as an exact string. After a
            // further 200 ms, accel/gyro and the HoDma configurations are enabled again.
            if (base.SensorName == "BMI290")
            {
                System.Threading.Thread.CurrentThread.Join(200);
                EnableAccelGyroSensor();
                EnableHoDmaSupportedConfigurations();
            }
        }

        /// <summary>
        /// Clears only the six supply voltage, current and power fields; the other controls are
        /// untouched.
        /// </summary>
        private void ClearAllFields()
        {
            txtVddVoltage.Text = string.Empty;
            txtVDDCurrent.Text = string.Empty;
            txtVDDPower.Text = string.Empty;
            txtVDDIOVoltage.Text = string.Empty;
            txtVDDIOCurrent.Text = string.Empty;
            txtVDDIOPower.Text = string.Empty;
        }

        /// <summary>
        /// A new ExportRegister is created on each click, and nothing runs unless PrepareDatalog
        /// returns true. The current settings are saved to a temp file so they can be restored
        /// after each interface switch. Accel and mag are then forced on, with 500 ms for their
        /// handlers to reach the sensor.
        /// </summary>
        private void btnExportRegisters_Click(object sender, EventArgs e)
        {
            _objExportRegister = new ExportRegister();
            bool _state = _objExportRegister.PrepareDatalog();
            if (_state == true)
            {
                string _i2cFileName = "SensorSettingsBMI160";
                string partPath = Path.GetTempPath();
                string _filePath = GetFileName(partPath, _i2cFileName);
                SaveSensorSettings(_filePath);
                if (!chkAccelEnable.Checked)
                {
                    chkAccelEnable.Checked = true;
                    Thread.CurrentThread.Join(500);
                }
                if (!chkMagEnable.Checked)
                {
                    chkMagEnable.Checked = true;
                    Thread.CurrentThread.Join(500);
                }
                // Runs after the forced enables, so the logged header reports both sensors as
                // Enabled.
                GetSensorSettings();
                SaveRegisterValues(_filePath);

            }

        }

        /// <summary>
        /// Starts the cross-sensitivity evaluation thread. _gyroCrossSenseEvaluation must already
        /// exist.
        /// </summary>
        private void BtnStartEvaluation_Click(object sender, EventArgs e)
        {      
                _gyroCrossSenseEvaluation.StartThread(); 
        }


        /// <summary>
        /// Sequence: capture on the current interface, switch interface and reload the saved
        /// settings, initialise the magnetometer, capture again on the new interface, log both
        /// captures, and stream accelerometer noise. The datalog is closed inside
        /// GiveOffsetAndNoiseDataToLog, so all logging must happen before it. Finally the interface
        /// is switched back, settings are reloaded, and InitialiseMagSensor is set to true.
        /// </summary>
        private void SaveRegisterValues(string filePath)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            InitialiseMagSensor = false;
            GetAllSensorAndRegDatas();
            ShiftInterfaceAndLoadSettings(filePath);
            // The magnetometer is initialised directly on the new interface while
            // InitialiseMagSensor is still false after the switch. Export uses its own BMM
            // initialiser, followed by a 5-second wait.
            if (!InitialiseMagSensor)
            {
                this._objSensor.ObjBmiAsic._bmy4xyMMP.MagEnable = true;
                if (AKMConnected)
                {
                    InitialiseAKMSensor();
                }
                else
                {
                    InitialiseBMMSensorForExportRegisters();
                }
                System.Threading.Thread.CurrentThread.Join(5000);
            }
            if (!_accelEnabled)
            {
                chkAccelEnable.Checked = true;
                System.Threading.Thread.CurrentThread.Join(500);
            }
            // Cleared again so the second capture runs without the flag set by any handler during
            // the switch.
            InitialiseMagSensor = false;
            GetAllSensorAndRegDatas();
            GiveSensorAndRegDataToLog();
            GiveOffsetAndNoiseDataToLog();
            ShiftInterfaceAndLoadSettings(filePath);
            InitialiseMagSensor = true;
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Both interfaces' captures go into one log. Page 0 comes from the user page lists and
        /// Page 1 from the trim page lists, so both SPI and I2C lists must be filled before this
        /// runs.
        /// </summary>
        private void GiveSensorAndRegDataToLog()
        {
            if (AKMConnected)
            {
                _objExportRegister.LogsensorData(sensorDataLabelsforAKM, _sensorDataSPI, _sensorDataI2C);
            }
            else
            {
                _objExportRegister.LogsensorData(sensorDataLabels, _sensorDataSPI, _sensorDataI2C);
            }
            _objExportRegister.LogBinaryViewData(0, true, "Page 0", _userPageSPI, _userPageI2C, true);
            _objExportRegister.LogBinaryViewData(0, true, "Page 1", _trimPageSPI, _trimPageI2C, true);
        }

        /// <summary>
        /// Sets accel ODR code 0x09, clears the X/Y/Z buffers and marks streaming as for export. It
        /// streams for 10 seconds, then stops and waits 100 ms before logging each axis. Only the
        /// X-axis call passes true as the second argument. The datalog file is closed at the end,
        /// so no later log call can follow this in the same export.
        /// </summary>
        private void GiveOffsetAndNoiseDataToLog()
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            if (!chkAccelEnable.Checked)
            {
                chkAccelEnable.Checked = true;
            }
            this._objSensor.ObjBmiAsic._bmy4xyMMP.AccelODR = 0x09;
            System.Threading.Thread.CurrentThread.Join(500);
            this._objSensor.ObjBmiAsic.StreamingAsic.Accel.XValueInG.Clear();
            this._objSensor.ObjBmiAsic.StreamingAsic.Accel.YValueInG.Clear();
            this._objSensor.ObjBmiAsic.StreamingAsic.Accel.ZValueInG.Clear();
            this._objSensor.ObjBmiAsic.StreamingAsic.Accel.StreamingForExportRegister = true;
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.HandleStreamingData(true, true);
            System.Threading.Thread.CurrentThread.Join(10000);
            this.HandleStreamingData(false, true);
            System.Threading.Thread.CurrentThread.Join(100);
            _objExportRegister.LogNoiseAndOffsetValue(_objSensor.ObjBmiAsic.StreamingAsic.Accel.XValueInG, true, "Accel_X-axis", false, "Accelerometer", 200, 2);
            _objExportRegister.LogNoiseAndOffsetValue(_objSensor.ObjBmiAsic.StreamingAsic.Accel.YValueInG, false, "Accel_Y-axis", false, "Accelerometer", 200, 2);
            _objExportRegister.LogNoiseAndOffsetValue(_objSensor.ObjBmiAsic.StreamingAsic.Accel.ZValueInG, false, "Accel_Z-axis", false, "Accelerometer", 200, 2);
            this._objSensor.ObjBmiAsic.StreamingAsic.Accel.StreamingForExportRegister = false;
            _objExportRegister.CloseDatalogFile();

        }


        /// <summary>
        /// The settings collection is cleared first, so repeated exports start empty. The values
        /// come from the combo boxes' display text, not their codes.
        /// </summary>
        private void GetSensorSettings()
        {
            sensorSettings.Clear();
            string _accelStatus = string.Empty;
            string _magStatus = string.Empty;
            if (chkAccelEnable.Checked)
            {
                _accelStatus = "Enabled";
            }
            else
            {
                _accelStatus = "Disabled";
            }
            if (chkMagEnable.Checked)
            {
                _magStatus = "Enabled";
            }
            else
            {
                _magStatus = "Disabled";
            }
            sensorSettings.Add("Accelerometer", _accelStatus);
            sensorSettings.Add("Accel_Bandwidth", cmbAccBandwidth.Text);
            sensorSettings.Add("Accel_Range", cmbAccRange.Text);
            sensorSettings.Add("Accel_ODR", cmbAccODR.Text);
            sensorSettings.Add("Magnetometer", _magStatus);
            sensorSettings.Add("Mag_ODR", cmbMagODR.Text);
            _objExportRegister.LogHeaderAndSensorSettings(sensorSettings, SensorName);
        }

        /// <summary>
        /// Fills only the sensor data list for the interface in use, so a full export needs a call
        /// on each interface. Page 0 is copied from the cached map as last read. Page 1 is copied
        /// after EnableExtendedMode re-reads the image. 0x80 is then written to 0x7F, and the image
        /// is read again so the cached map is refreshed before returning.
        /// </summary>
        private void GetAllSensorAndRegDatas()
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            if (_objSensor.ObjSensorInterface == ESensorInterface.SPI)
            {
                _sensorDataSPI.Clear();
                AddAllSensorDataToList(ref _sensorDataSPI);
            }
            else
            {
                _sensorDataI2C.Clear();
                AddAllSensorDataToList(ref _sensorDataI2C);
            }
            SwitchAndSavePageDetails(0);
            EnableExtendedMode();
            SwitchAndSavePageDetails(1);
            _objSensor.ObjBmiAsic.Write((byte)0x7F, (byte)0x80, EWriteRespone.WithoutResponse);
            System.Threading.Thread.CurrentThread.Join(100);
            this._objSensor.ObjBmiAsic.ReadImage((byte)0);
            Thread.CurrentThread.Join(1000);
        }

        /// <summary>
        /// Copies the 128 cached bytes at 0x00–0x7F into a new list, and does not read the
        /// hardware, so a fresh ReadImage must come first. The old list is cleared and then
        /// replaced by reference. Page values other than 0 and 1 discard the copy.
        /// </summary>
        private void SwitchAndSavePageDetails(int page)
        {
            List<byte> tempPage = new List<byte>();
            for (int i = 0; i <= 0x7F; i++)
            {
                tempPage.Add(this._objSensor.ObjBmiAsic._bmy4xyMMP[(byte)i]);
            }
            switch (page)
            {
                case 0:
                    if (_objSensor.ObjSensorInterface == ESensorInterface.SPI)
                    {
                        _userPageSPI.Clear();
                        _userPageSPI = tempPage;
                    }
                    else
                    {
                        _userPageI2C.Clear();
                        _userPageI2C = tempPage;
                    }
                    break;
                case 1:
                    if (_objSensor.ObjSensorInterface == ESensorInterface.SPI)
                    {
                        _trimPageSPI.Clear();
                        _trimPageSPI = tempPage;
                    }
                    else
                    {
                        _trimPageI2C.Clear();
                        _trimPageI2C = tempPage;
                    }
                    break;
            }
        }

        /// <summary>
        /// Settings are reloaded from the file after each switch, with 500 ms on either side of the
        /// reload for the sensor to settle.
        /// </summary>
        private void ShiftInterfaceAndLoadSettings(string _filePath)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            ShiftSensorInterface();

            System.Threading.Thread.CurrentThread.Join(500);
            LoadSensorSettings(_filePath);
            System.Threading.Thread.CurrentThread.Join(500);
        }


        /// <summary>
        /// Writes 0x37, 0x9A and 0xC0 to 0x7E in that order, then 0x90 to 0x7F. The image is then
        /// re-read and 1 second allowed, so the cached map shows the new state before page 1 is
        /// copied.
        /// </summary>
        private void EnableExtendedMode()
        {
            _objSensor.ObjBmiAsic.Write((byte)0x7E, (byte)0x37, EWriteRespone.WithoutResponse);
            _objSensor.ObjBmiAsic.Write((byte)0x7E, (byte)0x9A, EWriteRespone.WithoutResponse);
            _objSensor.ObjBmiAsic.Write((byte)0x7E, (byte)0xC0, EWriteRespone.WithoutResponse);
            _objSensor.ObjBmiAsic.Write((byte)0x7F, (byte)0x90, EWriteRespone.WithoutResponse);
            System.Threading.Thread.CurrentThread.Join(100);
            _objSensor.ObjBmiAsic.ReadImage((byte)0);
            Thread.CurrentThread.Join(1000);
        }

        /// <summary>
        /// The InterfaceSelection form is not shown. Its Load handler is called directly with null
        /// arguments to set it up, then it toggles SPI to I2C or I2C to SPI, with 2 seconds to
        /// settle. With any other interface nothing is switched, but SensorInit still runs.
        /// </summary>
        public void ShiftSensorInterface()
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            InterfaceSelection _interface = new InterfaceSelection(this, _objSensor);
            _interface.InterfaceSelection_Load(null, null);
            if (GetSensorInterface() == ESensorInterface.SPI)
            {
                _interface.SelectI2C();
                System.Threading.Thread.Sleep(2000);
            }
            else if (GetSensorInterface() == ESensorInterface.I2C)
            {
                _interface.SelectSPI();
                System.Threading.Thread.Sleep(2000);
            }
            this._objSensor.SensorInit();
        }
    }
}
