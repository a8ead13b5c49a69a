using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using BSTUtil;

namespace BMy42
{
    /// <summary>
    /// Data Export window: the user ticks what to log and chooses a file. While streaming, the
    /// sensor view calls <see cref="DataLog"/> once per sample and the ticked values are written
    /// to the file as comma separated lines.
    /// </summary>
    public partial class DataExport : Form
    {
        #region Declarations
        /// <summary>
        /// The sensor view whose current values are logged.
        /// </summary>
        private BMy42 _bmy4XY;

        /// <summary>
        /// The log file; the sensor view opens it when streaming starts and closes it when
        /// streaming stops.
        /// </summary>
        public DataExportLog objDataExport;

        /// <summary>
        /// The sensor streams head orientation data (BMI290), so its values can be ticked.
        /// </summary>
        private bool _headOrientationAvailable;
        #endregion

        #region Constructor
        /// <summary>
        /// To initialise <see cref="DataExport"/> object.
        /// </summary>
        /// <param name="bmy4XY">the sensor view</param>
        public DataExport(BMy42 bmy4XY)
        {
            _bmy4XY = bmy4XY;
            InitializeComponent();
            objDataExport = new DataExportLog(this);
            // A sensor that is switched off has nothing to log.
            chkAccel.Enabled = chkAccel.Checked = bmy4XY.chkAccelEnable.Checked;
            chkGyro.Enabled = chkGyro.Checked = bmy4XY.chkGyroEnable.Checked;
            chkMag.Enabled = chkMag.Checked = bmy4XY.chkMagEnable.Checked;
            // Head orientation data streams only from the BMI290.
            _headOrientationAvailable = bmy4XY.SensorName == "BMI290";
            panHeadOrientation.Visible = _headOrientationAvailable;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Set true before a close that should really dispose the form, otherwise closing only
        /// hides it.
        /// </summary>
        [DefaultValue(false)]
        public bool CloseForm { get; set; }

        /// <summary>
        /// Set when the settings or the ticked values change: the next logged sample is preceded
        /// by a new header.
        /// </summary>
        [DefaultValue(false)]
        public bool HeaderNeeded { get; set; }

        /// <summary>
        /// The sensor view whose current values are logged.
        /// </summary>
        public BMy42 Bmy4XY
        {
            get { return _bmy4XY; }
            set { _bmy4XY = value; }
        }

        /// <summary>
        /// Latest head orientation sample, filled by the sensor view while head orientation
        /// logging is on.
        /// </summary>
        public HeadOrientationLogData HeadOrientLogData { get; set; }

        /// <summary>
        /// Head orientation quaternion logging is ticked.
        /// </summary>
        public bool HeadOrientationLoggingSelected
        {
            get { return _headOrientationAvailable && chkHeadOrientation.Checked; }
        }

        /// <summary>
        /// IMU quaternion logging is ticked.
        /// </summary>
        public bool ImuLoggingSelected
        {
            get { return _headOrientationAvailable && chkImu.Checked; }
        }

        /// <summary>
        /// A log file is open and head orientation or IMU quaternion logging is ticked.
        /// </summary>
        public bool IsHearableLoggingEnabled
        {
            get { return objDataExport.IsLogging && (HeadOrientationLoggingSelected || ImuLoggingSelected); }
        }
        #endregion

        #region Public Subroutines
        /// <summary>
        /// Hides what the BMA4xy sensors do not have: gyroscope and head orientation.
        /// </summary>
        public void HideControlsForBMA4xy()
        {
            chkGyro.Checked = false;
            chkGyro.Hide();
            _headOrientationAvailable = false;
            panHeadOrientation.Hide();
        }

        /// <summary>
        /// Unticks the magnetometer values.
        /// </summary>
        public void UnCheckMagnetometer()
        {
            chkMag.Checked = false;
        }

        /// <summary>
        /// Disables the magnetometer panel, e.g. while interrupt streaming runs.
        /// </summary>
        /// <param name="disable">true disables the panel</param>
        public void DisableMagPanel(bool disable)
        {
            panMag.Enabled = !disable;
        }

        /// <summary>
        /// Writes one sample of the ticked values to the log file, preceded by a header when one
        /// is needed. Does nothing while no log file is open.
        /// </summary>
        public void DataLog()
        {
            if (!objDataExport.IsLogging)
            {
                return;
            }
            if (HeaderNeeded)
            {
                HeaderNeeded = false;
                objDataExport.WriteHeader(Header());
            }
            objDataExport.WriteSample(Sample());
        }
        #endregion

        #region Private Subroutines
        /// <summary>
        /// Header lines: sensor and settings, then the column names of the ticked values.
        /// </summary>
        private string Header()
        {
            StringBuilder header = new StringBuilder();
            header.AppendLine(string.Format(CultureInfo.InvariantCulture, "# {0} data export, {1:yyyy-MM-dd HH:mm:ss}", _bmy4XY.SensorName, DateTime.Now));
            header.AppendLine(string.Format(CultureInfo.InvariantCulture, "# Accel range {0}, ODR {1}; Gyro range {2}, ODR {3}; Mag ODR {4}",
                _bmy4XY.AccelRange, _bmy4XY.AccelODR, _bmy4XY.GyroRange, _bmy4XY.GyroODR, _bmy4XY.MagODR));
            header.Append("Sample");
            if (chkSensorTime.Checked)
            {
                header.Append(",SensorTime");
            }
            if (chkAccel.Checked)
            {
                header.Append(",AccX(LSB),AccY(LSB),AccZ(LSB),AccX(g),AccY(g),AccZ(g)");
            }
            if (chkGyro.Checked)
            {
                header.Append(",GyrX(LSB),GyrY(LSB),GyrZ(LSB),GyrX(dps),GyrY(dps),GyrZ(dps)");
            }
            if (chkMag.Checked)
            {
                header.Append(",MagX(LSB),MagY(LSB),MagZ(LSB),MagX(uT),MagY(uT),MagZ(uT)");
            }
            if (chkTempRaw.Checked)
            {
                header.Append(",Temp(LSB)");
            }
            if (chkTempDegCelcius.Checked)
            {
                header.Append(",Temp(degC)");
            }
            if (HeadOrientationLoggingSelected)
            {
                header.Append(",HmcCalibAccuracy,GyroCalibOut,RawQuatW,RawQuatX,RawQuatY,RawQuatZ,QuatW,QuatX,QuatY,QuatZ");
            }
            if (ImuLoggingSelected)
            {
                header.Append(",RawImuW,RawImuX,RawImuY,RawImuZ");
            }
            return header.ToString();
        }

        /// <summary>
        /// The ticked values of the current sample, comma separated, in the order of the header.
        /// </summary>
        private string Sample()
        {
            StringBuilder sample = new StringBuilder();
            var streaming = _bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic;
            if (chkSensorTime.Checked)
            {
                Append(sample, streaming.SensorTime);
            }
            if (chkAccel.Checked)
            {
                Append(sample, streaming.Accel.XValue, streaming.Accel.YValue, streaming.Accel.ZValue,
                    streaming.Accel.XInG, streaming.Accel.YInG, streaming.Accel.ZInG);
            }
            if (chkGyro.Checked)
            {
                Append(sample, streaming.Gyro.XValue, streaming.Gyro.YValue, streaming.Gyro.ZValue,
                    streaming.Gyro.XDPS, streaming.Gyro.YDPS, streaming.Gyro.ZDPS);
            }
            if (chkMag.Checked)
            {
                Append(sample, _bmy4XY.MagData.XValue, _bmy4XY.MagData.YValue, _bmy4XY.MagData.ZValue,
                    _bmy4XY.MagData.XµTValue, _bmy4XY.MagData.YµTValue, _bmy4XY.MagData.ZµTValue);
            }
            if (chkTempRaw.Checked)
            {
                Append(sample, streaming.TemperatureRaw);
            }
            if (chkTempDegCelcius.Checked)
            {
                Append(sample, streaming.TemperaturedegCelcius);
            }
            // Without a head orientation sample yet, its columns stay empty.
            HeadOrientationLogData headOrientation = HeadOrientLogData ?? new HeadOrientationLogData();
            if (HeadOrientationLoggingSelected)
            {
                Append(sample, headOrientation.HmcCalibAccuracy, headOrientation.GyroCalibOut,
                    headOrientation.RawQuatW, headOrientation.RawQuatX, headOrientation.RawQuatY, headOrientation.RawQuatZ,
                    headOrientation.ConvertedQuatW, headOrientation.ConvertedQuatX, headOrientation.ConvertedQuatY, headOrientation.ConvertedQuatZ);
            }
            if (ImuLoggingSelected)
            {
                Append(sample, headOrientation.RawImuW, headOrientation.RawImuX, headOrientation.RawImuY, headOrientation.RawImuZ);
            }
            return sample.ToString();
        }

        /// <summary>
        /// Appends values, each preceded by a comma, in the invariant culture.
        /// </summary>
        private static void Append(StringBuilder line, params object[] values)
        {
            foreach (object value in values)
            {
                line.Append(',').Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
        }
        #endregion

        #region Event Handlers
        private void BtnBrowse_Click(object sender, EventArgs e)
        {
            if (saveFileDialogDataExport.ShowDialog() == DialogResult.OK)
            {
                txtFilePath.Text = saveFileDialogDataExport.FileName;
                objDataExport.FilePath = saveFileDialogDataExport.FileName;
            }
        }

        /// <summary>
        /// A change of the ticked values changes the columns: a new header is needed.
        /// </summary>
        private void Selection_CheckedChanged(object sender, EventArgs e)
        {
            HeaderNeeded = true;
        }

        private void DataExport_FormClosing(object sender, FormClosingEventArgs e)
        {
            _bmy4XY.DataExportMenuItemCheckState = false;
            // Unless CloseForm is set, closing is cancelled and the window is only hidden; logging
            // goes on with the ticked values.
            if (!CloseForm)
            {
                e.Cancel = true;
                Hide();
            }
        }
        #endregion
    }

    /// <summary>
    /// The data export log file: opened when streaming starts, one line per sample, closed when
    /// streaming stops or the sensor view closes.
    /// </summary>
    public class DataExportLog
    {
        #region Declarations
        /// <summary>
        /// Samples are written from the streaming thread, the file is opened and closed from the
        /// UI thread.
        /// </summary>
        private readonly object _fileLock = new object();

        /// <summary>
        /// The window whose header flag is set when a log starts.
        /// </summary>
        private DataExport _dataExport;

        /// <summary>
        /// The open log file, null while not logging.
        /// </summary>
        private StreamWriter _writer;

        /// <summary>
        /// Samples written since the log started.
        /// </summary>
        private int _samples;
        #endregion

        /// <summary>
        /// To initialise <see cref="DataExportLog"/> object.
        /// </summary>
        /// <param name="dataExport">the Data Export window</param>
        public DataExportLog(DataExport dataExport)
        {
            _dataExport = dataExport;
        }

        /// <summary>
        /// The file the user chose; empty means no logging.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// A log file is open.
        /// </summary>
        public bool IsLogging
        {
            get { return _writer != null; }
        }

        /// <summary>
        /// Opens the chosen file for a new streaming session; lines are appended, so earlier
        /// sessions stay in the file.
        /// </summary>
        public void PrepareDatalog()
        {
            lock (_fileLock)
            {
                CloseWriter();
                if (string.IsNullOrEmpty(FilePath))
                {
                    return;
                }
                try
                {
                    _writer = new StreamWriter(FilePath, true);
                    _samples = 0;
                }
                catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
                {
                    BSTTraceLog.WriteLineIf(BSTTraceLog.Sm_TraceLevelSwitch.TraceError, "Data export file cannot be opened: " + exception.Message);
                }
            }
            _dataExport.HeaderNeeded = true;
        }

        /// <summary>
        /// Writes header lines.
        /// </summary>
        /// <param name="header">header lines</param>
        public void WriteHeader(string header)
        {
            lock (_fileLock)
            {
                _writer?.WriteLine(header);
            }
        }

        /// <summary>
        /// Writes one sample line, numbered from 1 in each session.
        /// </summary>
        /// <param name="values">the values, each preceded by a comma</param>
        public void WriteSample(string values)
        {
            lock (_fileLock)
            {
                if (_writer != null)
                {
                    _samples++;
                    _writer.WriteLine(_samples.ToString(CultureInfo.InvariantCulture) + values);
                }
            }
        }

        /// <summary>
        /// Ends the streaming session: notes the number of samples and closes the file.
        /// </summary>
        public void EndDatalog()
        {
            lock (_fileLock)
            {
                if (_writer != null)
                {
                    _writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "# {0} samples, stopped {1:yyyy-MM-dd HH:mm:ss}", _samples, DateTime.Now));
                    CloseWriter();
                }
            }
        }

        /// <summary>
        /// Closes the file, if open.
        /// </summary>
        public void CloseDatalogFile()
        {
            lock (_fileLock)
            {
                CloseWriter();
            }
        }

        private void CloseWriter()
        {
            if (_writer != null)
            {
                _writer.Dispose();
                _writer = null;
            }
        }
    }
}
