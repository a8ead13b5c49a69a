/*
 * Shows, edits and logs the sensor's FIFO settings and data on a form. Checkboxes, numeric boxes
 * and combo boxes are bound to properties of the owner's shadow register map, so editing a control
 * changes that map directly. Incoming FIFO bytes reach FIFODataReceived. It sends them to the
 * plotter while FIFOStreaming is set; otherwise it fills the grid once and ends logging. Which
 * routine it picks depends on the header-enable flag and on whether byte 0x00 of the read map
 * equals 0xA0, the same test that picks the grid layout and its header borders. Logging needs
 * FileCreate to succeed before either header-writing method runs, and _headerexportneeded makes
 * the column header appear once.
 */
using BSTAsics;
using BSTBoard;
using BSTCommunication;
using BSTSensors;
using BSTUserControlLib;
using Google.Protobuf.WellKnownTypes;
using Syncfusion.Windows.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
namespace BMy42
{
    public partial class FIFOView : Form
    {

        /// <summary>
        /// Owner object that every register read, register write, data decode and plot call goes
        /// through; all of its members are reached through this field.
        /// </summary>
        private BMy42 _bmy4XY;

        private int _fifoResponsePackets = 0;

        private int _gridColumnLength = 0;

        private const int _maxFIFOSingleRead = 2048;

        /// <summary>
        /// Gates the comment lines and column header in both header-logging methods; each method
        /// clears it after writing, so the header appears once until the flag is set again.
        /// </summary>
        private bool _headerexportneeded = false;

        private string _headerData = string.Empty;

        private string _timeStampLSB = string.Empty;

        private string _timeStampMSB1 = string.Empty;

        private string _timeStampMSB = string.Empty;

        private string _prevTimeStampLSB = string.Empty;

        private string _prevTimeStampMSB1 = string.Empty;

        private string _prevTimeStampMSB = string.Empty;

        private List<string> _sensorTime = new List<string>();

        private List<string> _fifoMagData = new List<string>();

        private List<string> _fifoAccelData = new List<string>();

        private List<string> _fifoGyroData = new List<string>();

        private List<string> _fifoSensorTimeInVirtualFrame = new List<string>();

        /// <summary>
        /// Reset to 2 before every single read in FIFODataReceived, so each grid fill starts over
        /// from the same row.
        /// </summary>
        private int _rowCounter = 2;

        /// <summary>
        /// Reset to 1 together with _rowCounter before every single read.
        /// </summary>
        private int _frameNumber = 1;

        private byte _Int1Lvl = 0;

        private byte _Int1OutputEn = 0;

        private byte _Int2Lvl = 0;

        private byte _Int2OutputEn = 0;

        private bool _isControlFrame = false;

        private bool _isReservedFrame = false;

        /// <summary>
        /// One of the five conditions in LogFIFOHeaderData that add the activity columns to the
        /// streaming log header.
        /// </summary>
        private bool _virtualFrame = false;

        private FIFOView.ControlFrame _objControlFrame = default(FIFOView.ControlFrame);

        /// <summary>
        /// Its IsMagDataAvailable flag decides whether SendFIFODataToPlotter_isMagDataAvailable
        /// consumes a magnetometer frame from the byte list.
        /// </summary>
        private FIFOView.DataFrame _objDataFrame = default(FIFOView.DataFrame);

        /// <summary>
        /// Opened by FileCreate with AutoFlush on and set to null when opening fails; both
        /// header-logging methods write to it directly, so FileCreate must have returned true
        /// first.
        /// </summary>
        private StreamWriter _filehandler;

        /// <summary>
        /// FileCreate appends when this is 1; any other value, including the default 0, truncates
        /// or creates the file.
        /// </summary>
        private byte _filewritemode;

        private List<byte> _virtualFrameContent = new List<byte>();

        private Thread _dataProcessingThread;

        private bool start = true;

        /// <summary>
        /// Set once in the constructor and placed after every column name the logging methods
        /// build.
        /// </summary>
        private string _delimiter;

        /// <summary>
        /// Reused for each column-header line and cleared right after it is written, so text never
        /// carries over into the next header.
        /// </summary>
        private System.Text.StringBuilder _dataToBeLogged = new System.Text.StringBuilder();

        private int count = 0;

        private int _gyroMaxValue = -32768;

        private string format = "{0,4:F4},";

        private bool LogEnabled = false;

