// Stand-in for the host's XMLConfigLib / XMLConfigData libraries (not available here): reads the
// sensor configuration xml the host hands to the plug-in (ShowUI). The stand-in reads a plain xml
// (example/BMy42Sensor.xml shows the format); every value comes from that file.
//
// Format:
// <SensorConfiguration>
//   <Communication ActiveInterface="SPI|I2C">
//     <SPISettings SPILength="n" SPISpeed="n" SPIMode="n" />
//     <I2CSettings I2CSpeed="n" />
//   </Communication>
//   <BoardPower VDD="mV" VDDIO="mV" VDDMin="mV" VDDMax="mV" VDDIOMin="mV" VDDIOMax="mV" />
//   <Asic ASICOdr="n" GyroOdr="n" PSPin="n">                      (one or more)
//     <I2CDetails LoadAddress="hex" />
//     <SPIConfig> <ChipSelect PinType="name" PinNo="n" State="bool" /> ... </SPIConfig>
//     <Flag Name="EngineeringVersion" Value="bool" />               (one per flag)
//     <Resolution Accelerometer="bits" Gyroscope="bits" />
//     <MemoryMap Min="n" Max="n" />
//     <RegisterAccess Min="n" Max="n" />
//     <Chip Id="hex">                                               (one per chip id)
//       <Sensor Name="name"> <File>name</File> ... </Sensor>
//     </Chip>
//   </Asic>
// </SensorConfiguration>
// Numbers are decimal unless marked hex; hex values are written without "0x".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Syncfusion.Windows.Forms.Tools;
using XMLConfigData;

namespace XMLConfigData
{
    /// <summary>
    /// A chip-select / multi-IO pin of the board.
    /// </summary>
    public class Pin
    {
        /// <summary>
        /// Creates a pin entry.
        /// </summary>
        /// <param name="pinType">pin type name, e.g. "CS" or "multiio"</param>
        /// <param name="multiIOPinNo">pin number (multi-IO pins)</param>
        /// <param name="multiIOPinstate">pin state: true = analog switch on</param>
        /// <param name="level">output level of the pin (not used by the stand-in board)</param>
        /// <param name="isOutput">pin driven as output (not used by the stand-in board)</param>
        public Pin(string pinType, byte multiIOPinNo, bool multiIOPinstate, int level, bool isOutput)
        {
            PinType = pinType;
            MultiIOPinNo = multiIOPinNo;
            MultiIOPinstate = multiIOPinstate;
        }

        /// <summary>
        /// Pin type name.
        /// </summary>
        public string PinType { get; set; }

        /// <summary>
        /// Pin number.
        /// </summary>
        public byte MultiIOPinNo { get; set; }

        /// <summary>
        /// Pin state.
        /// </summary>
        public bool MultiIOPinstate { get; set; }
    }

    /// <summary>
    /// SPI configuration of an ASIC: its chip-select pins.
    /// </summary>
    public class SPIConfig
    {
        /// <summary>
        /// Chip-select pins.
        /// </summary>
        public List<Pin> ChipSelect { get; } = new List<Pin>();
    }

    /// <summary>
    /// I2C details of an ASIC.
    /// </summary>
    public class I2CDetails
    {
        /// <summary>
        /// I2C device address as hex text.
        /// </summary>
        public string LoadAddress { get; set; }
    }

    /// <summary>
    /// The configured data of one ASIC (sensor family).
    /// </summary>
    public class AsicConfiguredData
    {
        /// <summary>ODR setting of the ASIC's multi-IO configuration.</summary>
        public int ASICOdr { get; set; }

        /// <summary>Gyroscope ODR setting of the ASIC's multi-IO configuration.</summary>
        public int GyroOdr { get; set; }

        /// <summary>Protocol-select pin mask.</summary>
        public byte PSPin { get; set; }

        /// <summary>I2C details.</summary>
        public I2CDetails objI2CDetails { get; set; } = new I2CDetails();

        /// <summary>SPI configurations.</summary>
        public List<SPIConfig> SPIConfigList { get; } = new List<SPIConfig>();

        /// <summary>Accelerometer resolution in bits.</summary>
        public int AccelerometerResolution { get; set; }

