/*
 * Shows a sensor's feature configuration as one AddressBlockUserControl per address block and
 * moves values between those controls and the sensor. SetFeaturesInfo builds the controls and sums
 * the byte size of the contiguous configuration image, and the first idle cycle after construction
 * triggers one read. A read requests that image in one DMA transfer, then issues GPIO,
 * feature-enable and per-page DMR reads, waiting on WaitDMAResponse between steps; SetControlData
 * splits a returned image buffer across the controls in list order. A write concatenates the image
 * blocks, writes GPIO and feature-enable registers directly, and writes each DMR page by switching
 * register 0x2F and restoring CurrentDMRPage. After reads and writes the shared GPIOFeatureMap is
 * rebuilt and GPIOMappingUpdated is raised.
 */
using BMy42.Properties;
using BSTAsics;
using BSTProtocol;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace BMy42
{
    public partial class ConfigForm : Form
    {
        /// <summary>
        /// Signature of the notification raised at the end of SetControlData, a write and a read,
        /// once the sensor's GPIOFeatureMap has been rebuilt.
        /// </summary>
        public delegate void OutputMappingUpdated();
        public event OutputMappingUpdated GPIOMappingUpdated;
        /// <summary>
        /// Controls in creation order, which is the order image bytes are split and concatenated
        /// in. Every entry's Tag holds its AddressBlock, and the casts throughout this class rely
        /// on that; in hearables mode it also holds the feature_enable control, which is not placed
        /// on the panel.
        /// </summary>
        private List<AddressBlockUserControl> _objCtrlList = new List<AddressBlockUserControl>();
        private BMy42 _bmy4XY;
        /// <summary>
        /// Byte threshold: when a BMA4xy image is larger than this, the sensor is switched to burst
        /// continuous writes.
        /// </summary>
        private byte _singlePacketLength = 48;

        public ConfigForm(BMy42 bmy4xySensor)
        {
            // Kept before InitializeComponent runs; every register access in this form goes
            // through this object.
            _bmy4XY = bmy4xySensor;
            InitializeComponent();
            this.flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
            // The handler unsubscribes itself after its first call, so this triggers exactly one
            // initial read once the message loop goes idle.
            Application.Idle += Application_Idle;
        }

        /// <summary>
        /// Allocated with one slot per GPIO address by ReadGPIORegisters; this class only sizes it
        /// and does not fill it.
        /// </summary>
        public byte[] GPIOData { get; set; }

        public byte[] FeatureEnableRegisters { get; set; }

        /// <summary>
        /// Armed by ReadFeatureEnableRegisters and cleared by
        /// SetControlDataForFeatureEnableRegisters, so only the first data delivery after a request
        /// is applied.
        /// </summary>
        public bool _featureEnableRead { get; set; } = false;

        /// <summary>
        /// Holds the bytes of the last DMR page response; ReadDMRPage slices its result from here
        /// after the wait.
        /// </summary>
        public byte[] _dmrContent { get; set; }

        /// <summary>
        /// Reference to the page-3 DMR contents of a BMI290, set in ReadDMRPage; HmcModeUpdated
        /// modifies it in place and PerformWriteHmcCorrectionValues reads bytes 2 and 3 from it.
        /// </summary>
        public byte[] _bmi290HoConfiguration { get; set; }

        /// <summary>
        /// Page number written back to 0x2F after every page access, so the sensor is left on this
        /// page.
        /// </summary>
        public byte CurrentDMRPage { get; set; }

        public int NumberOfGPIORegisters { get; set; }

        public int NumberOfFeatureEnableRegisters { get; set; }

        public bool GPIORegistersRead { get; set; }

        /// <summary>
        /// Mirrors NeedBurstContinuousWrite at the start of a read and is set true before a burst
        /// write.
        /// </summary>
        public bool DMAResponseNeeded { get; set; }

        private List<AddressBlock> _listOfFeatures = new List<AddressBlock>();

        private const string _featureEnable = "feature_enable";

        public bool IsWriteRequestSend { get; set; } = false;
        /// <summary>
        /// Byte length of the contiguous configuration image, two bytes per register word; 0 means
        /// a read skips the DMA request.
        /// </summary>
        public int SizeOfDMAMemory { get; set; } = 0;

        /// <summary>
        /// Set true and false by ButtonConfigWrite_Click and ButtonConfigRead_Click respectively,
        /// marking which kind of request was sent last.
        /// </summary>
        public bool ReadRequestSend { get; set; } = true;

        [System.ComponentModel.DefaultValue(false)]
        public bool CloseForm { get; set; }

        public bool StreamingInProgress { get; set; }
        /// <summary>
        /// Reset before each request and waited on with a timeout; code continues after the timeout
        /// without checking whether the event was set.
        /// </summary>
        public ManualResetEvent WaitDMAResponse { get; set; } = new ManualResetEvent(false);

        /// <summary>
        /// Replaces the block list and rebuilds every control, choosing the hearables layout when a
        /// BMA456 hearable is connected.
        /// </summary>
        public void SetFeaturesInfo(List<AddressBlock> listOfFeatures)
        {
            _listOfFeatures = listOfFeatures;
            if (_bmy4XY.BMA456HearableConnected)
            {
                GenerateTableBMA456Hearables(_listOfFeatures);
            }
            else
            {
                GenerateTable(_listOfFeatures);
            }
        }

        /// <summary>
        /// Builds one control per displayed block and recomputes SizeOfDMAMemory. The size counts
        /// Range*2 bytes per block that is not output, DMR, dmr, uc, uc_com, hw_*, hif or a DMR
        /// page; for example blocks of Range 4 and 6 give 20 bytes.
        /// </summary>
        public void GenerateTable(List<AddressBlock> listOfFeatures)
        {
            SizeOfDMAMemory = 0;
            listOfFeatures.ForEach(delegate (AddressBlock block)
            {
                // These exclusions must match the blocks SetControlData and the write skip, or
                // image offsets shift.
                if (block.Name != "output" && !block.Name.StartsWith("DMR_") && block.Name != "dmr" && block.Name != "uc" && block.Name != "uc_com" && !block.Name.StartsWith("hw_") && !block.IsDMRPage && block.Name != "hif")
                {
                    SizeOfDMAMemory += (block.Range * 2);
                }
            });
            flowLayoutPanel1.Controls.Clear();
            _objCtrlList.Clear();
            foreach (AddressBlock obj in _listOfFeatures)
            {
                if (obj.Name == "uc_com" || obj.Name == "hw_int" || obj.Name == "dmr" || obj.Name == "uc" || obj.Name.StartsWith("unused_features") || obj.Name == "hif")
                {
                    continue;
                }
                // For the sensor whose MMP bytes are 160 and RevIdforBMI263C3Sample, the block
                // named Reserved gets no control.
                if ((_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[0] == 160) && (_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[1] == _bmy4XY.RevIdforBMI263C3Sample) && (obj.Name == "Reserved"))
                {
                    continue;
                }
                AddressBlockUserControl addressBlockUserControl = new AddressBlockUserControl(_bmy4XY);
                // Only this layout wires the callback, so HmcModeUpdated never runs for hearables
                // controls.
                addressBlockUserControl.HmcModeUpdated = new Action(HmcModeUpdated);
                addressBlockUserControl.AutoScroll = true;
                addressBlockUserControl.TabIndex = 2;
                addressBlockUserControl.grpLabel.Text = obj.Name;
                _objCtrlList.Add(addressBlockUserControl);
                // Output and legacy DMR blocks are shown with width 8; this changes the shared
                // AddressBlock object itself.
                if (obj.Name.StartsWith("DMR_") || obj.Name == "output")
                {
                    obj.Width = 8;
                }
                addressBlockUserControl.SetFeatureInfo(obj);
                addressBlockUserControl.Tag = obj;
                flowLayoutPanel1.Controls.Add(addressBlockUserControl);
            }
            // The flag is only ever set here, never cleared, so it stays true after a table
            // rebuild with a smaller image.
            if (SizeOfDMAMemory > _singlePacketLength && (_bmy4XY.CurrentSensorType == BMy42.SensorType.BMA4xy))
            {
                _bmy4XY.NeedBurstContinuousWrite = true;
            }
        }

        /// <summary>
        /// Hearables layout: feature_enable is built first so every other block can be configured
        /// against its register fields. Any exception stops the build and is only printed, leaving
        /// the panel with whatever controls were added so far.
        /// </summary>
        public void GenerateTableBMA456Hearables(List<AddressBlock> listOfFeatures)
        {
            try
            {
                SizeOfDMAMemory = 0;
                listOfFeatures.ForEach(delegate (AddressBlock block)
                {
                    if (block.Name != "output" && !block.Name.StartsWith("DMR_") && block.Name != "dmr" && block.Name != "uc" && block.Name != "uc_com" && !block.Name.StartsWith("hw_") && !block.IsDMRPage && block.Name != "hif")
                    {
                        SizeOfDMAMemory += (block.Range * 2);
                    }
                });
                flowLayoutPanel1.Controls.Clear();
                _objCtrlList.Clear();
                // The list is empty here, so the feature_enable control becomes _objCtrlList[0].
                foreach (AddressBlock ist in _listOfFeatures)
                {
                    if (ist.Name == _featureEnable)
                    {
                        AddressBlockUserControl objCtrl = new AddressBlockUserControl(_bmy4XY);
                        objCtrl.AutoScroll = true;
                        objCtrl.TabIndex = 2;
                        objCtrl.grpLabel.Text = ist.Name;
                        _objCtrlList.Add(objCtrl);
                        if (ist.Name.StartsWith("DMR_") || ist.Name == "output")
                        {
                            ist.Width = 8;
                        }
                        objCtrl.SetFeaturesInfoBMA456Hearables(ist, null, null);
                        objCtrl.Tag = ist;
                        if (ist.Name != _featureEnable)
                        {
                            flowLayoutPanel1.Controls.Add(objCtrl);
                        }
                    }
                }
                // Each later block is passed the block and RegistertoFieldCtrl of _objCtrlList[0],
                // which is the feature_enable control when the first loop found one.
                foreach (AddressBlock obj in _listOfFeatures)
                {
                    if (obj.Name == "uc_com" || obj.Name == "hw_int" || obj.Name == "dmr" || obj.Name == "uc" || obj.Name.StartsWith("unused_features") || obj.Name == "hif" || obj.Name == _featureEnable)
                    {
                        continue;
                    }
                    AddressBlockUserControl addressBlockUserControl = new AddressBlockUserControl(_bmy4XY);
                    addressBlockUserControl.AutoScroll = true;
                    addressBlockUserControl.TabIndex = 2;
                    addressBlockUserControl.grpLabel.Text = obj.Name;
                    _objCtrlList.Add(addressBlockUserControl);
                    if (obj.Name.StartsWith("DMR_") || obj.Name == "output")
                    {
                        obj.Width = 8;
                    }
                    AddressBlock aBlock = (AddressBlock)_objCtrlList[0].Tag;
                    addressBlockUserControl.SetFeaturesInfoBMA456Hearables(aBlock, _objCtrlList[0].RegistertoFieldCtrl, obj);
                    addressBlockUserControl.Tag = obj;
                    flowLayoutPanel1.Controls.Add(addressBlockUserControl);
                }
                if (SizeOfDMAMemory > _singlePacketLength && (_bmy4XY.CurrentSensorType == BMy42.SensorType.BMA4xy))
                {
                    _bmy4XY.NeedBurstContinuousWrite = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Same path as pressing Read, with null sender and arguments.
        /// </summary>
        public void ReadData()
        {
            ButtonConfigRead_Click(null, null);
        }

        /// <summary>
        /// Splits an image buffer across the image controls in list order, each taking Range*2
        /// bytes. For example blocks of Range 4 then 6 take bytes 0 to 7 and 8 to 19. The GPIO map
        /// is rebuilt from each control after its data is set.
        /// </summary>
        public void SetControlData(byte[] data)
        {
            int index = 0;
            if (_bmy4XY.GPIOFeatureMap != null)
            {
                _bmy4XY.GPIOFeatureMap.Clear();
            }
            if (_bmy4XY.BMA456HearableConnected)
            {
                foreach (AddressBlockUserControl ctrl in _objCtrlList)
                {
                    AddressBlock aBlock = (AddressBlock)ctrl.Tag;
                    // In hearables mode only feature_enable and output are skipped; DMR blocks
                    // stay in the offset count.
                    if (aBlock.Name != _featureEnable && aBlock.Name != "output")
                    {
                        ctrl.SetData(data.Skip(index).Take(aBlock.Range * 2).Select(x => Convert.ToByte(x)).ToArray());
                        if (aBlock.Name == "general_settings")
                        {
#pragma warning disable B1102 // Downcasting
                            // Little-endian word: bytes 0x34 then 0x12 at the block start give
                            // version 0x1234.
                            _bmy4XY._versionNumber = (ushort)((data[index + 1] << 8) | data[index]);
#pragma warning restore B1102 // Downcasting
                        }
                        index += (aBlock.Range * 2);
                        if (ctrl.GPIOFeatureMap.Count > 0)
                        {
                            UpdateGPIOFeatureMap(ctrl.GPIOFeatureMap);
                        }
                    }
                }
            }
            else
            {
                foreach (AddressBlockUserControl ctrl in _objCtrlList)
                {
                    AddressBlock aBlock = (AddressBlock)ctrl.Tag;
                    if (aBlock.Name != "output" && !aBlock.Name.StartsWith("DMR_") && !aBlock.IsDMRPage)
                    {
                        ctrl.SetData(data.Skip(index).Take(aBlock.Range * 2).Select(x => Convert.ToByte(x)).ToArray());
                        if (aBlock.Name == "general_settings")
                        {
#pragma warning disable B1102 // Downcasting
                            _bmy4XY._versionNumber = (ushort)((data[index + 1] << 8) | data[index]);
#pragma warning restore B1102 // Downcasting
                        }
                        index += (aBlock.Range * 2);
                        if (ctrl.GPIOFeatureMap.Count > 0)
                        {
                            UpdateGPIOFeatureMap(ctrl.GPIOFeatureMap);
                        }
                    }
                }
            }
            GPIOMappingUpdated();
        }

        /// <summary>
        /// Merges a control's pin-to-feature entries into the sensor map; a pin already present
        /// gets the new name appended after a slash, such as "a/b".
        /// </summary>
        private void UpdateGPIOFeatureMap(Dictionary<ushort, string> dict)
        {
            foreach (ushort key in dict.Keys)
            {
                if (_bmy4XY.GPIOFeatureMap.ContainsKey(key))
                {
                    string text = _bmy4XY.GPIOFeatureMap[key];
                    text = text + "/" + dict[key];
                    _bmy4XY.GPIOFeatureMap[key] = text;
                }
                else
                {
                    _bmy4XY.GPIOFeatureMap.Add(key, dict[key]);
                }
            }
        }

        /// <summary>
        /// Sends the whole buffer to the single output control; Single throws
        /// InvalidOperationException when there is no output control or more than one.
        /// </summary>
        public void SetControlDataForOutput(byte[] data)
        {
            var index = 0;
            AddressBlockUserControl test = _objCtrlList.Where(ctrl => ((AddressBlock)ctrl.Tag).Name == "output").Single<AddressBlockUserControl>();
            if (test != null)
                test.SetData(data.Skip(index).Take(data.Length).Select(x => Convert.ToByte(x)).ToArray());
        }

        /// <summary>
        /// Applies data only while a feature-enable read is pending, then disarms so later
        /// deliveries are ignored.
        /// </summary>
        public void SetControlDataForFeatureEnableRegisters(byte[] data)
        {
            var index = 0;
            if (_featureEnableRead)
            {
                AddressBlockUserControl test = _objCtrlList.Where(ctrl => ((AddressBlock)ctrl.Tag).Name == _featureEnable).Single<AddressBlockUserControl>();
                if (test != null)
                    test.SetData(data.Skip(index).Take(data.Length).Select(x => Convert.ToByte(x)).ToArray());
                _featureEnableRead = false;
            }
        }

        /// <summary>
        /// Writes every block back to the sensor and then reads the image back. GPIO and
        /// feature-enable values go to their own registers, and DMR pages are written afterwards by
        /// WriteDMRPages.
        /// </summary>
        private void ButtonConfigWrite_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            byte[] configData = null;
            _bmy4XY.ReadType = BMy42.ReadRequestType.ImageConfiguration;
            IsWriteRequestSend = true;
            // The map is cleared here and repopulated only from DMR page controls in WriteDMRPages
            // before the event is raised.
            if (_bmy4XY.GPIOFeatureMap != null)
            {
                _bmy4XY.GPIOFeatureMap.Clear();
            }
            foreach (AddressBlockUserControl ctrl in _objCtrlList)
            {
                AddressBlock block = (AddressBlock)ctrl.Tag;
                if (block.Name == "output")
                {
                    WriteGPIORegisters(ctrl.GetData());
                }
                else if (block.Name == _featureEnable)
                {
                    ConfigureGPIOForBMA456Hearables(ctrl.GetData());
                }
                else if (!block.Name.StartsWith("DMR_") && !block.IsDMRPage)
                {
                    // Image blocks are appended in list order, so byte order matches the offsets
                    // SetControlData uses on the way back.
                    if (configData == null)
                        configData = ctrl.GetData();
                    else
                        configData = configData.Concat(ctrl.GetData()).ToArray();
                }
            }
            if (configData != null)
            {
                // Large BMA4xy images use one burst transfer without response and a longer pause;
                // smaller ones use a plain DMA register write.
                if (_bmy4XY.NeedBurstContinuousWrite)
                {
                    DMAResponseNeeded = true;
                    _bmy4XY.SensorObject.ObjBmiAsic.BurstContinuousWrite((byte)94, configData, EWriteRespone.WithoutResponse, EWriteMode.NORMAL_MODE, (byte)200, (byte)1, (byte)0);
                    // Join on the current thread with a timeout acts as a pause of that many
                    // milliseconds.
                    Thread.CurrentThread.Join(1000);
                }
                else
                {
                    _bmy4XY.SensorObject.ObjBmiAsic.WriteDMARegisters((byte)94, configData);
                    Thread.CurrentThread.Join(300);
                }
                // Requests the image again so the controls show what the sensor actually holds.
                _bmy4XY.SensorObject.ObjBmiAsic.ReadImage(0);
                Thread.CurrentThread.Join(500);
            }
            WriteDMRPages();                  
            GPIOMappingUpdated();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Writes each DMR page that has controls, pages 0 to 7, as one 16-byte block. Every
        /// control's bytes are placed at BaseAddress*2; a block at BaseAddress 2 with six data
        /// bytes fills bytes 4 to 9. Bytes no control covers are sent as 0, and Array.Copy throws
        /// if a block would run past byte 16.
        /// </summary>
        private void WriteDMRPages()
        {
            int n = 16;
            var dmrPages = _objCtrlList.Where(ctrl => ((AddressBlock)ctrl.Tag).IsDMRPage).Select(ctrl => (AddressBlock)ctrl.Tag);
            if (!dmrPages.Any())
                return;
            for (int pageIndex = 0; pageIndex < 8; pageIndex++)
            {
                var controls = _objCtrlList.Where(ctrl => ((AddressBlock)ctrl.Tag).DMRPageNo == pageIndex && ((AddressBlock)ctrl.Tag).IsDMRPage).ToList();
                if (!controls.Any())
                    continue;
                byte[] configData = new byte[n];
                bool write = false;
                foreach (var ctrl in controls)
                {
                    var block = (AddressBlock)ctrl.Tag;
                    byte[] data = ctrl.GetData();
                    // A page is written only if at least one of its controls returned data.
                    if (data != null)
                    {
                        Array.Copy(data, 0, configData, block.BaseAddress * 2, data.Length);
                        write = true;
                    }
                    if (ctrl.GPIOFeatureMap.Count > 0)
                    {
                        UpdateGPIOFeatureMap(ctrl.GPIOFeatureMap);
                    }
                }
                if (write)
                {
                    // 0x2F is read and waited on before switching pages, then restored to
                    // CurrentDMRPage after the 16 bytes go to 0x30.
                    WaitDMAResponse.Reset();
                    _bmy4XY.SensorObject.ObjBmiAsic.Read((byte)0x2F); //  read  DMR_CFG_0
                    WaitDMAResponse.WaitOne(2000);
                    var pageNo = ((AddressBlock)controls[0].Tag).DMRPageNo;
                    _bmy4XY.SensorObject.ObjBmiAsic.Write((byte)0x2F, pageNo); //  write DMR_CFG_0
                    _bmy4XY.SensorObject.ObjBmiAsic.WriteBytes((byte)0x30, configData, (byte)1, (byte)0);
                    Thread.CurrentThread.Join(50);
                    _bmy4XY.SensorObject.ObjBmiAsic.Write((byte)0x2F, CurrentDMRPage); //  write DMR_CFG_0
                }
            }
        }

        /// <summary>
        /// Issues one single-register read per GPIO address with a 300 ms pause after each; BMI263
        /// over I2C reads ExtraBytesforI2CSingleRegister bytes instead of one.
        /// </summary>
        private void ReadGPIORegisters()
        {
            NumberOfGPIORegisters = _bmy4XY.reader.spiAddressOfGPIO.Count;
            GPIOData = new byte[NumberOfGPIORegisters];
            GPIORegistersRead = true;
            foreach (int regAddress in _bmy4XY.reader.spiAddressOfGPIO)
            {
                if (_bmy4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.I2C)
                {
                    if (_bmy4XY.Bmi2xyVariant == BMy42.BMI2xyVariants.BMI263)
                    {
                        _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes((byte)regAddress, _bmy4XY.ExtraBytesforI2CSingleRegister, (byte)0, (byte)1);
                    }
                    else
                    {
                        _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes((byte)regAddress, (byte)1, (byte)0, (byte)1);
                    }
                }
                else
                {
                    _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes((byte)regAddress, (byte)1, (byte)0, (byte)1);
                }
                Thread.CurrentThread.Join(300);
            }
        }

        /// <summary>
        /// Arms the pending flag and requests registers 0x28 and 0x29 one byte at a time, pausing
        /// 300 ms after each.
        /// </summary>
        private void ReadFeatureEnableRegisters()
        {
            _featureEnableRead = true;
            NumberOfFeatureEnableRegisters = 2;
            FeatureEnableRegisters = new byte[2];
          
                _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes((byte)0x28, (byte)1, (byte)0, (byte)1);
                Thread.CurrentThread.Join(300);
                _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes((byte)0x29, (byte)1, (byte)0, (byte)1);
                Thread.CurrentThread.Join(300);
        }

        /// <summary>
        /// Reads one DMR page by selecting it through 0x2F, reading 16 bytes from 0x30 and
        /// restoring CurrentDMRPage. Returns an empty array when _dmrContent is null. In this class
        /// the read path calls it with legacy false.
        /// </summary>
        private byte[] ReadDMRPage(AddressBlock block, bool legacy = true)
        {
            WaitDMAResponse.Reset();
            if (_bmy4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.I2C)
            {
                if (_bmy4XY.Bmi2xyVariant == BMy42.BMI2xyVariants.BMI263)
                {
                    _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes((byte)0x2F, _bmy4XY.ExtraBytesforI2CSingleRegister, (byte)0, (byte)1);
                }
                else
                {
                    _bmy4XY.SensorObject.ObjBmiAsic.Read((byte)0x2F);
                }
            }
            else
            {
                _bmy4XY.SensorObject.ObjBmiAsic.Read((byte)0x2F);
            }
            WaitDMAResponse.WaitOne(2000);
            if (legacy)
            {
                // The page number is the text after the first four characters of the name, so
                // "DMR_3" selects page 3; a non-numeric rest throws FormatException.
                byte regValue = Convert.ToByte(block.Name.Substring(4));
                _bmy4XY.SensorObject.ObjBmiAsic.Write((byte)0x2F, regValue);
                Thread.CurrentThread.Join(50);
                WaitDMAResponse.Reset();
                _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes((byte)0x30, (byte)16, (byte)0, (byte)1);
                WaitDMAResponse.WaitOne(2000);
                _bmy4XY.SensorObject.ObjBmiAsic.Write((byte)0x2F, CurrentDMRPage);
                Thread.CurrentThread.Join(50);
                if (_dmrContent == null)
                {
                    return new byte[0];
                }
                else
                {
                    return _dmrContent.Select(item => Convert.ToByte(item)).ToArray();
                }
            }
            else
            {
                _bmy4XY.SensorObject.ObjBmiAsic.Write((byte)0x2F, block.DMRPageNo);
                Thread.CurrentThread.Join(50);
                WaitDMAResponse.Reset();
                if (_bmy4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.I2C)
                {
                    if (_bmy4XY.Bmi2xyVariant == BMy42.BMI2xyVariants.BMI263)
                    {
                        // BMI263 over I2C asks for ExtraByteInI2C bytes beyond the 16-byte page.
                        _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes((byte)0x30, (byte)(16 + _bmy4XY.ExtraByteInI2C), (byte)0, (byte)1);
                    }
                    else
                    {
                        _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes((byte)0x30, (byte)16, (byte)0, (byte)1);
                    }
                }
                else
                {
                    _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes((byte)0x30, (byte)16, (byte)0, (byte)1);
                }
                WaitDMAResponse.WaitOne(2000);
                _bmy4XY.SensorObject.ObjBmiAsic.Write((byte)0x2F, CurrentDMRPage);
                Thread.CurrentThread.Join(50);
                if (_dmrContent == null)
                {
                    return new byte[0];
                }
                else
                {
                    if (block.DMRPageNo == 0)
                    {
#pragma warning disable B1101 // Downcasting
                        // Byte 12 of page 0 holds a 7-bit two's-complement value: bit 6 set means
                        // negative, so 0x45 gives 0x45 - 0x80 = -59, while 0x3F stays 63.
                        var gyroCrossSenseValue = Convert.ToByte(_dmrContent[12] & 0x7F);
#pragma warning restore B1101 // Downcasting
                        if (((gyroCrossSenseValue & 0x40) >> 6) == 0x01)
                        {
                            _bmy4XY.SignExtendedGyroCrossSenseValue = (short)(gyroCrossSenseValue - 0x80);
                        }
                        else
                        {
                            _bmy4XY.SignExtendedGyroCrossSenseValue = gyroCrossSenseValue;
                        }
                    }
                    var output = new byte[block.Range * 2];
                    // The block's slice starts at BaseAddress*2; BaseAddress 4 with Range 2 copies
                    // bytes 8 to 11.
                    Array.Copy(_dmrContent, block.BaseAddress * 2, output, 0, block.Range * 2);
                    if (block.Name == "general_settings")
                    {
#pragma warning disable B1102 // Downcasting
                        _bmy4XY._versionNumber = (ushort)((output[1] << 8) | output[0]);
#pragma warning restore B1102 // Downcasting
                    }
                    // For a BMI290, page 3 is kept for HMC handling and page 5 may be saved as
                    // correction values.
                    if (_bmy4XY.SensorName == "BMI290")
                    {
                        if (block.DMRPageNo == 3)
                        {
                            _bmi290HoConfiguration = _dmrContent;
                        }
                        else if (block.DMRPageNo == 5)
                        {
                            PerformWriteHmcCorrectionValues(_dmrContent);
                        }
                    }
                    return output;
                }
            }
        }

        /// <summary>
        /// Writes the output block's bytes from register 0x1E; skipped for BMA4xy sensors or when
        /// the control returned null.
        /// </summary>
        private void WriteGPIORegisters(byte[] data)
        {
            if (data != null && _bmy4XY.CurrentSensorType != BMy42.SensorType.BMA4xy)
            {
                _bmy4XY.SensorObject.ObjBmiAsic.WriteBytes((byte)0x1E, data, (byte)1, (byte)0);
            }
        }

        /// <summary>
        /// Writes the first byte to 0x28 and the second to 0x29 with a 500 ms pause after each.
        /// </summary>
        private void ConfigureGPIOForBMA456Hearables(byte[] data)
        {
            if (data != null && data.Any())
            {
                _bmy4XY.SensorObject.ObjBmiAsic.Write((byte)0x28, data[0]);
                Thread.CurrentThread.Join(500);
                _bmy4XY.SensorObject.ObjBmiAsic.Write((byte)0x29, data[1]);
                Thread.CurrentThread.Join(500);
            }
        }

        private void UnRegisterEvent()
        {
            Application.Idle -= Application_Idle;
        }

        /// <summary>
        /// Reads everything: the DMA image first, waiting up to 2 s, then per control GPIO
        /// registers, feature-enable registers in hearables mode, or DMR pages otherwise. In
        /// hearables mode DMR pages are not read because of the else-if.
        /// </summary>
        private void ButtonConfigRead_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            int delay = 2000;
            _bmy4XY.ReadType = BMy42.ReadRequestType.ImageConfiguration;
            IsWriteRequestSend = false;
            if (_bmy4XY.GPIOFeatureMap != null)
            {
                _bmy4XY.GPIOFeatureMap.Clear();
            }
            if (SizeOfDMAMemory > 0)
            {
                _bmy4XY.ReadType = BMy42.ReadRequestType.ImageConfiguration;
                IsWriteRequestSend = false;

                if (_bmy4XY.NeedBurstContinuousWrite)
                {
                    DMAResponseNeeded = true;
                }
                else
                {
                    DMAResponseNeeded = false;
                }
                WaitDMAResponse.Reset();
                if (_bmy4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.I2C)
                {
                    if (_bmy4XY.Bmi2xyVariant == BMy42.BMI2xyVariants.BMI263)
                    {
                        // BMI263 over I2C requests ExtraByteInI2C bytes beyond the image size.
                        _bmy4XY.SensorObject.ObjBmiAsic.ReadDMARegisters((byte)94, (ushort)(SizeOfDMAMemory + _bmy4XY.ExtraByteInI2C));
                    }
                    else
                    {
                        _bmy4XY.SensorObject.ObjBmiAsic.ReadDMARegisters((byte)94, (ushort)SizeOfDMAMemory);
                    }
                }
                else
                {
                    _bmy4XY.SensorObject.ObjBmiAsic.ReadDMARegisters((byte)94, (ushort)SizeOfDMAMemory);
                }
                WaitDMAResponse.WaitOne(delay);
            }
            _objCtrlList.ForEach(delegate (AddressBlockUserControl ctrl)
            {
                AddressBlock block = (AddressBlock)ctrl.Tag;
                if (block.Name == "output")
                {
                    WaitDMAResponse.Reset();
                    ReadGPIORegisters();
                    WaitDMAResponse.WaitOne(delay);
                }
                if (_bmy4XY.BMA456HearableConnected)
                {
                    if (block.Name == _featureEnable)
                    {
                        WaitDMAResponse.Reset();
                        ReadFeatureEnableRegisters();
                        WaitDMAResponse.WaitOne(delay);
                    }
                }
                else if (block.IsDMRPage)
                {
                    var data = ReadDMRPage(block, false);
                    // An empty page result clears the control by passing null.
                    if (data.Length == 0)
                    {
                        ctrl.SetData(null);
                    }
                    else
                    {
                        ctrl.SetData(data);
                    }
                    if (_bmy4XY.GPIOFeatureMap != null && ctrl.GPIOFeatureMap.Count > 0)
                    {
                        UpdateGPIOFeatureMap(ctrl.GPIOFeatureMap);
                    }
                }
            });
            GPIOMappingUpdated();
            this.Cursor = Cursors.Default;
        }

        private void ConfigForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Clears the menu check state on every close attempt, including ones turned into a
            // hide.
            _bmy4XY.ImageConfigurationMenuItemCheckState = false;
            if (!CloseForm)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        private void ConfigForm_Load(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
            Console.WriteLine("Config form loaded.");
        }

        /// <summary>
        /// Runs on the first idle cycle only: performs the initial read and then unsubscribes.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            ReadData();
            this.Cursor = Cursors.WaitCursor;
            UnRegisterEvent();
            this.Cursor = Cursors.WaitCursor;
        }

        /// <summary>
        /// Keeps the layout panel 10 pixels from the corner and sized to the window minus margins;
        /// a 1057-wide window gives a 1027-wide panel.
        /// </summary>
        private void ConfigForm_SizeChanged(object sender, EventArgs e)
        {
            this.flowLayoutPanel1.Location = new System.Drawing.Point(10, 10);
            this.flowLayoutPanel1.Width = this.Width - 30;
            this.flowLayoutPanel1.Height = this.Height - 110;
        }

        /// <summary>
        /// Reapplies saved HMC correction values on a BMI290. If values are stored and page 3 has
        /// at least 5 bytes, bytes 0 and 2 of page 3 are set, the page-4 values are written, then a
        /// full write and read follow. Any exception is swallowed with no message.
        /// </summary>
        private void HmcModeUpdated()
        {
            try
            {
                var hmcValues = Settings.Default.HmcValues;
                if (!string.IsNullOrEmpty(hmcValues) && hmcValues != "0")
                {
                    if (_bmi290HoConfiguration == null || _bmi290HoConfiguration.Length < 5)
                    {
                        return;
                    }
                    // This changes the stored page-3 array in place before it is shown and
                    // written.
                    _bmi290HoConfiguration[0] = 1;
                    _bmi290HoConfiguration[2] = 6;
                    var ctrl = _objCtrlList.FirstOrDefault(obj => ((AddressBlock)obj.Tag).DMRPageNo == 3);
                    if (ctrl != null)
                    {
                        ctrl.SetData(_bmi290HoConfiguration);
                    }
                    Thread.CurrentThread.Join(200);
                    PerformSuspendResumeHmc();
                    Thread.CurrentThread.Join(200);
                    ButtonConfigWrite_Click(null, null);
                    Thread.CurrentThread.Join(200);
                    ButtonConfigRead_Click(null, null);
                    MessageBox.Show("BMI290 head orientation HMC correction values updated.", "Development Desktop", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Saves page-5 contents to settings only when fields extracted from the page-3 word match
        /// page 3 and select 2. The word takes byte 2 as its low byte and byte 3 as its high byte,
        /// so 0x1A and 0x00 give 0x001A. Without a page-3 configuration both fields stay 0 and
        /// nothing is saved.
        /// </summary>
        private void PerformWriteHmcCorrectionValues(byte[] dmrContents)
        {
            ushort conditionPageNo = 0, conditionSelect = 0;
            if (_bmi290HoConfiguration != null && _bmi290HoConfiguration.Length >= 5)
            {
                var highByte = _bmi290HoConfiguration[2];
                var lowByte = _bmi290HoConfiguration[3];
                var hmcConditionValue = (ushort)((lowByte << 8) | highByte);
                conditionPageNo = BmyUtility.Instance.ExtractSubHexValueOffsetandLength(3, 2, hmcConditionValue);
                conditionSelect = BmyUtility.Instance.ExtractSubHexValueOffsetandLength(0, 2, hmcConditionValue);
            }
            if (conditionPageNo == 3 && conditionSelect == 2)
            {
                var sb = new StringBuilder();
                // Stored as comma-separated decimals, so bytes 10, 0 and 255 become "10,0,255".
                for (int i = 0; i < dmrContents.Length; i++)
                {
                    sb.Append(dmrContents[i]);
                    if (i != dmrContents.Length - 1)
                    {
                        sb.Append(",");
                    }
                }
                Settings.Default.HmcValues = sb.ToString();
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Parses the saved comma-separated values back to bytes, shows them in the page-4 control
        /// and writes them to page 4 through 0x2F and 0x30, restoring CurrentDMRPage afterwards. A
        /// value that is not a byte throws inside the try and nothing is written.
        /// </summary>
        private void PerformSuspendResumeHmc()
        {
            try
            {
                var hmcValues = Settings.Default.HmcValues;
                if (!string.IsNullOrEmpty(hmcValues) && hmcValues != "0")
                {
                    var correctionValuesArray = hmcValues.Split(',');
                    byte[] correctionValues = new byte[correctionValuesArray.Length];
                    for (int i = 0; i < correctionValuesArray.Length; i++)
                    {
                        correctionValues[i] = byte.Parse(correctionValuesArray[i]);
                    }
                    var ctrl = _objCtrlList.FirstOrDefault(obj => ((AddressBlock)obj.Tag).DMRPageNo == 4);
                    if (ctrl != null)
                    {
                        ctrl.SetData(correctionValues);
                    }
                    WaitDMAResponse.Reset();
                    _bmy4XY.SensorObject.ObjBmiAsic.Read((byte)0x2F); //  read  DMR_CFG_0
                    WaitDMAResponse.WaitOne(2000);
                    _bmy4XY.SensorObject.ObjBmiAsic.Write((byte)0x2F, (byte)0x04); //  write DMR_CFG_0
                    _bmy4XY.SensorObject.ObjBmiAsic.WriteBytes((byte)0x30, correctionValues, (byte)1, (byte)0);
                    Thread.CurrentThread.Join(50);
                    _bmy4XY.SensorObject.ObjBmiAsic.Write((byte)0x2F, CurrentDMRPage); //  write DMR_CFG_0
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
