// Stand-in for the host's BSTBoard library (not available here): the connected board's identity and supplies.
// Switching the supplies off and on resets the simulated sensor (SimulatedSensor).

namespace BSTBoard
{
    /// <summary>The connected evaluation board.</summary>
    public static class CBoard
    {
        /// <summary>Board types the plug-in distinguishes.</summary>
        public enum EBoardtype
        {
            PRIMARY_DEMOBOARD,
            PRIMARY_DEMOBOARD_2_0,
            PRIMARY_DEMOBOARD_2_1,
            PRIMARY_DEMOBOARD_2_2,
            PRIMARY_I3C,
            BMASENSORBOX2PORT,
            WiBoardV2,
            WiBoard2V2,
            WiBoardV3,
            WiBoardAndroid,
        }

        /// <summary>Shuttle (sensor) id of the board; set with SimulatedSensor.Configure.</summary>
        public static int SID { get; set; } = 440;

        /// <summary>Name of the sensor on the board.</summary>
        public static string SensorName { get; set; } = "BMI270";

        /// <summary>Slot of the target the commands go to.</summary>
        public static int TargetSlot { get; set; } = 0xAA;

        /// <summary>Type of the connected board.</summary>
        public static EBoardtype BoardType { get; set; } = EBoardtype.PRIMARY_DEMOBOARD_2_0;

        /// <summary>VDD in mV (0 while switched off).</summary>
        public static ushort VDDValue { get; private set; } = 1800;

        /// <summary>VDDIO in mV (0 while switched off).</summary>
        public static ushort VDDIOValue { get; private set; } = 1800;

        public static ushort VDDMaxValue { get; set; } = 3600;

        public static ushort VDDMinValue { get; set; } = 1200;

        public static ushort VDDIOMaxValue { get; set; } = 3600;

        public static ushort VDDIOMinValue { get; set; } = 1200;

        /// <summary>Switches VDD and VDDIO; the sensor is powered while both are on and resets when it comes back.</summary>
        public static void SetVDDVDDIO(bool vddOn, ushort vdd, bool vddioOn, ushort vddio)
        {
            VDDValue = vdd;
            VDDIOValue = vddio;
            SimulatedSensor.Instance.SetPower(vddOn && vddioOn);
        }
    }
}