        private System.ComponentModel.IContainer components = null;

        private Syncfusion.Windows.Forms.Tools.GradientPanel panDownSamplingConfiguration;
        private System.Windows.Forms.TableLayoutPanel tlbDownsamplingConfiguration;
        private System.Windows.Forms.Label lblAccDownsampling;
        private Syncfusion.Windows.Forms.Tools.ComboBoxAdv cmbAccelFilteredFIFO;
        private System.Windows.Forms.Label lblAccFIFOFilterdata;
        private CustomNumUpdown numFIFODownSampling;
        private Syncfusion.Windows.Forms.Tools.GradientLabel lblDownSamplingConfig;
        private Syncfusion.Windows.Forms.Tools.GradientPanel panFIFOSettings;
        private System.Windows.Forms.TableLayoutPanel tlbFIFOSettings;
        private System.Windows.Forms.Label lblFIFOWatermarkLevel;
        private System.Windows.Forms.Label lblFIFOFramecounter;
        private System.Windows.Forms.TextBox txtFIFOFrameCounter;
        private CustomNumUpdown numFIFOWatermark;
        private Syncfusion.Windows.Forms.Tools.GradientLabel labelFIFOSettings;
        private Syncfusion.Windows.Forms.Tools.GradientPanel panFIFODatalog;
        private System.Windows.Forms.RadioButton rdbtnOverWrite;
        private System.Windows.Forms.RadioButton rdbtnAppend;
        private Syncfusion.Windows.Forms.ButtonAdv btnFileSaveDialog;
        private System.Windows.Forms.TextBox txtFilePath;
        private Syncfusion.Windows.Forms.Tools.GradientLabel gradientLabel1;
        private Syncfusion.Windows.Forms.Tools.GradientPanel panFIFOInterrupts;
        private System.Windows.Forms.TableLayoutPanel tlbFIFOInterrupts;
        private System.Windows.Forms.Label lblFIFOTag2Enable;
        private System.Windows.Forms.Label lblFIFOFullInt12;
        private System.Windows.Forms.Label lblFIFOWatermarkInt12;
        private System.Windows.Forms.Label lblFIFOTag1Enable;
        private System.Windows.Forms.CheckBox chkFIFOTag1Int;
        private System.Windows.Forms.CheckBox chkFifoIntWatermark1;
        private System.Windows.Forms.CheckBox chkFIFOTag2Int;
        private System.Windows.Forms.CheckBox chkFIFOFullInt1;
        private System.Windows.Forms.CheckBox chkFifoIntWatermark2;
        private System.Windows.Forms.CheckBox checkBoxFIFOFullInt2;
        private Syncfusion.Windows.Forms.Tools.GradientLabel lblFIFOInterruptsConfig;
        private System.Windows.Forms.Panel winpanFIFOValues;
        private Syncfusion.Windows.Forms.Tools.GradientLabel lblFIFOAccelData;
        private System.Windows.Forms.DataGridView FIFODataGrid;
        private System.Windows.Forms.Button btnFifoStreaming;
        private System.Windows.Forms.Button btnWrite;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.SaveFileDialog saveFileDialogDataExport;
        private System.Windows.Forms.Button btnFIFOFlush;
        private UserControlAccelPlotter userControlAccelPlotter1;
        private System.Windows.Forms.Panel panFIFOView;
        private System.Windows.Forms.Button btnFIFORead;
        private Syncfusion.Windows.Forms.Tools.GradientPanel panGyroDownsamplingConfig;
        private System.Windows.Forms.TableLayoutPanel tlbGyroDownsamplingConfig;
        private System.Windows.Forms.Label lblFIFODownsampling;
        private Syncfusion.Windows.Forms.Tools.ComboBoxAdv cmbGyroFIFOFilterData;
        private System.Windows.Forms.Label lblGyroFIFOFilterData;
        private CustomNumUpdown numGyroFifoDownsampling;
        private Syncfusion.Windows.Forms.Tools.GradientLabel lblGyroDownsamplingConfig;
        private Syncfusion.Windows.Forms.Tools.GradientPanel panFIFOConfiguration;
        private System.Windows.Forms.TableLayoutPanel tlbFIFOConfiguration;
        private System.Windows.Forms.CheckBox chkFifoGyroEnable;
        private System.Windows.Forms.Label lblFifoGyroEnable;
        private System.Windows.Forms.Label lblFIFOAccelEnable;
        private System.Windows.Forms.CheckBox chkFIFOAccelEnable;
        private System.Windows.Forms.Label lbFIFOMagEnable;
        private System.Windows.Forms.CheckBox chkFIFOMagEnable;
        private System.Windows.Forms.Label lblFIFOFrameHeaderEnable;
        private System.Windows.Forms.Label lblFIFOTimeEnable;
        private System.Windows.Forms.CheckBox chkFIFOTimeEbale;
        private System.Windows.Forms.Label lblFIFOStopEnable;
        private System.Windows.Forms.CheckBox chkFIFOStopFull;
        private System.Windows.Forms.CheckBox chkFIFOFrameHeaderEnable;
        private Syncfusion.Windows.Forms.Tools.GradientLabel labelFIFOInterrupts;
        private System.Windows.Forms.ToolTip toolTip1;
        private Syncfusion.Windows.Forms.ButtonAdv btnLogging;

