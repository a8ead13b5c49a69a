/*
 * Holds a list of per-sensor streaming entries and a total byte count. Each entry records a sensor
 * ID, a sample count, a start position and an availability flag, all set by the caller.
 */
namespace BMy42
{
    public class DataParser
    {
        public System.Collections.Generic.List<StreamingDataInfo> StreamingDataList { get; set; } = new System.Collections.Generic.List<StreamingDataInfo>();
        public int TotalBytes { get; set; } = 0;

        // Class to store info about individual streaming data
        public class StreamingDataInfo
        {
            /// <summary>
            /// Only the ID and sample count are set here; StartingPosition and DataAvailable keep 0
            /// and false until assigned.
            /// </summary>
            public StreamingDataInfo(byte sensorID, byte numberOfSamples)
            {
                SensorID = sensorID;
                NumberOfSamples = numberOfSamples;
            }
            public byte SensorID { get; set; }
            public int StartingPosition { get; set; }
            public byte NumberOfSamples { get; set; }
            public bool DataAvailable { get; set; }
        }
    }
}
