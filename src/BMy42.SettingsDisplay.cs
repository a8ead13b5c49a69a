/*
 * Keeps the sensor settings panel in step with values read back from the device and with the
 * user's own choices. Each Handle method takes a received byte and selects the combo box entry
 * whose Value equals it; some of them append a "Reserved" entry when nothing matches. The Add
 * methods fill the combo boxes with fixed lists, where Key is the display text and Value is the
 * register code. PopulateAccelBW rebuilds the bandwidth list from the selected accel performance
 * mode and then rebuilds and reselects the ODR list, so it must run after the performance mode is
 * selected. The selection-change handlers store the chosen code in `_bmy4xyMMP` when bTransmit is
 * set and restart streaming when `_start` is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BaseMasterView;
using BSTAsics;
using BSTCommunication;
using BSTMVDLLInterface;
using BSTProtocol;
using BSTSensors;
using BSTUtil;
using DataValidationUtility;
using SensorSerializerManager;
using Syncfusion.Windows.Forms.Tools;
using XMLConfigData;
using XMLConfigLib;
using static BaseMasterView.BaseSensorView;
using DialogResult = System.Windows.Forms.DialogResult;
using ESensorInterface = BSTProtocol.ESensorInterface;
using MessageBox = System.Windows.Forms.MessageBox;
using Timer = System.Timers.Timer;
using BSTUserControlLib;
using Color = System.Drawing.Color;
using ComboBox = System.Windows.Forms.ComboBox;
using Font = System.Drawing.Font;
using NotifyEventArgs = BSTUtil.NotifyEventArgs;
using SensorData = SensorSerializerManager.SensorData;

namespace BMy42
{
    public partial class BMy42 : BaseSensorView, BSTMVDLLInterface.IMVDLLPlugin
    {
        #region "Event Handlers"

        /// <summary>
        /// Reflects the received Accel Performance Mode value
        /// </summary>
        /// <param name="index">Received value</param>
        private void HandlePerformanceMode(byte index)
        {
            // Each entry's Value is compared after Convert.ToByte. If no entry matches, the
            // selection and PerformanceMode stay as they were, but the bandwidth and ODR lists
            // below are still rebuilt.
            foreach (DictionaryEntry item in cmbAccPerformanceMode.Items)
            {
                if (Convert.ToByte(item.Value) == index)
                {
                    cmbAccPerformanceMode.SelectedItem = item;

                    //  Get the selected item to set for xml configuration
                    var selectedPerfModeEntry = (DictionaryEntry)cmbAccPerformanceMode.Items[cmbAccPerformanceMode.SelectedIndex];
                    // The key text is stored, not the code. For example, index 1 stores
                    // "Performance Optimized".
                    PerformanceMode = selectedPerfModeEntry.Key.ToString();

                    break;
                }
            }
            // PopulateAccelBW branches on cmbAccPerformanceMode.SelectedIndex, so it has to run
            // after the selection above; it rebuilds both the bandwidth list and the ODR list.
            PopulateAccelBW();
            // The check uses the stored accel ODR code, not the performance mode index received
            // here.
            RecommendedODRlevel(SensorObject.ObjBmiAsic._bmy4xyMMP.AccelODR);
        }

        /// <summary>
        /// Reflects the received Gyro ODR value
        /// </summary>
        /// <param name="index">Received value</param>
        private void HandleGyroODR(byte index)
        {
            // Gyro ODR is reflected only for BMI260; for every other sensor type this call does
            // nothing.
            if (CurrentSensorType == SensorType.BMI260)
            {
                var addReserveValue = true;
                // Removes any "Reserved" entry added by an earlier call, so the list holds at most
                // one. KeyValuePair is a struct, so Contains matches an item with an equal key and
                // value.
                foreach (KeyValuePair<string, int> entry in _reservedGyroODR)
                {
                    if (cmbGyroODR.Items.Contains(entry))
                    {
                        cmbGyroODR.Items.Remove(entry);
                    }
                }
                // Clearing is required because PopulateGyroODR adds the key "Reserved" again, and
                // Dictionary.Add throws ArgumentException on a duplicate key.
                _reservedGyroODR.Clear();

                // The cast assumes every item is a KeyValuePair<string, int>, as AddGyroODRItems
                // adds them; a DictionaryEntry item would throw InvalidCastException here.
                foreach (KeyValuePair<string, int> entry in cmbGyroODR.Items)
                {
                    if (Convert.ToByte(entry.Value) == index)
                    {
                        addReserveValue = false;
                        cmbGyroODR.SelectedItem = entry;
                        break;
                    }
                }
                // When no entry matches, a "Reserved" entry is appended and selected; its value
                // comes from `_bmy4xyMMP.GyroODR`, not from index.
                if (addReserveValue)
                {
                    PopulateGyroODR();
                }
                // The gyro code is checked against the same interface thresholds as the accel ODR.
                RecommendedODRlevel(index);

            }
        }

        /// <summary>
        /// Reflects the received Gyro Range value
        /// </summary>
        /// <param name="index">Received value</param>
        private void HandleGyroRange(byte index)
        {
            // Like the other gyro handlers, this applies only to BMI260; if no entry matches, the
            // current selection is kept.
            if (CurrentSensorType == SensorType.BMI260)
            {
                foreach (DictionaryEntry item in cmbGyroPrimaryRange.Items)
                {
                    if (Convert.ToByte(item.Value) == index)
                    {
                        cmbGyroPrimaryRange.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Reflects the received Gyro Performance Mode value
        /// </summary>
        /// <param name="index">Received value</param>
        private void HandleGyroPerformanceMode(byte index)
        {
            if (CurrentSensorType == SensorType.BMI260)
            {
                foreach (DictionaryEntry item in cmbGyroPerformanceMode.Items)
                {
                    if (Convert.ToByte(item.Value) == index)
                    {
                        cmbGyroPerformanceMode.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Reflects the received Gyro Noise Performance Mode value
        /// </summary>
        /// <param name="index">Received value</param>
        private void HandleGyroNoisePerformanceMode(byte index)
        {
            if (CurrentSensorType == SensorType.BMI260)
            {
                // The noise performance list has only codes 0 and 1; any other byte leaves the
                // selection unchanged.
                foreach (DictionaryEntry item in cmbGyroNoisePerformanceMode.Items)
                {
                    if (Convert.ToByte(item.Value) == index)
                    {
                        cmbGyroNoisePerformanceMode.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Reflects the received Gyro Bandwidth value
        /// </summary>
        /// <param name="index">Received value</param>
        private void HandleGyroBW(byte index)
        {
            // Unlike the other gyro handlers, this one runs for every sensor type.
            var bAddReserve = true;
            var resultReserveGyroBW = new DictionaryEntry("Reserved", 3);
            foreach (DictionaryEntry item in cmbGyroBW.Items)
            {
                // Both keys are object references made from the same "Reserved" string literal,
                // which is interned, so == matches the entry added by PopulateGyroBW.
                if (item.Key == resultReserveGyroBW.Key)
                {
                    // RemoveAt(3) relies on the reserved entry sitting after the three standard
                    // modes, which is where PopulateGyroBW appends it.
                    cmbGyroBW.Items.RemoveAt(3);
                    break;
                }
            }
            foreach (DictionaryEntry item in cmbGyroBW.Items)
            {
                // A match stores the display text, so index 1 sets GyroBW to "OSR2 mode".
                if (Convert.ToByte(item.Value) == index)
                {
                    bAddReserve = false;
                    cmbGyroBW.SelectedItem = item;
                    var selectedBWEntry = (DictionaryEntry)cmbGyroBW.Items[cmbGyroBW.SelectedIndex];
                    GyroBW = selectedBWEntry.Key.ToString();
                    break;
                }
            }
            if (bAddReserve)
            {
                // PopulateGyroBW appends "Reserved" with code 3 and selects it when index is 3.
                PopulateGyroBW(index);
            }
        }

        /// <summary>
        /// Reflects the received Advance Power Save value
        /// </summary>
        /// <param name="index">Received value</param>
        private void HandleAdvancePowerSave(byte index)
        {
            // Convert.ToBoolean turns any nonzero byte into true, so 0 clears the box and 1
            // through 255 check it.
            chkAdvancePowerSaveMode.Checked = Convert.ToBoolean(index);
        }

        /// <summary>
        /// Reflects the received Accel Enable value
        /// </summary>
        /// <param name="index">Received value</param>
        private void HandleAccelEnable(byte index)
        {
            chkAccelEnable.Checked = Convert.ToBoolean(index);
        }

        /// <summary>
        /// Reflects the received Mag Enable value
        /// </summary>
        /// <param name="index">Received value</param>
        private void HandleMagEnable(byte index)
        {
            // The same nonzero rule applies here. Setting Checked can raise CheckedChanged on the
            // control.
            chkMagEnable.Checked = Convert.ToBoolean(index);
        }

        /// <summary>
        /// Reflects the received Gyro Enable value
        /// </summary>
        /// <param name="index">Received value</param>
        private void HandleGyroEnable(byte index)
        {
            chkGyroEnable.Checked = Convert.ToBoolean(index);
        }

        /// <summary>
        /// Reflects the received Temp Enable value
        /// </summary>
        /// <param name="index">Received value</param>
        private void HandleTempEnable(byte index)
        {
            chkTempEnable.Checked = Convert.ToBoolean(index);
        }

        /// <summary>
        /// Shows an information box when an ODR code is above the level for the current interface.
        /// It is skipped entirely during self test. The comparison is strict, so a code equal to
        /// the level shows no message.
        /// </summary>
        public void RecommendedODRlevel(byte index)
        {
            if(!_isSelfTest)
            {
                if (_objSensor.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
                {
                    if (index > _odrLevelSPI)
                    {
                        // MessageBox.Show is modal and owned by this view, so the calling handler
                        // waits until the user dismisses it.
                        MessageBox.Show(this, "Number of data received will be less for Higher ODR(>800Hz) in SPI interface.",
                                 "Development Desktop", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    }
                }
                else if (_objSensor.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.I2C
                    && CInterfaceSelection.I2CSPEED == EI2CSpeed.StandardMode)
                {
                    if (index > _odrLevelI2CStandardMode)
                    {
                        MessageBox.Show(this, "Number of data received will be less for Higher ODR(>200Hz) in I2C(StandardMode) interface.",
                                 "Development Desktop", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    // This branch covers I2C at any speed other than StandardMode and any
                    // interface that is neither SPI nor I2C.
                    if (index > _odrLevelI2CFastMode)
                    {
                        MessageBox.Show(this, "Number of data received will be less for Higher ODR(>400Hz) in I2C(FastMode) interface.",
                                 "Development Desktop", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }

        #endregion

        #region "Populate Methods"

        /// <summary>
        /// Builds the master accel ODR table, codes 1 to 12, one per doubling of the rate.
        /// PopulateAccelODR later filters this table by performance mode and bandwidth.
        /// </summary>
        private void AddAccelODRItems()
        {
            cmbAccODR.Items.Clear();

            ODRAccel.Add("0.78 Hz", 1);
            ODRAccel.Add("1.56 Hz", 2);
            ODRAccel.Add("3.12 Hz", 3);
            ODRAccel.Add("6.25 Hz", 4);
            ODRAccel.Add("12.5 Hz", 5);
            ODRAccel.Add("25 Hz", 6);
            ODRAccel.Add("50 Hz", 7);
            ODRAccel.Add("100 Hz", 8);
            ODRAccel.Add("200 Hz", 9);
            ODRAccel.Add("400 Hz", 10);
            ODRAccel.Add("800 Hz", 11);
            ODRAccel.Add("1600 Hz", 12);

            // Items are added as KeyValuePair so that the foreach casts to KeyValuePair<string,
            // int> over cmbAccODR.Items succeed.
            foreach (KeyValuePair<string, int> datasetEntry in ODRAccel)
            {
                cmbAccODR.Items.Add(datasetEntry);
            }

            // Both KeyValuePair and DictionaryEntry expose Key and Value properties, so the same
            // display and value bindings work for either item type.
            cmbAccODR.DisplayMember = "Key";
            cmbAccODR.ValueMember = "Value";
        }

        private void AddAccelRangeItems()
        {
            cmbAccRange.Items.Clear();
            // Range codes 0 to 3 map to 2g through 16g; cmbAccRange_SelectedIndexChanged reads the
            // selected code from Value.
            cmbAccRange.Items.AddRange(new object[]
            {
                new DictionaryEntry("2g", 0),
                new DictionaryEntry("4g", 1),
                new DictionaryEntry("8g", 2),
                new DictionaryEntry("16g", 3)
            });
            cmbAccRange.DisplayMember = "Key";
            cmbAccRange.ValueMember = "Value";
            // Setting SelectedIndex raises SelectedIndexChanged, so any attached handler runs
            // while the list is being filled.
            cmbAccRange.SelectedIndex = 0; //Default
        }

        private void AddPerformanceModeItems()
        {
            cmbAccPerformanceMode.Items.Clear();
            // The order matters: PopulateAccelBW and PopulateAccelODR treat SelectedIndex 0 as
            // power optimized and 1 as performance optimized.
            cmbAccPerformanceMode.Items.AddRange(new object[]
            {
                new DictionaryEntry("Power Optimized", 0),
                new DictionaryEntry("Performance Optimized", 1)
            });
            cmbAccPerformanceMode.DisplayMember = "Key";
            cmbAccPerformanceMode.ValueMember = "Value";
        }

        private void AddMagODR()
        {
            cmbMagODR.Items.Clear();
            // The mag table uses the same codes as accel but stops at code 11 (800 Hz).
            cmbMagODR.Items.AddRange(new object[]
            {
                new DictionaryEntry("0.78 Hz", 1),
                new DictionaryEntry("1.56 Hz", 2),
                new DictionaryEntry("3.12 Hz", 3),
                new DictionaryEntry("6.25 Hz", 4),
                new DictionaryEntry("12.5 Hz", 5),
                new DictionaryEntry("25 Hz", 6),
                new DictionaryEntry("50 Hz", 7),
                new DictionaryEntry("100 Hz", 8),
                new DictionaryEntry("200 Hz", 9),
                new DictionaryEntry("400 Hz", 10),
                new DictionaryEntry("800 Hz", 11)
            });
            cmbMagODR.DisplayMember = "Key";
            cmbMagODR.ValueMember = "Value";
        }

        /// <summary>
        /// Gyro ODR is not filled here; AddGyroODRItems takes its collection from the caller.
        /// </summary>
        private void AddGyroComboBoxItems()
        {
            AddGyroBWItems();
            AddGyroPerformanceMode();
            AddGyroNoisePerformanceMode();
            AddGyroPrimaryRangeItems();
        }

        /// <summary>
        /// Items are added as KeyValuePair to match the casts in HandleGyroODR.
        /// </summary>
        private void AddGyroODRItems(Dictionary<string, int> odrCollections)
        {
            cmbGyroODR.Items.Clear();

            foreach (KeyValuePair<string, int> datasetEntry in odrCollections)
            {
                cmbGyroODR.Items.Add(datasetEntry);
            }

            cmbGyroODR.DisplayMember = "Key";
            cmbGyroODR.ValueMember = "Value";
        }

        private void AddGyroBWItems()
        {
            cmbGyroBW.Items.Clear();

            // Codes 0 to 2 are the valid gyro bandwidth modes; code 3 appears only as the
            // "Reserved" entry from PopulateGyroBW.
            cmbGyroBW.Items.AddRange(new object[]
            {
                new DictionaryEntry("OSR4 mode", 0),
                new DictionaryEntry("OSR2 mode", 1),
                new DictionaryEntry("Normal mode", 2)
            });

            cmbGyroBW.DisplayMember = "Key";
            cmbGyroBW.ValueMember = "Value";
        }

        private void AddGyroPerformanceMode()
        {
            cmbGyroPerformanceMode.Items.Clear();
            cmbGyroPerformanceMode.Items.AddRange(new object[]
            {
                new DictionaryEntry("Power Optimized",0),
                new DictionaryEntry("Performance Optimized",1),
            });
            cmbGyroPerformanceMode.DisplayMember = "Key";
            cmbGyroPerformanceMode.ValueMember = "Value";
        }

        private void AddGyroNoisePerformanceMode()
        {
            cmbGyroNoisePerformanceMode.Items.Clear();
            cmbGyroNoisePerformanceMode.Items.AddRange(new object[]
            {
                new DictionaryEntry("Power Optimized",0),
                new DictionaryEntry("Performance Optimized",1),
            });
            cmbGyroNoisePerformanceMode.DisplayMember = "Key";
            cmbGyroNoisePerformanceMode.ValueMember = "Value";
        }

        private void AddGyroPrimaryRangeItems()
        {
            cmbGyroPrimaryRange.Items.Clear();
            // Range codes run from the widest range downward: code 0 is 2000 dps and code 4 is 125
            // dps.
            cmbGyroPrimaryRange.Items.AddRange(new object[]{
                 new DictionaryEntry("2000 dps", 0),
                 new DictionaryEntry("1000 dps", 1),
                 new DictionaryEntry("500 dps", 2),
                 new DictionaryEntry("250 dps", 3),
                 new DictionaryEntry("125 dps", 4)
            });
            cmbGyroPrimaryRange.DisplayMember = "Key";
            cmbGyroPrimaryRange.ValueMember = "Value";
            cmbGyroPrimaryRange.SelectedIndex = 0; //Default
        }

        /// <summary>
        /// Selects the accel ODR entry for odrIndex, or appends and selects a "Reserved" entry
        /// carrying odrIndex when the code is not offered.
        /// </summary>
        private void DisplayODRSelectedItem(byte odrIndex)
        {
            bool typeNotFound = true;
            foreach (KeyValuePair<string, int> entry in cmbAccODR.Items)
            {
                // The lookup does not depend on entry, and the Key it returns is odrIndex itself.
                // The test therefore matches an item whose Value equals odrIndex, and only when
                // odrIndex is a key of `_ODRSamplingRate`.
                var odrValue = _ODRSamplingRate.Where(p => p.Key == odrIndex).Select(p => new { Key = p.Key, Value = p.Value }).FirstOrDefault();
                if (odrValue != null && Convert.ToByte(entry.Value) == odrValue.Key) 
                {
                    cmbAccODR.SelectedItem = entry;
                    typeNotFound = false;
                    break;
                }
            }

            // For example, code 12 (1600 Hz) while power optimized with a bound of 10 is not in
            // the list, so "Reserved" with value 12 is appended. PopulateAccelODR clears the list
            // first, so an earlier Reserved entry is gone by then.
            if (typeNotFound)
            {
                // The temporary dictionary only produces a KeyValuePair of the same type as the
                // other items.
                Dictionary<string, int> reservedODR = new Dictionary<string, int>();
                reservedODR.Add("Reserved", odrIndex);
                foreach (KeyValuePair<string, int> entry in reservedODR)
                {
                    cmbAccODR.Items.Add(entry); 
                    cmbAccODR.SelectedItem = entry;
                }
            }
        }

        private void PopulateGyroODR()
        {
            // Uses the stored gyro ODR code. This throws if "Reserved" is already present, which
            // is why HandleGyroODR clears `_reservedGyroODR` first.
            _reservedGyroODR.Add("Reserved", SensorObject.ObjBmiAsic._bmy4xyMMP.GyroODR);

            foreach (KeyValuePair<string, int> entry in _reservedGyroODR)
            {
                cmbGyroODR.Items.Add(entry);
                cmbGyroODR.SelectedItem = entry;
            }
        }

        private void PopulateGyroBW(byte index)
        {
            // Adds a new entry on each call; HandleGyroBW removes the previous one before calling
            // here.
            cmbGyroBW.Items.Add(new DictionaryEntry("Reserved", 3));
            foreach (DictionaryEntry item in cmbGyroBW.Items)
            {
                if (Convert.ToByte(item.Value) == index)
                {
                    cmbGyroBW.SelectedItem = item;
                    break;
                }
            }
        }

        /// <summary>
        /// The "Reserved" entry carries the received index, so the loop selects it unless an
        /// earlier entry has the same value. Convert.ToByte throws OverflowException for an index
        /// above 255.
        /// </summary>
        private void PopulateMagODR(int index)
        {
            cmbMagODR.Items.Add(new DictionaryEntry("Reserved", index));
            foreach (DictionaryEntry item in cmbMagODR.Items)
            {
                if (Convert.ToByte(item.Value) == index)
                {
                    cmbMagODR.SelectedItem = item;
                    break;
                }
            }
        }

        /// <summary>
        /// When performance optimized is selected, the code must belong to the continuous-filter
        /// collection or `_reserved` is shown. In the other mode, an unmatched code leaves the
        /// selection and AccelBW unchanged.
        /// </summary>
        private void DisplayBWSelectedItem(byte bandwidthIndex)
        {
            // Unboxing a null SelectedItem to DictionaryEntry throws, so a performance mode must
            // already be selected.
            if (((DictionaryEntry)cmbAccPerformanceMode.SelectedItem).Key.ToString() == _accelPerformanceModeCollections[1])
            {
                if (_accelBWCollectionsForContFiltFuncMode.ContainsValue(bandwidthIndex))
                {
                    foreach (DictionaryEntry item in cmbAccBandwidth.Items)
                    {
                        if (Convert.ToByte(item.Value) == bandwidthIndex)
                        {
                            cmbAccBandwidth.SelectedItem = item;

                            var selectedBWEntry = (DictionaryEntry)cmbAccBandwidth.Items[cmbAccBandwidth.SelectedIndex];
                            AccelBW = selectedBWEntry.Key.ToString();
                            break;
                        }
                    }
                }
                else
                {
                    // `_reserved` is a single shared entry; PopulateAccelBW clears the list before
                    // calling here, so it is not added twice.
                    cmbAccBandwidth.Items.Add(_reserved);
                    cmbAccBandwidth.SelectedItem = _reserved;
                    AccelBW = _reserved.Key.ToString();
                }
            }
            else
            {
                foreach (DictionaryEntry item in cmbAccBandwidth.Items)
                {
                    if (Convert.ToByte(item.Value) == bandwidthIndex)
                    {
                        cmbAccBandwidth.SelectedItem = item;

                        var selectedBWEntry = (DictionaryEntry)cmbAccBandwidth.Items[cmbAccBandwidth.SelectedIndex];
                        AccelBW = selectedBWEntry.Key.ToString();
                        break;
                    }
                }
            }
        }

        #endregion

        #region "Alignment"

        /// <summary>
        /// Places labels in column 0 and their controls in column 1 of each table. Gyro rows are
        /// ODR 0, bandwidth 1, performance 2, noise 3, range header 4 and primary range 5.
        /// </summary>
        private void AlignGeneralSettings()
        {
            tlbGyroSettings.Controls.Add(cmbGyroPerformanceMode, 1, 2);
            tlbGyroSettings.Controls.Add(lblGyroPerformanceMode, 0, 2);

            tlbGyroSettings.Controls.Add(lblGyroODR, 0, 0);
            tlbGyroSettings.Controls.Add(cmbGyroODR, 1, 0);

            tlbGyroSettings.Controls.Add(lblGyroBW, 0, 1);
            tlbGyroSettings.Controls.Add(cmbGyroBW, 1, 1);

            tlbGyroSettings.Controls.Add(lblGyroRange, 0, 4);
            tlbGyroSettings.Controls.Add(lblPrimaryRange, 0, 5);
            tlbGyroSettings.Controls.Add(cmbGyroPrimaryRange, 1, 5);

            tlbGyroSettings.Controls.Add(lblNoisePerformance, 0, 3);
            tlbGyroSettings.Controls.Add(cmbGyroNoisePerformanceMode, 1, 3);

            tlbSensorSettings.Controls.Add(lblAccelEnable, 0, 2);
            tlbSensorSettings.Controls.Add(chkAccelEnable, 1, 2);

            tlbSensorSettings.Controls.Add(chkInterruptStreaming, 1, 0);
            tlbSensorSettings.Controls.Add(lblInterruptstreaming, 0, 0);

            tlbSensorSettings.Controls.Add(lblAdvancePowerSaveMode, 0, 1);
            tlbSensorSettings.Controls.Add(chkAdvancePowerSaveMode, 1, 1);

            tlbSensorSettings.Controls.Add(lblGyroEnable, 0, 3); 
            tlbSensorSettings.Controls.Add(chkGyroEnable, 1, 3);

            tlbSensorSettings.Controls.Add(lblTempEnable, 0, 4);
            tlbSensorSettings.Controls.Add(chkTempEnable, 1, 4);
             
            // For every sensor other than "BMI290", one byte of the ENABLE register is requested,
            // all bits from position zero. ReadType is set first, so the request is tagged
            // Initialize when it is issued.
            if (SensorName != "BMI290")
            {
                //Sensors Enable Read Operation
                ReadType = ReadRequestType.Initialize;
                SensorObject.ObjBmiAsic.ReadBytes(RegisterVariable.ENABLE, (byte)BitsExtracted.ALL, (byte)BitsPosition.PositionZero, 1);
            }
        }

        private void PopulateAccelBW()
        {
            cmbAccBandwidth.Items.Clear();

            // Index 0 uses the CIC bandwidth collection; any other index, including -1 when
            // nothing is selected, uses the continuous-filter collection.
            if (cmbAccPerformanceMode.SelectedIndex == 0)
            {
                foreach (var entry in _accelBWCollectionsForCICMode)
                {
                    cmbAccBandwidth.Items.Add(new DictionaryEntry(entry.Key, entry.Value));
                }
            }
            else
            {
                foreach (var entry in _accelBWCollectionsForContFiltFuncMode)
                {
                    cmbAccBandwidth.Items.Add(new DictionaryEntry(entry.Key, entry.Value));
                }
            }

            cmbAccBandwidth.DisplayMember = "Key";
            cmbAccBandwidth.ValueMember = "Value";

            // The order matters: the bandwidth is selected first, then the ODR list is rebuilt
            // because it depends on the stored AccelBW, and only then is the ODR reselected.
            DisplayBWSelectedItem(SensorObject.ObjBmiAsic._bmy4xyMMP.AccelBW);
            PopulateAccelODR();
            DisplayODRSelectedItem(SensorObject.ObjBmiAsic._bmy4xyMMP.AccelODR);
        }

        private void PopulateAccelODR()
        {
            cmbAccODR.Items.Clear();

            // In performance mode the counter starts at 5 and accepts only consecutive codes, so
            // with ODRAccel's codes 1 to 12 in order the list holds 12.5 Hz through 1600 Hz.
            var odrCounter = 5;

            if (cmbAccPerformanceMode.SelectedIndex == 1)
            {
                foreach (KeyValuePair<string, int> entry in ODRAccel)
                {
                    if (entry.Value == odrCounter)
                    {
                        cmbAccODR.Items.Add(entry);
                        odrCounter++;
                    }
                }
            }
            else
            {
                // Here the counter never exceeds the code being tested, so the list effectively
                // keeps codes up to eodrMaxBounds[AccelBW]. For example, AccelBW 2 gives a bound
                // of 9, which keeps 0.78 Hz through 200 Hz.
                odrCounter = 0;
                foreach (KeyValuePair<string, int> entry in ODRAccel)
                {
                    byte[] eodrMaxBounds = { 10, 10, 9, 8, 7, 6, 5, 4 };

                    // AccelBW indexes an eight-entry array, so a stored code above 7 throws
                    // IndexOutOfRangeException.
                    if ((entry.Value >= odrCounter) && !(entry.Value > eodrMaxBounds[SensorObject.ObjBmiAsic._bmy4xyMMP.AccelBW]))
                    {
                        cmbAccODR.Items.Add(entry);
                        odrCounter++;
                    }
                }
            }

            cmbAccODR.DisplayMember = "Key";
            cmbAccODR.ValueMember = "Value";
        }
        #endregion

        /// <summary>
        /// Event occurs when Accel Range value changes.
        /// </summary>
        private void cmbAccRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReadType = ReadRequestType.RegisterAccess;
            // Items[SelectedIndex] throws ArgumentOutOfRangeException when SelectedIndex is -1, so
            // an item must be selected.
            var selectedAccRangeEntry = (DictionaryEntry)cmbAccRange.Items[cmbAccRange.SelectedIndex];
            AccelRange = selectedAccRangeEntry.Key.ToString();

            // Without bTransmit the stored range is left alone, and the plotter below takes
            // whatever `_bmy4xyMMP.AccelRange` already holds.
            if (bTransmit)
            {
                SensorObject.ObjBmiAsic._bmy4xyMMP.AccelRange = Convert.ToByte(selectedAccRangeEntry.Value);
            }

            currentAccelPlotter.Range = SensorObject.ObjBmiAsic._bmy4xyMMP.AccelRange;

            // Codes missing from `_accelRangeConfig` leave GRANGE unchanged. When present, the
            // streaming ASIC and the local streaming data get the same value, so both scale
            // samples alike.
            if (_accelRangeConfig.ContainsKey(SensorObject.ObjBmiAsic._bmy4xyMMP.AccelRange))
            {
                SensorObject.ObjBmiAsic.StreamingAsic.Accel.GRANGE = (byte)_accelRangeConfig[SensorObject.ObjBmiAsic._bmy4xyMMP.AccelRange];
                _accelStreamingData.GRANGE = (byte)_accelRangeConfig[SensorObject.ObjBmiAsic._bmy4xyMMP.AccelRange];
            }

            // Resets whichever unit view is checked, so plotted values are rescaled for the new
            // range.
            if (currentAccelPlotter.Gunit.Checked)
            {
                currentAccelPlotter.GUnitReset();
            }
            if (currentAccelPlotter.LSBUnits.Checked)
            {
                currentAccelPlotter.LSBUnitsReset();
            }
            if (currentAccelPlotter.MsUnits.Checked)
            {
                currentAccelPlotter.MsUnitsReset();
            }

            // While streaming, the export is marked for a new header, streaming is stopped, and
            // after a pause it is restarted with the new range. Join on the current thread simply
            // blocks the UI thread for 500 ms.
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
        /// Event occurs when Accel Bandwidth value changes.
        /// </summary> 
        private void cmbAccBandwidth_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectionChangeCommitted is raised only by user selection, not by the SelectedItem
            // assignments in DisplayBWSelectedItem, so reflecting a received value does not
            // re-enter this handler.
            Cursor = Cursors.WaitCursor;
            ReadType = ReadRequestType.RegisterAccess;
            var selectedAccBandwidthEntry = (DictionaryEntry)cmbAccBandwidth.Items[cmbAccBandwidth.SelectedIndex];
            AccelBW = selectedAccBandwidthEntry.Key.ToString();

            if (bTransmit)
            {
                SensorObject.ObjBmiAsic._bmy4xyMMP.AccelBW = Convert.ToByte(selectedAccBandwidthEntry.Value);
                // This extra 500 ms wait follows storing the new bandwidth and comes before any
                // streaming restart below.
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
            // The wait cursor covers both the store and the streaming restart and is restored only
            // at the end.
            Cursor = Cursors.Default;
        }
    }
}
