// Stand-in for the host's BSTSensors library (not available here): the sensor object (CAALX31) with its ASIC
// and stream manager, interface selection and sampling time arithmetic, general board settings, the
// communication set-ups, and the objects that turn streamed bytes into values.
using System;
using System.Collections.Generic;
using BSTAsics;
using BSTBoard;
using BSTProtocol;
using XMLConfigData;

namespace BSTSensors
{
    /// <summary>I2C bus speed.</summary>
    public enum EI2CSpeed
    {
        StandardMode = 0,
    }

    /// <summary>SPI clock (the value is the clock in MHz).</summary>
    public enum ESPISpeed
    {
    }

    /// <summary>SPI mode.</summary>
    public enum ESPIMode
    {
    }

    /// <summary>SPI word length.</summary>
    public enum ESPILength
    {
    }

    /// <summary>The sensor on the board: its ASIC, stream manager and interface.</summary>
    public class CAALX31
    {
        public CAALX31()
        {
            ObjStreamManager = new StreamManager(ObjBmiAsic);
        }

        /// <summary>I2C device address of the sensor.</summary>
        public static ushort DeviceAddress { get; set; } = 0x68;

        public BmiAsic ObjBmiAsic { get; } = new BmiAsic();

        public StreamManager ObjStreamManager { get; }

        /// <summary>Interface the sensor is driven over (the ASIC's selected interface).</summary>
        public ESensorInterface ObjSensorInterface
        {
            get { return ObjBmiAsic.SelectedSensorInterface; }
            set { ObjBmiAsic.SelectedSensorInterface = value; }
        }

        /// <summary>Prepares the sensor object: named fields set on the live map are written to the board.</summary>
        public void SensorInit()
        {
            ObjBmiAsic._bmy4xyMMP.TransmitToBoard = true;
        }
    }

    /// <summary>Stand-in for a further sensor of the host library; the plug-in only imports its static members.</summary>
    public static class CSALX53
    {
    }

    /// <summary>Interface settings and sampling time arithmetic.</summary>
    public static class CInterfaceSelection
    {
        /// <summary>A sampling time in the board's units (µs below 65.535 ms, ms above).</summary>
        public struct SensorSamplingTime
        {
            public ushort SamplingTime;
            public ESamplingTimeUnit timeInUnits;

            /// <summary>The time in µs.</summary>
            public double Microseconds
            {
                get { return SamplingTime * (timeInUnits == ESamplingTimeUnit.MilliSecond ? 1000.0 : 1.0); }
            }
        }

        public static ESPILength SPILength { get; set; }

        public static ESPISpeed SPISPEED { get; set; }

        public static ESPIMode SPIMODE { get; set; }

        public static EI2CSpeed I2CSPEED { get; set; }

        /// <summary>
        /// Sampling time for a rate in Hz: the period of the rate, but not shorter than the bus needs to read
        /// numberOfBytes (I2C 100 kHz standard / 400 kHz otherwise, 9 bits per byte plus address; SPI at
        /// SPISPEED MHz, at least 1) plus 10 µs when the analog switch is on.
        /// </summary>
        public static SensorSamplingTime CalculateSensorSamplingTime(ESensorInterface sensorInterface, double rate, byte numberOfBytes, byte analogSwitchState)
        {
            double period = rate > 0 ? 1e6 / rate : 0;
            double transfer;
            if (sensorInterface == ESensorInterface.I2C)
            {
                double clock = I2CSPEED == EI2CSpeed.StandardMode ? 100000 : 400000;
                transfer = (numberOfBytes + 2) * 9 * 1e6 / clock;
            }
            else
            {
                double clock = Math.Max(1, (int)SPISPEED) * 1e6;
                transfer = (numberOfBytes + 1) * 8 * 1e6 / clock;
            }
            if (analogSwitchState != 0)
            {
                transfer += 10;
            }
            return FromMicroseconds(Math.Max(period, transfer));
        }

