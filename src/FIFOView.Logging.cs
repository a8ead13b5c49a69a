/*
 * Builds one delimited text row per FIFO frame for the datalog file, and holds the FIFO window's
 * streaming, single-read and closing handlers. FIFODataLog picks the streaming writer or the
 * single-read writer by FIFOStreaming, which the streaming button sets on start and clears on
 * stop. Each writer clears the shared _dataToBeLogged buffer, appends cells for each enabled
 * sensor with blank cells in place of missing values, then writes the row through _filehandler
 * with a nanosecond clock value in front. In streaming, the header-mode and headerless-mode
 * helpers both run, but each acts only for its own FifoHeaderEn state; header mode reads the frame
 * flags that ExtractHeaderInformation sets from the top two bits of a header byte. The button
 * handlers configure the sensor, call PrepareDatalog before enabling reads, create the
 * FIFODataProcessing thread if none exists, and on stop call EndDatalog and restore the controls.
 */
using static BMy42.BMy42;

namespace BMy42
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using BSTAsics;
    using BSTProtocol;
    using BSTSensors;
    using BSTUserControlLib;
    using BSTUtil;

    /// <summary>
    /// Class FIFOView
    /// </summary>
    public partial class FIFOView : Form
    {
        /// <summary>
        /// Datalog for FIFO Data
        /// </summary>
        private void FIFODataLog()
        {
            // FIFOStreaming is set true when streaming starts and false when it stops in
            // BtnFifoStreaming_Click. The single-read button never sets it, so after streaming has
            // stopped, rows go through LogSingleReadFIFOData.
            if (FIFOStreaming)
            {
                LogFIFODataDuringStreaming();
            }
            else
            {
                LogSingleReadFIFOData();
            }
        }

        /// <summary>
        /// Fifo streaming log
        /// </summary>
        private void LogFIFODataDuringStreaming()
        {
            // The row buffer is shared with the helper methods below, which append to it. Clearing
            // it here drops any text left by an earlier pass, even when export is off.
            _dataToBeLogged.Clear();

            // With export off, nothing is written and the previous-timestamp fields are not
            // updated. Cell order in a streaming row: LogFIFOHeaderData output, header-mode cells,
            // headerless cells, timestamp cells, then virtual-frame cells.
            if (FIFODataExportNeeded == true)
            {
                // Log fifo framecount and the frame number if it is valid
                LogFIFOHeaderData();

                // Log the data available based on the header mode
                LogHeaderModeData();

                // Headerless mode
                LogHeaderLessModeData();

                // Three timestamp cells follow the sensor cells when FifoTimeEn is set in the
                // register map.
                if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoTimeEn == true)
                {
                    // A timestamp is printed only when at least one of its three values differs
                    // from the last logged row. For example, previous LSB 5, MSB1 3, MSB 0 with
                    // current 5, 3, 0 gives three blank cells, while a current LSB of 9 prints all
                    // three values. The prev fields are shared with LogSingleReadFIFOData, so the
                    // comparison is against whichever path logged last.
                    if ((_prevTimeStampLSB != _timeStampLSB) || (_prevTimeStampMSB1 != _timeStampMSB1) || (_prevTimeStampMSB != _timeStampMSB))
                    {
                        _dataToBeLogged.Append(string.Format(format, _timeStampLSB));
                        _dataToBeLogged.Append(string.Format(format, _timeStampMSB1));
                        _dataToBeLogged.Append(string.Format(format, _timeStampMSB));
                    }
                    else
                    {
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                    }

                    // Stored after the comparison in both branches, so the next row compares
                    // against this row's values.
                    _prevTimeStampLSB = _timeStampLSB;
                    _prevTimeStampMSB1 = _timeStampMSB1;
                    _prevTimeStampMSB = _timeStampMSB;
                }

                // Six virtual-frame cells are added only for BMI260 in header mode when register
                // 0x00 reads 0xA0, or reads 0x24 with BMI270ContextImage or HearableContext set.
                // These are the same register cases in which ExtractHeaderInformation sets
                // _virtualFrame.
                if ((_bmy4XY.CurrentSensorType == SensorType.BMI260) && ((_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoHeaderEn == true)
                && ((_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[0x00] == 0xA0) || ((_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[0x00] == 0x24) &&
                (this._bmy4XY.BMI270ContextImage)) || ((_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[0x00] == 0x24) && (this._bmy4XY.HearableContext)))))
                {
                    // In virtual frame it is 6 byte
                    if (_virtualFrame == true)
                    {
                        // The list is indexed 0 to 5, so a non-empty list must hold at least six
                        // entries. A null or empty list adds no cells for this frame.
                        if (_virtualFrameContent != null && _virtualFrameContent.Any())
                        {
                            _dataToBeLogged.Append(string.Format(format, _virtualFrameContent[0]));
                            _dataToBeLogged.Append(string.Format(format, _virtualFrameContent[1]));
                            _dataToBeLogged.Append(string.Format(format, _virtualFrameContent[2]));
                            _dataToBeLogged.Append(string.Format(format, _virtualFrameContent[3]));
                            _dataToBeLogged.Append(string.Format(format, _virtualFrameContent[4]));
                            _dataToBeLogged.Append(string.Format(format, _virtualFrameContent[5]));
                        }
                    }
                    else
                    {
                        // Non-virtual frames get six blank cells in the same positions.
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                    }
                }

                // DateTime.Ticks counts 100 ns units, so multiplying by 100 gives nanoseconds. The
                // decimal cast matters because the product exceeds long. For example, about 6.4 ×
                // 10^17 ticks times 100 is about 6.4 × 10^19, which is above the long maximum of
                // about 9.2 × 10^18 and would wrap around in unchecked long arithmetic.
                _filehandler.WriteLine(((decimal)DateTime.Now.Ticks * 100).ToString() + _delimiter + _dataToBeLogged?.ToString());
                // Cleared again after writing, so the buffer holds no finished row for the next
                // caller.
                _dataToBeLogged.Clear();
            }
        }

        /// <summary>
        /// Log fifo single read
        /// </summary>
        private void LogSingleReadFIFOData()
        {
            // Same reset-then-build pattern as the streaming writer, but with a different cell
            // layout. Each sensor gets six cells taken from its per-axis list, instead of nine or
            // six cells read from the live sensor objects.
            _dataToBeLogged.Clear();

            if (FIFODataExportNeeded == true)
            {
                // The helper's output comes first, then the header text, then accel, mag and gyro
                // cells, then the timestamp.
                LogFIFOSingleReadHeaderData();
                // The header cell appears only in header mode, so headerless rows have one cell
                // fewer before the sensor cells.
                if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoHeaderEn == true)
                {
                    _dataToBeLogged.Append(string.Format(format, _headerData));
                }

                // Header texts 80 and 40 produce six blank cells. Unlike LogHeaderModeData, this
                // list has no 44, so a frame with header 44 still writes the accel list, or blanks
                // if the list is empty.
                if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoAccEn == true)
                {
                    int i = 0;

                    // Header text is compared in the ToString("X") form the parsers store, as in
                    // LogHeaderModeData.
                    if ((_headerData == "80") || (_headerData == "40"))
                    {
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                    }
                    else
                    {
                        // Entries are read at indexes 0 to 5, so a non-empty list must hold at
                        // least six entries.
                        if (_fifoAccelData.Count > 0)
                        {
                            _dataToBeLogged.Append(string.Format(format, _fifoAccelData[i++]));
                            _dataToBeLogged.Append(string.Format(format, _fifoAccelData[i++]));
                            _dataToBeLogged.Append(string.Format(format, _fifoAccelData[i++]));
                            _dataToBeLogged.Append(string.Format(format, _fifoAccelData[i++]));
                            _dataToBeLogged.Append(string.Format(format, _fifoAccelData[i++]));
                            _dataToBeLogged.Append(string.Format(format, _fifoAccelData[i]));
                        }
                        else
                        {
                            _dataToBeLogged.Append(string.Format(format, string.Empty));
                            _dataToBeLogged.Append(string.Format(format, string.Empty));
                            _dataToBeLogged.Append(string.Format(format, string.Empty));
                            _dataToBeLogged.Append(string.Format(format, string.Empty));
                            _dataToBeLogged.Append(string.Format(format, string.Empty));
                            _dataToBeLogged.Append(string.Format(format, string.Empty));
                        }
                    }

                    // The list is emptied on every branch of this block, so its values are logged
                    // once; a later row finds Count 0 and logs blanks unless new entries arrive.
                    _fifoAccelData.Clear();
                }

                // Mag follows the same rules as accel: blanks for headers 80 and 40, six indexed
                // entries from _fifoMagData when it is non-empty, blanks otherwise, and then the
                // list is cleared.
                if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoMagEn == true)
                {
                    int i = 0;

                    if ((_headerData == "80") || (_headerData == "40"))
                    {
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                    }
                    else
                    {
                        if (_fifoMagData.Count > 0)
                        {
                            _dataToBeLogged.Append(string.Format(format, _fifoMagData[i++]));
                            _dataToBeLogged.Append(string.Format(format, _fifoMagData[i++]));
                            _dataToBeLogged.Append(string.Format(format, _fifoMagData[i++]));
                            _dataToBeLogged.Append(string.Format(format, _fifoMagData[i++]));
                            _dataToBeLogged.Append(string.Format(format, _fifoMagData[i++]));
                            _dataToBeLogged.Append(string.Format(format, _fifoMagData[i]));
                        }
                        else
                        {
                            _dataToBeLogged.Append(string.Format(format, string.Empty));
                            _dataToBeLogged.Append(string.Format(format, string.Empty));
                            _dataToBeLogged.Append(string.Format(format, string.Empty));
                            _dataToBeLogged.Append(string.Format(format, string.Empty));
                            _dataToBeLogged.Append(string.Format(format, string.Empty));
                            _dataToBeLogged.Append(string.Format(format, string.Empty));
                        }
                    }

                    _fifoMagData.Clear();
                }

                // Gyro cells are added only for BMI260, with the same blank, six-entry and clear
                // rules applied to _fifoGyroData.
                if ((_bmy4XY.CurrentSensorType == SensorType.BMI260) && (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoGyroEn == true))
                {
                    int i = 0;

                    if ((_headerData == "80") || (_headerData == "40"))
                    {
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                    }
                    else
                    {
                        if (_fifoGyroData.Count > 0)
                        {
                            _dataToBeLogged.Append(string.Format(format, _fifoGyroData[i++]));
                            _dataToBeLogged.Append(string.Format(format, _fifoGyroData[i++]));
                            _dataToBeLogged.Append(string.Format(format, _fifoGyroData[i++]));
                            _dataToBeLogged.Append(string.Format(format, _fifoGyroData[i++]));
                            _dataToBeLogged.Append(string.Format(format, _fifoGyroData[i++]));
                            _dataToBeLogged.Append(string.Format(format, _fifoGyroData[i]));
                        }
                        else
                        {
                            _dataToBeLogged.Append(string.Format(format, string.Empty));
                            _dataToBeLogged.Append(string.Format(format, string.Empty));
                            _dataToBeLogged.Append(string.Format(format, string.Empty));
                            _dataToBeLogged.Append(string.Format(format, string.Empty));
                            _dataToBeLogged.Append(string.Format(format, string.Empty));
                            _dataToBeLogged.Append(string.Format(format, string.Empty));
                        }
                    }

                    _fifoGyroData.Clear();
                }

                // Timestamp handling matches the streaming writer and uses the same shared prev
                // fields. A single read that follows a streamed row with identical timestamp
                // values therefore logs three blanks.
                if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoTimeEn == true)
                {
                    if ((_prevTimeStampLSB != _timeStampLSB) || (_prevTimeStampMSB1 != _timeStampMSB1) || (_prevTimeStampMSB != _timeStampMSB))
                    {
                        _dataToBeLogged.Append(string.Format(format, _timeStampLSB));
                        _dataToBeLogged.Append(string.Format(format, _timeStampMSB1));
                        _dataToBeLogged.Append(string.Format(format, _timeStampMSB));
                    }
                    else
                    {
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                        _dataToBeLogged.Append(string.Format(format, string.Empty));
                    }

                    _prevTimeStampLSB = _timeStampLSB;
                    _prevTimeStampMSB1 = _timeStampMSB1;
                    _prevTimeStampMSB = _timeStampMSB;
                }

                // Same nanosecond prefix and decimal arithmetic as the streaming writer.
                _filehandler.WriteLine(((decimal)DateTime.Now.Ticks * 100).ToString() + _delimiter + _dataToBeLogged?.ToString());
                _dataToBeLogged.Clear();
            }
        }

        /// <summary>
        /// LogHeaderModeData - MagData
        /// </summary>
        private void LogHeaderModeData_isMagDataAvailable()
        {
            // Called from LogHeaderModeData only when the header is not 80, 44 or 40. The cell
            // count depends on AKMConnected: six cells with AKM and nine with MagData. The blank
            // branch below writes the same counts, so a missing frame does not shift the later
            // columns.
            if (_objDataFrame.IsMagDataAvailable == true)
            {
                // AKM values are read from _bmy4XY directly: three raw axes, then three µT values.
                if (_bmy4XY.AKMConnected == true)
                {
                    _dataToBeLogged.Append(string.Format(format, _bmy4XY.AKMXValue)
                    + string.Format(format, _bmy4XY.AKMYValue)
                    + string.Format(format, _bmy4XY.AKMZValue)
                    + string.Format(format, _bmy4XY.AKMXµT)
                    + string.Format(format, _bmy4XY.AKMYµT)
                    + string.Format(format, _bmy4XY.AKMZµT));
                }
                else
                {
                    // MagData supplies nine cells in this order: XYZ values, XYZ LSB values, XYZ
                    // µT values.
                    _dataToBeLogged.Append(string.Format(format, _bmy4XY.MagData.XValue)
                        + string.Format(format, _bmy4XY.MagData.YValue)
                        + string.Format(format, _bmy4XY.MagData.ZValue)
                        + string.Format(format, _bmy4XY.MagData.XLSBValue)
                        + string.Format(format, _bmy4XY.MagData.YLSBValue)
                        + string.Format(format, _bmy4XY.MagData.ZLSBValue)
                        + string.Format(format, _bmy4XY.MagData.XµTValue)
                        + string.Format(format, _bmy4XY.MagData.YµTValue)
                        + string.Format(format, _bmy4XY.MagData.ZµTValue));
                }
            }
            else
            {
                // ExtractHeaderInformation clears IsMagDataAvailable in the 0x24 virtual-frame
                // case, which leads to this branch.
                if (_bmy4XY.AKMConnected == true)
                {
                    _dataToBeLogged.Append(string.Format(format, string.Empty)
                    + string.Format(format, string.Empty)
                    + string.Format(format, string.Empty)
                    + string.Format(format, string.Empty)
                    + string.Format(format, string.Empty)
                    + string.Format(format, string.Empty));
                }
                else
                {
                    _dataToBeLogged.Append(string.Format(format, string.Empty)
                        + string.Format(format, string.Empty)
                        + string.Format(format, string.Empty)
                        + string.Format(format, string.Empty)
                        + string.Format(format, string.Empty)
                        + string.Format(format, string.Empty)
                        + string.Format(format, string.Empty)
                        + string.Format(format, string.Empty)
                        + string.Format(format, string.Empty));
                }
            }
        }

        /// <summary>
        /// Log header mode data
        /// </summary>
        private void LogHeaderModeData()
        {
            // Runs only in header mode. LogHeaderLessModeData handles FifoHeaderEn == false, so at
            // most one of the two adds sensor cells to a streaming row.
            if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoHeaderEn == true)
            {
                // The header is logged as the same hex text that the comparisons below use, such
                // as 80 or 44.
                _dataToBeLogged.Append(string.Format(format, _headerData));
                if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoAccEn == true)
                {
                    // Headers 80, 44 and 40 get nine blank accel cells without
                    // IsAccelDataAvailable being checked. Headers 40 and 44 have top bits 01,
                    // which ExtractHeaderInformation treats as a control frame.
                    if (_headerData == "80" || _headerData == "44" || _headerData == "40")
                    {
                        _dataToBeLogged.Append(string.Format(format, string.Empty)
                            + string.Format(format, string.Empty)
                            + string.Format(format, string.Empty)
                            + string.Format(format, string.Empty)
                            + string.Format(format, string.Empty)
                            + string.Format(format, string.Empty)
                            + string.Format(format, string.Empty)
                            + string.Format(format, string.Empty)
                            + string.Format(format, string.Empty));
                    }
                    else
                    {
                        // Nine cells: XYZ in m/s², XYZ in g, then raw XYZ. A header such as 84
                        // reaches this point, and whether values or blanks are written depends on
                        // the flag on _objDataFrame.
                        if (_objDataFrame.IsAccelDataAvailable == true)
                        {
                            _dataToBeLogged.Append(string.Format(format, _bmy4XY.AccelData.XInMs2)
                            + string.Format(format, _bmy4XY.AccelData.YInMs2)
                            + string.Format(format, _bmy4XY.AccelData.ZInMs2)
                            + string.Format(format, _bmy4XY.AccelData.XInG)
                            + string.Format(format, _bmy4XY.AccelData.YInG)
                            + string.Format(format, _bmy4XY.AccelData.ZInG)
                            + string.Format(format, _bmy4XY.AccelData.XValue)
                            + string.Format(format, _bmy4XY.AccelData.YValue)
                            + string.Format(format, _bmy4XY.AccelData.ZValue));
                        }
                        else
                        {
                            _dataToBeLogged.Append(string.Format(format, string.Empty)
                            + string.Format(format, string.Empty)
                            + string.Format(format, string.Empty)
                            + string.Format(format, string.Empty)
                            + string.Format(format, string.Empty)
                            + string.Format(format, string.Empty)
                            + string.Format(format, string.Empty)
                            + string.Format(format, string.Empty)
                            + string.Format(format, string.Empty));
                        }
                    }
                }

                // Blank mag cells for the same three headers: six with an AKM and nine without,
                // matching what LogHeaderModeData_isMagDataAvailable writes for real data.
                if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoMagEn == true)
                {
                    if (_headerData == "80" || _headerData == "44" || _headerData == "40")
                    {
                        if (_bmy4XY.AKMConnected == true)
                        {
                            _dataToBeLogged.Append(string.Format(format, string.Empty)
                                + string.Format(format, string.Empty)
                                + string.Format(format, string.Empty)
                                + string.Format(format, string.Empty)
                                + string.Format(format, string.Empty)
                                + string.Format(format, string.Empty));
                        }
                        else
                        {
                            _dataToBeLogged.Append(string.Format(format, string.Empty)
                                + string.Format(format, string.Empty)
                                + string.Format(format, string.Empty)
                                + string.Format(format, string.Empty)
                                + string.Format(format, string.Empty)
                                + string.Format(format, string.Empty)
                                + string.Format(format, string.Empty)
                                + string.Format(format, string.Empty)
                                + string.Format(format, string.Empty));
                        }
                    }
                    else
                    {
                        LogHeaderModeData_isMagDataAvailable();
                    }
                }

                // Gyro adds six cells, XYZ in dps then raw XYZ, only for BMI260. The same three
                // headers give blanks.
                if ((_bmy4XY.CurrentSensorType == SensorType.BMI260) && (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoGyroEn == true))
                {
                    if (_headerData == "80" || _headerData == "44" || _headerData == "40")
                    {
                        _dataToBeLogged.Append(string.Format(format, string.Empty)
                            + string.Format(format, string.Empty)
                            + string.Format(format, string.Empty)
                            + string.Format(format, string.Empty)
                            + string.Format(format, string.Empty)
                            + string.Format(format, string.Empty));
                    }
                    else
                    {
                        // Whether gyro values or blanks are written depends on the flag on
                        // _objDataFrame; the 0x24 virtual-frame case in ExtractHeaderInformation
                        // clears it.
                        if (_objDataFrame.IsGyroDataAvailable == true)
                        {
                            _dataToBeLogged.Append(string.Format(format, _bmy4XY.GyroData.XDPS)
                            + string.Format(format, _bmy4XY.GyroData.YDPS)
                            + string.Format(format, _bmy4XY.GyroData.ZDPS)
                            + string.Format(format, _bmy4XY.GyroData.XValue)
                            + string.Format(format, _bmy4XY.GyroData.YValue)
                            + string.Format(format, _bmy4XY.GyroData.ZValue));
                        }
                        else
                        {
                            _dataToBeLogged.Append(string.Format(format, string.Empty)
                            + string.Format(format, string.Empty)
                            + string.Format(format, string.Empty)
                            + string.Format(format, string.Empty)
                            + string.Format(format, string.Empty)
                            + string.Format(format, string.Empty));
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Log headerless mode data
        /// </summary>
        private void LogHeaderLessModeData()
        {
            // Headerless mode has no frame header to test, so each sensor is judged by its raw
            // values: if any axis equals the listed value, all of that sensor's cells are blank.
            if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoHeaderEn == false)
            {
                if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoAccEn == true)
                {
                    // For example, X = 120, Y = -32768, Z = 40 gives nine blank cells, because
                    // only one axis needs to match.
                    if ((_bmy4XY.AccelData.XValue != -32768) && (_bmy4XY.AccelData.YValue != -32768) && (_bmy4XY.AccelData.ZValue != -32768))
                    {
                        _dataToBeLogged.Append(string.Format(format, _bmy4XY.AccelData.XInMs2)
                        + string.Format(format, _bmy4XY.AccelData.YInMs2)
                        + string.Format(format, _bmy4XY.AccelData.ZInMs2)
                        + string.Format(format, _bmy4XY.AccelData.XInG)
                        + string.Format(format, _bmy4XY.AccelData.YInG)
                        + string.Format(format, _bmy4XY.AccelData.ZInG)
                        + string.Format(format, _bmy4XY.AccelData.XValue)
                        + string.Format(format, _bmy4XY.AccelData.YValue)
                        + string.Format(format, _bmy4XY.AccelData.ZValue));
                    }
                    else
                    {
                        _dataToBeLogged.Append(string.Format(format, string.Empty)
                        + string.Format(format, string.Empty)
                        + string.Format(format, string.Empty)
                        + string.Format(format, string.Empty)
                        + string.Format(format, string.Empty)
                        + string.Format(format, string.Empty)
                        + string.Format(format, string.Empty)
                        + string.Format(format, string.Empty)
                        + string.Format(format, string.Empty));
                    }
                }

                // Mag cell counts match header mode: six with AKM and nine without.
                if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoMagEn == true)
                {
                    if (_bmy4XY.AKMConnected == true)
                    {
                        // Any AKM axis equal to -32768 blanks all six cells.
                        if ((_bmy4XY.AKMXValue != -32768) && (_bmy4XY.AKMYValue != -32768) && (_bmy4XY.AKMZValue != -32768))
                        {
                            _dataToBeLogged.Append(string.Format(format, _bmy4XY.AKMXValue)
                            + string.Format(format, _bmy4XY.AKMYValue)
                            + string.Format(format, _bmy4XY.AKMZValue)
                            + string.Format(format, _bmy4XY.AKMXµT)
                            + string.Format(format, _bmy4XY.AKMYµT)
                            + string.Format(format, _bmy4XY.AKMZµT));
                        }
                        else
                        {
                            _dataToBeLogged.Append(string.Format(format, string.Empty)
                                + string.Format(format, string.Empty)
                                + string.Format(format, string.Empty)
                                + string.Format(format, string.Empty)
                                + string.Format(format, string.Empty)
                                + string.Format(format, string.Empty));
                        }
                    }
                    else
                    {
                        // MagData compares each axis against its own value: -4096 for X and Y, and
                        // -16384 for Z. Any axis equal to its value blanks all nine cells.
                        if ((_bmy4XY.MagData.XValue != -4096) && (_bmy4XY.MagData.YValue != -4096) && (_bmy4XY.MagData.ZValue != -16384))
                        {
                            _dataToBeLogged.Append(string.Format(format, _bmy4XY.MagData.XValue)
                            + string.Format(format, _bmy4XY.MagData.YValue)
                            + string.Format(format, _bmy4XY.MagData.ZValue)
                            + string.Format(format, _bmy4XY.MagData.XLSBValue)
                            + string.Format(format, _bmy4XY.MagData.YLSBValue)
                            + string.Format(format, _bmy4XY.MagData.ZLSBValue)
                            + string.Format(format, _bmy4XY.MagData.XµTValue)
                            + string.Format(format, _bmy4XY.MagData.YµTValue)
                            + string.Format(format, _bmy4XY.MagData.ZµTValue));
                        }
                        else
                        {
                            _dataToBeLogged.Append(string.Format(format, string.Empty)
                                + string.Format(format, string.Empty)
                                + string.Format(format, string.Empty)
                                + string.Format(format, string.Empty)
                                + string.Format(format, string.Empty)
                                + string.Format(format, string.Empty)
                                + string.Format(format, string.Empty)
                                + string.Format(format, string.Empty)
                                + string.Format(format, string.Empty));
                        }
                    }

                }

                if ((_bmy4XY.CurrentSensorType == SensorType.BMI260) && (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoGyroEn == true))
                {
                    // Each axis is compared against the field _gyroMaxValue instead of a literal.
                    // Any axis equal to it blanks the six gyro cells.
                    if ((_bmy4XY.GyroData.XValue != _gyroMaxValue) && (_bmy4XY.GyroData.YValue != _gyroMaxValue) && (_bmy4XY.GyroData.ZValue != _gyroMaxValue))
                    {
                        _dataToBeLogged.Append(string.Format(format, _bmy4XY.GyroData.XDPS)
                        + string.Format(format, _bmy4XY.GyroData.YDPS)
                        + string.Format(format, _bmy4XY.GyroData.ZDPS)
                        + string.Format(format, _bmy4XY.GyroData.XValue)
                        + string.Format(format, _bmy4XY.GyroData.YValue)
                        + string.Format(format, _bmy4XY.GyroData.ZValue));
                    }
                    else
                    {
                        _dataToBeLogged.Append(string.Format(format, string.Empty)
                            + string.Format(format, string.Empty)
                            + string.Format(format, string.Empty)
                            + string.Format(format, string.Empty)
                            + string.Format(format, string.Empty)
                            + string.Format(format, string.Empty));
                    }
                }

            }
        }

        /// <summary>
        /// Extract Header Data
        /// </summary>
        /// <param name="headerData"></param>
        /// <param name="counter"></param>
        private void ExtractHeaderInformation(List<int> headerData, int counter)
        {
            // Offset from the header byte to the byte passed to AssignDataType in the 0xA0
            // virtual-frame case.
            byte NonCompensatedData = 1;

            // Only the top two bits choose the frame kind. For example, 0x48 & 0xC0 = 0x40 gives a
            // control frame, 0x84 & 0xC0 = 0x80 a data frame, 0xC4 & 0xC0 = 0xC0 a virtual frame,
            // and 0x0C & 0xC0 = 0x00 a reserved frame.
            if ((headerData[counter] & 0xC0) == 0x40)
            {
                _isControlFrame = true;
                _virtualFrame = false;

                // The whole header value, not just the masked bits, is passed on.
                _objControlFrame.AssignControlType(headerData[counter]);
            }
            else if ((headerData[counter] & 0xC0) == 0xc0)
            {
                // For other sensor types, and for register values not matched below, a 0xC0 header
                // leaves every flag as it was.
                if (_bmy4XY.CurrentSensorType == SensorType.BMI260)
                {
                    if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[0x00] == 0xA0)
                    {
                        _isControlFrame = false;
                        _virtualFrame = true;
                        // The data type comes from the byte after the header, so counter + 1 must
                        // be a valid index in headerData.
                        _objDataFrame.AssignDataType(headerData[counter + NonCompensatedData]);
                    }
                    else if (((_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[0x00] == 0x24) && (_bmy4XY.BMI270ContextImage))
                    || ((_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[0x00] == 0x24) && (_bmy4XY.HearableContext)))
                    {
                        // This case marks no sensor data as present, so LogHeaderModeData writes
                        // blank accel, mag and gyro cells for the frame.
                        _isControlFrame = false;
                        _virtualFrame = true;
                        _objDataFrame.IsMagDataAvailable = false;
                        _objDataFrame.IsGyroDataAvailable = false;
                        _objDataFrame.IsAccelDataAvailable = false;
                    }
                }
            }
            else if ((headerData[counter] & 0xC0) == 0x80)
            {
                _isControlFrame = false;
                _virtualFrame = false;

                // For a data frame, the header value itself carries the data type.
                _objDataFrame.AssignDataType(headerData[counter]);
            }
            else
            {
                // Only this branch sets _isReservedFrame, and no branch here clears it, so it
                // stays true through later calls to this method.
                _isReservedFrame = true;
            }
        }

        /// <summary>
        /// Form closing event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FIFOView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The menu check mark is cleared whether the form is hidden or really closed.
            _bmy4XY.FIFOViewMenuItemCheckState = false;
            // Unless CloseForm is set, closing is cancelled and the window is only hidden, so the
            // same instance and its bindings remain and can be shown again.
            if (CloseForm == false)
            {
                e.Cancel = true;
                Hide();
            }
            else
            {
                // On a real close, the control bindings are removed.
                ClearDataBinding();
            }
        }

        /// <summary>
        /// Resize the Screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FIFOView_Resize(object sender, EventArgs e)
        {
            // Every resize sets the form back to 1110 × 612, so the window keeps a fixed size.
            Size = new Size(1110, 612);
        }

        /// <summary>
        /// To clear the data biding
        /// </summary>
        private void ClearDataBinding()
        {
            // Removes the bindings of each FIFO control listed here, so they stop following their
            // data sources once the form has closed.
            this.chkFIFOAccelEnable.DataBindings.Clear();
            this.chkFIFOMagEnable.DataBindings.Clear();
            this.chkFIFOStopFull.DataBindings.Clear();
            this.chkFIFOTimeEbale.DataBindings.Clear();
            this.chkFIFOFrameHeaderEnable.DataBindings.Clear();
            this.chkFIFOTag1Int.DataBindings.Clear();
            this.chkFIFOTag2Int.DataBindings.Clear();
            this.chkFifoIntWatermark1.DataBindings.Clear();
            this.chkFifoIntWatermark2.DataBindings.Clear();
            this.chkFIFOFullInt1.DataBindings.Clear();
            this.checkBoxFIFOFullInt2.DataBindings.Clear();
            this.numFIFOWatermark.DataBindings.Clear();
            this.txtFIFOFrameCounter.DataBindings.Clear();
            this.numFIFODownSampling.DataBindings.Clear();
            this.cmbAccelFilteredFIFO.DataBindings.Clear();
        }

        /// <summary>
        /// Fifo Streaming the data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnFifoStreaming_Click(object sender, EventArgs e)
        {
            // In I2C standard mode the ODR has to stay below 800Hz for streaming
            if ((((Asic)_bmy4XY.SensorObject.ObjBmiAsic).SelectedSensorInterface == ESensorInterface.I2C) &&
                ((((CInterfaceSelection.I2CSPEED == EI2CSpeed.StandardMode) && (_bmy4XY.CurrentSensorType == SensorType.BMI260) &&
                ((_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.AccelODR >= 0x0B) || (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.GyroODR >= 0x0B))))))
            {
                // This check runs first. On I2C in standard mode, a BMI260 with accel or gyro ODR
                // code 0x0B or higher is refused. For example, AccelODR 0x0B is refused here,
                // while in another I2C speed it passes the next check, since 0x0B > 0x0B is false.
                MessageBox.Show("Set the accelerometer and Gyroscope ODR less than 800Hz to stream the FIFO data in I2C(Standard mode) interface", "Development Desktop", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            else if ((((Asic)_bmy4XY.SensorObject.ObjBmiAsic).SelectedSensorInterface == ESensorInterface.I2C) &&
                    (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.AccelODR > 0x0B || _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.GyroODR > 0x0B))
            {
                // On I2C at any speed and with any sensor type, ODR codes above 0x0B are refused.
                // Other interfaces skip both checks.
                MessageBox.Show("Set the accelerometer and Gyroscope ODR less than 1600Hz to stream the FIFO data in I2C interface", "Development Desktop", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // start is true while idle. This branch begins streaming and sets start to false,
                // so the next click takes the stop branch.
                if (start == true)
                {
                    CheckSensorStatus();//check for CMD_STS_Error

                    Cursor = Cursors.WaitCursor;

                    start = false;
                    btnFifoStreaming.Text = "Stop FIFO Streaming";
                    _bmy4XY.ResetPlotter = true;

                    // Row and frame counters restart for the new log.
                    _rowCounter = 2;
                    _frameNumber = 1;

                    // When an interrupt view exists, its hardware-interrupt clearing is turned off
                    // and the UI thread waits 200 ms. Join on the current thread returns only
                    // after the timeout.
                    if (_bmy4XY._interruptView != null)
                    {
                        _bmy4XY.InterruptViewClearHWInterrupts = false;
                        Thread.CurrentThread.Join(200);
                    }

                    // BMI260 only: 0xB0 is written to register 0x7E, then the code waits another
                    // 200 ms before the FIFO settings are applied. The stop branch writes the same
                    // pair.
                    if (_bmy4XY.CurrentSensorType == SensorType.BMI260)
                    {
                        ((Asic)_bmy4XY.SensorObject.ObjBmiAsic).Write(0x7E, 0xB0);
                        Thread.CurrentThread.Join(200);
                    }

                    // The settings are applied before initialization, and the mag trim values are
                    // reset, before the processing thread and the datalog are set up.
                    FIFOStreamingSettings();
                    FIFOStreamingInitialization();

                    _bmy4XY.MagData.Inittrimvariables();

                    _bmy4XY.DisableResetSettingsControls(false);

                    // The thread is created only when the field is null, and nothing here sets the
                    // field back to null. Later starts and single reads therefore reuse the same
                    // thread object rather than starting a second one.
                    if (_dataProcessingThread == null)
                    {
                        _dataProcessingThread = new Thread(FIFODataProcessing);
                        _dataProcessingThread.Start();
                    }

                    // The datalog is prepared before IsFIFOReadEnable and FIFOStreaming are
                    // raised.
                    PrepareDatalog();

                    IsFIFOReadEnable = true;
                    FIFOStreaming = true;
                    _bmy4XY.ObtainSamplingTime();

                    // Controls, the interrupt panel, the sensor-interface menu item and the
                    // interrupt view controls are disabled while streaming; the stop branch
                    // enables them again.
                    ControlsEnableAndDisable(false);
                    panFIFOInterrupts.Enabled = false;

                    _bmy4XY.Host.DisableSensorInterfaceMenuItem(false);
                    _bmy4XY.InterruptViewControlsEnable(false);

                    Cursor = Cursors.Default;
                }
                else
                {
                    // Stop order: halt the FIFO streaming on the protocol, wait 100 ms, then empty
                    // the decoder buffer, so frames that arrived during the wait are discarded.
                    Protocol.Set.StartStopStreaming(EStreamingFeature.Fifo, ESamples.None);
                    Thread.CurrentThread.Join(100);

                    Protocol.ProtocolDecoder.StreamingData.M_ClearBuffer();

                    // Streaming conditions are reset before the register write and before the
                    // flags are lowered.
                    ResetFIFOStreamingConditions();
                    ((Asic)_bmy4XY.SensorObject.ObjBmiAsic).Write(0x7E, 0xB0);// To reset the streaming after click on the fifo streaming

                    // Clearing FIFOStreaming sends later logging through the single-read path.
                    // count is also reset and the datalog is closed.
                    IsFIFOReadEnable = false;
                    FIFOStreaming = false;
                    count = 0;
                    EndDatalog();
                    btnFifoStreaming.Text = "Start FIFO Streaming";
                    _bmy4XY.ResetPlotter = false;

                    ControlsEnableAndDisable(true);

                    // The interrupt panel is enabled again only when interrupt streaming is off.
                    if (_bmy4XY.InterruptStreamingEnabled == true)
                    {
                        panFIFOInterrupts.Enabled = false;
                    }
                    else
                    {
                        panFIFOInterrupts.Enabled = true;
                    }

                    // While logging is enabled, the file save button stays disabled.
                    if (LogEnabled == true)
                    {
                        EnableFIFORelatedButtons(btnFileSaveDialog, false);
                    }
                    else
                    {
                        EnableFIFORelatedButtons(btnFileSaveDialog, true);
                    }

                    _bmy4XY.DisableResetSettingsControls(true);

                    _bmy4XY.Host.DisableSensorInterfaceMenuItem(true);
                    _bmy4XY.InterruptViewControlsEnable(true);

                    // Set last, which returns the button to its start role.
                    start = true;
                }
            }
        }

        /// <summary>
        /// Fifo Raw data read
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnFIFORead_Click(object sender, EventArgs e)
        {
            // The read button is disabled before the read, and nothing in this handler enables it
            // again.
            Cursor = Cursors.WaitCursor;
            FIFOReadButtonStatus(false);
            CheckSensorStatus();//check for CMD_STS_Error

            // Initialization runs first. Then any data left in the decoder buffer is dropped, and
            // the code waits 100 ms before requesting the read.
            FifoInitialization();

            //clear the stream buffer to read new data
            if (Protocol.ProtocolDecoder.StreamingData.M_GetBufferCountForDisp() != 0)
            {
                Protocol.ProtocolDecoder.StreamingData.M_ClearBuffer();
            }

            Thread.Sleep(100);
            //Read all the FIFO data in this read
            FIFOSingleReadSettings(_maxFIFOSingleRead, 8);

            // PrepareDatalog runs before the processing thread is checked and before
            // IsFIFOReadEnable is set, in the same order as the streaming start.
            PrepareDatalog();

            if (_dataProcessingThread == null)
            {
                _dataProcessingThread = new Thread(FIFODataProcessing);
                _dataProcessingThread.Start();
            }

            // FIFOStreaming is left unchanged, so with streaming stopped, FIFODataLog logs these
            // frames through LogSingleReadFIFOData.
            IsFIFOReadEnable = true;
            Cursor = Cursors.Default;
        }
    }
}
