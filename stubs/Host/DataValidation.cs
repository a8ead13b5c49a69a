// Stand-in for the host's DataValidationUtility library (not available here): collects the sensor
// times logged while streaming and computes the data loss against the output data rate; its user
// control shows the last result.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SensorSerializerManager;

namespace DataValidationUtility
{
    /// <summary>
    /// Where a logged sensor time comes from.
    /// </summary>
    public enum SensorType
    {
        /// <summary>Streamed data.</summary>
        Streaming
    }

    /// <summary>
    /// Result of a data-loss calculation.
    /// </summary>
    public class DataValidatorResponse
    {
        /// <summary>Output data rate in Hz the loss was computed for.</summary>
        public double OutputDataRate { get; set; }

        /// <summary>Samples expected over the logged time span at that rate.</summary>
        public int ExpectedSamples { get; set; }

        /// <summary>Samples logged.</summary>
        public int ReceivedSamples { get; set; }

        /// <summary>Samples missing (expected minus logged, not below 0).</summary>
        public int LostSamples { get; set; }

        /// <summary>Lost samples in percent of the expected ones.</summary>
        public double LossPercentage { get; set; }

        /// <summary>
        /// The result as one line of text.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "ODR {0} Hz: expected {1}, received {2}, lost {3} ({4:F2} %)",
                OutputDataRate, ExpectedSamples, ReceivedSamples, LostSamples, LossPercentage);
        }
    }

    /// <summary>
    /// Collects logged sensor times (as streamed, 39.0625 µs per LSB) and computes the data loss.
    /// </summary>
    public class DataValidator
    {
        private const double MicrosecondsPerSecond = 1000000.0;
        private const double MicrosecondsPerSensorTimeLsb = 39.0625;
        private readonly object _lock = new object();
        private bool _isLoggingEnabled;

        /// <summary>
        /// The host's one data validator.
        /// </summary>
        public static DataValidator Instance { get; } = new DataValidator();

        /// <summary>
        /// Shows (true) or hides the view's data-validation control; called when logging is switched.
        /// </summary>
        public Action<bool> HandleDataValidatorUIDisplay { get; set; }

        /// <summary>
        /// Raised with each computed result.
        /// </summary>
        public event Action<DataValidatorResponse> LossCalculated;

        /// <summary>
        /// Whether sensor times are logged; switching it shows or hides the view's control.
        /// </summary>
        public bool IsLoggingEnabled
        {
            get { return _isLoggingEnabled; }
            set
            {
                _isLoggingEnabled = value;
                HandleDataValidatorUIDisplay?.Invoke(value);
            }
        }

        /// <summary>
        /// The logged sensor times.
        /// </summary>
        public List<SensorTimeData> SensorTimeCollection { get; set; } = new List<SensorTimeData>();

        /// <summary>
        /// Adds a logged sensor time.
        /// </summary>
        public void AddSensorTime(SensorTimeData sensorTimeData)
        {
            lock (_lock)
            {
                SensorTimeCollection.Add(sensorTimeData);
            }
        }

        /// <summary>
        /// Computes the loss of the logged samples at the given output data rate (text such as
        /// "100 Hz"): expected = logged time span × rate + 1, lost = expected − logged.
        /// </summary>
        public DataValidatorResponse CalculateDataLossPercentage(string outputDataRate)
        {
            double rate = ParseRate(outputDataRate);
            List<SensorTimeData> samples;
            lock (_lock)
            {
                samples = SensorTimeCollection.ToList();
            }
            List<double> times = samples.Where(s => s.SensorTime != 0).Select(s => s.SensorTime).ToList();
            DataValidatorResponse response = new DataValidatorResponse
            {
                OutputDataRate = rate,
                ReceivedSamples = samples.Count
            };
            if (times.Count > 0 && rate > 0)
            {
                double spanSeconds = (times.Max() - times.Min()) * MicrosecondsPerSensorTimeLsb / MicrosecondsPerSecond;
                response.ExpectedSamples = (int)Math.Round(spanSeconds * rate) + 1;
            }
            else
            {
                response.ExpectedSamples = samples.Count;
            }
            response.LostSamples = Math.Max(0, response.ExpectedSamples - response.ReceivedSamples);
            response.LossPercentage = response.ExpectedSamples > 0 ? 100.0 * response.LostSamples / response.ExpectedSamples : 0;
            LossCalculated?.Invoke(response);
            return response;
        }

        /// <summary>
        /// Writes a data-validation log file (user's documents, "Development Desktop" folder): the
        /// sensor, the settings text, the loss result and every logged sensor time.
        /// </summary>
        public void LogDataValidationData(string outputDataRate, string sensorName, string settings)
        {
            DataValidatorResponse response = CalculateDataLossPercentage(outputDataRate);
            List<SensorTimeData> samples;
            lock (_lock)
            {
                samples = SensorTimeCollection.ToList();
            }
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Development Desktop");
            Directory.CreateDirectory(folder);
            string fileName = Path.Combine(folder, "DataValidation_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff", CultureInfo.InvariantCulture) + ".txt");
            StringBuilder log = new StringBuilder();
            log.AppendLine("Sensor: " + sensorName);
            log.AppendLine("ODR: " + outputDataRate);
            log.AppendLine(settings);
            log.AppendLine(response.ToString());
            log.AppendLine("SensorTime[39.0625 us];Fifo;Primary;LoggedAt");
            foreach (SensorTimeData sample in samples)
            {
                log.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0};{1};{2};{3:O}", sample.SensorTime, sample.IsFifo, sample.IsPrimary, sample.FifoSensorLoggedTime));
            }
            File.WriteAllText(fileName, log.ToString());
        }

        private static double ParseRate(string outputDataRate)
        {
            string number = new string((outputDataRate ?? string.Empty).Trim().TakeWhile(c => char.IsDigit(c) || c == '.').ToArray());
            double rate;
            return double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out rate) ? rate : 0;
        }
    }

    /// <summary>
    /// The view's data-validation panel: shows the last data-loss result.
    /// </summary>
    public class DataValidationControl : UserControl
    {
        private readonly Label _result = new Label();

        /// <summary>
        /// Creates the panel.
        /// </summary>
        public DataValidationControl()
        {
            _result.Dock = DockStyle.Fill;
            _result.TextAlign = ContentAlignment.MiddleLeft;
            _result.Text = "Data validation: no result yet";
            Controls.Add(_result);
            Size = new Size(320, 24);
            DataValidator.Instance.LossCalculated += ShowResult;
        }

        /// <summary>
        /// Unhooks from the validator.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DataValidator.Instance.LossCalculated -= ShowResult;
            }
            base.Dispose(disposing);
        }

        private void ShowResult(DataValidatorResponse response)
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new Action<DataValidatorResponse>(ShowResult), response);
                return;
            }
            _result.Text = "Data validation: " + response;
        }
    }
}