        /// <summary>Greatest common divisor of two sampling times (a zero time leaves the other).</summary>
        public static SensorSamplingTime CalculateGCD(SensorSamplingTime first, SensorSamplingTime second)
        {
            long a = (long)Math.Round(first.Microseconds);
            long b = (long)Math.Round(second.Microseconds);
            while (b != 0)
            {
                long remainder = a % b;
                a = b;
                b = remainder;
            }
            return FromMicroseconds(Math.Abs(a));
        }

        /// <summary>Number of samples of the sampling time in the given seconds (one second by default).</summary>
        public static double NumberOfSamples(SensorSamplingTime samplingTime, double seconds = 1)
        {
            double microseconds = samplingTime.Microseconds;
            return microseconds > 0 ? Math.Round(seconds * 1e6 / microseconds) : 0;
        }

        private static SensorSamplingTime FromMicroseconds(double microseconds)
        {
            SensorSamplingTime time = new SensorSamplingTime();
            if (microseconds <= ushort.MaxValue)
            {
                time.SamplingTime = (ushort)Math.Round(microseconds);
                time.timeInUnits = ESamplingTimeUnit.MicroSecond;
            }
            else
            {
                time.SamplingTime = (ushort)Math.Min(ushort.MaxValue, Math.Round(microseconds / 1000));
                time.timeInUnits = ESamplingTimeUnit.MilliSecond;
            }
            return time;
        }
    }

    /// <summary>Analog switch state of the multi-IO pins.</summary>
    public class AnalogSwitchSettings
    {
        public bool AswMultiIO0 { get; set; }
        public bool AswMultiIO1 { get; set; }
        public bool AswMultiIO2 { get; set; }
        public bool AswMultiIO3 { get; set; }
        public bool AswMultiIO4 { get; set; }
        public bool AswMultiIO5 { get; set; }
        public bool AswMultiIO6 { get; set; }
        public bool AswMultiIO7 { get; set; }
        public bool AswMultiIO8 { get; set; }
    }

    /// <summary>One bit per multi-IO pin (direction or level).</summary>
    public class MultiIOSettings
    {
        public bool MultiIO0 { get; set; }
        public bool MultiIO1 { get; set; }
        public bool MultiIO2 { get; set; }
        public bool MultiIO3 { get; set; }
        public bool MultiIO4 { get; set; }
        public bool MultiIO5 { get; set; }
        public bool MultiIO6 { get; set; }
        public bool MultiIO7 { get; set; }
        public bool MultiIO8 { get; set; }
    }

    /// <summary>General board settings the board reports back.</summary>
    public static class CSensorGeneralSettings
    {
        public static AnalogSwitchSettings oAsw { get; } = new AnalogSwitchSettings();

        public static MultiIOSettings oIODir { get; } = new MultiIOSettings();

        public static MultiIOSettings oIOPin { get; } = new MultiIOSettings();

        public static ushort AX { get; set; }
        public static ushort AY { get; set; }
        public static ushort AZ { get; set; }
        public static ushort AMUX { get; set; }

        /// <summary>Power-down delay of the board in ms.</summary>
        public static int Delay { get; private set; }

        public static void SetDelay(int delay)
        {
            Delay = delay;
        }

        /// <summary>Routes the multi-IO pins (mask) for the given rates; the board reports the pin states back.</summary>
        public static void SetMultiIOConfig(MultioIOMASKS mask, int asicOdr, int gyroOdr)
        {
            SimulatedSensor.Instance.SetMultiIO((ushort)mask, (ushort)mask, 0);
        }
    }

    /// <summary>Sets the board up for talking to the sensor over one interface.</summary>
    public abstract class SensorCommunicationSetup
    {
        protected SensorCommunicationSetup(List<AsicConfiguredData> configuredData)
        {
            ConfiguredData = configuredData;
        }

        public List<AsicConfiguredData> ConfiguredData { get; }

        /// <summary>When set, the next power cycle waits the power-down delay.</summary>
        public bool ResetDelayForPowerDown { get; set; }

        protected abstract ESensorInterface Interface { get; }

