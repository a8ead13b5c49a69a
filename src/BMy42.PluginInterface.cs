/*
 * Runs a sensor evaluation view as a host plugin. Assigning Host registers the view, and ShowUI
 * then picks the sensor family from the board SID before building the UI. Communication setup
 * reads the stored settings from BMISensorConfig and pushes them into CInterfaceSelection, CAALX31
 * and the sensor ASIC object. HandleStreamingData sends the start command and locks settings
 * controls and child forms while data streams; StopandStartNewStreaming sends the stop command and
 * unlocks them. The shared flags _start, InterruptStreamingEnabled and _isbmiOIS decide which
 * controls change state. LoadSensorSettings parses a text register dump into _memoryMapValues and
 * writes it to the sensor, and DisposeAll tears down the worker, event subscriptions and child
 * forms.
 */
using BaseMasterView;
using BSTASICS;
using BSTAsics;
using BSTBoard;
using BSTCommunication;
using BSTMVDLLInterface;
using BSTProtocol;
using BSTSensors;
using BSTUserControlLib;
using BSTUtil;
using DataValidationUtility;
using Syncfusion.Windows.Forms.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using XMLConfigData;
using XMLConfigLib;

namespace BMy42
{
    public partial class BMy42 : BaseSensorView, IMVDLLPlugin
    {
        /// <summary>
        /// Chosen in ShowUI and read throughout the view to switch between the BMI260 and BMA4xy
        /// control sets, plotters and streaming paths.
        /// </summary>
        public SensorType CurrentSensorType { get; set; }

        /// <summary>
        /// The form stays hidden while InitUserInterface builds it and is shown only afterwards.
        /// The sensor type is set before that call, so initialisation code that reads
        /// CurrentSensorType sees the chosen family.
        /// </summary>
        public void ShowUI(string xmlFileName)
        {
            base.Visible = false;
            _xmlFileName = xmlFileName;
            // Only these two SID values select BMI260; every other value, including ones this code
            // does not know, falls through to BMA4xy.
            if (CBoard.SID == 440 || CBoard.SID == 504)
            {
                CurrentSensorType = SensorType.BMI260;   
            }
            else
            {
                CurrentSensorType = SensorType.BMA4xy;
                // _ramFilePath is set only on the BMA4xy branch, so for BMI260 it keeps whatever
                // value it already held. The path ends with a separator, so a file name can be
                // appended directly.
                _ramFilePath = Application.StartupPath + @"\BMAConfigurationFiles\";
            }
            InitUserInterface();
            this.Show();
        }

        /// <summary>
        /// Every assignment stores the host and then calls Register on it, so the host learns of
        /// this plugin as soon as it is attached.
        /// </summary>
        public IMVDLLPluginHost Host
        {
            get { return NextGenHost; }
            set
            {
                NextGenHost = value;
                NextGenHost.Register(this);
            }
        }

