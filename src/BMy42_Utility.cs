using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing;

using BSTBoard;
using BSTSensors;
using BSTUserControlLib;
using BSTCommunication;
using BSTProtocol;
using BSTAsics;
using static BMy42.BMy42;
using static BSTCommunication.NvmMemory;
using Syncfusion.Windows.Forms.Tools;
using System.Security.AccessControl;
using Syncfusion.Drawing;
using BMy42;
using BaseMasterView;
using System.Windows.Forms;

namespace BMy42
{
    partial class BMy42
    {
        /// <summary>
        /// This method it to configure data to be streamed in accel as a part of accel data int streaming. 
        /// Type of int is data interrupt.
        /// This is used when AKM not connected.
        /// </summary>
        void AccelInterruptStreamingCommandForData()
        {
            SSynchronousChunkDataStreamingSetting streamingsetting = new SSynchronousChunkDataStreamingSetting();
            streamingsetting.ChunkMode = ReadingChunkMode.ContinousChunkReading;
            streamingsetting.SensorID = 1;
            streamingsetting.SensorInterface = ESensorInterfaceCS.CS;
            streamingsetting.TimeStamp = TimeStampRequirement.Disable;

            streamingsetting.StreamDetails = new List<ChunkDataSettingdetails>();

            ChunkDataSettingdetails chunkDetailsA = new ChunkDataSettingdetails();
            ChunkDataSettingdetails chunkDetailsB = new ChunkDataSettingdetails();
            ChunkDataSettingdetails chunkDetailsC = new ChunkDataSettingdetails();
            ChunkDataSettingdetails chunkDetailsD = new ChunkDataSettingdetails();

            // Register start addresses are the same in both branches; the first byte of the MMP
            // table only decides whether chunk D at address 64 is also read.
            if (_objSensor.ObjBmiAsic._bmy4xyMMP[0] == 22)
            {

                chunkDetailsA.DataRegisterStartAddress = 29;
                chunkDetailsB.DataRegisterStartAddress = 39;
                chunkDetailsC.DataRegisterStartAddress = 18;
                chunkDetailsD.DataRegisterStartAddress = 64;
            }
            else
            {
                chunkDetailsA.DataRegisterStartAddress = 29;
                chunkDetailsB.DataRegisterStartAddress = 39;
                chunkDetailsC.DataRegisterStartAddress = 18;
            }

            // Every SPI chunk length below is one more than its I2C length (8/7, 5/4, 11/10, 2/1),
            // so each SPI read carries one extra byte ahead of the register data.
            if (((Asic)_objSensor.ObjBmiAsic).SelectedSensorInterface == ESensorInterface.SPI) // for SPI interface
            {
                streamingsetting.SensorInterface = ESensorInterfaceCS.CS;
                if (_objSensor.ObjBmiAsic._bmy4xyMMP[0] == 22)
                {
                    chunkDetailsA.NoofDataRegisters = 8; // 8 bytes
                    chunkDetailsB.NoofDataRegisters = 5; // 5 bytes
                    chunkDetailsC.NoofDataRegisters = 11; // 11 bytes
                    chunkDetailsD.NoofDataRegisters = 2; // 2 bytes

                }
                else
                {
                    chunkDetailsA.NoofDataRegisters = 8; // 8 bytes
                    chunkDetailsB.NoofDataRegisters = 5; // 5 bytes
                    chunkDetailsC.NoofDataRegisters = 11; // 11 bytes
                }
            }
            else // for I2C interface
            {
                streamingsetting.SensorInterface = ESensorInterfaceCS.NoCSSelect;
                streamingsetting.DeviceAddress = CAALX31.DeviceAddress;
                if (_objSensor.ObjBmiAsic._bmy4xyMMP[0] == 22)
                {
                    chunkDetailsA.NoofDataRegisters = 7; // 7 bytes
                    chunkDetailsB.NoofDataRegisters = 4; // 4 bytes
                    chunkDetailsC.NoofDataRegisters = 10; // 10 bytes
                    chunkDetailsD.NoofDataRegisters = 1; // 1 byte
                }
                else
                {
                    chunkDetailsA.NoofDataRegisters = 7; // 7 bytes
                    chunkDetailsB.NoofDataRegisters = 4; // 4 bytes
                    chunkDetailsC.NoofDataRegisters = 10; // 10 bytes
                }
            }

            // The number of chunks added here must match NumberofChunkstoRead set below: 4 with
            // chunk D, 3 without.
            if (_objSensor.ObjBmiAsic._bmy4xyMMP[0] == 22)
            {
                streamingsetting.StreamDetails.Add(chunkDetailsA);
                streamingsetting.StreamDetails.Add(chunkDetailsB);
                streamingsetting.StreamDetails.Add(chunkDetailsC);
                streamingsetting.StreamDetails.Add(chunkDetailsD);
            }
            else
            {
                streamingsetting.StreamDetails.Add(chunkDetailsA);
                streamingsetting.StreamDetails.Add(chunkDetailsB);
                streamingsetting.StreamDetails.Add(chunkDetailsC);
            }

            // Data chunks are triggered on IO1, while the feature interrupt stream uses IO2, so
            // the two streams keep separate data-ready lines.
            streamingsetting.DataReadyLine = MultiIO.IO1;

            if (_objSensor.ObjBmiAsic._bmy4xyMMP[0] == 22)
            {
                streamingsetting.NumberofChunkstoRead = 4;
            }
            else
            {
                streamingsetting.NumberofChunkstoRead = 3; 
            }
            streamingsetting.TimeOut = 61680;
            streamingsetting.NoofInterrupts = 0;
            streamingsetting.DelayToObtainSensorData = 0;

            // The header is the board's target slot narrowed to a byte, the same as the feature
            // interrupt command.
            Protocol.Set.SynchronousChunkDataStreamingSettings(streamingsetting, (CommandHeaderType)(byte)BSTBoard.CBoard.TargetSlot);
        }