        /// <summary>Switches the board to this interface.</summary>
        public void Initialise(bool withPowerCycle, bool withReset)
        {
            SimulatedSensor.Instance.Interface = Interface;
            if (withPowerCycle)
            {
                CBoard.SetVDDVDDIO(false, CBoard.VDDValue, false, CBoard.VDDIOValue);
                CBoard.SetVDDVDDIO(true, CBoard.VDDValue, true, CBoard.VDDIOValue);
            }
        }
    }

    /// <summary>I2C set-up at the given speed.</summary>
    public class I2CCommunicationSetup : SensorCommunicationSetup
    {
        public I2CCommunicationSetup(List<AsicConfiguredData> configuredData, string speed)
            : base(configuredData)
        {
            Speed = speed;
        }

        public string Speed { get; }

        protected override ESensorInterface Interface
        {
            get { return ESensorInterface.I2C; }
        }
    }

    /// <summary>SPI set-up with clock, word length and mode.</summary>
    public class SPICommunicationSetup : SensorCommunicationSetup
    {
        public SPICommunicationSetup(List<AsicConfiguredData> configuredData, string speed, string length, string mode)
            : base(configuredData)
        {
            Speed = speed;
            Length = length;
            Mode = mode;
        }

        public string Speed { get; }
        public string Length { get; }
        public string Mode { get; }

        protected override ESensorInterface Interface
        {
            get { return ESensorInterface.SPI; }
        }
    }

    /// <summary>Accel values from streamed bytes: raw LSB, g and m/s² for the range (GRANGE, in g) and resolution.</summary>
    public class AccelStreamingDataAssignment
    {
        private const double StandardGravity = 9.80665;

        /// <summary>Full scale in g (2, 4, 8, 16).</summary>
        public byte GRANGE { get; set; } = 8;

        /// <summary>Resolution in bits.</summary>
        public byte Resolution { get; set; } = 16;

        public byte XLSB { get; set; }
        public byte XMSB { get; set; }
        public byte YLSB { get; set; }
        public byte YMSB { get; set; }
        public byte ZLSB { get; set; }
        public byte ZMSB { get; set; }

        public bool AccelValidData { get; set; }

        /// <summary>While true, each decoded sample's g values are collected (register export).</summary>
        public bool StreamingForExportRegister { get; set; }

        public List<double> XValueInG { get; } = new List<double>();
        public List<double> YValueInG { get; } = new List<double>();
        public List<double> ZValueInG { get; } = new List<double>();

        public double XValue
        {
            get { return Raw(XLSB, XMSB); }
        }

        public double YValue
        {
            get { return Raw(YLSB, YMSB); }
        }

        public double ZValue
        {
            get { return Raw(ZLSB, ZMSB); }
        }

        public double XInG
        {
            get { return ToG(XValue); }
        }

        public double YInG
        {
            get { return ToG(YValue); }
        }

        public double ZInG
        {
            get { return ToG(ZValue); }
        }

        public double XInMs2
        {
            get { return XInG * StandardGravity; }
        }

        public double YInMs2
        {
            get { return YInG * StandardGravity; }
        }

        public double ZInMs2
        {
            get { return ZInG * StandardGravity; }
        }

        /// <summary>Takes X, Y, Z (LSB, MSB each) from data at position.</summary>
        public void AssignAccelData(byte[] data, int position, byte resolution)
        {
            Resolution = resolution == 0 ? (byte)16 : resolution;
            XLSB = data[position];
            XMSB = data[position + 1];
            YLSB = data[position + 2];
            YMSB = data[position + 3];
            ZLSB = data[position + 4];
            ZMSB = data[position + 5];
            AccelValidData = true;
            if (StreamingForExportRegister)
            {
                XValueInG.Add(XInG);
                YValueInG.Add(YInG);
                ZValueInG.Add(ZInG);
            }
        }

        /// <summary>Signed value of the upper Resolution bits of the 16-bit word.</summary>
        private double Raw(byte lsb, byte msb)
        {
            short word = (short)(lsb | (msb << 8));
            return word >> (16 - Math.Min(16, (int)Resolution));
        }

