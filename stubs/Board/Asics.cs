// Stand-in for the host's BSTAsics library (not available here): the ASIC objects through which the plug-in
// reads and writes the sensor. Every read/write/image/DMA call goes to the simulated board
// (BSTBoard.SimulatedSensor), whose answers come back through BSTProtocol.Protocol events.
using System;
using System.Linq;
using BSTASICS;
using BSTBoard;
using BSTProtocol;
using BSTSensors;

namespace BSTAsics
{
    /// <summary>Register access to the sensor ASIC.</summary>
    public class Asic
    {
        private ESensorInterface _selectedSensorInterface = ESensorInterface.SPI;

        /// <summary>Register map as last read (indexer and named bit fields).</summary>
        public CAALX31MMP _bmy4xyMMP { get; } = new CAALX31MMP();

        /// <summary>Shadow register map the views edit before writing.</summary>
        public CAALX31MMP _bmy4xyShadowMMP { get; } = new CAALX31MMP();

        /// <summary>Decoded streamed values.</summary>
        public StreamingAsic StreamingAsic { get; } = new StreamingAsic();

        public Asic()
        {
            _bmy4xyMMP.Shadow = _bmy4xyShadowMMP;
            _bmy4xyShadowMMP.IsShadow = true;
            StreamingAsic.Owner = this;
        }

        /// <summary>Interface the sensor is driven over; the board answers in that interface's frame layout.</summary>
        public ESensorInterface SelectedSensorInterface
        {
            get { return _selectedSensorInterface; }
            set
            {
                _selectedSensorInterface = value;
                SimulatedSensor.Instance.Interface = value;
            }
        }

        public ESensorInterfaceCS ChipSelect { get; set; }

        public MultioIOMASKS ProtocolSelect { get; set; }

        public EONOFF AnalogSwitchState { get; set; } = EONOFF.ON;

        public double GyroXvalue
        {
            get { return StreamingAsic.Gyro.XValue; }
        }

        public double GyroYvalue
        {
            get { return StreamingAsic.Gyro.YValue; }
        }

        public double GyroZvalue
        {
            get { return StreamingAsic.Gyro.ZValue; }
        }

        /// <summary>Reads one register.</summary>
        public void Read(byte address)
        {
            SimulatedSensor.Instance.Read(address, 1);
        }

        /// <summary>Reads count registers from address (the last two arguments select page/request and are not needed by the board).</summary>
        public void ReadBytes(byte address, byte count, byte request, byte page)
        {
            SimulatedSensor.Instance.Read(address, count);
        }

        /// <summary>Writes one register.</summary>
        public void Write(byte address, byte value, EWriteRespone response = EWriteRespone.WithResponse)
        {
            SimulatedSensor.Instance.Write(address, new[] { value }, true);
        }

        /// <summary>Writes data from address on.</summary>
        public void WriteBytes(byte address, byte[] data, byte increments, byte page)
        {
            SimulatedSensor.Instance.Write(address, data, true);
        }

        /// <summary>Writes one register and reads it back.</summary>
        public void WriteDelayRead(byte address, byte value, int delay)
        {
            SimulatedSensor.Instance.Write(address, new[] { value }, true);
            SimulatedSensor.Instance.Read(address, 1);
        }

        /// <summary>Writes a block to one register address (e.g. 0x5E) in one go.</summary>
        public void BurstContinuousWrite(byte address, byte[] data, EWriteRespone response, EWriteMode mode, byte page, byte increments, byte chunk)
        {
            SimulatedSensor.Instance.Write(address, data, true);
        }

        /// <summary>Reads the register image 0x00..0x7F.</summary>
        public void ReadImage(byte page)
        {
            SimulatedSensor.Instance.Read(0x00, 128);
        }

        /// <summary>Writes the register image from 0x00 on.</summary>
        public void WriteImage(byte[] image)
        {
            SimulatedSensor.Instance.Write(0x00, image, true);
        }

        /// <summary>Reads size bytes of RAM through 0x5E at the address set in 0x5B/0x5C.</summary>
        public void ReadDMARegisters(byte page, ushort size)
        {
            SimulatedSensor.Instance.Read(0x5E, size);
        }

        /// <summary>Writes RAM through 0x5E at the address set in 0x5B/0x5C.</summary>
        public void WriteDMARegisters(byte page, byte[] data)
        {
            SimulatedSensor.Instance.Write(0x5E, data, true);
        }
    }

    /// <summary>Accelerometer ASIC: resolution and range for the plotters.</summary>
    public class AccelAsic : Asic
    {
        /// <summary>Accel resolution in bits.</summary>
        public byte GetResolution()
        {
            return StreamingAsic.Accel.Resolution;
        }

        /// <summary>Range field of the accel range register.</summary>
        public byte GetRangeSelected()
        {
            return _bmy4xyMMP.AccelRange;
        }
    }

