// Stand-in for the host's SensorSerializerManager library (not available here): the host's second
// path to the sensor, a serialized sensor API (BSTPacketConv_CS messages) used for the BMI290
// calibration, and the sensor-time records of data validation. The API calls act on the stand-in
// board (BSTBoard.SimulatedSensor): register reads and writes, sensor configuration and enabling,
// and the offset compensation computed from the data registers.
using System;
using System.Collections.Generic;
using BSTBoard;
using BSTPacketConv_CS;
using DataValidationUtility;

namespace SensorSerializerManager
{
    /// <summary>
    /// One logged sensor time.
    /// </summary>
    public class SensorTimeData
    {
        /// <summary>Sensor time as streamed (24 bit, 39.0625 µs per LSB).</summary>
        public double SensorTime { get; set; }

        /// <summary>Source of the sample.</summary>
        public SensorType SensorType { get; set; }

        /// <summary>From the primary interface.</summary>
        public bool IsPrimary { get; set; }

        /// <summary>From the FIFO.</summary>
        public bool IsFifo { get; set; }

        /// <summary>Host time the sample was logged.</summary>
        public DateTime FifoSensorLoggedTime { get; set; }
    }

    /// <summary>
    /// Sensor data of the serialized API.
    /// </summary>
    public class SensorData
    {
    }

    /// <summary>
    /// Settings shared by the serializer handlers.
    /// </summary>
    public static class SerializerUtility
    {
        /// <summary>
        /// The interface the host talks to the board over.
        /// </summary>
        public static CoinesCommIntf CommunicationInterface { get; set; } = CoinesCommIntf.UsbInterface;
    }
}

namespace SensorSerializerManager.Handlers.BmiHandler
{
    /// <summary>
    /// The serialized BMI2 sensor API, acting on the stand-in board.
    /// </summary>
    public class Bmi2SerializerHandler
    {
        private const byte ChipIdRegister = 0x00;
        private const byte AccelDataRegister = 0x0C;
        private const byte GyroDataRegister = 0x12;
        private const byte AccelConfigRegister = 0x40;
        private const byte AccelRangeRegister = 0x41;
        private const byte GyroConfigRegister = 0x42;
        private const byte GyroRangeRegister = 0x43;
        private const byte AccelOffsetRegister = 0x71;
        private const byte GyroOffsetRegister = 0x74;
        private const byte OffsetEnableRegister = 0x77;
        private const byte PowerControlRegister = 0x7D;
        private const double AccelOffsetMgPerLsb = 3.9;
        private const double GyroOffsetDpsPerLsb = 0.061;

        /// <summary>
        /// The host's one BMI2 handler.
        /// </summary>
        public static Bmi2SerializerHandler Instance { get; } = new Bmi2SerializerHandler();

        /// <summary>Sensor the API talks to.</summary>
        public SensorGateWayId SensorId { get; set; }

        /// <summary>SPI bus.</summary>
        public CoinesSpiBus SpiBus { get; set; }

        /// <summary>SPI speed.</summary>
        public CoinesSpiSpeed SpiSpeed { get; set; }

        /// <summary>SPI mode.</summary>
        public CoinesSpiMode SpiMode { get; set; }

        /// <summary>VDD in mV.</summary>
        public int Vdd { get; set; }

        /// <summary>VDDIO in mV.</summary>
        public int VddIo { get; set; }

        /// <summary>
        /// Opens the SPI interface: OK when the sensor answers (non-zero chip id).
        /// </summary>
        public int InitializeSpiInterface(int commandId)
        {
            return SensorAnswers();
        }

        /// <summary>
        /// Initialises the sensor API: OK when the sensor answers (non-zero chip id).
        /// </summary>
        public int InitializeApi(int commandId)
        {
            return SensorAnswers();
        }

        /// <summary>
        /// Runs the BMI290 component retrimming. The stand-in sensor has no trimming to redo: OK when
        /// it answers.
        /// </summary>
        public int Bmi2PerformBmi290Crt(int commandId)
        {
            return SensorAnswers();
        }

        /// <summary>
        /// Writes the configuration of one sensor (type 0 accelerometer: ACC_CONF/ACC_RANGE,
        /// type 1 gyroscope: GYR_CONF/GYR_RANGE).
        /// </summary>
        public int Bmi2SetSensorConfig(Bmi2SensConfig sensorConfig, int commandId)
        {
            if (sensorConfig.Type == 0 && sensorConfig.Cfg?.Acc != null)
            {
                Bmi2AccelConfigPB acc = sensorConfig.Cfg.Acc;
                Write(AccelConfigRegister, (byte)((acc.Odr & 0x0F) | ((acc.Bwp & 0x07) << 4)), (byte)(acc.Range & 0x03));
                return Constants.BMI2_OK;
            }
            if (sensorConfig.Type == 1 && sensorConfig.Cfg?.Gyr != null)
            {
                Bmi2GyroConfigPB gyr = sensorConfig.Cfg.Gyr;
                byte config = (byte)((gyr.Odr & 0x0F) | ((gyr.Bwp & 0x03) << 4) | ((gyr.NoisePerf & 0x01) << 6) | ((gyr.FilterPerf & 0x01) << 7));
                Write(GyroConfigRegister, config, (byte)(gyr.Range & 0x07));
                return Constants.BMI2_OK;
            }
            return Constants.BMI2_E_INVALID_SENSOR;
        }

