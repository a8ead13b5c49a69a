// Stand-in for small types of the host's BSTProtocol / BSTAsics / BSTASICS / BSTSensors libraries (not available
// here): argument values of the ASIC calls, register field values and register addresses the plug-in names.
// Values follow the registers the plug-in's code and comments name; where nothing names one it was chosen here.

namespace BSTProtocol
{
    /// <summary>Chip-select pin names of the sensor configuration (numbered as ESensorInterfaceCS).</summary>
    public enum EChipSelect
    {
        cs = 1,
        multiio0 = 16,
        multiio1 = 17,
        multiio2 = 18,
        multiio3 = 19,
        multiio4 = 20,
        multiio5 = 21,
        multiio6 = 22,
        multiio7 = 23,
        multiio8 = 24,
    }

    /// <summary>Waits the host inserts between board commands, in ms.</summary>
    public enum HostDelay
    {
        Delay50ms = 50,
        Delay100ms = 100,
        Delay200ms = 200,
    }
}

namespace BSTAsics
{
    /// <summary>Kind of SPI transaction of a read.</summary>
    public enum SPITransaction
    {
        ReadRequest = 1,
    }

    /// <summary>Dummy bytes requested with a read.</summary>
    public enum NumberOfReadRequest
    {
        NoDummyByte = 1,
    }

    /// <summary>Sensor interface (primary or OIS) a read goes to.</summary>
    public enum Interfaces
    {
        Primary = 1,
    }

    /// <summary>Target of a host write.</summary>
    public enum mcHostInterface
    {
        WriteShadow = 0,
        Write = 1,
        ReadBytes = 2,
    }

    /// <summary>Feature page registers: page select (0x2F) and page data (0x30..0x3F).</summary>
    public enum DataEntryParam
    {
        DataEntryFeatureSelection = 0x2F,
        DataEntryData = 0x30,
    }

    /// <summary>Feature pages of the head orientation, IMU fusion and BMM350 mode settings.</summary>
    public enum RegisterSelection
    {
        Bmm350Mode = 4,
        HeadOrientaionRegister = 5,
        ImuFusionRegister = 6,
    }

    /// <summary>The host's CRT/flash library: numbers of its flash files.</summary>
    public static class CRTlibrary
    {
        /// <summary>Flash file numbers.</summary>
        public enum FlashFileNumbers
        {
            DataEntry = 1,
        }
    }

    /// <summary>RAM type of a RAM write.</summary>
    public enum RamTypeStatus
    {
        NoRamType = 0,
    }

    /// <summary>Registers read by name.</summary>
    public static class RegisterVariable
    {
        /// <summary>Sensor enable register (power control).</summary>
        public const byte ENABLE = 0x7D;
    }

    /// <summary>Number of bytes extracted by a read.</summary>
    public enum BitsExtracted
    {
        ALL = 1,
    }

    /// <summary>First bit extracted by a read.</summary>
    public enum BitsPosition
    {
        PositionZero = 0,
    }

    /// <summary>Values of the command register 0x7E.</summary>
    public enum ResetSensorValue
    {
        SOFTRESET = 0xB6,
    }

    /// <summary>Sets a bit field of a register value; a position is encoded as (first bit &lt;&lt; 4) | length.</summary>
    public static class BitMaskPosition
    {
        /// <summary>Bit 2, one bit wide (e.g. INT1 data ready in 0x58).</summary>
        public const byte PositionLen21 = 0x21;

        /// <summary>Returns registerValue with the field at position replaced by value.</summary>
        public static byte SetParamValue(byte registerValue, byte position, byte value)
        {
            int shift = position >> 4;
            int mask = ((1 << (position & 0x0F)) - 1) << shift;
            return (byte)((registerValue & ~mask) | ((value << shift) & mask));
        }
    }

    /// <summary>Size in bytes of a streamed magnetometer data block.</summary>
    public enum StreamingStartPositionOffset
    {
        MAG_C3 = 8,
    }
}

namespace BSTASICS
{
    /// <summary>Values of the accel range field (0x41 bits 0..1).</summary>
    public enum AccelerationRange
    {
        Baseg4 = 1,
        Baseg8 = 2,
    }

    /// <summary>Values of the accel ODR field (0x40 bits 0..3).</summary>
    public enum OutputDataRates
    {
        Hz400 = 0x0A,
    }

    /// <summary>Values of the accel performance mode bit (0x40 bit 7).</summary>
    public enum BmiPowerMode
    {
        High_Performance = 1,
    }
}

namespace BSTSensors
{
    /// <summary>Accel resolutions in bits.</summary>
    public enum ResolutionValue
    {
        TwelveBit = 12,
        SixteenBit = 16,
    }

    /// <summary>
    /// Registers of the streamed aux magnetometer data: the BMI2xy chunk starts at HXL (its aux data 0x04 on),
    /// the BMA4xy chunk at ST1_REG (its aux data 0x0A..0x11, up to CNTL2_REG); the sensor time follows at TEMP_REG.
    /// </summary>
    public enum Akm
    {
        HXL = 0x04,
        ST1_REG = 0x0A,
        CNTL2_REG = 0x11,
        TEMP_REG = 0x18,
        ST2_REG = 0x1A,
    }
}
