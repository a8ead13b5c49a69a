/*
 * Turns streamed FIFO bytes from the sensor into hex grid cells, per-sensor string lists and
 * plotter updates. A polling loop pulls samples from the protocol decoder's display buffer and
 * routes each one to one of two reassemblers. Each reassembler collects payload bytes in a shared
 * list and passes the finished list to FIFODataReceived. The grid fillers walk such a list one
 * block at a time, following the enabled sensors, and write each byte as two hex digits into the
 * current FIFODataGrid row and a per-sensor list. _rowCounter and _frameNumber carry over between
 * calls.
 */
using BMy42.Properties;
using BSTAsics;
using BSTCommunication;
using BSTProtocol;
using BSTUtil;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using static BMy42.BMy42;

namespace BMy42
{
    public partial class FIFOView : Form
    {
        /// <summary>
        /// This function used to send FIFO to grid in case of header mode of BMI263.
        /// </summary>
        /// <param name="counter"></param>
        /// <param name="data"></param>
        private void SendVirtualFrameDataOfBMI263(ref int counter, List<int> data)
        {
            // Consumes the byte at counter into cell 2 before any sensor block is read, so every
            // block below starts one byte later; when a mag block follows, its first byte goes
            // into that same cell 2.
            FIFODataGrid.Rows[_rowCounter].Cells[2].Value = String.Format("{0:X2}", data[counter++]);
            // Each block keeps a fixed size whether or not it fits. A short buffer skips the whole
            // block, so counter stays on the frame layout, and the caller receives the advanced
            // position through the ref parameter.
            if (_objDataFrame.IsMagDataAvailable)
            {

                // With AKM connected only the first 6 of the 8 mag bytes are shown, in cells 2 to 7;
                // otherwise all 8 are shown, filling cells 2 to 9.
                if (_bmy4XY.AKMConnected)
                {
                    // Requires more than six bytes remaining. Only the six displayed bytes are
                    // indexed; the last two of the eight are stepped over without being read.
                    if ((counter + 6) < data.Count)
                    {
                        FIFODataGrid.Rows[_rowCounter].Cells[2].Value = String.Format("{0:X2}", data[counter++]);
                        // Each displayed byte is also appended as text to _fifoMagData, so the
                        // list and the grid receive the same six strings in the same order.
                        _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[2].Value.ToString());
                        FIFODataGrid.Rows[_rowCounter].Cells[3].Value = String.Format("{0:X2}", data[counter++]);
                        _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[3].Value.ToString());
                        FIFODataGrid.Rows[_rowCounter].Cells[4].Value = String.Format("{0:X2}", data[counter++]);
                        _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[4].Value.ToString());
                        FIFODataGrid.Rows[_rowCounter].Cells[5].Value = String.Format("{0:X2}", data[counter++]);
                        _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[5].Value.ToString());
                        FIFODataGrid.Rows[_rowCounter].Cells[6].Value = String.Format("{0:X2}", data[counter++]);
                        _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[6].Value.ToString());
                        FIFODataGrid.Rows[_rowCounter].Cells[7].Value = String.Format("{0:X2}", data[counter++]);
                        _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[7].Value.ToString());
                        // Steps over the two undisplayed mag bytes, so the AKM case consumes eight
                        // bytes, the same as the other branch.
                        counter = counter + 2;
                    }
                    else
                        counter = counter + 8;
                }
                else
                {
                    // Without AKM all eight bytes are read. For example, with counter at 1 and 20
                    // bytes in data, 9 < 20 passes, bytes 1 to 8 fill cells 2 to 9, and counter
                    // ends at 9.
                    if ((counter + 8) < data.Count)
                    {
                        FIFODataGrid.Rows[_rowCounter].Cells[2].Value = String.Format("{0:X2}", data[counter++]);
                        _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[2].Value.ToString());
                        FIFODataGrid.Rows[_rowCounter].Cells[3].Value = String.Format("{0:X2}", data[counter++]);
                        _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[3].Value.ToString());
                        FIFODataGrid.Rows[_rowCounter].Cells[4].Value = String.Format("{0:X2}", data[counter++]);
                        _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[4].Value.ToString());
                        FIFODataGrid.Rows[_rowCounter].Cells[5].Value = String.Format("{0:X2}", data[counter++]);
                        _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[5].Value.ToString());
                        FIFODataGrid.Rows[_rowCounter].Cells[6].Value = String.Format("{0:X2}", data[counter++]);
                        _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[6].Value.ToString());
                        FIFODataGrid.Rows[_rowCounter].Cells[7].Value = String.Format("{0:X2}", data[counter++]);
                        _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[7].Value.ToString());
                        FIFODataGrid.Rows[_rowCounter].Cells[8].Value = String.Format("{0:X2}", data[counter++]);
                        _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[8].Value.ToString());
                        FIFODataGrid.Rows[_rowCounter].Cells[9].Value = String.Format("{0:X2}", data[counter++]);
                        _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[9].Value.ToString());
                    }
                    else
                        counter = counter + 8;
                }

            }
            if (_objDataFrame.IsGyroDataAvailable)
            {
                // Gyro needs more than six bytes left and always advances counter by six, whether
                // or not it writes anything, because the block is copied out rather than read
                // through counter++.
                if ((counter + 6) < data.Count)
                {
                    int[] streamingData = new int[6];
                    Array.Copy(data.ToArray(), counter, streamingData, 0, 6);
                    int iPos = 0;
                    // Bytes are little-endian: 0x34 then 0x12 gives 0x1234. The short cast makes
                    // 0x00 then 0xFF read as -256 instead of 65280.
                    short x = (short)(((ushort)streamingData[iPos + 1] << 8) | streamingData[iPos]);
                    short y = (short)(((ushort)streamingData[iPos + 3] << 8) | streamingData[iPos + 2]);
                    short z = (short)(((ushort)streamingData[iPos + 5] << 8) | streamingData[iPos + 4]);
                    // Cross-axis correction subtracts part of z from x, scaled by the
                    // sign-extended cross-sense value over 512, with integer division truncating
                    // toward zero. With cross sense 5, z 1024 and x 300, iZ is 10 and x becomes
                    // 290, shown as 22 then 01. With cross sense -3 and z 100, -300 / 512 is 0, so
                    // x is unchanged.
                    int iZ = (_bmy4XY.SignExtendedGyroCrossSenseValue * z) / 512;
                    x = (short)(x - iZ);
                    // Each axis is written low byte first, matching the FIFO byte order. Only x
                    // can differ from the received bytes, because y and z are split back exactly
                    // as they were assembled.
                    FIFODataGrid.Rows[_rowCounter].Cells[11].Value = String.Format("{0:X2}", (byte)x);
                    _fifoGyroData.Add(FIFODataGrid.Rows[_rowCounter].Cells[11].Value.ToString());
                    FIFODataGrid.Rows[_rowCounter].Cells[12].Value = String.Format("{0:X2}", (byte)(x >> 8));
                    _fifoGyroData.Add(FIFODataGrid.Rows[_rowCounter].Cells[12].Value.ToString());
                    FIFODataGrid.Rows[_rowCounter].Cells[13].Value = String.Format("{0:X2}", (byte)y);
                    _fifoGyroData.Add(FIFODataGrid.Rows[_rowCounter].Cells[13].Value.ToString());
                    FIFODataGrid.Rows[_rowCounter].Cells[14].Value = String.Format("{0:X2}", (byte)(y >> 8));
                    _fifoGyroData.Add(FIFODataGrid.Rows[_rowCounter].Cells[14].Value.ToString());
                    FIFODataGrid.Rows[_rowCounter].Cells[15].Value = String.Format("{0:X2}", (byte)z);
                    _fifoGyroData.Add(FIFODataGrid.Rows[_rowCounter].Cells[15].Value.ToString());
                    FIFODataGrid.Rows[_rowCounter].Cells[16].Value = String.Format("{0:X2}", (byte)(z >> 8));
                    _fifoGyroData.Add(FIFODataGrid.Rows[_rowCounter].Cells[16].Value.ToString());
                    counter = counter + 6;
                }
                else
                    counter = counter + 6;
            }
            if (_objDataFrame.IsAccelDataAvailable)
            {
                // Accelerometer bytes are shown as received, with no correction, in cells 17 to
                // 22; a short buffer skips all six.
                if ((counter + 6) < data.Count)
                {
                    FIFODataGrid.Rows[_rowCounter].Cells[17].Value = String.Format("{0:X2}", data[counter++]);
                    _fifoAccelData.Add(FIFODataGrid.Rows[_rowCounter].Cells[17].Value.ToString());
                    FIFODataGrid.Rows[_rowCounter].Cells[18].Value = String.Format("{0:X2}", data[counter++]);
                    _fifoAccelData.Add(FIFODataGrid.Rows[_rowCounter].Cells[18].Value.ToString());
                    FIFODataGrid.Rows[_rowCounter].Cells[19].Value = String.Format("{0:X2}", data[counter++]);
                    _fifoAccelData.Add(FIFODataGrid.Rows[_rowCounter].Cells[19].Value.ToString());
                    FIFODataGrid.Rows[_rowCounter].Cells[20].Value = String.Format("{0:X2}", data[counter++]);
                    _fifoAccelData.Add(FIFODataGrid.Rows[_rowCounter].Cells[20].Value.ToString());
                    FIFODataGrid.Rows[_rowCounter].Cells[21].Value = String.Format("{0:X2}", data[counter++]);
                    _fifoAccelData.Add(FIFODataGrid.Rows[_rowCounter].Cells[21].Value.ToString());
                    FIFODataGrid.Rows[_rowCounter].Cells[22].Value = String.Format("{0:X2}", data[counter++]);
                    _fifoAccelData.Add(FIFODataGrid.Rows[_rowCounter].Cells[22].Value.ToString());
                }
                else
                    counter = counter + 6;
            }
            // The last three bytes of the frame go to cells 23 to 25 and to
            // _fifoSensorTimeInVirtualFrame. This block is read regardless of the sensor flags, so
            // it closes every frame parsed here.
            if ((counter + 3) < data.Count)
            {
                FIFODataGrid.Rows[_rowCounter].Cells[23].Value = String.Format("{0:X2}", data[counter++]);
                _fifoSensorTimeInVirtualFrame.Add(FIFODataGrid.Rows[_rowCounter].Cells[23].Value.ToString());
                FIFODataGrid.Rows[_rowCounter].Cells[24].Value = String.Format("{0:X2}", data[counter++]);
                _fifoSensorTimeInVirtualFrame.Add(FIFODataGrid.Rows[_rowCounter].Cells[24].Value.ToString());
                FIFODataGrid.Rows[_rowCounter].Cells[25].Value = String.Format("{0:X2}", data[counter++]);
                _fifoSensorTimeInVirtualFrame.Add(FIFODataGrid.Rows[_rowCounter].Cells[25].Value.ToString());
            }
            else
            {
                // Skipping three keeps the caller's position consistent even when the sensor-time
                // bytes fall past the end of data.
                counter += 3;
            }
        }
        /// <summary>
        /// Applies the same x-from-z cross-sense correction as the header path, but writes the six
        /// result bytes into cells 8 to 13, the gyro columns used by
        /// SendFIFODataToDataGridnHeaderLessMode. data must hold at least six entries. Only those
        /// entries are read, and no position is advanced, so the caller must step its own index
        /// past the block.
        /// </summary>
        private void ApplyCorrectionToGyroData(int[] data)
        {
            int iPos = 0;
            short x = (short)(((ushort)data[iPos + 1] << 8) | data[iPos]);
            short y = (short)(((ushort)data[iPos + 3] << 8) | data[iPos + 2]);
            short z = (short)(((ushort)data[iPos + 5] << 8) | data[iPos + 4]);
            int iZ = (_bmy4XY.SignExtendedGyroCrossSenseValue * z) / 512;
            x = (short)(x - iZ);
            FIFODataGrid.Rows[_rowCounter].Cells[8].Value = String.Format("{0:X2}", (byte)x);
            _fifoGyroData.Add(FIFODataGrid.Rows[_rowCounter].Cells[8].Value.ToString());
            FIFODataGrid.Rows[_rowCounter].Cells[9].Value = String.Format("{0:X2}", (byte)(x >> 8));
            _fifoGyroData.Add(FIFODataGrid.Rows[_rowCounter].Cells[9].Value.ToString());
            FIFODataGrid.Rows[_rowCounter].Cells[10].Value = String.Format("{0:X2}", (byte)y);
            _fifoGyroData.Add(FIFODataGrid.Rows[_rowCounter].Cells[10].Value.ToString());
            FIFODataGrid.Rows[_rowCounter].Cells[11].Value = String.Format("{0:X2}", (byte)(y >> 8));
            _fifoGyroData.Add(FIFODataGrid.Rows[_rowCounter].Cells[11].Value.ToString());
            FIFODataGrid.Rows[_rowCounter].Cells[12].Value = String.Format("{0:X2}", (byte)z);
            _fifoGyroData.Add(FIFODataGrid.Rows[_rowCounter].Cells[12].Value.ToString());
            FIFODataGrid.Rows[_rowCounter].Cells[13].Value = String.Format("{0:X2}", (byte)(z >> 8));
            _fifoGyroData.Add(FIFODataGrid.Rows[_rowCounter].Cells[13].Value.ToString());
        }

        /// <summary>
        /// This Function  Send FIFO to grid in case of header less mode of BMI263 and checks for each data block. 
        /// If data block is in correct format with correct order is passed for grid population.
        /// </summary>
        /// <param name="data"></param>
        private void SendFIFODataToGridHeaderLessModeBMI263(List<int> data)
        {

            // Any exception ends parsing of this buffer and only its message reaches the trace
            // log, such as indexing a grid row past the last one. Frames already written stay in
            // the grid.
            try
            {
                int iStartPositions = 0; ;
                // Over SPI, the first byte of the buffer is skipped and parsing starts at index 1;
                // other interfaces start at 0.
                if (((Asic)_bmy4XY.SensorObject.ObjBmiAsic).SelectedSensorInterface == ESensorInterface.SPI)
                    iStartPositions = 1;
                int indExtractionCounter = iStartPositions;
                while (indExtractionCounter < data.Count)
                {
                    // frameStart lets the end of the pass detect that no block consumed a byte.
                    int frameStart = indExtractionCounter;
                    // The frame number is written before parsing and removed again if the pass
                    // turns out to be empty.
                    FIFODataGrid.Rows[_rowCounter].Cells[0].Value = _frameNumber;
                    if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoMagEn)
                    {
                        if (_bmy4XY.AKMConnected)
                        {
                            // Both mag branches need more than eight bytes left and consume eight.
                            // With AKM, only the first six are shown, in cells 2 to 7.
                            if ((indExtractionCounter + 8) < data.Count)
                            {

                                FIFODataGrid.Rows[_rowCounter].Cells[2].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                                _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[2].Value.ToString());
                                FIFODataGrid.Rows[_rowCounter].Cells[3].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                                _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[3].Value.ToString());
                                FIFODataGrid.Rows[_rowCounter].Cells[4].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                                _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[4].Value.ToString());
                                FIFODataGrid.Rows[_rowCounter].Cells[5].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                                _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[5].Value.ToString());
                                FIFODataGrid.Rows[_rowCounter].Cells[6].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                                _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[6].Value.ToString());
                                FIFODataGrid.Rows[_rowCounter].Cells[7].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                                _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[7].Value.ToString());

                                // These two steps pass over the last two AKM mag bytes without
                                // displaying them, keeping the eight-byte block size.
                                indExtractionCounter++;
                                indExtractionCounter++;
                            }
                            else
                                indExtractionCounter += 8;
                        }
                        else
                        {
                            // Non-AKM mag fills cells 2 to 9 with all eight bytes; when eight do
                            // not fit, the index still moves by eight.
                            if ((indExtractionCounter + 8) < data.Count)
                            {
                                FIFODataGrid.Rows[_rowCounter].Cells[2].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                                _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[2].Value.ToString());
                                FIFODataGrid.Rows[_rowCounter].Cells[3].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                                _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[3].Value.ToString());
                                FIFODataGrid.Rows[_rowCounter].Cells[4].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                                _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[4].Value.ToString());
                                FIFODataGrid.Rows[_rowCounter].Cells[5].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                                _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[5].Value.ToString());
                                FIFODataGrid.Rows[_rowCounter].Cells[6].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                                _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[6].Value.ToString());
                                FIFODataGrid.Rows[_rowCounter].Cells[7].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                                _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[7].Value.ToString());
                                FIFODataGrid.Rows[_rowCounter].Cells[8].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                                _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[8].Value.ToString());
                                FIFODataGrid.Rows[_rowCounter].Cells[9].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                                _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[9].Value.ToString());
                            }
                            else
                            {
                                indExtractionCounter += 8;
                            }

                        }
                    }
                    // Gyro is parsed only when CurrentSensorType is BMI260 and gyro FIFO is
                    // enabled. For any other sensor type no gyro bytes are consumed, so the accel
                    // block starts right after mag.
                    if (_bmy4XY.CurrentSensorType == SensorType.BMI260)
                    {
                        if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoGyroEn)
                        {
                            // Worked case over SPI with mag off, gyro and accel on, and 25 bytes.
                            // Frame one reads gyro 1 to 6 and accel 7 to 12, so the index moves to
                            // 13. Frame two reads gyro 13 to 18, but 19 + 6 < 25 fails for accel,
                            // which is skipped to 25. The loop then ends.
                            if ((indExtractionCounter + 6) < data.Count)
                            {
                                int[] streamingData = new int[6];
                                Array.Copy(data.ToArray(), indExtractionCounter, streamingData, 0, 6);
                                int iPos = 0;
                                short x = (short)(((ushort)streamingData[iPos + 1] << 8) | streamingData[iPos]);
                                short y = (short)(((ushort)streamingData[iPos + 3] << 8) | streamingData[iPos + 2]);
                                short z = (short)(((ushort)streamingData[iPos + 5] << 8) | streamingData[iPos + 4]);
                                // Same correction as in SendVirtualFrameDataOfBMI263: only x is
                                // adjusted, and y and z pass through unchanged into cells 13 to
                                // 16.
                                int iZ = (_bmy4XY.SignExtendedGyroCrossSenseValue * z) / 512;
                                x = (short)(x - iZ);
                                FIFODataGrid.Rows[_rowCounter].Cells[11].Value = String.Format("{0:X2}", (byte)x);
                                _fifoGyroData.Add(FIFODataGrid.Rows[_rowCounter].Cells[11].Value.ToString());
                                FIFODataGrid.Rows[_rowCounter].Cells[12].Value = String.Format("{0:X2}", (byte)(x >> 8));
                                _fifoGyroData.Add(FIFODataGrid.Rows[_rowCounter].Cells[12].Value.ToString());
                                FIFODataGrid.Rows[_rowCounter].Cells[13].Value = String.Format("{0:X2}", (byte)y);
                                _fifoGyroData.Add(FIFODataGrid.Rows[_rowCounter].Cells[13].Value.ToString());
                                FIFODataGrid.Rows[_rowCounter].Cells[14].Value = String.Format("{0:X2}", (byte)(y >> 8));
                                _fifoGyroData.Add(FIFODataGrid.Rows[_rowCounter].Cells[14].Value.ToString());
                                FIFODataGrid.Rows[_rowCounter].Cells[15].Value = String.Format("{0:X2}", (byte)z);
                                _fifoGyroData.Add(FIFODataGrid.Rows[_rowCounter].Cells[15].Value.ToString());
                                FIFODataGrid.Rows[_rowCounter].Cells[16].Value = String.Format("{0:X2}", (byte)(z >> 8));
                                _fifoGyroData.Add(FIFODataGrid.Rows[_rowCounter].Cells[16].Value.ToString());
                                // The index moves by six on both paths, since the block was read
                                // from a copy rather than by index.
                                indExtractionCounter += 6;
                            }
                            else
                                indExtractionCounter += 6;
                        }
                    }
                    // Accel bytes go unmodified into cells 17 to 22 and _fifoAccelData; if fewer
                    // than seven bytes remain, the block is skipped whole.
                    if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoAccEn)
                    {
                        if ((indExtractionCounter + 6) < data.Count)
                        {
                            FIFODataGrid.Rows[_rowCounter].Cells[17].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                            _fifoAccelData.Add(FIFODataGrid.Rows[_rowCounter].Cells[17].Value.ToString());
                            FIFODataGrid.Rows[_rowCounter].Cells[18].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                            _fifoAccelData.Add(FIFODataGrid.Rows[_rowCounter].Cells[18].Value.ToString());
                            FIFODataGrid.Rows[_rowCounter].Cells[19].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                            _fifoAccelData.Add(FIFODataGrid.Rows[_rowCounter].Cells[19].Value.ToString());
                            FIFODataGrid.Rows[_rowCounter].Cells[20].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                            _fifoAccelData.Add(FIFODataGrid.Rows[_rowCounter].Cells[20].Value.ToString());
                            FIFODataGrid.Rows[_rowCounter].Cells[21].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                            _fifoAccelData.Add(FIFODataGrid.Rows[_rowCounter].Cells[21].Value.ToString());
                            FIFODataGrid.Rows[_rowCounter].Cells[22].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                            _fifoAccelData.Add(FIFODataGrid.Rows[_rowCounter].Cells[22].Value.ToString());
                        }
                        else
                        {
                            indExtractionCounter += 6;
                        }
                    }
                    // No enabled block consumed a byte: the rest holds no frame.
                    if (indExtractionCounter == frameStart)
                    {
                        // Without this break, a pass in which every block is disabled would never
                        // move the index and the loop would not end. The frame number written at
                        // the top of the pass is taken back out of the row.
                        FIFODataGrid.Rows[_rowCounter].Cells[0].Value = null;
                        break;
                    }
                    // A frame is logged and both counters advance even when a short buffer made a
                    // block skip, so the last row may hold fewer filled cells.
                    FIFODataLog();
                    _frameNumber++;
                    _rowCounter++;
                }

            }
            catch (Exception exception)
            {
                // The message is written only when the trace switch allows info level; nothing is
                // rethrown to the caller.
                BSTTraceLog.WriteLineIf(BSTTraceLog.Sm_TraceLevelSwitch.TraceInfo, "Error in FIFO data parsing" + exception.Message);
            }
        }

        /// <summary>
        /// This function sends FIFO data to grid in case of header less mode.
        /// </summary>
        /// <param name="data"></param>
        private void SendFIFODataToDataGridnHeaderLessMode(List<int> data)
        {
            try
            {
                // Same walk as the BMI263 headerless parser but with a narrower column layout: mag
                // in cells 1 to 6, gyro in 8 to 13 through ApplyCorrectionToGyroData, and accel in
                // 14 to 19. Over SPI the first byte is again skipped.
                int iStartPositions = 0; ;
                if (((Asic)_bmy4XY.SensorObject.ObjBmiAsic).SelectedSensorInterface == ESensorInterface.SPI)
                    iStartPositions = 1;
                int indExtractionCounter = iStartPositions;
                while (indExtractionCounter < data.Count)
                {
                    int frameStart = indExtractionCounter;
                    FIFODataGrid.Rows[_rowCounter].Cells[0].Value = _frameNumber;
                    if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoMagEn)
                    {
                        // Mag always takes eight bytes here, six shown and two stepped over, with
                        // no AKM distinction.
                        if ((indExtractionCounter + 8) < data.Count)
                        {
                            FIFODataGrid.Rows[_rowCounter].Cells[1].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                            _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[1].Value.ToString());
                            FIFODataGrid.Rows[_rowCounter].Cells[2].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                            _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[2].Value.ToString());
                            FIFODataGrid.Rows[_rowCounter].Cells[3].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                            _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[3].Value.ToString());
                            FIFODataGrid.Rows[_rowCounter].Cells[4].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                            _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[4].Value.ToString());
                            FIFODataGrid.Rows[_rowCounter].Cells[5].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                            _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[5].Value.ToString());
                            FIFODataGrid.Rows[_rowCounter].Cells[6].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                            _fifoMagData.Add(FIFODataGrid.Rows[_rowCounter].Cells[6].Value.ToString());
                            indExtractionCounter++;
                            indExtractionCounter++;
                        }
                        else
                            indExtractionCounter += 8;

                    }
                    if (_bmy4XY.CurrentSensorType == SensorType.BMI260)
                    {
                        if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoGyroEn)
                        {
                            if ((indExtractionCounter + 6) < data.Count)
                            {
                                int[] streamingData = new int[6];
                                Array.Copy(data.ToArray(), indExtractionCounter, streamingData, 0, 6);
                                // The corrected bytes land in cells 8 to 13 of the current row.
                                // The index is advanced here, because the helper does not move it.
                                ApplyCorrectionToGyroData(streamingData);
                                indExtractionCounter += 6;
                            }
                            else
                                indExtractionCounter += 6;

                        }
                    }
                    // Accel is shown unmodified in cells 14 to 19; a short buffer still skips six
                    // bytes to keep alignment.
                    if (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoAccEn)
                    {
                        if ((indExtractionCounter + 6) < data.Count)
                        {
                            FIFODataGrid.Rows[_rowCounter].Cells[14].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                            _fifoAccelData.Add(FIFODataGrid.Rows[_rowCounter].Cells[14].Value.ToString());
                            FIFODataGrid.Rows[_rowCounter].Cells[15].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                            _fifoAccelData.Add(FIFODataGrid.Rows[_rowCounter].Cells[15].Value.ToString());
                            FIFODataGrid.Rows[_rowCounter].Cells[16].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                            _fifoAccelData.Add(FIFODataGrid.Rows[_rowCounter].Cells[16].Value.ToString());
                            FIFODataGrid.Rows[_rowCounter].Cells[17].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                            _fifoAccelData.Add(FIFODataGrid.Rows[_rowCounter].Cells[17].Value.ToString());
                            FIFODataGrid.Rows[_rowCounter].Cells[18].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                            _fifoAccelData.Add(FIFODataGrid.Rows[_rowCounter].Cells[18].Value.ToString());
                            FIFODataGrid.Rows[_rowCounter].Cells[19].Value = String.Format("{0:X2}", data[indExtractionCounter++]);
                            _fifoAccelData.Add(FIFODataGrid.Rows[_rowCounter].Cells[19].Value.ToString());
                        }
                        else
                        {
                            indExtractionCounter += 6;
                        }
                    }
                    if (indExtractionCounter == frameStart)
                    {
                        // Same stop rule as the BMI263 parser: a pass that consumed nothing clears
                        // the frame number and ends the loop.
                        FIFODataGrid.Rows[_rowCounter].Cells[0].Value = null;
                        break;
                    }
                    FIFODataLog();
                    _frameNumber++;
                    _rowCounter++;
                }

            }
            catch (Exception exception)
            {
                // Logged at info level; frames already added before the failure stay in the grid.
                BSTTraceLog.WriteLineIf(BSTTraceLog.Sm_TraceLevelSwitch.TraceInfo, "Error in FIFO data parsing" + exception.Message);
            }
        }

        /// <summary>
        /// This function will continuously checks if new FIFO data available. If available sends to grid and plot.
        /// </summary>
        private void FIFODataProcessing()
        {
            // streamingData1 starts empty and is resized by ExtractFIFODataBasedOnPacketNumber
            // through its ref parameter. list, index and previousPacketNumber persist across
            // samples, so one multi-packet FIFO read can span several buffer batches.
            byte[] streamingData = null;
            int[] streamingData1 = new int[0];
            List<int> list = new List<int>();
            int previousPacketNumber = 0;
            int index = 0;
            // Clearing ThreadRunning elsewhere ends the loop after its current pass. The
            // one-millisecond sleep keeps it from spinning while reading is disabled or the buffer
            // is empty.
            ThreadRunning = true;
            while (ThreadRunning)
            {
                Thread.Sleep(1);
                if (IsFIFOReadEnable)
                {
                    // count is a field, not a local. The batch size is read once, and exactly that
                    // many samples are taken.
                    count = Protocol.ProtocolDecoder.StreamingData.M_GetBufferCountForDisp();
                    if (count > 0)
                    {
                        while (count != 0)
                        {
                            // A null sample still counts toward the batch, so the inner loop
                            // always ends after count reads.
                            streamingData = Protocol.ProtocolDecoder.StreamingData.M_ReadOneSampleForDisplay();
                            if (streamingData != null)
                            {
                                // Byte 4 selects the reassembly path: 0x8a goes to the
                                // packet-numbered reassembler, and any other value goes to the
                                // single-read one.
                                if (streamingData[4] == 0x8a)
                                {

                                    ExtractFIFODataBasedOnPacketNumber(streamingData, ref index, ref streamingData1, list, previousPacketNumber);
                                    // Clearing the array does not touch the list, because AddRange
                                    // copied the int values; the array is resized again for the
                                    // next packet.
                                    Array.Clear(streamingData1, 0, streamingData1.Length);
                                    // The packet number is stored after the call, so the next
                                    // sample carrying the same number is treated as a repeat.
                                    previousPacketNumber = streamingData[2];
                                }
                                else
                                {
                                    ExtractFIFOSingleReadResponse(streamingData, list);
                                }
                            }
                            count--;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// This function sends accelerometer data to plotter.
        /// </summary>
        private void PlotAccelFIFOData()
        {
            // Accel values are plotted only if at least one axis is non-zero and no axis equals
            // -32768, the minimum of a 16-bit short. Unit 1 plots the raw values, 2 the InG set
            // and 3 the InMs2 set; any other unit plots nothing.
            if (((_bmy4XY.AccelData.XValue != 0) || (_bmy4XY.AccelData.YValue != 0) || (_bmy4XY.AccelData.ZValue != 0)) && ((_bmy4XY.AccelData.XValue != -32768) && (_bmy4XY.AccelData.YValue != -32768) && (_bmy4XY.AccelData.ZValue != -32768)))
            {
                if (_bmy4XY.AccelPlotter.SelectedAccelUnit == 1)
                {
                    _bmy4XY.AccelPlotter.addDataToChannel(_bmy4XY.AccelData.XValue, _bmy4XY.AccelData.YValue, _bmy4XY.AccelData.ZValue, 0, 0, null);
                }
                else if (_bmy4XY.AccelPlotter.SelectedAccelUnit == 2)
                {
                    _bmy4XY.AccelPlotter.addDataToChannel(_bmy4XY.AccelData.XInG, _bmy4XY.AccelData.YInG, _bmy4XY.AccelData.ZInG, 0, 0, null);
                }
                else if (_bmy4XY.AccelPlotter.SelectedAccelUnit == 3)
                {
                    _bmy4XY.AccelPlotter.addDataToChannel(_bmy4XY.AccelData.XInMs2, _bmy4XY.AccelData.YInMs2, _bmy4XY.AccelData.ZInMs2, 0, 0, null);
                }
            }
        }
        /// <summary>
        /// This function sends gyro data to plotter.
        /// </summary>
        private void PlotGyroFIFOData()
        {
            // Gyro values are plotted only if at least one axis is non-zero and no axis equals
            // _gyroMaxValue. When neither the LSB nor the degrees-per-second box is checked,
            // nothing is plotted.
            if (((_bmy4XY.GyroData.XValue != 0) || (_bmy4XY.GyroData.YValue != 0) || (_bmy4XY.GyroData.ZValue != 0)) && ((_bmy4XY.GyroData.XValue != _gyroMaxValue) && (_bmy4XY.GyroData.YValue != _gyroMaxValue) && (_bmy4XY.GyroData.ZValue != _gyroMaxValue)))
            {
                if (_bmy4XY.GyroPlotter.GyroLSB.Checked)
                {
                    _bmy4XY.GyroPlotter.addDataToChannel(_bmy4XY.GyroData.XValue, _bmy4XY.GyroData.YValue, _bmy4XY.GyroData.ZValue, 0, 0);
                }
                else if (_bmy4XY.GyroPlotter.GyroDegPerSec.Checked)
                {
                    _bmy4XY.GyroPlotter.addDataToChannel(_bmy4XY.GyroData.XDPS, _bmy4XY.GyroData.YDPS, _bmy4XY.GyroData.ZDPS, 0, 0);
                }
            }
        }
        /// <summary>
        /// This funtion used to norrmalize gyro data using selected resolution.
        /// </summary>
        /// <param name="data"></param>
        private void AssignGyroFIFOData(byte[] data, byte position)
        {
            // Passes the bytes, the offset and the sign-extended cross-sense value to GyroData,
            // then plots whatever values GyroData holds after that call.
            _bmy4XY.GyroData.AssignGyroData(data, position, _bmy4XY.SignExtendedGyroCrossSenseValue, true);
            PlotGyroFIFOData();
        }
        /// <summary>
        /// This function used to exract all the fifo data from single Read packet if it is received based on packet number.
        /// </summary>
        /// <param name="streamingdata"></param>
        /// <param name="index"></param>
        /// <param name="data"></param>
        /// <param name="list"></param>
        /// <param name="previousPacketNumber"></param>
        private void ExtractFIFODataBasedOnPacketNumber(byte[] streamingdata, ref int index, ref int[] data, List<int> list, int previousPacketNumber)
        {
            // The payload length is byte 1 minus 12, starting at offset 10. For byte 1 equal to
            // 60, 48 bytes at offsets 10 to 57 are copied. Byte 1 must be at least 12, because a
            // negative length makes Array.Resize throw.
            Array.Resize(ref data, streamingdata[1] - 12);
            Array.Copy(streamingdata, 10, data, 0, streamingdata[1] - 12);
            // A packet number different from the previous one is new data and is appended; an
            // equal number is a repeat and replaces the chunk it sent before.
            if (previousPacketNumber != streamingdata[2])
            {
                list.AddRange(data);
                // A set top bit in the packet number means more packets follow, and index moves to
                // the end of the appended chunk. A clear top bit completes the read: the list is
                // delivered, and list and index are reset.
                if (streamingdata[2] >> 7 == 1)
                {
                    index = index + (streamingdata[1] - 12);
                }
                else
                {
                    FIFODataReceived(list);
                    index = 0;
                    list.Clear();
                }
            }
            else
            {
                // A repeat that arrives after the list was delivered and cleared is dropped.
                if (list.Count == 0)
                    return;
                // index moves back to where the repeated chunk began. For 0x81 that is 0.
                // Otherwise, with 48-byte chunks and index at 96, it becomes 48, bytes 48 to 95
                // are removed, and the new copy is appended in their place.
                if (streamingdata[2] == 0x81)
                    index = 0;
                else
                    index = (index - (streamingdata[1] - 12));
                list.RemoveRange(index, streamingdata[1] - 12);
                list.AddRange(data);
                if (streamingdata[2] >> 7 == 1)
                {
                    // After the replacement, a repeat is handled like a new packet: its top bit
                    // decides whether to continue or to deliver and reset.
                    index = index + (streamingdata[1] - 12);
                }
                else
                {
                    FIFODataReceived(list);
                    index = 0;
                    list.Clear();
                }
            }
        }
        /// <summary>
        /// This function used to exract fifo data from read response packets randomly splited ones
        /// </summary>
        /// <param name="streamingData"></param>
        /// <param name="list"></param>
        private void ExtractFIFOSingleReadResponse(byte[] streamingData, List<int> list)
        {
            // The payload length is byte 1 minus 7, starting at offset 5. With byte 1 equal to 58,
            // 51 bytes at offsets 5 to 55 are appended.
            int[] data = new int[0];
            Array.Resize(ref data, streamingData[1] - 7);
            Array.Copy(streamingData, 5, data, 0, streamingData[1] - 7);
            list.AddRange(data);
            // Packet number 1 starts a read and sets how many packets to expect, based on its
            // length byte; later packets leave _fifoResponsePackets as it was set.
            if (streamingData[2] == 1)
            {
                if (streamingData[1] == 58)
                    _fifoResponsePackets = 41;
                else
                    _fifoResponsePackets = 9;
            }
            // When the expected last packet arrives, the whole list is delivered. A thread joining
            // itself with a timeout cannot complete, so this call blocks for the full 1000 ms
            // before the list is cleared.
            if (streamingData[2] == _fifoResponsePackets)
            {
                FIFODataReceived(list);
                Thread.CurrentThread.Join(1000);
                list.Clear();
            }
            // The read button is re-enabled after every response packet, not only after the last
            // one.
            FIFOReadButtonStatus(true);
        }

        /// <summary>
        /// This function used to send MAG data to Plotter.
        /// </summary>
        private void PlotMagData()
        {
            // Mag values are plotted without the zero or minimum checks used for accel, gyro and
            // AKM. When neither LSB nor µT is checked, the XValue set is plotted.
            if (_bmy4XY.MagPlotter.MagLSB.Checked)
            {
                _bmy4XY.MagPlotter.addDataToChannel(_bmy4XY.MagData.XLSBValue, _bmy4XY.MagData.YLSBValue, _bmy4XY.MagData.ZLSBValue, 0);
            }
            else if (_bmy4XY.MagPlotter.MagµT.Checked)
            {
                _bmy4XY.MagPlotter.addDataToChannel(_bmy4XY.MagData.XµTValue, _bmy4XY.MagData.YµTValue, _bmy4XY.MagData.ZµTValue, 0);
            }
            else
            {
                _bmy4XY.MagPlotter.addDataToChannel(_bmy4XY.MagData.XValue, _bmy4XY.MagData.YValue, _bmy4XY.MagData.ZValue, 0);
            }
        }

        /// <summary>
        /// This function used to send AKM data to Plotter.
        /// </summary>
        private void PlotAKMData()
        {
            // AKM values are skipped while bResetMagPlotter is set, when all three axes are zero,
            // or when any axis equals -32768. With neither unit box checked, nothing is plotted.
            if ((_bmy4XY.AKMXValue != 0 || _bmy4XY.AKMYValue != 0 || _bmy4XY.AKMZValue != 0) && !_bmy4XY.MagPlotter.bResetMagPlotter && (_bmy4XY.AKMXValue != -32768 && _bmy4XY.AKMYValue != -32768 && _bmy4XY.AKMZValue != -32768))
            {
                if (_bmy4XY.MagPlotter.MagLSB.Checked)
                {
                    _bmy4XY.MagPlotter.addDataToChannel(_bmy4XY.AKMXValue, _bmy4XY.AKMYValue, _bmy4XY.AKMZValue, 0);
                }
                else if (_bmy4XY.MagPlotter.MagµT.Checked)
                {
                    _bmy4XY.MagPlotter.addDataToChannel(_bmy4XY.AKMXµT, _bmy4XY.AKMYµT, _bmy4XY.AKMZµT, 0);
                }
            }
        }
    }
}
