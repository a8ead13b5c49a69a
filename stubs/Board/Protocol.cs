// Stand-in for the host's BSTProtocol library (not available here): the command set the plug-in sends to
// the evaluation board, the streaming settings it fills in, and the events that bring the board's answers
// back. Commands go to the simulated board (BSTBoard.SimulatedSensor); it answers on its own thread.
using System;
using System.Collections.Generic;
using BSTBoard;

namespace BSTProtocol
{
    /// <summary>Interface the sensor is driven over.</summary>
    public enum ESensorInterface
    {
        SPI = 0,
        I2C = 1,
    }

    /// <summary>Whether a write waits for the board's answer.</summary>
    public enum EWriteRespone
    {
        /// <summary>Write and wait for the acknowledgement (the default).</summary>
        WithResponse = 0,
        /// <summary>Write without waiting for a response.</summary>
        WithoutResponse = 1,
    }

    /// <summary>On/off state of an analog switch or supply.</summary>
    public enum EONOFF
    {
        OFF = 0,
        ON = 1,
    }

    /// <summary>Write mode of a burst write.</summary>
    public enum EWriteMode
    {
        NORMAL_MODE = 0,
    }

    /// <summary>How a chunk of registers is read while streaming.</summary>
    public enum ReadingChunkMode
    {
        Optimized = 0,
        ContinousChunkReading = 1,
    }

    /// <summary>Whether streamed packets carry a time stamp.</summary>
    public enum TimeStampRequirement
    {
        Disable = 0,
    }

    /// <summary>Chip select / bus line used for a streamed sensor.</summary>
    public enum ESensorInterfaceCS
    {
        NoCSSelect = 0,
        CS = 1,
        Register = 2,
        SPI_6_WIRE_8BIT = 3,
        OIS_Interface = 4,
        ASIC_I2C_CH1 = 5,
        ASIC_SPI_HOST_1DSI = 6,
        E_NOINT = 7,
        SENSOR_SPI = 8,
    }

    /// <summary>Multi-IO lines of the board.</summary>
    public enum MultiIO
    {
        IO0 = 0,
        IO1 = 1,
        IO2 = 2,
        INT1 = 3,
        INT2 = 4,
    }

    /// <summary>Streaming features the board can start or stop.</summary>
    public enum EStreamingFeature
    {
        Acc_Mag_Temp = 0,
        BMxxxInterruptData = 1,
        Polling_Chunk_Data_streaming = 2,
        Synchronous_Interrupt_Streaming = 3,
        DataBlock = 4,
        FIFOData = 5,
        Fifo = 6,
    }

    /// <summary>Number of samples requested by a start command; None stops.</summary>
    public enum ESamples
    {
        None = 0,
        Single = 1,
        _255samples = 255,
        Indefinite = 0xFFFF,
    }

    /// <summary>Header (target) of a command frame.</summary>
    public enum CommandHeaderType
    {
        AARDVARK = 0xAA,
    }

    /// <summary>Communication channel between host and board.</summary>
    public enum ECommunicationChannel
    {
        COMMUNICATION_CHANNEL_USB = 0,
        COMMUNICATION_CHANNEL_UART_TO_OFF_BOARD_ADC = 1,
    }

    /// <summary>Multi-IO routing masks of the board.</summary>
    public enum MultioIOMASKS
    {
        MULTIO_BYPASS = 0,
        MULTIO_I2C_IO2_DEMBOARD = 2,
    }

    /// <summary>Register type of a streamed register.</summary>
    public enum RegisterType
    {
        Standard = 0,
    }

    /// <summary>Unit of a sampling time.</summary>
    public enum ESamplingTimeUnit
    {
        MicroSecond = 0,
        MilliSecond = 1,
    }

    /// <summary>One block of consecutive registers read per sample.</summary>
    public class ChunkDataSettingdetails
    {
        public ushort DataRegisterStartAddress { get; set; }
        public ushort NoofDataRegisters { get; set; }
    }

    /// <summary>Interrupt (data-ready) driven chunk streaming of one sensor.</summary>
    public class SSynchronousChunkDataStreamingSetting
    {
        public SSynchronousChunkDataStreamingSetting()
        {
        }

        public SSynchronousChunkDataStreamingSetting(ushort timeOut)
        {
            TimeOut = timeOut;
        }