        /// <summary>Gyroscope resolution in bits.</summary>
        public int GyroscopeResolution { get; set; }

        /// <summary>Lowest register shown in the binary view.</summary>
        public int MemoryMapMinRange { get; set; }

        /// <summary>Highest register shown in the binary view.</summary>
        public int MemoryMapMaxRange { get; set; }

        /// <summary>Lowest register address offered by register access.</summary>
        public int RegAccessMinRange { get; set; }

        /// <summary>Highest register address offered by register access.</summary>
        public int RegAccessMaxRange { get; set; }

        /// <summary>
        /// Per chip id: sensor name → file names (groups of three: RAM patch, configuration file,
        /// accelerometer resolution as hex text).
        /// </summary>
        public Dictionary<byte, Dictionary<string, string[]>> ChipIdsAndRAMPatches { get; } = new Dictionary<byte, Dictionary<string, string[]>>();

        /// <summary>Engineering version of the tool.</summary>
        public bool EngineeringVersion { get; set; }

        /// <summary>Interrupt streaming offered.</summary>
        public bool InterruptStreamingEnabled { get; set; }

        /// <summary>Export Registers button shown.</summary>
        public bool ExportRegVisibility { get; set; }

        /// <summary>NVM programming menu shown.</summary>
        public bool NVMProgrammingVisibility { get; set; }

        /// <summary>Gyro cross-sense evaluation shown.</summary>
        public bool GyroCrossSenseEvaluationVisibility { get; set; }

        /// <summary>BMA455 Galvorio image supported.</summary>
        public bool BMA455Galvorio { get; set; }

        /// <summary>BMI220 any-motion/no-motion image supported.</summary>
        public bool BMI220ANSupport { get; set; }

        /// <summary>BMI260 low-power-detection image supported.</summary>
        public bool BMI260LPD { get; set; }

        /// <summary>BMI260 OIS tap image supported.</summary>
        public bool BMI260TOisTap { get; set; }

        /// <summary>BMI263 sample C2 supported.</summary>
        public bool BMI263C2Support { get; set; }

        /// <summary>BMI263 sample C3 supported.</summary>
        public bool BMI263C3Support { get; set; }

        /// <summary>BMI263 maximum FIFO image supported.</summary>
        public bool BMI263MaxFIFOSupport { get; set; }

        /// <summary>BMI270 HC image supported.</summary>
        public bool BMI270HCSupport { get; set; }

        /// <summary>BMI422 any-motion/no-motion supported.</summary>
        public bool BMI422AnyNoMotion { get; set; }
    }

    /// <summary>
    /// SPI settings, numbers as text.
    /// </summary>
    public class SPISettings
    {
        /// <summary>SPI word length.</summary>
        public string SelectedSPILength { get; set; }

        /// <summary>SPI clock speed.</summary>
        public string SelectedSPICSpeed { get; set; }

        /// <summary>SPI mode.</summary>
        public string SelectedSPIMode { get; set; }
    }

    /// <summary>
    /// I2C settings, numbers as text.
    /// </summary>
    public class I2CSettings
    {
        /// <summary>I2C speed.</summary>
        public string SelectedI2CSpeed { get; set; }
    }

    /// <summary>
    /// The communication settings of the sensor.
    /// </summary>
    public class CommunicationSetting
    {
        /// <summary>SPI settings.</summary>
        public SPISettings SPISettings { get; } = new SPISettings();

        /// <summary>I2C settings.</summary>
        public I2CSettings I2CSettings { get; } = new I2CSettings();
    }

    /// <summary>
    /// The board's supply settings in mV.
    /// </summary>
    public class BoardPowerDetails
    {
        /// <summary>VDD to switch on.</summary>
        public ushort BoardVDD { get; set; }

        /// <summary>VDDIO to switch on.</summary>
        public ushort BoardVDDIO { get; set; }

        /// <summary>Lowest VDD.</summary>
        public ushort BoardVDDMIN { get; set; }

        /// <summary>Highest VDD.</summary>
        public ushort BoardVDDMAX { get; set; }

        /// <summary>Lowest VDDIO.</summary>
        public ushort BoardVDDIOMIN { get; set; }

        /// <summary>Highest VDDIO.</summary>
        public ushort BoardVDDIOMAX { get; set; }
    }
}