    /// <summary>The sensor's ASIC (accel, gyro, aux).</summary>
    public class BmiAsic : AccelAsic
    {
        public double AccelXvalue
        {
            get { return StreamingAsic.Accel.XValue; }
        }

        public double AccelYvalue
        {
            get { return StreamingAsic.Accel.YValue; }
        }

        public double AccelZvalue
        {
            get { return StreamingAsic.Accel.ZValue; }
        }
    }

    /// <summary>A quaternion streamed as four 32-bit values (LSB and MSB words).</summary>
    public class QuaternionData
    {
        public uint XLSB { get; set; }
        public uint XMSB { get; set; }
        public uint YLSB { get; set; }
        public uint YMSB { get; set; }
        public uint ZLSB { get; set; }
        public uint ZMSB { get; set; }
        public uint WLSB { get; set; }
        public uint WMSB { get; set; }

        public int XValue
        {
            get { return (int)(XMSB << 16 | XLSB); }
        }

        public int YValue
        {
            get { return (int)(YMSB << 16 | YLSB); }
        }

        public int ZValue
        {
            get { return (int)(ZMSB << 16 | ZLSB); }
        }

        public int WValue
        {
            get { return (int)(WMSB << 16 | WLSB); }
        }

        /// <summary>Components scaled to a unit quaternion (Q30 fixed point).</summary>
        public double XInQuat
        {
            get { return XValue / (double)(1 << 30); }
        }

        public double YInQuat
        {
            get { return YValue / (double)(1 << 30); }
        }

        public double ZInQuat
        {
            get { return ZValue / (double)(1 << 30); }
        }

        public double WInQuat
        {
            get { return WValue / (double)(1 << 30); }
        }
    }

    /// <summary>Values decoded from streamed packets.</summary>
    public class StreamingAsic
    {
        internal Asic Owner { get; set; }

        public AccelStreamingDataAssignment Accel { get; } = new AccelStreamingDataAssignment();

        public GyorStreamingDataAssignment Gyro { get; } = new GyorStreamingDataAssignment();

        public QuaternionData HoStreaming { get; } = new QuaternionData();

        public QuaternionData ImuStreaming { get; } = new QuaternionData();

        public byte AccelDRDY { get; set; }
        public byte GyroDRDY { get; set; }
        public byte MagDRDY { get; set; }
        public byte FifoFull { get; set; }
        public byte FifoWM { get; set; }
        public byte HardwareInterrupt1 { get; set; }
        public byte HardwareInterrupt2 { get; set; }
        public byte InterruptStatusA { get; set; }
        public byte InterruptStatusB { get; set; }
        public byte InterruptStatusC { get; set; }
        public byte InterruptStatusD { get; set; }
        public byte InterruptStatusE { get; set; }
        public byte InterruptStatusF { get; set; }
        public byte InterruptStatusG { get; set; }
        public byte InterruptStatusH { get; set; }

        /// <summary>Sensor time (24 bit, 39.0625 µs per LSB).</summary>
        public uint SensorTime { get; set; }

        public double TemperaturedegCelcius { get; set; }

        /// <summary>Temperature register value as streamed.</summary>
        public double TemperatureRaw { get; set; }

        public byte ExtensionBoardSlot { get; set; }

        /// <summary>Supply voltages in V, currents in µA, powers in µW (from the board's current channel).</summary>
        public double VDDVoltage { get; set; }
        public double VDDIOVoltage { get; set; }
        public double VDDCurrent { get; set; }
        public double VDDIOCurrent { get; set; }
        public double VDDPower { get; set; }
        public double VDDIOPower { get; set; }

        private bool IsSpi
        {
            get { return Owner == null || Owner.SelectedSensorInterface == ESensorInterface.SPI; }
        }

        /// <summary>
        /// BMA4xy interrupt-streamed data (chunks 0x1D, 0x27, 0x12, 0x40; over SPI each chunk after the first has a
        /// dummy byte ahead of it): data-ready, temperature and accel.
        /// </summary>
        public void BitAssignmentInterruptStreamingDataBMA4xy(byte[] data, byte start)
        {
            int accel = start + (IsSpi ? 13 : 11);
            AccelDRDY = (byte)((data[start] >> 7) & 0x01);
            TemperatureRaw = (sbyte)data[start + 5];
            TemperaturedegCelcius = TemperatureRaw + 23;
            if (accel + 5 < data.Length)
            {
                Accel.AssignAccelData(data, accel, Accel.Resolution);
            }
        }

        /// <summary>BMI2xy interrupt-streamed data: accel from the first chunk byte, gyro six bytes later.</summary>
        public void BitAssignmentDataBMI260(byte[] data, byte start, short gyroCrossSense, bool isBmi263)
        {
            if (start + 11 >= data.Length)
            {
                return;
            }
            Accel.AssignAccelData(data, start, 16);
            Gyro.AssignGyroData(data, start + 6, gyroCrossSense, false);
            AccelDRDY = 1;
            GyroDRDY = 1;
        }