        /// <summary>
        /// Stops background work first, then drops event subscriptions, then closes each child form
        /// that exists, and closes this form last. Calling Join on the current thread with a
        /// timeout can never succeed, so it acts as a plain 500 ms pause on the calling thread.
        /// </summary>
        public void DisposeAll()
        {
            Thread.CurrentThread.Join(500);
            _isDisposing = true;
            _count = 0;
            // The run flag is cleared and a short sleep follows before CancelAsync, so a DoWork
            // loop that polls _RunBGWorker can see the stop request.
            _RunBGWorker = false;
            Thread.Sleep(10);
            // BackgroundWorker throws InvalidOperationException from CancelAsync unless
            // WorkerSupportsCancellation is true, which is why the call is guarded.
            if (this.bg.WorkerSupportsCancellation == true)
            {
                // Cancel the asynchronous operation.
                this.bg.CancelAsync();
            }
            // The handler is detached before Dispose, so the worker no longer holds a reference
            // back to this view.
            this.bg.DoWork -= new DoWorkEventHandler(Bgw_DoWork);
            this.bg.Dispose();

            if (null != _objHeadOrientation)
            {
                _objHeadOrientation.Close();
            }
            _objHeadOrientation = null;
            // Event subscriptions keep the subscriber reachable from the publisher and would let
            // callbacks run against a closed form, so they are removed before the forms close.
            Protocol.MemoryMapUpdate -= Protocol_MemoryMapUpdate;
            Protocol.Controlsupdate -= Protocol_Controlsupdate;

            Protocol.ReadWriteFullResponseEvent -= Protocol_MemoryMapUpdate;
            Protocol.Controlsupdate -= Protocol_Controlsupdate;
            CAALX31MMP.ASICPropertyUpdateEvent -= CAALX31MMP_ASICPropertyUpdateEvent;
            CAALX31MMP.BinaryViewUpdateEvent -= CAALX31MMP_BinaryViewUpdateEvent;

            if (objCustomMessagBox != null)
            {
                objCustomMessagBox.Dispose();
                objCustomMessagBox = null;
            }
            // FIFO reading and its thread flag are switched off before Close, so the view is told
            // to stop reading before its form goes away.
            if (_fifoView != null)
            {
                if (_fifoView.IsFIFOReadEnable)
                {
                    _fifoView.IsFIFOReadEnable = false;
                }
                _fifoView.ThreadRunning = false;
                _fifoView.CloseForm = true;
                _fifoView.Close();
            }
            if (_binaryView != null)
            {
                _binaryView.CloseForm = true;
                _binaryView.Close();
            }
            if (_interruptView != null)
            {
                _interruptView.CloseForm = true;
                _interruptView.Close();
            }
            if (null != _registerAccess)
            {
                _registerAccess.CloseForm = true;
                _registerAccess.Close();
            }
            if (null != _interrupts)
            {
                _interrupts.CloseForm = true;
                _interrupts.Close();
            }
            // The datalog file is closed before its form, so logged data is closed out even though
            // the form itself is only being shut.
            if (null != _dataExport)
            {
                _dataExport.objDataExport.CloseDatalogFile();
                _dataExport.CloseForm = true;
                _dataExport.Close();
            }
            if (null != _offsetView)
            {
                _offsetView.CloseForm = true;
                _offsetView.Close();
            }
            if (null != _selfTest)
            {
                _selfTest.CloseForm = true;
                _selfTest.Close();
            }
            if (null != _configForm)
            {
                _configForm.CloseForm = true;
                _configForm.Close();
            }
            if (null != this.InterfaceSelection)
            {
                this.InterfaceSelection.Close();
            }
            // These three objects are disposed rather than closed, and their fields are not set to
            // null.
            if (_firmwareUpdateForm != null)
            {
                _firmwareUpdateForm.Dispose();
            }
            if (ObjCRT != null)
            {
                ObjCRT.Dispose();
            }
            if (_objNVMProgramming != null)
            {
                _objNVMProgramming.Dispose();
            }
            // Runs after every child form has been handled, so this view closes last.
            base.Close();
        }

        /// <summary>
        /// Forwards focus requests from the host to this form.
        /// </summary>
        public void SetFocus()
        {
            base.Focus();
        }

        /// <summary>
        /// Lets the host trigger the panel layout logic after a size change.
        /// </summary>
        public void ResizeViews()
        {
            ResizePanels();
        }

        /// <summary>
        /// Each limit is read through a fresh GetBoardPowerDetails call. The min and max limits are
        /// assigned before SetVDDVDDIO, so both supplies are switched on at the configured levels
        /// with the new range already in place.
        /// </summary>
        private void SetBoardPowerDetails()
        {
            CBoard.VDDIOMaxValue = BMISensorConfig.GetBoardPowerDetails().BoardVDDIOMAX;
            CBoard.VDDIOMinValue = BMISensorConfig.GetBoardPowerDetails().BoardVDDIOMIN;
            CBoard.VDDMaxValue = BMISensorConfig.GetBoardPowerDetails().BoardVDDMAX;
            CBoard.VDDMinValue = BMISensorConfig.GetBoardPowerDetails().BoardVDDMIN;
            CBoard.SetVDDVDDIO(true, BMISensorConfig.GetBoardPowerDetails().BoardVDD,
                true, BMISensorConfig.GetBoardPowerDetails().BoardVDDIO);
        }

        /// <summary>
        /// Configures sensor communication interface
        /// </summary>
        public void ConfigSensorInterface()
        {
            // The stored settings are strings. Each one is converted to UInt16 and then to Byte
            // before the enum cast, so "2" becomes the enum member with value 2. A non-numeric
            // string throws FormatException, and a number above 255 throws OverflowException.
            CommunicationSetting commSettings = BMISensorConfig.GetCommSettings();
            CInterfaceSelection.SPILength = (ESPILength)Convert.ToByte(Convert.ToUInt16(commSettings.SPISettings.SelectedSPILength));
            CInterfaceSelection.SPISPEED = (ESPISpeed)Convert.ToByte(Convert.ToUInt16(commSettings.SPISettings.SelectedSPICSpeed));
            CInterfaceSelection.SPIMODE = (ESPIMode)Convert.ToByte(Convert.ToUInt16(commSettings.SPISettings.SelectedSPIMode));
            CInterfaceSelection.I2CSPEED = (EI2CSpeed)Convert.ToByte(Convert.ToUInt16(commSettings.I2CSettings.SelectedI2CSpeed));

            AsicConfiguredData _configuredData = BMISensorConfig.GetConfiguredBmiData();

            // The address is parsed as hexadecimal, so "18" gives 24.
            CAALX31.DeviceAddress = Convert.ToUInt16(_configuredData.objI2CDetails.LoadAddress, 16);
            // Only the first SPI configuration and its first chip select are used, so an empty
            // list throws here.
            _objSensor.ObjBmiAsic.ChipSelect = PopulateChipSelect(_configuredData.SPIConfigList[0].ChipSelect[0].PinType,
                _configuredData.SPIConfigList[0].ChipSelect[0].MultiIOPinNo);
            _objSensor.ObjBmiAsic.ProtocolSelect = (MultioIOMASKS)_configuredData.PSPin;

            // The analog switch follows the pin state flag of that same first chip-select entry.
            if (_configuredData.SPIConfigList[0].ChipSelect[0].MultiIOPinstate)
                _objSensor.ObjBmiAsic.AnalogSwitchState = EONOFF.ON;
            else
                _objSensor.ObjBmiAsic.AnalogSwitchState = EONOFF.OFF;
        }

