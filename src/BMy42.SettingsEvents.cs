/*
 * Event handlers for the sensor view's settings controls turn each combo box, check box and
 * radio-button change into register-map writes on SensorObject.ObjBmiAsic, and into matching
 * updates to the plotters, sampling-rate boxes and data export. Device writes happen only while
 * bTransmit is true. The ODR, bandwidth and range handlers also stop and restart streaming through
 * HandleStreamingData whenever _start is set, with 500 ms blocking waits between steps. Interrupt
 * streaming is a paired sequence: checking the box snapshots three Int1 settings into
 * interrupt1State, and unchecking reads two registers back, restores those bits and clears the
 * list. The selection radio buttons set per-chip image flags from register-map byte 0 and then
 * flash through EnableMenusControlsAndFlashRAMImage.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Resources;
using System.Collections;
using BSTCommunication;
using BSTAsics;
using BSTProtocol; 
using XMLConfigLib;
using XMLConfigData;
using BaseMasterView;
using BSTUserControlLib;
using BSTMVDLLInterface;
using SensorSerializerManager;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms;
using System.Collections.Generic;
using Iocomp.Classes;

namespace BMy42
{
    public partial class BMy42 : BaseMasterView.BaseSensorView, IMVDLLPlugin
    {
        /// <summary>
        /// Applies the selected accelerometer ODR. Items hold KeyValuePair&lt;string, int&gt;: the
        /// key is kept as text in AccelODR and the value is the register code. An empty selection
        /// (SelectedIndex -1) makes the Items lookup throw ArgumentOutOfRangeException.
        /// </summary>
        private void cmbAccODR_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReadType = ReadRequestType.RegisterAccess;
            KeyValuePair<string, int> accItem = (KeyValuePair<string, int>)cmbAccODR.Items[cmbAccODR.SelectedIndex];
            double refferedSamplingRate = 0.0;
            // AccelODR takes the item's text key even when no register write follows, so it tracks
            // the combo box rather than the device.
            AccelODR = accItem.Key.ToString();

            if (bTransmit)
            {
                // The register write is skipped in one case only: a hearable part is connected,
                // streaming is running and AutoLowPowerEn is set. In every other transmitting case
                // the ODR is written and the thread then blocks for 500 ms.
                if (BMA456HearableConnected)
                {
                    if (_start)
                    {
                        if (!AutoLowPowerEn)
                        {
                            SensorObject.ObjBmiAsic._bmy4xyMMP.AccelODR = Convert.ToByte(accItem.Value);
                            // Join on the current thread can never complete, so it simply blocks
                            // the UI thread for the full timeout.
                            Thread.CurrentThread.Join(500);
                        }
                    }
                    else
                    {
                        SensorObject.ObjBmiAsic._bmy4xyMMP.AccelODR = Convert.ToByte(accItem.Value);
                        Thread.CurrentThread.Join(500);
                    }

                }
                else
                {
                    SensorObject.ObjBmiAsic._bmy4xyMMP.AccelODR = Convert.ToByte(accItem.Value);
                    Thread.CurrentThread.Join(500);
                }
            }


            // The sampling-rate box follows the ODR only while the default radio button is
            // selected. With the custom button selected, the user's value is kept.
            if (rdbtnAccdefault.Checked)
            {
                // Without interrupt streaming, the box changes only when the ODR code is found in
                // _ODRSamplingRate. With interrupt streaming it is always assigned, so an unknown
                // code writes 0.0, the default that TryGetValue leaves in its out argument.
                if (!InterruptStreamingEnabled)
                {
                    if (_ODRSamplingRate.TryGetValue(accItem.Value, out refferedSamplingRate))
                    {
                        txtAccelSamplingRate.DoubleValue = refferedSamplingRate;
                    }
                }
                else
                {
                    _ODRSamplingRate.TryGetValue(accItem.Value, out refferedSamplingRate);
                    txtAccelSamplingRate.DoubleValue = refferedSamplingRate;
                }
            }
            // While streaming, an ODR change runs a stop, a 500 ms pause and a restart. The export
            // is flagged for a header first, and the wait cursor covers the whole cycle.
            if (_start)
            {
                if (_dataExport != null)
                {
                    _dataExport.HeaderNeeded = true;
                }
                Cursor = Cursors.WaitCursor;
                HandleStreamingData(false, false);
                Thread.CurrentThread.Join(500);
                HandleStreamingData(true, false);
                Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Same flow as the accelerometer ODR handler, but the items are DictionaryEntry objects
        /// and the write has no hearable or low-power condition. The entry's Value must be a boxed
        /// int, or the (int) casts below throw InvalidCastException.
        /// </summary>
        private void cmbMagODR_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReadType = ReadRequestType.RegisterAccess;
            DictionaryEntry magItem = (DictionaryEntry)cmbMagODR.Items[cmbMagODR.SelectedIndex];
            double refferedSamplingRate = 0.0;
            MagODR = magItem.Key.ToString();
            if (bTransmit)
            {
                SensorObject.ObjBmiAsic._bmy4xyMMP.MagODR = Convert.ToByte(magItem.Value);
                Thread.CurrentThread.Join(500);
            }

            // The magnetometer rate is looked up in the same _ODRSamplingRate table as the
            // accelerometer, keyed by the mag register code.
            if (radbtnDefaultMagSamplingRate.Checked)
            {
                if (!InterruptStreamingEnabled)
                {
                    if (_ODRSamplingRate.TryGetValue((int)magItem.Value, out refferedSamplingRate))
                    {
                        txtMagSamplingRate.DoubleValue = refferedSamplingRate;
                    }
                }
                else
                {
                    _ODRSamplingRate.TryGetValue((int)magItem.Value, out refferedSamplingRate);
                    txtMagSamplingRate.DoubleValue = refferedSamplingRate;
                }
            }
            if (_start)
            {
                if (_dataExport != null) 
                {
                    _dataExport.HeaderNeeded = true;
                }
                Cursor = Cursors.WaitCursor;
                HandleStreamingData(false, false);
                Thread.CurrentThread.Join(500);
                HandleStreamingData(true, false);
                Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Stores the accelerometer performance mode, then calls PopulateAccelBW after
        /// PerformanceMode is updated, so the bandwidth list is rebuilt with the new value in
        /// place. Unlike the ODR handlers, streaming is not restarted; only the export header flag
        /// is raised.
        /// </summary>
        private void cmbAccPerformanceMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReadType = ReadRequestType.RegisterAccess;

            DictionaryEntry accPerformanceModeItem = (DictionaryEntry)cmbAccPerformanceMode.Items[cmbAccPerformanceMode.SelectedIndex];
            PerformanceMode = accPerformanceModeItem.Key.ToString();

            PopulateAccelBW();

            if (_start)
            {
                if (_dataExport != null) 
                {
                    _dataExport.HeaderNeeded = true;
                }
            }
            if (bTransmit)
            {
                // ReadType is switched from RegisterAccess to GeneralSettings just before the
                // write, and only when transmitting; otherwise it stays RegisterAccess from the
                // first line.
                ReadType = ReadRequestType.GeneralSettings;
                SensorObject.ObjBmiAsic._bmy4xyMMP.PerformanceMode = Convert.ToByte(accPerformanceModeItem.Value);
            }

        }
        /// <summary>
        /// Mirrors the accelerometer ODR handler for the gyroscope, with no hearable or low-power
        /// branch and with its own _gyroODRSamplingRate table. With interrupt streaming on, an
        /// unknown code sets the box to 0.0.
        /// </summary>
        private void cmbGyroODR_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReadType = ReadRequestType.RegisterAccess;

            KeyValuePair<string, int> gyroItem = (KeyValuePair<string, int>)cmbGyroODR.Items[cmbGyroODR.SelectedIndex];
            double refferedSamplingRate = 0.0;
            GyroODR = gyroItem.Key.ToString();
            if (bTransmit)
            {
                SensorObject.ObjBmiAsic._bmy4xyMMP.GyroODR = Convert.ToByte(gyroItem.Value);
                Thread.CurrentThread.Join(500);
            }
            if (rdbtnGyroDefault.Checked)
            {
                if (!InterruptStreamingEnabled)
                {
                    if (_gyroODRSamplingRate.TryGetValue(gyroItem.Value, out refferedSamplingRate))
                    {
                        txtGyroSamplingRate.DoubleValue = refferedSamplingRate;
                    }
                }
                else
                {
                    _gyroODRSamplingRate.TryGetValue(gyroItem.Value, out refferedSamplingRate);
                    txtGyroSamplingRate.DoubleValue = refferedSamplingRate;
                }
            }
            if (_start)
            {
                if (_dataExport != null) 
                {
                    _dataExport.HeaderNeeded = true;
                }
                Cursor = Cursors.WaitCursor;
                HandleStreamingData(false, false);
                Thread.CurrentThread.Join(500);
                HandleStreamingData(true, false);
                Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Stores the gyro performance mode and, when transmitting, writes it with ReadType set to
        /// GeneralSettings. ReadType is left untouched when not transmitting, and streaming is not
        /// restarted.
        /// </summary>
        private void cmbGyroPerformanceMode_SelectedIndexChanged(object sender, EventArgs e)
        {

            DictionaryEntry gyroPerformanceModeItem = (DictionaryEntry)cmbGyroPerformanceMode.Items[cmbGyroPerformanceMode.SelectedIndex];
            GyroPerformanceMode = gyroPerformanceModeItem.Key.ToString();
            if (_start)
            {
                if (_dataExport != null)
                {
                    _dataExport.HeaderNeeded = true;
                }
            }
            if (bTransmit)
            {
                ReadType = ReadRequestType.GeneralSettings;
                SensorObject.ObjBmiAsic._bmy4xyMMP.GyroPerformanceMode = Convert.ToByte(gyroPerformanceModeItem.Value);
            }

        }
        /// <summary>
        /// Same pattern as the gyro performance-mode handler, applied to the noise performance
        /// setting; the local variable name is the same as in that handler.
        /// </summary>
        private void cmbGyroNoisePerformanceMode_SelectedIndexChanged(object sender, EventArgs e)
        {

            DictionaryEntry gyroPerformanceModeItem = (DictionaryEntry)cmbGyroNoisePerformanceMode.Items[cmbGyroNoisePerformanceMode.SelectedIndex];
            GyroNoisePerformanceMode = gyroPerformanceModeItem.Key.ToString();
            if (_start)
            {
                if (_dataExport != null)
                {
                    _dataExport.HeaderNeeded = true;
                }
            }
            if (bTransmit)
            {
                ReadType = ReadRequestType.GeneralSettings;
                SensorObject.ObjBmiAsic._bmy4xyMMP.GyroNoisePerformanceMode = Convert.ToByte(gyroPerformanceModeItem.Value);
            }

        }
        /// <summary>
        /// Changes the gyro range and rescales the gyro plot. The byte code from the combo box
        /// drives the axis limits directly, while the streaming decoder and the plotter take their
        /// range from _objSensor's register map.
        /// </summary>
        private void cmbGyroRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReadType = ReadRequestType.RegisterAccess;
            DictionaryEntry gyroRangeItem = (DictionaryEntry)cmbGyroPrimaryRange.Items[cmbGyroPrimaryRange.SelectedIndex];
            byte gyroRange = Convert.ToByte(gyroRangeItem.Value);

            if (bTransmit)
            {
                SensorObject.ObjBmiAsic._bmy4xyMMP.GyroRange = gyroRange;
            }

            // These reads happen whether or not the write above ran. With bTransmit false this
            // method does not change that register-map value, so the plotter gets the range the
            // map already held.
            SensorObject.ObjBmiAsic.StreamingAsic.Gyro.GRange = _objSensor.ObjBmiAsic._bmy4xyMMP.GyroRange;
            UserCtrlGyroPlotter.Range = _objSensor.ObjBmiAsic._bmy4xyMMP.GyroRange;
            GyroRange = cmbGyroPrimaryRange.Text;
            ResetAxesOfGyroPlotter(gyroRange);
            if (UserCtrlGyroPlotter.GyroLSB.Checked)
            {
                // GyroLSBReset and GyroDegPerSecReset(false) each run only when their unit option
                // is checked; if neither is checked, only ResetPlotter runs.
                UserCtrlGyroPlotter.GyroLSBReset();
            }
            if (UserCtrlGyroPlotter.GyroDegPerSec.Checked)
            {
                UserCtrlGyroPlotter.GyroDegPerSecReset(false);
            }
            UserCtrlGyroPlotter.ResetPlotter();

            // As with the ODR handlers, streaming is stopped, paused for 500 ms and restarted
            // while _start is set.
            if (_start)
            {
                if (_dataExport != null) 
                { 
                    _dataExport.HeaderNeeded = true; 
                }
                Cursor = Cursors.WaitCursor;
                HandleStreamingData(false, false);
                Thread.CurrentThread.Join(500);
                HandleStreamingData(true, false);
                Cursor = Cursors.Default;
            }

        }
        /// <summary>
        /// Sets the gyro Y-axis limits. In degrees per second the code maps to a symmetric range;
        /// for example, code 2 gives -500..500 with span 1000, passed on as plotSetRangeYAxis(-500,
        /// 1000). Codes outside 0-4 leave min, max and span at 0. In LSB mode the range code is
        /// ignored and the limits come from the plotter's Resolution.
        /// </summary>
        private void ResetAxesOfGyroPlotter(byte rangeValue)
        {
            if (UserCtrlGyroPlotter.GyroDegPerSec.Checked)
            {
                int minValue = 0;
                int maxValue = 0;
                int scalerValue = 0;
                switch (rangeValue)
                {
                    case 0:
                        minValue = -2000;
                        maxValue = 2000;
                        scalerValue = 4000;
                        break;
                    case 1:
                        minValue = -1000;
                        maxValue = 1000;
                        scalerValue = 2000;
                        break;
                    case 2:
                        minValue = -500;
                        maxValue = 500;
                        scalerValue = 1000;
                        break;
                    case 3:
                        minValue = -250;
                        maxValue = 250;
                        scalerValue = 500;
                        break;
                    case 4:
                        minValue = -125;
                        maxValue = 125;
                        scalerValue = 250;
                        break;
                }
                UserCtrlGyroPlotter.GyroPlot.YAxes[(int)PlotAxisEnum.Gyr].ScaleRange.LimitMinLowerValue = minValue;
                UserCtrlGyroPlotter.GyroPlot.YAxes[(int)PlotAxisEnum.Gyr].ScaleRange.LimitMaxUpperValue = maxValue;
                UserCtrlGyroPlotter.GyroPlot.YAxes[(int)PlotAxisEnum.Gyr].ScaleRange.LimitSpanUpperValue = scalerValue;
                // plotSetRangeYAxis receives the lower bound and the span, not the upper bound;
                // the LSB branch below follows the same convention.
                UserCtrlGyroPlotter.plotSetRangeYAxis(minValue, scalerValue);
            }
            else
            {
                // For a Resolution of 16, 2^15 = 32768, so the axis runs from -32768 to 32768 with
                // a span of 65536.
                double rsltionvalue = UserCtrlGyroPlotter.Resolution;
                rsltionvalue = Math.Pow(2, rsltionvalue - 1);
                UserCtrlGyroPlotter.GyroPlot.YAxes[(int)PlotAxisEnum.Gyr].ScaleRange.LimitMinLowerValue = -rsltionvalue;
                UserCtrlGyroPlotter.GyroPlot.YAxes[(int)PlotAxisEnum.Gyr].ScaleRange.LimitMaxUpperValue = rsltionvalue;
                UserCtrlGyroPlotter.GyroPlot.YAxes[(int)PlotAxisEnum.Gyr].ScaleRange.LimitSpanUpperValue = rsltionvalue * 2;
                UserCtrlGyroPlotter.plotSetRangeYAxis(-rsltionvalue, rsltionvalue * 2);
            }

        }
        /// <summary>
        /// Writes the gyro bandwidth and restarts streaming while running. The wait cursor is set
        /// before the write here, so it also covers the 500 ms wait that follows it.
        /// </summary>
        private void cmbGyroBW_SelectedIndexChanged(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            ReadType = ReadRequestType.RegisterAccess;
            DictionaryEntry gyroItem = (DictionaryEntry)cmbGyroBW.Items[cmbGyroBW.SelectedIndex];
            GyroBW = gyroItem.Key.ToString();
            if (bTransmit)
            {
                SensorObject.ObjBmiAsic._bmy4xyMMP.GyroBW = Convert.ToByte(gyroItem.Value);
                Thread.CurrentThread.Join(500);
            }
            if (_start)
            {
                if (_dataExport != null) 
                {
                    _dataExport.HeaderNeeded = true;
                }
                HandleStreamingData(false, false);
                Thread.CurrentThread.Join(500);
                HandleStreamingData(true, false);
            }
            Cursor = Cursors.Default;
        }
        /// <summary>
        /// Both branches write the checkbox state to GyroEnable, and only when transmitting. The
        /// data-export controls are refreshed either way.
        /// </summary>
        private void chkGyroEnable_CheckedChanged(object sender, EventArgs e)
        {
            if (chkGyroEnable.Checked)
            {
                if (bTransmit)
                {
                    ReadType = ReadRequestType.RegisterAccess;
                    _objSensor.ObjBmiAsic._bmy4xyMMP.GyroEnable = true;
                }
            }
            else
            {
                if (bTransmit)
                {
                    ReadType = ReadRequestType.RegisterAccess;
                    _objSensor.ObjBmiAsic._bmy4xyMMP.GyroEnable = false;
                }
            }
            EnableDisableDataExpContorls();
        }
        /// <summary>
        /// Same as the gyro toggle, applied to the temperature enable bit.
        /// </summary>
        private void chkTempEnable_CheckedChanged(object sender, EventArgs e)
        {
            if (chkTempEnable.Checked)
            {
                if (bTransmit)
                {
                    ReadType = ReadRequestType.RegisterAccess;
                    _objSensor.ObjBmiAsic._bmy4xyMMP.TempEnable = true;
                }
            }
            else
            {
                if (bTransmit)
                {
                    ReadType = ReadRequestType.RegisterAccess;
                    _objSensor.ObjBmiAsic._bmy4xyMMP.TempEnable = false;
                }
            }
            EnableDisableDataExpContorls();
        }
        /// <summary>
        /// Checking sets InterruptStreamingEnabled before EnableControlsDuringInterruptStreaming,
        /// which passes that flag to the export's mag panel, and then snapshots the Int1 settings.
        /// Unchecking clears the flag, re-enables the controls and restores the snapshot, so the
        /// two branches must alternate.
        /// </summary>
        private void chkInterruptStreaming_CheckedChanged(object sender, EventArgs e)
        {
            if (chkInterruptStreaming.Checked)
            {
                Cursor = Cursors.WaitCursor;
                InterruptStreamingEnabled = true;
                EnableControlsDuringInterruptStreaming(false);
                CollectTheStateofInterruptParameters();
                Cursor = Cursors.Default;
            }
            else
            {
                InterruptStreamingEnabled = false;
                EnableControlsDuringInterruptStreaming(true);
                ResetTheInt1ParametersState();
            }
        }
        /// <summary>
        /// Appends the Int1 level, output-enable and data-ready values to interrupt1State, in that
        /// order. Only ResetTheInt1ParametersState clears the list, so two snapshots with no
        /// restore between them leave six entries, and the restore reads by enum index.
        /// </summary>
        private void CollectTheStateofInterruptParameters()
        {
            interrupt1State.Add(SensorObject.ObjBmiAsic._bmy4xyMMP.Int1Lvl);
            interrupt1State.Add(SensorObject.ObjBmiAsic._bmy4xyMMP.Int1OutputEn);
            interrupt1State.Add(Convert.ToByte(SensorObject.ObjBmiAsic._bmy4xyMMP.Int1Drdy));
        }
        /// <summary>
        /// Restores the Int1 bits saved by CollectTheStateofInterruptParameters. Register 0x53 and
        /// then 0x58 are requested, each followed by a wait of up to 2000 ms on _resetEvent. The
        /// WaitOne result is not used, so after a timeout the code continues with the values
        /// already held. If no snapshot was taken, indexing the empty list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void ResetTheInt1ParametersState()
        {
            ReadType = ReadRequestType.RegisterAccess;
            if (SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.I2C)
            {
                if (Bmi2xyVariant == BMI2xyVariants.BMI263)
                {
                    // With I2C on the BMI263 variant, the read length includes
                    // ExtraBytesforI2CSingleRegister. Every other interface or variant reads a
                    // single byte.
                    SensorObject.ObjBmiAsic.ReadBytes(0x53, ExtraBytesforI2CSingleRegister, ZERO, ONE);
                }
                else
                {
                    SensorObject.ObjBmiAsic.ReadBytes(0x53, ONE, ZERO, ONE);
                }
            }
            else
            {
                SensorObject.ObjBmiAsic.ReadBytes(0x53, ONE, ZERO, ONE);
            }
            // Reset clears any earlier signal, so WaitOne waits for a new one or for the timeout.
            _resetEvent.Reset();
            _resetEvent.WaitOne(Convert.ToInt16(2000));
            if (SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.I2C)
            {
                if (Bmi2xyVariant == BMI2xyVariants.BMI263)
                {
                    SensorObject.ObjBmiAsic.ReadBytes(0x58, ExtraBytesforI2CSingleRegister, ZERO, ONE);
                }
                else
                {
                    SensorObject.ObjBmiAsic.ReadBytes(0x58, ONE, ZERO, ONE);
                }
            }
            else
            {
                SensorObject.ObjBmiAsic.ReadBytes(0x58, ONE, ZERO, ONE);
            }
            _resetEvent.Reset();
            _resetEvent.WaitOne(Convert.ToInt16(2000));
            // The Int1 control and map registers were read back into _int1IOControl and
            // _int1MapData during the two waits above. The saved level, output-enable and
            // data-ready bits are ORed back in at bit positions 1, 3 and 2. Each bit is cleared
            // first, so the saved value replaces whatever the register currently holds.
            byte _valueToBeWritten = Convert.ToByte(interrupt1State[(int)interruptParameters.INT1_LVL] << 1);
            // Example: with _int1IOControl = 0x0A and a saved level of 0, (0x0A & ~0x02) | 0x00
            // gives 0x08. A saved output-enable of 1 then gives (0x08 & ~0x08) | 0x08 = 0x08.
            _int1IOControl = Convert.ToByte((_int1IOControl & ~0x02) | _valueToBeWritten);
            _valueToBeWritten = Convert.ToByte(interrupt1State[(int)interruptParameters.INT1_OEN] << 3);
            _int1IOControl = Convert.ToByte((_int1IOControl & ~0x08) | _valueToBeWritten);
            // Written without waiting for a response, with a 100 ms pause before the map register
            // is changed.
            _objSensor.ObjBmiAsic.Write(0x53, _int1IOControl, EWriteRespone.WithoutResponse);
            Thread.CurrentThread.Join(100);
            _valueToBeWritten = Convert.ToByte(interrupt1State[(int)interruptParameters.INT1_EDGE_DRDY] << 2);
            _int1MapData = Convert.ToByte((_int1MapData & ~0x04) | _valueToBeWritten);
            _objSensor.ObjBmiAsic.Write(0x58, _int1MapData, EWriteRespone.WithoutResponse);
            Thread.CurrentThread.Join(100);
            // Emptying the list lets the next check build a fresh snapshot at indices 0 to 2.
            interrupt1State.Clear();
        }
        /// <summary>
        /// Passing false locks the controls that are blocked during interrupt streaming, and true
        /// unlocks them. The mag panel stays disabled whenever AKMConnected is set. The export's
        /// magnetometer is unchecked in both directions.
        /// </summary>
        private void EnableControlsDuringInterruptStreaming(bool state)
        {
            if (AKMConnected)
            {
                MagPanel.Enabled = false;
            }
            else
            {
                MagPanel.Enabled = state;
            }

            if (_dataExport != null)
            {
                _dataExport.UnCheckMagnetometer();
                _dataExport.DisableMagPanel(InterruptStreamingEnabled);
            }

            if (_interruptView != null)
            {
                _interruptView.Int1Chkboxes(state);
            }
            // FIFO interrupts are turned off only while the streaming checkbox is checked. The
            // FIFO interrupt panel's state follows the argument either way.
            if (_fifoView != null)
            {
                if (chkInterruptStreaming.Checked == true)
                {
                    _fifoView.FIFOInterruptsDisable();

                }
                _fifoView.FIFOInterrruptsPanelDisable(state);
            }
            // On disable, PerformClick toggles the Int1 plot button only if it is checked. On
            // enable, the click handler is called directly and receives null for both sender and
            // e.
            if (state == false)
            {
                if (currentInterruptPlotter.Interrupts1.Checked == true)
                {
                    currentInterruptPlotter.Interrupts1.PerformClick();
                }
            }
            else
            {
                currentInterruptPlotter.Interrupts1_Click(null, null);
            }
            currentInterruptPlotter.Interrupts1.Enabled = state;
            rdbtnAcccustom.Enabled = state;
            rdbtnAccdefault.Enabled = state;

            // While disabled, the accel sampling-rate box is locked. On enable it becomes editable
            // only if the custom radio button is chosen, matching the default/custom rule in the
            // ODR handlers.
            if (state == false)
            {
                txtAccelSamplingRate.Enabled = state;
            }
            else
            {
                if (rdbtnAccdefault.Checked == true)
                {
                    txtAccelSamplingRate.Enabled = false;
                }
                else
                {
                    txtAccelSamplingRate.Enabled = true;
                }
            }
            // The gyro sampling-rate controls are switched only for the BMI260 sensor type; for
            // other types they are left as they are.
            if (CurrentSensorType == SensorType.BMI260)
            {
                rdbtnGyroCustom.Enabled = state;
                rdbtnGyroDefault.Enabled = state;
                if (state == false)
                {
                    txtGyroSamplingRate.Enabled = state;
                }
                else
                {
                    if (rdbtnGyroDefault.Checked == true)
                    {
                        txtGyroSamplingRate.Enabled = false;
                    }
                    else
                    {
                        txtGyroSamplingRate.Enabled = true;
                    }
                }
            }

        }
        /// <summary>
        /// Reloads the device image. The config menu is disabled and is not re-enabled here, fields
        /// are cleared and InitialiseMagSensor is set. When transmitting, 0xB6 goes to register
        /// 0x7E and the thread waits 1000 ms before the patch files are downloaded and the
        /// interrupt names refreshed.
        /// </summary>
        public void FlashRamImage()
        {
            Cursor = Cursors.WaitCursor;
            ConfigurationToolStripMenuItem.Enabled = false;
            CloseConfigForm();
            ClearAllFields();

            InitialiseMagSensor = true;

            if (bTransmit)
            {
                _objSensor.ObjBmiAsic.Write(0x7E, 0xB6, EWriteRespone.WithoutResponse); //SoftReset
                Thread.CurrentThread.Join(1000);
                FindRAMPatchFilesAndDownload();
                ChangeIntNameInPlotterAndPanels();
            }

            Cursor = Cursors.Default;
        }
        /// <summary>
        /// Resets the general settings by reflashing and then unchecking gyro and mag. Those
        /// CheckedChanged handlers fire only for boxes that were checked.
        /// </summary>
        private void btnResetGenSettings_Click(object sender, EventArgs e)
        {
            FlashRamImage();
            chkGyroEnable.Checked = false;
            chkMagEnable.Checked = false;
            Thread.CurrentThread.Join(1000);

            // For BMI260, FirstTimeUpdate is raised on both register maps only around the image
            // read; then 0x04 goes to 0x7D and that register is read back with the
            // interface-specific length. Other types read the image with ReadImage(ZERO), wait
            // 1000 ms, clear the flags and only then write 0x7D.
            if (CurrentSensorType == SensorType.BMI260)
            {
                PlotterReset();
                SensorObject.ObjBmiAsic._bmy4xyMMP.FirstTimeUpdate = true;
                SensorObject.ObjBmiAsic._bmy4xyShadowMMP.FirstTimeUpdate = true;
                ReadImage_BMI260();
                Thread.CurrentThread.Join(100);
                SensorObject.ObjBmiAsic.Write(0x7D, 0x04, EWriteRespone.WithoutResponse);
                Thread.CurrentThread.Join(100);
                SensorObject.ObjBmiAsic._bmy4xyMMP.FirstTimeUpdate = false;
                SensorObject.ObjBmiAsic._bmy4xyShadowMMP.FirstTimeUpdate = false;

                // The read-back length follows the same interface and variant rule as in
                // ResetTheInt1ParametersState.
                if (SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.I2C)
                {
                    if (Bmi2xyVariant == BMI2xyVariants.BMI263)
                    {
                        SensorObject.ObjBmiAsic.ReadBytes(0x7D, ExtraBytesforI2CSingleRegister, ZERO, ONE);
                    }
                    else
                    {
                        SensorObject.ObjBmiAsic.ReadBytes(0x7D, ONE, ZERO, ONE);
                    }
                }
                else
                {
                    SensorObject.ObjBmiAsic.ReadBytes(0x7D, ONE, ZERO, ONE);
                }
                rdBtnOISData.Checked = false;
            }
            else
            {
                PlotterReset();
                chkAdvancePowerSaveMode.Enabled = true;
                chkAdvancePowerSaveMode.Checked = false;
                SensorObject.ObjBmiAsic._bmy4xyMMP.FirstTimeUpdate = true;
                SensorObject.ObjBmiAsic._bmy4xyShadowMMP.FirstTimeUpdate = true;
                SensorObject.ObjBmiAsic.ReadImage(ZERO);
                Thread.CurrentThread.Join(1000);
                SensorObject.ObjBmiAsic._bmy4xyMMP.FirstTimeUpdate = false;
                SensorObject.ObjBmiAsic._bmy4xyShadowMMP.FirstTimeUpdate = false;
                SensorObject.ObjBmiAsic.Write(0x7D, 0x04, EWriteRespone.WithoutResponse);
                Thread.CurrentThread.Join(100);
                // Pull-up enable is re-enabled and unchecked only when it was checked.
                if (chkPullUpEnable.Checked)
                {
                    chkPullUpEnable.Enabled = true;
                    chkPullUpEnable.Checked = false;

                }
            }

            // BMI290 is matched by its name string and, after a further 200 ms, gets the
            // accel/gyro enable and the HoDma configurations.
            if (SensorName == "BMI290")
            {
                Thread.CurrentThread.Join(200);
                EnableAccelGyroSensor();
                EnableHoDmaSupportedConfigurations();
            }
        }
        /// <summary>
        /// Selection 1 always flashes with _ramPatResetStatus true. The chip ID is byte 0 of the
        /// register map: ID 22 clears BMA456HearableConnected and turns on bTransmit, 18 and 21
        /// turn off burst continuous writes, and other IDs only flash. _bmi270wh is cleared on
        /// every call, checked or not.
        /// </summary>
        private void RdbSelection1_CheckedChanged(object sender, EventArgs e)
        {
            bool _ramPatResetStatus = false;
            Byte recommendedChipID = SensorObject.ObjBmiAsic._bmy4xyMMP[0];
            _bmi270wh = false;
            if (rdbSelection1.Checked)
            {
                _ramPatResetStatus = true;
                switch (recommendedChipID)
                {
                    case 22:
                        BMA456HearableConnected = false;
                        bTransmit = true;
                        break;
                    case 18:
                    case 21:
                        NeedBurstContinuousWrite = false;
                        break;
                    case 38:
                        _bmi270wh = false;
                        break;
                    case 19:
                        break;
                    case 20:
                        break;
                }

                EnableMenusControlsAndFlashRAMImage(_ramPatResetStatus);
            }

        }
        /// <summary>
        /// Selection 3 sets per-chip image flags and always flashes with _ramPatResetStatus false,
        /// because no case sets it to true. Unchecking clears, by chip ID, the image flags this
        /// branch sets.
        /// </summary>
        private void RdbSelection3_CheckedChanged(object sender, EventArgs e)
        {
            Byte recommendedChipID = SensorObject.ObjBmiAsic._bmy4xyMMP[0];
            bool _ramPatResetStatus = false;
            _bmi270wh = false;
            if (rdbSelection3.Checked)
            {
                // On the UART off-board ADC channel the switch is refused: a message is shown,
                // selection 1 is checked instead, which raises its CheckedChanged event, and this
                // handler returns.
                if (Protocol.GetCommunication.Activechannel == ECommunicationChannel.COMMUNICATION_CHANNEL_UART_TO_OFF_BOARD_ADC)
                {
                    MessageBox.Show("Due to communication slowness, unable to switch between device initialization.");
                    rdbSelection1.Checked = true;
                    return;
                }
                switch (recommendedChipID)
                {
                    case 39:
                        MinimalImage = true;
                        break;
                    case 36:
                        MinimalImage = true;
                        break;
                    case 42:
                        MinimalImage = true;
                        break;
                    case 38:
                        _bmi270wh = true;
                        break;
                    // AutoLowPowerEn set here is read by the accelerometer ODR handler.
                    case 22:
                        _ramPatResetStatus = false;
                        AutoLowPowerEn = true;
                        BMA456HearableConnected = false;
                        bTransmit = true;
                        break;
                    case 18:
                        BMA422GalvorioImage = true;
                        NeedBurstContinuousWrite = false;
                        _ramPatResetStatus = false;
                        break;
                    case 21:
                        BMA455GalvorioImage = true;
                        NeedBurstContinuousWrite = false;
                        _ramPatResetStatus = false;
                        break;
                    case 19:
                        break;
                    case 20:
                        break;
                    case 37:
                        break;
                    case 40:
                        break;
                    case 41:
                        break;
                }

                EnableMenusControlsAndFlashRAMImage(_ramPatResetStatus);

            }
            else
            {
                switch (recommendedChipID)
                {
                    case 39:
                        MinimalImage = false;
                        break;
                    case 36:
                        MinimalImage = false;
                        break;
                    case 42:
                        MinimalImage = false;
                        break;
                    case 18:
                        BMA422GalvorioImage = false;
                        break;
                    case 21:
                        BMA455GalvorioImage = false;
                        break;
                    case 38:
                        _bmi270wh = false;
                        break;
                    case 37:
                        break;
                    case 40:
                        break;
                    case 41:
                        break;
                }
            }
        }
        /// <summary>
        /// Selection 2 passes true for IDs 39, 36 and 42, false for 38 and 22, and false by default
        /// for every other ID. ID 22 marks a hearable connection, which makes the accelerometer ODR
        /// handler check AutoLowPowerEn while streaming.
        /// </summary>
        private void RdbSelection2_CheckedChanged(object sender, EventArgs e)
        {
            bool _ramPatResetStatus = false;
            Byte recommendedChipID = SensorObject.ObjBmiAsic._bmy4xyMMP[0];
            _bmi270wh = false;

            if (rdbSelection2.Checked)
            {
                if (Protocol.GetCommunication.Activechannel == ECommunicationChannel.COMMUNICATION_CHANNEL_UART_TO_OFF_BOARD_ADC)
                {
                    MessageBox.Show("Due to communication slowness, unable to switch between device initialization.");
                    rdbSelection1.Checked = true;
                    return;
                }

                switch (recommendedChipID)
                {
                    case 39:
                        IsTalvaVanImage = true;
                        _ramPatResetStatus = true;
                        break;
                    case 36:
                    case 42:
                        BMI270ContextImage = true;
                        _ramPatResetStatus = true;
                        break;
                    case 38:
                        MinimalImage = true;
                        _ramPatResetStatus = false;
                        break;
                    case 22:
                        _ramPatResetStatus = false;
                        BMA456HearableConnected = true;
                        bTransmit = true;
                        break;
                    case 18:
                    case 21:
                        NeedBurstContinuousWrite = true;
                        break;
                    case 160:
                        MinimalImage = true;
                        break;
                    case 19:
                        break;
                    case 20:
                        break;
                    case 37:
                        break;
                    case 40:
                        break;
                    case 41:
                        break;
                }

                EnableMenusControlsAndFlashRAMImage(_ramPatResetStatus);
                // The notice for ID 160 appears only after the flash returns, and the box is
                // hidden when the user answers OK.
                switch (recommendedChipID)
                {
                    case 160:
                        DialogResult infoResult = objCustomMessagBox.Show("Development Desktop", "This engineering sample is in the pre-development stage.\nPlease refer the disclaimer document for more information.", String.Empty, false, "Ok", true, string.Empty, false);
                        if (infoResult == DialogResult.OK)
                        {
                            objCustomMessagBox.Hide();
                        }
                        break;
                }
            }
            else
            {
                // On uncheck, ID 39 also clears and disables the OIS data radio button, but only
                // if it was selected.
                switch (recommendedChipID)
                {
                    case 39:
                        IsTalvaVanImage = false;
                        if (rdBtnOISData.Checked)
                        {
                            rdBtnOISData.Checked = false;
                            rdBtnOISData.Enabled = false;
                        }
                        break;
                    case 36:
                    case 42:
                        BMI270ContextImage = false;
                        break;
                    case 38:
                        MinimalImage = false;
                        break;
                    case 160:
                        MinimalImage = false;
                        break;
                    case 37:
                        break;
                    case 40:
                        break;
                    case 41:
                        break;
                }
            }

        }
        /// <summary>
        /// Selection 5 acts only on ID 39: it sets _bmi270wh and BMI260LPD and flashes with true.
        /// Any other ID flashes with false. Unchecking clears both flags for ID 39.
        /// </summary>
        private void rdbselection5_CheckedChanged(object sender, EventArgs e)
        {
            Byte recommendedChipID = SensorObject.ObjBmiAsic._bmy4xyMMP[0];
            bool _ramPatResetStatus = false;
            _bmi270wh = false;

            if (rdbselection5.Checked)
            {
                switch (recommendedChipID)
                {
                    case 39:
                        _bmi270wh = true;
                        BMI260LPD = true;
                        _ramPatResetStatus = true;
                        break;
                }

                EnableMenusControlsAndFlashRAMImage(_ramPatResetStatus);
            }
            else
            {
                switch (recommendedChipID)
                {
                    case 39:
                        _bmi270wh = false;
                        BMI260LPD = false;
                        break;
                }
            }
        }
        /// <summary>
        /// Selection 4 flashes with true for IDs 36, 42 and 39 and with false otherwise. IDs 36 and
        /// 42 set HearableContext and show the notice after flashing; ID 39 sets _bmi270wh and
        /// BMI260Tap. Unchecking clears the matching flags.
        /// </summary>
        private void rdbSelection4_CheckedChanged(object sender, EventArgs e)
        {
            Byte recommendedChipID = SensorObject.ObjBmiAsic._bmy4xyMMP[0];
            bool _ramPatResetStatus = false;
            _bmi270wh = false;

            if (rdbSelection4.Checked)
            {
                switch (recommendedChipID)
                {
                    case 36:
                    case 42:
                        HearableContext = true;
                        _ramPatResetStatus = true;
                        break;
                    case 39:
                        _bmi270wh = true;
                        BMI260Tap = true;
                        _ramPatResetStatus = true;
                        break;
                }

                EnableMenusControlsAndFlashRAMImage(_ramPatResetStatus);
                switch (recommendedChipID)
                {
                    case 36:
                    case 42:
                        DialogResult infoResult = objCustomMessagBox.Show("Development Desktop", "This engineering sample is in the pre-development stage.\nPlease refer the disclaimer document for more information.", String.Empty, false, "Ok", true, string.Empty, false);
                        if (infoResult == DialogResult.OK)
                        {
                            objCustomMessagBox.Hide();
                        }
                        break;
                }
            }
            else
            {
                switch (recommendedChipID)
                {
                    case 36:
                        HearableContext = false;
                        break;
                    case 42:
                        HearableContext = false;
                        break;
                    case 39:
                        _bmi270wh = false;
                        BMI260Tap = false;
                        break;
                }
            }
        }
    }
}