        public ReadingChunkMode ChunkMode { get; set; }
        public byte SensorID { get; set; }
        public ESensorInterfaceCS SensorInterface { get; set; }
        public TimeStampRequirement TimeStamp { get; set; }
        public List<ChunkDataSettingdetails> StreamDetails { get; set; }
        public ushort DeviceAddress { get; set; }
        public MultiIO DataReadyLine { get; set; }
        public byte NumberofChunkstoRead { get; set; }
        public ushort TimeOut { get; set; }
        public ushort NoofInterrupts { get; set; }
        public ushort DelayToObtainSensorData { get; set; }
        public ushort FrameLength { get; set; }
    }

    /// <summary>Polled chunk streaming of one sensor.</summary>
    public class PollingChunkStreamingSettings
    {
        public List<ChunkDataSettingdetails> ListOfBlockOfRegisters { get; set; }
        public byte SensorID { get; set; }
        public EONOFF AnalogSwitchState { get; set; }
        public bool IsPrePostOperationRequired { get; set; }
        public ReadingChunkMode TypeOfRead { get; set; }
        public byte NumberOfBlockOfRegisterstoRead { get; set; }
        public ESensorInterfaceCS SensorInterface { get; set; }
        public ushort DeviceAddress { get; set; }
    }

    /// <summary>One feature page read through the DMA registers (page select, then read).</summary>
    public class DmaChunkSettingDetail
    {
        public byte DmaPageNumber { get; set; }
        public byte DmaWriteAddress { get; set; }
        public byte DmaPageReadAddress { get; set; }
        public byte DmaPageReadLength { get; set; }
    }

    /// <summary>Polled streaming of feature pages.</summary>
    public class DmaPollingChunkStreamingSettings
    {
        public byte SensorID { get; set; }
        public EONOFF AnalogSwitchState { get; set; }
        public ReadingChunkMode TypeOfRead { get; set; }
        public ESensorInterfaceCS SensorInterface { get; set; }
        public ushort DeviceAddress { get; set; }
        public List<DmaChunkSettingDetail> ListOfDmaChunks { get; set; }
        public byte DmaChunksCount { get; set; }
    }

    /// <summary>Interrupt driven streaming of feature pages.</summary>
    public class DmaInterruptChunkStreamingSettings : DmaPollingChunkStreamingSettings
    {
        public MultiIO DataReadyLine { get; set; }
        public byte HwPinState { get; set; }
    }

    /// <summary>Details of a streamed board sensor (current measurement).</summary>
    public class SSensorDetails
    {
    }

    /// <summary>Streaming of the board's own current/voltage measurement.</summary>
    public class SSensorStreamingSetting
    {
        public byte SensorID { get; set; }
        public byte SensorCommandSize { get; set; }
        public EONOFF AnalogSwitchState { get; set; }
        public ESensorInterfaceCS SensorInterface { get; set; }
        public ushort DeviceAddress { get; set; }
        public ushort SamplingTime { get; set; }
        public ESamplingTimeUnit SamplingTimeUnits { get; set; }
        public SSensorDetails SensorDetails { get; set; }
    }

    /// <summary>One read of the sensor FIFO through the board's FIFO feature.</summary>
    public class FIFOSettingStructure
    {
        public EONOFF AnalogSwitchState { get; set; }
        public ushort DeviceAddress { get; set; }
        public byte FIFORegisterAddress { get; set; }
        public ushort NoofFIFOBytesToRead { get; set; }
        public byte NoofResponsepackets { get; set; }
        public ushort SamplingTime { get; set; }
        public ESamplingTimeUnit SamplingTimeUnits { get; set; }
        public ESensorInterfaceCS SensorInterface { get; set; }
        public byte NoofInterruptLines { get; set; }
        public byte InterruptStatusLine1 { get; set; }
        public byte InterruptStatusLine2 { get; set; }
        public byte BytesPerFrame { get; set; }
    }

    /// <summary>Queue of streamed packets filled by the board and drained by the plug-in.</summary>
    public class StreamingDataBuffer
    {
        private readonly Queue<byte[]> _packets = new Queue<byte[]>();
        private readonly object _lock = new object();

        /// <summary>Most packets kept; older ones are dropped when the reader falls behind.</summary>
        public const int Capacity = 20000;

        /// <summary>Drops every queued packet.</summary>
        public void M_ClearBuffer()
        {
            lock (_lock)
            {
                _packets.Clear();
            }
        }