        /// <summary>
        /// Get chip select
        /// </summary>
        /// <param name="pintype">pin type</param>
        /// <param name="pinno">pin no</param>
        /// <returns>chip select</returns>
        ESensorInterfaceCS PopulateChipSelect(string pintype, byte pinno)
        {
            EChipSelect _cs;

            // The test ignores case, but the name passed to Enum.Parse keeps the original casing
            // of pintype with the pin number appended. For example, "MultiIO" with pin 3 gives
            // "MultiIO3". Enum.Parse is case-sensitive, and a name with no matching member throws
            // ArgumentException.
            if (pintype.ToLower().Contains("multi"))
            {
                string strpin = pintype + Convert.ToString(pinno);
                _cs = (EChipSelect)Enum.Parse(typeof(EChipSelect), strpin);
            }
            else
                _cs = (EChipSelect)Enum.Parse(typeof(EChipSelect), pintype.ToLower());

            // The mapping goes through the numeric value of EChipSelect, not its name, so both
            // enums must share the same numbers.
            return (ESensorInterfaceCS)Convert.ToByte(_cs);
        }

        private void InitialSensorCommunication()
        {
            // Builds an I2C or SPI setup object from the stored speed, mode and length strings. It
            // records the interface on the sensor object and initialises the link.
            SensorCommunicationSetup sensorCom;
            List<AsicConfiguredData> _dataconfigAcl = BMISensorConfig.GetAsicConfiguredDataList();
            CommunicationSetting commSettings = BMISensorConfig.GetCommSettings();
            ESensorInterface sensorInterface;

            if (BMISensorConfig.IsI2CActive())
            {
                string i2cSpeed = commSettings.I2CSettings.SelectedI2CSpeed;
                sensorCom = new I2CCommunicationSetup(_dataconfigAcl, i2cSpeed);
                sensorInterface = ESensorInterface.I2C;
            }
            else
            {
                string CSpeed = commSettings.SPISettings.SelectedSPICSpeed;
                string CMode = commSettings.SPISettings.SelectedSPIMode;
                string Clength = commSettings.SPISettings.SelectedSPILength;

                sensorCom = new SPICommunicationSetup(_dataconfigAcl, CSpeed, Clength, CMode);
                sensorInterface = ESensorInterface.SPI;
            }
            // The interface is stored on the sensor object before Initialise runs.
            _objSensor.ObjSensorInterface = sensorInterface;
            sensorCom.Initialise(false, false);

            // Only the I2C path sets the power-down reset delay and power-cycles the sensor,
            // followed by a further 300 ms pause.
            if (BMISensorConfig.IsI2CActive())
            {
                sensorCom.ResetDelayForPowerDown = true;
                POReset();
                Thread.CurrentThread.Join(300);
            }
        }

