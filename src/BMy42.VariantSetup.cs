using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Text;
using System.IO;
using Iocomp.Classes;
using Iocomp.Instrumentation;
using Iocomp.Types;
using System.Runtime.InteropServices;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms;
using XMLConfigLib;
using BaseMasterView;
using BSTUtil;
using BSTMVDLLInterface;
using BSTAsics;
using BSTProtocol;
using System.Threading;
using BSTUserControlLib;
using System.ComponentModel.Design.Serialization;
using BSTBoard;
using System.Timers;
using BSTSensors;
using SensorSerializerManager;
using Google.Protobuf;
using BSTPacketConv_CS;

namespace BMy42
{
    /// <summary>
    /// implementation of the IDllPlugin interface (defined in
    /// BSTMVDLLInterface). Any plug in dll for a master view
    /// MUST implement the IMVDLLPlugin interface.
    /// This interface defines the methods required for the host
    /// application to initiate the GUI for the user, and to
    /// exchange data between the host app and the plug in dll.
    /// </summary>
    public partial class BMy42 : BaseSensorView, IMVDLLPlugin
    {
        /// <summary>
        /// Shows the configuration selection for the supported BMA4xy sensors.
        /// </summary>
        private void ShowBma4xyConfigurationSelection()
        {
            ///BMA4xy Sensor 
            if (CurrentSensorType == SensorType.BMA4xy && ((SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0x00] == (byte)BMA4xyVariants.BMA456 || SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0x00] == (byte)BMA4xyVariants.BMA422) || SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0x00] == (byte)BMA4xyVariants.BMA455))
            {
                // Selection 2 is shown for all three BMA4xy chips handled here; selection 3
                // depends on the chip and, for two of them, on the configured feature set.
                BMy42GetControlNamesforMultipleRAM(SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0x00]);
                rdbSelection2.Visible = true;
                if (SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0x00]== (byte)BMA4xyVariants.BMA422 || SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0x00]==(byte)BMA4xyVariants.BMA455)
                {

                    // For these two chips selection 3 appears only when one of the two configured
                    // feature flags is set; otherwise it keeps whatever visibility it already had.
                    if (BMISensorConfig.GetConfiguredBmiData().BMI422AnyNoMotion || BMISensorConfig.GetConfiguredBmiData().BMA455Galvorio)
                    {
                        rdbSelection3.Visible = true;
                    }

                }
                else if (SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0x00] == (byte)BMA4xyVariants.BMA456)
                {
                    rdbSelection3.Visible = true;
                }
                panConfigurationSelection.Visible = true;
                // The panel sits at y=480, and the temperature row is placed 120 px below it at
                // y=600, clear of the panel.
                panConfigurationSelection.Location = new System.Drawing.Point(5, 480);
                lblTemperature.Location = new System.Drawing.Point(9, 600);
                txtTemperature.Location = new System.Drawing.Point(144, 600);
                lbldegCelcius.Location = new System.Drawing.Point(253, 600);

            }
        }
        /// <summary>
        /// Configures the configuration selection for the BMI2xy sensors.
        /// </summary>
        private void ShowBmi2xyConfigurationSelection()
        {
            // With no sensor name nothing is changed and the designer layout stays as it is.
            if (SensorName != null)
            {
                if (SensorName.Contains("BMI270") || SensorName.Contains("BMI260")||SensorName.Contains("BMI220")||SensorName.Contains("BMI290"))
                {
                    // The mask 0x20 and shift 5 turn bit 5 of the byte at index 0x01 into 0 or 1.
                    // The whole configuration-selection layout below applies only when that bit is
                    // 1.
                    if (((SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0x01] & 0x20) >> 5) == 1)
                    {
                        panConfigurationSelection.Visible = true;
                        measurementsToolStripMenuItem.Enabled = false;
                        if (SensorName.Contains("BMI260"))
                        {
                            if (BMISensorConfig.GetConfiguredBmiData().BMI260TOisTap && BMISensorConfig.GetConfiguredBmiData().BMI260LPD)
                            {
                                rdbSelection2.Visible = true;
                                rdbSelection3.Visible = true;
                                rdbSelection4.Visible = true;
                                rdbselection5.Visible = true;
                                rdBtnOISData.Visible = false;
                                // Option rows are 30 px apart: selection 3 at y=100, 4 at 130, 5
                                // at 160. The panel height grows by 30 for each extra row (130,
                                // 160, 190), and the controls below move down by the same step.
                                panConfigurationSelection.Size = new System.Drawing.Size(298, 190);
                                rdBtnPrimaryInterfaceData.Location = new System.Drawing.Point(9, 710);
                                rdBtnOISData.Location = new System.Drawing.Point(199, 710);
                                lblTemperature.Location = new System.Drawing.Point(9, 740);
                                txtTemperature.Location = new System.Drawing.Point(144, 740);
                                lbldegCelcius.Location = new System.Drawing.Point(253, 740);
                                rdbSelection3.Location = new System.Drawing.Point(8, 100);
                                rdbSelection4.Location = new System.Drawing.Point(8, 130);
                                rdbselection5.Location = new System.Drawing.Point(8, 160);
                            }
                            else if (BMISensorConfig.GetConfiguredBmiData().BMI260TOisTap)
                            {
                                rdbSelection2.Visible = true;
                                rdbSelection3.Visible = true;
                                rdbSelection4.Visible = true;
                                rdbselection5.Visible = false;
                                rdBtnOISData.Visible = false;
                                // With four options the panel is 160 high, so the interface row
                                // moves to y=680 and the temperature row to y=710, 30 px lower
                                // than with three options.
                                panConfigurationSelection.Size = new System.Drawing.Size(298, 160);
                                rdBtnPrimaryInterfaceData.Location = new System.Drawing.Point(9, 680);
                                rdBtnOISData.Location = new System.Drawing.Point(199, 680);
                                lblTemperature.Location = new System.Drawing.Point(9, 710);
                                txtTemperature.Location = new System.Drawing.Point(144, 710);
                                lbldegCelcius.Location = new System.Drawing.Point(253, 710);
                                rdbSelection3.Location = new System.Drawing.Point(8, 100);
                                rdbSelection4.Location = new System.Drawing.Point(8, 130);
                            }
                            else if (BMISensorConfig.GetConfiguredBmiData().BMI260LPD)
                            {
                                rdbSelection2.Visible = true;
                                rdbSelection3.Visible = true;
                                rdbSelection4.Visible = false;
                                rdbselection5.Visible = true;
                                rdBtnOISData.Visible = false;
                                // Selection 5 takes the y=130 slot that selection 4 uses in the
                                // branch above, so the two never overlap.
                                panConfigurationSelection.Size = new System.Drawing.Size(298, 160);
                                rdBtnPrimaryInterfaceData.Location = new System.Drawing.Point(9, 680);
                                rdBtnOISData.Location = new System.Drawing.Point(199, 680);
                                lblTemperature.Location = new System.Drawing.Point(9, 710);
                                txtTemperature.Location = new System.Drawing.Point(144, 710);
                                lbldegCelcius.Location = new System.Drawing.Point(253, 710);
                                rdbSelection3.Location = new System.Drawing.Point(8, 100);
                                rdbselection5.Location = new System.Drawing.Point(8, 130);
                            }
                            else
                            {
                                rdbSelection2.Visible = true;
                                rdBtnOISData.Visible = false;
                                rdbSelection3.Visible = true;
                                rdbSelection4.Visible = false;
                                rdbselection5.Visible = false;
                                // No panel size is set here, so the designer height stays. The
                                // rows below return to the base positions y=620 and y=650.
                                rdBtnPrimaryInterfaceData.Location = new System.Drawing.Point(9, 620);
                                rdBtnOISData.Location = new System.Drawing.Point(199, 620);
                                lblTemperature.Location = new System.Drawing.Point(9, 650);
                                txtTemperature.Location = new System.Drawing.Point(144, 650);
                                lbldegCelcius.Location = new System.Drawing.Point(253, 650);
                            }
                        }
                        else if (SensorName.Contains("BMI220"))
                        {
                            panConfigurationSelection.Visible = true;
                            measurementsToolStripMenuItem.Enabled = false;
                            if (BMISensorConfig.GetConfiguredBmiData().BMI220ANSupport)
                            {
                                rdbSelection2.Visible = true;
                                rdbSelection3.Visible = true;
                                panConfigurationSelection.Size = new System.Drawing.Size(298, 130);
                                rdBtnPrimaryInterfaceData.Location = new System.Drawing.Point(9, 650);
                                rdBtnOISData.Location = new System.Drawing.Point(199, 650);
                                lblTemperature.Location = new System.Drawing.Point(9, 680);
                                txtTemperature.Location = new System.Drawing.Point(144, 680);
                                lbldegCelcius.Location = new System.Drawing.Point(253, 680);
                                rdbSelection3.Location = new System.Drawing.Point(8, 100);
                            }
                            else
                            {
                                rdbSelection2.Visible = true;
                                rdbSelection3.Visible = false;
                                // Removing the noise-performance controls from the table takes
                                // them out of the gyro settings layout; they are not just hidden.
                                tlbGyroSettings.Controls.Remove(cmbGyroNoisePerformanceMode);
                                tlbGyroSettings.Controls.Remove(lblNoisePerformance);
                                rdBtnPrimaryInterfaceData.Location = new System.Drawing.Point(9, 620);
                                rdBtnOISData.Location = new System.Drawing.Point(199, 620);
                                lblTemperature.Location = new System.Drawing.Point(9, 650);
                                txtTemperature.Location = new System.Drawing.Point(144, 650);
                                lbldegCelcius.Location = new System.Drawing.Point(253, 650);
                            }
                        }
                        else if (SensorName.Contains("BMI270")||SensorName.Contains("BMI290"))
                        {
                            if (BMISensorConfig.GetConfiguredBmiData().BMI270HCSupport)
                            {
                                rdbSelection2.Visible = true;
                                rdbSelection3.Visible = true;
                                rdbSelection4.Visible = true;
                                panConfigurationSelection.Size = new System.Drawing.Size(298, 160);
                                rdBtnPrimaryInterfaceData.Location = new System.Drawing.Point(9, 680);
                                rdBtnOISData.Location = new System.Drawing.Point(199, 680);
                                lblTemperature.Location = new System.Drawing.Point(9, 710);
                                txtTemperature.Location = new System.Drawing.Point(144, 710);
                                lbldegCelcius.Location = new System.Drawing.Point(253, 710);
                                rdbSelection3.Location = new System.Drawing.Point(8, 100);
                                rdbSelection4.Location = new System.Drawing.Point(8, 130);
                            }
                            else
                            {
                                rdbSelection2.Visible = true;
                                rdbSelection3.Visible = true;
                                rdbSelection4.Visible = false;
                                panConfigurationSelection.Size = new System.Drawing.Size(298, 130);
                                rdBtnPrimaryInterfaceData.Location = new System.Drawing.Point(9, 650);
                                rdBtnOISData.Location = new System.Drawing.Point(199, 650);
                                lblTemperature.Location = new System.Drawing.Point(9, 680);
                                txtTemperature.Location = new System.Drawing.Point(144, 680);
                                lbldegCelcius.Location = new System.Drawing.Point(253, 680);
                                rdbSelection3.Location = new System.Drawing.Point(8, 100);
                            }

                        }
                        else
                        {
                            rdBtnPrimaryInterfaceData.Location = new System.Drawing.Point(9, 620);
                            rdBtnOISData.Location = new System.Drawing.Point(199, 620);
                            lblTemperature.Location = new System.Drawing.Point(9, 650);
                            txtTemperature.Location = new System.Drawing.Point(144, 650);
                            lbldegCelcius.Location = new System.Drawing.Point(253, 650);
                        }

                    }

                }
                else if (SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0x00] == 0xA0)
                {
                    // Byte 0x00 has already matched 0xA0, and the byte at index 0x01 picks the
                    // sample revision. A revision that matches neither constant leaves the layout
                    // unchanged.
                    if (SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0x01] == RevIdforBMI263C3Sample)
                    {
                        if (BMISensorConfig.GetConfiguredBmiData().BMI263C3Support)
                        {
                            // Configuration files for this revision are loaded from the C3
                            // subfolder under the startup path. The path ends in a backslash.
                            _ramFilePath = System.Windows.Forms.Application.StartupPath + "\\BMIConfigurationFiles\\C3\\";
                            crtToolStripMenuItem1.Visible = true;
                            crtToolStripMenuItem1.Enabled = true;
                        }
                    }
                    else if (SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0x01] == RevIdforBMI263C4Sample)
                    {
                        panConfigurationSelection.Visible = true;
                        measurementsToolStripMenuItem.Enabled = false;

                        // Without the max FIFO option only one selection remains, so the panel
                        // shrinks to a height of 85.
                        if (!BMISensorConfig.GetConfiguredBmiData().BMI263MaxFIFOSupport)
                        {
                            rdbSelection2.Visible = false;
                            rdBtnPrimaryInterfaceData.Location = new System.Drawing.Point(9, 620);
                            panConfigurationSelection.Size = new System.Drawing.Size(298, 85);
                            rdBtnOISData.Location = new System.Drawing.Point(199, 620);
                            lblTemperature.Location = new System.Drawing.Point(9, 650);
                            txtTemperature.Location = new System.Drawing.Point(144, 650);
                            lbldegCelcius.Location = new System.Drawing.Point(253, 650);
                        }
                        else
                        {
                            rdbSelection2.Visible = true;
                            rdBtnPrimaryInterfaceData.Location = new System.Drawing.Point(9, 620);
                            rdBtnOISData.Location = new System.Drawing.Point(199, 620);
                            lblTemperature.Location = new System.Drawing.Point(9, 650);
                            txtTemperature.Location = new System.Drawing.Point(144, 650);
                            lbldegCelcius.Location = new System.Drawing.Point(253, 650);
                        }
                        // For this revision the OIS data option is both disabled and hidden,
                        // whichever FIFO branch ran.
                        rdBtnOISData.Enabled = false; rdBtnOISData.Visible = false;
                    }          
                }
                
            }
        }

        /// <summary>
        /// Show the BMI290 polularity calibration popup.
        /// </summary>
        private bool ShowBmi290CalibrationPopup()
        {
            // This is an exact name match, unlike the Contains checks used elsewhere.
            if (SensorName == "BMI290")
            {
                CalibrateView calibView;
                calibView = new CalibrateView(this);
                calibView.StartPosition = FormStartPosition.CenterScreen;
                // ShowDialog blocks until the calibration dialog closes, so the skip flag read
                // next reflects the user's choice.
                calibView.ShowDialog();
                if (calibView.IsSkipCalibration == false)
                {
                    // The calibration flag is set before reconnecting so the reload can see it.
                    // Returning false tells the caller the application has already been reloaded.
                    BaseUtilityManager.Instance.IsCalibrationDone = true;
                    Host.ConnectAndLoadApplication();
                    return false;
                }
            }
            // True means no BMI290 calibration took place, either because this is another sensor
            // or because calibration was skipped.
            return true;
        }

        /// <summary>
        /// This method will used to update the Calibrated offset registers.
        /// This will do during switch connection on the tool and after factory operation
        /// 
        /// </summary>
        private void UpdateCalibratedOffsetValues()
        {
            try
            {
                // An empty setting or the text "0" means no offsets are stored, and nothing is
                // written.
                if (!string.IsNullOrEmpty(Properties.Settings.Default.OffsetValues) && Properties.Settings.Default.OffsetValues != "0")
                {
                    JsonParser parser = new JsonParser(JsonParser.Settings.Default);
                    // The stored text is parsed as JSON into the protobuf message. A parse or
                    // write failure is caught below and silently ends the restore, so some
                    // registers may already have been written.
                    CoinesRegisterData registerData = parser.Parse<CoinesRegisterData>(Properties.Settings.Default.OffsetValues);
                    // Stored values go to consecutive registers starting at 0x71, one byte each.
                    // For example, three values land in 0x71, 0x72 and 0x73. An empty list writes
                    // nothing.
                    int offsetRegesterAddrs = 0x71;
                    ReadType = ReadRequestType.RegisterAccess;
                    for (int i = 0; i < registerData.RegisterData.Count; i++)
                    {
                        (SensorObject.ObjBmiAsic as BSTAsics.BmiAsic).Write((byte)offsetRegesterAddrs, (byte)registerData.RegisterData[i], EWriteRespone.WithoutResponse);
                        // A 50 ms pause follows each write, so the restore takes about 50 ms per
                        // stored value.
                        Thread.CurrentThread.Join((int)HostDelay.Delay50ms);
                        offsetRegesterAddrs++;;
                    }

                }

            }
            catch (Exception)
            {
            }
        }
        private void LoadConfiguration()
        {
            // The RAM update flag is set before the patch download, which runs ahead of the
            // plotter refresh and the aux check.
            _ramUpdate = true;
            FindRAMPatchFilesAndDownload();
            UpdateInterruptDetailsInPlotter(false);
            // The aux sensor check is skipped if the view was closed during the download.
            if (!this.IsDisposed)
            {
                CheckAuxSensorConnectivity();
            }
            // The cross-sense read runs last, after the patch download.
            GetGyroCrossSenseValue();
        }

        private void GetGyroCrossSenseValue()
        {
            if (Bmi2xyVariant == BMI2xyVariants.BMI263)
            {
                // On a BMI263 over I2C the read asks for the extra bytes that the I2C path needs;
                // all other cases use a plain single-register read.
                if (_objSensor.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.I2C)
                {
                    (SensorObject.ObjBmiAsic as BSTAsics.BmiAsic).ReadBytes(0x2F, (byte)ExtraBytesforI2CSingleRegister, PageNo0x00, NoOfPageIncrements);
                }
                else
                {
                    SensorObject.ObjBmiAsic.Read(0x2F);
                }
            }
            else
            {
                SensorObject.ObjBmiAsic.Read(0x2F);
            }                

            // Register 0x2F is read first, then set to 0 so the 16-byte read from 0x30 comes from
            // page 0. The 50 ms pauses give each access time to complete.
            Thread.CurrentThread.Join(50);
            SensorObject.ObjBmiAsic.Write(0x2F, 0x00);
            Thread.CurrentThread.Join(50);
            // The event is reset before the request is sent, so an older signal cannot end the
            // wait early.
            _waitForDMRResponse.Reset();
            if (Bmi2xyVariant == BMI2xyVariants.BMI263)
            {
                if (_objSensor.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.I2C)
                {
                    (SensorObject.ObjBmiAsic as BSTAsics.BmiAsic).ReadBytes(0x30, (byte)(16 + ExtraByteInI2C), PageNo0x00, NoOfPageIncrements);
                }
                else
                {
                    (SensorObject.ObjBmiAsic as BSTAsics.BmiAsic).ReadBytes(0x30, 16, PageNo0x00, NoOfPageIncrements);
                }
            }
            else
            {
                (SensorObject.ObjBmiAsic as BSTAsics.BmiAsic).ReadBytes(0x30, (byte)16, PageNo0x00, NoOfPageIncrements);
            }               
            // The wait lasts at most 1 s. On timeout the code carries on and restores the page
            // anyway.
            _waitForDMRResponse.WaitOne(1000);
            // The page register goes back to CurrentDMRPage last; skipping this would leave later
            // accesses to 0x30 on page 0.
            SensorObject.ObjBmiAsic.Write(0x2F, CurrentDMRPage);//rollback DMR page to default
            Thread.CurrentThread.Join(50);
        }

        private void UpdateGPIOToFeatureMap()
        {
            // With an empty GPIO map the previous feature mapping is kept rather than cleared.
            if (GPIOFeatureMap.Count > 0)
            {
                FeaturesAndIntMapping.Clear();

                foreach (KeyValuePair<UInt16, string> wtm in GPIOFeatureMap)
                {
                    // Entries whose bit offset has no interrupt name are dropped. Two offsets that
                    // map to the same interrupt name would make Add throw.
                    if (InterruptMappingFromBitOffset.ContainsKey((int)wtm.Key))
                    {
                        FeaturesAndIntMapping.Add(InterruptMappingFromBitOffset[(int)wtm.Key], wtm.Value);
                    }
                }
            }
        }

        public void GetFeaturesAndInterruptMapping(ConfigReader readerInstance)
        {
            // A null reader keeps the current GPIO map and only rebuilds the feature mapping from
            // it.
            if (readerInstance != null)
                GPIOFeatureMap = readerInstance.GPIOFeatureMap;
            UpdateGPIOToFeatureMap();
        }

        private void HideControlsForBMA4xy()
        {
            // This removes the tab at index 2, which assumes at least three tabs. Each further
            // call would remove another tab.
            tabControlGeneralSettings.TabPages.RemoveAt(2);
            lblGyroEnable.Hide();
            chkGyroEnable.Hide();
            lblTempEnable.Hide();
            chkTempEnable.Hide();
            gyroscopeToolStripMenuItem.Visible = false;
            gyroscopeToolStripMenuItem.Enabled = false;
            rdBtnOISData.Hide();
            rdBtnPrimaryInterfaceData.Hide();
            featureInterruptsToolStripMenuItem.Visible = false;
        }

        /// <summary>
        /// Sensorname contains bmi2 will come under this function.
        /// </summary>
        private void HideConrtolsForBMI2xy()
        {
            lblPullUpEnable.Hide();
            chkPullUpEnable.Hide();
            // The settings panel is fixed at 298 by 190 once the pull-up row is hidden.
            SensorSettingsPanel.Size = new System.Drawing.Size(298, 190);
        }

        /// <summary>
        /// Strictly BMA4xy will have these controls enabled.
        /// </summary>
        private void EnableControlsForBMA4xy()
        {
            lblPullUpEnable.Visible = true;
            chkPullUpEnable.Visible = true;
            chkMagEnable.Visible = true;
            lblMagEnable.Visible = true;
        }

        public void FlashPullupImage(bool isError)
        {
            // The file name is appended to _ramFilePath with its own backslash. When no patch file
            // exists, nothing is flashed and the read type still stays set to firmware update.
            string RAMPatchFile = _ramFilePath + "\\pullup_configure.tbin";
            ReadType = ReadRequestType.FirmwareUpdate;
            if (File.Exists(RAMPatchFile))
            {
                this.Cursor = Cursors.WaitCursor;
                // The pull-up configuration runs only after the patch download. isError is passed
                // by reference and set by that step.
                DownloadRAMPatch(RAMPatchFile, 6);
                InitiatePullUpRegisterConfiguration(ref isError);
                if (!isError)
                {
                    ReadType = ReadRequestType.RegisterAccess;
                    // The soft reset and the 1 s settle time happen only on success, and the read
                    // type returns to register access first.
                    SensorObject.ObjBmiAsic._bmy4xyMMP.ResetSensor = (byte)ResetSensorValue.SOFTRESET;
                    Thread.CurrentThread.Join(1000);
                }

                // The wait cursor is restored on both the success and error paths.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// this method is used to get features and interrupt mapped from the xml and update the Plotter 
        /// and other panels accordingly
        /// Invoke this method from OnHostConnect and reader instance events::OnInterruptMapped and 
        /// OnInterruptPinMapping
        /// </summary>
        public void ChangeIntNameInPlotterAndPanels()
        {
            // The mapping is rebuilt before any view is relabelled, because all three views read
            // FeaturesAndIntMapping.
            GetFeaturesAndInterruptMapping(reader);
            UpdateInterruptDetailsInPlotter(true);      //update Interrupt plotter
            ModifyInterruptNamesInInterruptLedView(true);
            ModifyInterruptNamesInInterruptView(true);
        }
        private void ResetDisplayForInterrupt()
        {
            // Both menus are cleared and refilled in a fixed order. The index arithmetic in
            // UpdateInterruptDetailsInPlotter depends on that order.
            currentInterruptPlotter.Interrupt.Items.Clear();
            currentInterruptPlotter.Color.Items.Clear();
            currentInterruptPlotter.Interrupt.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
               currentInterruptPlotter.Interrupts1,
                currentInterruptPlotter.Interrupts2,
            currentInterruptPlotter.InterruptAµC, 
            currentInterruptPlotter.InterruptBµC, 
            currentInterruptPlotter.InterruptCµC, 
            currentInterruptPlotter.InterruptDµC, 
            currentInterruptPlotter.InterruptEµC, 
            currentInterruptPlotter.InterruptFµC, 
            currentInterruptPlotter.InterruptGµC, 
            currentInterruptPlotter.InterruptHµC});
            // The BMA4xy colour list starts with three axis colours before Int1 and Int2, which
            // shifts every interrupt colour by 3 compared with the other list.
            if (CurrentSensorType == SensorType.BMA4xy)
            {
                currentInterruptPlotter.Color.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                currentInterruptPlotter.AccelXaxisColor,
                currentInterruptPlotter.AccelYaxisColor,
                currentInterruptPlotter.AccelZaxisColor, 
                currentInterruptPlotter.AccelInt1Color, 
                currentInterruptPlotter.AccelInt2Color, 
                currentInterruptPlotter.AccelµCIntAColor, 
                currentInterruptPlotter.AccelµCIntBColor,
                currentInterruptPlotter.AccelµCIntCColor, 
                currentInterruptPlotter.AccelµCIntDColor, 
                currentInterruptPlotter.AccelµCIntEColor, 
                currentInterruptPlotter.AccelµCIntFColor, 
                currentInterruptPlotter.AccelµCIntGColor, 
                currentInterruptPlotter.AccelµCIntHColor });
            }
            else
            {
                currentInterruptPlotter.Color.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[]{
                         currentInterruptPlotter.AccelInt1Color,
                         currentInterruptPlotter.AccelInt2Color,
                             currentInterruptPlotter.AccelµCIntAColor,
                             currentInterruptPlotter.AccelµCIntBColor,
                             currentInterruptPlotter.AccelµCIntCColor,
                             currentInterruptPlotter.AccelµCIntDColor,
                             currentInterruptPlotter.AccelµCIntEColor,
                             currentInterruptPlotter.AccelµCIntFColor,
                             currentInterruptPlotter.AccelµCIntGColor,
                             currentInterruptPlotter.AccelµCIntHColor

                         });
            }
        }

        public void UpdateInterruptDetailsInPlotter(Boolean needToChangeMenuItem = false)
        {
            try
            {


                int InterruptMappingOffset = 0, colorGroupOffset = 0;

                if (needToChangeMenuItem)
                {
                    ResetDisplayForInterrupt();
                }
                if (CurrentSensorType == SensorType.BMA4xy)
                {
                    // Index 5 is the first µC interrupt colour (A) in the BMA4xy list: X, Y, Z,
                    // Int1, Int2, then A.
                    colorGroupOffset = 5;   //initial color for Interrupts, offset
                }
                else
                {
                    // In the shorter list Int1 and Int2 occupy indexes 0 and 1, so index 2 is the
                    // A colour.
                    colorGroupOffset = 2;
                }
                // Interrupt items 0 and 1 are Interrupts1 and Interrupts2, so the µC interrupts
                // start at index 2.
                int j = 2;
                int unUsedintcount = 0;
                for (int i = 0; i < currentInterruptPlotter.plot1.YAxes.Count; i++)
                {
                    String key1 = "";
                    // The data axis and the two hardware interrupt axes are skipped without
                    // advancing j, the colour offset or the mapping counter.
                    if (((currentInterruptPlotter.plot1.YAxes[i] as PlotAxis).Title.Text == "LSB") ||
                        (currentInterruptPlotter.plot1.YAxes[i] as PlotAxis).Title.Text == "Int 1" ||
                        (currentInterruptPlotter.plot1.YAxes[i] as PlotAxis).Title.Text == "Int 2")
                    {
                        continue;
                    }
                    if (needToChangeMenuItem)                        
                    {                        
                        // When the menus have just been rebuilt, keys are taken in bit-offset
                        // order 0, 1, 2 and so on, one per remaining axis. A missing key throws,
                        // and the catch below logs it.
                        key1 = InterruptMappingFromBitOffset[InterruptMappingOffset++];
                    }
                    else 
                    {
                        // Without a rebuild the key is the ID of the current menu item. Removed
                        // items have shifted later items down, so unUsedintcount is subtracted.
                        key1 = currentInterruptPlotter.Interrupt.Items[j - unUsedintcount].ID; //For NVM simulator
                    }
                    if (FeaturesAndIntMapping.ContainsKey(key1))
                    {
                        currentInterruptPlotter.Interrupt.Items[j - unUsedintcount].Text = FeaturesAndIntMapping[key1];
                        currentInterruptPlotter.Color.Items[colorGroupOffset - unUsedintcount].Text = FeaturesAndIntMapping[key1];
                        // Several features sharing one interrupt are separated by '/'. The axis
                        // title lists them with " / " and is shortened below.
                        int SharedFeaturesCount = FeaturesAndIntMapping[key1].Split('/').Count();
                        if (SharedFeaturesCount > 1)
                        {
                            StringBuilder sb = new StringBuilder(FeaturesAndIntMapping[key1].Split('/')[0]);
                            String temp;
                            for (int Index = 1; Index < SharedFeaturesCount; Index++)
                            {
                                temp = FeaturesAndIntMapping[key1].Split('/')[Index];
                                // The check adds only the new name's length, not the 3-character
                                // separator. For example, "Any motion" (10) plus "No motion" (9)
                                // gives 19, which is not over 25, so it is appended, giving length
                                // 22. Next, "Tap" gives 22+3=25, which is still appended. Any
                                // later name then adds "......." and stops.
                                if (sb.Length + temp.Length > 25)
                                {
                                    sb.Append(".......");
                                    break;
                                }
                                else
                                {
                                    sb.Append(" / ").Append(temp);
                                }
                            }
                            (currentInterruptPlotter.plot1.YAxes[i] as PlotAxis).Title.Text = sb.ToString();
                        }
                        else
                        {
                            (currentInterruptPlotter.plot1.YAxes[i] as PlotAxis).Title.Text = FeaturesAndIntMapping[key1];
                        }
                        (currentInterruptPlotter.plot1.YAxes[i] as PlotAxis).Title.TextRotation = PlotAutoRotation.Rotate90CCW;
                    }
                    else
                    {
                        if (CurrentSensorType == SensorType.BMA4xy)
                        {
                            (currentInterruptPlotter.plot1.YAxes[i] as PlotAxis).Visible = false;
                            // A checked item is clicked before it is removed, so its click
                            // handling runs while it is still in the menu.
                            if (currentInterruptPlotter.Interrupt.Items[j - unUsedintcount].Checked)
                            {
                                currentInterruptPlotter.Interrupt.Items[j - unUsedintcount].PerformClick();
                            }
                            // The item and its colour entry are removed at the same adjusted
                            // index, keeping the two menus aligned.
                            currentInterruptPlotter.Interrupt.Items.Remove(currentInterruptPlotter.Interrupt.Items[j - unUsedintcount]);
                            currentInterruptPlotter.Color.Items.Remove(currentInterruptPlotter.Color.Items[colorGroupOffset - unUsedintcount]);
                            // Each removal shifts the later items down by one. The counter offsets
                            // j and the colour index for the rest of the loop.
                            ++unUsedintcount;    //for bma4xy we have to remove the unused one
                        }
                        else
                        {
                            // Other sensors keep unused channels and label them from the key, with
                            // spaces replaced by underscores.
                            currentInterruptPlotter.Interrupt.Items[j - unUsedintcount].Text = "Unused " + key1.ToUpper().Replace(' ', '_');
                            currentInterruptPlotter.Color.Items[colorGroupOffset - unUsedintcount].Text = "Unused " + key1.ToUpper().Replace(' ', '_');
                            (currentInterruptPlotter.plot1.YAxes[i] as PlotAxis).Title.Text = "Unused " + key1.ToUpper().Replace(' ', '_');
                            (currentInterruptPlotter.plot1.YAxes[i] as PlotAxis).Title.TextRotation = PlotAutoRotation.Rotate90CCW;
                        }
                    }
                    // Both indexes advance once per non-skipped axis, whether the channel was
                    // labelled, removed or marked unused.
                    colorGroupOffset++;
                    j++;

                }
            }
            catch (Exception exe)
            {
                // Any failure, such as an index out of range, ends the relabelling part-way and is
                // only traced.
                BSTTraceLog.WriteLineIf(BSTTraceLog.Sm_TraceLevelSwitch.TraceInfo, "Exception in UpdateInterruptDetailsInPlotter() function. " + exe.Message);
            }
        }

        public void ModifyInterruptNamesInInterruptView(Boolean needToChangeMenuItem = false)
        {
            if (_interruptView != null)
            {
                _interruptView.ModifyIntPinName(needToChangeMenuItem);
            }
        }
        public void ModifyInterruptNamesInInterruptLedView(Boolean needToChangeMenuItem = false)
        {
            if (_interrupts != null)
            {
                _interrupts.ModifyIntLEDNames(needToChangeMenuItem);
            }
        }

        public void ReadEntireMemory()
        {
            if (CurrentSensorType == SensorType.BMA4xy)
            {
                ReadType = ReadRequestType.BinaryView;
                // BMA4xy reads the whole image in one request from address 0; other sensors use
                // the block reads below.
                SensorObject.ObjBmiAsic.ReadImage(0x00);
            }
            else
            {
                ReadImage_BMI260();
            }
        }

        public void ReadImage_BMI260()
        {
            ReadType = ReadRequestType.BinaryView;
            if (SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.I2C)
            {
                // On BMI263 over I2C every block read asks for the extra I2C bytes. Single
                // registers are read through ReadBytes instead of Read.
                if (Bmi2xyVariant == BMI2xyVariants.BMI263)
                {
                    (_objSensor.ObjBmiAsic as BmiAsic).ReadBytes(0x00, (byte)(BMI263MemorymapSize0x00 + ExtraByteInI2C), PageNo0x00, NoOfPageIncrements);
                    // The blocks cover 0x00 onward, 0x26, 0x27–0x53 (45 bytes), 0x54–0x5D (10),
                    // 0x5E and 0x5F–0x7F (33). Each is followed by a 100 or 200 ms pause before
                    // the next request.
                    Thread.CurrentThread.Join((int)HostDelay.Delay100ms);
                    (_objSensor.ObjBmiAsic as BmiAsic).ReadBytes(0x26, ExtraBytesforI2CSingleRegister, PageNo0x00, NoOfPageIncrements);
                    Thread.CurrentThread.Join((int)HostDelay.Delay100ms);
                    (_objSensor.ObjBmiAsic as BmiAsic).ReadBytes(0x27, (byte)(45 + ExtraByteInI2C), PageNo0x00, NoOfPageIncrements);
                    Thread.CurrentThread.Join((int)HostDelay.Delay200ms);
                    (_objSensor.ObjBmiAsic as BmiAsic).ReadBytes(0x54, (byte)(10 + ExtraByteInI2C), PageNo0x00, NoOfPageIncrements);
                    Thread.CurrentThread.Join((int)HostDelay.Delay200ms);
                    (_objSensor.ObjBmiAsic as BmiAsic).ReadBytes(0x5E, ExtraBytesforI2CSingleRegister, PageNo0x00, NoOfPageIncrements);
                    Thread.CurrentThread.Join((int)HostDelay.Delay100ms);
                    (_objSensor.ObjBmiAsic as BmiAsic).ReadBytes(0x5F, (byte)(33 + ExtraByteInI2C), PageNo0x00, NoOfPageIncrements);
                    Thread.CurrentThread.Join((int)HostDelay.Delay200ms);
                }
                else
                {
                    (_objSensor.ObjBmiAsic as BmiAsic).ReadBytes(0x00, (byte)(BMI263MemorymapSize0x00), PageNo0x00, NoOfPageIncrements);
                    Thread.CurrentThread.Join((int)HostDelay.Delay100ms);
                    _objSensor.ObjBmiAsic.Read((byte)0x26);
                    Thread.CurrentThread.Join((int)HostDelay.Delay100ms);
                    (_objSensor.ObjBmiAsic as BmiAsic).ReadBytes(0x27, 45, PageNo0x00, NoOfPageIncrements);
                    Thread.CurrentThread.Join((int)HostDelay.Delay200ms);
                    (_objSensor.ObjBmiAsic as BmiAsic).ReadBytes(0x54, 10, PageNo0x00, NoOfPageIncrements);
                    Thread.CurrentThread.Join((int)HostDelay.Delay200ms);
                    _objSensor.ObjBmiAsic.Read((byte)0x5E);
                    Thread.CurrentThread.Join((int)HostDelay.Delay100ms);
                    (_objSensor.ObjBmiAsic as BmiAsic).ReadBytes(0x5F, 33, PageNo0x00, NoOfPageIncrements);
                    Thread.CurrentThread.Join((int)HostDelay.Delay200ms);
                }
            }
            else
            {
                (_objSensor.ObjBmiAsic as BmiAsic).ReadBytes(0x00, (byte)BMI263MemorymapSize0x00, PageNo0x00, NoOfPageIncrements);
                Thread.CurrentThread.Join((int)HostDelay.Delay100ms);
                _objSensor.ObjBmiAsic.Read((byte)0x26);
                Thread.CurrentThread.Join((int)HostDelay.Delay100ms);
                (_objSensor.ObjBmiAsic as BmiAsic).ReadBytes(0x27, 45, PageNo0x00, NoOfPageIncrements);
                Thread.CurrentThread.Join((int)HostDelay.Delay200ms);
                (_objSensor.ObjBmiAsic as BmiAsic).ReadBytes(0x54, 10, PageNo0x00, NoOfPageIncrements);
                Thread.CurrentThread.Join((int)HostDelay.Delay200ms);
                _objSensor.ObjBmiAsic.Read((byte)0x5E);
                Thread.CurrentThread.Join((int)HostDelay.Delay100ms);
                (_objSensor.ObjBmiAsic as BmiAsic).ReadBytes(0x5F, 33, PageNo0x00, NoOfPageIncrements);
                Thread.CurrentThread.Join((int)HostDelay.Delay200ms);
            }
        }

        public void WriteImage_BMI260(byte[] data)
        {
            // The image is written from the cached memory map in four blocks.
            byte[] tmpData = new byte[0];
            Array.Resize(ref tmpData, BMI263MemorymapSize0x00);
            // The first block is BMI263MemorymapSize0x00 bytes from address 0.
            Array.Copy(_objSensor.ObjBmiAsic._bmy4xyMMP.MemoryMap, 0, tmpData, 0, BMI263MemorymapSize0x00);
            Thread.CurrentThread.Join((int)HostDelay.Delay100ms);
            SensorObject.ObjBmiAsic.WriteBytes(0x00, tmpData, NoOfPageIncrements, PageNo0x00);
            // Clearing before each resize leaves the buffer zeroed, and the copy that follows
            // fills it completely.
            Array.Clear(tmpData, 0, tmpData.Length);
            Array.Resize(ref tmpData, 55);
            // The next block is 55 bytes from 0x27, covering 0x27–0x5D. 0x26 is not in any block,
            // so it is never written.
            Array.Copy(_objSensor.ObjBmiAsic._bmy4xyMMP.MemoryMap, 0x27, tmpData, 0, 55);
            Thread.CurrentThread.Join((int)HostDelay.Delay100ms);
            SensorObject.ObjBmiAsic.WriteBytes(0x27, tmpData, NoOfPageIncrements, PageNo0x00);
            Array.Clear(tmpData, 0, tmpData.Length);
            Array.Resize(ref tmpData, 1);
            // The single byte at 0x5E is written on its own, before the final block.
            Array.Copy(_objSensor.ObjBmiAsic._bmy4xyMMP.MemoryMap, 0x5E, tmpData, 0, 1);
            Thread.CurrentThread.Join((int)HostDelay.Delay100ms);
            SensorObject.ObjBmiAsic.WriteBytes(0x5E, tmpData, NoOfPageIncrements, PageNo0x00);
            Array.Clear(tmpData, 0, tmpData.Length);
            Array.Resize(ref tmpData, 33);
            // The final block is 33 bytes from 0x5F, covering 0x5F–0x7F. Each write is preceded by
            // a 100 ms pause.
            Array.Copy(_objSensor.ObjBmiAsic._bmy4xyMMP.MemoryMap, 0x5F, tmpData, 0, 33);
            Thread.CurrentThread.Join((int)HostDelay.Delay100ms);
            SensorObject.ObjBmiAsic.WriteBytes(0x5F, tmpData, NoOfPageIncrements, PageNo0x00);
        }
    }
}
