/*
 * Turns streamed sensor values into plot points, averaged power readouts and head-orientation
 * output, and lays out the docked panels of the view. Gyro and current samples are read from the
 * shared streaming state of _objSensor and go straight to the plotters, while power values are
 * summed in fields until a window is full. Sixteen-byte quaternion or IMU packets are split into
 * four 32-bit words by ExtractRawDataFromByteArray, which writes their halves back into the
 * streaming state and redraws both fusion plots. ExtractHeadOrientationData scales those words
 * into _dataToExternalProcess, which PerformSendHoData later packs and sends. The docking methods
 * pick a layout by CurrentSensorType, store sizes in each panel's Tag, and then hand them to the
 * base view.
 */
using BaseMasterView;
using BSTAsics;
using BSTBoard;
using BSTMVDLLInterface;
using BSTUtil;
using BSTUserControlLib;
using Google.Protobuf;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Security.Policy;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace BMy42
{
    public partial class BMy42 : BaseSensorView, IMVDLLPlugin
    {
        public enum BMA4xyVariants : byte
        {
            BMA456 = 0x16,
            BMA422 = 0x12,
            BMA455 = 0x15
        }

        public enum BMI2xyVariants : byte
        {
            BMI270 = 0x24,
            BMI263 = 0xa0,
            BMI220 = 0x26,
            BMI260 = 0x27,
            BMI261 = 0x21,
            BMI290 = 0x2a
            
        }

        /// <summary>
        /// Members after RegisterAccess take implicit values counting on from 2, so BinaryView is 3
        /// and Initialize is 11.
        /// </summary>
        public enum ReadRequestType
        {
            FirmwareUpdate = 0x00,
            ImageConfiguration = 0x01,
            RegisterAccess = 0x02,
            BinaryView,
            GeneralSettings,
            InterruptView,
            FIFOView,
            Page1Read,
            CRT,
            SelfTest,
            NVMProgram,
            Initialize,
            /// <summary>
            /// Transaction argument of a plain register read; it shares the value 0 that the other
            /// reads pass.
            /// </summary>
            General = 0x00,
        }

        private enum DataIdentifier
        {
            AccelerometerOnly = 1,
            MagnetometerOnly = 2,
            GyroscopeOnly = 3,
            Current = 4
        }

        /// <summary>
        /// Selects the layout. BMA4xy gets the settings, accelerometer, magnetometer and
        /// measurement panels; BMI260 also gets the gyroscope, fusion, interrupt and
        /// head-orientation panels.
        /// </summary>
        public enum SensorType
        {
            BMA4xy,
            BMI260
        }

        /// <summary>
        /// Adds one gyro sample only when three things hold: the streaming state flags gyro data
        /// ready (GyroDRDY == 1), the plotter is not resetting, and at least one axis value is
        /// non-zero, so an all-zero sample is dropped. The LSB check box chooses raw counts cast to
        /// double instead of degrees-per-second values, and the two trailing channels always get
        /// 0.0.
        /// </summary>
        private void PlotGyroInterruptStreamingData()
        {
            if (_objSensor.ObjBmiAsic.StreamingAsic.GyroDRDY == 1 && !this.UserCtrlGyroPlotter.bResetGyroPlotter && (_objSensor.ObjBmiAsic.GyroXvalue != 0 || _objSensor.ObjBmiAsic.GyroYvalue != 0 || _objSensor.ObjBmiAsic.GyroZvalue != 0))
            {
                if (UserCtrlGyroPlotter.GyroLSB.Checked)
                {
                    UserCtrlGyroPlotter.addDataToChannel((double)_objSensor.ObjBmiAsic.StreamingAsic.Gyro.XValue, (double)_objSensor.ObjBmiAsic.StreamingAsic.Gyro.YValue, (double)_objSensor.ObjBmiAsic.StreamingAsic.Gyro.ZValue, 0.0, 0.0);
                }
                else
                {
                    UserCtrlGyroPlotter.addDataToChannel(_objSensor.ObjBmiAsic.StreamingAsic.Gyro.XDPS, _objSensor.ObjBmiAsic.StreamingAsic.Gyro.YDPS, _objSensor.ObjBmiAsic.StreamingAsic.Gyro.ZDPS, 0.0, 0.0);
                }
            }
        }

        /// <summary>
        /// Works like PlotGyroInterruptStreamingData but without the data-ready check, so it plots
        /// the current gyro values whenever they are non-zero and the plotter is not resetting.
        /// </summary>
        private void PlotGyroData()
        {
            if (!UserCtrlGyroPlotter.bResetGyroPlotter && (_objSensor.ObjBmiAsic.GyroXvalue != 0 || _objSensor.ObjBmiAsic.GyroYvalue != 0 || _objSensor.ObjBmiAsic.GyroZvalue != 0))
            {
                if (UserCtrlGyroPlotter.GyroLSB.Checked)
                {
                    UserCtrlGyroPlotter.addDataToChannel((double)_objSensor.ObjBmiAsic.StreamingAsic.Gyro.XValue, (double)_objSensor.ObjBmiAsic.StreamingAsic.Gyro.YValue, (double)_objSensor.ObjBmiAsic.StreamingAsic.Gyro.ZValue, 0.0, 0.0);
                }
                else
                {
                    UserCtrlGyroPlotter.addDataToChannel(_objSensor.ObjBmiAsic.StreamingAsic.Gyro.XDPS, _objSensor.ObjBmiAsic.StreamingAsic.Gyro.YDPS, _objSensor.ObjBmiAsic.StreamingAsic.Gyro.ZDPS, 0.0, 0.0);
                }
            }
        }

        private void PlotCurrentData()
        {
            // Power plotting and averaging only run on the two-port sensor box, the board whose
            // current channel is streamed. On other boards the accumulators never change.
            if ((byte)BSTBoard.CBoard.BoardType == (byte)BSTBoard.CBoard.EBoardtype.BMASENSORBOX2PORT)
            {
                // Six values go to the current plotter in this order: VDD power and current, VDDIO
                // power and current, then both hardware interrupt lines.
                objcurrentPlotter.addDataToChannel(_objSensor.ObjBmiAsic.StreamingAsic.VDDPower, _objSensor.ObjBmiAsic.StreamingAsic.VDDCurrent, _objSensor.ObjBmiAsic.StreamingAsic.VDDIOPower, _objSensor.ObjBmiAsic.StreamingAsic.VDDIOCurrent, _objSensor.ObjBmiAsic.StreamingAsic.HardwareInterrupt1, _objSensor.ObjBmiAsic.StreamingAsic.HardwareInterrupt2);
                UpdatePowerMesurements();
            }
        }


        /// <summary>
        /// Averages over windows of _powerMeasurementCount samples. Each call below the count adds
        /// the four streamed values and advances the index, and the call that finds the index at
        /// the count shows the averages and resets. With a count of 4, calls one to four accumulate
        /// and call five displays sum/4 and clears, so the fifth sample is added to no window.
        /// </summary>
        private void UpdatePowerMesurements()
        {
            if (_powerMeasurementIndex >= _powerMeasurementCount)
            {
                txtVddVoltage.Text = (_vddVoltage / _powerMeasurementCount).ToString("F4");
                txtVDDCurrent.Text = (_vddCurrent / _powerMeasurementCount).ToString("F4");
                // Power is shown as mean voltage times mean current, not as the mean of per-sample
                // products; means of 3.0 and 0.002 display 0.0060.
                txtVDDPower.Text = ((_vddVoltage / _powerMeasurementCount) * (_vddCurrent / _powerMeasurementCount)).ToString("F4");
                txtVDDIOVoltage.Text = (_vddioVoltage / _powerMeasurementCount).ToString("F4");
                txtVDDIOCurrent.Text = (_vddioCurrent / _powerMeasurementCount).ToString("F4");
                txtVDDIOPower.Text = ((_vddioVoltage / _powerMeasurementCount) * (_vddioCurrent / _powerMeasurementCount)).ToString("F4");
                ClearMeasurementCounts();
            }
            else
            {
                _vddVoltage += _objSensor.ObjBmiAsic.StreamingAsic.VDDVoltage;
                _vddCurrent += _objSensor.ObjBmiAsic.StreamingAsic.VDDCurrent;
                _vddioVoltage += _objSensor.ObjBmiAsic.StreamingAsic.VDDIOVoltage;
                _vddioCurrent += _objSensor.ObjBmiAsic.StreamingAsic.VDDIOCurrent;
                _powerMeasurementIndex++;
            }

        }

        /// <summary>
        /// Resets the window index and all four sums together, so the next window starts from zero
        /// and never mixes in values from the previous one.
        /// </summary>
        private void ClearMeasurementCounts()
        {
            _powerMeasurementIndex = 0;
            _vddVoltage = 0;
            _vddCurrent = 0;
            _vddioVoltage = 0;
            _vddioCurrent = 0;
        }

        /// <summary>
        /// Starts a configuration read. The read type and head-orientation flag are set, and any
        /// earlier buffer is cleared, before anything goes to the device. Register 0x2F is then
        /// written with 1 and 16 bytes are requested starting at 0x30, after which the calling
        /// thread waits 50 ms.
        /// </summary>
        public void PerformReadGeneralConfig()
        {
            ReadType = ReadRequestType.ImageConfiguration;
            _isHeadOrientationConfigReading = true;
            _headOrientationConfigData?.Clear();
            SensorObject.ObjBmiAsic.Write((byte)0x2F, (byte)1);

            SensorObject.ObjBmiAsic.ReadBytes(0x30, 16, 0, 1);
            // Joining the current thread with a timeout cannot finish early, so this only blocks
            // for the 50 ms.
            Thread.CurrentThread.Join(50);

        }
        /// <summary>
        /// Converts a 16-byte head-orientation packet into a quaternion and fills
        /// _dataToExternalProcess for PerformSendHoData. When hearable logging is on, it also
        /// copies raw and scaled values into the export's log record. The IMU packet is parsed,
        /// which also refreshes the IMU streaming fields and both plots, only while logging or
        /// while the IMU plotter is enabled.
        /// </summary>
        private void ExtractHeadOrientationData(byte[] data, byte[] headOrientConfig, byte[] imuData, ushort gyrCalibOut)
        {
            bool isLogging = _dataExport != null && _dataExport.IsHearableLoggingEnabled;

            HeadOrientationLogData headOrientLogData = new HeadOrientationLogData();
            headOrientLogData.GyroCalibOut = gyrCalibOut;

            var streamData = ExtractRawDataFromByteArray(data);

            // The scale is 0x1000000 * 2 = 33554432, so a raw word of 16777216 becomes 0.5 and a
            // raw word of 33554432 becomes 1.0.
            float maxValue = 0X1000000 * 2;


            // Item1 to Item4 are the first to fourth 32-bit words of the packet, so the first word
            // becomes quatX here.
            var quatX = streamData.Item1 / maxValue;
            var quatY = streamData.Item2 / maxValue;
            var quatZ = streamData.Item3 / maxValue;
            var quatW = streamData.Item4 / maxValue;

            #region v2 member to plots  [quaternion,accuracy,gyrocalibout]
            // A new six-float array is built on each call, holding W, X, negated Y, negated Z,
            // accuracy and gyrCalibOut in the order PerformSendHoData serializes them.
            _dataToExternalProcess = new float[6];
            _dataToExternalProcess[0] = quatW;
            _dataToExternalProcess[1] = quatX;
            _dataToExternalProcess[2] = -quatY;
            _dataToExternalProcess[3] = -quatZ;

            ushort accuracy = 0;

            // Accuracy needs at least five config bytes, and with fewer it stays 0. Bytes 2 and 3
            // form a little-endian 16-bit value (0x18 and 0x00 give 0x0018), which is passed to
            // the helper with offset 3 and length 2.
            if (!(headOrientConfig.Length < 5))
            {
                byte lsb = headOrientConfig[2];
                byte msb = headOrientConfig[3];
                ushort regValue = (ushort)((msb << 8) | lsb);
                accuracy = BmyUtility.Instance.ExtractSubHexValueOffsetandLength(3, 2, regValue);
            }

            _dataToExternalProcess[4] = accuracy;
            _dataToExternalProcess[5] = gyrCalibOut;

            #endregion
            if (isLogging)
            {
                // The record is attached to the export before the optional sections fill it, so
                // each selected section writes into the object the export holds.
                _dataExport.HeadOrientLogData = headOrientLogData;
                // The IMU packet is parsed whenever logging is on, even if only head-orientation
                // logging is selected, so the IMU streaming fields and plots still update.
                var imuStreamData = ExtractRawDataFromByteArray(imuData, true);

                if (_dataExport.HeadOrientationLoggingSelected)
                {
                    _dataExport.HeadOrientLogData.HmcCalibAccuracy = accuracy;
                    _dataExport.HeadOrientLogData.RawQuatX = streamData.Item1;
                    _dataExport.HeadOrientLogData.RawQuatY = streamData.Item2;
                    _dataExport.HeadOrientLogData.RawQuatZ = streamData.Item3;
                    _dataExport.HeadOrientLogData.RawQuatW = streamData.Item4;
                    _dataExport.HeadOrientLogData.ConvertedQuatW = quatW;
                    _dataExport.HeadOrientLogData.ConvertedQuatX = quatX;
                    _dataExport.HeadOrientLogData.ConvertedQuatY = quatY;
                    _dataExport.HeadOrientLogData.ConvertedQuatZ = quatZ;
                }

                if (_dataExport.ImuLoggingSelected)
                {
                    _dataExport.HeadOrientLogData.RawImuX = imuStreamData.Item1;
                    _dataExport.HeadOrientLogData.RawImuY = imuStreamData.Item2;
                    _dataExport.HeadOrientLogData.RawImuZ = imuStreamData.Item3;
                    _dataExport.HeadOrientLogData.RawImuW = imuStreamData.Item4;
                }

            }
            // If Imu Plotter is Enabled
            else if (this.IsImuPlotterEnabled)
                ExtractRawDataFromByteArray(imuData, true);

        }

        /// <summary>
        /// Packs the last _dataToExternalProcess into bytes, four per float through BitConverter in
        /// the machine's byte order, so six floats make 24 bytes. Nothing is sent until
        /// ExtractHeadOrientationData has filled the array at least once, and nothing is sent when
        /// no head-orientation object exists.
        /// </summary>
        private void PerformSendHoData()
        {

            if (_dataToExternalProcess != null)
            {
                var ListOfBytes = new List<byte>();
                foreach (var item in _dataToExternalProcess)
                {
                    ListOfBytes.AddRange(BitConverter.GetBytes(item));
                }

                if (_objHeadOrientation != null)
                {
                    bool val = _objHeadOrientation.SendData(ListOfBytes.ToArray());
                }
            }

        }

        /// <summary>
        /// Splits the first 16 bytes into four 32-bit words, each built little-endian from two
        /// 16-bit halves, and ignores any bytes past 16. Shorter input returns four zeros without
        /// touching the streaming state or the plots.
        /// </summary>
        private Tuple<float, float, float, float> ExtractRawDataFromByteArray(byte[] data, bool isImu = false)
        {
            if (data.Length >= 16)
            {
                // Process each group of 4 bytes as an 32-bit integer
                int index = 0;

                byte byte1 = data[index++];
                byte byte2 = data[index++];
                byte byte3 = data[index++];
                byte byte4 = data[index++];

                // Concatenate the four bytes into a 32-bit integer
                uint woLSB = ((uint)byte2 << 8) | byte1;
                uint woMSB = ((uint)byte4 << 8) | byte3;
                // The cast reads the top bit as the sign, so bytes FF FF FF FF give -1 and bytes
                // 00 00 00 01 give 16777216.
                int w = (int)(woMSB << 16 | woLSB);


                byte byte5 = data[index++];
                byte byte6 = data[index++];
                byte byte7 = data[index++];
                byte byte8 = data[index++];

                // Concatenate the four bytes into a 32-bit integer
                uint xoLSB = ((uint)byte6 << 8) | byte5;
                uint xoMSB = ((uint)byte8 << 8) | byte7;
                int x = (int)(xoMSB << 16 | xoLSB);

                byte byte9 = data[index++];
                byte byte10 = data[index++];
                byte byte11 = data[index++];
                byte byte12 = data[index++];

                // Concatenate the four bytes into a 32-bit integer
                uint yoLSB = ((uint)byte10 << 8) | byte9;
                uint yoMSB = ((uint)byte12 << 8) | byte11;
                int y = (int)(yoMSB << 16 | yoLSB);


                byte byte13 = data[index++];
                byte byte14 = data[index++];
                byte byte15 = data[index++];
                byte byte16 = data[index];

                // Concatenate the four bytes into a 32-bit integer
                uint zoLSB = ((uint)byte14 << 8) | byte13;
                uint zoMSB = ((uint)byte16 << 8) | byte15;
                int z = (int)(zoMSB << 16 | zoLSB);

                // Plot the data
                if (isImu)
                {
                    _objSensor.ObjBmiAsic.StreamingAsic.ImuStreaming.XLSB = woLSB;
                    _objSensor.ObjBmiAsic.StreamingAsic.ImuStreaming.XMSB = woMSB;
                    _objSensor.ObjBmiAsic.StreamingAsic.ImuStreaming.YLSB = xoLSB;
                    _objSensor.ObjBmiAsic.StreamingAsic.ImuStreaming.YMSB = xoMSB;
                    _objSensor.ObjBmiAsic.StreamingAsic.ImuStreaming.ZLSB = yoLSB;
                    _objSensor.ObjBmiAsic.StreamingAsic.ImuStreaming.ZMSB = yoMSB;
                    _objSensor.ObjBmiAsic.StreamingAsic.ImuStreaming.WLSB = zoLSB;
                    _objSensor.ObjBmiAsic.StreamingAsic.ImuStreaming.WMSB = zoMSB;
                }
                else
                {
                    _objSensor.ObjBmiAsic.StreamingAsic.HoStreaming.XLSB = woLSB;
                    _objSensor.ObjBmiAsic.StreamingAsic.HoStreaming.XMSB = woMSB;
                    _objSensor.ObjBmiAsic.StreamingAsic.HoStreaming.YLSB = xoLSB;
                    _objSensor.ObjBmiAsic.StreamingAsic.HoStreaming.YMSB = xoMSB;
                    _objSensor.ObjBmiAsic.StreamingAsic.HoStreaming.ZLSB = yoLSB;
                    _objSensor.ObjBmiAsic.StreamingAsic.HoStreaming.ZMSB = yoMSB;
                    _objSensor.ObjBmiAsic.StreamingAsic.HoStreaming.WLSB = zoLSB;
                    _objSensor.ObjBmiAsic.StreamingAsic.HoStreaming.WMSB = zoMSB;
                }

                // Both plots are redrawn after either kind of packet, so each one shows its latest
                // stored values.
                PlotHeadOrientationStreaming();
                PlotImuFusionStreaming();

                // Words are returned as floats in packet order, and a float cannot hold every
                // integer above 2^24, so larger magnitudes are rounded.
                return new Tuple<float, float, float, float>(w, x, y, z);
            }
            return new Tuple<float, float, float, float>(0, 0, 0, 0);

        }

        #region DocingWindows

        /// <summary>
        /// Shows the wait cursor, computes the default panel sizes into each panel's Tag, then
        /// calls the base view. The computation runs first so the Tags already hold the new sizes
        /// when the base method is called.
        /// </summary>
        private void SetDefaultViewAlignment()
        {
            Cursor = Cursors.WaitCursor;
            CalculateDefaultViewAlignment();
            base.SetDefaultView();
        }

        public override void CalculateDefaultViewAlignment()
        {
            if (CurrentSensorType == SensorType.BMA4xy)
            {
                DefaultViewAlignmentForBMA4xy();
            }
            else
            {
                DefaultViewAlignmentForBMI260();
            }
        }

        /// <summary>
        /// The settings panel docks right at a fixed width of 333 pixels, and the accelerometer
        /// plotter docks top across the remaining width at the full usable height. With a 1200x800
        /// client and a 25-pixel tab height, settings is 333x775 at x 867 and the plotter is
        /// 868x775.
        /// </summary>
        private void DefaultViewAlignmentForBMA4xy()
        {

            var tmpRect = base.ClientRectangle;
            var tmpPanelGeneral = panGeneralSettings.Tag as CPanelSizeLocation;
            // A panel's Tag is filled lazily with a size-and-location holder, so the first layout
            // creates it and later layouts reuse it.
            if (tmpPanelGeneral == null)
            {
                tmpPanelGeneral = new CPanelSizeLocation();
                panGeneralSettings.Tag = tmpPanelGeneral;
            }

            // While resizing, a panel whose DefaultPlace is false keeps its current place; outside
            // a resize, every panel is reset to its default.
            if (!Resizing || tmpPanelGeneral.DefaultPlace)
            {
                tmpPanelGeneral.DockStyle = Syncfusion.Windows.Forms.Tools.DockingStyle.Right;

                tmpPanelGeneral.Size = new System.Drawing.Size(333, tmpRect.Height - dockingManager1.DockTabHeight);
                tmpPanelGeneral.Location = PointToScreen(new System.Drawing.Point(tmpRect.Right - 333, tmpRect.Top));
                panGeneralSettings.AutoScrollMinSize = new Size(tmpPanelGeneral.Size.Width - 50, tmpPanelGeneral.Size.Height - 150);
                tmpPanelGeneral.DefaultPlace = true;
            }

            var tmpPanelAccel = panAccelPlotter.Tag as CPanelSizeLocation;
            if (tmpPanelAccel == null)
            {
                tmpPanelAccel = new CPanelSizeLocation();
                panAccelPlotter.Tag = tmpPanelAccel;
            }

            if (!Resizing || tmpPanelAccel.DefaultPlace)
            {
                tmpPanelAccel.DockStyle = Syncfusion.Windows.Forms.Tools.DockingStyle.Top;

                tmpPanelAccel.Size = new System.Drawing.Size(tmpRect.Width - 332, (int)((tmpRect.Height - dockingManager1.DockTabHeight) * 1.0));
                tmpPanelAccel.Location = PointToScreen(new System.Drawing.Point(tmpRect.Left, tmpRect.Top));
                // _accelPlotterSize is filled only while it is still 0x0, so the scroll minimum
                // keeps following the first computed size.
                if (_accelPlotterSize.Width == 0 && _accelPlotterSize.Height == 0)
                    _accelPlotterSize = tmpPanelAccel.Size;
                panAccelPlotter.AutoScrollMinSize = new Size(_accelPlotterSize.Width - 100, _accelPlotterSize.Height - 100);
                tmpPanelAccel.DefaultPlace = true;
            }


        }


        /// <summary>
        /// Uses the same right-docked settings panel, but the accelerometer and gyroscope plotters
        /// each take half the usable height, with the gyro placed at that half. With an 800-pixel
        /// client and 25-pixel tabs, 775 * 0.5 is truncated to 387, so both plotters are 868x387
        /// and the gyro starts at y 387 before conversion to screen coordinates.
        /// </summary>
        private void DefaultViewAlignmentForBMI260()
        {

            var tmpRect = base.ClientRectangle;
            var tmpPanelGeneral = panGeneralSettings.Tag as CPanelSizeLocation;
            if (tmpPanelGeneral == null)
            {
                tmpPanelGeneral = new CPanelSizeLocation();
                panGeneralSettings.Tag = tmpPanelGeneral;
            }

            if (!Resizing || tmpPanelGeneral.DefaultPlace)
            {
                tmpPanelGeneral.DockStyle = Syncfusion.Windows.Forms.Tools.DockingStyle.Right;

                tmpPanelGeneral.Size = new System.Drawing.Size(333, tmpRect.Height - dockingManager1.DockTabHeight);
                tmpPanelGeneral.Location = PointToScreen(new System.Drawing.Point(tmpRect.Right - 333, tmpRect.Top));
                panGeneralSettings.AutoScrollMinSize = new Size(tmpPanelGeneral.Size.Width - 50, tmpPanelGeneral.Size.Height - 50);
                tmpPanelGeneral.DefaultPlace = true;
            }

            var tmpPanelAccel = panAccelPlotterBmi260.Tag as CPanelSizeLocation;
            if (tmpPanelAccel == null)
            {
                tmpPanelAccel = new CPanelSizeLocation();
                panAccelPlotterBmi260.Tag = tmpPanelAccel;
            }

            if (!Resizing || tmpPanelAccel.DefaultPlace)
            {
                tmpPanelAccel.DockStyle = Syncfusion.Windows.Forms.Tools.DockingStyle.Top;

                tmpPanelAccel.Size = new System.Drawing.Size(tmpRect.Width - 332, (int)((tmpRect.Height - dockingManager1.DockTabHeight) * .5));
                tmpPanelAccel.Location = PointToScreen(new System.Drawing.Point(tmpRect.Left, tmpRect.Top));
                if (_accelPlotterSize.Width == 0 && _accelPlotterSize.Height == 0)
                    _accelPlotterSize = tmpPanelAccel.Size;
                panAccelPlotterBmi260.AutoScrollMinSize = new Size(_accelPlotterSize.Width - 50, _accelPlotterSize.Height - 50);
                tmpPanelAccel.DefaultPlace = true;
            }

            var tmpPanelGyro = panGyroPlotter.Tag as CPanelSizeLocation;
            if (tmpPanelGyro == null)
            {
                tmpPanelGyro = new CPanelSizeLocation();
                panGyroPlotter.Tag = tmpPanelGyro;
            }

            if (!Resizing || tmpPanelGyro.DefaultPlace)
            {
                tmpPanelGyro.DockStyle = Syncfusion.Windows.Forms.Tools.DockingStyle.Top;

                tmpPanelGyro.Size = new Size(tmpRect.Width - 332, (int)((tmpRect.Height - dockingManager1.DockTabHeight) * .5));
                tmpPanelGyro.Location = PointToScreen(new System.Drawing.Point(tmpRect.Left, (int)((tmpRect.Height - dockingManager1.DockTabHeight) * .5)));
                // Like the accelerometer size, this is kept from the first layout only.
                if (_gyroPlotterSize.Width == 0 && _gyroPlotterSize.Height == 0)
                    _gyroPlotterSize = tmpPanelGyro.Size;
                panGyroPlotter.AutoScrollMinSize = new Size(_gyroPlotterSize.Width - 50, _gyroPlotterSize.Height - 50);
                tmpPanelGyro.DefaultPlace = true;
            }


        }

        /// <summary>
        /// Registers each dockable panel with its menu item: eight for BMI260 and four otherwise.
        /// Outside BMI260, the accelerometer entry uses panAccelPlotter in place of
        /// panAccelPlotterBmi260.
        /// </summary>
        protected override void UpdateViewDetails()
        {
            if (CurrentSensorType == SensorType.BMI260)
            {
                AddPanelDetails(panGeneralSettings, generalSettingsToolStripMenuItem, false, true);
                AddPanelDetails(panAccelPlotterBmi260, accelerometerToolStripMenuItem, true, true);
                AddPanelDetails(panMagPlotter, magnetometerToolStripMenuItem);
                AddPanelDetails(panHeadOrientationPlotter, headOrientationPlotterToolStripMenuItem);
                AddPanelDetails(panImuFusionPlotter, imuFusionToolStripMenuItem);
                AddPanelDetails(panInterruptsPlotter, featureInterruptsToolStripMenuItem);
                AddPanelDetails(panGyroPlotter, gyroscopeToolStripMenuItem, true, true);
                AddPanelDetails(panCurrentplotter, measurementsToolStripMenuItem, false, false, false);
            }
            else
            {
                AddPanelDetails(panGeneralSettings, generalSettingsToolStripMenuItem, false, true);
                AddPanelDetails(panAccelPlotter, accelerometerToolStripMenuItem, true, true);
                AddPanelDetails(panMagPlotter, magnetometerToolStripMenuItem);
                AddPanelDetails(panCurrentplotter, measurementsToolStripMenuItem, false, false, false);
            }


        }

        #endregion DockingWindows


        /// <summary>
        /// The event is static, so one event starts unsignaled and is shared by every instance of
        /// the view.
        /// </summary>
        private static System.Threading.ManualResetEvent ms_oResetEvent = new System.Threading.ManualResetEvent(false);
    }
}