        private double ToG(double raw)
        {
            return raw * GRANGE / Math.Pow(2, Math.Min(16, (int)Resolution) - 1);
        }
    }

    /// <summary>Gyro values from streamed bytes: raw LSB and dps for the range (GRange: 0 = ±2000 … 4 = ±125 dps).</summary>
    public class GyorStreamingDataAssignment
    {
        public byte GRange { get; set; }

        public bool GyroValidData { get; set; }

        public double XValue { get; private set; }
        public double YValue { get; private set; }
        public double ZValue { get; private set; }

        public double XDPS
        {
            get { return ToDps(XValue); }
        }

        public double YDPS
        {
            get { return ToDps(YValue); }
        }

        public double ZDPS
        {
            get { return ToDps(ZValue); }
        }

        /// <summary>
        /// Takes X, Y, Z (LSB, MSB each) from data at position; the cross sensitivity corrects Z by
        /// crossSense / 512 of X.
        /// </summary>
        public void AssignGyroData(byte[] data, int position, short crossSense, bool isFifo)
        {
            XValue = (short)(data[position] | data[position + 1] << 8);
            YValue = (short)(data[position + 2] | data[position + 3] << 8);
            double z = (short)(data[position + 4] | data[position + 5] << 8);
            ZValue = Math.Round(z - crossSense * XValue / 512.0);
            GyroValidData = true;
        }

        private double ToDps(double raw)
        {
            return raw * (2000.0 / (1 << Math.Min(4, (int)GRange))) / 32768.0;
        }
    }

    /// <summary>
    /// Aux magnetometer values from streamed bytes (8-byte data block: X, Y 13 bit, Z 15 bit, hall 14 bit, each
    /// LSB first): raw LSB, the 16-bit words, and µT (0.3 µT per LSB). Trim registers read from the aux are kept.
    /// </summary>
    public class MagStreamingDataAssignment
    {
        private const double MicroTeslaPerLsb = 0.3;
        private readonly Dictionary<byte, byte> _trim = new Dictionary<byte, byte>();

        public bool MagValidData { get; set; }

        public double XValue { get; private set; }
        public double YValue { get; private set; }
        public double ZValue { get; private set; }

        public double XLSBValue { get; private set; }
        public double YLSBValue { get; private set; }
        public double ZLSBValue { get; private set; }

        public double XµTValue
        {
            get { return XLSBValue * MicroTeslaPerLsb; }
        }

        public double YµTValue
        {
            get { return YLSBValue * MicroTeslaPerLsb; }
        }

        public double ZµTValue
        {
            get { return ZLSBValue * MicroTeslaPerLsb; }
        }

        /// <summary>Trim value read from the aux register (by trim index).</summary>
        public IReadOnlyDictionary<byte, byte> TrimValues
        {
            get { return _trim; }
        }

        /// <summary>
        /// Sets up the trim variables before a stream: the trims are read once, when the magnetometer starts,
        /// and every streaming start calls this, so the values read are kept (the stand-in applies no trim).
        /// </summary>
        public void Inittrimvariables()
        {
        }

        /// <summary>Keeps one trim register value.</summary>
        public void AssignMagTrimValues(int trimIndex, byte value)
        {
            _trim[(byte)trimIndex] = value;
        }

        /// <summary>Takes the data block at position (length bytes, at least 6).</summary>
        public void AssignMagData(byte[] data, int position, byte length)
        {
            if (position + 5 >= data.Length)
            {
                return;
            }
            short x = (short)(data[position] | data[position + 1] << 8);
            short y = (short)(data[position + 2] | data[position + 3] << 8);
            short z = (short)(data[position + 4] | data[position + 5] << 8);
            XValue = x;
            YValue = y;
            ZValue = z;
            XLSBValue = x >> 3;
            YLSBValue = y >> 3;
            ZLSBValue = z >> 1;
            MagValidData = true;
        }
    }
}
