namespace BMy42
{
    /// <summary>
    /// Class FIFOView: the decoded header of one FIFO frame.
    /// A header byte holds the frame mode in bits 7..6 (01 control, 10 data, 11 virtual; see
    /// ExtractHeaderInformation) and the frame parameter in bits 5..2.
    /// </summary>
    public partial class FIFOView
    {
        #region Frame header structures

        /// <summary>
        /// Control frame (mode bits 01). The parameter bits 5..2 name the control frame:
        /// 0 skip frame (0x40), 1 sensor time frame (0x44), 2 input config frame (0x48).
        /// </summary>
        public struct ControlFrame
        {
            /// <summary>
            /// Mask of the parameter bits 5..2 of a header byte.
            /// </summary>
            private const int ParameterMask = 0x3C;

            /// <summary>
            /// Parameter of a skip frame (header 0x40).
            /// </summary>
            private const int SkipFrameParameter = 0x00;

            /// <summary>
            /// Parameter of a sensor time frame (header 0x44).
            /// </summary>
            private const int SensorTimeFrameParameter = 0x04;

            /// <summary>
            /// Parameter of an input config frame (header 0x48).
            /// </summary>
            private const int InputConfigFrameParameter = 0x08;

            /// <summary>
            /// True for a skip frame: one byte after the header counts the frames dropped.
            /// </summary>
            public bool IsSkipFrame { get; private set; }

            /// <summary>
            /// True for a sensor time frame: three bytes of sensor time follow the header, LSB first.
            /// </summary>
            public bool IsSensorFrame { get; private set; }

            /// <summary>
            /// True for an input config frame: one byte after the header holds the changed FIFO input configuration.
            /// </summary>
            public bool IsInputConfigFrame { get; private set; }

            /// <summary>
            /// Number of payload bytes that follow the header of this control frame (0 for an unknown one).
            /// </summary>
            public int BytesForControlFrame { get; private set; }

            /// <summary>
            /// Decodes the control frame kind and its payload length from a control frame header byte.
            /// </summary>
            /// <param name="header">the header byte</param>
            public void AssignControlType(int header)
            {
                int parameter = header & ParameterMask;
                IsSkipFrame = parameter == SkipFrameParameter;
                IsSensorFrame = parameter == SensorTimeFrameParameter;
                IsInputConfigFrame = parameter == InputConfigFrameParameter;
                if (IsSensorFrame)
                {
                    BytesForControlFrame = 3;
                }
                else if (IsSkipFrame || IsInputConfigFrame)
                {
                    BytesForControlFrame = 1;
                }
                else
                {
                    BytesForControlFrame = 0;
                }
            }
        }

        /// <summary>
        /// Data frame (mode bits 10, or the type byte after a virtual frame header). The parameter
        /// bits name the sensors whose samples follow, in the order mag, gyro, accel:
        /// bit 4 mag (8 bytes), bit 3 gyro (6 bytes), bit 2 accel (6 bytes).
        /// </summary>
        public struct DataFrame
        {
            /// <summary>
            /// Header bit that marks magnetometer data in the frame.
            /// </summary>
            private const int MagDataBit = 0x10;

            /// <summary>
            /// Header bit that marks gyroscope data in the frame.
            /// </summary>
            private const int GyroDataBit = 0x08;

            /// <summary>
            /// Header bit that marks accelerometer data in the frame.
            /// </summary>
            private const int AccelDataBit = 0x04;

            /// <summary>
            /// True when the frame carries an accelerometer sample.
            /// </summary>
            public bool IsAccelDataAvailable { get; set; }

            /// <summary>
            /// True when the frame carries a gyroscope sample.
            /// </summary>
            public bool IsGyroDataAvailable { get; set; }

            /// <summary>
            /// True when the frame carries a magnetometer sample.
            /// </summary>
            public bool IsMagDataAvailable { get; set; }

            /// <summary>
            /// Sets the data flags from a data frame header byte.
            /// </summary>
            /// <param name="header">the header byte</param>
            public void AssignDataType(int header)
            {
                IsMagDataAvailable = (header & MagDataBit) != 0;
                IsGyroDataAvailable = (header & GyroDataBit) != 0;
                IsAccelDataAvailable = (header & AccelDataBit) != 0;
            }
        }

        #endregion
    }
}
