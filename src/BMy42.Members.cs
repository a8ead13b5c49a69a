using System;
using System.Collections;
using System.Collections.Generic;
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
        #region Enums

        /// <summary>
        /// Positions of the INT1 settings saved in interrupt1State, in the order
        /// CollectTheStateofInterruptParameters adds them.
        /// </summary>
        private enum interruptParameters
        {
            INT1_LVL,
            INT1_OEN,
            INT1_EDGE_DRDY
        }

        #endregion

        #region Constants

        /// <summary>
        /// Page argument of a read or write that stays on register page 0.
        /// </summary>
        private const byte PageNo0x00 = 0;

        /// <summary>
        /// Page-increment argument of a read or write: one page is accessed.
        /// </summary>
        private const byte NoOfPageIncrements = 1;

        /// <summary>
        /// The value 0 passed as the request argument of a read.
        /// </summary>
        private const byte ZERO = 0;

        /// <summary>
        /// The value 1 passed as a byte count or page argument of a read.
        /// </summary>
        private const byte ONE = 1;

        /// <summary>
        /// Length of the first register block of the image, 0x00 to 0x25; 0x26 is read on its own.
        /// </summary>
        private const byte BMI263MemorymapSize0x00 = 0x26;

        /// <summary>
        /// Length of the head-orientation data entry read and written through the data-entry port.
        /// </summary>
        private const byte HeadOrientationBytes = 16;

        /// <summary>
        /// The dummy byte a SPI read returns before the register data.
        /// </summary>
        private const byte ExtraByteInSpi = 1;

        /// <summary>
        /// Registers 0x0C to 0x1A, the first block read on each INT1 data-ready event.
        /// </summary>
        private const ushort numOfRegChunk1 = 15;

        /// <summary>
        /// Registers 0x1D to 0x23, the second block read on each INT1 data-ready event.
        /// </summary>
        private const ushort numOfRegChunk2 = 7;

        /// <summary>
        /// Milliseconds VDD and VDDIO stay off during a power-on reset.
        /// </summary>
        private const int DelayForPowerDown = 500;

        /// <summary>
        /// Highest ODR code (800 Hz) that SPI delivers in full.
        /// </summary>
        private const int _odrLevelSPI = 11;

        /// <summary>
        /// Highest ODR code (200 Hz) that I2C standard mode delivers in full.
        /// </summary>
        private const int _odrLevelI2CStandardMode = 9;

        /// <summary>
        /// Highest ODR code (400 Hz) that I2C fast mode delivers in full.
        /// </summary>
        private const int _odrLevelI2CFastMode = 10;

        /// <summary>
        /// Highest accelerometer sampling rate in Hz (the 1600 Hz ODR).
        /// </summary>
        private const int _maxSamplingRate = 1600;

        /// <summary>
        /// Highest magnetometer sampling rate in Hz (the 800 Hz ODR).
        /// </summary>
        private const int _maxSamplingRateMag = 800;

        /// <summary>
        /// Highest gyroscope sampling rate in Hz (the 3200 Hz ODR).
        /// </summary>
        private const int _maxSamplingRateGyro = 3200;

        /// <summary>
        /// Highest sampling rate in Hz over a COM link.
        /// </summary>
        private const int _maxCOMSamplingRate = 400;

        /// <summary>
        /// Seconds of samples a plotter keeps before it is cleared.
        /// </summary>
        private const short _ringBufferDuration = 10;

        /// <summary>
        /// First BMM trim register; the trim values are read from here upward.
        /// </summary>
        private const byte BMMFirstTrimRegister = 0x5D;

        /// <summary>
        /// Last BMM trim register.
        /// </summary>
        private const byte BMMLastTrimRegister = 0x71;

        #endregion

        #region Public properties

        /// <summary>
        /// Extra byte an I2C read of the BMI263 returns in front of the register data.
        /// </summary>
        public byte ExtraByteInI2C { get; } = 1;

        /// <summary>
        /// Length of a single-register read of the BMI263 over I2C: the register and the extra byte.
        /// </summary>
        public byte ExtraBytesforI2CSingleRegister { get; } = 2;

        /// <summary>
        /// Revision id (register 0x01) of the BMI263 C3 sample.
        /// </summary>
        public byte RevIdforBMI263C3Sample { get; } = 0x30;

        /// <summary>
        /// Revision id (register 0x01) of the BMI263 C4 sample.
        /// </summary>
        public byte RevIdforBMI263C4Sample { get; } = 0x40;

        /// <summary>
        /// True when the aux magnetometer answered the AKM probe.
        /// </summary>
        public bool AKMConnected { get; set; }

        /// <summary>
        /// Accelerometer resolution in bits.
        /// </summary>
        public byte AccelResolution { get; set; }

        /// <summary>
        /// True when the sensor runs with auto low power enabled.
        /// </summary>
        public bool AutoLowPowerEn { get; set; }

        /// <summary>
        /// True when the hearable image of the BMA456 is flashed.
        /// </summary>
        public bool BMA456HearableConnected { get; set; }

        /// <summary>
        /// True when the BMI270 context image is flashed.
        /// </summary>
        public bool BMI270ContextImage { get; set; }

        /// <summary>
        /// True when the hearable context image is flashed.
        /// </summary>
        public bool HearableContext { get; set; }

        /// <summary>
        /// True when the wearable image (BMI270 wh feature layout) is flashed.
        /// </summary>
        public bool _bmi270wh;

        /// <summary>
        /// True when the Fenle release image is flashed.
        /// </summary>
        public bool IsTalvaVanImage { get; set; }

        /// <summary>
        /// True while the magnetometer still has to be initialised when it is enabled.
        /// </summary>
        public bool InitialiseMagSensor { get; set; }

        /// <summary>
        /// True while interrupt streaming is selected.
        /// </summary>
        public bool InterruptStreamingEnabled { get; set; }

        /// <summary>
        /// True when the image must be written in burst continuous mode.
        /// </summary>
        public bool NeedBurstContinuousWrite { get; set; }

        /// <summary>
        /// Set by the FIFO view when FIFO streaming starts.
        /// </summary>
        public bool InterruptViewClearHWInterrupts { get; set; }

        /// <summary>
        /// True while the board streams (the view's streaming state).
        /// </summary>
        public bool IsStreaming
        {
            get { return _start; }
        }

        /// <summary>
        /// The BMI2xy variant detected from the chip id.
        /// </summary>
        public BMI2xyVariants Bmi2xyVariant { get; set; }

        /// <summary>
        /// What the pending register read is for; the memory map update routes the reply by it.
        /// </summary>
        public ReadRequestType ReadType { get; set; }

        /// <summary>
        /// Gyroscope cross-sensitivity value, sign-extended from its 7-bit field.
        /// </summary>
        public short SignExtendedGyroCrossSenseValue { get; set; }

        /// <summary>
        /// Version number of the flashed configuration image.
        /// </summary>
        public ushort _versionNumber;

        /// <summary>
        /// Feature names routed to each GPIO bit offset, taken from the configuration reader.
        /// </summary>
        public Dictionary<ushort, string> GPIOFeatureMap { get; set; } = new Dictionary<ushort, string>();

        /// <summary>
        /// Feature names shown for each interrupt plot channel, keyed by the channel's menu id.
        /// </summary>
        public Dictionary<string, string> FeaturesAndIntMapping { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Register page, base address, offset, bit length and bit position of the CRT fields.
        /// </summary>
        public Dictionary<string, List<int>> _crtRelatedInformation = new Dictionary<string, List<int>>();

        /// <summary>
        /// Reader of the decrypted configuration of the flashed image.
        /// </summary>
        public ConfigReader reader;

        /// <summary>
        /// Magnetometer data of the streamed packets.
        /// </summary>
        public MagStreamingDataAssignment MagData
        {
            get { return _magStreamingDataAssignment; }
        }

        #endregion

        #region Menu item check states

        /// <summary>
        /// Check state of the Binary View menu item; the binary view unticks it when it closes.
        /// </summary>
        public bool BinaryViewMenuItemCheckState
        {
            get { return binaryViewToolStripMenuItem1.Checked; }
            set { binaryViewToolStripMenuItem1.Checked = value; }
        }

        /// <summary>
        /// Check state of the NVM Program menu item; the NVM window unticks it when it closes.
        /// </summary>
        public bool NVMProgramMenuItemCheckState
        {
            get { return nvmProgramToolStripMenuItem1.Checked; }
            set { nvmProgramToolStripMenuItem1.Checked = value; }
        }

        /// <summary>
        /// Check state of the Interrupts menu item; the interrupts window unticks it when it closes.
        /// </summary>
        public bool InterruptsMenuItemcheckState
        {
            get { return interruptsToolStripMenuItem.Checked; }
            set { interruptsToolStripMenuItem.Checked = value; }
        }

        /// <summary>
        /// Check state of the Offset View menu item; the offset view unticks it when it closes.
        /// </summary>
        public bool OffsetViewMenuItemCheckState
        {
            get { return offsetViewToolStripMenuItem.Checked; }
            set { offsetViewToolStripMenuItem.Checked = value; }
        }

        /// <summary>
        /// Check state of the CRT menu item; the CRT window unticks it when it closes.
        /// </summary>
        public bool CRTMenuItemCheckState
        {
            get { return crtToolStripMenuItem1.Checked; }
            set { crtToolStripMenuItem1.Checked = value; }
        }

        /// <summary>
        /// Check state of the RAM Update menu item; the RAM update window unticks it when it closes.
        /// </summary>
        public bool RamUpdateMenuItemCheckState
        {
            get { return RAMUpdateToolStripMenuItem.Checked; }
            set { RAMUpdateToolStripMenuItem.Checked = value; }
        }

        /// <summary>
        /// Check state of the Configuration menu item; the configuration window unticks it when it
        /// closes.
        /// </summary>
        public bool ImageConfigurationMenuItemCheckState
        {
            get { return ConfigurationToolStripMenuItem.Checked; }
            set { ConfigurationToolStripMenuItem.Checked = value; }
        }

        /// <summary>
        /// Check state of the FIFO View menu item; the FIFO view unticks it when it closes.
        /// </summary>
        public bool FIFOViewMenuItemCheckState
        {
            get { return fifoViewToolStripMenuItem.Checked; }
            set { fifoViewToolStripMenuItem.Checked = value; }
        }

        /// <summary>
        /// Check state of the Register Access menu item; the register access window unticks it when
        /// it closes.
        /// </summary>
        public bool RegisterAccessMenuItemCheckState
        {
            get { return registerAccessToolStripMenuItem.Checked; }
            set { registerAccessToolStripMenuItem.Checked = value; }
        }

        /// <summary>
        /// Check state of the Data Export menu item; the data export window unticks it when it
        /// closes.
        /// </summary>
        public bool DataExportMenuItemCheckState
        {
            get { return dataExportToolStripMenuItem.Checked; }
            set { dataExportToolStripMenuItem.Checked = value; }
        }

        /// <summary>
        /// Check state of the Interrupt View menu item; the interrupt view unticks it when it closes.
        /// </summary>
        public bool InterruptViewMenuItemCheckState
        {
            get { return interruptViewToolStripMenuItem.Checked; }
            set { interruptViewToolStripMenuItem.Checked = value; }
        }

        /// <summary>
        /// Check state of the Self Test menu item; the self-test window unticks it when it closes.
        /// </summary>
        public bool SelfTestMenuItemCheckState
        {
            get { return selfTestToolStripMenuItem.Checked; }
            set { selfTestToolStripMenuItem.Checked = value; }
        }

        #endregion

        #region Tool windows

        /// <summary>
        /// The feature configuration window.
        /// </summary>
        public ConfigForm _configForm;

        /// <summary>
        /// The RAM update window; it also holds the configurations of the flashed image.
        /// </summary>
        public FirmwareUpdate _firmwareUpdateForm;

        /// <summary>
        /// The data export window.
        /// </summary>
        public DataExport _dataExport;

        /// <summary>
        /// The register access window.
        /// </summary>
        public RegisterAccess _registerAccess;

        /// <summary>
        /// The interrupt view window.
        /// </summary>
        public InterruptView _interruptView;

        /// <summary>
        /// The self-test window.
        /// </summary>
        public SelfTest _selfTest;

        /// <summary>
        /// The binary view window.
        /// </summary>
        public BinaryView _binaryView;

        /// <summary>
        /// The FIFO view window.
        /// </summary>
        public FIFOView _fifoView;

        /// <summary>
        /// The interrupts (LED) window.
        /// </summary>
        public Interrupts _interrupts;

        /// <summary>
        /// The offset view window.
        /// </summary>
        public OffsetView _offsetView;

        /// <summary>
        /// The sensor interface dialog of the last SensorInterface call.
        /// </summary>
        private InterfaceSelection InterfaceSelection { get; set; }

        /// <summary>
        /// Asks which Android feature set the BMA4xy image is for.
        /// </summary>
        private CustomMessageBox _customMessageBox;

        /// <summary>
        /// Shows the engineering-sample notice.
        /// </summary>
        private CustomMessageBox objCustomMessagBox = new CustomMessageBox();

        #endregion

        #region Private properties

        /// <summary>
        /// True when the BMA422 Galvorio image is flashed.
        /// </summary>
        private bool BMA422GalvorioImage { get; set; }

        /// <summary>
        /// True when the BMA455 Galvorio image is flashed.
        /// </summary>
        private bool BMA455GalvorioImage { get; set; }

        /// <summary>
        /// True when the BMI260 low power image is flashed.
        /// </summary>
        private bool BMI260LPD { get; set; }

        /// <summary>
        /// True when the BMI260 tap image is flashed.
        /// </summary>
        private bool BMI260Tap { get; set; }

        /// <summary>
        /// True when the sensor xml marks an engineering version.
        /// </summary>
        private bool EngineeringVersion { get; set; }

        /// <summary>
        /// Whether the sensor xml shows the register export.
        /// </summary>
        private bool ExportRegVisibility { get; set; }

        /// <summary>
        /// True while BMI290 head orientation is switched on.
        /// </summary>
        private bool IsBmi290HeadOrientationEnabled { get; set; }

        /// <summary>
        /// True while the IMU fusion plotter is shown.
        /// </summary>
        private bool IsImuPlotterEnabled
        {
            get { return imuFusionToolStripMenuItem.Checked; }
        }

        /// <summary>
        /// True when the minimal image is flashed.
        /// </summary>
        private bool MinimalImage { get; set; }

        /// <summary>
        /// Last value read from register 0x2A (RAM update status).
        /// </summary>
        private byte FirmwareUpdateResponse { get; set; }

        /// <summary>
        /// Feature page (register 0x2F) to return to after a feature page read.
        /// </summary>
        private byte CurrentDMRPage { get; set; }

        /// <summary>
        /// Register page (bit 4 of 0x7F) of the register access window.
        /// </summary>
        private byte PageNo { get; set; }

        /// <summary>
        /// Name, without extension, of the RAM image last downloaded.
        /// </summary>
        private string BinaryFileName { get; set; }

        /// <summary>
        /// Reader of the sensor xml the host hands over in ShowUI.
        /// </summary>
        public XMLConfigLib.ReadBmiSensorConfig BMISensorConfig { get; private set; }

        #endregion

        #region Private fields

        /// <summary>
        /// True when control changes are written to the sensor; false while replies update them.
        /// </summary>
        private bool bTransmit;

        /// <summary>
        /// True while streaming runs.
        /// </summary>
        private bool _start;

        /// <summary>
        /// True once the host disposes the view; replies are then ignored.
        /// </summary>
        private bool _isDisposing;

        /// <summary>
        /// True once the aux sensor probe at load time has run.
        /// </summary>
        private bool _formLoaded;

        /// <summary>
        /// True while the aux magnetometer probe waits for its reply.
        /// </summary>
        private bool _checkAuxSensorConnectivity;

        /// <summary>
        /// True while the accelerometer self-test runs.
        /// </summary>
        private bool _isSelfTest;

        /// <summary>
        /// True while the magnetometer settings are shown.
        /// </summary>
        private bool _magControlsVisible;

        /// <summary>
        /// True when the configuration window has to be built after the next RAM download.
        /// </summary>
        private bool _ramUpdate;

        /// <summary>
        /// True during the start-up sequence of BMy42_Shown.
        /// </summary>
        private bool _ramUpdateAfterUILoad;

        /// <summary>
        /// True while the identification registers are read.
        /// </summary>
        private bool _updateChipId;

        /// <summary>
        /// True when the board SID picked the BMA4xy variant.
        /// </summary>
        private bool _variantFound;

        /// <summary>
        /// True while DMA content is written to a BMA4xy.
        /// </summary>
        private bool _writeDMAContent;

        /// <summary>
        /// True while the pull-up image is flashed.
        /// </summary>
        private bool _isPullupImage;

        /// <summary>
        /// True while the flashed image is checked for the Fenle release.
        /// </summary>
        private bool _findTalvavanRAMImage;

        /// <summary>
        /// True while the data registers are read for a register export.
        /// </summary>
        private bool _readDataRegistersForExport;

        /// <summary>
        /// True when loading settings enabled the accelerometer.
        /// </summary>
        private bool _accelEnabled;

        /// <summary>
        /// True while a BMM trim register read is pending.
        /// </summary>
        private bool _magtrim;

        /// <summary>
        /// Auto low power state of the previous streamed sample.
        /// </summary>
        private bool _prevAutoLowPowerEn;

        /// <summary>
        /// True when the chip id reads BMI263.
        /// </summary>
        private bool _isbmi263;

        /// <summary>
        /// True while the OIS data source is selected.
        /// </summary>
        private bool _isbmiOIS;

        /// <summary>
        /// True when the current streamed sample is to be logged.
        /// </summary>
        private bool isDataExportNeeded;

        /// <summary>
        /// True when the interrupts of the current sample have been plotted.
        /// </summary>
        private bool isInterruptsPlotted;

        /// <summary>
        /// Sensor xml the host hands over in ShowUI.
        /// </summary>
        private string _xmlFileName;

        /// <summary>
        /// The head-orientation application started beside the host.
        /// </summary>
        private string _headOrientationApplicationPath = Path.Combine(Application.StartupPath, "HeadOrientation", "HeadOrientation.exe");

        /// <summary>
        /// Logs the streamed sensor times into the host's data validator.
        /// </summary>
        private SensorTimeLogger _sensorTimeLogger;

        /// <summary>
        /// Number of streamed samples waiting in the decoder buffer.
        /// </summary>
        private int _count;

        /// <summary>
        /// Write position in the packet buffer of a continuous packet.
        /// </summary>
        private int dataIndex;

        /// <summary>
        /// Packet info byte of the previous streamed packet.
        /// </summary>
        private int previousPacketNumber;

        /// <summary>
        /// Samples since auto low power was last seen switched on.
        /// </summary>
        private int loop;

        /// <summary>
        /// Bytes of the DMA response received so far.
        /// </summary>
        private int _prevPosition;

        /// <summary>
        /// Index of the next GPIO register reply for the configuration window.
        /// </summary>
        private int _numberOfGPIORegisters;

        /// <summary>
        /// Index of the next feature enable register reply for the configuration window.
        /// </summary>
        private int _numberOfFeatureEnableRegisters;

        /// <summary>
        /// Samples averaged for one power reading (one second of samples).
        /// </summary>
        private int _powerMeasurementCount;

        /// <summary>
        /// Samples summed so far for the current power reading.
        /// </summary>
        private int _powerMeasurementIndex;

        /// <summary>
        /// Position of the sensor data in a streamed packet.
        /// </summary>
        private byte dataStartIndex;

        /// <summary>
        /// ACC_CONF value of the previous streamed sample.
        /// </summary>
        private byte _prevAccConfig;

        /// <summary>
        /// ACC_CONF value of the last streamed sample.
        /// </summary>
        private byte _accConfigValue;

        /// <summary>
        /// INT1 IO control register (0x53) as last read.
        /// </summary>
        private byte _int1IOControl;

        /// <summary>
        /// INT1 mapping register (0x58) as last read.
        /// </summary>
        private byte _int1MapData;

        /// <summary>
        /// Register 0x2A (GP7) as last read.
        /// </summary>
        private byte _valueOfGP7Register;

        /// <summary>
        /// INT1 level saved while interrupt streaming runs.
        /// </summary>
        private byte _Int1Lvl;

        /// <summary>
        /// INT1 output enable saved while interrupt streaming runs.
        /// </summary>
        private byte _Int1OutputEn;

        /// <summary>
        /// INT1 mapping (0x56) saved while interrupt streaming runs.
        /// </summary>
        private byte _Int1Mapping;

        /// <summary>
        /// Analog switch state of the accelerometer stream.
        /// </summary>
        private byte bAccelAswstate;

        /// <summary>
        /// Analog switch state of the gyroscope stream.
        /// </summary>
        private byte bGyroAswstate;

        /// <summary>
        /// Analog switch state of the magnetometer stream.
        /// </summary>
        private byte bMagAswstate;

        /// <summary>
        /// BMM trim register the next aux reply belongs to.
        /// </summary>
        private byte _magTrimRegisterAddress;

        /// <summary>
        /// The streamed sample being decoded.
        /// </summary>
        private byte[] streamingdata;

        /// <summary>
        /// DMA content collected from the replies for the configuration window.
        /// </summary>
        private byte[] dmaResponse = new byte[0];

        /// <summary>
        /// Data registers collected from the replies for a register export.
        /// </summary>
        private byte[] dataRegValues = new byte[0];

        /// <summary>
        /// The 128 register values of a loaded settings file.
        /// </summary>
        private byte[] _memoryMapValues = new byte[128];

        /// <summary>
        /// Layout of the streamed packets.
        /// </summary>
        private DataParser _dataParser = new DataParser();

        /// <summary>
        /// Accelerometer data of the streamed packets.
        /// </summary>
        private AccelStreamingDataAssignment _accelStreamingData = new AccelStreamingDataAssignment();

        /// <summary>
        /// Gyroscope data of the streamed packets.
        /// </summary>
        private GyorStreamingDataAssignment _gyroStreamingData = new GyorStreamingDataAssignment();

        /// <summary>
        /// Magnetometer data of the streamed packets and the BMM trim values.
        /// </summary>
        private MagStreamingDataAssignment _magStreamingDataAssignment = new MagStreamingDataAssignment();

        /// <summary>
        /// The gyroscope cross-sensitivity evaluation of the Start Evaluation button.
        /// </summary>
        private GyroCrossSenseEvaluation _gyroCrossSenseEvaluation = new GyroCrossSenseEvaluation();

        /// <summary>
        /// Set when an awaited register reply has been handled.
        /// </summary>
        private ManualResetEvent _resetEvent = new ManualResetEvent(false);

        /// <summary>
        /// Set when a self-test data reply has been handled.
        /// </summary>
        private ManualResetEvent stResetEvent = new ManualResetEvent(false);

        /// <summary>
        /// Set when the feature page read for the cross-sensitivity has been handled.
        /// </summary>
        private ManualResetEvent _waitForDMRResponse = new ManualResetEvent(false);

        /// <summary>
        /// Set when a BMA4xy DMA write has been answered.
        /// </summary>
        private ManualResetEvent WaitResponse = new ManualResetEvent(false);

        #endregion

        #region Collections

        /// <summary>
        /// Sampling rate in Hz of each accelerometer and magnetometer ODR code.
        /// </summary>
        private Dictionary<int, double> _ODRSamplingRate = new Dictionary<int, double>
        {
            { 1, 0.78125 }, { 2, 1.5625 }, { 3, 3.125 }, { 4, 6.25 }, { 5, 12.5 }, { 6, 25 },
            { 7, 50 }, { 8, 100 }, { 9, 200 }, { 10, 400 }, { 11, 800 }, { 12, 1600 }
        };

        /// <summary>
        /// Sampling rate in Hz of each gyroscope ODR code.
        /// </summary>
        private Dictionary<int, double> _gyroODRSamplingRate = new Dictionary<int, double>
        {
            { 6, 25 }, { 7, 50 }, { 8, 100 }, { 9, 200 }, { 10, 400 }, { 11, 800 }, { 12, 1600 }, { 13, 3200 }
        };

        /// <summary>
        /// Samples in the plotted span (_secSpan seconds) for each ODR code.
        /// </summary>
        private Dictionary<double, double> _samplingTimeCombination = new Dictionary<double, double>
        {
            { 1, 0.78125 * _secSpan }, { 2, 1.5625 * _secSpan }, { 3, 3.125 * _secSpan }, { 4, 6.25 * _secSpan },
            { 5, 12.5 * _secSpan }, { 6, 25 * _secSpan }, { 7, 50 * _secSpan }, { 8, 100 * _secSpan },
            { 9, 200 * _secSpan }, { 10, 400 * _secSpan }, { 11, 800 * _secSpan }, { 12, 1600 * _secSpan },
            { 13, 3200 * _secSpan }
        };

        /// <summary>
        /// Entries of the gyroscope ODR list.
        /// </summary>
        private Dictionary<string, int> gyroODR = new Dictionary<string, int>
        {
            { "25 Hz", 6 }, { "50 Hz", 7 }, { "100 Hz", 8 }, { "200 Hz", 9 }, { "400 Hz", 10 },
            { "800 Hz", 11 }, { "1600 Hz", 12 }, { "3200 Hz", 13 }
        };

        /// <summary>
        /// Entries of the accelerometer ODR list; AddAccelODRItems fills it.
        /// </summary>
        private Dictionary<string, int> ODRAccel = new Dictionary<string, int>();

        /// <summary>
        /// The "Reserved" entry shown for a gyroscope ODR the list does not hold.
        /// </summary>
        private Dictionary<string, int> _reservedGyroODR = new Dictionary<string, int>();

        /// <summary>
        /// Full scale in g of each accelerometer range code.
        /// </summary>
        private Dictionary<int, int> _accelRangeConfig = new Dictionary<int, int>
        {
            { 0, 2 }, { 1, 4 }, { 2, 8 }, { 3, 16 }
        };

        /// <summary>
        /// Bandwidth entries in power optimized (averaging) mode.
        /// </summary>
        private Dictionary<string, int> _accelBWCollectionsForCICMode = new Dictionary<string, int>
        {
            { "Average 1", 0 }, { "Average 2", 1 }, { "Average 4", 2 }, { "Average 8", 3 },
            { "Average 16", 4 }, { "Average 32", 5 }, { "Average 64", 6 }, { "Average 128", 7 }
        };

        /// <summary>
        /// Bandwidth entries in performance optimized (continuous filter) mode.
        /// </summary>
        private Dictionary<string, int> _accelBWCollectionsForContFiltFuncMode = new Dictionary<string, int>
        {
            { "OSR4 mode", 0 }, { "OSR2 mode", 1 }, { "Normal mode", 2 }
        };

        /// <summary>
        /// Names of the accelerometer performance modes, in the order of the performance mode list.
        /// </summary>
        private List<string> _accelPerformanceModeCollections = new List<string> { "Power Optimized", "Performance Optimized" };

        /// <summary>
        /// The bandwidth entry shown for a value the performance optimized list does not hold.
        /// </summary>
        private DictionaryEntry _reserved = new DictionaryEntry("Reserved", 3);

        /// <summary>
        /// Board SIDs of the BMA4xy variants that share a chip id; a variant without an entry is
        /// taken without a SID check.
        /// </summary>
        private Dictionary<string, List<ushort>> _bma4xyVariantsAndTheirSID = new Dictionary<string, List<ushort>>();

        /// <summary>
        /// Names of the RAM images each chip id offers on the selection buttons.
        /// </summary>
        private Dictionary<int, List<string>> _bmy42VariantsWithMultipleRAM = new Dictionary<int, List<string>>
        {
            { 36, new List<string> { "Default", "Context", "Minimal", "Hearable" } },
            { 42, new List<string> { "Default", "Context", "Minimal", "Hearable" } },
            { 39, new List<string> { "Default", "Fenle", "Minimal", "Tap", "Low power" } },
            { 38, new List<string> { "Default", "Minimal", "Wearable" } },
            { 160, new List<string> { "Default", "Minimal" } }
        };

        /// <summary>
        /// Interrupt plot channel id of each GPIO bit offset.
        /// </summary>
        private Dictionary<int, string> InterruptMappingFromBitOffset = Enumerable.Range(0, 8).ToDictionary(bit => bit, bit => "Bit " + bit);

        /// <summary>
        /// RAM image files of the detected sensor, keyed by sensor name.
        /// </summary>
        private Dictionary<string, string[]> sensorAndFileName = new Dictionary<string, string[]>();

        /// <summary>
        /// Settings written into the header of a register export.
        /// </summary>
        private Dictionary<string, string> sensorSettings = new Dictionary<string, string>();

        /// <summary>
        /// INT1 level, output enable and data-ready mapping saved while interrupt streaming runs.
        /// </summary>
        private List<byte> interrupt1State = new List<byte>();

        /// <summary>
        /// Head orientation configuration read from the feature page.
        /// </summary>
        private List<byte> _headOrientationConfigData = new List<byte>();

        /// <summary>
        /// Head orientation quaternion of the current sample.
        /// </summary>
        private List<byte> _headOrientationQuadData = new List<byte>();

        /// <summary>
        /// IMU fusion quaternion of the current sample.
        /// </summary>
        private List<byte> _imuQuadData = new List<byte>();

        /// <summary>
        /// Register page 0 read over SPI for a register export.
        /// </summary>
        private List<byte> _userPageSPI = new List<byte>();

        /// <summary>
        /// Register page 0 read over I2C for a register export.
        /// </summary>
        private List<byte> _userPageI2C = new List<byte>();

        /// <summary>
        /// Register page 1 read over SPI for a register export.
        /// </summary>
        private List<byte> _trimPageSPI = new List<byte>();

        /// <summary>
        /// Register page 1 read over I2C for a register export.
        /// </summary>
        private List<byte> _trimPageI2C = new List<byte>();

        /// <summary>
        /// Sensor data read over SPI for a register export.
        /// </summary>
        private List<int> _sensorDataSPI = new List<int>();

        /// <summary>
        /// Sensor data read over I2C for a register export.
        /// </summary>
        private List<int> _sensorDataI2C = new List<int>();

        /// <summary>
        /// Names of the values AddAllSensorDataToList adds with a BMM magnetometer.
        /// </summary>
        private List<string> sensorDataLabels = new List<string>
        {
            "Accel_X", "Accel_Y", "Accel_Z", "Mag_X", "Mag_Y", "Mag_Z", "Mag_RHALL", "Sensor_Time"
        };

        /// <summary>
        /// Names of the values AddAllSensorDataToList adds with an AKM magnetometer.
        /// </summary>
        private List<string> sensorDataLabelsforAKM = new List<string>
        {
            "Accel_X", "Accel_Y", "Accel_Z", "Mag_X", "Mag_Y", "Mag_Z", "Sensor_Time"
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the sensor view. The controls are built later by ShowUI (through
        /// InitUserInterface), once the host has handed over the sensor xml.
        /// </summary>
        public BMy42()
        {
            InitMembers();
        }

        #endregion

        #region Initialisation

        /// <summary>
        /// Fills the settings lists and picks the plotters that show accelerometer and interrupt
        /// data for the sensor type; called when the form loads.
        /// </summary>
        private void InitialiseControls()
        {
            // The accelerometer list handlers use the plotter, so it is chosen before the lists are
            // filled. BMA4xy plots the interrupts on the accelerometer plotter.
            currentAccelPlotter = AccelPlotter;
            currentInterruptPlotter = CurrentSensorType == SensorType.BMA4xy ? UserCtrlAccelPlotter : UserCtrlInterruptsPlotter;
            // Lays out each plotter's strips before any Interrupt or Bit item is clicked: the BMA4xy
            // plotter shows accel with the interrupt and bit strips, the BMI2xy accel plotter accel
            // only, and the BMI2xy interrupts plotter the ten strips.
            UserCtrlAccelPlotter.getAccelDockPosition(true);
            UserCtrlAccelPlotterBmi260.getAccelDockPosition(false, true);
            UserCtrlInterruptsPlotter.getAccelDockPosition(true, true);
            InitPlotterUnit();
            AddAccelRangeItems();
            AddPerformanceModeItems();
            // HandleGyroBW expects the fixed bandwidth entries for every sensor type.
            AddGyroComboBoxItems();
            if (CurrentSensorType == SensorType.BMI260)
            {
                AddGyroODRItems(gyroODR);
            }
            CurrentPlotterSettings();
        }

        /// <summary>
        /// Gives the accelerometer plotter the accelerometer resolution and redraws its axis in the
        /// unit that is selected.
        /// </summary>
        private void InitPlotterUnit()
        {
            currentAccelPlotter.Resolution = AccelResolution;
            if (currentAccelPlotter.Gunit.Checked)
            {
                currentAccelPlotter.GUnitReset();
            }
            else if (currentAccelPlotter.MsUnits.Checked)
            {
                currentAccelPlotter.MsUnitsReset();
            }
            else
            {
                currentAccelPlotter.LSBUnitsReset();
            }
        }

        /// <summary>
        /// Handles the reply to the enable read that AlignGeneralSettings sends while loading; only
        /// that one reply is handled as initialisation. When bit 4 of the reply (the OIS bit that
        /// SwitchInterface sets) is set on a BMI263, the view starts with the OIS data source
        /// selected.
        /// </summary>
        /// <param name="oisEnabled">bit 4 of the reply</param>
        private void InitializeUI(bool oisEnabled)
        {
            ReadType = ReadRequestType.GeneralSettings;
            if (oisEnabled && Bmi2xyVariant == BMI2xyVariants.BMI263 && !rdBtnOISData.Checked)
            {
                // The reply comes on the board's thread; the selection runs on the UI thread.
                BeginInvoke(new Action(() => rdBtnOISData.Checked = true));
            }
        }

        #endregion

        #region Magnetometer

        /// <summary>
        /// Starts the AKM magnetometer behind the aux interface: continuous measurement, and the
        /// aux interface reading its data registers on its own.
        /// </summary>
        private void InitialiseAKMSensor()
        {
            _objSensor.ObjBmiAsic.Write((byte)0x7C, (byte)0x0);
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x6B, (byte)0x10, 1);
            // Aux device address of the AKM part, manual aux access.
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x4B, (byte)0x18, 1);
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x4C, (byte)0x80, 1);
            Thread.CurrentThread.Join(50);
            // Continuous measurement mode, written through the aux write data/address registers.
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x4F, (byte)0x08, 2);
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x4E, (byte)Akm.CNTL2_REG, 1);
            Thread.CurrentThread.Join(100);
            // Data read from the X axis LSB on, eight bytes per burst, without manual access.
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x4D, (byte)Akm.HXL, 1);
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x4C, (byte)0x03, 1);
            Thread.CurrentThread.Join(100);
        }

        /// <summary>
        /// Starts the BMM magnetometer behind the aux interface and reads its trim registers, which
        /// the magnetometer data assignment needs to compensate the data.
        /// </summary>
        private void InitializeMagnetometerSensor()
        {
            InitialiseBMMSensorForExportRegisters();
            // Trim registers are read one by one in manual aux access. Each reply is assigned to
            // _magTrimRegisterAddress, which the reply handler advances while _magtrim is set.
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x4C, (byte)0x80, 1);
            _magTrimRegisterAddress = BMMFirstTrimRegister;
            for (int register = BMMFirstTrimRegister; register <= BMMLastTrimRegister; register++)
            {
                _magtrim = true;
                _objSensor.ObjBmiAsic.Write((byte)0x4D, (byte)register);
                if (CurrentSensorType == SensorType.BMA4xy)
                {
                    _objSensor.ObjBmiAsic.Read((byte)0x0A);
                }
                else if (_objSensor.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.I2C && Bmi2xyVariant == BMI2xyVariants.BMI263)
                {
                    _objSensor.ObjBmiAsic.ReadBytes((byte)0x04, ExtraBytesforI2CSingleRegister, 0, 1);
                }
                else
                {
                    _objSensor.ObjBmiAsic.ReadBytes((byte)0x04, 1, 0, 1);
                }
                // The reply has to be handled before _magtrim is set for the next register.
                Thread.CurrentThread.Join(50);
            }
            // Back to reading the data registers without manual access.
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x4D, (byte)0x42, 1);
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x4C, (byte)0x03, 1);
            Thread.CurrentThread.Join(100);
        }

        /// <summary>
        /// Starts the BMM magnetometer behind the aux interface for a register export: powered,
        /// in normal mode, and the aux interface reading its data registers on its own. The trim
        /// registers are not read again.
        /// </summary>
        private void InitialiseBMMSensorForExportRegisters()
        {
            _objSensor.ObjBmiAsic.Write((byte)0x7C, (byte)0x0);
            if (CurrentSensorType == SensorType.BMA4xy)
            {
                _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x6B, (byte)(0x10), 1);
            }
            else
            {
                _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x6B, (byte)(0x20), 1);
            }
            // Aux device address of the BMM part, manual aux access.
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x4B, (byte)0x20, 1);
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x4C, (byte)0x80, 1);
            Thread.CurrentThread.Join(50);
            // Power on (BMM 0x4B = 1), then normal mode (BMM 0x4C = 0).
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x4F, (byte)0x01, 2);
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x4E, (byte)0x4B, 1);
            Thread.CurrentThread.Join(50);
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x4F, (byte)0x00, 2);
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x4E, (byte)0x4C, 1);
            Thread.CurrentThread.Join(50);
            // Data read from BMM 0x42 on, eight bytes per burst, without manual access.
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x4D, (byte)0x42, 1);
            _objSensor.ObjBmiAsic.WriteDelayRead((byte)0x4C, (byte)0x03, 1);
            Thread.CurrentThread.Join(100);
        }

        #endregion

        #region Register export and sensor settings

        /// <summary>
        /// Reads the data registers and adds the accelerometer axes, the magnetometer axes (and the
        /// BMM hall resistance) and the sensor time to the list, in the order of sensorDataLabels or
        /// sensorDataLabelsforAKM. Nothing is added when the registers do not answer.
        /// </summary>
        /// <param name="sensorData">list of the current interface</param>
        private void AddAllSensorDataToList(ref List<int> sensorData)
        {
            // HandleExportAndDmaWriteResponse collects the replies into dataRegValues: 0x12-0x21 at 0, 0x27-0x2A at 16,
            // 0x0A-0x11 at 20 and 0x18-0x1A at 28. The 0x18 reply comes last and sets _resetEvent.
            dataRegValues = new byte[0];
            _readDataRegistersForExport = true;
            _resetEvent.Reset();
            _objSensor.ObjBmiAsic.ReadBytes((byte)0x12, (byte)16, 0, 1);
            Thread.CurrentThread.Join(100);
            _objSensor.ObjBmiAsic.ReadBytes((byte)0x27, (byte)4, 0, 1);
            Thread.CurrentThread.Join(100);
            _objSensor.ObjBmiAsic.ReadBytes((byte)0x0A, (byte)8, 0, 1);
            Thread.CurrentThread.Join(100);
            _objSensor.ObjBmiAsic.ReadBytes((byte)0x18, (byte)3, 0, 1);
            bool answered = _resetEvent.WaitOne(2000);
            _readDataRegistersForExport = false;
            byte[] data = dataRegValues;
            if (!answered || data.Length < 31)
            {
                return;
            }

            // Axis values are signed 16-bit, low byte first.
            sensorData.Add((short)(data[1] << 8 | data[0]));
            sensorData.Add((short)(data[3] << 8 | data[2]));
            sensorData.Add((short)(data[5] << 8 | data[4]));
            sensorData.Add((short)(data[21] << 8 | data[20]));
            sensorData.Add((short)(data[23] << 8 | data[22]));
            sensorData.Add((short)(data[25] << 8 | data[24]));
            if (!AKMConnected)
            {
                sensorData.Add((short)(data[27] << 8 | data[26]));
            }
            // The sensor time is a 24-bit counter, low byte first.
            sensorData.Add(data[30] << 16 | data[29] << 8 | data[28]);
        }

        /// <summary>
        /// Path of a new file in the folder, named after the base name and the current time.
        /// </summary>
        /// <param name="directory">folder of the file</param>
        /// <param name="fileName">base name of the file</param>
        private string GetFileName(string directory, string fileName)
        {
            return Path.Combine(directory, fileName + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".txt");
        }

        /// <summary>
        /// Writes the 128 registers of the register image to a file that LoadSensorSettings reads:
        /// the sensor name on the first line, three header lines, then one line per register with
        /// its value as four hex digits from column 10.
        /// </summary>
        /// <param name="filePath">file to write</param>
        public void SaveSensorSettings(string filePath)
        {
            using (StreamWriter writer = new StreamWriter(filePath))
            {
                writer.WriteLine("Sensor: " + CBoard.SensorName);
                writer.WriteLine("Interface: " + _objSensor.ObjSensorInterface);
                writer.WriteLine("Saved: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                writer.WriteLine("Register  Value");
                for (int address = 0; address <= 0x7F; address++)
                {
                    writer.WriteLine(string.Format("0x{0:X2}      {1:X4}", address, _objSensor.ObjBmiAsic._bmy4xyMMP[(byte)address]));
                }
            }
        }

        #endregion

        #region Tool window states

        /// <summary>
        /// Enables or disables the controls of the interrupt view, which stay disabled while FIFO
        /// streaming runs.
        /// </summary>
        /// <param name="enable">true to enable</param>
        public void InterruptViewControlsEnable(bool enable)
        {
            if (_interruptView != null)
            {
                foreach (Control control in _interruptView.Controls)
                {
                    control.Enabled = enable;
                }
            }
        }

        #endregion
    }
}