        /// <summary>
        /// This method it to configure feature interrupt streaming as a part of accel data int streaming.
        /// This is used when AKM not connected.
        /// </summary>
        void AccelInterruptStreamingCommandForFeatureInterrupt()
        {
            SSynchronousChunkDataStreamingSetting streamingsetting = new SSynchronousChunkDataStreamingSetting();
            streamingsetting.ChunkMode = ReadingChunkMode.ContinousChunkReading;
            streamingsetting.SensorID = 2;
            streamingsetting.SensorInterface = ESensorInterfaceCS.CS;
            streamingsetting.TimeStamp = TimeStampRequirement.Disable;
            streamingsetting.StreamDetails = new List<ChunkDataSettingdetails>();

            ChunkDataSettingdetails ChunkDetailsInterrupt = new ChunkDataSettingdetails();
            ChunkDetailsInterrupt.DataRegisterStartAddress = 28; // Feature Interrupt

            // As with the data chunk, SPI reads one byte more than I2C: 2 against 1 for the same
            // register.
            if (((Asic)_objSensor.ObjBmiAsic).SelectedSensorInterface == ESensorInterface.SPI) // for SPI interface
            {
                streamingsetting.SensorInterface = ESensorInterfaceCS.CS;
                ChunkDetailsInterrupt.NoofDataRegisters = 2; // 2 bytes
            }
            else // for I2C interface
            {
                streamingsetting.SensorInterface = ESensorInterfaceCS.NoCSSelect;
                streamingsetting.DeviceAddress = CAALX31.DeviceAddress;
                ChunkDetailsInterrupt.NoofDataRegisters = 1; // 1 byte
            }

            streamingsetting.StreamDetails.Add(ChunkDetailsInterrupt);
            streamingsetting.DataReadyLine = MultiIO.IO2;
            streamingsetting.NumberofChunkstoRead = 1;
            streamingsetting.TimeOut = 61680;
            streamingsetting.NoofInterrupts = 0;
            streamingsetting.DelayToObtainSensorData = 0;

            Protocol.Set.SynchronousChunkDataStreamingSettings(streamingsetting, (CommandHeaderType)(byte)BSTBoard.CBoard.TargetSlot);
        }

        /// <summary>
        /// This method enables the magnetometer sensor
        /// </summary>
        void MagStreamingSettings(bool sendCommand = false)
        {

            PollingChunkStreamingSettings sStreamSetting = new PollingChunkStreamingSettings();
            sStreamSetting.ListOfBlockOfRegisters = new List<ChunkDataSettingdetails>();

            List<ushort> samplingTime = new List<ushort>();

            ChunkDataSettingdetails BlockChunkA = new ChunkDataSettingdetails();
            BlockChunkA.DataRegisterStartAddress = (ushort)Akm.ST1_REG;

            ChunkDataSettingdetails BlockChunkB = new ChunkDataSettingdetails();
            BlockChunkB.DataRegisterStartAddress = (ushort)Akm.TEMP_REG;

            sStreamSetting.SensorID = 2; // sensor ID for Mag is 2
            sStreamSetting.AnalogSwitchState = EONOFF.ON; // analog switch state should be on in case of magnetomter streaming
            sStreamSetting.IsPrePostOperationRequired = false;
            sStreamSetting.TypeOfRead = ReadingChunkMode.ContinousChunkReading; // To be done in mode3 format hence VLM will be 1
            sStreamSetting.NumberOfBlockOfRegisterstoRead = 2; // currently we will read from ST1 to DATAZ_H i.e we will read from 0x10 to 0x16(7bytes) and from 0x18 to 0x1B(4bytes) so to read all it is 2 chunks.

            if (((Asic)_objSensor.ObjBmiAsic).SelectedSensorInterface == ESensorInterface.SPI) // for SPI interface
            {
                sStreamSetting.SensorInterface = ESensorInterfaceCS.CS;
                // The SPI length is the ST1 to CNTL2 span plus one extra byte; I2C on BMI263
                // instead adds ExtraByteInI2C, and other I2C variants add nothing.
                BlockChunkA.NoofDataRegisters = (ushort)(Akm.CNTL2_REG - Akm.ST1_REG + 1) + 1; // 9 bytes
                BlockChunkB.NoofDataRegisters = (ushort)(Akm.ST2_REG - Akm.TEMP_REG + 1) + 1; // 4 bytes
            }
            else // for I2C interface
            {
                sStreamSetting.SensorInterface = ESensorInterfaceCS.NoCSSelect;
                sStreamSetting.DeviceAddress = CAALX31.DeviceAddress;

                if (Bmi2xyVariant == BMI2xyVariants.BMI263)
                {
                    BlockChunkA.NoofDataRegisters = (ushort)(Akm.CNTL2_REG - Akm.ST1_REG + 1 + ExtraByteInI2C); // 8 bytes
                    BlockChunkB.NoofDataRegisters = (ushort)(Akm.ST2_REG - Akm.TEMP_REG + 1 + ExtraByteInI2C); // 3 bytes
                }
                else
                {
                    BlockChunkA.NoofDataRegisters = (ushort)(Akm.CNTL2_REG - Akm.ST1_REG + 1); // 8 bytes
                    BlockChunkB.NoofDataRegisters = (ushort)(Akm.ST2_REG - Akm.TEMP_REG + 1); // 3 bytes
                }
            }
            sStreamSetting.ListOfBlockOfRegisters.Add(BlockChunkA);
            sStreamSetting.ListOfBlockOfRegisters.Add(BlockChunkB);
            // The total of both blocks is stored as a byte, so the two lengths together must stay
            // below 256. With the lengths noted here, SPI gives 9 + 4 = 13 bytes and plain I2C
            // gives 8 + 3 = 11.
            _magSamples = (byte)(BlockChunkA.NoofDataRegisters + BlockChunkB.NoofDataRegisters);
            bMagAswstate = (byte)sStreamSetting.AnalogSwitchState;
            // The sampling time depends on the byte count and switch state, so both must be final
            // before this call.
            _magSamplingTime = BSTSensors.CInterfaceSelection.CalculateSensorSamplingTime(((Asic)_objSensor.ObjBmiAsic).SelectedSensorInterface, Convert.ToDouble(txtMagSamplingRate.DoubleValue), _magSamples, bMagAswstate);

            // The command takes two values in this order: sampling time first, then its units.
            samplingTime.Add(_magSamplingTime.SamplingTime);
            samplingTime.Add((ushort)_magSamplingTime.timeInUnits);

            //Update  the parser list to reflect the added sensor while streaming
            if (!sendCommand)
            {
                // The parser entry and TotalBytes must use the same _magSamples that the command
                // will request, or the packet split will be off.
                _dataParser.StreamingDataList.Add(new DataParser.StreamingDataInfo(sStreamSetting.SensorID, _magSamples));
                _dataParser.TotalBytes += _magSamples;
            }
            else //Send the command here. this is single combined command for both the sensors
            {
                Protocol.Set.PollingChunkStreamingSettings(sStreamSetting, samplingTime, (CommandHeaderType)(byte)BSTBoard.CBoard.TargetSlot);
            }
        }

