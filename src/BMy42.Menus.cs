/*
 * Handles the plugin's menu clicks and the protocol's control updates for the sensor view.
 * Protocol_Controlsupdate writes incoming feature values into the static settings held by
 * CSensorGeneralSettings and CInterfaceSelection. Most menu handlers flip their item's Checked
 * state first and then use the new state to show or hide a docked panel or a child form, so the
 * check mark and the visibility stay in step. Child forms are built on first use, and several
 * handlers read shared flags such as _start, InterruptStreamingEnabled, MinimalImage and
 * CurrentSensorType to disable controls while streaming or for a sensor type. The helpers at the
 * end run the self-test data read and match the chip id read from the memory map against the
 * configuration to choose the sensor name and its support files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BaseMasterView;
using BSTAsics;
using BSTBoard;
using BSTMVDLLInterface;
using BSTProtocol;
using BSTSensors;
using BSTUtil;

namespace BMy42
{
    public partial class BMy42 : BaseSensorView, IMVDLLPlugin
    {
        /// <summary>
        /// Switches on byFeature. For features 0x03, 0x04 and 0x05, usValues[1] picks one of nine
        /// MultiIO flags (0 to 8) and usValues[0] supplies its value, where any nonzero value
        /// becomes true. For example, byFeature 0x04 with usValues {1, 3} sets oIODir.MultiIO3 to
        /// true. An index above 8, or a feature code that is not listed, changes nothing. The array
        /// must be long enough for the case: two entries for 0x03 to 0x09, four for 0x19 and five
        /// for 0x20.
        /// </summary>
        public void Protocol_Controlsupdate(byte byFeature, ushort[] usValues)
        {
            switch (byFeature)
            {
                // Feature 0x03 writes into the oAsw group of flags.
                case 0x03:


                    switch (usValues[1])
                    {
                        case 0x00:
                            CSensorGeneralSettings.oAsw.AswMultiIO0 = Convert.ToBoolean(usValues[0]);
                            break;
                        case 0x01:
                            CSensorGeneralSettings.oAsw.AswMultiIO1 = Convert.ToBoolean(usValues[0]);
                            break;
                        case 0x02:
                            CSensorGeneralSettings.oAsw.AswMultiIO2 = Convert.ToBoolean(usValues[0]);
                            break;
                        case 0x03:
                            CSensorGeneralSettings.oAsw.AswMultiIO3 = Convert.ToBoolean(usValues[0]);
                            break;
                        case 0x04:
                            CSensorGeneralSettings.oAsw.AswMultiIO4 = Convert.ToBoolean(usValues[0]);
                            break;
                        case 0x05:
                            CSensorGeneralSettings.oAsw.AswMultiIO5 = Convert.ToBoolean(usValues[0]);
                            break;
                        case 0x06:
                            CSensorGeneralSettings.oAsw.AswMultiIO6 = Convert.ToBoolean(usValues[0]);
                            break;
                        case 0x07:
                            CSensorGeneralSettings.oAsw.AswMultiIO7 = Convert.ToBoolean(usValues[0]);
                            break;
                        case 0x08:
                            CSensorGeneralSettings.oAsw.AswMultiIO8 = Convert.ToBoolean(usValues[0]);
                            break;
                    }
                    break;
                // This uses the same index-to-flag mapping as feature 0x03, but it writes into the
                // oIODir group.
                case 0x04:
                    switch (usValues[1])
                    {
                        case 0x00:
                            CSensorGeneralSettings.oIODir.MultiIO0 = Convert.ToBoolean(usValues[0]);
                            break;
                        case 0x01:
                            CSensorGeneralSettings.oIODir.MultiIO1 = Convert.ToBoolean(usValues[0]);
                            break;
                        case 0x02:
                            CSensorGeneralSettings.oIODir.MultiIO2 = Convert.ToBoolean(usValues[0]);
                            break;
                        case 0x03:
                            CSensorGeneralSettings.oIODir.MultiIO3 = Convert.ToBoolean(usValues[0]);
                            break;
                        case 0x04:
                            CSensorGeneralSettings.oIODir.MultiIO4 = Convert.ToBoolean(usValues[0]);
                            break;
                        case 0x05:
                            CSensorGeneralSettings.oIODir.MultiIO5 = Convert.ToBoolean(usValues[0]);
                            break;
                        case 0x06:
                            CSensorGeneralSettings.oIODir.MultiIO6 = Convert.ToBoolean(usValues[0]);
                            break;
                        case 0x07:
                            CSensorGeneralSettings.oIODir.MultiIO7 = Convert.ToBoolean(usValues[0]);
                            break;
                        case 0x08:
                            CSensorGeneralSettings.oIODir.MultiIO8 = Convert.ToBoolean(usValues[0]);
                            break;
                    }
                    break;
                // This uses the same mapping again, but it writes into the oIOPin group.
                case 0x05:
                    switch (usValues[1])
                    {
                        case 0x00:
                            CSensorGeneralSettings.oIOPin.MultiIO0 = Convert.ToBoolean(usValues[0]);
                            break;
                        case 0x01:
                            CSensorGeneralSettings.oIOPin.MultiIO1 = Convert.ToBoolean(usValues[0]);
                            break;
                        case 0x02:
                            CSensorGeneralSettings.oIOPin.MultiIO2 = Convert.ToBoolean(usValues[0]);
                            break;
                        case 0x03:
                            CSensorGeneralSettings.oIOPin.MultiIO3 = Convert.ToBoolean(usValues[0]);
                            break;
                        case 0x04:
                            CSensorGeneralSettings.oIOPin.MultiIO4 = Convert.ToBoolean(usValues[0]);
                            break;
                        case 0x05:
                            CSensorGeneralSettings.oIOPin.MultiIO5 = Convert.ToBoolean(usValues[0]);
                            break;
                        case 0x06:
                            CSensorGeneralSettings.oIOPin.MultiIO6 = Convert.ToBoolean(usValues[0]);
                            break;
                        case 0x07:
                            CSensorGeneralSettings.oIOPin.MultiIO7 = Convert.ToBoolean(usValues[0]);
                            break;
                        case 0x08:
                            CSensorGeneralSettings.oIOPin.MultiIO8 = Convert.ToBoolean(usValues[0]);
                            break;
                    }
                    break;

                // Features 0x06 to 0x09 each set one interface setting by casting usValues[1]
                // straight to its enum. A C# enum cast does not validate the value, so a number
                // outside the enum is stored as it is.
                case 0x06:
                    CInterfaceSelection.SPIMODE = (ESPIMode)usValues[1];
                    break;
                case 0x07:
                    CInterfaceSelection.SPILength = (ESPILength)usValues[1];
                    break;
                case 0x08:
                    CInterfaceSelection.SPISPEED = (ESPISpeed)usValues[1];
                    break;
                case 0x09:
                    CInterfaceSelection.I2CSPEED = (EI2CSpeed)usValues[1];
                    break;
                // Sets all three SPI settings at once from indices 1 to 3, in the same order as
                // the single-setting features 0x06, 0x07 and 0x08.
                case 0x19:
                    CInterfaceSelection.SPIMODE = (ESPIMode)usValues[1];
                    CInterfaceSelection.SPILength = (ESPILength)usValues[2];
                    CInterfaceSelection.SPISPEED = (ESPISpeed)usValues[3];
                    break;
                // Stores four raw values from indices 1 to 4; index 0 is not read for this
                // feature.
                case 0x20:
                    CSensorGeneralSettings.AX = usValues[1];
                    CSensorGeneralSettings.AY = usValues[2];
                    CSensorGeneralSettings.AZ = usValues[3];
                    CSensorGeneralSettings.AMUX = usValues[4];
                    break;

            }
        }
        /// <summary>
        /// Shows a different plot panel depending on the sensor type: panAccelPlotter for BMA4xy
        /// and panAccelPlotterBmi260 for every other type. Both panels follow the same check mark.
        /// Unlike most panel handlers, this one does not call PanelLocation.
        /// </summary>
        private void accelerometerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            accelerometerToolStripMenuItem.Checked = !accelerometerToolStripMenuItem.Checked;

            if (CurrentSensorType == SensorType.BMA4xy)
            {
                dockingManager1.SetDockVisibility(panAccelPlotter, accelerometerToolStripMenuItem.Checked);
            }
            else
            {
                dockingManager1.SetDockVisibility(panAccelPlotterBmi260, accelerometerToolStripMenuItem.Checked);
            }
            
        }
        private void featureInterruptsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            featureInterruptsToolStripMenuItem.Checked = !featureInterruptsToolStripMenuItem.Checked;
            // After the visibility change, PanelLocation repositions the panel. The second
            // argument is true here and for the head orientation and IMU fusion panels, and false
            // for the measurement and magnetometer panels.
            dockingManager1.SetDockVisibility(panInterruptsPlotter, featureInterruptsToolStripMenuItem.Checked);
            PanelLocation(panInterruptsPlotter, true);
        }
        private void gyroscopeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only the dock visibility changes; the gyro panel is not repositioned.
            gyroscopeToolStripMenuItem.Checked = !gyroscopeToolStripMenuItem.Checked;
            dockingManager1.SetDockVisibility(panGyroPlotter, gyroscopeToolStripMenuItem.Checked);
            
        }

        private void MeasurementsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            measurementsToolStripMenuItem.Checked = !measurementsToolStripMenuItem.Checked;
            dockingManager1.SetDockVisibility(panCurrentplotter, measurementsToolStripMenuItem.Checked);
            PanelLocation(panCurrentplotter, false);
        }


        private void RamUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The firmware update form is created on the first check and kept for later clicks.
            RAMUpdateToolStripMenuItem.Checked = !RAMUpdateToolStripMenuItem.Checked;

            if (RAMUpdateToolStripMenuItem.Checked)
            {
                if (_firmwareUpdateForm == null)
                {
                    _firmwareUpdateForm = new FirmwareUpdate(this);
                }

                // Firmware update window will be shown as dialog
                _firmwareUpdateForm.ShowDialog();

                // Enable Configuration menu when firmware update is completed or in Normal image
                if (_firmwareUpdateForm.IsFirmwareUpdateCompleted || FirmwareUpdateResponse == 0 || FirmwareUpdateResponse == 1) // FirmwareUpdateResponse = 1 updating GPIO to Windows form if firmware update completed OR run command(in Normal Image) process is completed
                {
                    // The Configuration menu is enabled only when the outcome test above passes
                    // and ConfigList holds more than one entry. A list with one entry or none
                    // leaves the menu disabled.
                    if (_firmwareUpdateForm.ConfigList.Count > 1)
                    {
                        ConfigurationToolStripMenuItem.Enabled = true;
                    }
                    else
                    {
                        ConfigurationToolStripMenuItem.Enabled = false;
                    }
                }
                else
                {
                    ConfigurationToolStripMenuItem.Enabled = false;
                }
            }
            else
            {
                // Unchecking only hides the form. The instance survives, so its ConfigList stays
                // available to the Configuration handler.
                _firmwareUpdateForm.Hide();
            }
        }

        private void ConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ConfigurationToolStripMenuItem.Checked =
                !ConfigurationToolStripMenuItem.Checked;
            
            if (ConfigurationToolStripMenuItem.Checked)
            {
                if (_configForm == null)
                {
                    // The form is created once, and at creation it subscribes
                    // ConfigForm_GPIOMappingUpdated and receives the firmware update form's
                    // ConfigList. This reads _firmwareUpdateForm, so the RAM update handler must
                    // have created that form before Configuration is first checked.
                    _configForm = new ConfigForm(this);
                    _configForm.GPIOMappingUpdated += ConfigForm_GPIOMappingUpdated;
                    _configForm.SetFeaturesInfo(_firmwareUpdateForm.ConfigList);
                }

                // StreamingInProgress is refreshed from _start every time the form is shown, so a
                // form created earlier still learns whether streaming is currently running.
                if (_start == true)
                {
                    _configForm.StreamingInProgress = true;
                }
                else
                {
                    _configForm.StreamingInProgress = false;
                }
                    
                Cursor = System.Windows.Forms.Cursors.Default;
                _configForm.Show();
              
            }
            else
            {
                // Unchecking only hides the form, so its GPIOMappingUpdated subscription stays
                // attached.
                _configForm.Hide();
            }
        }

        /// <summary>
        /// changing gpio pin mapping updating the global array and also reloading the gpio plots
        /// </summary>
        public void ConfigForm_GPIOMappingUpdated()
        {
            // The mapping is applied only for the BMI260 sensor type, outside the hearable
            // context, and when _bmi270wh is false; in every other case the event is ignored. The
            // feature map is rebuilt first, so the plotter and the optional interrupt views rename
            // their pins and LEDs from the new mapping. Views that have not been created yet are
            // skipped.
            if (CurrentSensorType == SensorType.BMI260 && !HearableContext && !_bmi270wh)
            {
                UpdateGPIOToFeatureMap();
                UpdateInterruptDetailsInPlotter(false);

                if (_interruptView != null)
                {
                    _interruptView.ModifyIntPinName(false);
                }

                if (_interrupts != null)
                {
                    _interrupts.ModifyIntLEDNames(false);
                }
            }
            
        }

        private void magnetometerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // When SensorName is BMI290 the click does nothing, and the check mark is left
            // unchanged too.
            if (SensorName != "BMI290")
            {
                magnetometerToolStripMenuItem.Checked = !magnetometerToolStripMenuItem.Checked;
                dockingManager1.SetDockVisibility(panMagPlotter, magnetometerToolStripMenuItem.Checked);
                PanelLocation(panMagPlotter, false);
            }
    
        }

        private void headOrientationPlotterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The current check state is passed as skipValidation, so unchecking is always
            // allowed. Checking requires the head orientation module to be enabled; otherwise the
            // validator shows a message and the item stays unchecked.
            if (!ValidateHoModule(headOrientationPlotterToolStripMenuItem.Checked))
                return;

            headOrientationPlotterToolStripMenuItem.Checked = !headOrientationPlotterToolStripMenuItem.Checked;
            dockingManager1.SetDockVisibility(panHeadOrientationPlotter, headOrientationPlotterToolStripMenuItem.Checked);
            PanelLocation(panHeadOrientationPlotter, true);
        }
        private void headOrientationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Any running stream is stopped first.
            if (_start)
            {
                HandleStreamingData(false,false);
                // Calling Join on the current thread with a timeout never succeeds, because a
                // thread cannot finish while it joins itself. It therefore blocks the UI thread
                // for the full 200 ms.
                Thread.CurrentThread.Join(200);
            }

            if (!IsBmi290HeadOrientationEnabled)
            {
                // The accelerometer and gyro ODR combo boxes must each contain an exact "100 Hz"
                // entry. FindStringExact returns -1 when the entry is missing, and then an error
                // is shown and nothing is launched.
                int indexAccODR100Hz = this.cmbAccODR.FindStringExact("100 Hz");
                int indexGyroODR100Hz = this.cmbGyroODR.FindStringExact("100 Hz");

                if (indexAccODR100Hz == -1 || indexGyroODR100Hz == -1)
                {
                    MessageBox.Show($"Head Orientation module cannot be loaded with less than 100 Hz ODR", "Development Desktop", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                            
                // The selection is changed only when it differs, because assigning a different
                // SelectedIndex raises SelectedIndexChanged. The 50 ms pause follows each real
                // change.
                if (cmbAccODR.SelectedIndex != indexAccODR100Hz)
                {
                    cmbAccODR.SelectedIndex = indexAccODR100Hz;
                    Thread.CurrentThread.Join(50);
                }

                if (cmbGyroODR.SelectedIndex != indexGyroODR100Hz)
                {
                    cmbGyroODR.SelectedIndex = indexGyroODR100Hz;
                    Thread.CurrentThread.Join(50);
                }
                
                // Both sensors are enabled with the 100 Hz settings before the launch. When the
                // module is already enabled, this whole block is skipped and the launch runs
                // directly.
                EnableAccelGyroSensor();
            }

            HandleHeadOrientationLaunch();
        }

        private void imuFusionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same toggle pattern as the feature interrupt panel, including the true argument to
            // PanelLocation.
            imuFusionToolStripMenuItem.Checked = !imuFusionToolStripMenuItem.Checked;
            dockingManager1.SetDockVisibility(panImuFusionPlotter, imuFusionToolStripMenuItem.Checked);
            PanelLocation(panImuFusionPlotter, true);
        }

        private bool ValidateHoModule(bool skipValidation)
        {
            // Returns false, after an informational message, only when the head orientation module
            // is disabled and skipValidation is false. Passing true always returns true; the
            // plotter handler does this when its item is already checked.
            if (!IsBmi290HeadOrientationEnabled && !skipValidation)
            {
                MessageBox.Show("To view the plotter, access the Head Orientation module by navigating to Panels->Head Orientation->Head Orientation View.", "Development Desktop", MessageBoxButtons.OK);
                return false;
            }

            return true;
        }

        private void generalSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only toggles the panel's dock visibility; there is no repositioning.
            generalSettingsToolStripMenuItem.Checked = !generalSettingsToolStripMenuItem.Checked;
            dockingManager1.SetDockVisibility(panGeneralSettings, generalSettingsToolStripMenuItem.Checked);
        }
        private void interruptsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            interruptsToolStripMenuItem.Checked = !interruptsToolStripMenuItem.Checked;

            if (interruptsToolStripMenuItem.Checked)
            {
                // The Interrupts form is created on the first check, and the BMA4xy controls are
                // hidden only at that point. The steps after this block run on every show.
                if (_interrupts == null)
                {
                    _interrupts = new Interrupts(this);

                    if (CurrentSensorType == SensorType.BMA4xy)
                    {
                        _interrupts.HideControlsForBMA4xy();
                    }
                }

                // With a minimal image, interrupts in the form are switched off unless the first
                // memory-map byte, read here as cid, equals 0x26. Other chip ids keep whatever
                // state the form already has.
                if (MinimalImage)
                {
                    byte cid = SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0];

                    if (cid != 0x26)
                    {
                        _interrupts.EnableInterruptsForMinimalImage(false);
                    }
                }

                // Microcontroller interrupts are made visible on each show, after any
                // minimal-image disabling.
                _interrupts.MicroControllerInterruptsVisibility(true);
                _interrupts.Show();

            }
            else
            {
                _interrupts.Hide();
            }
        }
        private void registerAccessToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Created once and afterwards only shown or hidden, so its state is kept across
            // unchecking.
            registerAccessToolStripMenuItem.Checked = !registerAccessToolStripMenuItem.Checked;

            if (registerAccessToolStripMenuItem.Checked)
            {
                if (_registerAccess == null)
                {
                    _registerAccess = new RegisterAccess(this);
                }

                _registerAccess.Show();
            }
            else
            {
                _registerAccess.Hide();
            }
        }
        private void dataExportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataExportToolStripMenuItem.Checked = !dataExportToolStripMenuItem.Checked;

            if (dataExportToolStripMenuItem.Checked)
            {
                // BMA4xy and OIS-specific adjustments are applied only when the form is first
                // created. A sensor type change made after that is not reflected in the form.
                if (_dataExport == null)
                {
                    _dataExport = new DataExport(this);

                    if (CurrentSensorType == SensorType.BMA4xy)
                    {
                        _dataExport.HideControlsForBMA4xy();
                    }
                    else if (CurrentSensorType == SensorType.BMI260 && _isbmiOIS )
                    {
                        // With _isbmiOIS true, each assignment takes the negation of true. The
                        // temperature and sensor-time check boxes are therefore cleared and
                        // disabled.
                        _dataExport.chkTempDegCelcius.Checked = !_isbmiOIS;
                        _dataExport.chkTempRaw.Checked = !_isbmiOIS;
                        _dataExport.chkTempRaw.Enabled = _dataExport.chkTempDegCelcius.Enabled = !_isbmiOIS;
                        _dataExport.chkSensorTime.Checked = !_isbmiOIS;
                        _dataExport.chkSensorTime.Enabled =  !_isbmiOIS;
                    }
                }
                // While interrupt streaming is on, the magnetometer option is unchecked and its
                // panel disabled every time the form is shown.
                if (InterruptStreamingEnabled)
                {
                    _dataExport.UnCheckMagnetometer();
                    _dataExport.DisableMagPanel(InterruptStreamingEnabled);
                }

                _dataExport.Show();
            }
            else
            {
                _dataExport.Hide();
            }
        }
        private void binaryViewToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            binaryViewToolStripMenuItem1.Checked = !binaryViewToolStripMenuItem1.Checked;

            if (binaryViewToolStripMenuItem1.Checked)
            {
                // The binary view is the only child form here that is disposed when unchecked, so
                // it is rebuilt when it is null or already disposed.
                if (_binaryView == null || _binaryView.IsDisposed)
                {
                    _binaryView = new BinaryView(this);
                }
                ReadType = ReadRequestType.BinaryView;
                // BMA4xy requests the image through the Asic read at address 0x00; every other
                // type uses ReadImage_BMI260.
                if (CurrentSensorType == SensorType.BMA4xy)
                {
                    ((Asic)_objSensor.ObjBmiAsic).ReadImage(0x00);
                }
                else
                {
                    ReadImage_BMI260();
                }

                // The window takes the full size of the primary working area. Because width and
                // height equal the working area, the computed location is always 0,0; for example,
                // a 1920 by 1040 area gives 1920 - 1920 and 1040 - 1040.
                _binaryView.Size = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
                _binaryView.Location = new Point(Screen.PrimaryScreen.WorkingArea.Width - _binaryView.Width,
                    Screen.PrimaryScreen.WorkingArea.Height - _binaryView.Height);
                // Limits the displayed memory range to the configured minimum and maximum for the
                // detected sensor.
                _binaryView.BinaryViewMinMaxConfiguration(BMISensorConfig.GetConfiguredBmiData().MemoryMapMinRange,
                BMISensorConfig.GetConfiguredBmiData().MemoryMapMaxRange);
                _binaryView.Show();
            }
            else
            {
                // Disposing here is what makes the recreation check above necessary on the next
                // check.
                _binaryView.Dispose();
            }


        }
        private void crtToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // ObjCRT is not created by this handler, so it must already exist.
            crtToolStripMenuItem1.Checked = !crtToolStripMenuItem1.Checked;

            if (crtToolStripMenuItem1.Checked)
            {
                // On every show, the form's buttons are disabled while _start is true and enabled
                // otherwise.
                if (_start)
                {
                    ObjCRT.ButtonsState(false);
                }
                else
                {
                    ObjCRT.ButtonsState(true);
                }

                ObjCRT.Show();
            }
            else
            {
                ObjCRT.Hide();
            }
        }
        private void nvmProgramToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            nvmProgramToolStripMenuItem1.Checked = !nvmProgramToolStripMenuItem1.Checked;

            if (nvmProgramToolStripMenuItem1.Checked)
            {
                if (_objNVMProgramming == null)
                {
                    // The NVM programming form is created once. Like the CRT form, its buttons
                    // follow _start on each show: disabled while streaming, enabled otherwise.
                    _objNVMProgramming = new NVMProgramming(this);
                }

                if (_start)
                {
                    _objNVMProgramming.ButtonsState(false);
                }
                else
                {
                    _objNVMProgramming.ButtonsState(true);
                }

                _objNVMProgramming.Show();
            }
            else
            {
                _objNVMProgramming.Hide();
            }
        }
        private void offsetViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            offsetViewToolStripMenuItem.Checked = !offsetViewToolStripMenuItem.Checked;

            if (offsetViewToolStripMenuItem.Checked)
            {
                if (_offsetView == null)
                {
                    // BMA4xy controls are hidden only at creation; the form is kept and reused
                    // afterwards.
                    _offsetView = new OffsetView(this);

                    if (CurrentSensorType == SensorType.BMA4xy)
                    {
                        _offsetView.HideControlsForBMA4xy();
                    }
                }
                _offsetView.Show();
            }
            else
            {
                _offsetView.Hide();
            }
        }
        private void fifoViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fifoViewToolStripMenuItem.Checked = !fifoViewToolStripMenuItem.Checked;

            if (fifoViewToolStripMenuItem.Checked)
            {
                // BMA4xy controls are hidden only when the form is created.
                if (_fifoView == null)
                {
                    _fifoView = new FIFOView(this);

                    if (CurrentSensorType == SensorType.BMA4xy)
                    {
                        _fifoView.HideControlsForBMA4xy();
                    }
                }
                // While interrupt streaming is on, FIFO interrupts are disabled and their panel
                // turned off on each show.
                if (InterruptStreamingEnabled)
                {
                    _fifoView.FIFOInterruptsDisable();
                    _fifoView.FIFOInterrruptsPanelDisable(false);
                }
                _fifoView.Show();
            }
            else
            {
                _fifoView.Hide();
            }
        }
        private void interruptViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            interruptViewToolStripMenuItem.Checked = !interruptViewToolStripMenuItem.Checked;

            if (interruptViewToolStripMenuItem.Checked)
            {
                if (_interruptView == null)
                {
                    // BMI260 controls are hidden once, at creation.
                    _interruptView = new InterruptView(this);

                    if (CurrentSensorType == SensorType.BMI260)
                    {
                        _interruptView.HideControlsForBMI260();
                    }
                }
                // While FIFO streaming is active, the interrupt view's controls are disabled
                // through InterruptViewControlsEnable.
                if (_fifoView != null && _fifoView.FIFOStreaming == true)
                {
                    InterruptViewControlsEnable(false);
                }
                // While interrupt streaming is on, the INT1 check boxes are turned off.
                if (InterruptStreamingEnabled)
                {
                    _interruptView.Int1Chkboxes(false);
                }

                // This applies the same minimal-image rule as the Interrupts handler: only a cid
                // of 0x26 keeps the interrupts enabled.
                if (MinimalImage)
                {
                    byte cid = SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0];

                    if (cid != 0x26)
                    {
                        _interruptView.EnableInterruptsForMinimalImage(false);
                    }
                }

                _interruptView.MicroControllerInterruptsEnable(true);
                _interruptView.Show();
            }
            else
            {
                _interruptView.Hide();
            }
        }
        private void selfTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            selfTestToolStripMenuItem.Checked = !selfTestToolStripMenuItem.Checked;

            if (selfTestToolStripMenuItem.Checked)
            {
                if (_selfTest == null)
                {
                    // The trigger Click handler is attached only at creation, so reopening the
                    // form does not add duplicate subscriptions.
                    _selfTest = new SelfTest(this);
                    _selfTest.btnTriggerSelfTest.Click += BtnTriggerSelfTest_Click;
                }
                // While either streaming path is active, the trigger button is disabled and
                // greyed, and for BMI260 the gyro button is as well. This handler never re-enables
                // them; it only disables.
                if ((_start) || (_fifoView != null && _fifoView.FIFOStreaming == true))
                {
                    _selfTest.btnTriggerSelfTest.Enabled = false;
                    _selfTest.btnTriggerSelfTest.BackColor = System.Drawing.SystemColors.ControlDark;
                    if (CurrentSensorType == SensorType.BMI260)
                    {
                        _selfTest.btnGyroSelfTest.Enabled = false;
                        _selfTest.btnGyroSelfTest.BackColor = System.Drawing.SystemColors.ControlDark;
                    }
                }

                // The note, axis and result labels are reset on every show, so results from an
                // earlier run are not displayed when the form reopens.
                _selfTest.lblNote.Text = string.Empty;
                _selfTest.lblXAxisStatus.Text = @"Self Test X: ";
                _selfTest.lblYAxisStatus.Text = @"Self Test Y: ";
                _selfTest.lblZAxisStatus.Text = @"Self Test Z: ";
                _selfTest.lblResultValue.Text = string.Empty;

                _selfTest.Show();
            }
            else
            {
                _selfTest.Hide();
            }
        }
        private void defaultViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetDefaultViewAlignment();
        }

        /// <summary>
        /// checks if ramupdate menu needs to be enabled
        /// </summary>
        private void EnableRAMPatchMenuItem()
        {
            // Visibility and enabled state both come from the same RAM upload status, so the item
            // is either shown and usable or hidden and disabled.
            RAMUpdateToolStripMenuItem.Visible = Utility.GetRAMUploadStatus();
            RAMUpdateToolStripMenuItem.Enabled = Utility.GetRAMUploadStatus();
        }
        /// <summary>
        /// Checks if a window with the caption exists and closes it.
        /// </summary>
        private void CloseMessageBox(string caption)
        {
            // The window is looked up by its caption alone. A zero handle means no such window
            // exists, and then no CLOSE message is sent.
            var hWnd = FindWindow(IntPtr.Zero, caption);

            if (hWnd.ToInt32() != 0)
            {
                SendMessage(hWnd, CLOSE, 0, 0);
            }
        }

        /// <summary>
        /// Reads data from shuttle board.
        /// </summary>
        private void GetDataFromSensor(bool sign)
        {
            // Steps run in a fixed order: the enable write, a 500 ms wait, the sign write (true
            // gives 1, false gives 0), then a 1000 ms wait before the data read is requested.
            _objSensor.ObjBmiAsic._bmy4xyMMP.AccSelfTestEn = 0x01; // Write the self_test_enable register
            Thread.CurrentThread.Join(500);

            _objSensor.ObjBmiAsic._bmy4xyMMP.AccSelfTestSign = Convert.ToByte(sign); // Write the self_test_sign register
            Thread.CurrentThread.Join(1000);

            // BMA4xy reads six bytes from 0x12 and the other types read from 0x0C. Over I2C, a
            // BMI263 variant requests ExtraByteInI2C more bytes than six.
            if (CurrentSensorType == SensorType.BMA4xy)
            {
                ((BmiAsic)_objSensor.ObjBmiAsic).ReadBytes(0x12, 0x06, 0, 0x01); // Read the acceleration data
            }
            else
            {
                if (((Asic)SensorObject.ObjBmiAsic).SelectedSensorInterface == ESensorInterface.I2C)
                {
                    if (Bmi2xyVariant == BMI2xyVariants.BMI263)
                    {
                        ((BmiAsic)_objSensor.ObjBmiAsic).ReadBytes(0x0C, (byte)(0x06 + ExtraByteInI2C), 0, 0x01); // Read the acceleration data
                    }
                    else
                    {
                        ((BmiAsic)_objSensor.ObjBmiAsic).ReadBytes(0x0C, 0x06, 0, 0x01); // Read the acceleration data 
                    }
                }
                else
                {
                    ((BmiAsic)_objSensor.ObjBmiAsic).ReadBytes(0x0C, 0x06, 0, 0x01); // Read the acceleration data
                }
            }

            // The event is cleared after the read is requested and then awaited for up to 2000 ms.
            // It has to be signalled from outside this method when data arrives. The WaitOne
            // result is ignored, so a timeout still returns normally after the extra 100 ms pause.
            stResetEvent.Reset();
            stResetEvent.WaitOne(2000);
            Thread.CurrentThread.Join(100);
        }

        /// <summary>
        /// Checks BMy42 Sample version and ram patch file name and bin file name
        /// </summary>
        private bool CheckBMy42SampleVersionAndSupportFiles()
        {
            // Starts as true and is set to false by any failing check. When BMISensorConfig is
            // null, no checks run and true is returned.
            bool isEverythingFine = true;

            if (BMISensorConfig != null)
            {
                #region "DD2.0 Configuration file check code"

                //sensorAndFileName is dictionary that contains the the Sensor name and their corresponding patch, tbin and resolution file names
                if (BMISensorConfig.GetConfiguredBmiData().ChipIdsAndRAMPatches.ContainsKey(SensorObject.ObjBmiAsic._bmy4xyMMP[0]))
                {
                    // More than one entry for this chip id means several variants share it, so the
                    // SID decides between them.
                    if (BMISensorConfig.GetConfiguredBmiData().ChipIdsAndRAMPatches[SensorObject.ObjBmiAsic._bmy4xyMMP[0]].Values.Count > 1)
                    {
                        // In a wider chip, we can have multiple RAM patches and tbin files. For this case validations happen in the following way:
                        // 1. Determine if CID matches to a sensors in the BMy42Settings
                        // 2. Check SID to see if that matches too (not necessary if only a single SID is present in the first place)
                        // 3. The sensor with CID match which happens at later point in the foreach loop will signal that this is is the sensor got detected
                        foreach (KeyValuePair<string, string[]> kvp in BMISensorConfig.GetConfiguredBmiData().ChipIdsAndRAMPatches[SensorObject.ObjBmiAsic._bmy4xyMMP[0]])
                        {

                            // A variant listed in _bma4xyVariantsAndTheirSID is matched by
                            // comparing each of its SIDs with CBoard.SID. On a match, the title,
                            // SensorName and sensorAndFileName are set and _variantFound becomes
                            // true. Either way, continue moves on to the next entry, so a later
                            // listed variant with a matching SID overrides an earlier one.
                            if (_bma4xyVariantsAndTheirSID.ContainsKey(kvp.Key))
                            {
                                // Check the SIDs of the detected sensor 
                                foreach (ushort SensorSID in _bma4xyVariantsAndTheirSID[kvp.Key])
                                {
                                    // For BMA4xy.SampleD, there's an additional check to get the SID right away
                                    // This saves time as sometimes, we have multiple sensors with the same CID, but SID doesn't match 
                                    // and multiple check on SID could be consuming unnecessary time.
                                    if (CBoard.SID == SensorSID)
                                    {
                                        Host.SetWindowText("Development Desktop - " + kvp.Key);
                                        SensorName = kvp.Key;
                                        sensorAndFileName = new Dictionary<string, string[]>() { { kvp.Key, kvp.Value } };
                                        _variantFound = true;                                       
                                        break;
                                    }
                                }

                                continue;
                            }

                            // The first entry that is not in the SID table ends the loop. It is
                            // taken only if no listed variant has matched. For example, entries A
                            // (listed, SID matches) then B (unlisted) keep A; if A's SID does not
                            // match, B is chosen. _variantFound is a field that this method never
                            // resets, so a true value left over from an earlier call also blocks
                            // B.
                            if (!_variantFound)
                            {
                                Host.SetWindowText("Development Desktop - " + kvp.Key);
                                SensorName = kvp.Key;
                                sensorAndFileName = new Dictionary<string, string[]>() { { kvp.Key, kvp.Value } };
                            }

                            break;
                        }
                    }
                    else
                    {
                        //For other sensors that are in the current chip, we simply take out the tbin and patch files and put them into sensorAndFileName.
                        BMISensorConfig.GetConfiguredBmiData().ChipIdsAndRAMPatches.TryGetValue(SensorObject.ObjBmiAsic._bmy4xyMMP[0], out sensorAndFileName);

                        var keyEnumerator = sensorAndFileName.Keys;

                        foreach (string key in keyEnumerator)
                        {
                            SensorName = key;
                            CBoard.SensorName = key;
                            Host.SetWindowText("Development Desktop - " + SensorName);
                        }
                    }

                    // File checks run on whichever sensorAndFileName the two branches selected,
                    // and their result replaces the flag.
                    isEverythingFine = FileNameFeature(isEverythingFine);
                }

                else if (SensorObject.ObjBmiAsic._bmy4xyMMP[0] == 31)
                {
                    // Chip id 31 gets its own unsupported message, disables the Configuration menu
                    // and asks the host to unload the UI.
                    MessageBox.Show("The A sample version of BMA4xy is not supported in this installer. \n Please refer DD2.0 [version - 3.2.4.0]", "Invalid ChipId", MessageBoxButtons.OK);
                    ConfigurationToolStripMenuItem.Enabled = false;
                    isEverythingFine = false;
                    Host.DataFromDll("UnloadUI", false);
                    
                }
                else
                {
                    // Any other chip id missing from the configuration is logged, reported to the
                    // user, and also triggers UnloadUI.
                    BSTTraceLog.WriteLineIf(BSTTraceLog.Sm_TraceLevelSwitch.TraceError, "The ChipId of this BMA4xy variant is not listed in the xml. This variant is not supported. \n");
                    MessageBox.Show("The current version of Development Desktop does not support the connected shuttle board.",
                        "Development Desktop", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    isEverythingFine = false;
                    Host.DataFromDll("UnloadUI", false);
                }

                #endregion
            }

            return isEverythingFine;
        }

        /// <summary>
        /// Collates the resolution and its value check with their sensor ID
        /// </summary>
        private bool FileNameFeature(bool isEverythingFine)
        {
            // Flattens every string array in sensorAndFileName into one list. For the single
            // selected entry, index 0 is the file name checked under _ramFilePath, and index 2,
            // when present and non-empty, is a hexadecimal resolution: for example "10" gives 16.
            string[] logger = sensorAndFileName.Values.SelectMany(name => name).ToArray();

            if (logger.Count() > 2 && logger[2] != null && logger[2] != string.Empty)
            {
                BMISensorConfig.GetConfiguredBmiData().AccelerometerResolution = Convert.ToInt32(logger[2], 16);
                // The same text is parsed twice. Convert.ToByte with base 16 throws
                // OverflowException above FF, while the Int32 conversion accepts larger values.
                AccelResolution = Convert.ToByte(logger[2], 16);

                // The plotter units are initialised only after both resolution fields hold the new
                // value.
                InitPlotterUnit();
            }

            // logger.Any() protects the index 0 access. If the file is missing, an error is
            // logged, a message is shown only when EngineeringVersion is true, and the
            // Configuration menu is disabled.
            if (logger.Any() && !File.Exists(_ramFilePath + logger[0]))
            {
                BSTTraceLog.WriteLineIf(BSTTraceLog.Sm_TraceLevelSwitch.TraceError, "The xml and .tbin files of this BMA4xy variant are not present in the installed path.\n  Please re-install the application. \n");

                if (EngineeringVersion)
                {
                    MessageBox.Show(" Sensor configuration files are missing in the installer. \n Please enable the RAM update menu \n in Development Desktop.exe.config. \n ", "Configuration files", MessageBoxButtons.OK);
                }

                isEverythingFine = false;
                ConfigurationToolStripMenuItem.Enabled = false;
            }

            // An empty list, such as a chip entry with no files or an empty selection, also fails
            // and disables the Configuration menu.
            if (!logger.Any())
            {
                isEverythingFine = false;
                ConfigurationToolStripMenuItem.Enabled = false;
            }

            return isEverythingFine;
        }
    }
}
