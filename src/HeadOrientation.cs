using System;
using System.Diagnostics;
using System.IO;

namespace BMy42
{
    /// <summary>
    /// Starts the head orientation application (a separate program) and feeds it the head
    /// orientation frames: 24 bytes each, six floats [W, X, -Y, -Z, accuracy, gyro calib out],
    /// written to its standard input.
    /// </summary>
    public class HeadOrientation
    {
        #region Declarations
        /// <summary>
        /// Frames are sent from the streaming thread, the application is closed from the UI
        /// thread.
        /// </summary>
        private readonly object _processLock = new object();

        /// <summary>
        /// Path of the head orientation application.
        /// </summary>
        private string _applicationPath;

        /// <summary>
        /// The running application, null before <see cref="EstablishCommunication"/>.
        /// </summary>
        private Process _process;

        /// <summary>
        /// Set by <see cref="Close"/>, so that closing it from here does not raise
        /// <see cref="_processClosed"/>.
        /// </summary>
        private bool _closing;
        #endregion

        /// <summary>
        /// Raised with true when the application exits on its own (e.g. the user closed it).
        /// </summary>
        public event Action<bool> _processClosed;

        /// <summary>
        /// To initialise <see cref="HeadOrientation"/> object.
        /// </summary>
        /// <param name="appPath">path of the head orientation application</param>
        /// <param name="bmy4XY">the sensor view that feeds the frames</param>
        public HeadOrientation(string appPath, BMy42 bmy4XY)
        {
            _applicationPath = appPath;
        }

        /// <summary>
        /// Starts the application with its standard input open for the frames.
        /// </summary>
        public void EstablishCommunication()
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(_applicationPath)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                WorkingDirectory = Path.GetDirectoryName(Path.GetFullPath(_applicationPath))
            };
            Process process = new Process { StartInfo = startInfo, EnableRaisingEvents = true };
            process.Exited += Process_Exited;
            process.Start();
            lock (_processLock)
            {
                _process = process;
            }
        }

        /// <summary>
        /// Sends one frame to the application.
        /// </summary>
        /// <param name="data">the frame</param>
        /// <returns>true when the frame was written; false when the application is not running</returns>
        public bool SendData(byte[] data)
        {
            lock (_processLock)
            {
                if (_process == null || _closing || _process.HasExited)
                {
                    return false;
                }
                try
                {
                    Stream input = _process.StandardInput.BaseStream;
                    input.Write(data, 0, data.Length);
                    input.Flush();
                    return true;
                }
                catch (IOException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Ends the application: its input is closed, which tells it to stop; if it is still
        /// running after a second it is ended.
        /// </summary>
        public void Close()
        {
            lock (_processLock)
            {
                _closing = true;
                if (_process == null)
                {
                    return;
                }
                try
                {
                    if (!_process.HasExited)
                    {
                        _process.StandardInput.Close();
                        if (!_process.WaitForExit(1000))
                        {
                            _process.Kill();
                        }
                    }
                }
                catch (Exception exception) when (exception is IOException || exception is InvalidOperationException)
                {
                    // The application ended meanwhile.
                }
                _process.Dispose();
                _process = null;
            }
        }

        private void Process_Exited(object sender, EventArgs e)
        {
            if (!_closing)
            {
                _processClosed?.Invoke(true);
            }
        }
    }

    /// <summary>
    /// One head orientation sample for the data export: the quaternion as streamed (raw) and
    /// converted, its accuracy, the gyro calibration state and the IMU quaternion.
    /// </summary>
    public class HeadOrientationLogData
    {
        /// <summary>Gyro calibration output.</summary>
        public ushort GyroCalibOut { get; set; }

        /// <summary>Accuracy of the head misalignment calibration.</summary>
        public ushort HmcCalibAccuracy { get; set; }

        /// <summary>Head orientation quaternion W, raw.</summary>
        public float RawQuatW { get; set; }

        /// <summary>Head orientation quaternion X, raw.</summary>
        public float RawQuatX { get; set; }

        /// <summary>Head orientation quaternion Y, raw.</summary>
        public float RawQuatY { get; set; }

        /// <summary>Head orientation quaternion Z, raw.</summary>
        public float RawQuatZ { get; set; }

        /// <summary>Head orientation quaternion W, converted.</summary>
        public float ConvertedQuatW { get; set; }

        /// <summary>Head orientation quaternion X, converted.</summary>
        public float ConvertedQuatX { get; set; }

        /// <summary>Head orientation quaternion Y, converted.</summary>
        public float ConvertedQuatY { get; set; }

        /// <summary>Head orientation quaternion Z, converted.</summary>
        public float ConvertedQuatZ { get; set; }

        /// <summary>IMU quaternion W, raw.</summary>
        public float RawImuW { get; set; }

        /// <summary>IMU quaternion X, raw.</summary>
        public float RawImuX { get; set; }

        /// <summary>IMU quaternion Y, raw.</summary>
        public float RawImuY { get; set; }

        /// <summary>IMU quaternion Z, raw.</summary>
        public float RawImuZ { get; set; }
    }
}