        /// <summary>
        /// This method enables the magnetometer in case of bmi260/bmi280.
        /// Updated start address and number of registers to read.
        /// </summary>
        void MagStreamingSettingsBmi260(bool sendCommand = false)
        {
            PollingChunkStreamingSettings sStreamSetting = new PollingChunkStreamingSettings();
            sStreamSetting.ListOfBlockOfRegisters = new List<ChunkDataSettingdetails>();
            List<ushort> samplingTime = new List<ushort>();

            ChunkDataSettingdetails BlockChunkA = new ChunkDataSettingdetails();
            BlockChunkA.DataRegisterStartAddress = (ushort)Akm.HXL;
            ChunkDataSettingdetails BlockChunkB = new ChunkDataSettingdetails();
            BlockChunkB.DataRegisterStartAddress = (ushort)Akm.TEMP_REG;

            sStreamSetting.SensorID = 2; // sensor ID for Mag is 2
            sStreamSetting.AnalogSwitchState = EONOFF.ON; // analog switch state should be on in case of magnetomter streaming
            sStreamSetting.IsPrePostOperationRequired = false;
            sStreamSetting.TypeOfRead = ReadingChunkMode.ContinousChunkReading; // To be done in mode3 format hence VLM will be 1
            sStreamSetting.NumberOfBlockOfRegisterstoRead = 2; // currently we will read from ST1 to DATAZ_H i.e we will read from 0x10 to 0x16(7bytes) and from 0x18 to 0x1B(4bytes) so to read all it is 2 chunks.

            if (((Asic)_objSensor.ObjBmiAsic).SelectedSensorInterface == ESensorInterface.SPI) // for SPI interface
            {
                sStreamSetting.SensorInterface = ESensorInterfaceCS.CS;
                BlockChunkA.NoofDataRegisters = (ushort)(Akm.CNTL2_REG - Akm.HXL + 1 - 3) + 1; // 12 bytes
                BlockChunkB.NoofDataRegisters = (ushort)(Akm.ST2_REG - Akm.TEMP_REG + 1) + 1; // 4 bytes
            }
            else // for I2C interface
            {
                sStreamSetting.SensorInterface = ESensorInterfaceCS.NoCSSelect;
                sStreamSetting.DeviceAddress = CAALX31.DeviceAddress;

                if (Bmi2xyVariant == BMI2xyVariants.BMI263)
                {
                    BlockChunkA.NoofDataRegisters = (ushort)(Akm.CNTL2_REG - Akm.HXL + 1 - 3 + ExtraByteInI2C); // 11 bytes
                    BlockChunkB.NoofDataRegisters = (ushort)(Akm.ST2_REG - Akm.TEMP_REG + 1 + ExtraByteInI2C); // 3 bytes
                }
                else
                {
                    BlockChunkA.NoofDataRegisters = (ushort)(Akm.CNTL2_REG - Akm.HXL + 1 - 3);   // 11 bytes
                    BlockChunkB.NoofDataRegisters = (ushort)(Akm.ST2_REG - Akm.TEMP_REG + 1);  // 3 bytes
                }
            }
            sStreamSetting.ListOfBlockOfRegisters.Add(BlockChunkA);
            sStreamSetting.ListOfBlockOfRegisters.Add(BlockChunkB);
            // Same byte limit as in MagStreamingSettings: the sum of both blocks is narrowed to a
            // byte.
            _magSamples = (byte)(BlockChunkA.NoofDataRegisters + BlockChunkB.NoofDataRegisters);
            bMagAswstate = (byte)sStreamSetting.AnalogSwitchState;
            _magSamplingTime = BSTSensors.CInterfaceSelection.CalculateSensorSamplingTime(((Asic)_objSensor.ObjBmiAsic).SelectedSensorInterface, Convert.ToDouble(txtMagSamplingRate.DoubleValue), _magSamples, bMagAswstate);

            samplingTime.Add(_magSamplingTime.SamplingTime);
            samplingTime.Add((ushort)_magSamplingTime.timeInUnits);

            //Update  the parser list to reflect the added sensor while streaming
            if (!sendCommand)
            {
                _dataParser.StreamingDataList.Add(new DataParser.StreamingDataInfo(sStreamSetting.SensorID, _magSamples));
                _dataParser.TotalBytes += _magSamples;
            }
            else //Send the command here. this is single combined command for both the sensors
            {
                Protocol.Set.PollingChunkStreamingSettings(sStreamSetting, samplingTime, (CommandHeaderType)(byte)BSTBoard.CBoard.TargetSlot);
            }
        }