        /// <summary>Feature interrupt status byte: bits 0..7 → status A..H; interrupt line 2 follows any of them.</summary>
        public void BitAssignmentFeatureInterruptInIntStreaming(byte[] data, byte start, bool interruptsPlotted, bool isBmi263)
        {
            if (start >= data.Length)
            {
                return;
            }
            byte status = data[start];
            InterruptStatusA = (byte)(status & 0x01);
            InterruptStatusB = (byte)((status >> 1) & 0x01);
            InterruptStatusC = (byte)((status >> 2) & 0x01);
            InterruptStatusD = (byte)((status >> 3) & 0x01);
            InterruptStatusE = (byte)((status >> 4) & 0x01);
            InterruptStatusF = (byte)((status >> 5) & 0x01);
            InterruptStatusG = (byte)((status >> 6) & 0x01);
            InterruptStatusH = (byte)((status >> 7) & 0x01);
            HardwareInterrupt2 = (byte)(status != 0 ? 1 : 0);
        }
    }

    /// <summary>Places streamed sensor blocks into the streaming values.</summary>
    public class StreamManager
    {
        private readonly BmiAsic _asic;

        public StreamManager(BmiAsic asic)
        {
            _asic = asic;
        }

        private bool IsSpi
        {
            get { return _asic.SelectedSensorInterface == ESensorInterface.SPI; }
        }

        /// <summary>
        /// Accel block at position: X/Y/Z LSB, MSB; on BMA4xy (register 0x12 on) sensor time at +6 and the
        /// temperature register 0x22 at +16 (°C = value + 23); on BMI2xy (0x0C..0x11, then 0x18 on; over I2C with the
        /// next chunk's leading byte between) sensor time at +6 (SPI) or +7 (I2C).
        /// </summary>
        public void AssignStreamingData(byte[] data, byte position, bool isFifo, bool isBmi2xy, bool isBmi263, bool isOis)
        {
            if (position + 5 >= data.Length)
            {
                return;
            }
            StreamingAsic streaming = _asic.StreamingAsic;
            streaming.Accel.AssignAccelData(data, position, isBmi2xy ? (byte)16 : streaming.Accel.Resolution);
            streaming.AccelDRDY = 1;
            if (!isBmi2xy && position + 16 < data.Length)
            {
                streaming.SensorTime = (uint)(data[position + 6] | data[position + 7] << 8 | data[position + 8] << 16);
                streaming.TemperatureRaw = (sbyte)data[position + 16];
                streaming.TemperaturedegCelcius = streaming.TemperatureRaw + 23;
            }
            int time = position + (IsSpi ? 6 : 7);
            if (isBmi2xy && time + 2 < data.Length)
            {
                streaming.SensorTime = (uint)(data[time] | data[time + 1] << 8 | data[time + 2] << 16);
            }
        }

        /// <summary>
        /// Gyro block at position: X/Y/Z LSB, MSB; temperature (0x22/0x23, °C = value / 512 + 23) at +9 (SPI) or
        /// +11 (I2C, after the leading bytes of the chunks 0x18 and 0x22).
        /// </summary>
        public void AssignGyroData(byte[] data, byte position, short gyroCrossSense, bool isBmi263, bool isOis)
        {
            if (position + 5 >= data.Length)
            {
                return;
            }
            StreamingAsic streaming = _asic.StreamingAsic;
            streaming.Gyro.AssignGyroData(data, position, gyroCrossSense, false);
            streaming.GyroDRDY = 1;
            int temperatureAt = position + (IsSpi ? 9 : 11);
            if (!isOis && temperatureAt + 1 < data.Length)
            {
                short temperature = (short)(data[temperatureAt] | data[temperatureAt + 1] << 8);
                streaming.TemperatureRaw = temperature;
                streaming.TemperaturedegCelcius = temperature / 512.0 + 23;
            }
        }

        /// <summary>
        /// Current channel block at position (see SimulatedSensor): VDD/VDDIO in mV at +1/+3, currents in 0.1 µA at
        /// +5/+9. Voltages in V, currents in µA, powers in µW.
        /// </summary>
        public void AssignCurrentstreamingData(byte[] data, byte position)
        {
            if (position + 12 >= data.Length)
            {
                return;
            }
            StreamingAsic streaming = _asic.StreamingAsic;
            streaming.VDDVoltage = BitConverter.ToUInt16(data, position + 1) / 1000.0;
            streaming.VDDIOVoltage = BitConverter.ToUInt16(data, position + 3) / 1000.0;
            streaming.VDDCurrent = BitConverter.ToUInt32(data, position + 5) / 10.0;
            streaming.VDDIOCurrent = BitConverter.ToUInt32(data, position + 9) / 10.0;
            streaming.VDDPower = streaming.VDDVoltage * streaming.VDDCurrent;
            streaming.VDDIOPower = streaming.VDDIOVoltage * streaming.VDDIOCurrent;
        }
    }
}
