/*
 * Walks a FIFO buffer held as one int per byte and splits it into frames, which are either passed
 * to the plotting and logging path or written byte by byte into FIFODataGrid rows. The header-mode
 * methods clear _isReservedFrame and call ExtractHeaderInformation at the cursor. They then branch
 * on the reserved, control and data-frame flags and objects in the shared fields. The headerless
 * method instead takes the frame layout from the FIFO enable bits in _bmy4xyMMP. Within a frame
 * the magnetometer, gyroscope and accelerometer blocks are read in that order, all moving one
 * shared cursor. The grid methods also advance the _rowCounter and _frameNumber fields, and any
 * exception is logged through BSTTraceLog and ends parsing of the rest of the buffer.
 */
using BSTUtil;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static BMy42.BMy42;
namespace BMy42
{
    public partial class FIFOView : Form
    {
        /// <summary>
        /// Parses a header-mode buffer for the plotter. The cursor only ever moves forward by the
        /// size that the header selects, so a header read at the wrong position shifts every later
        /// frame. Here a gyroscope block is taken whenever the header flags one, with no
        /// sensor-type check, and a virtual frame may carry three sensor-time bytes after the
        /// accelerometer.
        /// </summary>
        private void SendFIFODataToPlotterInHeaderModeBMI263(List<int> data)
        {
            try
            {
                // k is the single cursor into data. It is handed to ExtractHeaderInformation at
                // the start of each frame, and every branch below moves it past the bytes that the
                // frame occupies.
                int k = 0;
                while (k < data.Count)
                {
                    // The check below reads this flag as it stands after
                    // ExtractHeaderInformation(data, k). Clearing it first keeps a reserved result
                    // from the previous frame from deciding this one, unless the call sets it
                    // again.
                    this._isReservedFrame = false;
                    this.ExtractHeaderInformation(data, k);
                    if (!this._isReservedFrame)
                    {
                        // Control frames carry no motion samples. The branches below differ only
                        // in how many bytes follow the header and whether timestamp fields are
                        // updated.
                        if (this._isControlFrame)
                        {
                            // Skip and input-config frames are stepped over without reading their
                            // payload: the header byte plus BytesForControlFrame bytes. For
                            // example, with k = 10 and BytesForControlFrame = 1, the next header
                            // is read at 12.
                            if (this._objControlFrame.IsSkipFrame || this._objControlFrame.IsInputConfigFrame)
                            {
                                // The header is kept as uppercase hex without padding, so 12
                                // becomes "C" and 140 becomes "8C".
                                this._headerData = data[k++].ToString("X");
                                k += this._objControlFrame.BytesForControlFrame;
                            }
                            else if (this._objControlFrame.IsSensorFrame)
                            {
                                this._headerData = data[k++].ToString("X");
                                // The three bytes after a sensor-time header are kept as decimal
                                // strings in LSB, middle, MSB order. There is no bounds check, so
                                // a frame cut off at the end of data throws here, and the catch
                                // logs it and ends the parse.
                                this._timeStampLSB = data[k++].ToString();
                                this._timeStampMSB1 = data[k++].ToString();
                                this._timeStampMSB = data[k++].ToString();
                            }
                            else
                            {
                                // Any other control frame consumes only its header byte.
                                k++;
                            }
                        }
                        else if (!this._isControlFrame)
                        {
                            // The data-frame header is consumed before any block, so every block
                            // read below starts at the byte after it.
                            this._headerData = data[k++].ToString("X");
                            // The magnetometer step advances the shared cursor k, so any
                            // magnetometer bytes it reads come before the gyro and accel bytes.
                            this.SendFIFODataToPlotter_isMagDataAvailable(data, ref k);
                            if (this._objDataFrame.IsGyroDataAvailable)
                            {
                                // A block is decoded only when k + 6 < data.Count, that is, with
                                // at least seven bytes left from k. With 20 bytes, k = 13 decodes
                                // bytes 13 to 18, while k = 14 skips. A skipped block still moves
                                // k by six, which keeps the cursor in step with the header's frame
                                // size.
                                if (k + 6 < data.Count)
                                {
                                    List<int> values = data.GetRange(k, 6);
                                    int[] gyroValues = System.Linq.Enumerable.ToArray<int>((IEnumerable<int>)values);
                                    // Each int is narrowed to a byte, and in an unchecked context
                                    // only the low eight bits survive, so 0x1A5 becomes 0xA5.
                                    byte[] gyroData = Array.ConvertAll<int, byte>(gyroValues, (Converter<int, byte>)((int a) => (byte)a));
                                    this.AssignGyroFIFOData(gyroData, 0);
                                    // AssignGyroFIFOData gets offset 0 into its own six-byte copy
                                    // rather than into data, so k is advanced here separately.
                                    k += 6;
                                }
                                else
                                {
                                    // With too few bytes left, k + 6 is already at or past
                                    // data.Count, so after this step every guarded block later in
                                    // the frame is skipped as well.
                                    k += 6;
                                }
                            }
                            // The accelerometer block follows the gyroscope block in the frame, so
                            // it is read only after k has moved past any gyroscope bytes.
                            if (this._objDataFrame.IsAccelDataAvailable)
                            {
                                if (k + 6 < data.Count)
                                {
                                    List<int> values2 = data.GetRange(k, 6);
                                    int[] accelValues = System.Linq.Enumerable.ToArray<int>((IEnumerable<int>)values2);
                                    byte[] accelData = Array.ConvertAll<int, byte>(accelValues, (Converter<int, byte>)((int a) => (byte)a));
                                    this.AssignAccelFIFOData(accelData, 0);
                                    k += 6;
                                }
                                else
                                {
                                    k += 6;
                                }
                            }
                            // For a virtual frame, when the first _bmy4xyMMP entry equals 160,
                            // three trailing bytes are stored as hex strings in _sensorTime and
                            // replace its earlier content. GetRange has no bounds check here: if
                            // fewer than three bytes remain from k, it throws ArgumentException,
                            // which the catch logs, and the parse stops.
                            if (this._virtualFrame && this._bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[0] == 160)
                            {
                                this._sensorTime.Clear();
                                List<int> values3 = data.GetRange(k, 3);
                                int[] timeValues = System.Linq.Enumerable.ToArray<int>((IEnumerable<int>)values3);
                                string[] times = Array.ConvertAll<int, string>(timeValues, (Converter<int, string>)((int a) => a.ToString("X")));
                                this._sensorTime.AddRange((IEnumerable<string>)times);
                                k += 3;
                            }
                        }
                        // Runs once for every frame that is not reserved, control frames included,
                        // after the header, timestamp and sample fields above are updated.
                        this.FIFODataLog();
                    }
                    else
                    {
                        // A reserved header is dropped one byte at a time, and FIFODataLog is not
                        // called for it.
                        k++;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the walk over the remaining bytes. Frames handled before it
                // have already gone through FIFODataLog.
                BSTTraceLog.WriteLineIf(BSTTraceLog.Sm_TraceLevelSwitch.TraceInfo, "Error in FIFO data parsing." + ex.Message);
            }
        }
        /// <summary>
        /// Same frame walk as the BMI263 plotter path, with three differences. For a virtual frame,
        /// six bytes after the header go into _virtualFrameContent before the magnetometer block.
        /// Gyroscope blocks are handled only on a BMI260. No sensor-time bytes are read after the
        /// accelerometer.
        /// </summary>
        private void SendFIFODataToPlotterInHeaderMode(List<int> data)
        {
            try
            {
                // The loop bound is fixed at entry, while the block guards below read data.Count
                // directly.
                int count = data.Count;
                int k = 0;
                while (k < count)
                {
                    this._isReservedFrame = false;
                    this.ExtractHeaderInformation(data, k);
                    if (!this._isReservedFrame)
                    {
                        if (this._isControlFrame)
                        {
                            if (this._objControlFrame.IsSkipFrame || this._objControlFrame.IsInputConfigFrame)
                            {
                                this._headerData = data[k++].ToString("X");
                                k += this._objControlFrame.BytesForControlFrame;
                            }
                            else if (this._objControlFrame.IsSensorFrame)
                            {
                                this._headerData = data[k++].ToString("X");
                                this._timeStampLSB = data[k++].ToString();
                                this._timeStampMSB1 = data[k++].ToString();
                                this._timeStampMSB = data[k++].ToString();
                            }
                            else
                            {
                                k++;
                            }
                        }
                        else if (!this._isControlFrame)
                        {
                            this._headerData = data[k++].ToString("X");
                            // The virtual-frame bytes sit right after the header, so they must be
                            // consumed before SendFIFODataToPlotter_isMagDataAvailable reads at
                            // the cursor.
                            if (this._virtualFrame)
                            {
                                if (k + 6 < data.Count)
                                {
                                    // The list is cleared only when there is room to read. With
                                    // fewer than seven bytes left, the earlier content stays and
                                    // the cursor just skips six.
                                    this._virtualFrameContent.Clear();
                                    List<int> values = data.GetRange(k, 6);
                                    int[] frameValues = System.Linq.Enumerable.ToArray<int>((IEnumerable<int>)values);
                                    byte[] values2 = Array.ConvertAll<int, byte>(frameValues, (Converter<int, byte>)((int a) => (byte)a));
                                    IEnumerable<byte> values3 = values2.ToList<byte>();
                                    // _virtualFrameContent ends up as a new List<byte> holding the
                                    // six narrowed values.
                                    this._virtualFrameContent = values3.ToList<byte>();
                                    k += 6;
                                }
                                else
                                {
                                    k += 6;
                                }
                            }
                            this.SendFIFODataToPlotter_isMagDataAvailable(data, ref k);
                            // The gyroscope block is consumed only when CurrentSensorType is
                            // BMI260. For other types k is not moved here, even if the header
                            // flags gyroscope data, and the accelerometer read below starts at the
                            // current cursor.
                            if (this._bmy4XY.CurrentSensorType == SensorType.BMI260 && this._objDataFrame.IsGyroDataAvailable)
                            {
                                if (k + 6 < data.Count)
                                {
                                    List<int> gyroRange = data.GetRange(k, 6);
                                    int[] gyroValues = System.Linq.Enumerable.ToArray<int>((IEnumerable<int>)gyroRange);
                                    byte[] gyroData = Array.ConvertAll<int, byte>(gyroValues, (Converter<int, byte>)((int a) => (byte)a));
                                    this.AssignGyroFIFOData(gyroData, 0);
                                    k += 6;
                                }
                                else
                                {
                                    k += 6;
                                }
                            }
                            // The accelerometer block uses the same seven-byte guard and six-byte
                            // step as the gyroscope block.
                            if (this._objDataFrame.IsAccelDataAvailable)
                            {
                                if (k + 6 < data.Count)
                                {
                                    List<int> values4 = data.GetRange(k, 6);
                                    int[] accelValues = System.Linq.Enumerable.ToArray<int>((IEnumerable<int>)values4);
                                    byte[] accelData = Array.ConvertAll<int, byte>(accelValues, (Converter<int, byte>)((int a) => (byte)a));
                                    this.AssignAccelFIFOData(accelData, 0);
                                    k += 6;
                                }
                                else
                                {
                                    k += 6;
                                }
                            }
                        }
                        this.FIFODataLog();
                    }
                    else
                    {
                        k++;
                    }
                }
            }
            catch (Exception ex)
            {
                BSTTraceLog.WriteLineIf(BSTTraceLog.Sm_TraceLevelSwitch.TraceInfo, "Error in FIFO data parsing." + ex.Message);
            }
        }
        /// <summary>
        /// Parses a buffer written without frame headers. The block layout comes from the FIFO
        /// enable bits in _bmy4xyMMP, so every frame has the same size. For example, on a BMI260
        /// with magnetometer, gyroscope and accelerometer enabled, each frame spans 8 + 6 + 6 = 20
        /// bytes.
        /// </summary>
        private void SendFIFODataToPlotterInHeaderLessMode(List<int> data)
        {
            try
            {
                int startIndex = 0;
                // When SelectedSensorInterface is 0, the first element of data belongs to no frame
                // and parsing starts at index 1. Both grid methods below apply the same rule.
                if (this._bmy4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == 0)
                {
                    startIndex = 1;
                }
                
                // Each pass consumes at least one enabled block, or nothing. If no source is
                // enabled, k does not move and the buffer holds no frame, so parsing ends.
                for (int k = startIndex; k < data.Count; )
                    {
                        int frameStart = k;
                        if (this._bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoMagEn)
                        {
                            // With an AKM magnetometer the block is still eight bytes, but only
                            // its first six are passed to AssignMagFIFOData. The last two are
                            // stepped over by the eight-byte advance.
                            if (this._bmy4XY.AKMConnected)
                            {
                                // Both magnetometer branches need k + 8 < data.Count, that is,
                                // nine bytes from k, even though the AKM branch reads only six.
                                if (k + 8 < data.Count)
                                {
                                    List<int> values = data.GetRange(k, 6);
                                    int[] magValues = System.Linq.Enumerable.ToArray<int>((IEnumerable<int>)values);
                                    byte[] magData = Array.ConvertAll<int, byte>(magValues, (Converter<int, byte>)((int a) => (byte)a));
                                    this.AssignMagFIFOData(magData, 0);
                                    k += 8;
                                }
                                else
                                {
                                    k += 8;
                                }
                            }
                            else if (k + 8 < data.Count)
                            {
                                // Without AKM, all eight magnetometer bytes are passed on.
                                List<int> values2 = data.GetRange(k, 8);
                                int[] magValues2 = System.Linq.Enumerable.ToArray<int>((IEnumerable<int>)values2);
                                byte[] magData2 = Array.ConvertAll<int, byte>(magValues2, (Converter<int, byte>)((int a) => (byte)a));
                                this.AssignMagFIFOData(magData2, 0);
                                k += 8;
                            }
                            else
                            {
                                k += 8;
                            }
                        }
                        // An enabled gyroscope adds six bytes to the frame only on a BMI260. For
                        // other sensor types no gyroscope block is consumed.
                        if (this._bmy4XY.CurrentSensorType == SensorType.BMI260 && this._bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoGyroEn)
                        {
                            if (k + 6 < data.Count)
                            {
                                List<int> values3 = data.GetRange(k, 6);
                                int[] gyroValues = System.Linq.Enumerable.ToArray<int>((IEnumerable<int>)values3);
                                byte[] gyroData = Array.ConvertAll<int, byte>(gyroValues, (Converter<int, byte>)((int a) => (byte)a));
                                this.AssignGyroFIFOData(gyroData, 0);
                                k += 6;
                            }
                            else
                            {
                                k += 6;
                            }
                        }
                        // The accelerometer block comes last, so its bytes start after any
                        // magnetometer and gyroscope bytes consumed above.
                        if (this._bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoAccEn)
                        {
                            if (k + 6 < data.Count)
                            {
                                List<int> values4 = data.GetRange(k, 6);
                                int[] accelValues = System.Linq.Enumerable.ToArray<int>((IEnumerable<int>)values4);
                                byte[] accelData = Array.ConvertAll<int, byte>(accelValues, (Converter<int, byte>)((int a) => (byte)a));
                                this.AssignAccelFIFOData(accelData, 0);
                                k += 6;
                            }
                            else
                            {
                                k += 6;
                            }
                        }
                        if (k == frameStart)
                        {
                            break;
                        }
                        // Called once per frame that consumed at least one block.
                        this.FIFODataLog();
                    }
            }
            catch (Exception ex)
            {
                BSTTraceLog.WriteLineIf(BSTTraceLog.Sm_TraceLevelSwitch.TraceInfo, "Error in FIFO data parsing" + ex.Message);
            }
        }
        /// <summary>
        /// Header-mode parse into FIFODataGrid. Each non-reserved frame fills row _rowCounter: the
        /// frame number goes in cell 0, the header in cell 1, magnetometer bytes in cells 2 to 9,
        /// accelerometer bytes in cells 14 to 19 and sensor time in cells 20 to 22.
        /// </summary>
        private void SendFIFODataToDataGridInHeaderMode(List<int> data)
        {
            try
            {
                int startIndex = 0;
                if (this._bmy4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == 0)
                {
                    startIndex = 1;
                }
                // _rowCounter and _frameNumber are fields, so they keep counting across calls.
                // Rows[_rowCounter] must already exist, or the indexer throws and the catch ends
                // the parse.
                for (int k = startIndex; k < data.Count; )
                    {
                        this._isReservedFrame = false;
                        this.ExtractHeaderInformation(data, k);
                        if (!this._isReservedFrame)
                        {
                            if (this._isControlFrame)
                            {
                                if (this._objControlFrame.IsSkipFrame || this._objControlFrame.IsInputConfigFrame)
                                {
                                    // Control frames still get their own row and frame number,
                                    // with the header shown as unpadded hex in cell 1.
                                    this.FIFODataGrid.Rows[this._rowCounter].Cells[0].Value = this._frameNumber;
                                    this.FIFODataGrid.Rows[this._rowCounter].Cells[1].Value = data[k++].ToString("X");
                                    // _headerData is read back from cell 1, so it holds exactly
                                    // the text the grid shows.
                                    this._headerData = this.FIFODataGrid.Rows[this._rowCounter].Cells[1].Value.ToString();
                                    k += this._objControlFrame.BytesForControlFrame;
                                }
                                else if (this._objControlFrame.IsSensorFrame)
                                {
                                    this.FIFODataGrid.Rows[this._rowCounter].Cells[0].Value = this._frameNumber;
                                    this.FIFODataGrid.Rows[this._rowCounter].Cells[1].Value = data[k++].ToString("X");
                                    this._headerData = this.FIFODataGrid.Rows[this._rowCounter].Cells[1].Value.ToString();
                                    // The sensor-time bytes are shown as decimal text in cells 20
                                    // to 22, and the same strings are copied into the three
                                    // timestamp fields.
                                    this.FIFODataGrid.Rows[this._rowCounter].Cells[20].Value = data[k++].ToString();
                                    this._timeStampLSB = this.FIFODataGrid.Rows[this._rowCounter].Cells[20].Value.ToString();
                                    this.FIFODataGrid.Rows[this._rowCounter].Cells[21].Value = data[k++].ToString();
                                    this._timeStampMSB1 = this.FIFODataGrid.Rows[this._rowCounter].Cells[21].Value.ToString();
                                    this.FIFODataGrid.Rows[this._rowCounter].Cells[22].Value = data[k++].ToString();
                                    this._timeStampMSB = this.FIFODataGrid.Rows[this._rowCounter].Cells[22].Value.ToString();
                                }
                                else
                                {
                                    k++;
                                }
                            }
                            else if (!this._isControlFrame)
                            {
                                this.FIFODataGrid.Rows[this._rowCounter].Cells[0].Value = this._frameNumber;
                                this.FIFODataGrid.Rows[this._rowCounter].Cells[1].Value = data[k++].ToString("X");
                                this._headerData = this.FIFODataGrid.Rows[this._rowCounter].Cells[1].Value.ToString();
                                // Fills magnetometer cells 2 to 9 when the header flags
                                // magnetometer data, moving k through ref past the whole block.
                                this.SendFIFODataToDataGridBMI263_IsMagDataAvailable(data, ref k);
                                if (this._bmy4XY.CurrentSensorType == SensorType.BMI260 && this._objDataFrame.IsGyroDataAvailable)
                                {
                                    if (k + 6 < data.Count)
                                    {
                                        // The six gyroscope bytes are copied out through
                                        // data.ToArray(), which builds a full array of data on
                                        // every call, and then passed to
                                        // ApplyCorrectionToGyroData. This method writes no
                                        // gyroscope cell itself.
                                        int[] gyroValue = new int[6];
                                        Array.Copy(data.ToArray(), k, gyroValue, 0, 6);
                                        this.ApplyCorrectionToGyroData(gyroValue);
                                        k += 6;
                                    }
                                    else
                                    {
                                        k += 6;
                                    }
                                }
                                if (this._objDataFrame.IsAccelDataAvailable)
                                {
                                    if (k + 6 < data.Count)
                                    {
                                        // Each accelerometer byte is shown as two-digit hex, so 5
                                        // becomes "05". The same string goes into _fifoAccelData,
                                        // which grows by six entries per decoded block.
                                        this.FIFODataGrid.Rows[this._rowCounter].Cells[14].Value = string.Format("{0:X2}", data[k++]);
                                        this._fifoAccelData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[14].Value.ToString());
                                        this.FIFODataGrid.Rows[this._rowCounter].Cells[15].Value = string.Format("{0:X2}", data[k++]);
                                        this._fifoAccelData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[15].Value.ToString());
                                        this.FIFODataGrid.Rows[this._rowCounter].Cells[16].Value = string.Format("{0:X2}", data[k++]);
                                        this._fifoAccelData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[16].Value.ToString());
                                        this.FIFODataGrid.Rows[this._rowCounter].Cells[17].Value = string.Format("{0:X2}", data[k++]);
                                        this._fifoAccelData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[17].Value.ToString());
                                        this.FIFODataGrid.Rows[this._rowCounter].Cells[18].Value = string.Format("{0:X2}", data[k++]);
                                        this._fifoAccelData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[18].Value.ToString());
                                        this.FIFODataGrid.Rows[this._rowCounter].Cells[19].Value = string.Format("{0:X2}", data[k++]);
                                        this._fifoAccelData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[19].Value.ToString());
                                    }
                                    else
                                    {
                                        k += 6;
                                    }
                                }
                            }
                            this.FIFODataLog();
                            // Both counters advance for every non-reserved frame, control frames
                            // included, so each such frame takes the next row.
                            this._rowCounter++;
                            this._frameNumber++;
                        }
                        else
                        {
                            // Reserved bytes produce no row and leave both counters unchanged.
                            k++;
                        }
                    }
            }
            catch (Exception ex)
            {
                BSTTraceLog.WriteLineIf(BSTTraceLog.Sm_TraceLevelSwitch.TraceInfo, "Error in FIFO data parsing." + ex.Message);
            }
        }
        
        /// <summary>
        /// Reads the magnetometer block at the cursor when the header flags magnetometer data. An
        /// AKM block fills cells 2 to 7 with the first six of its eight bytes, and any other fills
        /// cells 2 to 9 with eight. The cursor always advances by the block size, even when the block is too close to
        /// the end to decode.
        /// </summary>
        private void SendFIFODataToDataGridBMI263_IsMagDataAvailable(List<int> data, ref int counter)
        {
            // Without the magnetometer flag, counter is left as it is and no cell is written.
            if (this._objDataFrame.IsMagDataAvailable)
            {
                if (this._bmy4XY.AKMConnected)
                {
                    // The AKM path asks only for counter + 6 < data.Count, yet it always moves
                    // counter by eight: six reads and then a step of two.
                    if (counter + 6 < data.Count)
                    {
                        this.FIFODataGrid.Rows[this._rowCounter].Cells[2].Value = string.Format("{0:X2}", data[counter++]);
                        // Each cell string is also appended to _fifoMagData, in cell order, so the
                        // list mirrors the text shown in the grid.
                        this._fifoMagData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[2].Value.ToString());
                        this.FIFODataGrid.Rows[this._rowCounter].Cells[3].Value = string.Format("{0:X2}", data[counter++]);
                        this._fifoMagData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[3].Value.ToString());
                        this.FIFODataGrid.Rows[this._rowCounter].Cells[4].Value = string.Format("{0:X2}", data[counter++]);
                        this._fifoMagData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[4].Value.ToString());
                        this.FIFODataGrid.Rows[this._rowCounter].Cells[5].Value = string.Format("{0:X2}", data[counter++]);
                        this._fifoMagData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[5].Value.ToString());
                        this.FIFODataGrid.Rows[this._rowCounter].Cells[6].Value = string.Format("{0:X2}", data[counter++]);
                        this._fifoMagData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[6].Value.ToString());
                        this.FIFODataGrid.Rows[this._rowCounter].Cells[7].Value = string.Format("{0:X2}", data[counter++]);
                        this._fifoMagData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[7].Value.ToString());
                        counter += 2;
                    }
                    else
                    {
                        counter += 8;
                    }
                }
                else
                {
                    // The non-AKM path needs nine bytes from counter, and its eight counter++
                    // reads move the cursor by exactly eight.
                    if (counter + 8 < data.Count)
                    {
                        this.FIFODataGrid.Rows[this._rowCounter].Cells[2].Value = string.Format("{0:X2}", data[counter++]);
                        this._fifoMagData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[2].Value.ToString());
                        this.FIFODataGrid.Rows[this._rowCounter].Cells[3].Value = string.Format("{0:X2}", data[counter++]);
                        this._fifoMagData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[3].Value.ToString());
                        this.FIFODataGrid.Rows[this._rowCounter].Cells[4].Value = string.Format("{0:X2}", data[counter++]);
                        this._fifoMagData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[4].Value.ToString());
                        this.FIFODataGrid.Rows[this._rowCounter].Cells[5].Value = string.Format("{0:X2}", data[counter++]);
                        this._fifoMagData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[5].Value.ToString());
                        this.FIFODataGrid.Rows[this._rowCounter].Cells[6].Value = string.Format("{0:X2}", data[counter++]);
                        this._fifoMagData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[6].Value.ToString());
                        this.FIFODataGrid.Rows[this._rowCounter].Cells[7].Value = string.Format("{0:X2}", data[counter++]);
                        this._fifoMagData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[7].Value.ToString());
                        this.FIFODataGrid.Rows[this._rowCounter].Cells[8].Value = string.Format("{0:X2}", data[counter++]);
                        this._fifoMagData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[8].Value.ToString());
                        this.FIFODataGrid.Rows[this._rowCounter].Cells[9].Value = string.Format("{0:X2}", data[counter++]);
                        this._fifoMagData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[9].Value.ToString());
                    }
                    else
                    {
                        counter += 8;
                    }
                }
            }
        }

        /// <summary>
        /// Grid parse with the BMI263 column layout. Magnetometer bytes go in cells 2 to 9, the
        /// corrected gyroscope in 11 to 16, the accelerometer in 17 to 22 and sensor time in 26 to
        /// 28. Virtual frames are handed as a whole to SendVirtualFrameDataOfBMI263.
        /// </summary>
        private void SendFIFODataToDataGridBMI263(List<int> data)
        {
            try
            {
                int startIndex = 0;
                if (this._bmy4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == 0)
                {
                    startIndex = 1;
                }
                for (int k = startIndex; k < data.Count; )
                    {
                        this._isReservedFrame = false;
                        this.ExtractHeaderInformation(data, k);
                        if (!this._isReservedFrame)
                        {
                            if (this._isControlFrame)
                            {
                                if (this._objControlFrame.IsSkipFrame || this._objControlFrame.IsInputConfigFrame)
                                {
                                    this.FIFODataGrid.Rows[this._rowCounter].Cells[0].Value = this._frameNumber;
                                    this.FIFODataGrid.Rows[this._rowCounter].Cells[1].Value = data[k++].ToString("X");
                                    this._headerData = this.FIFODataGrid.Rows[this._rowCounter].Cells[1].Value.ToString();
                                    k += this._objControlFrame.BytesForControlFrame;
                                }
                                else if (this._objControlFrame.IsSensorFrame)
                                {
                                    this.FIFODataGrid.Rows[this._rowCounter].Cells[0].Value = this._frameNumber;
                                    this.FIFODataGrid.Rows[this._rowCounter].Cells[1].Value = data[k++].ToString("X");
                                    this._headerData = this.FIFODataGrid.Rows[this._rowCounter].Cells[1].Value.ToString();
                                    // Sensor-time bytes are written as decimal text into cells 26
                                    // to 28, and the three timestamp fields copy the same strings.
                                    this.FIFODataGrid.Rows[this._rowCounter].Cells[26].Value = data[k++].ToString();
                                    this._timeStampLSB = this.FIFODataGrid.Rows[this._rowCounter].Cells[26].Value.ToString();
                                    this.FIFODataGrid.Rows[this._rowCounter].Cells[27].Value = data[k++].ToString();
                                    this._timeStampMSB1 = this.FIFODataGrid.Rows[this._rowCounter].Cells[27].Value.ToString();
                                    this.FIFODataGrid.Rows[this._rowCounter].Cells[28].Value = data[k++].ToString();
                                    this._timeStampMSB = this.FIFODataGrid.Rows[this._rowCounter].Cells[28].Value.ToString();
                                }
                                else
                                {
                                    k++;
                                }
                            }
                            else if (!this._isControlFrame)
                            {
                                this.FIFODataGrid.Rows[this._rowCounter].Cells[0].Value = this._frameNumber;
                                this.FIFODataGrid.Rows[this._rowCounter].Cells[1].Value = data[k++].ToString("X");
                                this._headerData = this.FIFODataGrid.Rows[this._rowCounter].Cells[1].Value.ToString();
                                // For a virtual frame, SendVirtualFrameDataOfBMI263 receives k by
                                // reference, and the magnetometer, gyroscope and accelerometer
                                // steps below do not run.
                                if (this._virtualFrame)
                                {
                                    this.SendVirtualFrameDataOfBMI263(ref k, data);
                                }
                                else
                                {
                                    this.SendFIFODataToDataGridBMI263_IsMagDataAvailable(data, ref k);
                                    // As in the other header-mode parsers, a gyroscope block is
                                    // consumed only when CurrentSensorType is BMI260.
                                    if (this._bmy4XY.CurrentSensorType == SensorType.BMI260 && this._objDataFrame.IsGyroDataAvailable)
                                    {
                                        if (k + 6 < data.Count)
                                        {
                                            int[] gyroValue = new int[6];
                                            Array.Copy(data.ToArray(), k, gyroValue, 0, 6);
                                            int offset = 0;
                                            // Each axis is a little-endian 16-bit value: the high
                                            // byte is shifted left eight bits and ORed with the
                                            // low byte. For example, bytes 0x10 and 0x02 give
                                            // 0x0210 = 528.
                                            short value_x = (short)((short)gyroValue[offset + 1] << 8 | (short)gyroValue[offset]);
                                            short value_y = (short)((short)gyroValue[offset + 3] << 8 | (short)gyroValue[offset + 2]);
                                            short value_z = (short)((short)gyroValue[offset + 5] << 8 | (short)gyroValue[offset + 4]);
                                            // Cross-sensitivity correction: x is reduced by
                                            // SignExtendedGyroCrossSenseValue times z divided by
                                            // 512, using integer division that truncates toward
                                            // zero. With a value of 5 and z = 1024, crossSense is
                                            // 10, so x goes from 528 to 518 (0x0206).
                                            short crossSense = (short)((int)this._bmy4XY.SignExtendedGyroCrossSenseValue * (int)value_z / 512);
                                            value_x = (short)((int)value_x - (int)crossSense);
                                            // The corrected x is split back into its low then high
                                            // byte, so the example shows "06" in cell 11 and "02"
                                            // in cell 12. The y and z values are re-split
                                            // unchanged, and _fifoGyroData receives the same text
                                            // as the cells.
                                            this.FIFODataGrid.Rows[this._rowCounter].Cells[11].Value = string.Format("{0:X2}", (byte)value_x);
                                            this._fifoGyroData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[11].Value.ToString());
                                            this.FIFODataGrid.Rows[this._rowCounter].Cells[12].Value = string.Format("{0:X2}", (byte)(value_x >> 8));
                                            this._fifoGyroData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[12].Value.ToString());
                                            this.FIFODataGrid.Rows[this._rowCounter].Cells[13].Value = string.Format("{0:X2}", (byte)value_y);
                                            this._fifoGyroData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[13].Value.ToString());
                                            this.FIFODataGrid.Rows[this._rowCounter].Cells[14].Value = string.Format("{0:X2}", (byte)(value_y >> 8));
                                            this._fifoGyroData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[14].Value.ToString());
                                            this.FIFODataGrid.Rows[this._rowCounter].Cells[15].Value = string.Format("{0:X2}", (byte)value_z);
                                            this._fifoGyroData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[15].Value.ToString());
                                            this.FIFODataGrid.Rows[this._rowCounter].Cells[16].Value = string.Format("{0:X2}", (byte)(value_z >> 8));
                                            this._fifoGyroData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[16].Value.ToString());
                                            k += 6;
                                        }
                                        else
                                        {
                                            k += 6;
                                        }
                                    }
                                    if (this._objDataFrame.IsAccelDataAvailable)
                                    {
                                        if (k + 6 < data.Count)
                                        {
                                            // The accelerometer bytes go to cells 17 to 22 here,
                                            // three columns to the right of the header-mode
                                            // layout, and are also appended to _fifoAccelData.
                                            this.FIFODataGrid.Rows[this._rowCounter].Cells[17].Value = string.Format("{0:X2}", data[k++]);
                                            this._fifoAccelData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[17].Value.ToString());
                                            this.FIFODataGrid.Rows[this._rowCounter].Cells[18].Value = string.Format("{0:X2}", data[k++]);
                                            this._fifoAccelData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[18].Value.ToString());
                                            this.FIFODataGrid.Rows[this._rowCounter].Cells[19].Value = string.Format("{0:X2}", data[k++]);
                                            this._fifoAccelData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[19].Value.ToString());
                                            this.FIFODataGrid.Rows[this._rowCounter].Cells[20].Value = string.Format("{0:X2}", data[k++]);
                                            this._fifoAccelData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[20].Value.ToString());
                                            this.FIFODataGrid.Rows[this._rowCounter].Cells[21].Value = string.Format("{0:X2}", data[k++]);
                                            this._fifoAccelData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[21].Value.ToString());
                                            this.FIFODataGrid.Rows[this._rowCounter].Cells[22].Value = string.Format("{0:X2}", data[k++]);
                                            this._fifoAccelData.Add(this.FIFODataGrid.Rows[this._rowCounter].Cells[22].Value.ToString());
                                        }
                                        else
                                        {
                                            k += 6;
                                        }
                                    }
                                }
                            }
                            this.FIFODataLog();
                            this._rowCounter++;
                            // The frame number and the row index move together, so after a run
                            // that began with both at zero, row n shows frame n.
                            this._frameNumber++;
                        }
                        else
                        {
                            k++;
                        }
                    }
            }
            catch (Exception ex)
            {
                // Any exception, such as a missing grid row or a frame cut off at the end of data,
                // is logged, and the remaining bytes are left unparsed.
                BSTTraceLog.WriteLineIf(BSTTraceLog.Sm_TraceLevelSwitch.TraceInfo, "Error in FIFO data parsing." + ex.Message);
            }
        }
    }
}