        /// <summary>
        /// This method enables the hearable fifo streaming settings for polling streaming
        /// </summary>
        void HearableConfigPollingStreamingSettings()
        {
            DmaPollingChunkStreamingSettings sStreamSetting = new DmaPollingChunkStreamingSettings();

            List<ushort> samplingTime = new List<ushort>();
            int totalByteCount = 0;

            sStreamSetting.SensorID = 1; // sensor ID for fifo streaming ID is 1
            sStreamSetting.AnalogSwitchState = EONOFF.ON; // analog switch state should be on in case hearable fifo streaming
            sStreamSetting.TypeOfRead = ReadingChunkMode.ContinousChunkReading; // To be done in mode3 format hence VLM will be 1

            DmaChunkSettingDetail Detail1 = new DmaChunkSettingDetail();
            Detail1.DmaPageNumber = 3; //  accelerometer enabled in push mode
            Detail1.DmaWriteAddress = 0x2F; // write address is for accel 0x2F
            Detail1.DmaPageReadAddress = 0x30; // read address is for  accel 0x30

            DmaChunkSettingDetail Detail2 = new DmaChunkSettingDetail();
            Detail2.DmaPageNumber = 6; //  orientation is enabled in push mode
            Detail2.DmaWriteAddress = 0x2F; // write address is for accel 0x2F
            Detail2.DmaPageReadAddress = 0x30; // read address is for  accel 0x30

            DmaChunkSettingDetail Detail3 = new DmaChunkSettingDetail();
            Detail3.DmaPageNumber = 2; // step detector is enabled in push mode
            Detail3.DmaWriteAddress = 0x2F; // write address is for accel 0x2F
            Detail3.DmaPageReadAddress = 0x30; // read address is for  accel 0x30

            DmaChunkSettingDetail Detail4 = new DmaChunkSettingDetail();
            Detail4.DmaPageNumber = 7; // reserved push mode
            Detail4.DmaWriteAddress = 0x2F; // write address is for accel 0x2F
            Detail4.DmaPageReadAddress = 0x30; // read address is for  accel 0x30

            if (((Asic)_objSensor.ObjBmiAsic).SelectedSensorInterface == ESensorInterface.SPI) // for SPI interface
            {
                sStreamSetting.SensorInterface = ESensorInterfaceCS.CS;
                Detail1.DmaPageReadLength = 17; // byte count for dma 17 bytes(idle byte+dummy byte+16 bytes)
                Detail2.DmaPageReadLength = 17; // byte count for dma 17 bytes(idle byte+dummy byte+16 bytes)
                Detail3.DmaPageReadLength = 17; // byte count for dma 17 bytes(idle byte+dummy byte+16 bytes)
                Detail4.DmaPageReadLength = 17; // byte count for dma 17 bytes(idle byte+dummy byte+16 bytes)
                // Total is 4 pages × 17 bytes = 68; the I2C case is 4 × 16 = 64. It has to be kept
                // in step with the page lengths, because it drives the sampling time calculation.
                totalByteCount = 68;
            }
            else // for i2c interface
            {
                sStreamSetting.DeviceAddress = CAALX31.DeviceAddress;
                sStreamSetting.SensorInterface = ESensorInterfaceCS.NoCSSelect;
                Detail1.DmaPageReadLength = 16; // byte count for dma 16 bytes(16 bytes)
                Detail2.DmaPageReadLength = 16; // byte count for dma 16 bytes(16 bytes)
                Detail3.DmaPageReadLength = 16; // byte count for dma 16 bytes(16 bytes)
                Detail4.DmaPageReadLength = 16; // byte count for dma 16 bytes(16 bytes)
                totalByteCount = 64;
            }
            // Push all 4 pages into the hearable streaming command set
            List<DmaChunkSettingDetail> Block = new List<DmaChunkSettingDetail>() { Detail1, Detail2, Detail3, Detail4 };

            // DmaChunksCount must equal the number of entries in Block.
            sStreamSetting.ListOfDmaChunks = Block;
            sStreamSetting.DmaChunksCount = 4;
            // The hearable poll rate follows the accel sampling rate field, not a separate one.
            CInterfaceSelection.SensorSamplingTime samplingTimeForHearableConfig = CInterfaceSelection.CalculateSensorSamplingTime(((Asic)_objSensor.ObjBmiAsic).SelectedSensorInterface, Convert.ToDouble(txtAccelSamplingRate.DoubleValue), (byte)totalByteCount, (byte)sStreamSetting.AnalogSwitchState);
            samplingTime.Add(samplingTimeForHearableConfig.SamplingTime);
            samplingTime.Add((ushort)samplingTimeForHearableConfig.timeInUnits);

            // Command is sent with post and pre conditions set to false and the response to this is a simple ACK
            Protocol.Set.DmaChunkPollingStreamingSettings(sStreamSetting, samplingTime, (CommandHeaderType)0xAA);
        }