        public bool ThreadRunning {get;set;}

        /// <summary>
        /// Chooses the route in FIFODataReceived: true sends data to the plotter and keeps logging
        /// open; false fills the grid and then ends the log.
        /// </summary>
        public bool FIFOStreaming {get;set;}

        public bool IsFIFOReadEnable {get;set;}

        /// <summary>
        /// Enables or disables the single-read and streaming buttons together, so the two can never
        /// be in different states through this call.
        /// </summary>
        public void FIFOReadButtonStatus(bool value)
        {
            ButtonColor(btnFIFORead, value);
            ButtonColor(btnFifoStreaming, value);
        }

        [DefaultValue(false)]
        public bool CloseForm {get;set;}

        public bool FIFODataExportNeeded {get;set;}

        /// <summary>
        /// InitializeComponent must run before any control is touched here. The bindings are added
        /// before FifoInitialization builds the grid columns, and both read buttons start disabled
        /// if the owner is already streaming.
        /// </summary>
        public FIFOView(BMy42 bmy4XY)
        {
            _bmy4XY = bmy4XY;
            InitializeComponent();
            // For this sensor type the client area is enlarged to 1100 by 564 pixels; all other
            // types keep the designer size.
            if (_bmy4XY.CurrentSensorType == BMy42.SensorType.BMI260)
            {
                this.ClientSize = new System.Drawing.Size(1100, 564);
            }

            FIFODataGrid.CellPainting += new DataGridViewCellPaintingEventHandler(FIFODataGrid_CellPainting);
            if (_bmy4XY.IsStreaming)
            {
                ButtonColor(btnFIFORead, false);
                ButtonColor(btnFifoStreaming, false);
            }

            FIFODataBinding();
            FifoInitialization();

            FIFODataGrid.ReadOnly = true;
            _delimiter = BSTUtil.Utility.InitializeLogFileDelimiter();
            // Adds 20 pixels to the height after layout, for every sensor type.
            this.Height = this.Height + 20;
        }

        public void FIFOInterrruptsPanelDisable(bool value)
        {
            panFIFOInterrupts.Enabled = value;
        }

        /// <summary>
        /// Removes the gyro enable row and moves the stop-on-full, time and header rows into rows 2
        /// to 4, so the table has no empty gap. Adding a control that is already in the table at a
        /// new column and row moves it to that cell. The data-log panel is moved to where the
        /// hidden gyro panel was.
        /// </summary>
        public void HideControlsForBMA4xy()
        {
            panGyroDownsamplingConfig.Hide();
            panFIFODatalog.Location = new System.Drawing.Point(230, 261);
            tlbFIFOConfiguration.Controls.Remove(chkFifoGyroEnable);
            tlbFIFOConfiguration.Controls.Remove(lblFifoGyroEnable);

            tlbFIFOConfiguration.Controls.Add(lblFIFOStopEnable, 0, 2);
            tlbFIFOConfiguration.Controls.Add(chkFIFOStopFull, 1, 2);

            tlbFIFOConfiguration.Controls.Add(lblFIFOTimeEnable, 0, 3);
            tlbFIFOConfiguration.Controls.Add(chkFIFOTimeEbale, 1, 3);

            tlbFIFOConfiguration.Controls.Add(lblFIFOFrameHeaderEnable, 0, 4);
            tlbFIFOConfiguration.Controls.Add(chkFIFOFrameHeaderEnable, 1, 4);
        }