        /// <summary>
        /// Enables the listed sensors in PWR_CTRL (0 accelerometer: bit 2, 1 gyroscope: bit 1).
        /// </summary>
        public int Bmi2EnableSensor(Bmi2SensorList sensorList, int commandId)
        {
            byte powerControl = SimulatedSensor.Instance.GetRegister(PowerControlRegister);
            foreach (uint sensor in sensorList.Value)
            {
                if (sensor == 0)
                {
                    powerControl |= 0x04;
                }
                else if (sensor == 1)
                {
                    powerControl |= 0x02;
                }
                else
                {
                    return Constants.BMI2_E_INVALID_SENSOR;
                }
            }
            Write(PowerControlRegister, powerControl);
            return Constants.BMI2_OK;
        }

        /// <summary>
        /// Accelerometer offset compensation: the offsets (3.9 mg per LSB) that bring the current
        /// accelerometer data to 0 g on X/Y and to ±1 g on Z, written to OFFSET_0..2 and enabled.
        /// </summary>
        public int Bmi2PerformAccelFoc(Bmi2AccelFocGValuePB gValue, int commandId)
        {
            double lsbPerG = 32768.0 / (2 << (SimulatedSensor.Instance.GetRegister(AccelRangeRegister) & 0x03));
            double[] targetG = { 0, 0, gValue.Z == 1 ? (gValue.Sign == 0 ? 1 : -1) : 0 };
            byte[] offsets = new byte[3];
            for (int axis = 0; axis < 3; axis++)
            {
                double measuredG = ReadInt16((byte)(AccelDataRegister + 2 * axis)) / lsbPerG;
                double offsetLsb = Math.Round((targetG[axis] - measuredG) * 1000.0 / AccelOffsetMgPerLsb);
                offsets[axis] = (byte)(sbyte)Math.Max(sbyte.MinValue, Math.Min(sbyte.MaxValue, offsetLsb));
            }
            Write(AccelOffsetRegister, offsets);
            Write(OffsetEnableRegister, (byte)(SimulatedSensor.Instance.GetRegister(OffsetEnableRegister) | 0x40));
            return Constants.BMI2_OK;
        }

        /// <summary>
        /// Gyroscope offset compensation: the offsets (0.061 °/s per LSB, low 8 bits in OFFSET_3..5)
        /// that bring the current gyroscope data to 0 °/s, written and enabled.
        /// </summary>
        public int Bmi2PerformGyroFoc(int commandId)
        {
            double lsbPerDps = 32768.0 / (2000.0 / (1 << Math.Min(SimulatedSensor.Instance.GetRegister(GyroRangeRegister) & 0x07, 4)));
            byte[] offsets = new byte[3];
            for (int axis = 0; axis < 3; axis++)
            {
                double measuredDps = ReadInt16((byte)(GyroDataRegister + 2 * axis)) / lsbPerDps;
                double offsetLsb = Math.Round(-measuredDps / GyroOffsetDpsPerLsb);
                offsets[axis] = (byte)(sbyte)Math.Max(sbyte.MinValue, Math.Min(sbyte.MaxValue, offsetLsb));
            }
            Write(GyroOffsetRegister, offsets);
            Write(OffsetEnableRegister, (byte)(SimulatedSensor.Instance.GetRegister(OffsetEnableRegister) | 0x80));
            return Constants.BMI2_OK;
        }

        /// <summary>
        /// Reads count registers from regAddr; null when the sensor does not answer.
        /// </summary>
        /// <param name="regAddr">first register</param>
        /// <param name="count">number of registers</param>
        /// <param name="dummyByte">dummy bytes of the SPI read (the stand-in board needs none)</param>
        public CoinesRegisterData SensorReadRegister(int regAddr, int count, uint dummyByte)
        {
            if (SensorAnswers() != Constants.BMI2_OK)
            {
                return null;
            }
            CoinesRegisterData data = new CoinesRegisterData();
            for (int i = 0; i < count; i++)
            {
                data.RegisterData.Add(SimulatedSensor.Instance.GetRegister((byte)(regAddr + i)));
            }
            return data;
        }

        private static int SensorAnswers()
        {
            return SimulatedSensor.Instance.GetRegister(ChipIdRegister) != 0 ? Constants.BMI2_OK : Constants.BMI2_E_COM_FAIL;
        }

        private static short ReadInt16(byte address)
        {
            return (short)(SimulatedSensor.Instance.GetRegister(address) | (SimulatedSensor.Instance.GetRegister((byte)(address + 1)) << 8));
        }

        private static void Write(byte address, params byte[] data)
        {
            SimulatedSensor.Instance.Write(address, data, false);
        }
    }

    /// <summary>
    /// The serialized BMI3 sensor API: closing the communication interface.
    /// </summary>
    public class Bmi3SerializerHandler
    {
        /// <summary>
        /// The host's one BMI3 handler.
        /// </summary>
        public static Bmi3SerializerHandler Instance { get; } = new Bmi3SerializerHandler();

        /// <summary>
        /// Closes the given interface. The stand-in board keeps no connection open for the
        /// serialized API, so there is nothing to close.
        /// </summary>
        public void CloseCommInterface(CoinesCommIntf communicationInterface)
        {
        }
    }
}