        /// <summary>
        /// This method enables the hearable fifo streaming settings for interrupt streaming
        /// </summary>
        void HearableConfigInterruptStreamingSettings()
        {
            DmaInterruptChunkStreamingSettings sStreamSetting = new DmaInterruptChunkStreamingSettings();

            sStreamSetting.SensorID = 2; // sensor ID for hearable interrupt streaming is 2
            sStreamSetting.AnalogSwitchState = EONOFF.ON; // analog switch state should be on in case of accel streaming
            sStreamSetting.TypeOfRead = ReadingChunkMode.ContinousChunkReading; // To be done in mode3 format hence VLM will be 1

            DmaChunkSettingDetail Detail1 = new DmaChunkSettingDetail();
            Detail1.DmaPageNumber = 3; // accelerometer is enabled in push mode
            Detail1.DmaWriteAddress = 0x2F; // write address is for accel 0x2F
            Detail1.DmaPageReadAddress = 0x30; // read address is for  accel 0x30

            DmaChunkSettingDetail Detail2 = new DmaChunkSettingDetail();
            Detail2.DmaPageNumber = 6;
            Detail2.DmaWriteAddress = 0x2F; // write address is for accel 0x2F
            Detail2.DmaPageReadAddress = 0x30; // read address is for  accel 0x30

            DmaChunkSettingDetail Detail3 = new DmaChunkSettingDetail();
            Detail3.DmaPageNumber = 2;
            Detail3.DmaWriteAddress = 0x2F; // write address is for accel 0x2F
            Detail3.DmaPageReadAddress = 0x30; // read address is for  accel 0x30

            DmaChunkSettingDetail Detail4 = new DmaChunkSettingDetail();
            Detail4.DmaPageNumber = 7;
            Detail4.DmaWriteAddress = 0x2F; // write address is for accel 0x2F
            Detail4.DmaPageReadAddress = 0x30; // read address is for  accel 0x30

            if (((Asic)_objSensor.ObjBmiAsic).SelectedSensorInterface == ESensorInterface.SPI) // for SPI interface
            {
                sStreamSetting.SensorInterface = ESensorInterfaceCS.CS;
                Detail1.DmaPageReadLength = 17; // byte count for dma 17 bytes(idle byte+dummy byte+16 bytes)
                Detail2.DmaPageReadLength = 17; // byte count for dma 17 bytes(idle byte+dummy byte+16 bytes)
                Detail3.DmaPageReadLength = 17; // byte count for dma 17 bytes(idle byte+dummy byte+16 bytes)
                Detail4.DmaPageReadLength = 17; // byte count for dma 17 bytes(idle byte+dummy byte+16 bytes)
            }
            else // for i2c interface
            {
                sStreamSetting.DeviceAddress = CAALX31.DeviceAddress;
                sStreamSetting.SensorInterface = ESensorInterfaceCS.NoCSSelect;
                Detail1.DmaPageReadLength = 16; // byte count for dma 16 bytes(16 bytes)
                Detail2.DmaPageReadLength = 16; // byte count for dma 16 bytes(16 bytes)
                Detail3.DmaPageReadLength = 16; // byte count for dma 16 bytes(16 bytes)
                Detail4.DmaPageReadLength = 16; // byte count for dma 16 bytes(16 bytes)
            }

            // Push all 4 pages into the hearable streaming command set
            List<DmaChunkSettingDetail> Block = new List<DmaChunkSettingDetail>() { Detail1, Detail2, Detail3, Detail4 };

            sStreamSetting.ListOfDmaChunks = Block;
            sStreamSetting.DmaChunksCount = 4;
            sStreamSetting.DataReadyLine = MultiIO.IO2;
            // HwPinState is set to 1 for IO2 here; its meaning is decided by the firmware
            // receiving the command.
            sStreamSetting.HwPinState = 1;
            // Command is sent with post and pre conditions set to false and the response to this is a simple ACK
            Protocol.Set.DmaChunkInterruptStreamingSettings(sStreamSetting, (CommandHeaderType)0xAA);
        }

        /// <summary>
        /// This method enables the CurrentStreamingSetting
        /// </summary>
        void CurrentStreamingSettings()
        {
            SSensorStreamingSetting sensorStreamSetting = new SSensorStreamingSetting();
            SSensorDetails sSensorStreamReadDatain = new SSensorDetails();
            sensorStreamSetting.SensorID = 3; //current consumption ID is 3
            sensorStreamSetting.SensorCommandSize = 9; //current consumption data length is 9 bytes
            if (((Asic)_objSensor.ObjBmiAsic).SelectedSensorInterface == ESensorInterface.SPI) // for SPI interface
            {
                sensorStreamSetting.AnalogSwitchState = EONOFF.OFF;
            }
            else // for I2C interface
            {
                sensorStreamSetting.AnalogSwitchState = EONOFF.ON;
            }
            // I2C interface it will be streamed by default is ON Aswstate for I2C (for I2C, aswstate is always ON hence no change, but for SPI, there is an option to choose)
            sensorStreamSetting.SensorInterface = ESensorInterfaceCS.E_NOINT;
            sensorStreamSetting.DeviceAddress = CAALX31.DeviceAddress;
            // The current channel is sampled at the common divisor of the two sampling times, so
            // its samples line up with both sensors.
            CInterfaceSelection.SensorSamplingTime intervalingTime = BSTSensors.CInterfaceSelection.CalculateGCD(_accelSamplingTime, _magSamplingTime); // lowest common sampling time
            sensorStreamSetting.SamplingTime = intervalingTime.SamplingTime;
            sensorStreamSetting.SamplingTimeUnits = intervalingTime.timeInUnits;
            sensorStreamSetting.SensorDetails = sSensorStreamReadDatain;

            //Update  the parser list to reflect the added sensor while streaming
            _dataParser.StreamingDataList.Add(new DataParser.StreamingDataInfo(sensorStreamSetting.SensorID, 16));//16 - the header command
            _dataParser.TotalBytes += 16;
            Protocol.Set.CurrentStreamingSettings(sensorStreamSetting, (CommandHeaderType)(byte)BSTBoard.CBoard.TargetSlot);

            // The measurement counters are cleared only once the current stream has been
            // configured, so counts start with the new stream.
            ClearMeasurementCounts();

        }