        /// <summary>
        /// Power ON Reset
        /// </summary>
        public void POReset()
        {
            this.Cursor = Cursors.WaitCursor;
            // The present supply levels are captured first, so the power-on reset brings both
            // supplies back at the same voltages. The pauses add up to about 2.15 s on the calling
            // thread, with the wait cursor shown throughout.
            ushort VDD = CBoard.VDDValue;
            ushort VDDIO = CBoard.VDDIOValue;
            CBoard.SetVDDVDDIO(false, VDD, false, VDDIO);
            Thread.CurrentThread.Join(50);
            CBoard.SetVDDVDDIO(true, VDD, true, VDDIO);
            Thread.CurrentThread.Join(100);
            Thread.CurrentThread.Join(2000);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Passing true enables both reset buttons and gives them the active colour; passing false
        /// disables them and greys them out.
        /// </summary>
        public void DisableResetSettingsControls(bool enabled)
        {
            btnPOReset.Enabled = enabled;
            btnResetSensor.Enabled = enabled;

            if (enabled == true)
            {
                btnResetSensor.BackColor = Color.FromArgb(0, 59, 106);
                btnPOReset.BackColor = Color.FromArgb(0, 59, 106);
            }
            else
            {
                btnResetSensor.BackColor = SystemColors.ControlDark;
                btnPOReset.BackColor = SystemColors.ControlDark;
            }
        }

        public void HandleStreamingData(bool Start, bool newSession = false)
        {
            // With Start false, the work goes to StopandStartNewStreaming instead.
            if (Start)
            {
                // A StartStopStreaming command for the active feature goes out with sample
                // argument 0 and the board's target slot. After a 100 ms pause the decoder buffer
                // is cleared, so packets from before this point are dropped.
                if (InterruptStreamingEnabled)
                {
                    Protocol.Set.StartStopStreaming(EStreamingFeature.BMxxxInterruptData, 0, (CommandHeaderType)CBoard.TargetSlot);
                }
                else
                {
                    Protocol.Set.StartStopStreaming(EStreamingFeature.Acc_Mag_Temp, 0, (CommandHeaderType)CBoard.TargetSlot);
                }

                Thread.CurrentThread.Join(100);
                Protocol.ProtocolDecoder.StreamingData.M_ClearBuffer();
                // The datalog is prepared only for a new session, and only when the export form
                // exists.
                if (newSession && _dataExport != null)
                    _dataExport.objDataExport.PrepareDatalog();

                // Self-test is blocked during streaming; the gyro self-test button is touched only
                // for BMI260.
                if (_selfTest != null)
                {
                    _selfTest.btnTriggerSelfTest.Enabled = false;
                    _selfTest.btnTriggerSelfTest.BackColor = SystemColors.ControlDark;
                    if (CurrentSensorType == SensorType.BMI260)
                    {
                        _selfTest.btnGyroSelfTest.Enabled = false;
                        _selfTest.btnGyroSelfTest.BackColor = SystemColors.ControlDark;
                    }
                }
                // _start must be true before EnableControlsDuringStreaming runs further down,
                // because that method reads it to decide which sampling-rate controls to lock.
                _start = true;
                PlotterReset();

                Thread.CurrentThread.Join(100);

                // In interrupt streaming, the accel rate box shows the sampling rate looked up
                // from the selected ODR value. An ODR missing from _ODRSamplingRate leaves 0. The
                // selected item must be a KeyValuePair<string, int>, and no selection (index -1)
                // throws.
                if (InterruptStreamingEnabled)
                {
                    KeyValuePair<string, int> accODr = (KeyValuePair<string, int>)cmbAccODR.Items[cmbAccODR.SelectedIndex];
                    double samplingRate = 0;
                    _ODRSamplingRate.TryGetValue(accODr.Value, out samplingRate);
                    txtAccelSamplingRate.DoubleValue = samplingRate;
                }

                // BMA4xy always uses StartStreaming. BMI260 starts primary-interface streaming or
                // the OIS setup, depending on which radio button is checked.
                if (CurrentSensorType == SensorType.BMA4xy)
                    StartStreaming();
                else
                {
                    if (rdBtnPrimaryInterfaceData.Checked == true)
                    {
                        StartStreamingBmi260();
                    }
                    if (rdBtnOISData.Checked == true)
                    {
                        // The OIS path fixes the accel rate at 1600. It turns both polling
                        // commands off, computes the accel sampling time, and combines it with the
                        // current _gyroSamplingTime through CalculateGCD. It then sends the
                        // general streaming settings, turns polling back on, starts streaming and
                        // sizes _data to the parser's byte count plus 2. _gyroSamplingTime is not
                        // recomputed here.
                        ushort maxfrequency = 1600;
                        AccelPollingStreamingCommandBmi260OIS(false);
                        GyroPollingStreamingCommandBmi260OIS(false);
                        _accelSamplingTime = CInterfaceSelection.CalculateSensorSamplingTime(this._objSensor.ObjBmiAsic.SelectedSensorInterface,
                            Convert.ToDouble(maxfrequency), _accelSamples, bAccelAswstate);
                        CInterfaceSelection.SensorSamplingTime sensorSampleTime = CInterfaceSelection.CalculateGCD(_accelSamplingTime, _gyroSamplingTime);
                        Protocol.Set.GeneralStreamingSettings(2, 1, sensorSampleTime.SamplingTime,
                            sensorSampleTime.timeInUnits, (CommandHeaderType)CBoard.TargetSlot);
                        AccelPollingStreamingCommandBmi260OIS(true);
                        GyroPollingStreamingCommandBmi260OIS(true);

                        Protocol.Set.StartStopStreaming(EStreamingFeature.Acc_Mag_Temp, (ESamples)(255), (CommandHeaderType)170);

                        SetPlotXRangeAndResetSamples();
                        _data = new byte[_dataParser.TotalBytes + 2];
                    }
                }

                // In OIS mode the reset buttons are left as they are.
                if (!_isbmiOIS)
                {
                    DisableResetSettingsControls(false);
                }
                EnableControlsDuringStreaming(false);
                btnExportRegisters.Enabled = false;
                btnExportRegisters.BackColor = SystemColors.ControlDark;
                btnStartEvaluation.Enabled = false;
                btnStartEvaluation.BackColor = SystemColors.ControlDark;
                if (_configForm != null)
                {
                    _configForm.StreamingInProgress = true;
                }

                if (_fifoView != null)
                {
                    _fifoView.FIFOReadButtonStatus(false);
                }

                // The selection radios stay locked until StopandStartNewStreaming re-enables them.
                rdbSelection1.Enabled = false;
                rdbSelection2.Enabled = false;
                rdbSelection3.Enabled = false;
                rdbSelection4.Enabled = false;
                rdbselection5.Enabled = false;

                // Head-orientation buffers are emptied and the export form gets a new log object,
                // so each session starts with no old samples.
                if (IsBmi290HeadOrientationEnabled)
                {
                    if (_headOrientationQuadData != null)
                        _headOrientationQuadData.Clear();
                    if (_headOrientationConfigData != null)
                        _headOrientationConfigData.Clear();
                    if (_imuQuadData != null)
                        _imuQuadData.Clear();
                    if (_dataExport != null)
                    {
                        _dataExport.HeadOrientLogData = new HeadOrientationLogData();
                    }
                }
            }
            else
                StopandStartNewStreaming(newSession);
        }

        private void StopandStartNewStreaming(bool newSession)
        {
            // This stop path uses header 170 instead of the board's target slot.
            if (InterruptStreamingEnabled)
            {
                Protocol.Set.StartStopStreaming(EStreamingFeature.BMxxxInterruptData, 0, (CommandHeaderType)170);
            }
            else
            {
                Protocol.Set.StartStopStreaming(EStreamingFeature.Acc_Mag_Temp, 0, (CommandHeaderType)170);
            }
            // _start is cleared before EnableControlsDuringStreaming so that the sampling-rate
            // controls unlock. The 250 ms pause before clearing the buffer lets late packets
            // arrive and be discarded.
            _start = false;
            Thread.CurrentThread.Join(250);
            Protocol.ProtocolDecoder.StreamingData.M_ClearBuffer();
            // The logger reset runs only when a sensor-time logger exists.
            _sensorTimeLogger?.PerformStartLoggingReset();

            if (_interrupts != null)
            {
                _interrupts.ClearInterruptData();
            }
            // Ending the datalog mirrors PrepareDatalog on start and happens only for a new
            // session.
            if (newSession && _dataExport != null)
            {
                _dataExport.objDataExport.EndDatalog();
            }
            if (_selfTest != null)
            {
                _selfTest.btnTriggerSelfTest.Enabled = true;
                _selfTest.btnTriggerSelfTest.BackColor = Color.FromArgb(00, 59, 106);
                if (CurrentSensorType == SensorType.BMI260)
                {
                    _selfTest.btnGyroSelfTest.Enabled = true;
                    _selfTest.btnGyroSelfTest.BackColor = Color.FromArgb(00, 59, 106);
                }
            }

            if (!_isbmiOIS)
            {
                DisableResetSettingsControls(true);
            }
            EnableControlsDuringStreaming(true);
            btnExportRegisters.Enabled = true;
            btnExportRegisters.BackColor = Color.FromArgb(0, 59, 106);
            btnStartEvaluation.Enabled = true;
            btnStartEvaluation.BackColor = Color.FromArgb(0, 59, 106);

            // Parsed samples from the finished session are dropped, so the next session starts
            // with an empty list.
            _dataParser.StreamingDataList.Clear();

            if (_configForm != null)
            {
                _configForm.StreamingInProgress = false;
            }

            if (_fifoView != null)
            {
                _fifoView.FIFOReadButtonStatus(true);
            }

            if (InterruptStreamingEnabled)
                ResetInterruptStreamingConditions();

            rdbSelection1.Enabled = true;
            rdbSelection2.Enabled = true;
            rdbSelection3.Enabled = true;
            rdbSelection4.Enabled = true;
            rdbselection5.Enabled = true;

            // The accel config value is written back into the memory map only when byte 0 of the
            // cached map is 22 and both the hearable and auto-low-power flags are set.
            if (this.SensorObject.ObjBmiAsic._bmy4xyMMP[0] == 22 &&
                this.BMA456HearableConnected && this.AutoLowPowerEn)
            {
                UpdateAccConfigInfoinMemoryMap();
            }
        }

        private void UpdateAccConfigInfoinMemoryMap()
        {
            // TransmitToBoard is turned off around the write, so register 64 changes only in the
            // cached map and the binary view and is not sent to the board. It is turned back on
            // afterwards so later writes reach the board again.
            this.SensorObject.ObjBmiAsic._bmy4xyMMP.TransmitToBoard = false;
            this.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)64] = this._accConfigValue;
            if(_binaryView != null)
            {
                _binaryView.UpdateMemValue(64, this._accConfigValue);
            }
            this.SensorObject.ObjBmiAsic._bmy4xyMMP.TransmitToBoard = true;
        }

