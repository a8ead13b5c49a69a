/*
 * Takes response frames from the protocol layer and turns them into sensor-view state. Each
 * frame's register values are copied into the shadow memory map and the binary view, or handed to
 * whichever dialog or operation is waiting for them. Protocol_MemoryMapUpdate reads the frame
 * header and moves the data offset past any interface-specific leading bytes. It then passes the
 * same (address, frame, data offset, count) tuple through a chain of handlers, chosen by ReadType
 * and by flags such as _readDataRegistersForExport. Each handler returns that tuple to the next.
 * Partial reads build up across calls in shared fields such as dmaResponse, _prevPosition,
 * dataRegValues and the GPIO and feature-enable counters. Waiting code is woken by setting a reset
 * event, and every handler stores its value before calling Set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Resources;
using BaseMasterView;
using BSTAsics;
using BSTMVDLLInterface;
using BSTProtocol;
using BSTSensors;
using BSTUserControlLib;
using XMLConfigLib;
using XMLConfigData;
using static BaseMasterView.BaseSensorView;
using BSTCommunication;

namespace BMy42
{
    public partial class BMy42 : BaseSensorView, IMVDLLPlugin
    {
        /// <summary>
        /// Sensor POR detection of BMi263 Chip for Quark board. 
        /// Reg Addr 0x00 value of 0xA0 indicates there is a Bmi263 chip are present
        /// </summary>
        /// <param name="registerAddress"></param>
        /// <param name="data"></param>
        /// <param name="startPosition"></param>
        private void IsBMI263(byte registerAddress, byte[] data, byte startPosition)
        {
            // Only a response whose register address is 0x00 can mark the chip as BMI263. A frame
            // from any other register leaves Bmi2xyVariant and _isbmi263 unchanged.
            if (registerAddress == 0x00)
            {
                // The value is checked two bytes past startPosition. SkipInterfaceLeadingBytes
                // passes the data offset before its SPI skip, so this is the byte that the skip
                // then treats as the first data byte.
                if (data[startPosition + 2] == 0xA0)
                {
                    // Sets both the variant and _isbmi263. The same match in HandleRegisterMapByte
                    // sets only the variant.
                    Bmi2xyVariant = BMI2xyVariants.BMI263;
                    _isbmi263 = true;
                }
            }
        }

        /// <summary>
        /// Call back function for CAALX31 MMP for updating the value in the shadow memory
        /// of the Binary view. This function is executed whenever the MMP value is written.
        /// </summary>
        /// <param name="byindex"></param>
        private void CAALX31MMP_BinaryViewUpdateEvent(byte byindex)
        {
            // The same byindex is used as the index into the binary view's control array and as
            // the shadow memory-map address. The control array must therefore line up one-to-one
            // with register addresses.
            _binaryView.UserControlArray[byindex].MemValue = _objSensor.ObjBmiAsic._bmy4xyShadowMMP[byindex];
        }

        #region -----public methods----
        /// <summary>
        /// Function for updating the memory map get from Protocol layer.
        /// </summary>
        /// <param name="byMemoryMap"></param>
        public void Protocol_MemoryMapUpdate(Byte[] byMemoryMap)
        {
            // Every exception from parsing or from the handlers is caught below, so a malformed
            // frame never leaves this method as an exception.
            try
            {
                #region Abort Updation
                // These first two returns come before bTransmit and TransmitToBoard are cleared,
                // so both flags keep their previous values.
                if (_isDisposing)
                    return;

                // if the sensor is rebooted or reseted, make the board not to update the memory map
                if ((byMemoryMap[1] == 0x08) && (byMemoryMap[4] == 0x41))
                    return;

                // Transmission to the board is held off while the frame is parsed, so values
                // written into the shadow map here are not echoed back to the board. Both flags
                // are raised again at the end and in the catch block.
                bTransmit = false;
                // The header is read from fixed positions. Index 4 is the response-type byte, 5 is
                // the GUI mode, 6 is skipped, 7 is the register address and 8 is the byte count.
                // Indices 9 and 10 are skipped, so the data starts at index 11.
                int iIndex = 4;

                // The frame counts as a read response only when byte 4 is the ASCII character 'B'.
                // This flag decides whether SkipInterfaceLeadingBytes moves the data offset, and
                // how a write to 0x7F is handled below.
                bool isReadResponse = (byMemoryMap[iIndex++] == 'B');

                byte byGuiMode = byMemoryMap[iIndex++];
                // Skips the byte at index 6.
                iIndex++;
                byte byRegAddress = byMemoryMap[iIndex++];
                byte byNoOfBytes = byMemoryMap[iIndex++];
                // Skips indices 9 and 10. For example, iIndex here goes from 9 to 11, so
                // dataStartingAddress becomes 11.
                iIndex += 2;
                byte dataStartingAddress = (byte)iIndex;

                (byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes, isReadResponse) = SkipInterfaceLeadingBytes(
                            byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes, isReadResponse);

                SensorObject.ObjBmiAsic._bmy4xyMMP.TransmitToBoard = false;

                // read the memory map only for compatible UI
                if (byGuiMode == 0x16 || byGuiMode == 0x22)
                {
                    (byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes) = HandleSelfTestAndDmrResponse(
                                byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes);

                    (byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes) = HandleExportAndDmaWriteResponse(byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes);

                    // Only one of the RegisterAccess or ImageConfiguration paths runs per frame.
                    // HandleNvmProgramResponse then runs whatever ReadType is.
                    if (ReadType == ReadRequestType.RegisterAccess)
                    {
                        // The flag is cleared once the register-access form has its value, so a
                        // later frame for the same address is not reported to it twice.
                        if (_registerAccess.RegisterAccessReadAndWrite)
                        {
                            _registerAccess.UpdateData(byRegAddress, byMemoryMap[dataStartingAddress]);
                            _registerAccess.RegisterAccessReadAndWrite = false;

                            // After a write to 0x7F, a read of 0x7F is requested and the flag is
                            // raised again. The read's response then comes back through this same
                            // branch and sets PageNo. The method returns here without raising
                            // bTransmit or TransmitToBoard again; they stay false until a later
                            // frame gets through to the end of the method.
                            if (byRegAddress == 0x7F && (!isReadResponse))
                            {
                                ((BmiAsic)SensorObject.ObjBmiAsic).ReadBytes(0x7F, 0x01, 0x00, 0x01);
                                _registerAccess.RegisterAccessReadAndWrite = true;
                                return;
                            }
                            else if (byRegAddress == 0x7F && isReadResponse)
                            {
                                // Bit 4 of the value read back from 0x7F selects the page. For
                                // example, 0x10 gives PageNo 1 and 0x0F gives PageNo 0.
                                if (((byMemoryMap[dataStartingAddress] >> 4) & (0x01)) == 1)
                                {
                                    PageNo = 1;
                                }
                                else
                                {
                                    PageNo = 0;
                                }
                            }
                        }
                    }
                    else if (ReadType == ReadRequestType.ImageConfiguration)
                    {
                        // NeedBurstContinuousWrite picks the burst handler, which can assemble
                        // multi-frame DMA responses. The other handler takes each frame on its
                        // own.
                        if (NeedBurstContinuousWrite)
                        {
                            (byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes) = HandleBurstImageConfigResponse(
                                        byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes);
                        }

                        else
                        {
                            (byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes) = HandleNonBurstImageConfigResponse(
                                        byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes);
                        }
                    }

                    (byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes) = HandleNvmProgramResponse(byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes);

                    // CRT frames go only to HandleCrtResponse. Every other ReadType reaches
                    // HandleRegisterMapResponse, which decides for itself whether to copy into the
                    // shadow map.
                    if (ReadType == ReadRequestType.CRT)
                    {
                        (byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes) = HandleCrtResponse(byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes);
                    }
                    else
                    {
                        // Initialize reads bit 4 of the first data byte. For example, 0x12 gives
                        // true and 0x02 gives false.
                        if (ReadType == ReadRequestType.Initialize)
                        {
                            bool value = ((byMemoryMap[dataStartingAddress] >> 4) & (0x01)) == 1;
                            InitializeUI(value);
                        }

                        (byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes) = HandleRegisterMapResponse(
                                    byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes);
                    }                    
                }
                #endregion--End of Abort Updation--

                // This is reached on every frame that gets past the two early aborts, whatever the
                // GUI mode. It also runs when the GUI mode is not 0x16 or 0x22 and no handler ran.
                bTransmit = true;
                SensorObject.ObjBmiAsic._bmy4xyMMP.TransmitToBoard = true;
                // The cursor is reset only on this normal path. The catch path restores both
                // transmit flags but leaves the cursor as it is.
                this.Cursor = Cursors.Default;
            }
            catch (Exception e)
            {
                // The exception text goes only to the console. Processing of this frame ends
                // there, and the next frame is handled normally.
                Console.WriteLine(e.ToString());
                bTransmit = true;
                SensorObject.ObjBmiAsic._bmy4xyMMP.TransmitToBoard = true;
            }
        }

        /// <summary>
        /// This function will call whenever we want burst or continuous write
        /// and has dma response i.e. for vddio version
        /// </summary>
        /// <param name="byRegAddress"></param>
        /// <param name="byMemoryMap"></param>
        /// <param name="dataStartingAddress"></param>
        /// <param name="byNoOfBytes"></param>
        private (byte byRegAddress, byte[] byMemoryMap, byte dataStartingAddress, byte byNoOfBytes) HandleBurstImageConfigResponse(
                    byte byRegAddress, byte[] byMemoryMap, byte dataStartingAddress, byte byNoOfBytes)
        {
            // With a config form open, its DMA state machine takes the frame. Without one, a
            // hearable BMA4xy board mirrors registers 0x29 and 0x28 directly.
            if (_configForm != null)
            {
                if (_configForm.DMAResponseNeeded)
                {
                    (byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes) = HandleConfigFormDmaResponse(
                                byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes);
                }
            }

            else
            {
                // _bmy4xyMMP[0x00] is the shadow copy of register 0x00. It is filled by earlier
                // register-map reads through HandleRegisterMapByte, so this test depends on such a
                // read having already happened.
                if ((CurrentSensorType == SensorType.BMA4xy) && (_objSensor.ObjBmiAsic._bmy4xyMMP[0x00] == 0x16)
                            && (BMA456HearableConnected))
                {
                    if (byRegAddress == 0x29)
                    {
                        FindAutoLowpowerEnabled(byMemoryMap[dataStartingAddress], byRegAddress);
                    }
                    else if (byRegAddress == 0x28) //Gyr_Power_Mode
                    {
                        SensorObject.ObjBmiAsic._bmy4xyMMP[byRegAddress] = byMemoryMap[dataStartingAddress];

                        if (_binaryView != null)
                        {
                            _binaryView.UpdateMemValue(byRegAddress, byMemoryMap[dataStartingAddress]);
                        }
                    }
                }
            }

            // GPIO registers arrive one frame at a time. Each frame fills the next slot of
            // GPIOData, and _numberOfGPIORegisters persists between calls as the write position.
            if (_configForm != null && _configForm.GPIORegistersRead)
            {
                _configForm.GPIOData[_numberOfGPIORegisters] = byMemoryMap[dataStartingAddress];

                // When the last expected slot is filled, the whole array goes to the form, the
                // waiting reader is released, and the counter and flag reset for the next batch.
                // For example, with NumberOfGPIORegisters = 3, frames fill slots 0, 1 and 2, and
                // the third frame delivers the array.
                if (_numberOfGPIORegisters == _configForm.NumberOfGPIORegisters - 1)
                {
                    _configForm.SetControlDataForOutput(_configForm.GPIOData);
                    _configForm.WaitDMAResponse.Set();

                    _numberOfGPIORegisters = 0;
                    _configForm.GPIORegistersRead = false;
                }
                else
                {
                    _numberOfGPIORegisters++;
                }
            }

            // Feature-enable registers are collected the same way as GPIO registers, with their
            // own counter. Register 0x29 also updates the auto-low-power state while it is being
            // collected.
            if (_configForm != null && BMA456HearableConnected && _configForm._featureEnableRead)
            {
                _configForm.FeatureEnableRegisters[_numberOfFeatureEnableRegisters] = byMemoryMap[dataStartingAddress];

                if (byRegAddress == 0x29)
                {
                    FindAutoLowpowerEnabled(byMemoryMap[dataStartingAddress], byRegAddress);
                }

                // For example, with NumberOfFeatureEnableRegisters = 4, delivery happens on the
                // frame that fills index 3, and the counter then goes back to 0.
                if (_numberOfFeatureEnableRegisters == _configForm.NumberOfFeatureEnableRegisters - 1)
                {
                    _configForm.SetControlDataForFeatureEnableRegisters(_configForm.FeatureEnableRegisters);
                    _configForm.WaitDMAResponse.Set();

                    _numberOfFeatureEnableRegisters = 0;
                    _configForm._featureEnableRead = false;
                }
                else
                {
                    _numberOfFeatureEnableRegisters++;
                }
            }

            return (byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes);
        }

        /// <summary>
        /// This function will call whenever we want burst or continuous write
        /// and has dma response i.e. for vddio version
        /// </summary>
        /// <param name="byRegAddress"></param>
        /// <param name="byMemoryMap"></param>
        /// <param name="dataStartingAddress"></param>
        /// <param name="byNoOfBytes"></param>
        private (byte byRegAddress, byte[] byMemoryMap, byte dataStartingAddress, byte byNoOfBytes) HandleConfigFormDmaResponse(
                    byte byRegAddress, byte[] byMemoryMap, byte dataStartingAddress, byte byNoOfBytes)
        {
            // The DMA block is assembled only when no write request is pending. While a write is
            // pending, the frame is treated as a readback of 0x29 or 0x28.
            if (!_configForm.IsWriteRequestSend)
            {
                // Clearing ReadRequestSend tells the config form that its read has been answered,
                // even if more segments are still needed.
                _configForm.ReadRequestSend = false;

                if (CurrentSensorType == SensorType.BMA4xy)
                {
                    // A response that holds the whole DMA block in one frame sizes the buffer to
                    // fit, so the completion branch below runs at once with _prevPosition 0.
                    if (byNoOfBytes == _configForm.SizeOfDMAMemory)
                    {
                        Array.Resize(ref dmaResponse, byNoOfBytes);
                    }

                    // The buffer reaches full size either from the line above or because
                    // CollectPartialDmaResponse padded it after earlier segments. The remaining
                    // bytes are then copied in from _prevPosition onward. For example, with size
                    // 32, a first 16-byte frame leaves _prevPosition at 16 and the buffer padded
                    // to 32. The next frame fills indices 16 to 31.
                    if (dmaResponse.Length == _configForm.SizeOfDMAMemory)
                    {
                        int x = dataStartingAddress;
                        for (int i = _prevPosition; i < dmaResponse.Length; i++)
                        {
                            dmaResponse[i] = byMemoryMap[x++];
                        }

                        // The completed block is handed to the form before the buffer, the
                        // position and the DMAResponseNeeded flag are reset, so the next DMA read
                        // starts empty.
                        _configForm.SetControlData(dmaResponse);

                        Array.Resize(ref dmaResponse, 0);

                        _prevPosition = 0;

                        _configForm.DMAResponseNeeded = false;

                        // Setting the event last releases the form's wait only after its data and
                        // flags are in place.
                        _configForm.WaitDMAResponse.Set();
                    }
                    else
                    {
                        (byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes) = CollectPartialDmaResponse(
                                    byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes);
                    }
                }
            }
            else
            {
                // On this write-pending path, only a BMA4xy whose shadow register 0x00 is 0x16 is
                // handled; every other frame passes through unchanged.
                if ((CurrentSensorType == SensorType.BMA4xy) && (_objSensor.ObjBmiAsic._bmy4xyMMP[0x00] == 0x16))
                {
                    if (byRegAddress == 0x29)
                    {
                        FindAutoLowpowerEnabled(byMemoryMap[dataStartingAddress], byRegAddress);
                    }
                    else if (byRegAddress == 0x28) //Gyr_Power_Mode
                    {
                        SensorObject.ObjBmiAsic._bmy4xyMMP[byRegAddress] = byMemoryMap[dataStartingAddress];

                        if (_binaryView != null)
                        {
                            _binaryView.UpdateMemValue(byRegAddress, byMemoryMap[dataStartingAddress]);
                        }
                    }
                }
            }

            return (byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes);
        }

        /// <summary>
        /// If dma response is not equal to memory then this function will be called
        /// This happens because in i2c dma respond upto 16 bytes otherwise we run out of memory
        /// </summary>
        /// <param name="byRegAddress"></param>
        /// <param name="byMemoryMap"></param>
        /// <param name="dataStartingAddress"></param>
        /// <param name="byNoOfBytes"></param>
        private (byte byRegAddress, byte[] byMemoryMap, byte dataStartingAddress, byte byNoOfBytes) CollectPartialDmaResponse(
                    byte byRegAddress, byte[] byMemoryMap, byte dataStartingAddress, byte byNoOfBytes)
        {
            // On a hearable board, the segment length comes from the frame's payload length
            // instead of byNoOfBytes. Byte 2 of the frame tells the first segment (1) from a
            // following one (2).
            if (BMA456HearableConnected)
            {
                byte extraBytes = 0x02;

                byte payLoadLength = byMemoryMap[0x01];

                // The header bytes plus two extra bytes are taken away from the payload length.
                // For example, with payload 30 and data starting at 12, length is 30 - (12 + 2) =
                // 16.
                byte length = (byte)(payLoadLength - (dataStartingAddress + extraBytes));

                // The first segment starts the buffer again at exactly its own length. It is not
                // padded, so the next frame also comes back here rather than to the completion
                // branch.
                if (byMemoryMap[0x02] == 1)
                {
                    Array.Resize(ref dmaResponse, length);

                    int x = dataStartingAddress;
                    for (int i = 0; i < length; i++)
                    {
                        dmaResponse[i] = byMemoryMap[x++];
                    }

                    _prevPosition = length;
                }
                else if (byMemoryMap[0x02] == 2)
                {
                    // A following segment grows the buffer by its length, fills it from
                    // _prevPosition, and moves _prevPosition to the new end.
                    Array.Resize(ref dmaResponse, dmaResponse.Length + length);

                    int x = dataStartingAddress;
                    for (int i = _prevPosition; i < dmaResponse.Length; i++)
                    {
                        dmaResponse[i] = byMemoryMap[x++];
                    }

                    _prevPosition = dmaResponse.Length;

                    // This expression reduces to SizeOfDMAMemory. Padding to full size makes the
                    // next frame take the completion branch in HandleConfigFormDmaResponse, which
                    // fills the remaining bytes.
                    Array.Resize(ref dmaResponse, dmaResponse.Length + _configForm.SizeOfDMAMemory - dmaResponse.Length);
                }
            }

            else
            {
                // Without a hearable board, the buffer is sized to this frame's byte count and
                // filled from _prevPosition up to that count. It is then padded to the full DMA
                // size, so the next frame completes the block.
                Array.Resize(ref dmaResponse, byNoOfBytes);

                int x = dataStartingAddress;
                for (int i = _prevPosition; i < byNoOfBytes; i++)
                {
                    dmaResponse[i] = byMemoryMap[x++];
                }

                _prevPosition = byNoOfBytes;

                Array.Resize(ref dmaResponse, dmaResponse.Length + _configForm.SizeOfDMAMemory - dmaResponse.Length);
            }

            return (byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes);
        }

        /// <summary>
        /// Parse the image configuration response when no burst or continuous write is needed
        /// </summary>
        /// <param name="byRegAddress"></param>
        /// <param name="byMemoryMap"></param>
        /// <param name="dataStartingAddress"></param>
        /// <param name="byNoOfBytes"></param>
        private (byte byRegAddress, byte[] byMemoryMap, byte dataStartingAddress, byte byNoOfBytes) HandleNonBurstImageConfigResponse(
                            byte byRegAddress, byte[] byMemoryMap, byte dataStartingAddress, byte byNoOfBytes)
        {
            // These reads come back as one DMA block per frame: the base address, the next-address
            // LSB, or the data register when no write is pending. The bytes are copied into a
            // fresh array of byNoOfBytes. Only a BMA4xy gets them through SetControlData, but the
            // form's wait is released for every sensor type.
            if (byRegAddress == DMADataBaseNextAddressLSB || byRegAddress == DMADataBaseAddress || (byRegAddress == DMADataRegisterAddress && !_configForm.IsWriteRequestSend))
            {
                _configForm.ReadRequestSend = false;

                byte[] data = new byte[byNoOfBytes];
                int x = dataStartingAddress;
                for (int i = 0; i < byNoOfBytes; i++)
                {
                    data[i] = byMemoryMap[x++];
                }
                if (CurrentSensorType == SensorType.BMA4xy)
                {
                    _configForm.SetControlData(data);
                }
                _configForm.WaitDMAResponse.Set();
            }

            // GPIO collection works as in the burst handler and shares the same
            // _numberOfGPIORegisters counter. While it is active, the DMR branches below are
            // skipped for the frame.
            if (_configForm != null && _configForm.GPIORegistersRead)
            {
                _configForm.GPIOData[_numberOfGPIORegisters] = byMemoryMap[dataStartingAddress];

                if (_numberOfGPIORegisters == _configForm.NumberOfGPIORegisters - 1)
                {
                    _configForm.SetControlDataForOutput(_configForm.GPIOData);
                    _configForm.WaitDMAResponse.Set();

                    _numberOfGPIORegisters = 0;
                    _configForm.GPIORegistersRead = false;
                }
                else
                {
                    _numberOfGPIORegisters++;
                }
            }

            else if (byRegAddress == 0x30 && byNoOfBytes == 0x10)
            {
                // On a BMI260, a 16-byte read at 0x30 goes to one reader in this priority order: a
                // pending head-orientation config read, then head-orientation quaternion
                // streaming, then the config form's DMR view.
                if (CurrentSensorType == SensorType.BMI260)
                {
                    if (_isHeadOrientationConfigReading)
                    {
                        // The config-read flag is cleared on the first block, so only one 16-byte
                        // block is added to _headOrientationConfigData per request.
                        _isHeadOrientationConfigReading = false;
                        byte[] result = byMemoryMap.Skip(dataStartingAddress).Take(16).ToArray();
                        _headOrientationConfigData.AddRange(result);
                    }
                    else if (IsBmi290HeadOrientationEnabled && _start)
                    {
                        // While streaming is on, every 16-byte block is appended to
                        // _headOrientationQuadData, so that list keeps growing until its owner
                        // clears it.
                        byte[] result = byMemoryMap.Skip(dataStartingAddress).Take(16).ToArray();
                        _headOrientationQuadData.AddRange(result);
                    }
                    else
                    {
                        if (_configForm != null)
                        {
                            _configForm._dmrContent = byMemoryMap.Skip(dataStartingAddress).Take(16).ToArray();
                            _configForm.WaitDMAResponse.Set();
                        }                        
                    }
                }
            }

            else if (byRegAddress == 0x2F)
            {
                if (CurrentSensorType == SensorType.BMI260)
                {
                    if (_configForm != null)
                    {
                        // The single byte read from 0x2F is stored as the form's current DMR page,
                        // and the form's wait is released.
                        _configForm.CurrentDMRPage = byMemoryMap[dataStartingAddress];
                        _configForm.WaitDMAResponse.Set();
                    }                    
                }
            }

            return (byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes);
        }

        /// <summary>
        /// for data export, we need to call read_bytes()for 8 + 8 + 4 registers, that is, 20 registers, but board is limited to 16 payload bytes max. 
        /// So, we want to read 8 + 8 register first, set a resetevent and then read 4 registers.
        /// </summary>
        /// <param name="byRegAddress"></param>
        /// <param name="byMemoryMap"></param>
        /// <param name="dataStartingAddress"></param>
        /// <param name="byNoOfBytes"></param>
        private (byte byRegAddress, byte[] byMemoryMap, byte dataStartingAddress, byte byNoOfBytes) HandleExportAndDmaWriteResponse(
                            byte byRegAddress, byte[] byMemoryMap, byte dataStartingAddress, byte byNoOfBytes)
        {
            // Export data is built up across four frames into one 31-byte array, in this order: 16
            // bytes from 0x12 at offset 0, 4 bytes from 0x27 at 16, 8 bytes from 0x0A at 20 and 3
            // bytes from 0x18 at 28. Each step grows the array left by the step before, so the
            // fixed offsets are valid only if frames arrive in this order.
            if (_readDataRegistersForExport)
            {
                byte[] data = dataRegValues;

                // Each block is accepted with either its nominal count or one more (for example 16
                // or 17 bytes), but only the nominal number of bytes is copied.
                if (byRegAddress == 0x12 && (byNoOfBytes == 0x11 || byNoOfBytes == 0x10))
                {
                    data = new byte[16];
                    Array.Copy(byMemoryMap, dataStartingAddress, data, 0, 16);
                }
                if (byRegAddress == 0x27 && (byNoOfBytes == 0x05 || byNoOfBytes == 0x04))
                {
                    Array.Resize(ref data, data.Length + 4);
                    Array.Copy(byMemoryMap, dataStartingAddress, data, 16, 4);
                }
                if (byRegAddress == 0x0A && (byNoOfBytes == 0x09 || byNoOfBytes == 0x08))
                {
                    Array.Resize(ref data, data.Length + 8);
                    Array.Copy(byMemoryMap, dataStartingAddress, data, 20, 8);
                }
                if (byRegAddress == 0x18 && (byNoOfBytes == 0x04 || byNoOfBytes == 0x03))
                {
                    Array.Resize(ref data, data.Length + 3);
                    Array.Copy(byMemoryMap, dataStartingAddress, data, 28, 3);
                    // The last block stores the finished array, wakes the exporter through
                    // _resetEvent and ends the export read, so later frames at these addresses are
                    // not added.
                    dataRegValues = data;
                    _resetEvent.Set();
                    _readDataRegistersForExport = false;
                }
                // Partial results are kept in dataRegValues between frames. This is how the next
                // block finds the earlier bytes.
                dataRegValues = data;
            }

            // Wakes a pending BMA4xy DMA content write when its data-register access is echoed
            // back. This is skipped for the pull-up image.
            if (byRegAddress == DMADataRegisterAddress && (CurrentSensorType == SensorType.BMA4xy) && _writeDMAContent && !_isPullupImage)
            {
                WaitResponse.Set();
            }

            return (byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes);
        }

        /// <summary>
        /// Nvm Program related changes
        /// </summary>
        /// <param name="byRegAddress"></param>
        /// <param name="byMemoryMap"></param>
        /// <param name="dataStartingAddress"></param>
        /// <param name="byNoOfBytes"></param>
        private (byte byRegAddress, byte[] byMemoryMap, byte dataStartingAddress, byte byNoOfBytes) HandleNvmProgramResponse(
                            byte byRegAddress, byte[] byMemoryMap, byte dataStartingAddress, byte byNoOfBytes)
        {
            // Each of the three registers the NVM programmer waits on is stored on that object
            // before its ResetEvent is set. This happens only while ReadType is NVMProgram and the
            // programmer exists.
            if (ReadType == ReadRequestType.NVMProgram && _objNVMProgramming != null)
            {
                if (byRegAddress == 0x30 && byNoOfBytes == 0x10)
                {
                    // Only the first 16 data bytes are taken, matching the 0x10 count checked
                    // above.
                    _objNVMProgramming.DmrContent = byMemoryMap.Skip(dataStartingAddress).Take(16).ToArray();
                    _objNVMProgramming.ResetEvent.Set();
                }
                if (byRegAddress == 0x6A)
                {
                    _objNVMProgramming.NVMProgEn = byMemoryMap[dataStartingAddress];
                    _objNVMProgramming.ResetEvent.Set();
                }
                if (byRegAddress == 0x03)
                {
                    _objNVMProgramming.CmdRdy = byMemoryMap[dataStartingAddress];
                    _objNVMProgramming.ResetEvent.Set();
                }
            }

            return (byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes);
        }

        // check if the reading is blockRead or regRead
        private (byte byRegAddress, byte[] byMemoryMap, byte dataStartingAddress, byte byNoOfBytes, bool isReadResponse) SkipInterfaceLeadingBytes(
                            byte byRegAddress, byte[] byMemoryMap, byte dataStartingAddress, byte byNoOfBytes, bool isReadResponse)
        {
            // I2C read responses carry one leading byte before the register data, so the offset
            // moves forward by one and the count drops by one. For example, data at 11 with count
            // 7 becomes data at 12 with count 6.
            if ((SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.I2C) && isReadResponse)
            {
                // The offset is left unchanged only when frame byte 2 is above 1 during an
                // image-configuration read. Those are the later segments, which
                // CollectPartialDmaResponse addresses by the payload length instead.
                if ((byMemoryMap[2] <= 1) || (ReadType != ReadRequestType.ImageConfiguration))
                {
                    dataStartingAddress += 1;
                    byNoOfBytes -= 1;
                }
            }

            // On SPI, only a BMI263 carries leading bytes, and it carries two. The variant check
            // runs first, so the frame that reads register 0x00 can switch on its own skip.
            if ((SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI) && isReadResponse)
            {
                //Detect bmi2x3 sensor before read, as the value of byGuiMode differs when in different page
                IsBMI263(byRegAddress, byMemoryMap, dataStartingAddress );

                // For bmi263 Quark chip
                if (Bmi2xyVariant == BMI2xyVariants.BMI263)
                {
                    if ((byMemoryMap[2] <= 1) || (ReadType != ReadRequestType.ImageConfiguration))
                    {
                        // For example, data at 11 with count 8 becomes data at 13 with count 6.
                        dataStartingAddress += 2;
                        byNoOfBytes -= 2;
                    }
                }

            }

            return (byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes, isReadResponse);
        }

        /// <summary>
        /// Parse response of register address 12c - 30f
        /// </summary>
        /// <param name="byRegAddress"></param>
        /// <param name="byMemoryMap"></param>
        /// <param name="dataStartingAddress"></param>
        /// <param name="byNoOfBytes"></param>
        private (byte byRegAddress, byte[] byMemoryMap, byte dataStartingAddress, byte byNoOfBytes) HandleSelfTestAndDmrResponse(
                            byte byRegAddress, byte[] byMemoryMap, byte dataStartingAddress, byte byNoOfBytes)
        {
            // A 6-byte read from 0x12 or 0x0C is stored as X, Y and Z LSB/MSB pairs. The combined
            // axis values are then read back from the streaming ASIC object.
            if ((byRegAddress == 0x12 || byRegAddress == 0x0C) && byNoOfBytes == 6)
            {
                _objSensor.ObjBmiAsic.StreamingAsic.Accel.XLSB = byMemoryMap[dataStartingAddress + 0];
                _objSensor.ObjBmiAsic.StreamingAsic.Accel.XMSB = byMemoryMap[dataStartingAddress + 1];
                _objSensor.ObjBmiAsic.StreamingAsic.Accel.YLSB = byMemoryMap[dataStartingAddress + 2];
                _objSensor.ObjBmiAsic.StreamingAsic.Accel.YMSB = byMemoryMap[dataStartingAddress + 3];
                _objSensor.ObjBmiAsic.StreamingAsic.Accel.ZLSB = byMemoryMap[dataStartingAddress + 4];
                _objSensor.ObjBmiAsic.StreamingAsic.Accel.ZMSB = byMemoryMap[dataStartingAddress + 5];

                // The current self-test sign in the shadow map decides whether the sample is the
                // positive or the negative reading. Any sign other than 0x01 or 0x00 stores
                // nothing and does not set stResetEvent.
                if (_objSensor.ObjBmiAsic._bmy4xyMMP.AccSelfTestSign == 0x01)
                {
                    postiveAxisData.accelDataX = _objSensor.ObjBmiAsic.StreamingAsic.Accel.XValue;
                    postiveAxisData.accelDataY = _objSensor.ObjBmiAsic.StreamingAsic.Accel.YValue;
                    postiveAxisData.accelDataZ = _objSensor.ObjBmiAsic.StreamingAsic.Accel.ZValue;
                    stResetEvent.Set();
                }
                else if (_objSensor.ObjBmiAsic._bmy4xyMMP.AccSelfTestSign == 0x00)
                {
                    negativeAxisData.accelDataX = _objSensor.ObjBmiAsic.StreamingAsic.Accel.XValue;
                    negativeAxisData.accelDataY = _objSensor.ObjBmiAsic.StreamingAsic.Accel.YValue;
                    negativeAxisData.accelDataZ = _objSensor.ObjBmiAsic.StreamingAsic.Accel.ZValue;
                    stResetEvent.Set();
                }
            }

            // Outside image configuration on a BMI260, the byte at offset 12 of a 16-byte DMR read
            // holds the gyro cross-sensitivity value.
            if (byRegAddress == 0x30 && byNoOfBytes == 16 && ((ReadType != ReadRequestType.ImageConfiguration) && (CurrentSensorType == SensorType.BMI260)))
            {
                byte crossSenseOffset = 0x0C;
                // The low seven bits are treated as a signed 7-bit value. For example, 0x45 has
                // bit 6 set, so it becomes 0x45 - 0x80 = -59, while 0x25 has bit 6 clear and stays
                // 37.
                byte data = Convert.ToByte(byMemoryMap[dataStartingAddress + crossSenseOffset] & 0x7F);
                if (((data & 0x40) >> 6) == 0x01)
                {
                    SignExtendedGyroCrossSenseValue = (sbyte)(byMemoryMap[dataStartingAddress + crossSenseOffset] - 0x80);
                }
                else
                {
                    SignExtendedGyroCrossSenseValue = byMemoryMap[dataStartingAddress + crossSenseOffset];
                }

                // This releases whoever waits for the DMR read, after the cross-sensitivity value
                // is set.
                _waitForDMRResponse.Set();
            }

            if (byRegAddress == 0x2F && (ReadType != ReadRequestType.ImageConfiguration) && (CurrentSensorType == SensorType.BMI260))
            {
                // This keeps the view's own DMR page in step with reads of 0x2F outside image
                // configuration. The config form's copy is updated in
                // HandleNonBurstImageConfigResponse.
                CurrentDMRPage = byMemoryMap[dataStartingAddress];
            }

            return (byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes);
        }

        /// <summary>
        /// Request type CRT
        /// </summary>
        /// <param name="byRegAddress"></param>
        /// <param name="byMemoryMap"></param>
        /// <param name="dataStartingAddress"></param>
        /// <param name="byNoOfBytes"></param>
        private (byte byRegAddress, byte[] byMemoryMap, byte dataStartingAddress, byte byNoOfBytes) HandleCrtResponse(
                            byte byRegAddress, byte[] byMemoryMap, byte dataStartingAddress, byte byNoOfBytes)
        {
            // The image check reads the first two data bytes as a little-endian word and keeps its
            // top six bits. For example, bytes 0x00 and 0x28 give 0x2800 >> 10 = 10, which sets
            // IsTalvaVanImage. _resetEvent is released whatever the result, and the check runs
            // only once per request.
            if (_findTalvavanRAMImage)
            {
                byte[] data = byMemoryMap.Skip(dataStartingAddress).Take(16).ToArray();
                Int16 counter = (Int16)((data[1] << 8 | data[0]) >> 10);
                if (counter == 10)
                {
                    IsTalvaVanImage = true;
                }
                _resetEvent.Set();
                _findTalvavanRAMImage = false;
            }
            if (ObjCRT != null)
            {
                // The CRT object gets 16-byte DMR blocks from 0x30 and the single byte from 0x6E.
                // Each is stored before CRTResetEvent is set.
                if (byRegAddress == 0x30 && byNoOfBytes == 0x10)
                {
                    ObjCRT.DmrContent = byMemoryMap.Skip(dataStartingAddress).Take(16).ToArray();
                    ObjCRT.CRTResetEvent.Set();
                }
                if (byRegAddress == 0x6E)
                {
                    ObjCRT.GyroBISTResult = byMemoryMap[dataStartingAddress];
                    ObjCRT.CRTResetEvent.Set();
                }

                // These registers are mirrored into the shadow map and the binary view for CRT.
                // This is needed because CRT frames never reach HandleRegisterMapResponse.
                if ((byRegAddress == 0x69 || byRegAddress == 0x49 || byRegAddress == 0x7C || byRegAddress == 0x6B || byRegAddress == 0x7D)
                            && ObjCRT != null)
                {
                    SensorObject.ObjBmiAsic._bmy4xyMMP[byRegAddress] = byMemoryMap[dataStartingAddress];

                    if (_binaryView != null)
                    {
                        _binaryView.UpdateMemValue(byRegAddress, byMemoryMap[dataStartingAddress]);
                    }
                    ObjCRT.CRTResetEvent.Set();
                }
            }

            return (byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes);
        }

        /// <summary>
        /// Parse data other than feature extract, CRT, initialize, feature wise feature enable
        /// </summary>
        /// <param name="byRegAddress"></param>
        /// <param name="byMemoryMap"></param>
        /// <param name="dataStartingAddress"></param>
        /// <param name="byNoOfBytes"></param>
        private (byte byRegAddress, byte[] byMemoryMap, byte dataStartingAddress, byte byNoOfBytes) HandleRegisterMapResponse(
                            byte byRegAddress, byte[] byMemoryMap, byte dataStartingAddress, byte byNoOfBytes)
        {
            // These aux-connectivity checks look only at the block's starting register. A value of
            // 0x09 marks AKM as connected and 0x32 marks it as not connected. Any other value
            // leaves _checkAuxSensorConnectivity set, so the next read at 0x0A or 0x04 is checked
            // again and no event is set.
            if ((byRegAddress == 0x0A || byRegAddress == 0x04) && _checkAuxSensorConnectivity)
            {
                if (byMemoryMap[dataStartingAddress] == 0x09)
                {
                    _checkAuxSensorConnectivity = false;
                    AKMConnected = true;
                    EnableMagPanel(false);
                    _resetEvent.Set();
                }
                else if (byMemoryMap[dataStartingAddress] == 0x32)
                {
                    _checkAuxSensorConnectivity = false;
                    AKMConnected = false;
                    EnableMagPanel(true);
                    _resetEvent.Set();
                }
            }
            else if ((byRegAddress == 0x0A || byRegAddress == 0x04) && !_checkAuxSensorConnectivity)
            {
                // Outside the connectivity check, the first data byte of a 0x0A or 0x04 read is
                // passed on as a mag trim value for the current trim address.
                _magStreamingDataAssignment.AssignMagTrimValues(_magTrimRegisterAddress, byMemoryMap[dataStartingAddress]);

                // The trim address moves forward only once per set _magtrim, and the flag is
                // cleared so the next read does not move it again.
                if (_magtrim)
                {
                    _magTrimRegisterAddress++;
                    _magtrim = false;
                }
            }

            // Only a block that starts at 0x2A updates _valueOfGP7Register. Other registers in the
            // same block are still mirrored by the loop below.
            if (byRegAddress == 0x2A)
            {
                _valueOfGP7Register = byMemoryMap[dataStartingAddress];

                //Check whether the event has been disposed or not
                if (!ms_oResetEvent.SafeWaitHandle.IsClosed)
                {
                    // Calling Set on a closed wait handle throws ObjectDisposedException, so the
                    // handle is checked before it is signalled.
                    ms_oResetEvent.Set();
                }
            }

            // Firmware update, image configuration and CRT frames are not copied into the shadow
            // map here. All other read types mirror every byte of the block.
            if (ReadType != ReadRequestType.FirmwareUpdate && ReadType != ReadRequestType.ImageConfiguration && ReadType != ReadRequestType.CRT)
            {
                // byindex walks the data bytes while byRegAddress moves up in step, so consecutive
                // bytes go to consecutive registers. For example, start register 0x40, data at 12
                // and count 3 give 12 to 0x40, 13 to 0x41 and 14 to 0x42. The returned address is
                // one past the last register.
                for (byte byindex = dataStartingAddress; byindex < (dataStartingAddress + byNoOfBytes); byindex++)
                {
                    (byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes, byindex) = HandleRegisterMapByte(
                                byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes, byindex);
                    byRegAddress++;
                }
            }

            return (byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes);
        }

        /// <summary>
        /// Loop for parsing data other than feature extract, CRT, initialize, feature wise feature enable
        /// </summary>
        /// <param name="byRegAddress"></param>
        /// <param name="byMemoryMap"></param>
        /// <param name="dataStartingAddress"></param>
        /// <param name="byNoOfBytes"></param>
        /// <param name="byindex"></param>
        private (byte byRegAddress, byte[] byMemoryMap, byte dataStartingAddress, byte byNoOfBytes, byte byindex) 
                    HandleRegisterMapByte(byte byRegAddress, byte[] byMemoryMap, byte dataStartingAddress, byte byNoOfBytes, byte byindex)
        {
            // Every register copied from a frame is written to the shadow map first and then to
            // the binary view. The checks below then run once for each register the block covers,
            // not only for its first register.
            SensorObject.ObjBmiAsic._bmy4xyMMP[byRegAddress] = byMemoryMap[byindex];

            if (_binaryView != null)
            {
                _binaryView.UpdateMemValue(byRegAddress, byMemoryMap[byindex]);
            }

            if (byRegAddress == 0x2A)
            {
                // The 0x2A value is always recorded as FirmwareUpdateResponse. The firmware update
                // form gets it only while DisplayRAMUpdateStatus is set, and that flag is cleared
                // once it has been used.
                FirmwareUpdateResponse = byMemoryMap[byindex];

                if (_firmwareUpdateForm != null)
                {
                    if (_firmwareUpdateForm.DisplayRAMUpdateStatus)
                    {
                        _firmwareUpdateForm.FirmwareUpdateResponse = byMemoryMap[byindex];
                        _firmwareUpdateForm.DisplayRAMUpdateStatus = false;
                    }

                    _firmwareUpdateForm._waitResetEvent.Set(); //Event to check icache status
                }
            }

            if (byRegAddress == 0x6F && _selfTest != null)
            {
                // The gyro self-test result is passed on only while a self-test object exists.
                _selfTest.GyroSelfTestResult = byMemoryMap[byindex];
            }

            if (byRegAddress == 0x44)
            {
                // Registers 0x44, 0x53 and 0x58 each store their value in a field before
                // _resetEvent is set. Any reader waiting on that shared event must check the field
                // it asked for.
                _auxConf = byMemoryMap[byindex];
                _resetEvent.Set();
            }

            if (byRegAddress == 0x53)
            {
                _int1IOControl = byMemoryMap[byindex];
                _resetEvent.Set();
            }

            if (byRegAddress == 0x58)
            {
                _int1MapData = byMemoryMap[byindex];
                _resetEvent.Set();
            }

            // Unlike IsBMI263, this match changes only Bmi2xyVariant and leaves _isbmi263 as it
            // is.
            if (byRegAddress == 0x00 && byMemoryMap[byindex] == 0xA0)
            {
                Bmi2xyVariant = BMI2xyVariants.BMI263;
            }

            if (byRegAddress == 0x29)
            {
                FindAutoLowpowerEnabled(byMemoryMap[byindex], byRegAddress);
            }

            //If the current image is a minimal image instead of the full image, the gyroscope cross sensitivity
            //register is read and the cross sensitivity value is extracted from it
            if (MinimalImage && (byRegAddress == 0x1E))
            {
                // The same signed 7-bit conversion as for DMR offset 12 is used. For example, 0x7F
                // becomes -1 and 0x3F stays 63.
                byte GysCrossSenseValueSixBit  = Convert.ToByte(byMemoryMap[byindex] & 0x7F);
                if (((GysCrossSenseValueSixBit & 0x40) >> 6) == 0x01)
                {
                    SignExtendedGyroCrossSenseValue = (sbyte)(byMemoryMap[byindex] - 0x80);
                }
                else
                {
                    SignExtendedGyroCrossSenseValue = byMemoryMap[byindex];
                }
            }
            return (byRegAddress, byMemoryMap, dataStartingAddress, byNoOfBytes, byindex);
        }

        /// <summary>
        /// Reads the auto-low-power flag from bit 3 of a 0x29 value and applies it only on a BMA4xy
        /// whose shadow register 0x00 is 0x16.
        /// </summary>
        private void FindAutoLowpowerEnabled(byte value, byte regAddress)
        {
            bool AutoLowPowerEn = false;

            // For example, 0x08 or 0x0C gives true, and 0x04 gives false.
            if (((value & 0x08) >> 3) == 1)
            {
                AutoLowPowerEn = true;
            }
            else
            {
                AutoLowPowerEn = false;
            }

            if ((CurrentSensorType == SensorType.BMA4xy) && (SensorObject.ObjBmiAsic._bmy4xyMMP[0x00] == 0x16))
            {
                this.AutoLowPowerEn = AutoLowPowerEn;

                // The raw value is written into the shadow map and the binary view only while
                // rdbSelection2 is checked. The AutoLowPowerEn property is updated either way.
                if (rdbSelection2.Checked)
                {
                    SensorObject.ObjBmiAsic._bmy4xyMMP[regAddress] = value;

                    if (_binaryView != null)
                    {
                        _binaryView.UpdateMemValue(regAddress, value);
                    }
                }
            }

        }

        #endregion
    }
}
