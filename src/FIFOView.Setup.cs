/*
 * Drives a sensor's FIFO from a form: register reads and writes go through
 * _bmy4XY.SensorObject.ObjBmiAsic, and each register byte is built by setting fields on the shadow
 * memory map and then reading the whole byte back out by index. FIFOStreamingInitialization saves
 * the INT1 level and output-enable fields into form fields, and with interrupt streaming the INT2
 * ones too, then reprograms them. ResetFIFOStreamingConditions later writes those saved values
 * back, so the two must run as a pair in that order. FIFOStreamingSettings and
 * FIFOSingleReadSettings hand the board either a continuous chunk stream or one FIFO read. The
 * other members lay out the two header rows and column visibility of FIFODataGrid from the FIFO
 * enable flags, open and close the datalog file, and warn when a FIFO channel is chosen for a
 * sensor that is not enabled.
 */
using BSTAsics;
using BSTBoard;
using BSTProtocol;
using BSTSensors;
using BSTUserControlLib;
using Syncfusion.Windows.Forms;
using SensorSerializerManager;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using XMLConfigLib;
using XMLConfigData;
using static BMy42.BMy42;
namespace BMy42
{
    public partial class FIFOView : Form
    {
        /// <summary>
        /// Undoes the INT1 changes made by FIFOStreamingInitialization: the saved _Int1Lvl and
        /// _Int1OutputEn go back into the shadow map, and shadow byte 83, which now carries them,
        /// is written to register 83. If FIFOStreamingInitialization never ran, whatever those
        /// fields last held is written.
        /// </summary>
        private void ResetFIFOStreamingConditions()
        {
            byte[] array = new byte[1];

            _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.Int1Lvl = _Int1Lvl;
            _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.Int1OutputEn = _Int1OutputEn;
            array[0] = _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP[83];
            _bmy4XY.SensorObject.ObjBmiAsic.Write(83, array[0]);
            // Blocks the calling thread for 500 ms after the register 83 write and before
            // FifoWMInt1 is cleared.
            Thread.CurrentThread.Join(500);
            // Clears on the live map the flag that FIFOStreamingInitialization sets to true on its
            // first line.
            _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoWMInt1 = false;

            // This flag must have the same value here as during FIFOStreamingInitialization,
            // because only under it were _Int2Lvl and _Int2OutputEn captured.
            if (_bmy4XY.InterruptStreamingEnabled)
            {
                _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.Int2Lvl = _Int2Lvl;
                _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.Int2OutputEn = _Int2OutputEn;
                array[0] = _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP[84];
                _bmy4XY.SensorObject.ObjBmiAsic.Write(84, array[0]);
            }
        }

        /// <summary>
        /// Sets one enable state on the FIFO panels and buttons and, when a self-test view exists,
        /// on its trigger buttons. Gyro controls are touched only for BMI260, so for other sensor
        /// types panGyroDownsamplingConfig and btnGyroSelfTest keep whatever state they already
        /// had.
        /// </summary>
        private void ControlsEnableAndDisable(bool enable)
        {
            panDownSamplingConfiguration.Enabled = enable;

            if (_bmy4XY.CurrentSensorType == SensorType.BMI260)
            {
                panGyroDownsamplingConfig.Enabled = enable;
            }

            panFIFOConfiguration.Enabled = enable;
            panFIFODatalog.Enabled = enable;
            panFIFOSettings.Enabled = enable;

            // _selfTest can be null, so its buttons are updated only once it has been created.
            if (_bmy4XY._selfTest != null)
            {
                ButtonColor(_bmy4XY._selfTest.btnTriggerSelfTest, enable); // to disable self test also

                if (_bmy4XY.CurrentSensorType == SensorType.BMI260)
                {
                    ButtonColor(_bmy4XY._selfTest.btnGyroSelfTest, enable); // to disable self test also
                }
            }



            EnableFIFORelatedButtons(btnRead, enable);
            EnableFIFORelatedButtons(btnWrite, enable);
            EnableFIFORelatedButtons(btnFIFOFlush, enable);
            EnableFIFORelatedButtons(btnFileSaveDialog, enable);
            // btnFIFORead goes through ButtonColor alone, unlike the four buttons above, which use
            // EnableFIFORelatedButtons.
            ButtonColor(btnFIFORead, enable);
        }

