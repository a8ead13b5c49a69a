/*
 * Finds, downloads and activates a RAM patch image on the connected sensor, then loads that
 * patch's decrypted XML memory map and rebuilds the configuration UI from it.
 * FindRAMPatchFilesAndDownload drives everything: it resets the sensor, picks a group of three
 * file names with SensorCheckFileNameUpdate, and passes them to DownloadRAMAndXmlContent. That
 * method writes the binary in 32-byte blocks through DownloadRAMPatch and WriteData, then builds
 * `reader` and ConfigList from the second file. Shared fields such as `reader`, ConfigList,
 * `_ramUpdate` and `_crtRelatedInformation` carry results between these steps. Other helpers read
 * the chip id, switch the SPI chip select between the primary and multi-IO pins, and tear the view
 * down in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BaseMasterView;
using BSTAsics;
using BSTCommunication;
using BSTMVDLLInterface;
using BSTProtocol;
using BSTSensors;
using BSTUserControlLib;
using XMLConfigData;
using ReadConfiguredData = XMLConfigLib.ReadConfiguredData;
using Utility = BSTUtil.Utility;
namespace BMy42
{
    /// <summary>
    /// Masterview of BMI 16xx.
    /// <para> Contains all the routines for : </para>
    /// <para>  1. Device communication </para>
    /// <para>  2. RAM patch initialization</para>
    /// </summary>
    public partial class BMy42 : BaseSensorView, IMVDLLPlugin
    {
        /// <summary>
        /// A reset and image read happen only when ConfigList already holds a memory map from an
        /// earlier download. The registers 0x53 and 0x54 get written whether or not a file was
        /// found.
        /// </summary>
        private void FindRAMPatchFilesAndDownload()
        {
            #region READ IMAGE
            // The reset command and the image read are skipped on the first download, while
            // ConfigList is still empty.
            if (_firmwareUpdateForm.ConfigList.Count > 0)
            {

                // This flag is raised before the reset.
                InitialiseMagSensor = true;

                // Sensor reset, followed by a 100 ms wait before the image is read back.
                SensorObject.ObjBmiAsic._bmy4xyMMP.ResetSensor = 0xB6;
                Thread.CurrentThread.Join(100);

                // Both branches read the image only when `_ramUpdateAfterUILoad` is set. BMA4xy
                // goes through the ASIC's own ReadImage, and other sensors use ReadImage_BMI260.
                if (CurrentSensorType == SensorType.BMA4xy)// for bma4xy always read irrespective of Revid 
                {
                    if (_ramUpdateAfterUILoad)
                        ((Asic)SensorObject.ObjBmiAsic).ReadImage(0);
                }
                else
                {
                    if (_ramUpdateAfterUILoad)
                        ReadImage_BMI260();
                }
                Thread.CurrentThread.Join(100);
            }
            #endregion READ IMAGE
            #region FIND RAM FILE

            // The read type is set before any download, so responses that arrive during the patch
            // write are tagged as firmware-update reads.
            ReadType = ReadRequestType.FirmwareUpdate;
            // All file names are flattened into one array in dictionary enumeration order.
            // SensorCheckFileNameUpdate relies on that order, because it picks consecutive groups
            // of three.
            string[] filename = sensorAndFileName.Values.SelectMany(name => name).ToArray(); // Array of all file names

            // If nothing is selected, the whole flattened array comes back. The download is then
            // attempted with its first name.
            filename = SensorCheckFileNameUpdate(filename);

            // An empty selection (for example, Skip(9) over only six names) skips the download.
            // The register writes and configuration below still run.
            if (filename != null && filename.Length > 0)
            {
                // The path is built by plain concatenation, so `_ramFilePath` must already end
                // with a directory separator.
                if (File.Exists(_ramFilePath + filename[0]))
                {
                    // Element 0 is the binary image and element 1 is the encrypted XML
                    // configuration. The selected group must hold at least two names.
                    DownloadRAMAndXmlContent(_ramFilePath, filename);
                    // Only the part before the first dot is kept. For example, "patch.v2.bin"
                    // becomes "patch".
                    BinaryFileName = filename[0].Split('.').ElementAt(0);
                }
            }

            ((Asic)_objSensor.ObjBmiAsic).Write((byte)0x53, (byte)10, EWriteRespone.WithoutResponse);
            // Each of these two register writes is followed by a 100 ms pause.
            Thread.CurrentThread.Join(100);
            ((Asic)_objSensor.ObjBmiAsic).Write((byte)0x54, (byte)10, EWriteRespone.WithoutResponse);
            Thread.CurrentThread.Join(100);
            #endregion FIND RAM FILE

            #region CONFIGURATION
            // The configuration form is rebuilt only while `_ramUpdate` is set. Clearing it
            // afterwards means later calls reuse the existing form until the flag is raised again.
            if (_ramUpdate)
            {
                // This uses the `reader` field that DownloadRAMAndXmlContent replaced with the
                // freshly decrypted memory map.
                GetFeaturesAndInterruptMapping(reader);
                //Configuration to be loaded only after RAMPatch download
                _configForm = new ConfigForm(this);
                // Subscribing right after construction means GPIO mapping changes from the new
                // form reach this view.
                _configForm.GPIOMappingUpdated += ConfigForm_GPIOMappingUpdated;
                // ConfigList now holds the memory map from the newly downloaded patch, not the one
                // cleared before the download.
                _configForm.SetFeaturesInfo(_firmwareUpdateForm.ConfigList);
                _ramUpdate = false;
            }
            #region BMI270Calibration
            // Stored calibration offsets are reapplied only for this exact sensor name, after the
            // patch and configuration are in place.
            if (SensorName == "BMI290")
            {
                UpdateCalibratedOffsetValues();

            }
            #endregion

            #endregion CONFIGURATION
        }

        /// <summary>
		/// To select the file to be written.
		/// </summary>
		/// <param name="fileName">filename.</param>
		/// <returns>file name.</returns>
        private string[] SensorCheckFileNameUpdate(string[] fileName)
        {
            #region BMA456 ASIC
            // The user picks the Android feature set once, when a BMA4xy lists a second image group.
            if (CurrentSensorType == SensorType.BMA4xy && _customMessageBox == null)
            {
                // The box is created once per view and kept until Dispose, so the user's feature
                // choice persists across later downloads.
                _customMessageBox = new CustomMessageBox();
                // The dialog appears only when more than three names exist, meaning a second group
                // of three is available. Otherwise the new box keeps its default Feature.
                if (fileName != null && fileName.Length > 3)
                {
                    // ShowDialog blocks until the user closes the dialog. Its Feature value
                    // decides the branch below.
                    _customMessageBox.ShowDialog();
                }
            }
            // A BMA4xy whose Feature is not AndroidN falls through to the chip-byte checks below,
            // like any other sensor.
            if (CurrentSensorType == SensorType.BMA4xy && _customMessageBox.Feature == CustomMessageBox.AndroidFeatureType.AndroidN)
            {
                //to select ufp or ixdalin image depends on the android version
                NeedBurstContinuousWrite = true;
                // The AndroidN choice takes the second group of three (names 3 to 5). It also
                // turns on burst continuous writing for the later download.
                fileName = fileName.Skip(3).Take(3).ToArray();
            }
            #endregion BMA456 ASIC
            #region BMAH5FF ASIC
            else if (SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 0x16)
            {
                // Radio buttons 1 to 3 map to groups 0, 1 and 2 via Skip(3·n).Take(3). If none is
                // checked, the full array is returned unchanged.
                if (rdbSelection1.Checked)
                {
                    fileName = fileName.Take(3).ToArray();
                }
                else if (rdbSelection2.Checked)
                {
                    fileName = fileName.Skip(3).Take(3).ToArray();
                }
                else if (rdbSelection3.Checked)
                {
                    fileName = fileName.Skip(6).Take(3).ToArray();
                }
            }
            else if (SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 0x12 || SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 0x15)
                {
                    // This follows the same three-way group selection as the 0x16 branch above.
                    if (rdbSelection1.Checked)
                    {
                        fileName = fileName.Take(3).ToArray();
                    }
                    else if (rdbSelection2.Checked)
                    {
                        fileName = fileName.Skip(3).Take(3).ToArray();
                    }
                    else if (rdbSelection3.Checked)
                    {
                        fileName = fileName.Skip(6).Take(3).ToArray();
                    }
                }
            #endregion BMAH5FF ASIC
            #region BMI270 BMI260 BMI220 ASIC
                else if (SensorName == "BMI270" || SensorName == "BMI260" || SensorName == "BMI220" || SensorName == "BMI290")
            {
                    // These sensor names are checked before the 0xA0 chip byte. A match here never
                    // reaches the 0xA0 branch.
                    fileName = Bmi270_260_220_290(fileName);
            }
            #endregion
            #region BMI263 ASIC
            else if (SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 0xA0)
            {
                #region BMI263 C4 ASIC
                // Only the revision that matches RevIdforBMI263C4Sample selects a group. Any other
                // revision returns every name.
                if (SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)1] == RevIdforBMI263C4Sample)
                {
                    if (rdbSelection1.Checked)
                    {
                        fileName = fileName.Take(3).ToArray();
                    }
                    else if (rdbSelection2.Checked)
                    {
                        fileName = fileName.Skip(3).Take(3).ToArray();
                    }
                }
                #endregion
            }
            #endregion BMI263 ASIC
            #region BMI160 BMI 323 ASIC
            else
            {
                //long value file selection for bmi160 and bmi 323
                fileName = fileName.Take(3).ToArray();
            }
            #endregion BMI160 BMI 323 ASIC
            // The caller only checks for null or empty. Indices 0 and 1 of the returned array are
            // used as the binary and XML names.
            return fileName;
        }
        /// <summary>
		/// To select file depends on the selection        
		/// </summary>
		/// <param name="fileName">filename.</param>
		/// <returns>file name.</returns>
        private string[] Bmi270_260_220_290(string[] fileName)
        {
            // Bit 5 of the second identification byte picks the image family. For example, 0x24 &
            // 0x20 = 0x20, and shifted right by 5 that is 1, which takes the radio-button path.
            if (((SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)1] & 0x20) >> 5) == 1)
            {
                #region BoSCHIMAGE
                // Groups are counted in threes. Selection 1 is names 0–2, and selection 2 is names
                // 3–5.
                if (rdbSelection1.Checked)//1 -Ixdalin pullup image
                {
                    fileName = fileName.Take(3).ToArray();
                }
                else if (rdbSelection2.Checked)//2- ixdalin plan image
                {
                    fileName = fileName.Skip(3).Take(3).ToArray();
                }
                else if (rdbSelection3.Checked)//3- normal tap image or HC image 
                {
                    // Selection 3 points to different groups depending on the sensor. 270 and 290
                    // take the fourth group (Skip 9), while 220 and 260 take the third (Skip 6).
                    if (SensorName.Contains("BMI270") || SensorName.Contains("BMI290"))//3- for 270 normal tap image and HC image the latter if bit is set
                    {
                        fileName = fileName.Skip(9).Take(3).ToArray();
                    }
                    else if (SensorName.Contains("BMI220"))//3- for 220
                    {
                        fileName = fileName.Skip(6).Take(3).ToArray();
                    }
                    else//3- for 260
                    {
                        fileName = fileName.Skip(6).Take(3).ToArray();
                    }
                }
                else if (rdbSelection4.Checked)//4:double tap or iosTap
                {
                    // Selection 4 changes the file list only when the matching feature flag is set
                    // in the configured BMI data. Otherwise every name is returned.
                    if (SensorName.Contains("BMI270") || SensorName.Contains("BMI290"))
                    {
                        // With HC support, 270/290 take the fifth group (names 12–14).
                        if (BMISensorConfig.GetConfiguredBmiData().BMI270HCSupport)
                        {
                            fileName = fileName.Skip(12).Take(3).ToArray();
                        }

                    }
                    else if (SensorName.Contains("BMI260"))
                    {
                        // For the 260, the flag moves selection 4 to the fourth group (names
                        // 9–11).
                        if (BMISensorConfig.GetConfiguredBmiData().BMI260TOisTap)
                        {
                            fileName = fileName.Skip(9).Take(3).ToArray();
                        }


                    }
                }
                else if (rdbselection5.Checked)
                {
                    // Selection 5 only applies to a 260 with the LPD flag set. It then takes the
                    // fifth group.
                    if (SensorName.Contains("BMI260"))
                    {
                        if (BMISensorConfig.GetConfiguredBmiData().BMI260LPD)
                        {
                            fileName = fileName.Skip(12).Take(3).ToArray();
                        }

                    }
                }
                #endregion BOSCHIMAGE
            }
            else
            {
                #region UFP IMAGE
                // With bit 5 clear, no radio button is consulted. 270/290 get the third group and
                // every other sensor gets the first.
                if (SensorName.Contains("BMI270") || SensorName.Contains("BMI290"))
                {
                    fileName = fileName.Skip(6).Take(3).ToArray();//BMI290 UP IMAGE  same as bmi270
                    
                }
                else
                {
                    fileName = fileName.Take(3).ToArray();
                }
                #endregion UFP IMAGE
            }
            return fileName;
        }
        /// <summary>
        /// To download RAM and xml content.
        /// </summary>
		/// <param name="ramFilePath">ram file path.</param>
		/// <param name="fileName">filename.</param>
        private void DownloadRAMAndXmlContent(string ramFilePath, string[] fileName)
        {
            #region DECRYPT CONFIG
            // The RAM size is in kilobytes and sets how many 32-byte blocks DownloadRAMPatch
            // writes. 6 KB gives 192 blocks and 8 KB gives 256.
            int ramSize = 0;
            if (CurrentSensorType == SensorType.BMA4xy)
            {
                ramSize = 6;

            }
            else
            {
                ramSize = 8;
            }
            // `_writeDMAContent` is true only while the patch is being written.
            _writeDMAContent = true;
            // fileName[0] is the binary image. It is written before the old memory map is
            // discarded and the XML is read.
            DownloadRAMPatch(ramFilePath + fileName[0], ramSize);
            // Dropping the old memory map before the new one is loaded keeps stale blocks from
            // mixing with the new patch's layout.
            _writeDMAContent = false;
            //To remove all the files from the list to save memory
            _firmwareUpdateForm.ConfigList.Clear();

            //close the previously opened window.
            CloseConfigForm();

            //file decrytion
            MemoryStream xmlStream = DecryptConfigurationFiles(ramFilePath + fileName[1]);

            // The new reader replaces the shared `reader` field that FindRAMPatchFilesAndDownload
            // passes to GetFeaturesAndInterruptMapping. The BMA4xy flag and the hearable flag
            // select how the XML is interpreted.
            reader = new ConfigReader(string.Empty, xmlStream, CurrentSensorType == SensorType.BMA4xy, this, BMA456HearableConnected);

            // ConfigList is rebuilt from the decrypted XML. Later steps (CRT collection, menu
            // enabling, ConfigForm features) all read from it.
            _firmwareUpdateForm.ConfigList = reader.GetMemoryMap();

            //To collect all the CRT and Gbist related registers
            if (CurrentSensorType == SensorType.BMI260 && !MinimalImage)
            {
                // CRT/GBIST field locations are collected only for a BMI260 with a full image,
                // because they come from the just-loaded memory map.
                CollectCRTAndGBISTRelatedInformation();
            }


            //Read current image and load it back
            if (CurrentSensorType == SensorType.BMA4xy)
            {
                // The read type switches to BinaryView before the image read, so its response is
                // treated as a binary view update.
                ReadType = ReadRequestType.BinaryView;
                if (_ramUpdateAfterUILoad)
                    ((Asic)_objSensor.ObjBmiAsic).ReadImage(0);
            }
            else
            {
                if (_ramUpdateAfterUILoad)
                    ReadImage_BMI260();
            }
            // The 200 ms wait gives the sensor's firmware-update response time to arrive before
            // FirmwareUpdateResponse is checked.
            Thread.CurrentThread.Join(200);
            // Only 0 and 1 count as a good response. Any other value disables the configuration
            // menu, and the user sees the message only in the engineering version.
            if (FirmwareUpdateResponse != (byte)0 &&
                FirmwareUpdateResponse != (byte)1)
            {
                if (EngineeringVersion)
                {
                    MessageBox.Show("Could not communicate with sensor. Please switch off and switch on the board.", "Sensor communication", MessageBoxButtons.OK);
                }
                ConfigurationToolStripMenuItem.Enabled = false;
            }
            else
            {
                // The menu is enabled when the memory map has more than one block, or always for a
                // minimal image.
                if (_firmwareUpdateForm.ConfigList.Count > 1)
                {
                    ConfigurationToolStripMenuItem.Enabled = true;
                }
                else if (MinimalImage)
                    ConfigurationToolStripMenuItem.Enabled = true;
                else
                    ConfigurationToolStripMenuItem.Enabled = false;
            }
            #endregion DECRYPT CONFIG
        }

        /// <summary>
        /// To download minimal firmware.
        /// </summary>
		/// <param name="fileName">filename.</param>
		/// <param name="dataLength">data length.</param>
        private void DownloadMinimalRAM(string fileName, int dataLength)
        {
            // In the minimal path the file's real length sets the block count, not a fixed RAM
            // size.
            FileInfo fileSize = new FileInfo(fileName);
            long length = fileSize.Length;
            using (BinaryReader b = new BinaryReader(File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                // For example, with a 100-byte file and dataLength 32, the blocks start at offsets
                // 0, 32 and 64. The last one, at 96, holds only 4 bytes.
                for (int i = 0; i < length; i += dataLength)
                {

                    byte[] singleBlock;
                    //for last block of ram patch shorter than 32bytes
                    if (length - i < dataLength)
                    {
                        // The cast is safe because this branch runs only when fewer than
                        // dataLength bytes remain.
                        singleBlock = b.ReadBytes((int)(length - i));
                        //first data of block followed by index(address) is written to the sensor
                        WriteData(singleBlock, i);
                    }
                    else
                    {
                        singleBlock = b.ReadBytes(dataLength);
                        //first data of block followed by index(address) is written to the sensor
                        WriteData(singleBlock, i);
                    }
                    // Over I2C each block is followed by a 70 ms pause. SPI writes run back to
                    // back.
                    if (((Asic)SensorObject.ObjBmiAsic).SelectedSensorInterface == ESensorInterface.I2C)
                    {
                        Thread.CurrentThread.Join(70);
                    }
                }
            }
        }
        /// <summary>
        /// Collects the CRT and gbist related informations
        /// </summary>
        public void CollectCRTAndGBISTRelatedInformation()
        {
            // Any exception, including a duplicate key thrown by Dictionary.Add in
            // CollectFieldInformation, is logged and ends the scan. Entries already added are
            // kept.
            try
            {
                // The dictionary is cleared first, so it reflects only the memory map just loaded
                // into ConfigList.
                _crtRelatedInformation.Clear();
                foreach (AddressBlock block in _firmwareUpdateForm.ConfigList)
                {
                    //To collet the GBIST and CRT related information information of the RAM patch
                    if (block.Name == "gyr_gain_status" || block.Name == "general_settings" || block.Name == "g_trig_status")
                    {
                        // Base address and page number come from the block. The address offset
                        // comes from the matching register.
                        int baseAddress = block.BaseAddress;
                        int bitLength = 0;
                        int bitPosition = 0;
                        int pageNo = block.DMRPageNo;
                        int addressOffset = 0;
                        foreach (Register rgr in block.Registers)
                        {
                            //To collet the GBIST and CRT related information information of the RAM patch
                            if (rgr.Name == "GYR_GAIN_STATUS" || rgr.Name == "G_TRIG_1" || rgr.Name == "G_TRIG_STATUS")
                            {
                                // Only the first matching register in each block is passed on. The
                                // break below skips any later match.
                                addressOffset = rgr.AddressOffset;
                                (bitPosition, bitLength, pageNo, baseAddress, addressOffset) = CollectFieldInformation(rgr, block, bitPosition, bitLength, pageNo, baseAddress, addressOffset);
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                BSTUtil.BSTTraceLog.WriteLineIf(BSTUtil.BSTTraceLog.Sm_TraceLevelSwitch.TraceError, "Exception while collecting CRT related information\n" + e.Message.ToString() + "\n");
            }
        }

        /// <summary>
        /// Collects the field positions of a CRT or gbist related register.
        /// </summary>
        /// <returns>Bit position, bit length, page number, base address and address offset.</returns>
        private (int, int, int, int, int) CollectFieldInformation(Register rgr, AddressBlock block, int bitPosition, int bitLength, int pageNo, int baseAddress, int addressOffset)
        {
            // Stops at the first field that matches the active image mode. The stored list order
            // is {page, base, offset, bitLength, bitPosition}, while the returned tuple puts
            // bitPosition first.
            foreach (Field field in rgr.Fields)
            {
                // Three modes are tried in order: the IsTalvaVanImage image, the BMI260Tap image,
                // and then the default layout.
                if (IsTalvaVanImage)
                {
                    if (field.Name == "g_trig_status" || block.Name == "general_settings" && rgr.Name == "G_TRIG_1" && field.Name == "Reserved")
                    {
                        bitPosition = field.BitOffset;
                        bitLength = field.BitWidth;
                        // Add is skipped only when both "g_trig_status" and "Reserved" already
                        // exist.
                        if (_crtRelatedInformation != null && (!_crtRelatedInformation.ContainsKey("g_trig_status") || !_crtRelatedInformation.ContainsKey("Reserved")))
                        {
                            _crtRelatedInformation.Add(field.Name, new List<int>() { pageNo, baseAddress, addressOffset, bitLength, bitPosition });
                        }
                        break;
                    }
                }
                else if (BMI260Tap)
                {
                    if (rgr.Name == "GYR_GAIN_STATUS")
                    {
                        if (field.Name == "g_trig_status")
                        {
                            bitPosition = field.BitOffset;
                            bitLength = field.BitWidth;
                            if (_crtRelatedInformation != null)
                            {
                                // Dictionary.Add throws if "g_trig_status" already exists.
                                // CollectCRTAndGBISTRelatedInformation catches and logs that.
                                _crtRelatedInformation.Add("g_trig_status", new List<int>() { pageNo, baseAddress, addressOffset, bitLength, bitPosition });
                            }
                            break;
                        }
                    }
                    else if (rgr.Name == "G_TRIG_1")
                    {
                        if (field.Name == "g_trig_status" || field.Name == "max_burst_len" || field.Name == "status" || field.Name == "Reserved")
                        {
                            bitPosition = field.BitOffset;
                            bitLength = field.BitWidth;
                            if (_crtRelatedInformation != null)
                            {
                                // Whichever of the four field names matches, the entry is stored
                                // under "max_burst_len".
                                _crtRelatedInformation.Add("max_burst_len", new List<int>() { pageNo, baseAddress, addressOffset, bitLength, bitPosition });
                            }
                            break;
                        }

                    }
                }
                // For Quals 2.0
                else if (field.Name == "g_trig_status" || field.Name == "max_burst_len" || field.Name == "status" || field.Name == "Reserved")
                {
                    bitPosition = field.BitOffset;
                    bitLength = field.BitWidth;
                    // Add is skipped only when both "g_trig_status" and "max_burst_len" are
                    // present. The entry's key is the field's own name.
                    if (_crtRelatedInformation != null && (!_crtRelatedInformation.ContainsKey("g_trig_status") || !_crtRelatedInformation.ContainsKey("max_burst_len")))
                    {
                        _crtRelatedInformation.Add(field.Name, new List<int>() { pageNo, baseAddress, addressOffset, bitLength, bitPosition });
                    }
                    break;
                }
            }
            // If no field matched, the incoming values come back unchanged.
            return (bitPosition, bitLength, pageNo, baseAddress, addressOffset);
        }

        /// <summary>
        /// Decrypts the XML configuration file into a memory stream. The outcome is written to the
        /// console, and the stream from Utility.DecryptFileAsStream is returned.
        /// </summary>
        public MemoryStream DecryptConfigurationFiles(string _xmlFileName)
        {
            // If an exception is thrown, this null is what gets returned, and the caller passes it
            // on to ConfigReader.
            MemoryStream xmlFileStream= null;
            #region XMLDECRYPTION
            // The key includes the application's major and minor version, so a different version
            // builds a different key.
            string key = "CONFIG_KEY_PLACEHOLDER" + Utility.GetMajorMinorVersion();
            try
            {
                // The boolean result only chooses the console message. The stream is returned
                // either way.
                if (Utility.DecryptFileAsStream(_xmlFileName, out xmlFileStream, key))
                {
                    Console.WriteLine("File decryption passed.\n");
                }
                else
                {
                    Console.WriteLine("File decryption failed.\n");
                }
            }
            catch (Exception exception)
            {
                // Exceptions are logged, not rethrown, so callers must handle a null stream.
                BSTUtil.BSTTraceLog.WriteLine(exception.Message);
            }
            #endregion XMLDECRYPTION
            return xmlFileStream;
        }

        #region DOWNLOAD RAM PATCH
        /// <summary>
        /// Download the ram patch
        /// </summary>
        /// \param[in] fileName: ram patch file path
        /// \param[in] ramFileSize: datalength of data (corresponding ram size pof the file in kilo byte)
        public void DownloadRAMPatch(string fileName, int ramFileSize)
        {
            ((Asic)SensorObject.ObjBmiAsic).Write((byte)0x7C, (byte)0x00, EWriteRespone.WithoutResponse);
            // A 450 ms wait follows the first write, before register 0x59 is cleared to begin the
            // block transfer.
            Thread.Sleep(450);
            ((Asic)SensorObject.ObjBmiAsic).Write((byte)0x59, (byte)0x00, EWriteRespone.WithoutResponse);
            // Each block is 32 bytes. WriteData turns the block's byte offset into the two address
            // registers.
            ushort dataLength = 32;
            // Minimal and Galvorio images are written at their actual file length through
            // DownloadMinimalRAM instead of the fixed RAM size.
            if (!MinimalImage && !BMA422GalvorioImage && !BMA455GalvorioImage)
            {
                // FileShare.ReadWrite lets the file stay open in other processes while it is read.
                using (BinaryReader b = new BinaryReader(File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    // The loop count comes from ramFileSize, not the file length. Once the file
                    // ends, ReadBytes returns shorter or empty arrays.
                    for (int i = 0; i < (ramFileSize * 1024); i += dataLength)
                    {

                        byte[] singleBlock = b.ReadBytes(dataLength);
                        //first data of block followed by index(address) is written to the sensor
                        if (CurrentSensorType == SensorType.BMA4xy && !_isPullupImage)
                        {
                            // For BMA4xy images other than pull-up ones, each block waits up to 2
                            // s for WaitResponse to be signalled. Reset comes before the write so
                            // an earlier signal cannot satisfy the wait. A timeout moves on to the
                            // next block.
                            WaitResponse.Reset();
                            WriteData(singleBlock, i);
                            WaitResponse.WaitOne(2000);
                        }
                        else
                        {
                            WriteData(singleBlock, i);
                        }
                        //In RAM patch initialization CRT calculation code is added
                        if (ObjCRT != null)
                        {
                            // 6144 bytes is block 192 (6144 / 32). From there on, every block is
                            // also handed to ObjCRT.
                            if (i >= 6144)// where to start storing ocf data 
                                ObjCRT.StoreCRTRAMValues(singleBlock);
                        }

                        //-Adding 70msDelay for each block heare for BMA456 -> after the read completion from sensor                        
                        if (((Asic)SensorObject.ObjBmiAsic).SelectedSensorInterface ==
                             ESensorInterface.I2C)
                        {
                            // Over I2C each block is followed by a 70 ms pause.
                            Thread.CurrentThread.Join(70);
                        }
                    }
                    // ObjCRT's Increment is reset so the next download starts storing from the
                    // beginning again.
                    if (ObjCRT != null)
                        ObjCRT.Increment = 0;
                }
                if (ObjCRT != null)
                    ObjCRT.Increment = 0;
            }
            else
            {
                // The minimal path reuses the same 32-byte block size.
                DownloadMinimalRAM(fileName, dataLength);
            }
            //Initiate last 2 bytes of Ram patch to confirm ram patch executaion
            ((Asic)SensorObject.ObjBmiAsic).Write((byte)0x59,
                (byte)0x01, EWriteRespone.WithoutResponse);
            // Writing 1 to 0x59 after the blocks marks the end of the transfer. The read-back
            // below then checks its status.
            Thread.Sleep(1);

            if (((Asic)SensorObject.ObjBmiAsic).SelectedSensorInterface ==
                ESensorInterface.I2C)
            {
                // Over I2C the BMI263 reads 4 bytes plus ExtraByteInI2C from 0x59. Other cases
                // read 2 bytes.
                if (Bmi2xyVariant == BMI2xyVariants.BMI263)
                {
                    ((BmiAsic)SensorObject.ObjBmiAsic).ReadBytes((byte)0x59,
                                                      (byte)(4 + ExtraByteInI2C),
                                                      (byte)SPITransaction.ReadRequest,
                                                      (byte)NumberOfReadRequest.NoDummyByte);
                }
                else
                {
                    ((BmiAsic)SensorObject.ObjBmiAsic).ReadBytes((byte)0x59, (byte)2, (byte)SPITransaction.ReadRequest, (byte)NumberOfReadRequest.NoDummyByte);
                }
            }
            else
            {
                ((BmiAsic)SensorObject.ObjBmiAsic).ReadBytes((byte)0x59, (byte)2, (byte)SPITransaction.ReadRequest,
                    (byte)NumberOfReadRequest.NoDummyByte);
            }
            // The 500 ms wait comes before reading register 0x21.
            Thread.CurrentThread.Join(500);
            ((BmiAsic)SensorObject.ObjBmiAsic).ReadBytes((byte)0x21, (byte)1, (byte)SPITransaction.ReadRequest, (byte)NumberOfReadRequest.NoDummyByte);
        }
        #endregion DOWNLOAD RAM PATCH
        /// <summary>
        /// Checks register 0x2A twice around the pull-up configuration. Bit 0 must be set first,
        /// and bit 7 must be clear afterwards. Either failure sets showError and shows one message
        /// box.
        /// </summary>
        private void InitiatePullUpRegisterConfiguration(ref bool showError)
        {
            showError = false;
            // The event is reset before the read so that only this read's response can release the
            // 1 s wait. The response handler is expected to fill `_valueOfGP7Register` and set the
            // event.
            ms_oResetEvent.Reset();
            ((Asic)_objSensor.ObjBmiAsic).Read((byte)0x2A);
            // On timeout the check below uses whatever `_valueOfGP7Register` held before.
            ms_oResetEvent.WaitOne(1000);
            // For example, a value of 0x80 has bit 0 clear, so the first check fails.
            if ((_valueOfGP7Register & 0x01) != 0x01)
            {
                BSTUtil.BSTTraceLog.WriteLineIf(BSTUtil.BSTTraceLog.Sm_TraceLevelSwitch.TraceError, "The RAM initialization is not successful during pull up configuration. RAM initialization status 0\n");
                showError = true;
            }
            ((Asic)_objSensor.ObjBmiAsic).Write((byte)0x1E, (byte)3);
            ((Asic)_objSensor.ObjBmiAsic).Write((byte)0x1F, (byte)10);
            // The second read of 0x2A comes 2 s after 3 is written to 0x1E and 10 to 0x1F.
            Thread.CurrentThread.Join(2000);
            ms_oResetEvent.Reset();
            ((Asic)_objSensor.ObjBmiAsic).Read((byte)0x2A);
            ms_oResetEvent.WaitOne(1000);
            //checking value of bit 7 in gp_7 register. If current consumption remains high in gp_7 register
            if ((_valueOfGP7Register & 0x80) == 0x80)
            {
                BSTUtil.BSTTraceLog.WriteLineIf(BSTUtil.BSTTraceLog.Sm_TraceLevelSwitch.TraceError, "The pull up configuration process is not successful. Pull up configuration status 1\n");
                showError = true;
            }
            // One message box covers both checks, so the user sees it at most once per call.
            if (showError)
            {
                MessageBox.Show("Initialization  unsuccessful. Please switch off and on the board.", "Initialization Error", MessageBoxButtons.OK);
            }
        }

        #region WRITE DATA
        /// <summary>
        /// Formats for register writing
        /// </summary>
        /// \param[in] singleBlock: byte array value read from RAM patch
        /// \param[in] index: Address location to write register
        private void WriteData(byte[] singleBlock, int index)
        {
            // Bits 5–12 of the byte offset become the high address byte. For example, index 6144
            // (0x1800) & 0x1FE0 = 0x1800, and shifted right by 5 that is 192.
            byte addressHigh = Convert.ToByte((index & 0x1FE0) >> 5);
            // Bits 1–4 become the low address byte. With 32-byte steps these bits are always zero,
            // so the low byte is 0. An offset like 0x1E would give 15.
            byte addressLow = Convert.ToByte((index & 0x1E) >> 1);
            ((Asic)SensorObject.ObjBmiAsic).Write(DMADataBaseNextAddressLSB, addressLow, EWriteRespone.WithoutResponse);
            ((Asic)SensorObject.ObjBmiAsic).Write(DMADataBaseAddress, addressHigh, EWriteRespone.WithoutResponse);
            ((Asic)SensorObject.ObjBmiAsic).WriteBytes(DMADataRegisterAddress, singleBlock, (byte)NumberOfReadRequest.NoDummyByte, (byte)RamTypeStatus.NoRamType);
        }
        #endregion WRITE DATA

        #region Sensor read
        /// <summary>
        /// Read sensor data (accel, gyro, mag)
        /// </summary>
        public void ReadSensorData()
        {
            ((BmiAsic)_objSensor.ObjBmiAsic).ReadBytes((byte)0x00, (byte)3, (byte)SPITransaction.ReadRequest, (byte)NumberOfReadRequest.NoDummyByte);
            ((BmiAsic)_objSensor.ObjBmiAsic).ReadBytes((byte)0x00, (byte)3, (byte)SPITransaction.ReadRequest, (byte)NumberOfReadRequest.NoDummyByte);
        }
        #endregion Sensor read

        #region Sensor Address handling
        /// <summary>
        /// To update the I2C address change
        /// </summary>
		/// <param name="value1">value 1.</param>
        public static void SensorI2CAddress(int value1)
        {
            // The address is cast to ushort and stored in a static property, so it applies to
            // every instance.
            CAALX31.DeviceAddress = (ushort)value1;
        }
        #endregion Sensor Address handling

        /// <summary>
        /// Get the sensor interface
        /// </summary>
        /// <returns>Sensor Interface</returns>
        public ESensorInterface GetSensorInterface()
        {
            // Returns the interface that `_objSensor` reports.
            return _objSensor.ObjSensorInterface;
        }

        /// <summary>
        /// Unsubscribes events, stops the background worker, resets the plotters and closes any
        /// open message boxes. Failures are logged, so base.Dispose always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                try
                {
                    // The handler is detached before CancelAsync, so a cancelled worker cannot
                    // re-enter this view's work method.
                    bg.DoWork -= Bgw_DoWork;
                    bg.CancelAsync();
                    bg.Dispose();
                    BSTASICS.CAALX31MMP.ASICPropertyUpdateEvent -= CAALX31MMP_ASICPropertyUpdateEvent;
                    BSTASICS.CAALX31MMP.BinaryViewUpdateEvent -= CAALX31MMP_BinaryViewUpdateEvent;
                    // The BMI260 uses three plotters. Other sensors use only the accelerometer
                    // plotter.
                    if (CurrentSensorType == SensorType.BMI260)
                    {
                        UserCtrlAccelPlotterBmi260.ResetPLotter();
                        UserCtrlInterruptsPlotter.ResetPLotter();
                        UserCtrlGyroPlotter.ResetPlotter();
                    }
                    else
                    {
                        UserCtrlAccelPlotter.ResetPLotter();
                    }
                    base.DisposeViewManager(true);
                    components.Dispose();

                    // These captions match the MessageBox titles used in this view, such as
                    // "Sensor communication" and "Initialization Error".
                    CloseMessageBox("Invalid ChipId");
                    CloseMessageBox("Configuration files");
                    CloseMessageBox("Sensor communication");
                    CloseMessageBox("Initialization Error");

                    // Nulling the box means a new view instance asks the feature question again.
                    if (_customMessageBox != null)
                    {
                        _customMessageBox.Close();
                        _customMessageBox.Dispose();
                        _customMessageBox = null;
                    }
                }
                catch (Exception exception)
                {
                    BSTUtil.BSTTraceLog.WriteLineIf(BSTUtil.BSTTraceLog.Sm_TraceLevelSwitch.TraceError, "Exception while disposing BMy42 masterview: \n" + exception.Message);
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// To get the chip id string.
        /// </summary>
		/// <param name="xmlFileName">xml file name.</param>
        /// <returns>chip id.</returns>
        public string GetChipId(string xmlFileName)
        {
            // SensorInit runs both before and after the interface setup. The order is: XML config,
            // interface config, initial communication, sensor init again.
            _objSensor.SensorInit();
            _xmlFileName = xmlFileName;
            // Initializing XML Configuration
            InitXmlConfiguration();
            // Sensor Interface Configuration
            ConfigSensorInterface();
            // BMA2 communication Initial sequence: At initial power on ASIC need to be initialized as BMA2 mode for SPI or I2C.
            InitialSensorCommunication();
            // sensor configuration 
            _objSensor.SensorInit();
            // Power details are set only on the demo board and I3C board types listed here.
            if (BSTBoard.CBoard.BoardType == BSTBoard.CBoard.EBoardtype.PRIMARY_DEMOBOARD ||
                BSTBoard.CBoard.BoardType == BSTBoard.CBoard.EBoardtype.PRIMARY_DEMOBOARD_2_0 ||
                BSTBoard.CBoard.BoardType == BSTBoard.CBoard.EBoardtype.PRIMARY_DEMOBOARD_2_1 || BSTBoard.CBoard.BoardType == BSTBoard.CBoard.EBoardtype.PRIMARY_DEMOBOARD_2_2
                || BSTBoard.CBoard.BoardType == BSTBoard.CBoard.EBoardtype.PRIMARY_I3C)
            {
                SetBoardPowerDetails();
            }
            // On the older demo boards without I2C, an extra 1-byte read of register 0x00 comes
            // before the common one below.
            if ((BSTBoard.CBoard.BoardType == BSTBoard.CBoard.EBoardtype.PRIMARY_DEMOBOARD || BSTBoard.CBoard.BoardType == BSTBoard.CBoard.EBoardtype.PRIMARY_DEMOBOARD_2_0) &&
                !BMISensorConfig.IsI2CActive())
            {
                ((BmiAsic)_objSensor.ObjBmiAsic).ReadBytes((byte)0x00, (byte)1,
                    (byte)SPITransaction.ReadRequest, (byte)NumberOfReadRequest.NoDummyByte);
            }
            Thread.CurrentThread.Join(100);
            // The event is reset before the handler is subscribed, so only the identification
            // response can release the 2 s wait.
            ms_oResetEvent.Reset();
            if (!BMISensorConfig.IsI2CActive())
            {
                ((BmiAsic)_objSensor.ObjBmiAsic).ReadBytes((byte)0x00, (byte)1,
                     (byte)SPITransaction.ReadRequest, (byte)NumberOfReadRequest.NoDummyByte);
            }
            // The flag lets Protocol_IdentificationRegisterUpdate accept packets. It is not
            // cleared here.
            _updateChipId = true;
            Protocol.MemoryMapUpdate += Protocol_IdentificationRegisterUpdate;
            ((BmiAsic)_objSensor.ObjBmiAsic).ReadBytes((byte)0x00, (byte)3,
                (byte)SPITransaction.ReadRequest, (byte)NumberOfReadRequest.NoDummyByte);
            // On timeout the method returns whatever m_strChipId already held.
            ms_oResetEvent.WaitOne(2000);
            // Unsubscribing right after the wait stops later memory map updates from overwriting
            // the chip id.
            Protocol.MemoryMapUpdate -= Protocol_IdentificationRegisterUpdate;
            return m_strChipId;
        }

        /// <summary>
        /// Takes the chip id from the identification read packet and signals GetChipId's wait.
        /// </summary>
        public void Protocol_IdentificationRegisterUpdate(byte[] readValue)
        {
            if (_updateChipId)
            {
                if (!BMISensorConfig.IsI2CActive())
                {
                    // Over SPI only a 10-byte packet is accepted, and byte 7 holds the id. Over
                    // I2C any packet longer than 6 bytes is used, with byte 6. The id is formatted
                    // in decimal, so 0x24 becomes "36".
                    if (readValue.Count() == 10)
                    {
                        m_strChipId = String.Format("{0}", readValue[7]);
                        ms_oResetEvent.Set();
                    }
                }
                else
                {

                    if (readValue.Count() > 6)
                    {
                        m_strChipId = String.Format("{0}", readValue[6]);
                        ms_oResetEvent.Set();
                    }

                }
            }
        }

        /// <summary>
        /// Closes and disposes the configuration form and clears the field. A second call does
        /// nothing, and the next configuration step creates a fresh form.
        /// </summary>
        public void CloseConfigForm()
        {
            if (_configForm != null)
            {
                // CloseForm is set before Close is called.
                _configForm.CloseForm = true;
                _configForm.Close();
                _configForm.Dispose();
                _configForm = null;
            }
        }
        /// <summary>
        /// to get min-max value of the register address for Android quals 
        /// </summary>
        private void GetMinMaxRegAddressValue()
        {
            // Minimum is set first and Value is moved to it, so the control starts at the lowest
            // allowed address. Maximum is set last.
            _registerAccess.registerAccess1.numAdressRegAccess.Minimum = BMISensorConfig.GetConfiguredBmiData().RegAccessMinRange;
            _registerAccess.registerAccess1.numAdressRegAccess.Value = _registerAccess.registerAccess1.numAdressRegAccess.Minimum;
            _registerAccess.registerAccess1.numAdressRegAccess.Maximum = BMISensorConfig.GetConfiguredBmiData().RegAccessMaxRange;
        }
        /// <summary>
        /// Switching of SPI interface to OIS SPI
        /// </summary>
        private void SwitchInterface()
        {
            #region OIS SPI INTERFACE
            try
            {
                // Nothing happens unless the OIS data radio button is checked. Exceptions are
                // logged, not rethrown.
                if (rdBtnOISData.Checked)
                {
                    ((Asic)SensorObject.ObjBmiAsic).Write((byte)0x6B, (byte)16);
                    // Register 0x6B gets 16, then a 1 s wait, before the chip select is moved to
                    // the multi-IO pin. Register 0x40 gets 0xC0 after the switch.
                    Thread.CurrentThread.Join(1000);
                    OSISPI();
                    ((Asic)SensorObject.ObjBmiAsic).Write((byte)0x40, (byte)0xC0);
                    Thread.CurrentThread.Join(500);

                }
            }
            catch (Exception exception)
            {
                BSTUtil.BSTTraceLog.WriteLine(exception.Message);
            }
            #endregion OIS SPI INTERFACE
        }
        //these values are hard coded as to be written to achive higher rate for question asked for quals testing after ois spi switch 17/07/2018
        private void OSISPI()
        {
            #region OISSPI
            // Only the first configured ASIC entry is changed, so the list must have at least one
            // element with one SPI configuration.
            List<AsicConfiguredData> lstAsicConfiguredData = BMISensorConfig.GetAsicConfiguredDataList();
            // Mask 0x05 is used as the PS pin, as the chip-select pin value, and cast to the
            // ProtocolSelect enum.
            byte maskPin = 0x05;// pin1
            lstAsicConfiguredData[0].PSPin = maskPin;
           XMLConfigData.Pin mMultioPin = new XMLConfigData.Pin("multiio", maskPin, true, 0, true);

            Thread.CurrentThread.Join(100);
            // The multi-IO mode is set using the ODR values already held in the first ASIC entry.
            CSensorGeneralSettings.SetMultiIOConfig(MultioIOMASKS.MULTIO_I2C_IO2_DEMBOARD, lstAsicConfiguredData[0].ASICOdr, lstAsicConfiguredData[0].GyroOdr);
            lstAsicConfiguredData[0].SPIConfigList[0].ChipSelect[0] = mMultioPin;

            ((BmiAsic)_objSensor.ObjBmiAsic).ChipSelect = PopulateChipSelect("multiio", maskPin);
            _objSensor.ObjBmiAsic.ProtocolSelect = (MultioIOMASKS)maskPin;
            #endregion OISSPI
            ((Asic)_objSensor.ObjBmiAsic).AnalogSwitchState = EONOFF.OFF;
        }
        /// <summary>
        /// Mirrors OSISPI for the primary SPI: mask 0x09, pin name "CS" and bypass mode. Unlike
        /// OSISPI, it does not change the analog switch state.
        /// </summary>
        void PrimaryInterface()
        {
            // Relies on the same first ASIC entry and first SPI configuration that OSISPI changed.
            List<AsicConfiguredData> lstAsicConfiguredData = BMISensorConfig.GetAsicConfiguredDataList();
            byte maskPin = 0x09;//pin2
            lstAsicConfiguredData[0].PSPin = maskPin;
           XMLConfigData.Pin mMultioPin = new XMLConfigData.Pin("CS", maskPin, true, 0, true);

            Thread.CurrentThread.Join(100);
            // Bypass mode sends traffic to the primary interface, using the stored ASIC and gyro
            // ODR values.
            CSensorGeneralSettings.SetMultiIOConfig(MultioIOMASKS.MULTIO_BYPASS, lstAsicConfiguredData[0].ASICOdr, lstAsicConfiguredData[0].GyroOdr);
            lstAsicConfiguredData[0].SPIConfigList[0].ChipSelect[0] = mMultioPin;
            ((BmiAsic)_objSensor.ObjBmiAsic).ChipSelect = PopulateChipSelect("CS", maskPin);
            _objSensor.ObjBmiAsic.ProtocolSelect = (MultioIOMASKS)maskPin;
        }
    }
}