        /// <summary>
        /// The mag, head-orientation and fusion plotters are always reset. The accel, interrupt and
        /// gyro plotters are chosen by sensor family, and the current plotter is reset last.
        /// </summary>
        public void PlotterReset()
        {
            UserCtrlMagPlotter.ResetPLotter();
            ImuHeadOrientationPlotter.ResetPlotter();
            ImuFusionPlotter.ResetPlotter();
            if (CurrentSensorType == SensorType.BMI260)
            {
                UserCtrlAccelPlotterBmi260.ResetPLotter();
                UserCtrlInterruptsPlotter.ResetPLotter();
                UserCtrlGyroPlotter.ResetPlotter();
            }
            else
                UserCtrlAccelPlotter.ResetPLotter();
            objcurrentPlotter.ResetPLotter();
        }

        /// <summary>
        /// The state argument does not drive the sampling-rate controls. In interrupt streaming
        /// they are always disabled, even when streaming stops. Otherwise they are locked while
        /// _start is true. When streaming has stopped outside OIS mode they are re-enabled, and
        /// each rate text box is editable only if its custom option is selected.
        /// </summary>
        private void EnableControlsDuringStreaming(bool state)
        {
            if (InterruptStreamingEnabled)
            {
                rdbtnAcccustom.Enabled = false;
                rdbtnAccdefault.Enabled = false;
                txtAccelSamplingRate.Enabled = false;
                if (CurrentSensorType == SensorType.BMI260)
                {
                    rdbtnGyroCustom.Enabled = false;
                    rdbtnGyroDefault.Enabled = false;
                    txtGyroSamplingRate.Enabled = false;
                }
            }
            else
            {
                if (_start)
                {
                    rdbtnAcccustom.Enabled = false;
                    rdbtnAccdefault.Enabled = false;
                    radbtnCustomMagSamplingRate.Enabled = false;
                    radbtnDefaultMagSamplingRate.Enabled = false;
                    txtAccelSamplingRate.Enabled = false;
                    txtMagSamplingRate.Enabled = false;
                    if (CurrentSensorType == SensorType.BMI260)
                    {
                        rdbtnGyroCustom.Enabled = false;
                        rdbtnGyroDefault.Enabled = false;
                        txtGyroSamplingRate.Enabled = false;
                    }
                }
                else
                {
                    if (!_isbmiOIS)
                    {
                        rdbtnAcccustom.Enabled = true;
                        rdbtnAccdefault.Enabled = true;
                        radbtnCustomMagSamplingRate.Enabled = true;
                        radbtnDefaultMagSamplingRate.Enabled = true;
                        if (rdbtnAccdefault.Checked == true)
                        {
                            txtAccelSamplingRate.Enabled = false;
                        }
                        else
                        {
                            txtAccelSamplingRate.Enabled = true;
                        }

                        if (radbtnDefaultMagSamplingRate.Checked == true)
                        {
                            txtMagSamplingRate.Enabled = false;
                        }
                        else
                        {
                            txtMagSamplingRate.Enabled = true;
                        }
                        if (CurrentSensorType == SensorType.BMI260)
                        {
                            rdbtnGyroCustom.Enabled = true;
                            rdbtnGyroDefault.Enabled = true;
                            if (rdbtnGyroDefault.Checked == true)
                            {
                                txtGyroSamplingRate.Enabled = false;
                            }
                            else
                            {
                                txtGyroSamplingRate.Enabled = true;
                            }
                        }
                    }
                }
            }
            // The RAM update menu follows state only when RAM upload is available; otherwise it is
            // left unchanged.
            if (Utility.GetRAMUploadStatus())
            {
                RAMUpdateToolStripMenuItem.Enabled = state;
            }
            EnableControlsOnContextChange(state);
        }

