/*
 * Turns raw streaming packets from the board into sensor values and plotter updates for this view.
 * For a non-continuous packet, ExtractNonContinuousPacketdata strips the framing and reads a
 * trailing sensor bitmask. GetSensorData then turns that bitmask into sensor IDs, and
 * AddSensorData uses the IDs to lay out each sensor's starting offset in
 * _dataParser.StreamingDataList before sending each slot to the accel, mag, gyro or current
 * handler. SetSensorValidDataFlag runs after that and clears the valid flags of sensors missing
 * from the packet. Most offsets follow one rule: the sensor data starts one byte further on I2C,
 * and two bytes further for bmi263 on the other interface. ExtractHearableData is a separate path
 * that cuts four fixed 16-byte blocks out of the packet for head-orientation processing.
 */
using BaseMasterView;
using BSTAsics;
using BSTProtocol;
using BSTMVDLLInterface;
using BSTUserControlLib;
using BSTUtil;
using SensorSerializerManager;
using Syncfusion.Windows.Forms.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace BMy42
{
    public partial class BMy42 : BaseSensorView, IMVDLLPlugin
    {
        /// <summary>
        /// Cuts four 16-byte blocks out of the packet, in this order: head-orientation config,
        /// head-orientation quaternion, IMU quaternion and head-orientation data. It then passes
        /// the first three, plus one status byte, to ExtractHeadOrientationData. Packets shorter
        /// than the interface's minimum size are ignored, and in that case the stored lists keep
        /// their previous contents.
        /// </summary>
        private void ExtractHearableData(byte[] streamData)
        {
            // On I2C the blocks start at 6, 23, 40 and 57, with a stride of 17, so one byte is
            // left between blocks. On the other interface they start at 5, 21, 37 and 53, with a
            // stride of 16, so the blocks touch. The minimum sizes 75 and 72 cover the last block,
            // which ends at index 72 or 68.
            int _seekIndex = ((Asic)_objSensor.ObjBmiAsic).SelectedSensorInterface == BSTProtocol.ESensorInterface.I2C ? 6 : 5;
            int _bytesOffset = ((Asic)_objSensor.ObjBmiAsic).SelectedSensorInterface == BSTProtocol.ESensorInterface.I2C ? 17 : 16;
            int _hearableLocationSize = ((Asic)_objSensor.ObjBmiAsic).SelectedSensorInterface == BSTProtocol.ESensorInterface.I2C ? 75 : 72;
            if (streamData.Length >= _hearableLocationSize)
            {
                // The stored list is cleared and refilled, not appended to, so it always holds
                // only the latest packet's 16 bytes.
                byte[] _headOrientationConfig = streamData.Skip(_seekIndex).Take(16).ToArray(); // Extracting Head-Orientation __config Data from streaming data
                this._headOrientationConfigData?.Clear();
                this._headOrientationConfigData.AddRange(_headOrientationConfig.ToList());

                _seekIndex += _bytesOffset;
                byte[] _headOrientationQuad = streamData.Skip(_seekIndex).Take(16).ToArray(); // Extracting Head-Orientation __Quad Data from streaming data
                this._headOrientationQuadData?.Clear();
                this._headOrientationQuadData.AddRange(_headOrientationQuad.ToList());

                _seekIndex += _bytesOffset;
                byte[] _imuQuad = streamData.Skip(_seekIndex).Take(16).ToArray(); // Extracting IMU __Quad Data from streaming data
                this._imuQuadData?.Clear();
                this._imuQuadData.AddRange(_imuQuad.ToList());

                // The status is the ninth byte of this last block. That is streamData[65] on I2C
                // and streamData[61] otherwise. It stays 0 if the slice is shorter than 9 bytes.
                _seekIndex += _bytesOffset;
                byte[] _headOrientationData = streamData.Skip(_seekIndex).Take(16).ToArray(); // Extracting Head-Orientation __Data from streaming data
                byte _status = 0x00;
                if (_headOrientationData.Length >= 0x09)
                {
                    _status = _headOrientationData[8];
                }
                ExtractHeadOrientationData(this._headOrientationQuadData.ToArray(), this._headOrientationConfigData.ToArray(), this._imuQuadData.ToArray(), _status);  // Extracting Head-Orientation & IMU streaming data
            }
        }
        /// <summary>
        /// Copies the payload of a continuous packet into the shared _data buffer at index. The
        /// payload is the packet minus 5 leading and 2 trailing bytes. index is passed by ref but
        /// is not changed here, so the caller must advance it.
        /// </summary>
        private void ExtractContinuousPacketdata(byte[] streamingdata, ref int index, int sizeOfPacket)
        {
            Array.Copy(streamingdata, 5, _data, index, sizeOfPacket - 7);
        }
        /// <summary>
        /// Handles one self-contained packet. It takes the payload between the 5 header bytes and
        /// the 2 trailing bytes, decodes which sensors it holds, places their values, and then
        /// updates the valid-data flags.
        /// </summary>
        private void ExtractNonContinuousPacketdata(byte[] streamingdata, int sizeOfPacket)
        {
            int sensorStreamingDataSize = 0;
            sensorStreamingDataSize = sizeOfPacket - 7;
            byte[] _streamingPartialData = new byte[sensorStreamingDataSize];
            Array.Copy(streamingdata, 5, _streamingPartialData, 0, sensorStreamingDataSize);
            // The last two payload bytes form a big-endian 16-bit sensor bitmask. For example, the
            // bytes 0x00 0x05 give 5, which is bits 0 and 2, so sensors 1 and 3 are present.
            int _sensorIdentifier = (_streamingPartialData[_streamingPartialData.Length - 2] << 8) | _streamingPartialData[_streamingPartialData.Length - 1];
            // Offsets start at 0 because the payload was copied to a fresh array starting at its
            // first byte.
            GetSensorData(_sensorIdentifier, _streamingPartialData, 0);
            SetSensorValidDataFlag(_sensorIdentifier);
        }

        /// <summary>
        /// Clears the valid flags of sensors whose bits are not set in the bitmask, so stale values
        /// are not shown as current. Bit i maps to sensor ID i+1, and only as many bits as
        /// StreamingDataList has entries are read. Each flag is written only when it is currently
        /// true.
        /// </summary>
        private void SetSensorValidDataFlag(int sensorIdentifier)
        {
            List<int> _availableSensors = new List<int>();
            for (int index = 0; index < _dataParser.StreamingDataList.Count; index++)
            {
                if ((sensorIdentifier & 0x01) == 0x01)
                {
                    _availableSensors.Add(index + 1);
                }
                sensorIdentifier >>= 1;
            }
            // Accel (ID 1) is marked invalid only when the IMU ODRs differ. With equal ODRs, a
            // packet without accel leaves the flag as it was.
            if (!_availableSensors.Contains(0x1) && !IsImuOdrSame())
            {
                if (_objSensor.ObjBmiAsic.StreamingAsic.Accel.AccelValidData)
                {
                    _objSensor.ObjBmiAsic.StreamingAsic.Accel.AccelValidData = false;
                }
            }

            // Gyro (ID 3) is cleared only for BMI260 outside OIS mode, and only when the ODRs
            // differ. In OIS mode, gyro data travels in the mag slot (see AddMagSensorData).
            if (CurrentSensorType == SensorType.BMI260 && !_isbmiOIS && !IsImuOdrSame())
            {
                if (!_availableSensors.Contains(0x3))
                {
                    if (_objSensor.ObjBmiAsic.StreamingAsic.Gyro.GyroValidData)
                    {
                        _objSensor.ObjBmiAsic.StreamingAsic.Gyro.GyroValidData = false;
                    }
                }
            }

            // A missing ID 2 clears the mag flag. It also clears the AKM flag, but only while an
            // AKM device is connected.
            if (!_availableSensors.Contains(0x2))
            {
                if (_magStreamingDataAssignment.MagValidData)
                {
                    _magStreamingDataAssignment.MagValidData = false;
                }

                if (AKMConnected)
                {
                    if (AKMValidData)
                    {
                        AKMValidData = false;
                    }
                }
            }
        }
        /// <summary>
        /// Decodes the bitmask into a list of 1-based sensor IDs, in ascending bit order. It uses
        /// the same rule as SetSensorValidDataFlag, then hands the list to AddSensorData. For
        /// example, mask 0x03 with three list entries gives IDs [1, 2].
        /// </summary>
        private void GetSensorData(int sensorIdentifier, byte[] streamingData, byte startPosition)
        {
            List<int> availableSensors = new List<int>();
            for (int index = 0; index < _dataParser.StreamingDataList.Count; index++)
            {
                if ((sensorIdentifier & 0x01) == 0x01)
                {
                    availableSensors.Add(index + 1);
                }
                sensorIdentifier >>= 1;
            }
            AddSensorData(availableSensors, streamingData, startPosition);
        }
        /// <summary>
        /// Reads the live accel configuration byte from the stream and mirrors it into the
        /// performance-mode, ODR and bandwidth combo boxes. Bits 0-3 are the ODR index, bits 4-6
        /// the bandwidth index and bit 7 the performance mode. For example, 0xA8 gives ODR 8,
        /// bandwidth 2 and performance mode 1.
        /// </summary>
        private void UpdateODRAtRunTime(byte accConfig)
        {
            // _accConfigValue records every byte received, even when it matches the previous one.
            _accConfigValue = accConfig;
            byte odrIndex = 0;
            byte perfModeIndex = 0;
            byte bwIndex = 0;
            odrIndex = Convert.ToByte(accConfig & 0x0F);
            perfModeIndex = Convert.ToByte((accConfig & 0x80) >> 7);
            bwIndex = Convert.ToByte((accConfig & 0x70) >> 4);
            // The UI is touched only when the byte changes, so repeated identical packets do not
            // reselect combo items on every sample.
            if (accConfig != _prevAccConfig)
            {


                // BeginInvoke queues the work on the UI thread and returns at once. The streaming
                // thread therefore does not wait for the combo updates, and _prevAccConfig below
                // is set before they run.
                BeginInvoke(new MethodInvoker(delegate
                {
                    this.Cursor = Cursors.WaitCursor;

                    // Performance mode is selected first because PopulateAccelBW rebuilds the ODR
                    // and bandwidth choices. Selecting ODR or bandwidth before it would act on
                    // lists that are about to be replaced. If no item matches an index, that combo
                    // keeps its current selection.
                    foreach (DictionaryEntry item in cmbAccPerformanceMode.Items)
                    {
                        if (Convert.ToByte(item.Value) == perfModeIndex)
                        {
                            cmbAccPerformanceMode.SelectedItem = item;
                            PopulateAccelBW();  //to update ODR and BW frame when performance mode has been changed
                            break;
                        }
                    }
                    foreach (KeyValuePair<string, int> item in cmbAccODR.Items)
                    {
                        if (Convert.ToByte(item.Value) == odrIndex)
                        {
                            cmbAccODR.SelectedItem = item;
                            break;
                        }
                    }
                    foreach (DictionaryEntry item in cmbAccBandwidth.Items)
                    {
                        if (Convert.ToByte(item.Value) == bwIndex)
                        {
                            cmbAccBandwidth.SelectedItem = item;
                            break;
                        }
                    }

                    this.Cursor = Cursors.Default;
                }));
                _prevAccConfig = accConfig;
            }
        }
        /// <summary>
        /// Works out where each present sensor's data starts in the payload, then assigns and plots
        /// each one. The availability flags are reset first, so a sensor missing from this packet
        /// is skipped even if the previous packet had it.
        /// </summary>
        private void AddSensorData(List<int> availableSensors, byte[] streamingData, byte startPosition)
        {
            bool _isBmi2xy = CurrentSensorType == SensorType.BMI260 ? true : false;
            byte index = 0;
            for (int loop = 0; loop < _dataParser.StreamingDataList.Count; loop++)
            {
                _dataParser.StreamingDataList[loop].DataAvailable = false;
            }
            // Starting positions are cumulative, in the order of the ID list. For example, if
            // sensor 1 has 8 samples and sensor 3 has 6, sensor 1 starts at 0 and sensor 3 at 8.
            // startPosition is a byte, so the sum wraps past 255.
            foreach (int id in availableSensors)
            {
                for (int loop = 0; loop < _dataParser.StreamingDataList.Count; loop++)
                {
                    if (id == _dataParser.StreamingDataList[loop].SensorID)
                    {
                        _dataParser.StreamingDataList[loop].StartingPosition = startPosition;
                        _dataParser.StreamingDataList[loop].DataAvailable = true;
                        startPosition += _dataParser.StreamingDataList[loop].NumberOfSamples;
                    }
                }
            }
            // position is carried through the accel and mag handlers and reused by the gyro
            // branch. Its value only changes on the bmi263, non-I2C paths.
            foreach (DataParser.StreamingDataInfo item in _dataParser.StreamingDataList)
            {
                if (item.DataAvailable)
                {
                    switch (item.SensorID)
                    {
                        case (int)DataIdentifier.AccelerometerOnly:
                            index = AddAccelSensorData(streamingData, _isBmi2xy, index, item);
                            break;
                        case (int)DataIdentifier.MagnetometerOnly:
                            index = AddMagSensorData(streamingData, index, item);
                            break;
                        // This guarded case must stay above the plain GyroscopeOnly case.
                        // Otherwise the plain case would take every ID 3 and the guard could never
                        // match.
                        case (int)DataIdentifier.GyroscopeOnly when !_isBmi2xy:
                            // The current consumption data is placed and plotted. BMA4xy has no gyro:
                            // the board streams the current channel as its third sensor (ID 3).
                            _objSensor.ObjStreamManager.AssignCurrentstreamingData(streamingData, Convert.ToByte(item.StartingPosition));
                            PlotCurrentData();
                            break;
                        // The gyro offset follows the shared rule: +1 on I2C, +2 for bmi263 on the
                        // other interface, and the plain start otherwise. The last argument false
                        // marks this as regular gyro data, unlike the OIS call in
                        // AddMagSensorData.
                        case (int)DataIdentifier.GyroscopeOnly:
                            if (_objSensor.ObjSensorInterface == ESensorInterface.I2C)
                            {
                                _objSensor.ObjStreamManager.AssignGyroData(streamingData, Convert.ToByte(item.StartingPosition + 1), SignExtendedGyroCrossSenseValue, _isbmi263, false);
                            }
                            else
                            {
                                if (_isbmi263)
                                {
                                    index = Convert.ToByte(item.StartingPosition + 2);
                                    _objSensor.ObjStreamManager.AssignGyroData(streamingData, index, SignExtendedGyroCrossSenseValue, _isbmi263, false);
                                }
                                else
                                {
                                    _objSensor.ObjStreamManager.AssignGyroData(streamingData, Convert.ToByte(item.StartingPosition), SignExtendedGyroCrossSenseValue, _isbmi263, false);
                                }
                            }
                            PlotGyroData();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Handles the slot with sensor ID 2. In OIS mode that slot carries gyro data. Otherwise it
        /// carries AKM data when an AKM device is connected, or the internal mag data when it is
        /// not. The return value is position unchanged, except on the bmi263 non-I2C mag path,
        /// where it becomes StartingPosition+2.
        /// </summary>
        private byte AddMagSensorData(byte[] streamingData, byte position, DataParser.StreamingDataInfo streamingInfo)
        {
            if (_isbmiOIS)  //persistant MAG data assignment while OIS mode
            {
                // In OIS mode, gyro values are assigned only on I2C, with the OIS flag set to
                // true. PlotGyroData still runs on every interface and plots whatever gyro values
                // are already stored.
                if (_objSensor.ObjSensorInterface == ESensorInterface.I2C)
                {
                    _objSensor.ObjStreamManager.AssignGyroData(streamingData, Convert.ToByte(streamingInfo.StartingPosition + 1), SignExtendedGyroCrossSenseValue, _isbmi263, true);
                }
                PlotGyroData();
            }
            else //MAG data assignment
            {

                if (_objSensor.ObjSensorInterface == ESensorInterface.I2C)
                {
                    if (AKMConnected)
                    {
                        // AKM and internal-mag reads use the same offset rule as the other
                        // sensors. The 9 passed to StreamAKMData is kept the same on every
                        // interface.
                        StreamAKMData(streamingData, Convert.ToByte(streamingInfo.StartingPosition + 1), 9); // _akmSensor.AKMData.CompStatus is beginning from streamingInfo.StartingPosition+1 so added 1

                        PlotAKMData();
                    }
                    else
                    {
                        _magStreamingDataAssignment.AssignMagData(streamingData, Convert.ToByte(streamingInfo.StartingPosition + 1), (byte)StreamingStartPositionOffset.MAG_C3);
                        PlotMagData();
                    }
                }
                else
                {
                    if (_isbmi263)
                    {
                        position = Convert.ToByte(streamingInfo.StartingPosition + 2);
                        if (AKMConnected)
                        {
                            StreamAKMData(streamingData, Convert.ToByte(position), 9);
                            PlotAKMData();
                        }
                        else
                        {
                            _magStreamingDataAssignment.AssignMagData(streamingData, Convert.ToByte(position), (byte)StreamingStartPositionOffset.MAG_C3);
                            PlotMagData();
                        }
                    }
                    else
                    {
                        if (AKMConnected)
                        {
                            StreamAKMData(streamingData, Convert.ToByte(streamingInfo.StartingPosition), 9);
                            PlotAKMData();
                        }
                        else
                        {
                            _magStreamingDataAssignment.AssignMagData(streamingData, Convert.ToByte(streamingInfo.StartingPosition), (byte)StreamingStartPositionOffset.MAG_C3);
                            PlotMagData();
                        }
                    }
                }
            }
            return position;
        }

        /// <summary>
        /// Assigns accel values from the payload and plots them. For the sensor whose _bmy4xyMMP[0]
        /// is 0x16 (labelled BMA495 below), the slot also carries a config byte that is checked for
        /// runtime ODR changes. Returns position, which is changed only on the bmi263 non-I2C path.
        /// </summary>
        private byte AddAccelSensorData(byte[] streamingData, bool _isBmi2xy, byte position, DataParser.StreamingDataInfo streamingInfo)
        {
            if (_objSensor.ObjSensorInterface == ESensorInterface.I2C)
            {
                // On I2C the byte at StartingPosition+1 is the config byte. After it has been
                // read, the accel data starts two bytes further on, at StartingPosition+3.
                byte sensorStatus = Convert.ToByte(streamingInfo.StartingPosition + 1);
                if (SensorObject.ObjBmiAsic._bmy4xyMMP[0] == 0x16)
                {
                    // While auto low power is on, every packet's config byte is sent to
                    // UpdateODRAtRunTime.
                    if (AutoLowPowerEn)
                    {
                        UpdateODRAtRunTime(streamingData[sensorStatus]);
                        _prevAutoLowPowerEn = AutoLowPowerEn;
                    }
                    else
                    {
                        // After auto low power is switched off, the class-level loop counter lets
                        // the next three packets (loop 0, 1 and 2) update the ODR too, so the
                        // final setting reaches the UI. The fourth packet resets the counter and
                        // clears _prevAutoLowPowerEn.
                        if (_prevAutoLowPowerEn)
                        {
                            if (loop <= 2)
                            {
                                UpdateODRAtRunTime(streamingData[sensorStatus]);
                                loop++;
                            }
                            else
                            {
                                loop = 0;
                                _prevAutoLowPowerEn = false;
                            }
                        }
                    }
                    sensorStatus = (byte)(sensorStatus + 2);
                }
                // Only the I2C path passes _isbmiOIS through to the stream manager. The other
                // interface's calls always pass false.
                _objSensor.ObjStreamManager.AssignStreamingData(streamingData, sensorStatus, false, _isBmi2xy, _isbmi263, _isbmiOIS);
            }
            else
            {
                if (_isbmi263)
                {
                    position = Convert.ToByte(streamingInfo.StartingPosition + 2);
                    _objSensor.ObjStreamManager.AssignStreamingData(streamingData, position, false, _isBmi2xy, _isbmi263, false);
                }
                else if (SensorObject.ObjBmiAsic._bmy4xyMMP[0] == 0x16) //BMA495
                {
                    byte ead = Convert.ToByte(streamingInfo.StartingPosition);

                    if (AutoLowPowerEn)
                    {
                        UpdateODRAtRunTime(streamingData[ead]);
                    }
                    ead++;
                    _objSensor.ObjStreamManager.AssignStreamingData(streamingData, Convert.ToByte(ead), false, _isBmi2xy, _isbmi263, false);
                }
                else
                {
                    _objSensor.ObjStreamManager.AssignStreamingData(streamingData, Convert.ToByte(streamingInfo.StartingPosition), false, _isBmi2xy, _isbmi263, false);
                }
            }
            // BMA4xy uses the combined accel-and-interrupt plotter. Every other sensor type uses
            // the BMI260 accel plotter in polling mode.
            if (CurrentSensorType == SensorType.BMA4xy)
            {
                PlotAccelData();
            }
            else
            {
                PlotAccelDataBmi260PollingStreaming();
            }
            return position;
        }
        /// <summary>
        /// Adds one mag sample in the unit selected on the plotter. Nothing is added while the
        /// plotter is resetting. If neither LSB nor µT is checked, the XValue/YValue/ZValue set is
        /// used, and the fourth channel is always 0.00.
        /// </summary>
        private void PlotMagData()
        {
            if (!UserCtrlMagPlotter.bResetMagPlotter)
            {
                if (UserCtrlMagPlotter.MagLSB.Checked)
                {
                    UserCtrlMagPlotter.addDataToChannel(_magStreamingDataAssignment.XLSBValue, _magStreamingDataAssignment.YLSBValue,
                        _magStreamingDataAssignment.ZLSBValue, 0.00);
                }
                else if (UserCtrlMagPlotter.MagµT.Checked)
                {
                    UserCtrlMagPlotter.addDataToChannel(_magStreamingDataAssignment.XµTValue, _magStreamingDataAssignment.YµTValue,
                        _magStreamingDataAssignment.ZµTValue, 0.00);
                }
                else
                {
                    UserCtrlMagPlotter.addDataToChannel(_magStreamingDataAssignment.XValue, _magStreamingDataAssignment.YValue,
                        _magStreamingDataAssignment.ZValue, 0.00);
                }
            }
        }
        /// <summary>
        /// Skips samples where all three AKM axes are zero, and skips while the plotter is
        /// resetting. Unlike PlotMagData, there is no fallback unit, so nothing is plotted unless
        /// LSB or µT is checked.
        /// </summary>
        private void PlotAKMData()
        {
            if ((AKMXValue != 0 || AKMYValue != 0 || AKMZValue != 0) && !UserCtrlMagPlotter.bResetMagPlotter)
            {
                if (UserCtrlMagPlotter.MagLSB.Checked)
                {
                    UserCtrlMagPlotter.addDataToChannel(AKMXValue, AKMYValue, AKMZValue, 0.00);
                }
                else if (UserCtrlMagPlotter.MagµT.Checked)
                {
                    UserCtrlMagPlotter.addDataToChannel(AKMXµT, AKMYµT, AKMZµT, 0.00);
                }
            }
        }
        /// <summary>
        /// Skips a sample only when the X, Y and Z raw values are all zero. The condition reads
        /// "not (X and Y both zero), or Z non-zero". The zero check reads the BmiAsic raw values,
        /// while the plotted values come from StreamingAsic.Accel.
        /// </summary>
        private void PlotAccelData()
        {
            if (!(((BmiAsic)_objSensor.ObjBmiAsic).AccelXvalue == 0 && ((BmiAsic)_objSensor.ObjBmiAsic).AccelYvalue == 0) || ((BmiAsic)_objSensor.ObjBmiAsic).AccelZvalue != 0)
            {
                // Units 1, 2 and 3 select LSB, g and m/s² values. Any other unit value adds
                // nothing. The hardware interrupt lines and the status bytes A-H are plotted
                // alongside each sample.
                if (AccelPlotter.SelectedAccelUnit == 0x01)  //LSB
                {
                    UserCtrlAccelPlotter.addDataToChannel(_objSensor.ObjBmiAsic.StreamingAsic.Accel.XValue, _objSensor.ObjBmiAsic.StreamingAsic.Accel.YValue,
                      _objSensor.ObjBmiAsic.StreamingAsic.Accel.ZValue, _objSensor.ObjBmiAsic.StreamingAsic.HardwareInterrupt1, _objSensor.ObjBmiAsic.StreamingAsic.HardwareInterrupt2,
                      _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusA, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusB, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusC,
                      _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusD, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusE, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusF,
                      _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusG, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusH);
                }
                else if (AccelPlotter.SelectedAccelUnit == 0x02) //G
                {
                    UserCtrlAccelPlotter.addDataToChannel(_objSensor.ObjBmiAsic.StreamingAsic.Accel.XInG, _objSensor.ObjBmiAsic.StreamingAsic.Accel.YInG,
                      _objSensor.ObjBmiAsic.StreamingAsic.Accel.ZInG, _objSensor.ObjBmiAsic.StreamingAsic.HardwareInterrupt1, _objSensor.ObjBmiAsic.StreamingAsic.HardwareInterrupt2,
                      _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusA, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusB, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusC,
                      _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusD, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusE, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusF,
                      _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusG, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusH);
                }
                else if (AccelPlotter.SelectedAccelUnit == 0x03) //m/s2
                {
                    UserCtrlAccelPlotter.addDataToChannel(_objSensor.ObjBmiAsic.StreamingAsic.Accel.XInMs2, _objSensor.ObjBmiAsic.StreamingAsic.Accel.YInMs2,
                       _objSensor.ObjBmiAsic.StreamingAsic.Accel.ZInMs2, _objSensor.ObjBmiAsic.StreamingAsic.HardwareInterrupt1, _objSensor.ObjBmiAsic.StreamingAsic.HardwareInterrupt2,
                       _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusA, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusB, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusC,
                       _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusD, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusE, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusF,
                       _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusG, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusH);
                }
            }
        }
        /// <summary>
        /// Handles BMI260 in interrupt-driven mode. A sample is skipped when Y and Z are zero and
        /// either data-ready is not 1 or X is zero. So an all-zero sample is always dropped, and a
        /// sample with only X non-zero also needs data-ready set.
        /// </summary>
        private void PlotAccelDataBmi260IntStreaming()
        {
            if (!((_objSensor.ObjBmiAsic.StreamingAsic.AccelDRDY != 0x01 || ((BmiAsic)_objSensor.ObjBmiAsic).AccelXvalue == 0)
                        && ((BmiAsic)_objSensor.ObjBmiAsic).AccelYvalue == 0) || ((BmiAsic)_objSensor.ObjBmiAsic).AccelZvalue != 0)
            {
                if (AccelPlotter.SelectedAccelUnit == 0x01)  //LSB
                {
                    UserCtrlAccelPlotterBmi260.addAccelDataToChannel(_objSensor.ObjBmiAsic.StreamingAsic.Accel.XValue, _objSensor.ObjBmiAsic.StreamingAsic.Accel.YValue,
                    _objSensor.ObjBmiAsic.StreamingAsic.Accel.ZValue, 0.00);
                }
                else if (AccelPlotter.SelectedAccelUnit == 0x02) //G
                {
                    UserCtrlAccelPlotterBmi260.addAccelDataToChannel(_objSensor.ObjBmiAsic.StreamingAsic.Accel.XInG, _objSensor.ObjBmiAsic.StreamingAsic.Accel.YInG,
                  _objSensor.ObjBmiAsic.StreamingAsic.Accel.ZInG, 0.00);
                }
                else if (AccelPlotter.SelectedAccelUnit == 0x03)//m/s2
                {
                    UserCtrlAccelPlotterBmi260.addAccelDataToChannel(_objSensor.ObjBmiAsic.StreamingAsic.Accel.XInMs2, _objSensor.ObjBmiAsic.StreamingAsic.Accel.YInMs2,
                    _objSensor.ObjBmiAsic.StreamingAsic.Accel.ZInMs2, 0.00);
                }
                // featureIntAvailable is consumed here. One sample plots the stored status bytes,
                // and the flag is then cleared, so later samples plot zeroed statuses until
                // another interrupt sets it again.
                if (featureIntAvailable)
                {
                    PlotFeatureInterruptsIntStreaming(true);
                    featureIntAvailable = false;
                    this.isInterruptsPlotted = true;
                }
                else
                {
                    PlotFeatureInterruptsIntStreaming(false);
                }
            }
        }
        /// <summary>
        /// Same all-zero filter as PlotAccelData, but for the BMI260 plotter. Interrupt values are
        /// plotted as currently stored on each accepted sample, with no reset between samples.
        /// </summary>
        private void PlotAccelDataBmi260PollingStreaming()
        {
            if (!(((BmiAsic)_objSensor.ObjBmiAsic).AccelXvalue == 0 && ((BmiAsic)_objSensor.ObjBmiAsic).AccelYvalue == 0) || ((BmiAsic)_objSensor.ObjBmiAsic).AccelZvalue != 0)
            {
                if (AccelPlotter.SelectedAccelUnit == 0x01)  //LSB
                {
                    UserCtrlAccelPlotterBmi260.addAccelDataToChannel(_objSensor.ObjBmiAsic.StreamingAsic.Accel.XValue, _objSensor.ObjBmiAsic.StreamingAsic.Accel.YValue,
                    _objSensor.ObjBmiAsic.StreamingAsic.Accel.ZValue, 0.00);
                }
                else if (AccelPlotter.SelectedAccelUnit == 0x02) //G
                {
                    UserCtrlAccelPlotterBmi260.addAccelDataToChannel(_objSensor.ObjBmiAsic.StreamingAsic.Accel.XInG, _objSensor.ObjBmiAsic.StreamingAsic.Accel.YInG,
                  _objSensor.ObjBmiAsic.StreamingAsic.Accel.ZInG, 0.00);
                }
                else if (AccelPlotter.SelectedAccelUnit == 0x03) //m/s2
                {
                    UserCtrlAccelPlotterBmi260.addAccelDataToChannel(_objSensor.ObjBmiAsic.StreamingAsic.Accel.XInMs2, _objSensor.ObjBmiAsic.StreamingAsic.Accel.YInMs2,
                   _objSensor.ObjBmiAsic.StreamingAsic.Accel.ZInMs2, 0.00);
                }
                    PlotFeatureInterruptsPollingStreaming();


            }
        }
        /// <summary>
        /// Plots the head-orientation quaternion only when at least one raw component is non-zero.
        /// An all-zero quaternion is treated as no data and skipped.
        /// </summary>
        private void PlotHeadOrientationStreaming()
        {
            if (_objSensor.ObjBmiAsic.StreamingAsic.HoStreaming.XValue == 0 && _objSensor.ObjBmiAsic.StreamingAsic.HoStreaming.YValue == 0 &&
                _objSensor.ObjBmiAsic.StreamingAsic.HoStreaming.ZValue == 0 && _objSensor.ObjBmiAsic.StreamingAsic.HoStreaming.WValue == 0)
            {
                return;
            }
            else
            {
                ImuHeadOrientationPlotter.addAccelDataToChannel(_objSensor.ObjBmiAsic.StreamingAsic.HoStreaming.XInQuat, _objSensor.ObjBmiAsic.StreamingAsic.HoStreaming.YInQuat,
                    _objSensor.ObjBmiAsic.StreamingAsic.HoStreaming.ZInQuat, _objSensor.ObjBmiAsic.StreamingAsic.HoStreaming.WInQuat);
            }
        }
        /// <summary>
        /// Same rule as PlotHeadOrientationStreaming, applied to the IMU fusion quaternion and its
        /// own plotter.
        /// </summary>
        private void PlotImuFusionStreaming()
        {
            if (_objSensor.ObjBmiAsic.StreamingAsic.ImuStreaming.XValue == 0 && _objSensor.ObjBmiAsic.StreamingAsic.ImuStreaming.YValue == 0 &&
                _objSensor.ObjBmiAsic.StreamingAsic.ImuStreaming.ZValue == 0 && _objSensor.ObjBmiAsic.StreamingAsic.ImuStreaming.WValue == 0)
            {
                return;
            }
            else
            {
                ImuFusionPlotter.addAccelDataToChannel(_objSensor.ObjBmiAsic.StreamingAsic.ImuStreaming.XInQuat, _objSensor.ObjBmiAsic.StreamingAsic.ImuStreaming.YInQuat,
                    _objSensor.ObjBmiAsic.StreamingAsic.ImuStreaming.ZInQuat, _objSensor.ObjBmiAsic.StreamingAsic.ImuStreaming.WInQuat);
            }
        }
        /// <summary>
        /// Requires data-ready to be 1 and at least one non-zero axis. Interrupt state is set
        /// before the accel sample is added, so the hardware interrupt and status values passed to
        /// the plotter below are the ones just written.
        /// </summary>
        private void PlotAccelInterruptStreamingData()
        {
            if (_objSensor.ObjBmiAsic.StreamingAsic.AccelDRDY == 0x01 && (!(((BmiAsic)_objSensor.ObjBmiAsic).AccelXvalue == 0 && ((BmiAsic)_objSensor.ObjBmiAsic).AccelYvalue == 0)
                 || ((BmiAsic)_objSensor.ObjBmiAsic).AccelZvalue != 0))
            {
                if (featureIntAvailable)
                {
                    PlotFeatureInterruptsIntStreaming(true);
                    featureIntAvailable = false;
                    this.isInterruptsPlotted = true;
                }
                else
                {
                    PlotFeatureInterruptsIntStreaming(false);
                }
                if (AccelPlotter.SelectedAccelUnit == 0x01)  //LSB
                {
                    UserCtrlAccelPlotter.addDataToChannel(_objSensor.ObjBmiAsic.StreamingAsic.Accel.XValue, _objSensor.ObjBmiAsic.StreamingAsic.Accel.YValue,
                      _objSensor.ObjBmiAsic.StreamingAsic.Accel.ZValue, _objSensor.ObjBmiAsic.StreamingAsic.HardwareInterrupt1, _objSensor.ObjBmiAsic.StreamingAsic.HardwareInterrupt2,
                      _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusA, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusB, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusC,
                      _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusD, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusE, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusF,
                      _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusG, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusH);
                }
                else if (AccelPlotter.SelectedAccelUnit == 0x02) //G
                {
                    UserCtrlAccelPlotter.addDataToChannel(_objSensor.ObjBmiAsic.StreamingAsic.Accel.XInG, _objSensor.ObjBmiAsic.StreamingAsic.Accel.YInG,
                      _objSensor.ObjBmiAsic.StreamingAsic.Accel.ZInG, _objSensor.ObjBmiAsic.StreamingAsic.HardwareInterrupt1, _objSensor.ObjBmiAsic.StreamingAsic.HardwareInterrupt2,
                      _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusA, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusB, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusC,
                      _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusD, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusE, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusF,
                      _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusG, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusH);
                }
                else if (AccelPlotter.SelectedAccelUnit == 0x03) //m/s2
                {
                    UserCtrlAccelPlotter.addDataToChannel(_objSensor.ObjBmiAsic.StreamingAsic.Accel.XInMs2, _objSensor.ObjBmiAsic.StreamingAsic.Accel.YInMs2,
                       _objSensor.ObjBmiAsic.StreamingAsic.Accel.ZInMs2, _objSensor.ObjBmiAsic.StreamingAsic.HardwareInterrupt1, _objSensor.ObjBmiAsic.StreamingAsic.HardwareInterrupt2,
                       _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusA, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusB, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusC,
                       _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusD, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusE, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusF,
                       _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusG, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusH);
                }
            }
        }
        /// <summary>
        /// Forwards the stored hardware interrupt lines and status bytes A-H to the interrupts
        /// plotter without changing them.
        /// </summary>
        private void PlotFeatureInterruptsPollingStreaming()
        {
            UserCtrlInterruptsPlotter.addInterruptsDataToChannel(_objSensor.ObjBmiAsic.StreamingAsic.HardwareInterrupt1,
                        _objSensor.ObjBmiAsic.StreamingAsic.HardwareInterrupt2, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusA, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusB,
                        _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusC, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusD, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusE,
                        _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusF, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusG, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusH);
        }
        private void PlotFeatureInterruptsIntStreaming(bool intAvailable)
        {
            if (intAvailable)
            {
                _objSensor.ObjBmiAsic.StreamingAsic.HardwareInterrupt1 = 1;
                _objSensor.ObjBmiAsic.StreamingAsic.HardwareInterrupt2 = 1;
            }
            else
            {
                _objSensor.ObjBmiAsic.StreamingAsic.HardwareInterrupt1 = 1;
                _objSensor.ObjBmiAsic.StreamingAsic.HardwareInterrupt2 = 0;
                _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusA = 0;
                _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusB = 0;
                _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusC = 0;
                _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusD = 0;
                _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusE = 0;
                _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusF = 0;
                _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusG = 0;
                _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusH = 0;
            }
            if (CurrentSensorType == SensorType.BMI260)
            {
                UserCtrlInterruptsPlotter.addInterruptsDataToChannel(_objSensor.ObjBmiAsic.StreamingAsic.HardwareInterrupt1,
                        _objSensor.ObjBmiAsic.StreamingAsic.HardwareInterrupt2, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusA, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusB,
                        _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusC, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusD, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusE,
                        _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusF, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusG, _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusH);
            }
        }
    }
}