namespace XMLConfigLib
{
    /// <summary>
    /// A sensor configuration read from an xml file.
    /// </summary>
    public class ReadConfiguredData
    {
        /// <summary>
        /// The loaded configuration document.
        /// </summary>
        protected XElement Root { get; }

        /// <summary>
        /// Loads the configuration xml; throws when the file is missing or not a sensor configuration.
        /// </summary>
        public ReadConfiguredData(string xmlFileName)
        {
            Root = XDocument.Load(xmlFileName).Root;
            if (Root == null || Root.Name.LocalName != "SensorConfiguration")
            {
                throw new FormatException("'" + xmlFileName + "' is not a sensor configuration file.");
            }
        }

        /// <summary>
        /// Checks that the configuration describes a sensor (throws when its Asic section is missing,
        /// so the caller reports an invalid file) and enables the view's Panels menu when it has items.
        /// </summary>
        public void PopulateUIConfiguration(DockingManager dockingManager, ToolStripMenuItem panelsMenuItem)
        {
            if (Root.Element("Asic") == null)
            {
                throw new FormatException("The sensor configuration has no Asic section.");
            }
            panelsMenuItem.Enabled = panelsMenuItem.DropDownItems.Count > 0;
        }
    }

    /// <summary>
    /// The BMI sensor configuration: ASIC data, communication and board power.
    /// </summary>
    public class ReadBmiSensorConfig : ReadConfiguredData
    {
        private readonly List<AsicConfiguredData> _asicConfiguredData = new List<AsicConfiguredData>();
        private readonly CommunicationSetting _commSettings = new CommunicationSetting();
        private readonly BoardPowerDetails _boardPower = new BoardPowerDetails();
        private readonly bool _isI2CActive;

        /// <summary>
        /// Reads the configuration xml.
        /// </summary>
        public ReadBmiSensorConfig(string xmlFileName) : base(xmlFileName)
        {
            XElement communication = Root.Element("Communication");
            if (communication != null)
            {
                _isI2CActive = string.Equals(Text(communication, "ActiveInterface"), "I2C", StringComparison.OrdinalIgnoreCase);
                XElement spi = communication.Element("SPISettings");
                if (spi != null)
                {
                    _commSettings.SPISettings.SelectedSPILength = Text(spi, "SPILength");
                    _commSettings.SPISettings.SelectedSPICSpeed = Text(spi, "SPISpeed");
                    _commSettings.SPISettings.SelectedSPIMode = Text(spi, "SPIMode");
                }
                XElement i2c = communication.Element("I2CSettings");
                if (i2c != null)
                {
                    _commSettings.I2CSettings.SelectedI2CSpeed = Text(i2c, "I2CSpeed");
                }
            }

            XElement power = Root.Element("BoardPower");
            if (power != null)
            {
                _boardPower.BoardVDD = (ushort)Number(power, "VDD");
                _boardPower.BoardVDDIO = (ushort)Number(power, "VDDIO");
                _boardPower.BoardVDDMIN = (ushort)Number(power, "VDDMin");
                _boardPower.BoardVDDMAX = (ushort)Number(power, "VDDMax");
                _boardPower.BoardVDDIOMIN = (ushort)Number(power, "VDDIOMin");
                _boardPower.BoardVDDIOMAX = (ushort)Number(power, "VDDIOMax");
            }

            foreach (XElement asic in Root.Elements("Asic"))
            {
                _asicConfiguredData.Add(ReadAsic(asic));
            }
        }

        /// <summary>
        /// The configured data of the sensor's ASIC (the first ASIC of the file).
        /// </summary>
        public AsicConfiguredData GetConfiguredBmiData()
        {
            return _asicConfiguredData.FirstOrDefault();
        }

        /// <summary>
        /// The configured data of every ASIC of the file.
        /// </summary>
        public List<AsicConfiguredData> GetAsicConfiguredDataList()
        {
            return _asicConfiguredData;
        }

        /// <summary>
        /// The communication settings.
        /// </summary>
        public CommunicationSetting GetCommSettings()
        {
            return _commSettings;
        }

        /// <summary>
        /// The board's supply settings.
        /// </summary>
        public BoardPowerDetails GetBoardPowerDetails()
        {
            return _boardPower;
        }