        #region Button Click events
        /// <summary>
        /// Lets the user pick the export file; only a name ending in .txt or .csv is kept in
        /// txtFilePath, which PrepareDatalog later checks before creating the file.
        /// </summary>
        private void BtnFileSaveDialog_Click(object sender, EventArgs e)
        {

            saveFileDialogDataExport.Title = "Select a file for Data Export";
            saveFileDialogDataExport.DefaultExt = "csv";
            saveFileDialogDataExport.Filter = @"Excel Comma Separated Values File(*.csv)|*.csv|Text files (*.txt)|*.txt";
            saveFileDialogDataExport.InitialDirectory =
                Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            saveFileDialogDataExport.RestoreDirectory = true;
            // Cancelling the dialog leaves txtFilePath as it was.
            if (saveFileDialogDataExport.ShowDialog() == DialogResult.OK)
            {
                // EndsWith here is case-sensitive, so a name such as DATA.CSV falls to the else
                // branch and clears the path.
                if (saveFileDialogDataExport.FileName.EndsWith(".txt") || saveFileDialogDataExport.FileName.EndsWith(".csv"))
                {
                    txtFilePath.Text = saveFileDialogDataExport.FileName;
                    toolTip1.SetToolTip(txtFilePath, txtFilePath.Text);
                }
                else
                {
                    // With the path cleared, PrepareDatalog, which needs a non-empty path, creates
                    // no file.
                    txtFilePath.Text = null;
                    MessageBox.Show("Expected file format is .txt / .csv", "Development Desktop", MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// Sets the tooltip again on hover so it shows the current text, however that text was set.
        /// </summary>
        private void txtFilePath_MouseHover(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(this.txtFilePath, txtFilePath.Text);
        }

        /// <summary>
        /// Pushes FIFO-related shadow bytes to the sensor in two writes: five bytes from offset 69,
        /// then the single byte at 88. Offset 69 is 0x45, so the first write targets the same
        /// address the bytes were copied from.
        /// </summary>
        private void BtnWrite_Click(object sender, EventArgs e)
        {
            _bmy4XY.ReadType = ReadRequestType.FIFOView;
            byte[] array = new byte[5];
            Array.Copy(_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.MemoryMap, 69, array, 0, 5);

            _bmy4XY.SensorObject.ObjBmiAsic.WriteBytes(0x45, array, 3, 1);

            // Shrinking to one element keeps only the first copied byte, which the next copy
            // overwrites with shadow byte 88.
            Array.Resize(ref array, 1);

            Array.Copy(_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.MemoryMap, 88, array, 0, 1); // INT_IO_MAP_FIFO
            _bmy4XY.SensorObject.ObjBmiAsic.WriteBytes(88, array, 3, 1);

        }

        /// <summary>
        /// Writes 0xB0 to register 126 (0x7E); FIFOStreamingInitialization makes the same write
        /// before streaming starts.
        /// </summary>
        private void BtnFIFOFlush_Click(object sender, EventArgs e)
        {
            _bmy4XY.SensorObject.ObjBmiAsic.Write(126, 0xB0);
        }

        /// <summary>
        /// Nothing read here is used inside this method; ReadType is set to FIFOView before any
        /// read is issued.
        /// </summary>
        private void BtnRead_Click(object sender, EventArgs e)
        {
            _bmy4XY.ReadType = ReadRequestType.FIFOView;

            // BMA4xy reads the three register groups as three block requests, while every other
            // sensor type reads nine registers one at a time.
            if (_bmy4XY.CurrentSensorType == SensorType.BMA4xy)
            {
                _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes(0x24, 3, 1, 1); //0x24, 0x25, 0x26, // fifo length and data
                _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes(0x45, 6, 1, 1); // 0x45 - 0x49, 0x56   // acc config and fifo config
                _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes(0x56, 3, 1, 1); // 0x56 - 0x57, 0x58    // interrupts
            }
            else
            {
                byte readingBytes = 0x01;

                // The count comes from DummyBytesToBeRead and is 1 unless the sensor is a BMI263
                // on I2C; the initial 0x01 is always replaced.
                readingBytes = DummyBytesToBeRead(true);
                _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes(0x24, readingBytes, 0, 1); //0x24,// fifo length and data
                // Each of the nine single reads is followed by a 100 ms pause, so this branch
                // blocks the calling thread for about 900 ms.
                Thread.CurrentThread.Join(100);
                _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes(0x25, readingBytes, 0, 1); //0x25,// fifo length and data
                Thread.CurrentThread.Join(100);
                _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes(0x45, readingBytes, 0, 1); // 0x45 - 0x49, 0x56   // acc config and fifo config
                Thread.CurrentThread.Join(100);
                _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes(0x46, readingBytes, 0, 1);
                Thread.CurrentThread.Join(100);
                _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes(0x47, readingBytes, 0, 1);
                Thread.CurrentThread.Join(100);
                _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes(0x48, readingBytes, 0, 1);
                Thread.CurrentThread.Join(100);
                _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes(0x49, readingBytes, 0, 1);
                Thread.CurrentThread.Join(100);
                _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes(0x56, readingBytes, 0, 1); // 0x56 - 0x57, 0x58    // interrupts
                Thread.CurrentThread.Join(100);
                _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes(0x57, readingBytes, 0, 1); // 0x56 - 0x57, 0x58    // interrupts
                Thread.CurrentThread.Join(100);
            }
        }
        /// <summary>
        /// To set the byte corresponding to 0xFF to be read for selecting a byte in burst mode
        /// </summary>
        /// <param name="singleRegister"></param>
        /// <returns></returns>
        private byte DummyBytesToBeRead(bool singleRegister)
        {
            // Starts at 1 and changes only for a BMI263 on I2C; any other interface or variant
            // reads one byte. In that case singleRegister picks ExtraBytesforI2CSingleRegister
            // when true and ExtraByteInI2C when false; BtnRead_Click and
            // FIFOStreamingInitialization both pass true.
            byte readingBytes = 0x01;
            if (_bmy4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.I2C && _bmy4XY.Bmi2xyVariant == BMI2xyVariants.BMI263)
            {
                if (singleRegister == true)
                {
                    readingBytes = _bmy4XY.ExtraBytesforI2CSingleRegister;
                }
                else
                {
                    readingBytes = _bmy4XY.ExtraByteInI2C;
                }
            }
            return readingBytes;
        }

        #endregion

        #region FIFO values display
        /// <summary>
        /// Arms header export for every logging run, but creates the file only in overwrite mode
        /// with a non-empty path; in any other case no file is created here.
        /// </summary>
        private void PrepareDatalog()
        {
            if (LogEnabled)
            {
                _headerexportneeded = true;

                if (txtFilePath.Text != string.Empty && rdbtnOverWrite.Checked)
                {
                    FileCreate();
                }
            }
        }

        /// <summary>
        /// Closes the file only in overwrite mode, matching PrepareDatalog, which creates it only
        /// in that mode; with logging off nothing happens.
        /// </summary>
        private void EndDatalog()
        {
            if (LogEnabled && rdbtnOverWrite.Checked)
            {
                CloseDatalogFile();
            }
        }

        /// <summary>
        /// Nulling the handle after closing makes a second call do nothing and lets other code test
        /// _filehandler for null.
        /// </summary>
        private void CloseDatalogFile()
        {
            if (_filehandler != null)
            {
                _filehandler.Close();
                _filehandler = null;
            }
        }

        /// <summary>
        /// Prepares FIFO watermark streaming on INT1 and must run before
        /// ResetFIFOStreamingConditions, which restores the pin settings saved here. INT1 is set to
        /// level 1 with output enabled through shadow byte 83, the FIFO length registers 0x24 and
        /// 0x25 are read, and then 0xB0 is written to 0x7E.
        /// </summary>
        private void FIFOStreamingInitialization()
        {
            _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoWMInt1 = true;
            Thread.CurrentThread.Join(100);
            // The original INT1 level and output enable are captured before the shadow map is
            // changed; captured afterwards, the reset would restore the streaming values instead.
            _Int1Lvl = _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.Int1Lvl;
            _Int1OutputEn = _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.Int1OutputEn;
            byte[] array = new byte[1];

            // need to change these for fifo interrupt streaming
            _Int1Lvl = _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.Int1Lvl;
            _Int1OutputEn = _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.Int1OutputEn;
            // Both field changes land in shadow byte 83, which is then read out and written as a
            // single register.
            _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.Int1Lvl = 1; // Active high
            _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.Int1OutputEn = 1;
            array[0] = _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP[83];
            _bmy4XY.SensorObject.ObjBmiAsic.WriteBytes(83, array, 2, 1);
            // 200 ms pause after the pin write, before the length registers are read.
            Thread.CurrentThread.Join(200);

            // reading the registers
            byte readingBytes = 0x01;
            readingBytes = DummyBytesToBeRead(true);
            _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes(0x24, readingBytes, 0, 1); //0x24,// fifo length and data
            Thread.CurrentThread.Join(100);
            _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes(0x25, readingBytes, 0, 1); //0x25,// fifo length and data

            // 0x7E is 126 decimal, so this is the same register and value BtnFIFOFlush_Click
            // writes.
            _bmy4XY.SensorObject.ObjBmiAsic.Write(0x7e, 0xb0);
            Thread.CurrentThread.Join(100);

            // With interrupt streaming, Int1Drdy is also cleared and written through shadow byte
            // 88, and INT2 is saved and reprogrammed.
            if (_bmy4XY.InterruptStreamingEnabled)
            {
                // Saved before the change so ResetFIFOStreamingConditions can write them back.
                _Int2Lvl = _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.Int2Lvl;
                _Int2OutputEn = _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.Int2OutputEn;
                array = new byte[1];

                // Disabling DataReady interrupt on Int1
                _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.Int1Drdy = false;
                array[0] = _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP[88];
                _bmy4XY.SensorObject.ObjBmiAsic.Write(88, array[0]);

                _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.Int2Lvl = 0; // Active low
                _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.Int2OutputEn = 0;
                // Shadow byte 84 now holds INT2 at level 0 with output disabled and is written as
                // one register.
                array[0] = _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP[84];
                _bmy4XY.SensorObject.ObjBmiAsic.Write(84, array[0]);
            }
        }

        /// <summary>
        /// Configures the board to stream FIFO data continuously, then starts it with no sample
        /// limit. Each chunk reads 1024 registers from start address 0x26, one chunk per read, with
        /// INT1, the pin FIFOStreamingInitialization programs, as the data-ready line; timestamps
        /// are off and frame length is 250.
        /// </summary>
        private void FIFOStreamingSettings()
        {
            SSynchronousChunkDataStreamingSetting data = new SSynchronousChunkDataStreamingSetting(0xF0F0);

            data.SensorID = 1;
            data.TimeStamp = TimeStampRequirement.Disable;

            ChunkDataSettingdetails chunkDetails = new ChunkDataSettingdetails
            {
                DataRegisterStartAddress = 0x26,
                NoofDataRegisters = 1024
            };

            // SPI uses the host SPI interface and sets no device address; any other interface is
            // treated as I2C channel 1 and needs CAALX31.DeviceAddress.
            if (_bmy4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
                data.SensorInterface = ESensorInterfaceCS.ASIC_SPI_HOST_1DSI;
            else
            {
                data.SensorInterface = ESensorInterfaceCS.ASIC_I2C_CH1;
                data.DeviceAddress = CAALX31.DeviceAddress;
            }
            data.DataReadyLine = MultiIO.INT1;
            data.ChunkMode = ReadingChunkMode.ContinousChunkReading;
            data.NumberofChunkstoRead = 1;
            data.StreamDetails = new List<ChunkDataSettingdetails>();
            data.StreamDetails.Add(chunkDetails);
            data.FrameLength = 250;
            Protocol.Set.SynchronousChunkDataStreamingSettings(data, (CommandHeaderType)(byte)CBoard.TargetSlot, RegisterType.Standard);
            Protocol.Set.StartStopStreaming(EStreamingFeature.DataBlock, ESamples.Indefinite);
        }

        /// <summary>
        /// Asks for one FIFO read of bytestoread bytes from register 0x26, with framesize as the
        /// bytes per frame, then starts it as a single sample. No interrupt lines are used and the
        /// sampling time is fixed at 100 ms.
        /// </summary>
        private void FIFOSingleReadSettings(ushort bytestoread, byte framesize)
        {
            FIFOSettingStructure settings = new FIFOSettingStructure();

            settings.AnalogSwitchState = _bmy4XY.SensorObject.ObjBmiAsic.AnalogSwitchState;
            settings.DeviceAddress = CAALX31.DeviceAddress;
            settings.FIFORegisterAddress = 0x26;
            settings.NoofFIFOBytesToRead = bytestoread;
            settings.NoofResponsepackets = 0;
            settings.SamplingTime = 100;
            settings.SamplingTimeUnits = ESamplingTimeUnit.MilliSecond;
            // Unlike FIFOStreamingSettings, a non-SPI interface takes the ASIC's ChipSelect value
            // rather than a fixed I2C channel, and DeviceAddress is set whatever the interface.
            if (_bmy4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
            {
                settings.SensorInterface = ESensorInterfaceCS.SENSOR_SPI;
            }
            else
            {
                settings.SensorInterface = _bmy4XY.SensorObject.ObjBmiAsic.ChipSelect;
            }
            settings.NoofInterruptLines = 0;
            settings.InterruptStatusLine1 = 0;
            settings.InterruptStatusLine2 = 0;
            settings.BytesPerFrame = framesize;

            Protocol.Set.FIFOSettings(settings, RegisterType.Standard);
            Protocol.Set.StartStopStreaming(EStreamingFeature.FIFOData, ESamples.Single);
        }

        /// <summary>
        /// Builds the 29-column layout: 1026 rows give two header rows plus 1024 data rows. Column
        /// widths must be set before FrameDataGridForVirtualFrames runs, because it indexes columns
        /// 0 to 28 and sizes winpanFIFOValues from the widths of visible columns.
        /// </summary>
        private void InitialiseDataGridForVirtualFrame()
        {

            FIFODataGrid.RowTemplate.Height = 20;
            FIFODataGrid.ColumnCount = 29;
            FIFODataGrid.RowCount = 1026;
            // Clears the default selection on the first cell, which is a header cell.
            FIFODataGrid.Rows[0].Cells[0].Selected = false;
            FIFODataGrid.RowHeadersVisible = false;
            int columnWidth = 50;

            // Columns 0 to 22 are 50 wide except column 2, the Sensor status column, at 90;
            // columns 23 to 28 are 120. With every column visible the panel becomes 22 x 50 + 90 +
            // 6 x 120 + 20 = 1930.
            for (int index = 0; index <= 22; index++)
            {
                FIFODataGrid.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
                if (index != 2)
                {
                    FIFODataGrid.Columns[index].Width = columnWidth;
                }
                else
                {
                    FIFODataGrid.Columns[index].Width = 90;
                }
            }

            columnWidth = 120;
            for (int index = 23; index <= 28; index++)
            {
                FIFODataGrid.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
                FIFODataGrid.Columns[index].Width = columnWidth;
            }

            FrameDataGridForVirtualFrames();

            // Rows 0 and 1 hold the header text and column 0 is the Frame column, so they share
            // the header background.
            FIFODataGrid.Rows[0].DefaultCellStyle.BackColor = Color.FromArgb(241, 239, 222);
            FIFODataGrid.Rows[1].DefaultCellStyle.BackColor = Color.FromArgb(241, 239, 222);
            FIFODataGrid.Columns[0].DefaultCellStyle.BackColor = Color.FromArgb(241, 239, 222);
            FIFODataGrid.ReadOnly = true;
        }

        /// <summary>
        /// Writes two header rows: line1 holds a group name in the first column of each group,
        /// line2 a label per column, and unset entries stay null, leaving empty cells. Column 2 and
        /// the SENSOR TIME columns 23 to 25 are always visible, while Header (1), MAG (3 to 10),
        /// GYRO (11 to 16), ACCEL (17 to 22) and FIFO SENSOR TIME (26 to 28) follow their FIFO
        /// enable flags.
        /// </summary>
        private void FrameDataGridForVirtualFrames()
        {
            // Set to this layout's 29 columns; both header arrays are sized from it.
            _gridColumnLength = 29;
            string[] line1 = new string[_gridColumnLength];
            string[] line2 = new string[_gridColumnLength];

            line2[0] = "Frame";
            if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoHeaderEn)
            {
                line2[1] = "Header";
                FIFODataGrid.Columns[1].Visible = true;
            }
            else
                FIFODataGrid.Columns[1].Visible = false;

            line2[2] = "Sensor status";
            FIFODataGrid.Columns[2].Visible = true;

            // MAG takes eight columns here, including RLSB and RMSB, whereas the accel-only layout
            // gives it six.
            if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoMagEn)
            {
                line2[3] = "XLSB";
                line2[4] = "XMSB";
                line2[5] = "YLSB";
                line2[6] = "YMSB";
                line2[7] = "ZLSB";
                line2[8] = "ZMSB";
                line2[9] = "RLSB";
                line2[10] = "RMSB";
                line1[3] = "MAG";
                FIFODataGrid.Columns[3].Visible = true;
                FIFODataGrid.Columns[4].Visible = true;
                FIFODataGrid.Columns[5].Visible = true;
                FIFODataGrid.Columns[6].Visible = true;
                FIFODataGrid.Columns[7].Visible = true;
                FIFODataGrid.Columns[8].Visible = true;
                FIFODataGrid.Columns[9].Visible = true;
                FIFODataGrid.Columns[10].Visible = true;
            }
            else
            {
                FIFODataGrid.Columns[3].Visible = false;
                FIFODataGrid.Columns[4].Visible = false;
                FIFODataGrid.Columns[5].Visible = false;
                FIFODataGrid.Columns[6].Visible = false;
                FIFODataGrid.Columns[7].Visible = false;
                FIFODataGrid.Columns[8].Visible = false;
                FIFODataGrid.Columns[9].Visible = false;
                FIFODataGrid.Columns[10].Visible = false;
            }

            if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoGyroEn)
            {
                line2[11] = "XLSB";
                line2[12] = "XMSB";
                line2[13] = "YLSB";
                line2[14] = "YMSB";
                line2[15] = "ZLSB";
                line2[16] = "ZMSB";
                line1[11] = "GYRO";
                FIFODataGrid.Columns[11].Visible = true;
                FIFODataGrid.Columns[12].Visible = true;
                FIFODataGrid.Columns[13].Visible = true;
                FIFODataGrid.Columns[14].Visible = true;
                FIFODataGrid.Columns[15].Visible = true;
                FIFODataGrid.Columns[16].Visible = true;
            }
            else
            {
                FIFODataGrid.Columns[11].Visible = false;
                FIFODataGrid.Columns[12].Visible = false;
                FIFODataGrid.Columns[13].Visible = false;
                FIFODataGrid.Columns[14].Visible = false;
                FIFODataGrid.Columns[15].Visible = false;
                FIFODataGrid.Columns[16].Visible = false;
            }

            if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoAccEn)
            {
                line2[17] = "XLSB";
                line2[18] = "XMSB";
                line2[19] = "YLSB";
                line2[20] = "YMSB";
                line2[21] = "ZLSB";
                line2[22] = "ZMSB";
                line1[17] = "ACCEL";
                FIFODataGrid.Columns[17].Visible = true;
                FIFODataGrid.Columns[18].Visible = true;
                FIFODataGrid.Columns[19].Visible = true;
                FIFODataGrid.Columns[20].Visible = true;
                FIFODataGrid.Columns[21].Visible = true;
                FIFODataGrid.Columns[22].Visible = true;
            }
            else
            {
                FIFODataGrid.Columns[17].Visible = false;
                FIFODataGrid.Columns[18].Visible = false;
                FIFODataGrid.Columns[19].Visible = false;
                FIFODataGrid.Columns[20].Visible = false;
                FIFODataGrid.Columns[21].Visible = false;
                FIFODataGrid.Columns[22].Visible = false;
            }

            line2[23] = "SENSOR_TIME_0";
            line2[24] = "SENSOR_TIME_1";
            line2[25] = "SENSOR_TIME_2";
            line1[23] = "SENSOR TIME";
            FIFODataGrid.Columns[23].Visible = true;
            FIFODataGrid.Columns[24].Visible = true;
            FIFODataGrid.Columns[25].Visible = true;

            if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoTimeEn)
            {
                line2[26] = "LSB";
                line2[27] = "MSB";
                line2[28] = "MSB";
                line1[26] = "FIFO SENSOR TIME";
                FIFODataGrid.Columns[26].Visible = true;
                FIFODataGrid.Columns[27].Visible = true;
                FIFODataGrid.Columns[28].Visible = true;
            }
            else
            {
                FIFODataGrid.Columns[26].Visible = false;
                FIFODataGrid.Columns[27].Visible = false;
                FIFODataGrid.Columns[28].Visible = false;
            }
            // Sums only visible columns, so hiding groups shrinks the panel; with only ACCEL
            // enabled the visible columns are 0 (50), 2 (90), 17 to 22 (6 x 50) and 23 to 25 (3 x
            // 120), giving 800 + 20 = 820.
            winpanFIFOValues.Width = FIFODataGrid.Columns.Cast<DataGridViewColumn>().Where(column => column.Visible).Sum(column => column.Width) + 20;
            // Rows 0 and 1 exist only because InitialiseDataGridForVirtualFrame sets RowCount
            // before calling this.
            FIFODataGrid.Rows[0].SetValues((object[])line1);
            FIFODataGrid.Rows[1].SetValues((object[])line2);
        }

        /// <summary>
        /// Same setup as InitialiseDataGridForVirtualFrame but for the 23-column layout, with every
        /// column 50 wide; with all columns visible the panel is 23 x 50 + 20 = 1170.
        /// </summary>
        private void InitialiseAccelDataGrid()
        {
            FIFODataGrid.RowTemplate.Height = 20;
            FIFODataGrid.ColumnCount = 23;
            FIFODataGrid.RowCount = 1026;
            FIFODataGrid.Rows[0].Cells[0].Selected = false;
            FIFODataGrid.RowHeadersVisible = false;
            int columnWidth = 50;

            for (int index = 0; index <= (FIFODataGrid.ColumnCount - 1); index++)
            {
                FIFODataGrid.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
                FIFODataGrid.Columns[index].Width = columnWidth;
            }

            FrameDataGridHeaderAccel();
            FIFODataGrid.Rows[0].DefaultCellStyle.BackColor = Color.FromArgb(241, 239, 222);
            FIFODataGrid.Rows[1].DefaultCellStyle.BackColor = Color.FromArgb(241, 239, 222);
            FIFODataGrid.Columns[0].DefaultCellStyle.BackColor = Color.FromArgb(241, 239, 222);
            FIFODataGrid.ReadOnly = true;
        }

        /// <summary>
        /// 23-column header layout: Header (1), MAG (2 to 7, no R columns), GYRO (8 to 13), ACCEL
        /// (14 to 19) and Time (20 to 22), each shown only when its FIFO flag is set. Unlike
        /// FrameDataGridForVirtualFrames it has no sensor status or fixed sensor-time columns.
        /// </summary>
        private void FrameDataGridHeaderAccel()
        {
            _gridColumnLength = 23;
            string[] line2 = new string[_gridColumnLength];
            string[] line1 = new string[_gridColumnLength];

            line2[0] = "Frame";
            if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoHeaderEn)
            {
                line2[1] = "Header";
                FIFODataGrid.Columns[1].Visible = true;
            }
            else
                FIFODataGrid.Columns[1].Visible = false;

            if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoMagEn)
            {
                line2[2] = "XLSB";
                line2[3] = "XMSB";
                line2[4] = "YLSB";
                line2[5] = "YMSB";
                line2[6] = "ZLSB";
                line2[7] = "ZMSB";
                line1[2] = "MAG";
                FIFODataGrid.Columns[2].Visible = true;
                FIFODataGrid.Columns[3].Visible = true;
                FIFODataGrid.Columns[4].Visible = true;
                FIFODataGrid.Columns[5].Visible = true;
                FIFODataGrid.Columns[6].Visible = true;
                FIFODataGrid.Columns[7].Visible = true;
            }
            else
            {
                FIFODataGrid.Columns[2].Visible = false;
                FIFODataGrid.Columns[3].Visible = false;
                FIFODataGrid.Columns[4].Visible = false;
                FIFODataGrid.Columns[5].Visible = false;
                FIFODataGrid.Columns[6].Visible = false;
                FIFODataGrid.Columns[7].Visible = false;
            }