        /// <summary>
        /// Rebuilds the grid from empty before columns are set up; the data source is detached
        /// first because the grid does not allow Rows.Clear while a data source is bound.
        /// </summary>
        public void FifoInitialization()
        {
            FIFODataGrid.DataSource = null;
            FIFODataGrid.Rows.Clear();
            FIFODataGrid.ClearSelection();
            // The same 0xA0 test on read-map byte 0x00 chooses the column layout here, the header
            // border groups in FIFODataGrid_CellPainting, and the routines in FIFODataReceived, so
            // all three stay consistent.
            if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0x00] == 0xA0)
            {
                InitialiseDataGridForVirtualFrame();
            }
            else
            {
                InitialiseAccelDataGrid();
            }
        }

        /// <summary>
        /// Starts from the shadow copies of registers 0x49 and 0x58, clears selected bits and
        /// writes each result back without waiting for a response.
        /// </summary>
        public void FIFOInterruptsDisable()
        {

            byte[] writValue = new byte[1];
            // The mask 0xF3 clears bits 2 and 3 and keeps the rest; for example, a shadow value of
            // 0xFF is written as 0xF3 and 0x0C as 0x00.
            writValue[0] = Convert.ToByte(_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP[(byte)0x49] & 0xF3);
            _bmy4XY.SensorObject.ObjBmiAsic.Write((byte)0x49, writValue[0], BSTProtocol.EWriteRespone.WithoutResponse);
            // Joining the current thread to itself can never finish, so this blocks the calling
            // thread for the full 500 ms timeout after each write.
            System.Threading.Thread.CurrentThread.Join(500);
            // The mask 0xCC clears bits 0, 1, 4 and 5; for example, 0xFF becomes 0xCC and 0x33
            // becomes 0x00.
            writValue[0] = Convert.ToByte(_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP[(byte)0x58] & 0xCC);
            _bmy4XY.SensorObject.ObjBmiAsic.Write((byte)0x58, writValue[0], BSTProtocol.EWriteRespone.WithoutResponse);
            System.Threading.Thread.CurrentThread.Join(500);
        }

        /// <summary>
        /// Enabled buttons get the dark blue background and disabled ones the system dark grey,
        /// both with white text, so a button's state is visible from its colour.
        /// </summary>
        public void ButtonColor(Button control, bool status)
        {
            if (status == true)
            {
                control.Enabled = true;
                control.BackColor = System.Drawing.Color.FromArgb(0, 59, 106);
                control.ForeColor = System.Drawing.Color.White;
            }
            else
            {
                control.Enabled = false;
                control.BackColor = System.Drawing.SystemColors.ControlDark;
                control.ForeColor = System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// Reads three register blocks: 3 bytes from 0x24, 6 bytes from 0x45 and 3 bytes from 0x56.
        /// The two trailing arguments are passed as 1 as they stand.
        /// </summary>
        public void ReadFIFORegisters()
        {
            _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes((byte)0x24, 3, 1, 1);
            _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes((byte)0x45, 6, 1, 1);
            _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes((byte)0x56, 3, 1, 1);
        }

        /// <summary>
        /// Each binding is two-way and updates the shadow map as soon as the control's property
        /// changes. This must run only once per form, because adding a second binding for the same
        /// control property throws.
        /// </summary>
        public void FIFODataBinding()
        {

            //FIFO settings
            chkFIFOAccelEnable.DataBindings.Add("Checked", _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "FifoAccEn", false, DataSourceUpdateMode.OnPropertyChanged);
            chkFIFOMagEnable.DataBindings.Add("Checked", _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "FifoMagEn", false, DataSourceUpdateMode.OnPropertyChanged);
            chkFifoGyroEnable.DataBindings.Add("Checked", _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "FifoGyroEn", false, DataSourceUpdateMode.OnPropertyChanged);
            chkFIFOStopFull.DataBindings.Add("Checked", _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "FifoStopOnFull", false, DataSourceUpdateMode.OnPropertyChanged);
            chkFIFOTimeEbale.DataBindings.Add("Checked", _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "FifoTimeEn", false, DataSourceUpdateMode.OnPropertyChanged);
            chkFIFOFrameHeaderEnable.DataBindings.Add("Checked", _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "FifoHeaderEn", false, DataSourceUpdateMode.OnPropertyChanged);

            //FIFO interrupt check
            chkFIFOTag1Int.DataBindings.Add("Checked", _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "FifoTagInt1En", false, DataSourceUpdateMode.OnPropertyChanged);
            chkFIFOTag2Int.DataBindings.Add("Checked", _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "FifoTagInt2En", false, DataSourceUpdateMode.OnPropertyChanged);
            chkFifoIntWatermark1.DataBindings.Add("Checked", _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "FifoWMInt1", false, DataSourceUpdateMode.OnPropertyChanged);
            chkFifoIntWatermark2.DataBindings.Add("Checked", _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "FifoWMInt2", false, DataSourceUpdateMode.OnPropertyChanged);
            chkFIFOFullInt1.DataBindings.Add("Checked", _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "FifoFullInt1", false, DataSourceUpdateMode.OnPropertyChanged);
            checkBoxFIFOFullInt2.DataBindings.Add("Checked", _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "FifoFullInt2", false, DataSourceUpdateMode.OnPropertyChanged);

            //FIFO watermark
            numFIFOWatermark.DataBindings.Add("Value", _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "FIFOWM", false, DataSourceUpdateMode.OnPropertyChanged);

            //FIFO length
            txtFIFOFrameCounter.DataBindings.Add("Text", _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "FIFOLength", false, DataSourceUpdateMode.OnPropertyChanged);

            //Accel down-sample and cut off frequency
            numFIFODownSampling.DataBindings.Add("Value", _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "AccFIFODownSampling", false, DataSourceUpdateMode.OnPropertyChanged);
            cmbAccelFilteredFIFO.DataBindings.Add("SelectedIndex", _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "AccFIFOFiltdata", false, DataSourceUpdateMode.OnPropertyChanged);

            //Gyro down-sample and cut off frequency
            numGyroFifoDownsampling.DataBindings.Add("Value", _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "GyroFIFODownSampling", false, DataSourceUpdateMode.OnPropertyChanged);
            cmbGyroFIFOFilterData.DataBindings.Add("SelectedIndex", _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "GyroFIFOFiltdata", false, DataSourceUpdateMode.OnPropertyChanged);

        }

        /// <summary>
        /// Streaming always uses the plotter. With the header on it uses the 0xA0 variant or the
        /// generic one; with the header off it takes one headerless path whatever byte 0x00 holds.
        /// A single read picks one of four grid routines, resets the row and frame counters first,
        /// and afterwards clears IsFIFOReadEnable and ends the data log.
        /// </summary>
        public void FIFODataReceived(List<int> data)
        {
            if (FIFOStreaming == true)
            {
                // The header flag here comes from the read map, not the shadow map that the
                // checkboxes are bound to, so unwritten checkbox changes do not affect the
                // decoding.
                if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoHeaderEn == true)
                {
                    if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0x00] == 0xA0)
                    {
                        SendFIFODataToPlotterInHeaderModeBMI263(data);
                    }
                    else
                    {
                        SendFIFODataToPlotterInHeaderMode(data);
                    }
                }
                else
                {
                    SendFIFODataToPlotterInHeaderLessMode(data);
                }
            }
            else
            {
                // Both counters are reset before the grid routines run, so a second single read
                // overwrites the grid from the start instead of continuing below the previous
                // read.
                _rowCounter = 2;
                _frameNumber = 1;
                if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoHeaderEn == true)
                {
                    if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0x00] != 0xA0)
                    {
                        SendFIFODataToDataGridInHeaderMode(data);
                    }
                    else
                    {
                        SendFIFODataToDataGridBMI263(data);
                    }
                }
                else
                {
                    if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0x00] != 0xA0)
                    {
                        SendFIFODataToDataGridnHeaderLessMode(data);
                    }
                    else
                    {
                        SendFIFODataToGridHeaderLessModeBMI263(data);
                    }
                }

                IsFIFOReadEnable = false;
                EndDatalog();
            }
        }

        /// <summary>
        /// Decodes the axis values at the given offset using the owner's current accelerometer
        /// resolution, then plots them immediately.
        /// </summary>
        public void AssignAccelFIFOData(byte[] data, int position)
        {
            _bmy4XY.AccelData.AssignAccelData(data, position, _bmy4XY.AccelResolution);
            PlotAccelFIFOData();
        }

        /// <summary>
        /// With the external magnetometer connected, 6 bytes are streamed through the owner and its
        /// plot is used; otherwise 8 bytes go to the owner's mag data object and the other plot.
        /// </summary>
        public void AssignMagFIFOData(byte[] data, byte position)
        {
            if (_bmy4XY.AKMConnected == true)
            {
                _bmy4XY.StreamAKMData(data, position, 6);
                PlotAKMData();
            }
            else
            {
                _bmy4XY.MagData.AssignMagData(data, position, 8);
                PlotMagData();
            }
        }

        /// <summary>
        /// Closes any earlier log file first, so starting a new log never leaves two files open.
        /// The read share lets other programs read the file while it is written, and AutoFlush
        /// sends each written line through at once. On failure the method traces and shows the
        /// error, clears the handle, clicks the logging button, re-enables both read buttons and
        /// returns false, so callers must check the result before logging.
        /// </summary>
        public bool FileCreate()
        {
            try
            {
                CloseDatalogFile();
                if (_filewritemode == 1)
                    _filehandler = new System.IO.StreamWriter(File.Open(txtFilePath.Text, FileMode.Append, FileAccess.Write, FileShare.Read));
                else
                    _filehandler = new System.IO.StreamWriter(File.Open(txtFilePath.Text, FileMode.Create, FileAccess.Write, FileShare.Read));
                _filehandler.AutoFlush = true;
            }
            catch (Exception e)
            {
                BSTUtil.BSTTraceLog.WriteLineIf(BSTUtil.BSTTraceLog.Sm_TraceLevelSwitch.TraceInfo, "Exception on creating data log file \n" + e.Message);
                System.Windows.Forms.MessageBox.Show("Could not create the file for logging FIFO data.", "Development Desktop", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                _filehandler = null;
                // Runs the logging button's own click handler as if the user had clicked it.
                btnLogging.PerformClick();
                this.ButtonColor(btnFifoStreaming, true);
                this.ButtonColor(btnFIFORead, true);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Always writes a blank separator line. The comment lines and column names are written
        /// only while _headerexportneeded is set, and the columns are built from the read map's
        /// enable flags. For example, with a comma delimiter and only accel and time enabled, the
        /// line is sensor_time_ns, the nine accelerometer columns, then the three timestamp
        /// columns.
        /// </summary>
        public void LogFIFOHeaderData()
        {
            _filehandler.WriteLine(string.Empty);
            if (_headerexportneeded == true)
            {
                _filehandler.WriteLine("# Development Desktop");
                _filehandler.WriteLine("# FIFO Data Export for Sensor : " + _bmy4XY.SensorName);
                _filehandler.WriteLine("# Start: " + DateTime.Now.ToString());

                _dataToBeLogged.Append("sensor_time_ns" + _delimiter);
                if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoHeaderEn == true)
                {
                    _dataToBeLogged.Append("header " + _delimiter);
                }
                if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoAccEn == true)
                {
                    _dataToBeLogged.Append("accelerometer_ms2_x" + _delimiter + "accelerometer_ms2_y" + _delimiter + "accelerometer_ms2_z" + _delimiter +
                        "accelerometer_g_x" + _delimiter + "accelerometer_g_y" + _delimiter + "accelerometer_g_z" + _delimiter + "accelerometer_raw_x" + _delimiter + "accelerometer_raw_y" + _delimiter + "accelerometer_raw_z" + _delimiter);
                }

                if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoMagEn == true)
                {
                    // The external magnetometer gets six columns (lsb and uT); the other branch
                    // adds three raw columns before them.
                    if (_bmy4XY.AKMConnected == true)
                    {
                        _dataToBeLogged.Append("magnetometer_lsb_x" + _delimiter + "magnetometer_lsb_y" + _delimiter + "magnetometer_lsb_z" + _delimiter +
                        "magnetometer_uT_x" + _delimiter + "magnetometer_uT_y" + _delimiter + "magnetometer_uT_z" + _delimiter);
                    }
                    else
                    {
                        _dataToBeLogged.Append("magnetometer_raw_x" + _delimiter + "magnetometer_raw_y" + _delimiter + "magnetometer_raw_z" + _delimiter +
                        "magnetometer_lsb_x" + _delimiter + "magnetometer_lsb_y" + _delimiter + "magnetometer_lsb_z" + _delimiter +
                        "magnetometer_uT_x" + _delimiter + "magnetometer_uT_y" + _delimiter + "magnetometer_uT_z" + _delimiter);
                    }
                }

                if ((_bmy4XY.CurrentSensorType == BMy42.SensorType.BMI260) && (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoGyroEn == true))
                {
                    _dataToBeLogged.Append("gyroscope_dps_x" + _delimiter + "gyroscope_dps_y" + _delimiter + "gyroscope_dps_z" + _delimiter +
                    "gyroscope_raw_x" + _delimiter + "gyroscope_raw_y" + _delimiter + "gyroscope_raw_z" + _delimiter);
                }

                if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoTimeEn == true)
                {
                    // The timestamp block has no trailing delimiter, so the activity block below
                    // starts with one to keep the columns separated.
                    _dataToBeLogged.Append("fifo_timestamp_lsb" + _delimiter + "fifo_timestamp_msb1" + _delimiter + "fifo_timestamp_msb");
                }
                // Activity columns are added only when all of these hold: the sensor type check,
                // _virtualFrame, the header enable flag, read-map byte 0x00 equal to 0x24, and one
                // of the two context flags.
                if ((_bmy4XY.CurrentSensorType == BMy42.SensorType.BMI260) &&
                    (_virtualFrame == true) &&
                    (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoHeaderEn == true) &&
                    ((_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0x00] == 0x24 && _bmy4XY.BMI270ContextImage == true) ||
                    (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0x00] == 0x24 && _bmy4XY.HearableContext == true)))
                {
                    _dataToBeLogged.Append(_delimiter + "activity_timestamp_byte1" + _delimiter + "activity_timestamp_byte2" + _delimiter + "activity_timestamp_byte3" + _delimiter + "activity_timestamp_byte4" + _delimiter);
                    _dataToBeLogged.Append("previous_activity_type" + _delimiter + "current_activity_type" + _delimiter);
                }

                // The builder's text becomes one header line; clearing it afterwards keeps the
                // next header from repeating these columns.
                _filehandler.WriteLine(_dataToBeLogged);
                _headerexportneeded = false;
                _dataToBeLogged.Clear();
            }
        }

        /// <summary>
        /// Builds the header for single-read logs, where each axis is split into separate lsb and
        /// msb byte columns. The first column is system_time_ns, magnetometer columns are the same
        /// whether or not the external device is connected, and no activity columns are added.
        /// </summary>
        public void LogFIFOSingleReadHeaderData()
        {
            _filehandler.WriteLine(string.Empty);
            if (_headerexportneeded == true)
            {
                _filehandler.WriteLine("# Development Desktop");
                _filehandler.WriteLine("# FIFO Data Export for Sensor : " + _bmy4XY.SensorName);
                _filehandler.WriteLine("# Start: " + DateTime.Now.ToString());

                _dataToBeLogged.Append("system_time_ns" + _delimiter);
                if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoHeaderEn == true)
                {
                    _dataToBeLogged.Append("header" + _delimiter);
                }
                if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoAccEn == true)
                {
                    _dataToBeLogged.Append("accelerometer_lsb_x" + _delimiter + "accelerometer_msb_x" + _delimiter + "accelerometer_lsb_y" + _delimiter + "accelerometer_msb_y" + _delimiter + "accelerometer_lsb_z" + _delimiter + "accelerometer_msb_z" + _delimiter);
                }

                if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoMagEn == true)
                {
                    _dataToBeLogged.Append("magnetometer_lsb_x" + _delimiter + "magnetometer_msb_x" + _delimiter + "magnetometer_lsb_y" + _delimiter + "magnetometer_msb_y" + _delimiter + "magnetometer_lsb_z" + _delimiter + "magnetometer_msb_z" + _delimiter);
                }

                if ((_bmy4XY.CurrentSensorType == BMy42.SensorType.BMI260) && (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoGyroEn == true))
                {
                    _dataToBeLogged.Append("gyroscope_lsb_x" + _delimiter + "gyroscope_msb_x" + _delimiter + "gyroscope_lsb_y" + _delimiter + "gyroscope_msb_y" + _delimiter + "gyroscope_lsb_z" + _delimiter + "gyroscope_msb_z" + _delimiter);
                }

                if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoTimeEn == true)
                {
                    _dataToBeLogged.Append("fifo_timestamp_lsb" + _delimiter + "fifo_timestamp_msb1" + _delimiter + "fifo_timestamp_msb");
                }
                _filehandler.WriteLine(_dataToBeLogged);
                _headerexportneeded = false;
                _dataToBeLogged.Clear();
            }
        }

        /// <summary>
        /// Uses the same colours as ButtonColor but sets Enabled after the colours instead of
        /// before.
        /// </summary>
        private void EnableFIFORelatedButtons(Button control, bool enable)
        {
            if (enable == true)
            {
                control.BackColor = System.Drawing.Color.FromArgb(0, 59, 106);
                control.ForeColor = System.Drawing.Color.White;
            }
            else
            {
                control.BackColor = System.Drawing.SystemColors.ControlDark;
                control.ForeColor = System.Drawing.Color.White;
            }
            control.Enabled = enable;
        }

        /// <summary>
        /// Only cells with a row index below 1 are changed, which means the column-header row
        /// (index -1) and the first data row. Removing the right border of a run of columns makes
        /// them look like one merged group, and the first column after each run keeps its border as
        /// the separator.
        /// </summary>
        private void FIFODataGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs args)
        {
            // Change Grid Border for Channels in Header

            if (args.RowIndex < 1)
            {
                //{2, 3, 4, 5, 6}, {8, 9, 10, 11, 12}, {14, 15, 16, 17, 18}, {20, 21, 22}
                if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0x00] != 0xA0)
                {
                    // Enumerable.Range takes a start and a count, so Range(2, 5) covers columns 2
                    // to 6. Column 4 therefore loses its right border, while columns 7, 13 and 19
                    // keep theirs and separate the groups.
                    if (Enumerable.Range(2, 5).Contains(args.ColumnIndex) ||
                        Enumerable.Range(8, 5).Contains(args.ColumnIndex) ||
                        Enumerable.Range(14, 5).Contains(args.ColumnIndex) ||
                        Enumerable.Range(20, 3).Contains(args.ColumnIndex))
                    {
                        args.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
                    }
                }
                else
                {
                    //{3, 4, 5, 6, 7, 8, 9}, {11, 12, 13, 14, 15}, {17, 18, 19, 20, 21}, {23, 24}, {26, 27, 28}
                    if (Enumerable.Range(3, 7).Contains(args.ColumnIndex) ||
                        Enumerable.Range(11, 5).Contains(args.ColumnIndex) ||
                        Enumerable.Range(17, 5).Contains(args.ColumnIndex) ||
                        Enumerable.Range(23, 2).Contains(args.ColumnIndex) ||
                        Enumerable.Range(26, 3).Contains(args.ColumnIndex))
                    {
                        args.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
                    }
                }
            }
        }

        /// <summary>
        /// Advances the shared ref counter past one 8-byte magnetometer frame whenever the frame
        /// flag is set, whether or not the bytes were decoded, so the next read starts at the
        /// following frame. When the flag is clear the counter is left unchanged.
        /// </summary>
        private void SendFIFODataToPlotter_isMagDataAvailable(List<int> data, ref int counter)
        {
            if (_objDataFrame.IsMagDataAvailable == true)
            {
                if (_bmy4XY.AKMConnected == true)
                {
                    // The test is strict. With 20 bytes and counter 12, 12 + 6 < 20 holds, so
                    // bytes 12 to 17 are decoded and the counter becomes 20. On the other branch
                    // 12 + 8 < 20 fails, so nothing is decoded but the counter still becomes 20.
                    if (counter + 6 < data.Count)
                    {
                        int[] Magbuffer = data.GetRange(counter, 6).ToArray();
                        // Each int is cast to byte, which in the default unchecked context keeps
                        // only its low 8 bits; for example, 0x1FF becomes 0xFF.
                        byte[] inputBuffer = Array.ConvertAll(Magbuffer, element => (byte)element);
                        AssignMagFIFOData(inputBuffer, 0);
                        counter = counter + 8;
                    }
                    else
                    {
                        counter = counter + 8;
                    }
                }
                else
                {
                    // In this branch all 8 bytes of the magnetometer frame are decoded, against the
                    // first 6 on the AKM path; both skip the whole 8-byte frame.
                    if (counter + 8 < data.Count)
                    {
                        int[] Magbuffer = data.GetRange(counter, 8).ToArray();
                        byte[] inputBuffer = Array.ConvertAll(Magbuffer, element => (byte)element);
                        AssignMagFIFOData(inputBuffer, 0);
                        counter = counter + 8;
                    }
                    else
                    {
                        counter = counter + 8;
                    }
                }
            }
        }
    }
}