        private void EnableControlsOnContextChange(bool state)
        {
            // Outside OIS mode, the enable checkboxes, the primary-data radio and the interrupt
            // and power-save options follow state. Once the pull-up is checked its box stays
            // disabled. The OIS radio is only ever disabled here, for the two listed ID
            // combinations on SPI; it is never enabled here.
            if (!_isbmiOIS)
            {
                chkAccelEnable.Enabled = state;
                chkMagEnable.Enabled = state;
                chkGyroEnable.Enabled = state;
                chkTempEnable.Enabled = state;
                rdBtnPrimaryInterfaceData.Enabled = state;
                if (chkPullUpEnable.Checked)
                {
                    chkPullUpEnable.Enabled = false;
                }
                else
                {
                    chkPullUpEnable.Enabled = state;
                }
                if (this.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 39 &&
                    this.IsTalvaVanImage && this._objSensor.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
                {
                    rdBtnOISData.Enabled = false;
                }
                else if (this.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 160 &&
                    this.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)1] == RevIdforBMI263C4Sample &&
                    this._objSensor.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
                {
                    rdBtnOISData.Enabled = false;
                }

                chkInterruptStreaming.Enabled = state;
                chkAdvancePowerSaveMode.Enabled = state;
            }
            else
            {
                // In OIS mode, only the listed ID combinations touch the radios: the primary-data
                // radio follows state and the OIS radio is disabled.
                if (this.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 39 ||
                    (this.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 160 && this.IsTalvaVanImage) ||
                    this.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)1] == RevIdforBMI263C4Sample)
                {
                    rdBtnPrimaryInterfaceData.Enabled = state;
                    rdBtnOISData.Enabled = false;
                }
            }
            // The ODR, bandwidth, performance and range combo boxes and the interrupt-view menu
            // follow state in every mode.
            cmbAccODR.Enabled = state;
            cmbAccBandwidth.Enabled = state;
            cmbAccPerformanceMode.Enabled = state;
            cmbAccRange.Enabled = state;

            cmbGyroBW.Enabled = state;
            cmbGyroODR.Enabled = state;
            cmbGyroPerformanceMode.Enabled = state;
            cmbGyroPrimaryRange.Enabled = state;

            cmbGyroNoisePerformanceMode.Enabled = state;

            interruptViewToolStripMenuItem.Enabled = state;
        }

        public void LoadSensorSettings(string filename)
        {
            // The file is a text register dump. The first line must contain the board's sensor
            // name, and the next three lines are skipped. A line shorter than 14 characters, or a
            // file that ends early, throws from Substring outside the try block.
            string filepath = (string)filename;
            int getRegValue = 0;
            StreamReader reader = new StreamReader(filepath);
            string str = reader.ReadLine();
            if (!str.Contains(BSTBoard.CBoard.SensorName))
            {
                MessageBox.Show("Please select a valid file to load data.", "Development Desktop", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                reader.Dispose();
                return;
            }

            str = reader.ReadLine();
            str = reader.ReadLine();
            str = reader.ReadLine();

            // Reads 128 lines, for registers 0x00 to 0x7F. Characters 10 to 13 of each line are
            // parsed as hex: "00A5" gives 165, and "01FF" gives 511, which the byte cast truncates
            // to 255.
            for (int count = 0; count <= 0x7F; count++)
            {
                str = reader.ReadLine();
                str = str.Substring(10, 4);
                str = Convert.ToString(str);
                try
                {
                    getRegValue = Convert.ToInt16(str, 16);
                }
                catch (Exception)
                {
                    // On a parse error, entries already stored in _memoryMapValues stay
                    // overwritten, but nothing is sent to the sensor.
                    MessageBox.Show("Register values stored are incorrect. Please load a valid file.", "Development Desktop", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    reader.Dispose();
                    return;
                }
                _memoryMapValues[(byte)count] = (byte)getRegValue;
            }
            // The sensor is written only after all 128 values have parsed.
            SendSensorSettings();
            reader.Dispose();
        }

        /// <summary>
        /// A value of 1 restores the full maximum sampling rates. Any other value first clamps
        /// current rates above _maxCOMSamplingRate down to it, so 800 becomes 500 when the limit is
        /// 500. The final assignments then set all three maxima to the same values as the first
        /// branch, so the branches differ only in the clamping and in the order of the BMI260 gyro
        /// steps.
        /// </summary>
        public void CommunicationInterfaceChanged(byte CInterface)
        {
            if (CInterface == 1)
            {
                txtAccelSamplingRate.MaximumValue = (double)_maxSamplingRate;
                txtMagSamplingRate.MaximumValue = (double)_maxSamplingRateMag;
                txtGyroSamplingRate.MaximumValue = (double)_maxSamplingRateGyro;
                if (CurrentSensorType == SensorType.BMI260)
                {
                    this.txtGyroSamplingRate.MaximumValue = (double)_maxSamplingRateGyro;
                    AddGyroODRItems(this.gyroODR);
                }
            }
            else
            {
                if (txtAccelSamplingRate.DoubleValue > _maxCOMSamplingRate)
                {
                    txtAccelSamplingRate.DoubleValue = (double)_maxCOMSamplingRate;
                }
                if (txtMagSamplingRate.DoubleValue > _maxCOMSamplingRate)
                {
                    txtMagSamplingRate.DoubleValue = (double)_maxCOMSamplingRate;
                }
                if (CurrentSensorType == SensorType.BMI260)
                {
                    if (txtGyroSamplingRate.DoubleValue > _maxCOMSamplingRate)
                    {
                        txtGyroSamplingRate.DoubleValue = (double)_maxCOMSamplingRate;
                    }
                    AddGyroODRItems(this.gyroODR);
                    this.txtGyroSamplingRate.MaximumValue = (double)_maxCOMSamplingRate;
                }
                txtAccelSamplingRate.MaximumValue = (double)_maxSamplingRate;
                txtMagSamplingRate.MaximumValue = (double)_maxSamplingRateMag;
                txtGyroSamplingRate.MaximumValue = (double)_maxSamplingRateGyro;
            }

        }

        private void SendSensorSettings()
        {
            WriteValuesInBMA4xy();
        }

        /// <summary>
        /// Writes the whole loaded buffer starting at register 0 and waits 1 s.
        /// </summary>
        private void WriteValuesInBMA4xy()
        {
            _objSensor.ObjBmiAsic.WriteBytes(0, _memoryMapValues, 1, (byte)0);
            Thread.CurrentThread.Join(1000);

            // Bits 0 and 2 of the loaded register 0x7D pick the case, and the four cases cover
            // every combination. For example, a loaded 0x0E masks to 0x04. Each case ORs those
            // bits into the cached value of 0x7D, so bits that are already set stay set. Bit 0
            // leads to a 4.5 s wait instead of 1 s, and bit 2 marks the accelerometer as enabled.
            byte streamingValue = (byte)(_memoryMapValues[0x7D] & 0x05);
            byte toWrite = 0x00;
            switch (streamingValue)
            {
                case 0:
                    toWrite = _objSensor.ObjBmiAsic._bmy4xyMMP[0x7D];
                    toWrite = Convert.ToByte(toWrite);
                    _objSensor.ObjBmiAsic.Write(0x7D, toWrite);
                    Thread.CurrentThread.Join(1000);
                    break;

                case 1:
                    toWrite = _objSensor.ObjBmiAsic._bmy4xyMMP[0x7D];
                    toWrite = Convert.ToByte(toWrite | 0x01);
                    _objSensor.ObjBmiAsic.Write(0x7D, toWrite);
                    Thread.CurrentThread.Join(4500);
                    break;

                case 4:
                    toWrite = _objSensor.ObjBmiAsic._bmy4xyMMP[0x7D];
                    toWrite = Convert.ToByte(toWrite | 0x04);
                    _objSensor.ObjBmiAsic.Write(0x7D, toWrite);
                    _accelEnabled = true;
                    Thread.CurrentThread.Join(1000);
                    break;

                case 5:
                    toWrite = _objSensor.ObjBmiAsic._bmy4xyMMP[0x7D];
                    toWrite = Convert.ToByte(toWrite | 0x05);
                    _objSensor.ObjBmiAsic.Write(0x7D, toWrite);
                    _accelEnabled = true;
                    Thread.CurrentThread.Join(4500);
                    break;
            }
        }

        /// <summary>
        /// The accel and gyro sampling times feed CalculateGCD in the OIS streaming path.
        /// </summary>
        public CInterfaceSelection.SensorSamplingTime _accelSamplingTime { get; set; }
        CInterfaceSelection.SensorSamplingTime _magSamplingTime { get; set; }
        public CInterfaceSelection.SensorSamplingTime _gyroSamplingTime { get; set; }
        /// <summary>
        /// Cleared by DisposeAll before the worker is cancelled.
        /// </summary>
        bool _RunBGWorker { get; set; }
        public AccelStreamingDataAssignment AccelData
        {
            get { return _accelStreamingData; }
        }

        public GyorStreamingDataAssignment GyroData
        {
            get
            {
                return _gyroStreamingData;
            }
        }
        /// <summary>
        /// Returns the accel plotter that belongs to CurrentSensorType, so callers get the right
        /// control without checking the family themselves.
        /// </summary>
        public UserControlPlotter AccelPlotter
        {
         get
            {
                if (CurrentSensorType == SensorType.BMA4xy)
                {
                    return UserCtrlAccelPlotter;                    
                }
                else
                {
                    return UserCtrlAccelPlotterBmi260;                    
                }

            }
        }

        public UserControlMagPlotter MagPlotter
        {
            get
            {
                return UserCtrlMagPlotter;
            }
        }

        public UserControlGyroPlotter GyroPlotter
        {
         get
            {
                return UserCtrlGyroPlotter;
            }

        }
    }
}