            // GYRO columns can appear only for BMI260; for any other sensor type they are hidden
            // even when FifoGyroEn is set.
            if (_bmy4XY.CurrentSensorType == SensorType.BMI260)
            {
                if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoGyroEn)
                {
                    line2[8] = "XLSB";
                    line2[9] = "XMSB";
                    line2[10] = "YLSB";
                    line2[11] = "YMSB";
                    line2[12] = "ZLSB";
                    line2[13] = "ZMSB";
                    line1[8] = "GYRO";
                    FIFODataGrid.Columns[8].Visible = true;
                    FIFODataGrid.Columns[9].Visible = true;
                    FIFODataGrid.Columns[10].Visible = true;
                    FIFODataGrid.Columns[11].Visible = true;
                    FIFODataGrid.Columns[12].Visible = true;
                    FIFODataGrid.Columns[13].Visible = true;
                }
                else
                {
                    FIFODataGrid.Columns[8].Visible = false;
                    FIFODataGrid.Columns[9].Visible = false;
                    FIFODataGrid.Columns[10].Visible = false;
                    FIFODataGrid.Columns[11].Visible = false;
                    FIFODataGrid.Columns[12].Visible = false;
                    FIFODataGrid.Columns[13].Visible = false;
                }
            }
            else
            {
                FIFODataGrid.Columns[8].Visible = false;
                FIFODataGrid.Columns[9].Visible = false;
                FIFODataGrid.Columns[10].Visible = false;
                FIFODataGrid.Columns[11].Visible = false;
                FIFODataGrid.Columns[12].Visible = false;
                FIFODataGrid.Columns[13].Visible = false;
            }

