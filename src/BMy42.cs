/*
 * Probes which of two auxiliary sensor types answers on the sensor's auxiliary interface, decodes
 * streamed magnetometer samples, and mirrors device-side setting changes into the settings combo
 * boxes. CheckAuxSensorConnectivity runs the AKM probe first and runs the BMM probe only when
 * AKMConnected is still false afterwards. Each probe writes a fixed register sequence through
 * _objSensor.ObjBmiAsic, pausing the calling thread between steps. Each probe then waits up to one
 * second on _resetEvent for its read to be answered. Register 0x7D is rewritten from the cached
 * register map _bmy4xyMMP, never from a fresh read. StreamAKMData turns a raw frame into public
 * axis and time properties, and CAALX31MMP_ASICPropertyUpdateEvent routes each device notification
 * to a handler that selects the matching combo box item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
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
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Syncfusion.Windows.Forms;

namespace BMy42
{
    public partial class BMy42 : BaseMasterView.BaseSensorView, IMVDLLPlugin
    {
        /// <summary>
        /// Backing store for MagSensorTime; it holds the already-scaled value, not the raw counter.
        /// </summary>
        private double _magSensorTime;

        /// <summary>
        /// Raw signed axis readings set by StreamAKMData; each is a 16-bit value sign-extended into
        /// an int, so it ranges from -32768 to 32767.
        /// </summary>
        public int AKMXValue { get; set; }

        public int AKMYValue { get; set; }

        public int AKMZValue { get; set; }

        /// <summary>
        /// Raw axis readings multiplied by 0.15 and rounded by Convert.ToInt32, which rounds halves
        /// to the nearest even number: raw 10000 gives 1500, raw 5 gives 0.75 and so 1, and raw -1
        /// gives -0.15 and so 0.
        /// </summary>
        public int AKMXµT { get; set; }

        public int AKMYµT { get; set; }

        public int AKMZµT { get; set; }

        /// <summary>
        /// The setter scales its input by 39.0625 before storing it, so the getter returns the
        /// scaled value: assigning 256 stores 10000, and assigning the getter's result back to the
        /// property would scale it a second time.
        /// </summary>
        public double MagSensorTime
        {
            get
            {
                return _magSensorTime;
            }
            set
            {
                _magSensorTime = 39.0625 * value;
            }
        }

        /// <summary>
        /// Set by StreamAKMData on every call: it is false only when all three raw axes of the
        /// latest sample are zero, and true otherwise.
        /// </summary>
        public bool AKMValidData { get; set; }

        private BSTUtil.ExportRegister _objExportRegister;

        private const byte MinimumCharectersLength = 25;

        private UserControlSelfTest objSelfTest;

        private UserControlPlotter currentInterruptPlotter;

        private UserControlPlotter currentAccelPlotter;

        private UserControlSelfTest.accelData postiveAxisData;

        private UserControlSelfTest.accelData negativeAxisData;

        private byte _auxConf;

        private const byte _secSpan = 5;

        private const uint CLOSE = 0x0010;

        private NVMProgramming _objNVMProgramming;

        public bool ResetPlotter { get; set; }

        private const byte DMADataRegisterAddress = 0x5E;

        private const byte DMADataBaseAddress = 0x5C;

        private const byte DMADataBaseNextAddressLSB = 0x5B;

        private string _ramFilePath;

        private bool _isHeadOrientationConfigReading;

        private bool _isNeedToResetHeadOrientationConfig;

        private HeadOrientation _objHeadOrientation;

        private string m_strChipId;

        private DockingManager dockingManager1;
        private GradientPanel panAccelPlotter;
        private GradientPanel panAccelPlotterBmi260;
        private GradientPanel panInterruptsPlotter;
        private GradientPanel panGeneralSettings;
        private UserControlPlotter UserCtrlAccelPlotter;
        private UserControlPlotter UserCtrlAccelPlotterBmi260;
        private UserControlPlotter UserCtrlInterruptsPlotter;
        private UserControlMagPlotter UserCtrlMagPlotter;
        private UserControlGyroPlotter UserCtrlGyroPlotter;
        private ImuUserControlPlotter ImuHeadOrientationPlotter;
        private ImuUserControlPlotter ImuFusionPlotter;
        private TabControlAdv tabconInterruptView;
        private ButtonAdv btnInterpretedViewWrite;
        private ButtonAdv btnInterpretedViewRead;
        private ButtonAdv btnSoftResetInterpretedView;
        private CustomNumUpdown numOffsetFiltZ;
        private CustomNumUpdown numOffsetFiltY;
        private CustomNumUpdown numOffsetFiltX;
        private ComboBoxAdv cmbGeneralFIFOSettingsOperationMode;
        private GradientLabel lblGeneralFIFOOverrun;
        private GradientLabel lblGeneralFIFOFifoFrameCounter;
        private GradientLabel lblGeneralFIFOOperationMode;
        private GradientLabel lblGeneralFIFOWatermark;
        private GradientLabel lbl1;
        private TabPageAdv tabPageAdv14;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox3;
        private UserControlPowerPlotter objcurrentPlotter;
        private System.Windows.Forms.Panel winpanSensorSettings;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem panelsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RAMUpdateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem accelerometerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem featureInterruptsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem magnetometerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem headOrientationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem headOrientationPlotterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem imuFusionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gyroscopeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem generalSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem defaultViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem crtToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem nvmProgramToolStripMenuItem1;
        private System.ComponentModel.BackgroundWorker bg;
        private CustomNumUpdown numFIFIframCounter;
        private CustomNumUpdown numWatermarkGenFIFO;
        private GradientLabel gradientLabel14;
        private System.Windows.Forms.SaveFileDialog saveFileDialogDataExport;
        private BarItem MagX;
        private BarItem MagY;
        private BarItem MagZunitsplot;
        private BarItem MagRaw;
        private BarItem MagLSB;
        private BarItem Magut;
        private System.Windows.Forms.ToolStripMenuItem SelfTestViewToolStripMenuItem;
        private GradientLabel lblBandwidth;
        private GradientLabel lblRange;
        private GradientLabel lblOpertionMode;
        private ButtonAdv btnResetSensor;
        private BarItem Interrupt1;
        private BarItem Interrupt2;
        private BarItem MagInterrupt1;
        private BarItem MagXaxisColor;
        private BarItem MagYaxisColor;
        private BarItem MagZaxisColor;
        private BarItem MagInt1Color;
        private BarItem barItem2;
        private BarItem barItem1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripMenuItem TrimPanelViewToolStripMenuItem;
        private SuperToolTip superToolTip1;
        private GradientLabel lblAdvancePowerSaveMode;
        private System.Windows.Forms.CheckBox chkAdvancePowerSaveMode;
        private GradientPanel MagPanel;
        private GradientLabel lblMagSettings;
        private GradientLabel lblMagODR;
        private ComboBoxAdv cmbMagODR;
        private NumericTextBox txtMagSamplingRate;
        private GradientLabel lblHz;
        private RadioButtonAdv radbtnCustomMagSamplingRate;
        private RadioButtonAdv radbtnDefaultMagSamplingRate;
        private GradientLabel lblMagCustomSamplingRate;
        private GradientPanel panMagPlotter;
        private GradientPanel panHeadOrientationPlotter;
        private GradientPanel panImuFusionPlotter;
        private ButtonAdv btnPOReset;
        private System.Windows.Forms.ToolStripMenuItem interruptsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem memoryMapToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem binaryViewToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem offsetViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fifoViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem interruptViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selfTestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem registerAccessToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dataExportToolStripMenuItem;
        private ButtonAdv btnExportRegisters;
        private System.Windows.Forms.Button btnStartEvaluation;
        private GradientPanel panCurrentplotter;
        private System.Windows.Forms.ToolStripMenuItem measurementsToolStripMenuItem;
        private GradientLabel lblmicroTesla;
        private NumericTextBox txtMagVectorLength;
        private GradientLabel lblMagVectorLength;
        private System.Windows.Forms.CheckBox chkInterruptStreaming;
        private GradientLabel lblInterruptstreaming;
        public System.Windows.Forms.CheckBox chkMagEnable;
        private GradientLabel lblMagEnable;
        public System.Windows.Forms.CheckBox chkAccelEnable;
        private GradientLabel lblAccelEnable;
        private GradientPanel PowerMeasurementPanel;
        private GradientLabel gradientLabel13;
        private GradientLabel gradientLabel11;
        private GradientLabel gradientLabel10;
        private GradientLabel gradientLabel12;
        private GradientLabel gradientLabel9;
        private GradientLabel gradientLabel8;
        private System.Windows.Forms.TextBox txtVDDIOPower;
        private System.Windows.Forms.TextBox txtVDDIOCurrent;
        private System.Windows.Forms.TextBox txtVDDIOVoltage;
        private System.Windows.Forms.TextBox txtVDDPower;
        private System.Windows.Forms.TextBox txtVDDCurrent;
        private System.Windows.Forms.TextBox txtVddVoltage;
        private GradientLabel gradientLabel5;
        private GradientLabel gradientLabel6;
        private GradientLabel gradientLabel7;
        private GradientLabel gradientLabel4;
        private GradientLabel gradientLabel1;
        private GradientLabel gradientLabel2;
        private GradientLabel gradientLabel3;
        private System.Windows.Forms.CheckBox chkTempEnable;
        private GradientLabel lblTempEnable;
        public System.Windows.Forms.CheckBox chkGyroEnable;
        private GradientLabel lblGyroEnable;
        private System.Windows.Forms.TabControl tabControlGeneralSettings;
        private System.Windows.Forms.TabPage tabPageAccelSettings;
        private GradientPanel AccelPanel;
        private NumericTextBox txtAccelSamplingRate;
        private GradientLabel lblAccHz;
        private RadioButtonAdv rdbtnAcccustom;
        private RadioButtonAdv rdbtnAccdefault;
        private GradientLabel lblAccsamplingrate;
        private GradientLabel lblAccsettings;
        private ComboBoxAdv cmbAccPerformanceMode;
        private GradientLabel lblAccPerformanceMode;
        private GradientLabel lblAccODR;
        private ComboBoxAdv cmbAccODR;
        private GradientLabel lblAccBandwidth;
        private ComboBoxAdv cmbAccBandwidth;
        private GradientLabel lblAccRange;
        private ComboBoxAdv cmbAccRange;
        private System.Windows.Forms.TabPage tabPageGyroSettings;
        private GradientPanel GyroPanel;
        private GradientLabel lblGyroHz;
        private GradientLabel lblGyroSamplingRate;
        private NumericTextBox txtGyroSamplingRate;
        private System.Windows.Forms.TableLayoutPanel tlbGyroSettings;
        private GradientLabel lblGyroRange;
        private GradientLabel lblGyroBW;
        private ComboBoxAdv cmbGyroBW;
        private ComboBoxAdv cmbGyroODR;
        private GradientLabel lblGyroODR;
        private GradientLabel lblGyroPerformanceMode;
        private ComboBoxAdv cmbGyroPerformanceMode;
        private GradientLabel lblOISRange;
        private GradientLabel lblPrimaryRange;
        private ComboBoxAdv cmbGyroPrimaryRange;
        private RadioButtonAdv rdbtnGyroCustom;
        private GradientLabel lblGyroSettings;
        private RadioButtonAdv rdbtnGyroDefault;
        private System.Windows.Forms.TabPage tabPageMagSettings;
        private GradientPanel SensorSettingsPanel;
        private DataValidationControl dataValidationUI;
        private System.Windows.Forms.TableLayoutPanel tlbSensorSettings;
        private GradientLabel lblSensorSettings;
        private System.Windows.Forms.Label lbldegCelcius;
        private System.Windows.Forms.TextBox txtTemperature;
        private System.Windows.Forms.Label lblTemperature;
        private System.Windows.Forms.RadioButton rdBtnOISData;
        private System.Windows.Forms.RadioButton rdBtnPrimaryInterfaceData;
        private GradientPanel panGyroPlotter;
        private GradientPanel panConfigurationSelection;
        private System.Windows.Forms.RadioButton rdbSelection2;
        private System.Windows.Forms.RadioButton rdbSelection1;
        private System.Windows.Forms.RadioButton rdbSelection3;
        private GradientLabel lableConfigurationSelection;
        private System.Windows.Forms.Label lblNoisePerformance;
        private ComboBoxAdv cmbGyroNoisePerformanceMode;
        public System.Windows.Forms.CheckBox chkPullUpEnable;
        private GradientLabel lblPullUpEnable;
        private System.Windows.Forms.RadioButton rdbSelection4;
        private System.Windows.Forms.RadioButton rdbselection5;

        private IMVDLLPluginHost NextGenHost;

        private bool featureIntAvailable;

        private byte _accelSamples;

        private byte _gyroSamples;

        private byte _magSamples;

        private double _vddVoltage;

        private double _vddCurrent;

        private double _vddioVoltage;

        private double _vddioCurrent;

        private byte[] _data;

        private double dMagVectorLength;

        private float[] _dataToExternalProcess;

        private Size _accelPlotterSize;

        private Size _gyroPlotterSize;

        /// <summary>
        /// The class-name argument is declared as IntPtr so that IntPtr.Zero can be passed, which
        /// makes FindWindow match on the window title alone.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
        private static extern IntPtr FindWindow(IntPtr ptr, string windowName);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr id, uint value, int param, int param2);

        /// <summary>
        /// Blocks the calling thread for the whole probe: at least 700 ms of fixed pauses when the
        /// AKM probe answers and 850 ms when the BMM probe runs too, plus up to one second for each
        /// wait on _resetEvent. Whichever probe answers, InitialiseMagSensor ends true and
        /// _formLoaded is set true.
        /// </summary>
        private void CheckAuxSensorConnectivity()
        {
            // Held false while the probes run; it is set back to true only after the register
            // rewrites below are done.
            InitialiseMagSensor = false;
            _checkAuxSensorConnectivity = true;
            CheckAKMSensorConnectivity();
            // AKMConnected is read only after CheckAKMSensorConnectivity has waited for the reply
            // to its read.
            if (!AKMConnected)
            {
                CheckBMMSensorConnectivity();
            }

            else
            {
                // Reached only when the AKM probe succeeded. The BMM probe does the same 0x7D
                // rewrite at its own end, so each path rewrites the register exactly once.
                byte value = _objSensor.ObjBmiAsic._bmy4xyMMP[0x7D];
                if (CurrentSensorType == SensorType.BMI260)
                {
                    // Forces bit 1 on and keeps only bits 1 and 2. A cached 0x05 becomes 0x07 &
                    // 0x06 = 0x06, and a cached 0x00 becomes 0x02.
                    value = Convert.ToByte((value | 0x2) & 0x6);
                    _objSensor.ObjBmiAsic.Write((byte)0x7D, value, EWriteRespone.WithoutResponse);
                    // Joining the current thread with a timeout cannot succeed, so it always
                    // blocks for the full 100 ms before the next access.
                    System.Threading.Thread.CurrentThread.Join(100);
                }
                else
                {
                    // Keeps only bit 2. A cached 0x05 becomes 0x04, and a cached 0x03 becomes
                    // 0x00.
                    value = Convert.ToByte(value & 0x4);
                    _objSensor.ObjBmiAsic.Write((byte)0x7D, value, EWriteRespone.WithoutResponse);
                    System.Threading.Thread.CurrentThread.Join(100);
                }
            }

            InitialiseMagSensor = true;
            _formLoaded = true;
        }

        /// <summary>
        /// Runs the BMM probe sequence: fixed writes to 0x7C, 0x4B and 0x4C, a type-dependent value
        /// at 0x6B, and two 0x4F/0x4E pairs. It then sets 0x4D to 0x40, issues two reads and waits
        /// for a reply. Afterwards it restores 0x4D to 0x0 and rewrites 0x7D.
        /// </summary>
        private void CheckBMMSensorConnectivity()
        {
            _objSensor.ObjBmiAsic.Write((byte)0x7C, (byte)0x0);
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x4B, (byte)0x20, 1);
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x4C, (byte)0x80, 1);
            System.Threading.Thread.CurrentThread.Join(50);
            // This is the only write that depends on the sensor type: BMA4xy writes 0x10 to 0x6B,
            // and every other type writes 0x20.
            if (CurrentSensorType == SensorType.BMA4xy)
            {
                _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x6B, (byte)(0x10), 1);
            }
            else
            {
                _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x6B, (byte)(0x20), 1);
            }

            // The two pairs are issued 0x4F then 0x4E, first with 0x1/0x4B and then with 0x2/0x4C.
            // The 0x4F writes pass 2 as their last argument, where the others pass 1.
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x4F, (byte)(0x1), 2);
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x4E, (byte)(0x4B), 1);
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x4F, (byte)(0x2), 2);
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x4E, (byte)(0x4C), 1);
            System.Threading.Thread.CurrentThread.Join(100);
            _objSensor.ObjBmiAsic.Write((byte)0x4D, (byte)(0x40));
            // Cleared just before the reads, so a signal left over from an earlier exchange cannot
            // end the WaitOne below early.
            _resetEvent.Reset();
            // First read. BMA4xy reads 0x0A here, so it reads 0x0A twice in total, while other
            // types first read one register at 0x04. On I2C, the BMI263 variant passes
            // ExtraBytesforI2CSingleRegister as the byte count instead of 1.
            if (CurrentSensorType == SensorType.BMA4xy)
            {
                _objSensor.ObjBmiAsic.Read((byte)0x0A);
            }

            else if (_objSensor.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.I2C)
            {
                if (Bmi2xyVariant == BMI2xyVariants.BMI263)
                {
                    _objSensor.ObjBmiAsic.ReadBytes((byte)0x04, ExtraBytesforI2CSingleRegister, 0, 1);
                }

                else
                {
                    _objSensor.ObjBmiAsic.ReadBytes((byte)0x04, 1, 0, 1);
                }
            }

            else
            {
                _objSensor.ObjBmiAsic.ReadBytes((byte)0x04, 1, 0, 1);
            }

            // Second read, always of 0x0A, with the same rule: only BMI263 on I2C uses ReadBytes
            // with ExtraBytesforI2CSingleRegister, and every other combination uses Read.
            if (_objSensor.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.I2C)
            {
                if (Bmi2xyVariant == BMI2xyVariants.BMI263)
                {
                    _objSensor.ObjBmiAsic.ReadBytes((byte)0x0A, ExtraBytesforI2CSingleRegister, 0, 1);
                }

                else
                {
                    _objSensor.ObjBmiAsic.Read((byte)0x0A);
                }
            }

            else
            {
                _objSensor.ObjBmiAsic.Read((byte)0x0A);
            }

            // Waits up to 1000 ms for _resetEvent. The returned bool is ignored, so the steps
            // below run the same way whether the signal arrived or the wait timed out.
            _resetEvent.WaitOne(1000);
            // Writes 0x4D back to 0x0 after the wait, replacing the 0x40 written before the reads.
            _objSensor.ObjBmiAsic.Write((byte)0x4D, (byte)0x0);
            // Same 0x7D rewrite as in CheckAuxSensorConnectivity, which skips it when this probe
            // ran. BMI260 gets (value | 0x2) & 0x6, and every other type gets value & 0x4.
            byte value = _objSensor.ObjBmiAsic._bmy4xyMMP[0x7D];
            if (CurrentSensorType == SensorType.BMI260)
            {
                value = Convert.ToByte((value | 0x2) & 0x6);
                _objSensor.ObjBmiAsic.Write((byte)0x7D, value, EWriteRespone.WithoutResponse);
                System.Threading.Thread.CurrentThread.Join(100);
            }

            else
            {
                value = Convert.ToByte(value & 0x4);
                _objSensor.ObjBmiAsic.Write((byte)0x7D, value, EWriteRespone.WithoutResponse);
                System.Threading.Thread.CurrentThread.Join(100);
            }
        }

        /// <summary>
        /// Runs the AKM probe sequence, with pauses of 300 ms and then 100 ms after each later
        /// step. It differs from the BMM probe in three ways: it sets bits 0 and 2 of 0x7D, it
        /// writes 0x01 rather than 0x40 to 0x4D, and it issues only one read. It leaves 0x4D and
        /// 0x7D as written; the caller adjusts 0x7D afterwards if AKMConnected is true, and
        /// otherwise the BMM probe rewrites it.
        /// </summary>
        private void CheckAKMSensorConnectivity()
        {
            // 0x6B receives 0x10 here for every sensor type, and again after the 0x4C write below.
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x6B, (byte)(0x10), 1);
            byte value = _objSensor.ObjBmiAsic._bmy4xyMMP[0x7D];
            // ORs bits 0 and 2 into the cached value: 0x02 becomes 0x07, and 0x04 becomes 0x05.
            value = Convert.ToByte(value | 0x05);
            _objSensor.ObjBmiAsic.Write((byte)0x7D, value, EWriteRespone.WithoutResponse);
            // 300 ms pause after the 0x7D write, the longest fixed pause in either probe.
            System.Threading.Thread.CurrentThread.Join(300);
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x4B, (byte)0x18, 1);
            System.Threading.Thread.CurrentThread.Join(100);
            _objSensor.ObjBmiAsic.Write((byte)0x7C, (byte)0x0);
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x4C, (byte)0x80, 1);
            System.Threading.Thread.CurrentThread.Join(100);
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x6B, (byte)0x10, 1);
            System.Threading.Thread.CurrentThread.Join(100);
            _objSensor.ObjBmiAsic.Write((byte)0x4D, (byte)(0x01));
            _resetEvent.Reset();
            // A single read of 0x0A, using the same byte-count rule as the BMM probe:
            // ExtraBytesforI2CSingleRegister only for BMI263 on I2C.
            if (_objSensor.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.I2C)
            {
                if (Bmi2xyVariant == BMI2xyVariants.BMI263)
                {
                    _objSensor.ObjBmiAsic.ReadBytes((byte)0x0A, ExtraBytesforI2CSingleRegister, 0, 1);
                }

                else
                {
                    _objSensor.ObjBmiAsic.Read((byte)0x0A);
                }
            }

            else
            {
                _objSensor.ObjBmiAsic.Read((byte)0x0A);
            }

            // Waits up to one second with the result ignored. The caller then decides from
            // AKMConnected whether to run the BMM probe.
            _resetEvent.WaitOne(1000);
        }

        /// <summary>
        /// Disabling also removes MagRaw from the MagUnits list. Enabling only re-enables the panel
        /// and does not add the item back.
        /// </summary>
        private void EnableMagPanel(bool enable)
        {
            MagPanel.Enabled = enable;
            if (!enable)
            {
                this.MagPlotter.MagUnits.RemoveItem(this.MagPlotter.MagRaw);
            }
        }

        /// <summary>
        /// Decodes one frame that starts at startPosition. Bytes 0-1, 2-3 and 4-5 are X, Y and Z as
        /// little-endian signed 16-bit values. streamingData must hold at least startPosition + 6
        /// bytes, and when length is above 6 the bytes at offsets 6, 7 and 8 are read as well.
        /// </summary>
        public void StreamAKMData(byte[] streamingData, byte startPosition, byte length)
        {
            // The low byte comes first. Bytes 0x10, 0x27 give 0x2710 = 10000, which is 1500 after
            // scaling. Bytes 0xFF, 0xFF give 0xFFFF, which the short cast turns into -1.
            AKMXValue = (short)((streamingData[(int)startPosition + 1] << 8) | streamingData[(int)startPosition]);
            AKMXµT = Convert.ToInt32(AKMXValue * 0.15);

            AKMYValue = (short)((streamingData[(int)startPosition + 3] << 8) | streamingData[(int)startPosition + 2]);
            AKMYµT = Convert.ToInt32(AKMYValue * 0.15);

            AKMZValue = (short)((streamingData[(int)startPosition + 5] << 8) | streamingData[(int)startPosition + 4]);
            AKMZµT = Convert.ToInt32(AKMZValue * 0.15);

            // A sample with all three raw axes at zero is marked as not valid.
            if (AKMXValue == 0 && AKMYValue == 0 && AKMZValue == 0)
            {
                this.AKMValidData = false;
            }
            else
            {
                this.AKMValidData = true;
            }

            // Only frames longer than 6 bytes carry the time field; shorter frames leave
            // MagSensorTime at its previous value.
            if (length > 6)
            {
                byte bofSensorTimeByte0 = 0;
                byte bofSensorTimeByte1 = 0;
                byte bofSensorTimeByte2 = 0;

                bofSensorTimeByte0 = streamingData[(int)startPosition + 6];
                bofSensorTimeByte1 = streamingData[(int)startPosition + 7];
                bofSensorTimeByte2 = streamingData[(int)startPosition + 8];

                // Assembles a 24-bit little-endian counter. Bytes 0x00, 0x01, 0x00 give 256, which
                // the MagSensorTime setter stores as 10000.
                MagSensorTime = (uint)(bofSensorTimeByte2 << 16 | bofSensorTimeByte1 << 8 | bofSensorTimeByte0);
            }
        }

        public byte ComPageRegister { get; set; }

        public string AccelODR { get; set; }

        public CRT ObjCRT { get; set; }

        public string AccelBW { get; set; }

        public string AccelRange { get; set; }

        public string MagODR { get; set; }

        public string PerformanceMode { get; set; }

        public string GyroODR { get; set; }

        public string GyroBW { get; set; }

        public string GyroRange { get; set; }

        public string OISRange { get; set; }

        public string GyroPerformanceMode { get; set; }

        public string GyroNoisePerformanceMode { get; set; }

        /// <summary>
        /// Routes each property-update notification to the handler for that setting and passes the
        /// device-side index along. Response types not listed in the switch are ignored.
        /// </summary>
        private void CAALX31MMP_ASICPropertyUpdateEvent(CAALX31MMP.ResponseType response, byte index)
        {
            switch (response)
            {
                case BSTASICS.CAALX31MMP.ResponseType.AccODR:
                    {
                        HandleAccelODR(index);
                        break;
                    }

                case BSTASICS.CAALX31MMP.ResponseType.AccRange:
                    {
                        HandleAccelRange(index);
                        break;
                    }

                case BSTASICS.CAALX31MMP.ResponseType.MagODR:
                    {
                        HandleMagODR(index);
                        break;
                    }

                case BSTASICS.CAALX31MMP.ResponseType.AccPerformMode:
                    {
                        HandlePerformanceMode(index);
                        break;
                    }

                case BSTASICS.CAALX31MMP.ResponseType.GyroODR:
                    {
                        HandleGyroODR(index);
                        break;
                    }

                case BSTASICS.CAALX31MMP.ResponseType.GyroRange:
                    {
                        HandleGyroRange(index);
                        break;
                    }

                case BSTASICS.CAALX31MMP.ResponseType.GyroPerformanceMode:
                    {
                        HandleGyroPerformanceMode(index);
                        break;
                    }

                case BSTASICS.CAALX31MMP.ResponseType.GyroNoisePerformanceMode:
                    {
                        HandleGyroNoisePerformanceMode(index);
                        break;
                    }

                case BSTASICS.CAALX31MMP.ResponseType.GyroBandWidth:
                    {
                        HandleGyroBW(index);
                        break;
                    }

                case BSTASICS.CAALX31MMP.ResponseType.AdvancePowerSave:
                    {
                        HandleAdvancePowerSave(index);
                        break;
                    }

                case BSTASICS.CAALX31MMP.ResponseType.AccEnable:
                    {
                        HandleAccelEnable(index);
                        break;
                    }

                case BSTASICS.CAALX31MMP.ResponseType.MagEnable:
                    {
                        HandleMagEnable(index);
                        break;
                    }

                case BSTASICS.CAALX31MMP.ResponseType.GyroEnable:
                    {
                        HandleGyroEnable(index);
                        break;
                    }

                case BSTASICS.CAALX31MMP.ResponseType.TempEnable:
                    {
                        HandleTempEnable(index);
                        break;
                    }
            }
        }

        /// <summary>
        /// Selects the first ODR item whose value, converted to a byte, equals index; when nothing
        /// matches, the current selection stays as it is. The items must be KeyValuePair&lt;string,
        /// int&gt; because foreach casts each one. An item value outside 0 to 255 makes
        /// Convert.ToByte throw an OverflowException.
        /// </summary>
        private void HandleAccelODR(byte index)
        {
            foreach (KeyValuePair<string, int> objKeyValuePair in cmbAccODR.Items)
            {
                if (Convert.ToByte(objKeyValuePair.Value) == index)
                {
                    cmbAccODR.SelectedItem = objKeyValuePair;
                    break;
                }
            }
        }

        /// <summary>
        /// Same first-match search as HandleAccelODR, but this combo's items are DictionaryEntry
        /// objects, whose Value is converted to a byte before the comparison.
        /// </summary>
        private void HandleAccelRange(byte index)
        {
            foreach (DictionaryEntry objDictionary in cmbAccRange.Items)
            {
                if (Convert.ToByte(objDictionary.Value) == index)
                {
                    cmbAccRange.SelectedItem = objDictionary;
                    break;
                }
            }
        }

        /// <summary>
        /// Selects the mag ODR item for index in three steps: drop the reserved entry if it is
        /// present, try to match an existing item, and fall back to PopulateMagODR(index) when
        /// nothing matches. RecommendedODRlevel(index) runs afterwards in every case, matched or
        /// not.
        /// </summary>
        private void HandleMagODR(byte index)
        {
            bool missing = true;

            // Built only for its Key. Both Keys are typed object, so == below compares references,
            // and it matches a stored key that is the same interned "Reserved" literal.
            DictionaryEntry reserved = new DictionaryEntry("Reserved", index);
            foreach (DictionaryEntry listIs in cmbMagODR.Items)
            {
                // RemoveAt takes the fixed position 11, not the position where the entry was
                // found. The break leaves the loop right after the removal, so the enumeration
                // does not continue over the changed list.
                if (listIs.Key == reserved.Key)
                {
                    cmbMagODR.Items.RemoveAt(11);
                    break;
                }
            }

            // Second pass over the list as it stands after any removal; missing stays true only if
            // no item's value equals index.
            foreach (DictionaryEntry objDictionary in cmbMagODR.Items)
            {
                if (Convert.ToByte(objDictionary.Value) == index)
                {
                    cmbMagODR.SelectedItem = objDictionary;
                    missing = false;
                    break;

                }
            }

            if (missing)
            {
                PopulateMagODR(index);
            }

            RecommendedODRlevel(index);
        }
    }
}
