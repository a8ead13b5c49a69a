// Stand-in for the head orientation application (a separate program, not here) that the plug-in starts
// from HeadOrientation\HeadOrientation.exe beside the host and feeds through its standard input: 24-byte
// frames of six floats [W, X, -Y, -Z, accuracy, gyro calib out]. It writes each frame it receives as one
// line to HeadOrientation.log beside it, and ends when its input closes.
using System;
using System.Globalization;
using System.IO;

namespace HeadOrientationApp
{
    /// <summary>
    /// Reads the head orientation frames until the input closes.
    /// </summary>
    public static class Program
    {
        private const int FrameLength = 24;

        public static void Main()
        {
            string logPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HeadOrientation.log");
            using (Stream input = Console.OpenStandardInput())
            using (StreamWriter log = new StreamWriter(logPath, false) { AutoFlush = true })
            {
                byte[] frame = new byte[FrameLength];
                while (ReadFrame(input, frame))
                {
                    string[] values = new string[FrameLength / 4];
                    for (int i = 0; i < values.Length; i++)
                    {
                        values[i] = BitConverter.ToSingle(frame, i * 4).ToString("0.######", CultureInfo.InvariantCulture);
                    }
                    log.WriteLine(string.Join(" ", values));
                }
            }
        }

        /// <summary>
        /// Fills the frame from the input; false when the input ends first.
        /// </summary>
        private static bool ReadFrame(Stream input, byte[] frame)
        {
            int filled = 0;
            while (filled < frame.Length)
            {
                int read = input.Read(frame, filled, frame.Length - filled);
                if (read == 0)
                {
                    return false;
                }
                filled += read;
            }
            return true;
        }
    }
}
