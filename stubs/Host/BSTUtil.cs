// Stand-in for the host's BSTUtil library (not available here): trace log, general utilities and
// the register-export log writer, with the members the plug-in calls.
//
// Utility.DecryptFileAsStream: the host decrypts its encrypted configuration files with a licensed
// key. That decryption is not available here: the stand-in cannot decrypt, returns false and gives
// no stream. The encrypted files stay encrypted; there is no plain replacement.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace BSTUtil
{
    /// <summary>
    /// The host's trace log; writes go to <see cref="System.Diagnostics.Trace"/>.
    /// </summary>
    public static class BSTTraceLog
    {
        /// <summary>
        /// The trace level switch the callers test before writing (TraceError, TraceInfo, ...).
        /// </summary>
        public static TraceSwitch Sm_TraceLevelSwitch { get; } = new TraceSwitch("BSTTraceLevel", "Development Desktop trace level", "Info");

        /// <summary>
        /// Writes a line to the trace when the condition holds.
        /// </summary>
        public static void WriteLineIf(bool condition, string message)
        {
            Trace.WriteLineIf(condition, message);
        }

        /// <summary>
        /// Writes a line to the trace.
        /// </summary>
        public static void WriteLine(string message)
        {
            Trace.WriteLine(message);
        }
    }

    /// <summary>
    /// Event data of the host's notifications.
    /// </summary>
    public class NotifyEventArgs : EventArgs
    {
    }

    /// <summary>
    /// General utilities of the host.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Called by the host after the board's VDD/VDDIO supplies were changed and the sensor needs
        /// its settings initialised again.
        /// </summary>
        public static Action PerformInitializeAfterVddvddioReset { get; set; }

        /// <summary>
        /// Whether the host offers RAM upload to the user. The stand-in host offers it.
        /// </summary>
        public static bool GetRAMUploadStatus()
        {
            return true;
        }

        /// <summary>
        /// "major.minor" of the running host application.
        /// </summary>
        public static string GetMajorMinorVersion()
        {
            Version version = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version;
            return version.Major.ToString(CultureInfo.InvariantCulture) + "." + version.Minor.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The column delimiter of log files: the list separator of the current culture.
        /// </summary>
        public static string InitializeLogFileDelimiter()
        {
            return CultureInfo.CurrentCulture.TextInfo.ListSeparator;
        }

        /// <summary>
        /// Decrypts an encrypted configuration file. Not possible here (see the top of this file):
        /// always returns false and no stream.
        /// </summary>
        public static bool DecryptFileAsStream(string fileName, out MemoryStream stream, string key)
        {
            stream = null;
            return false;
        }
    }

    /// <summary>
    /// Writes the register-export log: sensor settings, sensor data and register pages on SPI and
    /// I2C, and the offset/noise figures computed from streamed samples.
    /// </summary>
    public class ExportRegister
    {
        private StreamWriter _writer;

        /// <summary>
        /// Path of the export file, in the user's documents folder under "Development Desktop".
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// Creates the export file and writes its title. Returns false when the file cannot be created.
        /// </summary>
        public bool PrepareDatalog()
        {
            try
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Development Desktop");
                Directory.CreateDirectory(folder);
                FilePath = Path.Combine(folder, "ExportRegisters_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff", CultureInfo.InvariantCulture) + ".txt");
                _writer = new StreamWriter(FilePath, false, Encoding.UTF8);
                _writer.WriteLine("Export Registers");
                _writer.WriteLine("Date: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                _writer.Flush();
                return true;
            }
            catch (Exception exception)
            {
                BSTTraceLog.WriteLineIf(BSTTraceLog.Sm_TraceLevelSwitch.TraceError, "Export file could not be created: " + exception.Message);
                _writer = null;
                return false;
            }
        }

        /// <summary>
        /// Writes the sensor name and its settings, one "name: value" line each.
        /// </summary>
        public void LogHeaderAndSensorSettings(IDictionary<string, string> sensorSettings, string sensorName)
        {
            if (_writer == null)
            {
                return;
            }
            _writer.WriteLine("Sensor: " + sensorName);
            _writer.WriteLine();
            _writer.WriteLine("[Sensor settings]");
            foreach (KeyValuePair<string, string> setting in sensorSettings)
            {
                _writer.WriteLine(setting.Key + ": " + setting.Value);
            }
            _writer.WriteLine();
            _writer.Flush();
        }

        /// <summary>
        /// Writes one row per label with the value read over SPI and over I2C.
        /// </summary>
        public void LogsensorData(IList<string> labels, IEnumerable spiData, IEnumerable i2cData)
        {
            if (_writer == null)
            {
                return;
            }
            List<object> spiValues = spiData.Cast<object>().ToList();
            List<object> i2cValues = i2cData.Cast<object>().ToList();
            _writer.WriteLine("[Sensor data]");
            _writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0,-24}{1,16}{2,16}", "Data", "SPI", "I2C"));
            for (int i = 0; i < labels.Count; i++)
            {
                string spi = i < spiValues.Count ? Convert.ToString(spiValues[i], CultureInfo.InvariantCulture) : "-";
                string i2c = i < i2cValues.Count ? Convert.ToString(i2cValues[i], CultureInfo.InvariantCulture) : "-";
                _writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0,-24}{1,16}{2,16}", labels[i], spi, i2c));
            }
            _writer.WriteLine();
            _writer.Flush();
        }

        /// <summary>
        /// Writes a register page: one row per register from startAddress with its SPI and I2C value,
        /// and rows where the two differ marked with '*'.
        /// </summary>
        /// <param name="startAddress">address of the first value</param>
        /// <param name="withTitle">write the page title and column header first</param>
        /// <param name="title">page title, e.g. "Page 0"</param>
        /// <param name="spiValues">register values read over SPI</param>
        /// <param name="i2cValues">register values read over I2C</param>
        /// <param name="hexFormat">values in hex (true) or decimal</param>
        public void LogBinaryViewData(int startAddress, bool withTitle, string title, IList<byte> spiValues, IList<byte> i2cValues, bool hexFormat)
        {
            if (_writer == null)
            {
                return;
            }
            if (withTitle)
            {
                _writer.WriteLine("[" + title + "]");
                _writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0,-10}{1,8}{2,8}", "Register", "SPI", "I2C"));
            }
            int count = Math.Max(spiValues?.Count ?? 0, i2cValues?.Count ?? 0);
            for (int i = 0; i < count; i++)
            {
                string spi = spiValues != null && i < spiValues.Count ? FormatByte(spiValues[i], hexFormat) : "-";
                string i2c = i2cValues != null && i < i2cValues.Count ? FormatByte(i2cValues[i], hexFormat) : "-";
                string mark = spi != i2c ? " *" : string.Empty;
                _writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "0x{0:X2}      {1,8}{2,8}{3}", startAddress + i, spi, i2c, mark));
            }
            _writer.WriteLine();
            _writer.Flush();
        }

        /// <summary>
        /// Writes offset (mean), RMS noise (standard deviation) and noise density of the samples of
        /// one axis. The noise density takes half the output data rate as the bandwidth.
        /// </summary>
        /// <param name="values">samples of the axis (g, or dps for a gyroscope)</param>
        /// <param name="withTitle">write the section title and column header first</param>
        /// <param name="axisName">axis name, e.g. "Accel_X-axis"</param>
        /// <param name="isGyro">samples are in dps (true) or g</param>
        /// <param name="sensorName">sensor the samples come from, e.g. "Accelerometer"</param>
        /// <param name="outputDataRate">output data rate of the samples in Hz</param>
        /// <param name="range">measurement range (g or dps) the samples were taken at</param>
        public void LogNoiseAndOffsetValue(IList<double> values, bool withTitle, string axisName, bool isGyro, string sensorName, int outputDataRate, int range)
        {
            if (_writer == null)
            {
                return;
            }
            string unit = isGyro ? "dps" : "g";
            string milliUnit = isGyro ? "mdps" : "mg";
            if (withTitle)
            {
                _writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0} offset and noise, ODR {1} Hz, range {2} {3}]", sensorName, outputDataRate, range, unit));
                _writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0,-16}{1,10}{2,16}{3,16}{4,24}", "Axis", "Samples",
                    "Offset [" + milliUnit + "]", "Noise [" + milliUnit + "]", "Density [u" + unit + "/sqrt(Hz)]"));
            }
            List<double> samples = values == null ? new List<double>() : values.ToList();
            if (samples.Count == 0)
            {
                _writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0,-16}{1,10}{2,16}{3,16}{4,24}", axisName, 0, "-", "-", "-"));
            }
            else
            {
                double mean = samples.Average();
                double rms = Math.Sqrt(samples.Sum(v => (v - mean) * (v - mean)) / samples.Count);
                double density = outputDataRate > 0 ? rms * 1e6 / Math.Sqrt(outputDataRate / 2.0) : 0;
                _writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0,-16}{1,10}{2,16:F3}{3,16:F3}{4,24:F1}", axisName, samples.Count, mean * 1000.0, rms * 1000.0, density));
            }
            _writer.Flush();
        }

        /// <summary>
        /// Closes the export file.
        /// </summary>
        public void CloseDatalogFile()
        {
            if (_writer != null)
            {
                _writer.Dispose();
                _writer = null;
            }
        }

        private static string FormatByte(byte value, bool hexFormat)
        {
            return hexFormat ? "0x" + value.ToString("X2", CultureInfo.InvariantCulture) : value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
