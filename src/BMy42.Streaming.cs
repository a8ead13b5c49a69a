/*
 * Sets up sensor data streaming for the view and its boards. Each per-sensor polling method builds
 * a chunk-read description of register blocks and derives a sampling time. Called with false, it
 * appends the sensor's layout to `_dataParser`; called with true, it sends the settings through
 * `Protocol.Set`. The start routines run the false calls first, so that
 * `SendGeneralStreamingCommands` can take the GCD of fresh sampling times. They then send each
 * sensor's settings, start streaming, and size the plots and the `_data` receive buffer from the
 * same shared fields. The interrupt path saves and overrides the INT1 register state, which
 * `ResetInterruptStreamingConditions` later restores from the saved fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using BaseMasterView;
using BSTAsics;
using BSTBoard;
using BSTMVDLLInterface;
using BSTProtocol;
using BSTSensors;
using BSTUserControlLib;
using DataValidationUtility;
using SensorSerializerManager;

namespace BMy42
{
	public partial class BMy42 : BaseSensorView, IMVDLLPlugin
	{
		#region "ImuHeadOrienPlotter"
		/// <summary>
		/// Read-only access to the head-orientation plotter, so code outside the view can reach it;
		/// it returns the same instance `SetPlotXRangeAndResetSamples` configures.
		/// </summary>
		public ImuUserControlPlotter ImuHeadOrienPlotter
		{
			get
			{
				return ImuHeadOrientationPlotter;
			}
		}


		/// <summary>
		/// Read-only access to the fusion plotter, which gets the same accel-based x-range and
		/// reset count as the head-orientation plotter.
		/// </summary>
		public ImuUserControlPlotter ImuFusionAlgoPlotter
		{
			get
			{
				return ImuFusionPlotter;
			}
		}
		#endregion
		#region "Streaming Functions"
		/// <summary>
		/// True only when accel and gyro are both enabled and their rate boxes hold equal values,
		/// e.g. 100 and 100. If either sensor is disabled, the result is false even when the rates
		/// match.
		/// </summary>
		private bool IsImuOdrSame()
		{
			var Aodr = Convert.ToDouble(this.txtAccelSamplingRate.DoubleValue);
			var Gdor = Convert.ToDouble(this.txtGyroSamplingRate.DoubleValue);

			if (chkAccelEnable.Checked == true && chkGyroEnable.Checked == true)
			{
				if (Aodr == Gdor)
					return true;
				else
					return false;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Starts streaming either on interrupts or by polling. On the polling path, the false
		/// calls only compute sampling times and append parser entries.
		/// `SendGeneralStreamingCommands` needs those times for its GCD, so they must run before
		/// it. The true calls that follow send the per-sensor settings.
		/// </summary>
		private void StartStreaming()
		{
			{
				// Interrupt path: the INT1 conditions and accel interrupt commands are sent before
				// the start command, then the sampling time is read back.
				if (InterruptStreamingEnabled)
				{
					// Set Interrupt lines
					SetInterruptStreamingConditions();
					AccelInterruptStreamingCommandForData();
					AccelInterruptStreamingCommandForFeatureInterrupt();
					// The start/stop command always uses the AARDVARK header, while the settings
					// commands use the header cast from `CBoard.TargetSlot`.
					Protocol.Set.StartStopStreaming(EStreamingFeature.Synchronous_Interrupt_Streaming, ESamples._255samples, CommandHeaderType.AARDVARK);
					ObtainSamplingTime();
				}
				else
				{
					// Stop Polling Streaming
					AccelPollingStreamingCommand(false);
					MagStreamingSettings(false);

					// For Stopping Polling Streaming
					SendGeneralStreamingCommands();

					//Start Polling Streaming
					AccelPollingStreamingCommand(true);
					// The sending calls come after the general settings, so the board already has
					// the sensor count and the GCD time.
					MagStreamingSettings(true);
					// Only on the two-port sensor box is the ASIC's streaming extension slot set
					// to the current target slot.
					if (CBoard.BoardType == CBoard.EBoardtype.BMASENSORBOX2PORT)
					{
						CurrentStreamingSettings();
						_objSensor.ObjBmiAsic.StreamingAsic.ExtensionBoardSlot = (byte)CBoard.TargetSlot;
					}
					Protocol.Set.StartStopStreaming(EStreamingFeature.Polling_Chunk_Data_streaming, ESamples._255samples, CommandHeaderType.AARDVARK);
					_magStreamingDataAssignment.Inittrimvariables();

					// The plot ranges depend on `_accelSamplingTime` and `_magSamplingTime`, so
					// this must follow the polling commands that set them.
					SetPlotXRangeAndResetSamples();
					// Sized from the parser's total chunk length plus two extra bytes. For
					// example, an accel layout of 26 bytes gives a 28-byte buffer.
					_data = new byte[_dataParser.TotalBytes + 2];
				}
			}
		}

		/// <summary>
		/// BMI2xx variant of the start routine. The mode comes from the interrupt checkbox, not
		/// from `InterruptStreamingEnabled`. Unlike `StartStreaming`, the data chunk settings are
		/// sent before the INT1 conditions are set.
		/// </summary>
		private void StartStreamingBmi260()
		{
			if (chkInterruptStreaming.Checked == true)
			{
				//Added for BMI290 as OIS is not included
				if (SensorName == "BMI290")
				{
					HearableConfigInterruptStreamingSettings();
				}
				InterruptStreamingCommandForDataBmi260();
				SetInterruptStreamingConditions();
				Protocol.Set.StartStopStreaming(EStreamingFeature.Synchronous_Interrupt_Streaming, ESamples._255samples, CommandHeaderType.AARDVARK);
				ObtainSamplingTime();
			}
			else
			{
				//Added for BMI290 as OIS is not included
				if (SensorName == "BMI290")
				{
					HearableConfigPollingStreamingSettings();
				}
				// This check reads `CBoard.SensorName`, while the BMI290 checks above read
				// `SensorName`. For BMI270, each sensor is set up only if its checkbox is on. The
				// same checkboxes decide the count in `SendGeneralStreamingCommands`, which keeps
				// the count equal to the settings actually sent.
				if (CBoard.SensorName == "BMI270")
				{
					// Stop Polling Streaming
					if (rdBtnPrimaryInterfaceData.Checked == true)
					{

						AccelPollingStreamingCommandBmi260(false);
						if (chkMagEnable.Checked)
						{
							MagStreamingSettingsBmi260(false);
						}
						if (chkGyroEnable.Checked)
						{
							GyroPollingStreamingCommandBmi260(false);
						}
					}
					// When primary-interface data is off, no false calls run, so the GCD here uses
					// whatever sampling times the fields already hold.
					SendGeneralStreamingCommands();
					//Start Polling Streaming
					if (rdBtnPrimaryInterfaceData.Checked == true)
					{
						if (chkAccelEnable.Checked)
						{
							AccelPollingStreamingCommandBmi260(true);

						}
						if (chkMagEnable.Checked)
						{
							MagStreamingSettingsBmi260(true);
						}
						if (chkGyroEnable.Checked)
						{
							GyroPollingStreamingCommandBmi260(true);
						}						
					}
					// Streaming starts even if no per-sensor settings were sent, as happens when
					// primary-interface data is off.
					Protocol.Set.StartStopStreaming(EStreamingFeature.Polling_Chunk_Data_streaming, ESamples._255samples, CommandHeaderType.AARDVARK);
					_magStreamingDataAssignment.Inittrimvariables();

					SetPlotXRangeAndResetSamples();
					// Gyro adds to `TotalBytes` rather than resetting it. With accel at 20 bytes
					// on SPI and gyro at 14, the total is 34 plus any mag contribution.
					_data = new byte[_dataParser.TotalBytes + 2];
				}
				else
				{
					// Data From control interface
					if (rdBtnPrimaryInterfaceData.Checked == true)
					{
						// For sensors other than BMI270, accel, mag and gyro are all set up
						// regardless of their checkboxes, matching the fixed count of 3 used in
						// `SendGeneralStreamingCommands`.
						AccelPollingStreamingCommandBmi260(false);
						MagStreamingSettingsBmi260(false);
						GyroPollingStreamingCommandBmi260(false);
					}
					SendGeneralStreamingCommands();
					if (rdBtnPrimaryInterfaceData.Checked == true)
					{
						AccelPollingStreamingCommandBmi260(true);
						MagStreamingSettingsBmi260(true);
						GyroPollingStreamingCommandBmi260(true);
					}
					Protocol.Set.StartStopStreaming(EStreamingFeature.Polling_Chunk_Data_streaming, ESamples._255samples, CommandHeaderType.AARDVARK);
					_magStreamingDataAssignment.Inittrimvariables();
					SetPlotXRangeAndResetSamples();
					_data = new byte[_dataParser.TotalBytes + 2];
				}
			}
		}

		#endregion
		#region "Streaming Settings"
		// Streaming Functions
		private void SetInterruptStreamingConditions()
		{

			{
				// Switches reads to the interrupt view and drives INT1 for streaming. The current
				// INT1 level, output-enable and mapping are saved into fields first, so
				// `ResetInterruptStreamingConditions` can put them back. Calling this twice before
				// a reset would overwrite the saved values with the overridden ones.
				ReadType = ReadRequestType.InterruptView;

				byte[] bytesToWrite = new byte[2];
				// Both bits are saved before the shadow is changed; register 0x53 is then written
				// from the updated shadow.
				_Int1Lvl = _objSensor.ObjBmiAsic._bmy4xyShadowMMP.Int1Lvl;
				_Int1OutputEn = _objSensor.ObjBmiAsic._bmy4xyShadowMMP.Int1OutputEn;
				_objSensor.ObjBmiAsic._bmy4xyShadowMMP.Int1Lvl = 1;
				_objSensor.ObjBmiAsic._bmy4xyShadowMMP.Int1OutputEn = 1;
				bytesToWrite[0] = _objSensor.ObjBmiAsic._bmy4xyShadowMMP[0x53];
				_objSensor.ObjBmiAsic.Write(0x53, bytesToWrite[0]);

				bytesToWrite = new byte[1];
				// The field at `PositionLen21` of the shadow value for 0x58 is set to 1 and
				// written to the device.
				bytesToWrite[0] = BitMaskPosition.SetParamValue(_objSensor.ObjBmiAsic._bmy4xyShadowMMP[0x58], BitMaskPosition.PositionLen21, Convert.ToByte(1));
				_objSensor.ObjBmiAsic.Write(0x58, bytesToWrite[0]);

				// Latching is cleared in the shadow, and register 0x55 is written from it.
				SensorObject.ObjBmiAsic._bmy4xyShadowMMP.IntLatch = 0;
				bytesToWrite[0] = SensorObject.ObjBmiAsic._bmy4xyShadowMMP[0x55];
				SensorObject.ObjBmiAsic.Write(0x55, bytesToWrite[0]);

				// The previous INT1 mapping is kept in `_Int1Mapping` before 0x00 is written to
				// register 0x56.
				_Int1Mapping = SensorObject.ObjBmiAsic._bmy4xyShadowMMP[0x56];
				SensorObject.ObjBmiAsic.Write(0x56, 0x00);
			}
		}

		/// <summary>
		/// Undoes `SetInterruptStreamingConditions` using the fields it saved, so it is only
		/// meaningful after that call. Latching is set to 0 here too, not restored.
		/// </summary>
		private void ResetInterruptStreamingConditions()
		{

			{
				byte[] bytesToWrite = new byte[2];
				_objSensor.ObjBmiAsic._bmy4xyShadowMMP.Int1Lvl = _Int1Lvl;
				_objSensor.ObjBmiAsic._bmy4xyShadowMMP.Int1OutputEn = _Int1OutputEn;
				bytesToWrite[0] = _objSensor.ObjBmiAsic._bmy4xyShadowMMP[0x53];
				_objSensor.ObjBmiAsic.Write(0x53, bytesToWrite[0]);

				bytesToWrite = new byte[1];
				// The same 0x58 field is set back to 0 rather than to a saved value.
				bytesToWrite[0] = BitMaskPosition.SetParamValue(_objSensor.ObjBmiAsic._bmy4xyShadowMMP[0x58], BitMaskPosition.PositionLen21, Convert.ToByte(0));
				_objSensor.ObjBmiAsic.Write(0x58, bytesToWrite[0]);

				SensorObject.ObjBmiAsic._bmy4xyShadowMMP.IntLatch = 0;
				bytesToWrite[0] = SensorObject.ObjBmiAsic._bmy4xyShadowMMP[0x55];
				SensorObject.ObjBmiAsic.Write(0x55, bytesToWrite[0]);

				// Writes back the mapping byte captured before it was cleared.
				SensorObject.ObjBmiAsic.Write(0x56, this._Int1Mapping);
			}
		}

		/// <summary>
		/// Sets each plotter's x-axis to the number of samples in `_secSpan`, and its reset point
		/// to the samples in `_ringBufferDuration`. Both come from the sampling times computed by
		/// the polling commands.
		/// </summary>
		private void SetPlotXRangeAndResetSamples()
		{


			{
				// BMA4xy uses one accel plotter; any other sensor type uses the BMI260 accel
				// plotter plus the interrupts plotter.
				if (CurrentSensorType == SensorType.BMA4xy)
				{
					UserCtrlAccelPlotter.plotSetRangeXAxis(0d, CInterfaceSelection.NumberOfSamples(_accelSamplingTime, (short)_secSpan));
					UserCtrlAccelPlotter.PlotterResetSamples = CInterfaceSelection.NumberOfSamples(_accelSamplingTime, _ringBufferDuration);
				}
				else
				{
					UserCtrlAccelPlotterBmi260.plotSetRangeXAxis(0d, CInterfaceSelection.NumberOfSamples(_accelSamplingTime, (short)_secSpan));
					UserCtrlAccelPlotterBmi260.PlotterResetSamples = CInterfaceSelection.NumberOfSamples(_accelSamplingTime, _ringBufferDuration);
					UserCtrlInterruptsPlotter.plotSetRangeXAxis(0d, CInterfaceSelection.NumberOfSamples(_accelSamplingTime, (short)_secSpan));
					UserCtrlInterruptsPlotter.PlotterResetSamples = CInterfaceSelection.NumberOfSamples(_accelSamplingTime, _ringBufferDuration);
				}
				// The mag plotter is set for every sensor type and uses the mag sampling time, not
				// the accel one.
				UserCtrlMagPlotter.plotSetRangeXAxis(0d, CInterfaceSelection.NumberOfSamples(_magSamplingTime, (short)_secSpan));
				UserCtrlMagPlotter.PlotterResetSamples = CInterfaceSelection.NumberOfSamples(_magSamplingTime, _ringBufferDuration);

				// The IMU plotters exist only for BMI260: orientation and fusion follow the accel
				// timing, and gyro follows its own.
				if (CurrentSensorType == SensorType.BMI260)
				{
					ImuHeadOrientationPlotter.plotSetRangeXAxis(0d, CInterfaceSelection.NumberOfSamples(_accelSamplingTime, (short)_secSpan));
					ImuHeadOrientationPlotter.PlotterResetSamples = CInterfaceSelection.NumberOfSamples(_accelSamplingTime, _ringBufferDuration);
					ImuFusionPlotter.plotSetRangeXAxis(0d, CInterfaceSelection.NumberOfSamples(_accelSamplingTime, (short)_secSpan));
					ImuFusionPlotter.PlotterResetSamples = CInterfaceSelection.NumberOfSamples(_accelSamplingTime, _ringBufferDuration);
					UserCtrlGyroPlotter.plotSetRangeXAxis(0d, CInterfaceSelection.NumberOfSamples(_gyroSamplingTime, (short)_secSpan));
					UserCtrlGyroPlotter.PlotterResetSamples = CInterfaceSelection.NumberOfSamples(_gyroSamplingTime, _ringBufferDuration);
				}
				objcurrentPlotter.plotSetRangeXAxis(0d, CInterfaceSelection.NumberOfSamples(_accelSamplingTime, (short)_secSpan));
				// The same sample computation with a span of 1, using the accel timing.
				_powerMeasurementCount = (int)CInterfaceSelection.NumberOfSamples(_accelSamplingTime, (short)1);
			}
		}

		/// <summary>
		/// Sends the general streaming settings: how many sensors stream and the base time step.
		/// The step is the GCD of the sampling times, so each sensor's period is a multiple of it.
		/// </summary>
		private void SendGeneralStreamingCommands()
		{
			{
				byte NumberOfSensors = 0;

				if (CurrentSensorType == SensorType.BMA4xy)
				{
					// 1 for accel & 1 for Mag
					NumberOfSensors = 2;
					// BMA4xy counts accel and mag, and one more on the two-port sensor box, which
					// gives 3 there.
					CInterfaceSelection.SensorSamplingTime GCD = CInterfaceSelection.CalculateGCD(_accelSamplingTime, _magSamplingTime);
					if (CBoard.BoardType == CBoard.EBoardtype.BMASENSORBOX2PORT)
					{
						NumberOfSensors++;
					}
					Protocol.Set.GeneralStreamingSettings(NumberOfSensors, 1, GCD.SamplingTime, GCD.timeInUnits, (CommandHeaderType)(byte)CBoard.TargetSlot);
				}
				else
				{
					// Starts from 3 only for primary-interface data; otherwise the count stays 0.
					// For BMI270, each unchecked mag or gyro lowers it, so with mag off and gyro
					// on it becomes 2.
					if (rdBtnPrimaryInterfaceData.Checked)
					{
						NumberOfSensors = 3;
						if (CBoard.SensorName == "BMI270")
						{
							if (!chkMagEnable.Checked)
							{
								NumberOfSensors--;
							}
							if (!chkGyroEnable.Checked)
							{
								NumberOfSensors--;
							}
						}
					}
					// The nested calls take the GCD of mag and gyro first, then of accel with that
					// result.
					CInterfaceSelection.SensorSamplingTime GCD = CInterfaceSelection.CalculateGCD(_accelSamplingTime, CInterfaceSelection.CalculateGCD(_magSamplingTime, _gyroSamplingTime));
					Protocol.Set.GeneralStreamingSettings(NumberOfSensors, 1, GCD.SamplingTime, GCD.timeInUnits, (CommandHeaderType)(byte)CBoard.TargetSlot);
				}
			}
		}

		/// <summary>
		/// Accel polling layout for BMA4xy. The register blocks and their lengths depend on the
		/// interface and on whether shadow register 0 reads 22. The total register count becomes
		/// `_accelSamples` and feeds the sampling-time calculation. The parser entry is that count
		/// plus two bytes, and it replaces `TotalBytes` rather than adding to it.
		/// </summary>
		private void AccelPollingStreamingCommand(bool sendCommand = false)
		{
			{
				// Variable Initialization
				PollingChunkStreamingSettings objPollingStreamingSetting = new PollingChunkStreamingSettings();
				objPollingStreamingSetting.ListOfBlockOfRegisters = new List<ChunkDataSettingdetails>();
				List<ushort> SensorSamplingtime = new List<ushort>();
				ChunkDataSettingdetails objNewDataRegister1 = new ChunkDataSettingdetails();
				ChunkDataSettingdetails objNewDataRegister2 = new ChunkDataSettingdetails();
				ChunkDataSettingdetails objNewDataRegister3 = new ChunkDataSettingdetails();
				// Stream Register settings
				if (SensorObject.ObjBmiAsic._bmy4xyMMP[0] == 22)
				{
					// When register 0 reads 22, a third block at 0x40 is read first. Otherwise
					// only the 0x12 and 0x27 blocks are read.
					objNewDataRegister1.DataRegisterStartAddress = 0x40;
					objNewDataRegister2.DataRegisterStartAddress = 0x12;
					objNewDataRegister3.DataRegisterStartAddress = 0x27;
				}
				else
				{
					objNewDataRegister1.DataRegisterStartAddress = 0x12;
					objNewDataRegister2.DataRegisterStartAddress = 0x27;
				}
				// SPI reads one more register per block than the register-interface reads, e.g.
				// 0x13 against 0x12.
				if (_objSensor.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
				{
					objPollingStreamingSetting.SensorInterface = ESensorInterfaceCS.SPI_6_WIRE_8BIT;
					if (SensorObject.ObjBmiAsic._bmy4xyMMP[0] == 22)
					{
						objNewDataRegister1.NoofDataRegisters = 2;
						objNewDataRegister2.NoofDataRegisters = 0x13;
						objNewDataRegister3.NoofDataRegisters = 5;
					}
					else
					{
						objNewDataRegister1.NoofDataRegisters = 0x13;
						objNewDataRegister2.NoofDataRegisters = 5;
					}
				}
				else
				{
					objPollingStreamingSetting.SensorInterface = ESensorInterfaceCS.Register;
					objPollingStreamingSetting.DeviceAddress = CAALX31.DeviceAddress;

					if (SensorObject.ObjBmiAsic._bmy4xyMMP[0] == 22)
					{
						objNewDataRegister1.NoofDataRegisters = 0x1;
						objNewDataRegister2.NoofDataRegisters = 0x12;
						objNewDataRegister3.NoofDataRegisters = 4;
					}
					else
					{
						objNewDataRegister1.NoofDataRegisters = 0x12;
						objNewDataRegister2.NoofDataRegisters = 4;
					}


				}
				objPollingStreamingSetting.SensorID = 1;
				objPollingStreamingSetting.AnalogSwitchState = EONOFF.ON;
				objPollingStreamingSetting.IsPrePostOperationRequired = false;
				objPollingStreamingSetting.TypeOfRead = ReadingChunkMode.Optimized;
				objPollingStreamingSetting.ListOfBlockOfRegisters.Add(objNewDataRegister1);
				objPollingStreamingSetting.ListOfBlockOfRegisters.Add(objNewDataRegister2);
				if (SensorObject.ObjBmiAsic._bmy4xyMMP[0] == 22)
				{
					objPollingStreamingSetting.ListOfBlockOfRegisters.Add(objNewDataRegister3);
				}
				if (SensorObject.ObjBmiAsic._bmy4xyMMP[0] == 22)
				{
					// The block count sent must match the number of blocks added to the list just
					// above.
					objPollingStreamingSetting.NumberOfBlockOfRegisterstoRead = 3;

				}
				else
				{
					objPollingStreamingSetting.NumberOfBlockOfRegisterstoRead = 2;
				}

				if (SensorObject.ObjBmiAsic._bmy4xyMMP[0] == 22)
				{
					// Example on SPI with register 0 at 22: 2 + 19 + 5 = 26 registers. On SPI
					// without it: 19 + 5 = 24.
					_accelSamples = (byte)((objNewDataRegister1.NoofDataRegisters + objNewDataRegister2.NoofDataRegisters) + objNewDataRegister3.NoofDataRegisters);
				}
				else
				{
					_accelSamples = (byte)(objNewDataRegister1.NoofDataRegisters + objNewDataRegister2.NoofDataRegisters);
				}


				bAccelAswstate = (byte)objPollingStreamingSetting.AnalogSwitchState;
				// The sampling time depends on the interface, the rate typed in the accel box, the
				// number of registers read and the analog switch state.
				_accelSamplingTime = CInterfaceSelection.CalculateSensorSamplingTime(_objSensor.ObjBmiAsic.SelectedSensorInterface, Convert.ToDouble(txtAccelSamplingRate.DoubleValue), _accelSamples, bAccelAswstate);
				SensorSamplingtime.Add(_accelSamplingTime.SamplingTime);
				SensorSamplingtime.Add((ushort)_accelSamplingTime.timeInUnits);
				// The default false only records the layout: a parser entry of `_accelSamples + 2`
				// bytes, with `TotalBytes` reset to that. True sends the settings and leaves the
				// parser untouched.
				if (!sendCommand)
				{
					_dataParser.StreamingDataList.Add(new DataParser.StreamingDataInfo(objPollingStreamingSetting.SensorID, Convert.ToByte(_accelSamples + 2)));
					_dataParser.TotalBytes = _accelSamples + 2;
				}
				else
				{
					// The sampling time and its units go in as the two entries of
					// `SensorSamplingtime`.
					Protocol.Set.PollingChunkStreamingSettings(objPollingStreamingSetting, SensorSamplingtime, (CommandHeaderType)(byte)CBoard.TargetSlot);
				}
			}
		}

		/// <summary>
		/// OIS accel layout: one 7-register block from 0x0C, timed at a fixed 800 rather than the
		/// text box rate. On any interface other than SPI, the block's register count and the
		/// interface are left as the new objects hold them.
		/// </summary>
		private void AccelPollingStreamingCommandBmi260OIS(bool sendCommand = false)
		{

			{
				// Variable Initialization
				PollingChunkStreamingSettings objPollingStreamingSetting = new PollingChunkStreamingSettings();
				objPollingStreamingSetting.ListOfBlockOfRegisters = new List<ChunkDataSettingdetails>();
				List<ushort> SensorSamplingtime = new List<ushort>();
				ChunkDataSettingdetails objNewDataRegister1 = new ChunkDataSettingdetails();
				// Stream Register settings
				objNewDataRegister1.DataRegisterStartAddress = 0x0C;
				ushort dataRate = 800;

				if (_objSensor.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
				{
					objPollingStreamingSetting.SensorInterface = ESensorInterfaceCS.OIS_Interface;
					objNewDataRegister1.NoofDataRegisters = 0x07;
				}
				objPollingStreamingSetting.SensorID = 1;
				// The analog switch is OFF for OIS accel, which changes the `bAccelAswstate`
				// passed to the sampling-time calculation.
				objPollingStreamingSetting.AnalogSwitchState = EONOFF.OFF;
				objPollingStreamingSetting.IsPrePostOperationRequired = false;
				objPollingStreamingSetting.TypeOfRead = ReadingChunkMode.Optimized;
				objPollingStreamingSetting.ListOfBlockOfRegisters.Add(objNewDataRegister1);
				objPollingStreamingSetting.NumberOfBlockOfRegisterstoRead = 1;

				_accelSamples = (byte)(objNewDataRegister1.NoofDataRegisters);

				bAccelAswstate = (byte)objPollingStreamingSetting.AnalogSwitchState;
				_accelSamplingTime = CInterfaceSelection.CalculateSensorSamplingTime(_objSensor.ObjBmiAsic.SelectedSensorInterface, Convert.ToDouble(dataRate), _accelSamples, bAccelAswstate);
				SensorSamplingtime.Add(_accelSamplingTime.SamplingTime);
				SensorSamplingtime.Add((ushort)_accelSamplingTime.timeInUnits);
				// As in the other accel methods, `TotalBytes` is reset to the register count plus
				// two, so this must run before any gyro layout that adds to it.
				if (!sendCommand)
				{
					_dataParser.StreamingDataList.Add(new DataParser.StreamingDataInfo(objPollingStreamingSetting.SensorID, Convert.ToByte(_accelSamples + 2)));
					_dataParser.TotalBytes = _accelSamples + 2;
				}
				else
				{
					Protocol.Set.PollingChunkStreamingSettings(objPollingStreamingSetting, SensorSamplingtime, (CommandHeaderType)(byte)CBoard.TargetSlot);
				}
			}
		}

		/// <summary>
		/// OIS gyro layout: one 7-register block from 0x12, as sensor ID 2, with a fixed rate of
		/// 6400 and the analog switch ON.
		/// </summary>
		private void GyroPollingStreamingCommandBmi260OIS(bool sendCommand = false)
		{

			{
				ushort dataRate = 6400;
				// Variable Initialization
				PollingChunkStreamingSettings objPollingStreamingSetting = new PollingChunkStreamingSettings();
				objPollingStreamingSetting.ListOfBlockOfRegisters = new List<ChunkDataSettingdetails>();
				List<ushort> SensorSamplingtime = new List<ushort>();
				ChunkDataSettingdetails objNewDataRegister1 = new ChunkDataSettingdetails();
				// Stream Register settings
				objNewDataRegister1.DataRegisterStartAddress = 0x12;
				if (_objSensor.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
				{
					objPollingStreamingSetting.SensorInterface = ESensorInterfaceCS.OIS_Interface;
					objNewDataRegister1.NoofDataRegisters = 0x07;
				}
				objPollingStreamingSetting.SensorID = 2;
				objPollingStreamingSetting.AnalogSwitchState = EONOFF.ON;
				objPollingStreamingSetting.IsPrePostOperationRequired = false;
				objPollingStreamingSetting.TypeOfRead = ReadingChunkMode.Optimized;
				objPollingStreamingSetting.ListOfBlockOfRegisters.Add(objNewDataRegister1);
				objPollingStreamingSetting.NumberOfBlockOfRegisterstoRead = 1;

				_gyroSamples = (byte)(objNewDataRegister1.NoofDataRegisters);

				bGyroAswstate = (byte)objPollingStreamingSetting.AnalogSwitchState;
				_gyroSamplingTime = CInterfaceSelection.CalculateSensorSamplingTime(_objSensor.ObjBmiAsic.SelectedSensorInterface, Convert.ToDouble(dataRate), _gyroSamples, bGyroAswstate);
				SensorSamplingtime.Add(_gyroSamplingTime.SamplingTime);
				SensorSamplingtime.Add((ushort)_gyroSamplingTime.timeInUnits);
				if (!sendCommand)
				{
					// Gyro entries carry no extra two bytes and add to `TotalBytes`, so the accel
					// layout must be recorded first or it would overwrite this share.
					_dataParser.StreamingDataList.Add(new DataParser.StreamingDataInfo(objPollingStreamingSetting.SensorID, Convert.ToByte(_gyroSamples)));
					_dataParser.TotalBytes += _gyroSamples;
				}
				else
				{
					Protocol.Set.PollingChunkStreamingSettings(objPollingStreamingSetting, SensorSamplingtime, (CommandHeaderType)(byte)CBoard.TargetSlot);
				}
			}
		}

		/// <summary>
		/// BMI2xx accel layout over two blocks, from 0x0C and 0x18. For example, SPI reads 7 + 11 =
		/// 18 registers, so the parser entry and `TotalBytes` become 20. Other interfaces read 6 +
		/// 10 = 16, which gives 18.
		/// </summary>
		private void AccelPollingStreamingCommandBmi260(bool sendCommand = false)
		{

			{
				// Variable Initialization
				PollingChunkStreamingSettings objPollingStreamingSetting = new PollingChunkStreamingSettings();
				objPollingStreamingSetting.ListOfBlockOfRegisters = new List<ChunkDataSettingdetails>();
				List<ushort> SensorSamplingtime = new List<ushort>();
				ChunkDataSettingdetails objNewDataRegister1 = new ChunkDataSettingdetails();
				ChunkDataSettingdetails objNewDataRegister2 = new ChunkDataSettingdetails();
				// Stream Register settings
				objNewDataRegister1.DataRegisterStartAddress = 0x0C;
				objNewDataRegister2.DataRegisterStartAddress = 0x18;
				if (_objSensor.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
				{
					objPollingStreamingSetting.SensorInterface = ESensorInterfaceCS.SPI_6_WIRE_8BIT;
					objNewDataRegister1.NoofDataRegisters = 0x07;
					objNewDataRegister2.NoofDataRegisters = 0x0B;
				}
				else
				{
					objPollingStreamingSetting.SensorInterface = ESensorInterfaceCS.Register;
					objPollingStreamingSetting.DeviceAddress = CAALX31.DeviceAddress;
					// For BMI263 over I2C, ExtraByteInI2C is added to each block. Example: with 1
					// extra byte the blocks are 7 and 11, giving 18 registers.
					if (Bmi2xyVariant == BMI2xyVariants.BMI263)
					{
						objNewDataRegister1.NoofDataRegisters = (ushort)(6 + ExtraByteInI2C);
						objNewDataRegister2.NoofDataRegisters = (ushort)(10 + ExtraByteInI2C);
					}
					else
					{
						objNewDataRegister1.NoofDataRegisters = 0x06;
						objNewDataRegister2.NoofDataRegisters = 0x0A;
					}

				}
				objPollingStreamingSetting.SensorID = 1;
				objPollingStreamingSetting.AnalogSwitchState = EONOFF.ON;
				objPollingStreamingSetting.IsPrePostOperationRequired = false;
				objPollingStreamingSetting.TypeOfRead = ReadingChunkMode.Optimized;
				objPollingStreamingSetting.ListOfBlockOfRegisters.Add(objNewDataRegister1);
				objPollingStreamingSetting.ListOfBlockOfRegisters.Add(objNewDataRegister2);
				objPollingStreamingSetting.NumberOfBlockOfRegisterstoRead = 2;

				_accelSamples = (byte)(objNewDataRegister1.NoofDataRegisters + objNewDataRegister2.NoofDataRegisters);

				bAccelAswstate = (byte)objPollingStreamingSetting.AnalogSwitchState;
				// The rate comes from the accel text box, so the timing tracks the user's setting
				// at the moment this runs.
				_accelSamplingTime = CInterfaceSelection.CalculateSensorSamplingTime(_objSensor.ObjBmiAsic.SelectedSensorInterface, Convert.ToDouble(txtAccelSamplingRate.DoubleValue), _accelSamples, bAccelAswstate);
				SensorSamplingtime.Add(_accelSamplingTime.SamplingTime);
				SensorSamplingtime.Add((ushort)_accelSamplingTime.timeInUnits);
				if (!sendCommand)
				{
					_dataParser.StreamingDataList.Add(new DataParser.StreamingDataInfo(objPollingStreamingSetting.SensorID, Convert.ToByte(_accelSamples + 2)));
					_dataParser.TotalBytes = _accelSamples + 2;
				}
				else
				{
					Protocol.Set.PollingChunkStreamingSettings(objPollingStreamingSetting, SensorSamplingtime, (CommandHeaderType)(byte)CBoard.TargetSlot);
				}
			}
		}
		/// <summary>
		/// Builds and sends at once the interrupt-driven chunk settings, with no sendCommand flag.
		/// It reads three blocks on each INT1 data-ready signal and does not touch `_dataParser`.
		/// </summary>
		private void InterruptStreamingCommandForDataBmi260()
		{

			{
				SSynchronousChunkDataStreamingSetting objInterruptStreaming = new SSynchronousChunkDataStreamingSetting();
				objInterruptStreaming.ChunkMode = ReadingChunkMode.Optimized;
				objInterruptStreaming.SensorID = 1;
				objInterruptStreaming.SensorInterface = ESensorInterfaceCS.SPI_6_WIRE_8BIT;
				objInterruptStreaming.TimeStamp = TimeStampRequirement.Disable;
				objInterruptStreaming.StreamDetails = new List<ChunkDataSettingdetails>();

				ChunkDataSettingdetails objNewDataRegister1 = new ChunkDataSettingdetails();
				ChunkDataSettingdetails objNewDataRegister2 = new ChunkDataSettingdetails();
				ChunkDataSettingdetails objNewDataRegister3 = new ChunkDataSettingdetails();
				objNewDataRegister1.DataRegisterStartAddress = 0xC;
				objNewDataRegister2.DataRegisterStartAddress = 0x1D;
				objNewDataRegister3.DataRegisterStartAddress = 0x1C;
				// The SPI interface set at creation is replaced in either branch. Chunk lengths
				// come from `numOfRegChunk1` and `numOfRegChunk2` plus `ExtraByteInSpi`; the third
				// chunk is one register plus that extra.
				if (_objSensor.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
				{
					objInterruptStreaming.SensorInterface = ESensorInterfaceCS.SPI_6_WIRE_8BIT;
					objNewDataRegister1.NoofDataRegisters = (ushort)(numOfRegChunk1 + ExtraByteInSpi);
					objNewDataRegister2.NoofDataRegisters = (ushort)(numOfRegChunk2 + ExtraByteInSpi);
					objNewDataRegister3.NoofDataRegisters = (ushort)(1 + ExtraByteInSpi);
				}
				else
				{
					objInterruptStreaming.SensorInterface = ESensorInterfaceCS.Register;
					objInterruptStreaming.DeviceAddress = CAALX31.DeviceAddress;
					// Over I2C, BMI263 uses fixed lengths of 15, 7 and 1, each plus
					// `ExtraByteInI2C`. With one extra byte that gives 16, 8 and 2. Other variants
					// use the chunk fields unchanged.
					if (Bmi2xyVariant == BMI2xyVariants.BMI263)
					{
						objNewDataRegister1.NoofDataRegisters = (ushort)(15 + ExtraByteInI2C);
						objNewDataRegister2.NoofDataRegisters = (ushort)(7 + ExtraByteInI2C);
						objNewDataRegister3.NoofDataRegisters = (ushort)(1 + ExtraByteInI2C);
					}
					else
					{
						objNewDataRegister1.NoofDataRegisters = numOfRegChunk1;
						objNewDataRegister2.NoofDataRegisters = numOfRegChunk2;
						objNewDataRegister3.NoofDataRegisters = 1;
					}

				}
				objInterruptStreaming.StreamDetails.Add(objNewDataRegister1);
				objInterruptStreaming.StreamDetails.Add(objNewDataRegister2);
				objInterruptStreaming.StreamDetails.Add(objNewDataRegister3);
				// INT1 triggers each read, and the chunk count matches the three blocks added
				// above.
				objInterruptStreaming.DataReadyLine = MultiIO.INT1;
				objInterruptStreaming.NumberofChunkstoRead = 3;
				objInterruptStreaming.TimeOut = 0xF0F0;
				objInterruptStreaming.NoofInterrupts = 0x0000;
				objInterruptStreaming.DelayToObtainSensorData = 0;



				Protocol.Set.SynchronousChunkDataStreamingSettings(objInterruptStreaming, (CommandHeaderType)(byte)CBoard.TargetSlot);
			}
		}

		/// <summary>
		/// BMI2xx gyro layout as sensor ID 3 over three blocks from 0x12, 0x18 and 0x22, timed from
		/// the gyro text box.
		/// </summary>
		private void GyroPollingStreamingCommandBmi260(bool sendCommand = false)
		{

			{
				PollingChunkStreamingSettings objPollingStreamingSetting = new PollingChunkStreamingSettings();
				objPollingStreamingSetting.ListOfBlockOfRegisters = new List<ChunkDataSettingdetails>();
				List<ushort> SensorSamplingtime = new List<ushort>();
				
				ChunkDataSettingdetails objNewDataRegister1 = new ChunkDataSettingdetails();
				ChunkDataSettingdetails objNewDataRegister2 = new ChunkDataSettingdetails();
				ChunkDataSettingdetails objNewDataRegister3 = new ChunkDataSettingdetails();
				objNewDataRegister1.DataRegisterStartAddress = 0x12;
				objNewDataRegister2.DataRegisterStartAddress = 0x18;
				objNewDataRegister3.DataRegisterStartAddress = 0x22;
				if (_objSensor.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
				{
					objPollingStreamingSetting.SensorInterface = ESensorInterfaceCS.SPI_6_WIRE_8BIT;
					objNewDataRegister1.NoofDataRegisters = 0x07;
					objNewDataRegister2.NoofDataRegisters = 0x04;
					objNewDataRegister3.NoofDataRegisters = 0x03;
				}
				else
				{
					objPollingStreamingSetting.SensorInterface = ESensorInterfaceCS.Register;
					objPollingStreamingSetting.DeviceAddress = CAALX31.DeviceAddress;
					// For BMI263 over I2C, `ExtraByteInI2C` is added to each of the three blocks.
					if (Bmi2xyVariant == BMI2xyVariants.BMI263)
					{
						objNewDataRegister1.NoofDataRegisters = (ushort)(0x06 + (ExtraByteInI2C));
						objNewDataRegister2.NoofDataRegisters = (ushort)(0x03 + (ExtraByteInI2C));
						objNewDataRegister3.NoofDataRegisters = (ushort)(0x02 + (ExtraByteInI2C));
					}
					else
					{
						objNewDataRegister1.NoofDataRegisters = 0x06;
						objNewDataRegister2.NoofDataRegisters = 0x03;
						objNewDataRegister3.NoofDataRegisters = 0x02;
					}

				}
				objPollingStreamingSetting.SensorID = 3;
				objPollingStreamingSetting.AnalogSwitchState = EONOFF.ON;
				objPollingStreamingSetting.IsPrePostOperationRequired = false;
				objPollingStreamingSetting.TypeOfRead = ReadingChunkMode.Optimized;
				objPollingStreamingSetting.ListOfBlockOfRegisters.Add(objNewDataRegister1);
				objPollingStreamingSetting.ListOfBlockOfRegisters.Add(objNewDataRegister2);
				objPollingStreamingSetting.ListOfBlockOfRegisters.Add(objNewDataRegister3);
				objPollingStreamingSetting.NumberOfBlockOfRegisterstoRead = 3;
				// Example: SPI reads 7 + 4 + 3 = 14 registers; other non-BMI263 interfaces read 6
				// + 3 + 2 = 11.
				_gyroSamples = (byte)((objNewDataRegister1.NoofDataRegisters + objNewDataRegister2.NoofDataRegisters) + objNewDataRegister3.NoofDataRegisters);

				bGyroAswstate = (byte)objPollingStreamingSetting.AnalogSwitchState;
				_gyroSamplingTime = CInterfaceSelection.CalculateSensorSamplingTime(_objSensor.ObjBmiAsic.SelectedSensorInterface, Convert.ToDouble(txtGyroSamplingRate.DoubleValue), _gyroSamples, bGyroAswstate);
				SensorSamplingtime.Add(_gyroSamplingTime.SamplingTime);
				SensorSamplingtime.Add((ushort)_gyroSamplingTime.timeInUnits);
				if (!sendCommand)
				{
					_dataParser.StreamingDataList.Add(new DataParser.StreamingDataInfo(objPollingStreamingSetting.SensorID, Convert.ToByte(_gyroSamples)));
					// The gyro share is added on top of what the accel call set, with no extra two
					// bytes, so the call order decides the final `TotalBytes`.
					_dataParser.TotalBytes += _gyroSamples;
				}
				else
				{
					Protocol.Set.PollingChunkStreamingSettings(objPollingStreamingSetting, SensorSamplingtime, (CommandHeaderType)(byte)CBoard.TargetSlot);
				}
			}
		}
		#endregion

	}
}