        /// <summary>
        /// Whether the sensor is configured on I2C (else SPI).
        /// </summary>
        public bool IsI2CActive()
        {
            return _isI2CActive;
        }

        private static AsicConfiguredData ReadAsic(XElement asic)
        {
            AsicConfiguredData data = new AsicConfiguredData
            {
                ASICOdr = Number(asic, "ASICOdr"),
                GyroOdr = Number(asic, "GyroOdr"),
                PSPin = (byte)Number(asic, "PSPin")
            };

            XElement i2c = asic.Element("I2CDetails");
            if (i2c != null)
            {
                data.objI2CDetails.LoadAddress = Text(i2c, "LoadAddress");
            }

            foreach (XElement spiConfig in asic.Elements("SPIConfig"))
            {
                SPIConfig config = new SPIConfig();
                foreach (XElement cs in spiConfig.Elements("ChipSelect"))
                {
                    config.ChipSelect.Add(new Pin(Text(cs, "PinType"), (byte)Number(cs, "PinNo"), Flag(cs, "State"), 0, true));
                }
                data.SPIConfigList.Add(config);
            }

            Dictionary<string, bool> flags = asic.Elements("Flag").ToDictionary(f => Text(f, "Name"), f => Flag(f, "Value"));
            bool IsSet(string name) => flags.TryGetValue(name, out bool value) && value;
            data.EngineeringVersion = IsSet("EngineeringVersion");
            data.InterruptStreamingEnabled = IsSet("InterruptStreamingEnabled");
            data.ExportRegVisibility = IsSet("ExportRegVisibility");
            data.NVMProgrammingVisibility = IsSet("NVMProgrammingVisibility");
            data.GyroCrossSenseEvaluationVisibility = IsSet("GyroCrossSenseEvaluationVisibility");
            data.BMA455Galvorio = IsSet("BMA455Galvorio");
            data.BMI220ANSupport = IsSet("BMI220ANSupport");
            data.BMI260LPD = IsSet("BMI260LPD");
            data.BMI260TOisTap = IsSet("BMI260TOisTap");
            data.BMI263C2Support = IsSet("BMI263C2Support");
            data.BMI263C3Support = IsSet("BMI263C3Support");
            data.BMI263MaxFIFOSupport = IsSet("BMI263MaxFIFOSupport");
            data.BMI270HCSupport = IsSet("BMI270HCSupport");
            data.BMI422AnyNoMotion = IsSet("BMI422AnyNoMotion");

            XElement resolution = asic.Element("Resolution");
            if (resolution != null)
            {
                data.AccelerometerResolution = Number(resolution, "Accelerometer");
                data.GyroscopeResolution = Number(resolution, "Gyroscope");
            }
            XElement memoryMap = asic.Element("MemoryMap");
            if (memoryMap != null)
            {
                data.MemoryMapMinRange = Number(memoryMap, "Min");
                data.MemoryMapMaxRange = Number(memoryMap, "Max");
            }
            XElement registerAccess = asic.Element("RegisterAccess");
            if (registerAccess != null)
            {
                data.RegAccessMinRange = Number(registerAccess, "Min");
                data.RegAccessMaxRange = Number(registerAccess, "Max");
            }

            foreach (XElement chip in asic.Elements("Chip"))
            {
                byte chipId = byte.Parse(Text(chip, "Id"), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                Dictionary<string, string[]> sensors = new Dictionary<string, string[]>();
                foreach (XElement sensor in chip.Elements("Sensor"))
                {
                    sensors[Text(sensor, "Name")] = sensor.Elements("File").Select(f => f.Value.Trim()).ToArray();
                }
                data.ChipIdsAndRAMPatches[chipId] = sensors;
            }
            return data;
        }

        private static string Text(XElement element, string attribute)
        {
            return (string)element.Attribute(attribute) ?? string.Empty;
        }

        private static int Number(XElement element, string attribute)
        {
            string text = Text(element, attribute);
            return text.Length == 0 ? 0 : int.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private static bool Flag(XElement element, string attribute)
        {
            string text = Text(element, attribute);
            return text.Length != 0 && bool.Parse(text);
        }
    }
}