        /// <summary>
        /// This method calculates the sampling time
        /// </summary>
        public void ObtainSamplingTime()
        {
            try
            {
                KeyValuePair<string, int> cmbAccODRValuePair = (KeyValuePair<string, int>)cmbAccODR.Items[cmbAccODR.SelectedIndex];
                if (_samplingTimeCombination.ContainsKey(cmbAccODRValuePair.Value))
                {
                    if (CurrentSensorType == SensorType.BMA4xy)
                    {
                        UserCtrlAccelPlotter.plotSetRangeXAxis(0, _samplingTimeCombination[cmbAccODRValuePair.Value]);
                        UserCtrlAccelPlotter.PlotterResetSamples = (_samplingTimeCombination[cmbAccODRValuePair.Value] * _ringBufferDuration) / 5;
                    }
                    else
                    {
                        UserCtrlAccelPlotterBmi260.plotSetRangeXAxis(0, _samplingTimeCombination[cmbAccODRValuePair.Value]);
                        UserCtrlAccelPlotterBmi260.PlotterResetSamples = (_samplingTimeCombination[cmbAccODRValuePair.Value] * _ringBufferDuration) / 5;

                        UserCtrlInterruptsPlotter.plotSetRangeXAxis(0, _samplingTimeCombination[cmbAccODRValuePair.Value]);
                        UserCtrlInterruptsPlotter.PlotterResetSamples = (_samplingTimeCombination[cmbAccODRValuePair.Value] * _ringBufferDuration) / 5;
                    }
                }
                // Mag items are DictionaryEntry with values converted to double, unlike accel and
                // gyro, which are KeyValuePair<string,int>.
                DictionaryEntry cmbMagODRValuePair = (DictionaryEntry)cmbMagODR.Items[cmbMagODR.SelectedIndex];
                if (_samplingTimeCombination.ContainsKey(Convert.ToDouble(cmbMagODRValuePair.Value)))
                {
                    UserCtrlMagPlotter.plotSetRangeXAxis(0, _samplingTimeCombination[Convert.ToDouble(cmbMagODRValuePair.Value)]);
                    UserCtrlMagPlotter.PlotterResetSamples = (_samplingTimeCombination[Convert.ToDouble(cmbMagODRValuePair.Value)] * _ringBufferDuration) / 5;

                }
                if (CurrentSensorType == SensorType.BMI260)
                {
                    KeyValuePair<string, int> cmbGyroODRValuePair = (KeyValuePair<string, int>)cmbGyroODR.Items[cmbGyroODR.SelectedIndex];
                    if (_samplingTimeCombination.ContainsKey(cmbGyroODRValuePair.Value))
                    {
                        UserCtrlGyroPlotter.plotSetRangeXAxis(0, _samplingTimeCombination[cmbGyroODRValuePair.Value]);
                        UserCtrlGyroPlotter.PlotterResetSamples = (_samplingTimeCombination[cmbGyroODRValuePair.Value] * _ringBufferDuration) / 5;
                    }
                    //update the plotter range
                    ImuHeadOrientationPlotter.plotSetRangeXAxis(0, _samplingTimeCombination[cmbAccODRValuePair.Value]);
                    ImuHeadOrientationPlotter.PlotterResetSamples = (_samplingTimeCombination[cmbAccODRValuePair.Value] * _ringBufferDuration) / 5;

                    ImuHeadOrientationPlotter.plotSetRangeXAxis(0, _samplingTimeCombination[cmbAccODRValuePair.Value]);
                    ImuHeadOrientationPlotter.PlotterResetSamples = (_samplingTimeCombination[cmbAccODRValuePair.Value] * _ringBufferDuration) / 5;

                    ImuFusionPlotter.plotSetRangeXAxis(0, _samplingTimeCombination[cmbAccODRValuePair.Value]);
                    ImuFusionPlotter.PlotterResetSamples = (_samplingTimeCombination[cmbAccODRValuePair.Value] * _ringBufferDuration) / 5;

                    ImuFusionPlotter.plotSetRangeXAxis(0, _samplingTimeCombination[cmbAccODRValuePair.Value]);
                    ImuFusionPlotter.PlotterResetSamples = (_samplingTimeCombination[cmbAccODRValuePair.Value] * _ringBufferDuration) / 5;
                }
            }
            catch (Exception ex)
            {
                BSTUtil.BSTTraceLog.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// This is the Background worker function that keeps running continuously as long as the Bgw is RUNNING.
        /// </summary>
        private void Bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            _RunBGWorker = true;
            while (_RunBGWorker)
            {
                if (_start)
                {
                    // The count is read once per pass; ExtractDataFromPackets consumes at most
                    // that many samples, and any that arrive later wait for the next pass.
                    _count = Protocol.ProtocolDecoder.StreamingData.M_GetBufferCountForDisp(); //sets the stream count
                    if (_count > 0)
                    {
                        // Ho data is sent before the buffered samples are decoded.
                        PerformSendHoData();
                        ExtractDataFromPackets();
                    }
                }
            }
        }

        /// <summary>
        /// This method is used to extract the particular sensor data.
        /// </summary>
        private void ExtractDataFromPackets()
        {
            while (_count != 0)
            {
                // The sample is removed from the buffer as it is read, so each one is handled
                // once.
                streamingdata = Protocol.ProtocolDecoder.StreamingData.M_ReadOneSampleForDisplay(); //reads and removes one sample from the buffer
                // The start index must be reset for each sample, because ProcessInterruptData
                // replaces it with the interrupt offset.
                UpdateDataStartIndex();
                if (streamingdata != null)
                {
                    int packetinfo = streamingdata[2]; // Packet Number is in streamingdata[2]
                    int sizeofpacket = streamingdata[1]; // Packet Size is specified in streamingdata[1]
                    int sensorid = streamingdata[5];
                    // Byte 4 selects the handler: 0x87 is sensor data, 0x9A or 0x9B is hearable
                    // data, and 0x8A is interrupt data. Other values only refresh the temperature.
                    if (streamingdata[4] == 0x87) //If the data is either accel, gyro, mag or orientation data
                    {
                        // The top bit of the packet number marks a packet whose data continues in
                        // the next one.
                        if (packetinfo >> 7 == 1)  //0x80
                        {
                            // If the Packet number is sequential (MSbit 1), then there are more packets. 
                            // The function below concatenates more data with each new packet
                            ExtractContinuousPacketdata(streamingdata, ref dataIndex, sizeofpacket);
                            // The next fragment is appended after the payload of this one, which
                            // is its size less 7 bytes.
                            dataIndex += sizeofpacket - 7;
                            // The final packet uses this value to know whether fragments came
                            // before it.
                            previousPacketNumber = packetinfo;
                            continue;
                        }
                        else // If the packet number is not sequential, there is no more data
                        {
                            dataIndex = ExtractStreamingData(streamingdata, ref dataIndex, previousPacketNumber, sizeofpacket);
                            HandleIMUData();

                            // MAG VECTOR LENGTH
                            if (!AKMConnected) //when akm is not connected
                            {
                                dMagVectorLength = Math.Pow(_magStreamingDataAssignment.XµTValue, 2) + Math.Pow(_magStreamingDataAssignment.YµTValue, 2) + Math.Pow(_magStreamingDataAssignment.ZµTValue, 2);
                            }
                            else//when akm is  connected
                            {
                                dMagVectorLength = Math.Pow(AKMXµT, 2) + Math.Pow(AKMYµT, 2) + Math.Pow(AKMZµT, 2);
                            }
                            // The vector length is the square root of the sum of the squared axes;
                            // for example 3, 4 and 12 µT give 13.
                            dMagVectorLength = Math.Sqrt(dMagVectorLength);
                            txtMagVectorLength.Text = (dMagVectorLength).ToString("0.##"); //displaying Mag vector length in A-Direction
                            previousPacketNumber = packetinfo;
                        }
                    }
                    // Below functions are used to extract Hearable data either from Interrupt Streaming or User CB.
                    else if (streamingdata[4] == 0x9A || streamingdata[4] == 0x9B)
                    {
                        ExtractHearableData(streamingdata);
                    }
                    else if (streamingdata[4] == 0x8A) //If the data is interrupt data such as feature interrupts
                    {
                        ProcessInterruptData(sensorid);
                    }
                    EnableTemperatureReading();
                }
                _count--;
            }
        }

        /// <summary>
        /// Sets the offset of the payload in a packet: 6 on SPI, 5 on I2C, and 7 on I2C with
        /// BMI263.
        /// </summary>
        private void UpdateDataStartIndex()
        {
            if (((Asic)SensorObject.ObjBmiAsic).SelectedSensorInterface == ESensorInterface.SPI)
            {
                dataStartIndex = 6; // for SPI data starts at index 6
            }
            else // For I2C data starts at index 5
            {
                if (Bmi2xyVariant == BMI2xyVariants.BMI263)
                {
                    dataStartIndex = 7;
                }
                else
                {
                    dataStartIndex = 5;
                }
            }
        }

        /// <summary>
        /// Interrupt payloads start 5 bytes later than the data offsets in UpdateDataStartIndex:
        /// 11, 10 and 12.
        /// </summary>
        private void ProcessInterruptData(int sensorId)
        {
            if (((Asic)SensorObject.ObjBmiAsic).SelectedSensorInterface == ESensorInterface.SPI)
            {
                dataStartIndex = 11; // for SPI interrupt data starts at index 11
            }
            else
            {
                if (Bmi2xyVariant == BMI2xyVariants.BMI263)
                {
                    dataStartIndex = 12;
                }
                else
                {
                    dataStartIndex = 10; // for I2C Interrupt data start at 10
                }

            }
            // This must run before the export check, because it sets isDataExportNeeded.
            HandleInterruptStreamingData(streamingdata, dataStartIndex, sensorId);
            if (_dataExport != null)
            {
                _dataExport.Bmy4XY = this; // when interrupts are coming.
                // With interrupt streaming, a packet is logged only when the last decoded packet
                // was accel data (sensor 1); feature interrupt packets clear the flag. Otherwise
                // every packet is logged.
                if (InterruptStreamingEnabled)
                {
                    if (isDataExportNeeded)
                    { _dataExport.DataLog(); }
                }
                else { _dataExport.DataLog(); }

            }
            if (_interrupts != null)
            {
                _interrupts.AssignInterruptsData();
            }
        }

        /// <summary>
        /// TO enable the tempertaure data along with gyro 
        /// </summary>
        private void EnableTemperatureReading()
        {
            // BMA4xy always shows the temperature. Other sensors show it only when temperature or
            // gyro is enabled, and the field is blanked otherwise.
            if (CurrentSensorType == SensorType.BMA4xy)
            { txtTemperature.Text = _objSensor.ObjBmiAsic.StreamingAsic.TemperaturedegCelcius.ToString("0.##"); }
            else
            {
                if (chkTempEnable.Checked || chkGyroEnable.Checked)
                {
                    txtTemperature.Text = _objSensor.ObjBmiAsic.StreamingAsic.TemperaturedegCelcius.ToString("0.##");
                }
                else { txtTemperature.Text = String.Empty; }

            }
        }

        private int ExtractStreamingData(byte[] streamingdata, ref int index, int previousPacketNumber, int sizeOfPacket)
        {
            // The previous packet's top bit decides the path: after fragments, the last fragment
            // is appended and the joined buffer is decoded.
            if (previousPacketNumber >> 7 == 1)
            {
                ExtractContinuousPacketdata(streamingdata, ref index, sizeOfPacket);
                // The last two bytes of the joined buffer form a big-endian validity word; for
                // example 0x01 and 0x03 give 0x0103.
                int validsensorData = (_data[_data.Length - 2] << 8) | _data[_data.Length - 1];
                GetSensorData(validsensorData, _data, 0);
                SetSensorValidDataFlag(validsensorData);
                // The index is reset so the next fragmented sequence starts at the beginning of
                // _data.
                index = 0;
            }
            else
            {
                ExtractNonContinuousPacketdata(streamingdata, sizeOfPacket);
            }
            return index;
        }

        private void HandleIMUData()
        {
            _sensorTimeLogger?.LogSensorTime();
            if (_interrupts != null)
            {
                _interrupts.AssignInterruptsData();
            }

            if (_dataExport != null)
            {
                // An unchecked export channel counts as valid, so only the checked channels must
                // have fresh data before a row is logged.
                bool isAccelDataValid = !_dataExport.chkAccel.Checked || SensorObject.ObjBmiAsic.StreamingAsic.Accel.AccelValidData;
                bool isGyroDataValid = !_dataExport.chkGyro.Checked || SensorObject.ObjBmiAsic.StreamingAsic.Gyro.GyroValidData;
                bool isMagDataValid = !_dataExport.chkMag.Checked || MagData.MagValidData;

                // When the IMU ODRs differ, every packet is logged whatever the validity flags
                // say.
                if (_dataExport != null && (isAccelDataValid && isGyroDataValid && isMagDataValid || !IsImuOdrSame()))
                {
                    _dataExport.Bmy4XY = this;
                    _dataExport.DataLog();
                    // The flags are cleared only when the ODRs match, so the next row waits for
                    // new accel and gyro samples. Mag's flag is not cleared here.
                    if (IsImuOdrSame()) // Reassigning the valid flag to false when data is exported
                    {
                        SensorObject.ObjBmiAsic.StreamingAsic.Accel.AccelValidData = false;
                        SensorObject.ObjBmiAsic.StreamingAsic.Gyro.GyroValidData = false;
                    }
                }
            }
        }

        /// <summary>
        /// This method handles the int streaming data received
        /// </summary>
        private void HandleInterruptStreamingData(byte[] streamingdata, byte dataStartIndex, int sensorId)
        {
            if (CurrentSensorType == SensorType.BMA4xy)
            {
                if (sensorId == 1)
                {
                    if (_objSensor.ObjBmiAsic._bmy4xyMMP[0] == 22)
                    {
                        byte sencorStatus = 0;
                        if (((Asic)SensorObject.ObjBmiAsic).SelectedSensorInterface == ESensorInterface.SPI)
                        {
                            // The sensor status byte is 24 bytes past the start on SPI and 21 on
                            // I2C.
                            sencorStatus = (byte)(dataStartIndex + 24);
                        }
                        else
                        { sencorStatus = (byte)(dataStartIndex + 21); }
                        if (AutoLowPowerEn)
                        {
                            UpdateODRAtRunTime(streamingdata[sencorStatus]);
                            _prevAutoLowPowerEn = AutoLowPowerEn;
                        }
                        else if (_prevAutoLowPowerEn)
                        {
                            if (loop > 2)
                            {
                                loop = 0;
                                _prevAutoLowPowerEn = false;
                            }
                            else
                            {
                                UpdateODRAtRunTime(streamingdata[sencorStatus]);
                                loop++;
                            }
                        }
                    }

                    SensorObject.ObjBmiAsic.StreamingAsic.BitAssignmentInterruptStreamingDataBMA4xy(streamingdata, dataStartIndex);
                    PlotAccelInterruptStreamingData();
                    isDataExportNeeded = true;
                }
                else if (sensorId == 2)
                {
                    featureIntAvailable = true;
                    // isInterruptsPlotted is passed in and then cleared, so each plotted flag
                    // covers one packet only.
                    SensorObject.ObjBmiAsic.StreamingAsic.BitAssignmentFeatureInterruptInIntStreaming(streamingdata, dataStartIndex, isInterruptsPlotted, false);
                    isInterruptsPlotted = false;
                    isDataExportNeeded = false;
                }
            }
            else
            {
                if (sensorId == 1)
                {
                    SensorObject.ObjBmiAsic.StreamingAsic.BitAssignmentDataBMI260(streamingdata, dataStartIndex, SignExtendedGyroCrossSenseValue, _isbmi263);
                    PlotAccelDataBmi260IntStreaming();
                    PlotGyroInterruptStreamingData();
                    // On non-BMA4xy sensors the feature interrupt bytes start 3 bytes before the
                    // end of the packet, after the sensor data.
                    SensorObject.ObjBmiAsic.StreamingAsic.BitAssignmentFeatureInterruptInIntStreaming(streamingdata, (byte)(streamingdata.Length - 3), isInterruptsPlotted, _isbmi263);
                    // This is true when any status from A to G is non-zero, or when H is non-zero.
                    featureIntAvailable = (!(_objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusA == 0 &&
                                   _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusB == 0 &&
                                      _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusC == 0 &&
                                         _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusD == 0 &&
                                            _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusE == 0 &&
                                               _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusF == 0 &&
                                                  _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusG == 0)
                                                      || _objSensor.ObjBmiAsic.StreamingAsic.InterruptStatusH != 0);
                    isInterruptsPlotted = false;
                    isDataExportNeeded = true;
                }
            }
        }

    }
}