        /// <summary>Number of packets waiting.</summary>
        public int M_GetBufferCountForDisp()
        {
            lock (_lock)
            {
                return _packets.Count;
            }
        }

        /// <summary>Removes and returns the oldest packet, or null when none is waiting.</summary>
        public byte[] M_ReadOneSampleForDisplay()
        {
            lock (_lock)
            {
                return _packets.Count > 0 ? _packets.Dequeue() : null;
            }
        }

        /// <summary>Queues one packet (called by the board).</summary>
        public void Add(byte[] packet)
        {
            lock (_lock)
            {
                if (_packets.Count >= Capacity)
                {
                    _packets.Dequeue();
                }
                _packets.Enqueue(packet);
            }
        }
    }

    /// <summary>The host's protocol layer: commands to the board and events with its answers.</summary>
    public static class Protocol
    {
        /// <summary>Raised with every register read/write answer (full frame layout, see SimulatedSensor).</summary>
        public static event Action<byte[]> ReadWriteFullResponseEvent;

        /// <summary>Raised with every register read answer (short frame layout, see SimulatedSensor).</summary>
        public static event Action<byte[]> MemoryMapUpdate;

        /// <summary>Raised when the board reports a changed control (feature code and values).</summary>
        public static event Action<byte, ushort[]> Controlsupdate;

        internal static void RaiseReadWriteFullResponse(byte[] frame)
        {
            ReadWriteFullResponseEvent?.Invoke(frame);
        }

        internal static void RaiseMemoryMapUpdate(byte[] frame)
        {
            MemoryMapUpdate?.Invoke(frame);
        }

        internal static void RaiseControlsupdate(byte feature, ushort[] values)
        {
            Controlsupdate?.Invoke(feature, values);
        }

        /// <summary>Decoder side: the packet buffer the board fills while streaming.</summary>
        public static class ProtocolDecoder
        {
            public static StreamingDataBuffer StreamingData { get; } = new StreamingDataBuffer();
        }

        /// <summary>State of the host-board link.</summary>
        public static class GetCommunication
        {
            public static ECommunicationChannel Activechannel { get; set; } = ECommunicationChannel.COMMUNICATION_CHANNEL_USB;
        }

        /// <summary>Set commands; each goes to the simulated board.</summary>
        public static class Set
        {
            public static void StartStopStreaming(EStreamingFeature feature, ESamples samples, CommandHeaderType header = CommandHeaderType.AARDVARK)
            {
                SimulatedSensor.Instance.StartStopStreaming(feature, samples);
            }

            public static void GeneralStreamingSettings(byte numberOfSensors, byte mode, ushort samplingTime, ESamplingTimeUnit units, CommandHeaderType header)
            {
                SimulatedSensor.Instance.SetGeneralStreaming(samplingTime, units);
            }

            public static void PollingChunkStreamingSettings(PollingChunkStreamingSettings settings, List<ushort> samplingTime, CommandHeaderType header)
            {
                SimulatedSensor.Instance.AddPollingSensor(settings, samplingTime);
            }

            public static void SynchronousChunkDataStreamingSettings(SSynchronousChunkDataStreamingSetting settings, CommandHeaderType header, RegisterType registerType = RegisterType.Standard)
            {
                SimulatedSensor.Instance.AddInterruptSensor(settings);
            }

            public static void DmaChunkPollingStreamingSettings(DmaPollingChunkStreamingSettings settings, List<ushort> samplingTime, CommandHeaderType header)
            {
                SimulatedSensor.Instance.SetDmaStreaming(settings, samplingTime);
            }

            public static void DmaChunkInterruptStreamingSettings(DmaInterruptChunkStreamingSettings settings, CommandHeaderType header)
            {
                SimulatedSensor.Instance.SetDmaStreaming(settings, null);
            }

            public static void CurrentStreamingSettings(SSensorStreamingSetting settings, CommandHeaderType header)
            {
                SimulatedSensor.Instance.SetCurrentStreaming(settings);
            }

            public static void FIFOSettings(FIFOSettingStructure settings, RegisterType registerType)
            {
                SimulatedSensor.Instance.SetFifoRead(settings);
            }

            /// <summary>Sets direction, level and analog switch of the multi-IO pins (one bit per pin).</summary>
            public static void MultiIOConfiguration(ushort direction, ushort state, ushort analogSwitch, CommandHeaderType header)
            {
                SimulatedSensor.Instance.SetMultiIO(direction, state, analogSwitch);
            }
        }
    }
}