            if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoAccEn)
            {
                line2[14] = "XLSB";
                line2[15] = "XMSB";
                line2[16] = "YLSB";
                line2[17] = "YMSB";
                line2[18] = "ZLSB";
                line2[19] = "ZMSB";
                line1[14] = "ACCEL";
                FIFODataGrid.Columns[14].Visible = true;
                FIFODataGrid.Columns[15].Visible = true;
                FIFODataGrid.Columns[16].Visible = true;
                FIFODataGrid.Columns[17].Visible = true;
                FIFODataGrid.Columns[18].Visible = true;
                FIFODataGrid.Columns[19].Visible = true;
            }
            else
            {
                FIFODataGrid.Columns[14].Visible = false;
                FIFODataGrid.Columns[15].Visible = false;
                FIFODataGrid.Columns[16].Visible = false;
                FIFODataGrid.Columns[17].Visible = false;
                FIFODataGrid.Columns[18].Visible = false;
                FIFODataGrid.Columns[19].Visible = false;
            }

            if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoTimeEn)
            {
                line2[20] = "LSB";
                line2[21] = "MSB";
                line2[22] = "MSB";
                line1[20] = "Time";
                FIFODataGrid.Columns[20].Visible = true;
                FIFODataGrid.Columns[21].Visible = true;
                FIFODataGrid.Columns[22].Visible = true;
            }
            else
            {
                FIFODataGrid.Columns[20].Visible = false;
                FIFODataGrid.Columns[21].Visible = false;
                FIFODataGrid.Columns[22].Visible = false;
            }
            // With only ACCEL and Time enabled, columns 0, 14 to 19 and 20 to 22 are visible: 10 x
            // 50 + 20 = 520.
            winpanFIFOValues.Width = FIFODataGrid.Columns.Cast<DataGridViewColumn>().Where(column => column.Visible).Sum(column => column.Width) + 20;
            FIFODataGrid.Rows[0].SetValues((object[])line1);
            FIFODataGrid.Rows[1].SetValues((object[])line2);
        }
        #endregion

        /// <summary>
        /// Refuses to tick the accel FIFO box while AccelEnable is not true. Setting Checked back
        /// to false raises this handler again, but its first condition is then false, so it stops
        /// after one round.
        /// </summary>
        private void chkFIFOAccelEnable_CheckedChanged(object sender, EventArgs e)
        {
            if (chkFIFOAccelEnable.Checked == true && _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.AccelEnable != true)
            {
                DisplayMessageBox("accelerometer");
                chkFIFOAccelEnable.Checked = false;
            }
        }

        /// <summary>
        /// Same check for the magnetometer, against MagEnable.
        /// </summary>
        private void chkFIFOMagEnable_CheckedChanged(object sender, EventArgs e)
        {
            if (chkFIFOMagEnable.Checked == true && _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.MagEnable != true)
            {
                DisplayMessageBox("magnetometer");
                chkFIFOMagEnable.Checked = false;
            }
        }

        /// <summary>
        /// Same check for the gyroscope, against GyroEnable.
        /// </summary>
        private void chkFifoGyroEnable_CheckedChanged(object sender, EventArgs e)
        {
            if (chkFifoGyroEnable.Checked == true && _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.GyroEnable != true)
            {
                DisplayMessageBox("gyroscope");
                chkFifoGyroEnable.Checked = false;
            }
        }

        /// <summary>
        /// Shared warning for the three checkbox handlers; sensorName is inserted as given.
        /// </summary>
        private void DisplayMessageBox(string sensorName)
        {
            MessageBox.Show("Enable " + sensorName + " sensor in General Settings and then enable it in FIFO View", "Development Desktop", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Collects each FIFO channel whose sensor is not enabled into one message and shows it
        /// only when at least one was found; no setting is changed. With FifoAccEn and FifoGyroEn
        /// set and only GyroEnable false, the message lists just Gyroscope.
        /// </summary>
        private void CheckSensorStatus()
        {
            bool result = false;
            string messageStr = "Below sensor data will not be available in fifo as it is not enabled from general settings:\n";

            if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoAccEn == true && _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.AccelEnable != true)
            {
                messageStr += "Accelerometer\n";
                result = true;
            }

            if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoMagEn == true && _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.MagEnable != true)
            {
                messageStr += "Magnetometer\n";
                result = true;
            }

            if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoGyroEn == true && _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.GyroEnable != true)
            {
                messageStr += "Gyroscope\n";
                result = true;
            }

            if (result == true)
            {
                MessageBox.Show(messageStr, "Development Desktop", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
