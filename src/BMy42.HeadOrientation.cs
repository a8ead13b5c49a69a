/*
 * Adds head-orientation support to the BMy42 sensor view. For the BMI290 it reshapes menus and
 * layout, and it toggles an external HeadOrientation process together with the sensor
 * configuration that process needs. Launching enables head orientation and an interrupt bit, then
 * turns on no-motion calibration, IMU fusion and gyro self-off, starts streaming and opens the
 * process. Most feature settings use the same read-modify-write steps: select a register through
 * the data-entry feature selection, read it, pause 50 ms, take the bytes from
 * _headOrientationConfigData, patch one byte and write the whole buffer back. Closing, from the
 * menu or the process-closed event, goes through ResetHeadOrientationConfig.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using BaseMasterView;
using BMy42;
using BSTAsics;
using BSTMVDLLInterface;
using BSTProtocol;
using BSTSensors;
using BSTUtil;
using BSTUserControlLib;
using DataValidationUtility;
using SensorSerializerManager;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using XMLConfigData;
using XMLConfigLib;
using static BSTSensors.CSALX53;

namespace BMy42
{
	public partial class BMy42 : BaseSensorView, IMVDLLPlugin
    {
		private void UpdateUiForBmi290()
		{
			// BMI290 loses the FIFO view and CRT memory-map entries and has its magnetometer menu
			// renamed and enabled as Head Orientation. Every other sensor keeps FIFO and CRT
			// shortcuts but loses the three head-orientation entries from that menu.
			if (SensorName == "BMI290")
			{
				// Remove items from Memory Map
				this.memoryMapToolStripMenuItem.DropDownItems.Remove(this.fifoViewToolStripMenuItem);
                this.memoryMapToolStripMenuItem.DropDownItems.Remove(this.crtToolStripMenuItem1);

				// Update shortcut keys
				this.headOrientationPlotterToolStripMenuItem.ShortcutKeys = Keys.H | Keys.Control | Keys.Alt;
				this.imuFusionToolStripMenuItem.ShortcutKeys = Keys.U | Keys.Control | Keys.Alt;
				this.headOrientationToolStripMenuItem.ShortcutKeys = Keys.H | Keys.Control;

				// Hide GUI elements
				this.lblMagEnable.Visible = false;
				this.chkMagEnable.Visible = false;

				// Hide magnetometer configuration settings
				this.panGeneralSettings.Controls.Remove(this.panConfigurationSelection);

				// Update Menu
				this.magnetometerToolStripMenuItem.Text = "Head Orientation";
				this.magnetometerToolStripMenuItem.ShortcutKeys = Keys.H | Keys.Control;
				this.magnetometerToolStripMenuItem.Enabled = true;

				// Repositioning Reset sensor and PO Reset button
				this.btnPOReset.Location = new Point(167, 590);
				this.btnResetSensor.Location = new Point(6, 590);

				// Repositioning Temperature reading stuffs
				this.lbldegCelcius.Location = new Point(253, 553);
				this.txtTemperature.Location = new Point(144, 550);
				this.rdBtnPrimaryInterfaceData.Location = new Point(6, 523);
				this.lblTemperature.Location = new Point(6, 552);
			}
			else
			{
				// Update shortcut keys
				this.fifoViewToolStripMenuItem.ShortcutKeys = Keys.F | Keys.Control;
                this.crtToolStripMenuItem1.ShortcutKeys = Keys.T | Keys.Control;

				// Remove Head Orientation menu items
				this.magnetometerToolStripMenuItem.DropDownItems.Remove(this.headOrientationToolStripMenuItem);
				this.magnetometerToolStripMenuItem.DropDownItems.Remove(this.headOrientationPlotterToolStripMenuItem);
				this.magnetometerToolStripMenuItem.DropDownItems.Remove(this.imuFusionToolStripMenuItem);
			}
		}

		private void HandleHeadOrientationLaunch()
		{
			// The cursor is restored after the catch block, so it returns to Default even when a
			// step throws.
			this.Cursor = Cursors.WaitCursor;
			try
			{
				// The check mark and IsBmi290HeadOrientationEnabled flip before anything else.
				// Whether this call opens or closes is decided by _objHeadOrientation being null,
				// not by these values.
				headOrientationToolStripMenuItem.Checked = !headOrientationToolStripMenuItem.Checked;
				IsBmi290HeadOrientationEnabled = !IsBmi290HeadOrientationEnabled;

				// Turn on head orientation
				EnableDisableHeadOrientation();
				//Set the Interrupt enable bit for Head Orientation FIFO

				EnableHoInterrupt();

				EnableHoDmaSupportedConfigurations();

				if (_objHeadOrientation == null)
				{
					if (_dataExport != null)
					{
						_dataExport.objDataExport.PrepareDatalog();
					}

					// Streaming is started only if it is not already running. The host is then
					// told to show the stop state and its start button is updated.
					if (!_start)
					{
						HandleStreamingData(true, true);
						Host.DataFromDll("Stop Streaming", false);
						Host.HandleStartStreamingButtonUI(false);
					}
					headOrientationPlotterToolStripMenuItem.Enabled = true;
					_objHeadOrientation = new HeadOrientation(_headOrientationApplicationPath, this);
					_objHeadOrientation.EstablishCommunication();
					// HeadOrientationProcessClosed clears this object and the related UI when the
					// external process ends on its own.
					_objHeadOrientation._processClosed += HeadOrientationProcessClosed;
					// Configuration stays disabled while the process runs;
					// ResetHeadOrientationConfig turns it back on.
					ConfigurationToolStripMenuItem.Enabled = false;
				}
				else
				{
					// Close path: the process is closed and the reference cleared before the
					// sensor config is reset, so the next call takes the launch path.
					_objHeadOrientation.Close();
					_objHeadOrientation = null;
					ResetHeadOrientationConfig();
				}
			}
			catch (Exception ex)
			{
				// A failure is logged and swallowed, so the check mark and flag keep their toggled
				// values.
				BSTTraceLog.WriteLineIf(BSTTraceLog.Sm_TraceLevelSwitch.TraceInfo, "Exception on RogerToolStripClick" + ex.Message);
			}
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// The read result comes from _headOrientationConfigData. It is cleared first so bytes from
		/// an earlier read are not reused, and it is read back after a 50 ms pause on the calling
		/// thread.
		/// </summary>
		private void EnableDisableHeadOrientation(bool isEnable = true)
		{
			ReadType = ReadRequestType.ImageConfiguration;
			_isHeadOrientationConfigReading = true;
			_headOrientationConfigData?.Clear();

			SensorObject.ObjBmiAsic.Write((byte)DataEntryParam.DataEntryFeatureSelection, (byte)RegisterSelection.HeadOrientaionRegister);
			((BmiAsic)SensorObject.ObjBmiAsic).ReadBytes(
				(byte)DataEntryParam.DataEntryData,
				HeadOrientationBytes,
				(byte)mcHostInterface.ReadBytes,
				(byte)1);
			Thread.CurrentThread.Join(50);

			// The write happens only when disabling, or when enabling while byte 0 is not already
			// 1. An empty read writes nothing. _isNeedToResetHeadOrientationConfig becomes true
			// only when this call actually turned the feature on, so a later reset disables only
			// what was enabled here. Disabling sets it back to false.
			byte[] headOrientationResult = _headOrientationConfigData.ToArray();

			// Only write head orientation if new state will be different
			if (headOrientationResult.Length != 0 && (headOrientationResult[0] != 1 || isEnable == false))
			{
				// Only reset the head orientation config if you need to disable it
				_isNeedToResetHeadOrientationConfig = isEnable;

				// Update the data based on the isEnable
				headOrientationResult[0] = (byte)(isEnable ? 1 : 0);

				// The feature register is selected again before the full modified buffer is
				// written back.
				SensorObject.ObjBmiAsic.Write((byte)DataEntryParam.DataEntryFeatureSelection, (byte)RegisterSelection.HeadOrientaionRegister);
				SensorObject.ObjBmiAsic.WriteBytes(
					(byte)DataEntryParam.DataEntryData,
					headOrientationResult,
					(byte)mcHostInterface.Write,
					(byte)CRTlibrary.FlashFileNumbers.DataEntry);
				Thread.CurrentThread.Join(50);
			}
		}

		/// <summary>
		/// Nothing is sent when the shadow memory map already has Int2Intc set.
		/// </summary>
		private void EnableHoInterrupt()
		{
			// Skip if interrupt already enabled
			if (!SensorObject.ObjBmiAsic._bmy4xyShadowMMP.Int2Intc)
			{
				byte[] interruptSettingBytes = new byte[6];

				SensorObject.ObjBmiAsic._bmy4xyShadowMMP.Int2Intc = true;
				// The six bytes at offset 83 are copied after Int2Intc is set and are written to
				// the same address 83 in one shadow write.
				Array.Copy(SensorObject.ObjBmiAsic._bmy4xyShadowMMP.MemoryMap, 83, interruptSettingBytes, 0, 6);
				((Asic)SensorObject.ObjBmiAsic).WriteBytes(
					(byte)83,
					interruptSettingBytes,
					(byte)mcHostInterface.WriteShadow,
					(byte)1);
				Thread.CurrentThread.Join(50);
			}
		}

		/// <summary>
		/// Starts the streaming of data for the selected communication mode and data fields
		/// </summary>
		public void StartCalibration()
		{
			// If the GUI is still streaming, stop it before initiating it to avoid GUI crash
			if (_start)
			{
				// Streaming is stopped and given 100 ms before the config is changed.
				HandleStreamingData(false, false);
				Thread.CurrentThread.Join(100);
			}

			ReadType = ReadRequestType.ImageConfiguration;
			if (_headOrientationConfigData != null)
			{
				byte[] headOrientationResult = _headOrientationConfigData.ToArray();
				// Uses whatever _headOrientationConfigData already holds; no fresh read is done.
				// At least three bytes are needed, and byte 2 is overwritten with 0x04 before the
				// buffer is written back.
				if (headOrientationResult.Length >= 3)
				{
					// Taking a copy of existing configuration from Head Orientation Parser Tool and also modifying the 
					// Configuration by enabling home point integration to capture and save current system orientation as Home point
					headOrientationResult[2] = 0x04;

					SensorObject.ObjBmiAsic.Write((byte)DataEntryParam.DataEntryFeatureSelection, (byte)RegisterSelection.HeadOrientaionRegister);
					SensorObject.ObjBmiAsic.WriteBytes(
						(byte)DataEntryParam.DataEntryData,
						headOrientationResult,
						(byte)mcHostInterface.Write,
						(byte)CRTlibrary.FlashFileNumbers.DataEntry);
				}
			}

			// The datalog is prepared before streaming restarts, the same order used on launch.
			if (_dataExport != null)
			{
				_dataExport.objDataExport.PrepareDatalog();
			}

			if (!_start)
			{
				HandleStreamingData(true, true);
				Host.DataFromDll("Stop Streaming", false);
				Host.HandleStartStreamingButtonUI(false);
			}
		}

		private void EnableImuFusion()
		{
			ReadType = ReadRequestType.ImageConfiguration;
			_isHeadOrientationConfigReading = true;
			_headOrientationConfigData?.Clear();

			SensorObject.ObjBmiAsic.Write((byte)DataEntryParam.DataEntryFeatureSelection, (byte)RegisterSelection.ImuFusionRegister);

			// Read all of the IMU Fusion Configurations
			((BmiAsic)SensorObject.ObjBmiAsic).ReadBytes(
				(byte)DataEntryParam.DataEntryData,
				HeadOrientationBytes,
				(byte)mcHostInterface.ReadBytes,
				(byte)1);
			Thread.CurrentThread.Join(50);

			// Byte 14 of the IMU fusion config is the enable value, written as 1 only when it
			// differs.
			byte[] headOrientationResult = _headOrientationConfigData.ToArray();

			//Enable IMU Fusion if not enabled
			if (headOrientationResult.Length != 0 && headOrientationResult[14] != 1)
			{
				// Enable IMU Fusion
				headOrientationResult[14] = 1;

				SensorObject.ObjBmiAsic.Write((byte)DataEntryParam.DataEntryFeatureSelection, (byte)RegisterSelection.ImuFusionRegister);
				SensorObject.ObjBmiAsic.WriteBytes(
					(byte)DataEntryParam.DataEntryData,
					headOrientationResult,
					(byte)mcHostInterface.Write,
					(byte)CRTlibrary.FlashFileNumbers.DataEntry);
				Thread.CurrentThread.Join(50);
			}
		}

		private void EnableNoMotionInterruptForCalibration()
		{
			ReadType = ReadRequestType.ImageConfiguration;
			// PerformReadGeneralConfig fills _headOrientationConfigData here instead of an
			// explicit read.
			PerformReadGeneralConfig();

			// At least 14 bytes are needed. Byte 13 is set to 0x88 only when it holds a different
			// value.
			byte[] generalConfigResult = _headOrientationConfigData.ToArray();

			//Enable No Motion Interrupt for Calibration if not already enabled
			if (generalConfigResult.Length >= 14 && generalConfigResult[13] != 0x88)
			{
				// Enable No Motion Interrupt for Calibration
				generalConfigResult[13] = 0x88;

				// Feature selection 1 is given as a literal byte rather than a RegisterSelection
				// value.
				SensorObject.ObjBmiAsic.Write((byte)DataEntryParam.DataEntryFeatureSelection, (byte)1);
				SensorObject.ObjBmiAsic.WriteBytes(
					(byte)DataEntryParam.DataEntryData,
					generalConfigResult,
					(byte)mcHostInterface.Write,
					(byte)CRTlibrary.FlashFileNumbers.DataEntry);
				Thread.CurrentThread.Join(50);
			}
		}

		private void EnableGyrSelfOff()
		{
			ReadType = ReadRequestType.ImageConfiguration;
			_isHeadOrientationConfigReading = true;
			_headOrientationConfigData?.Clear();

			SensorObject.ObjBmiAsic.Write((byte)DataEntryParam.DataEntryFeatureSelection, (byte)RegisterSelection.Bmm350Mode);

			((BmiAsic)SensorObject.ObjBmiAsic).ReadBytes(
				(byte)DataEntryParam.DataEntryData,
				HeadOrientationBytes,
				(byte)mcHostInterface.ReadBytes,
				(byte)1);
			Thread.CurrentThread.Join(50);

			// The write needs at least two bytes and happens only when byte 0 is not already 1.
			byte[] gyroSelfOffResult = _headOrientationConfigData.ToArray();

			//Enable Gyro self off if not enabled
			if (gyroSelfOffResult.Length > 1 && gyroSelfOffResult[0] != 1)
			{
				// Enable Gyro Self Off
				gyroSelfOffResult[0] = 1;

				SensorObject.ObjBmiAsic.Write((byte)DataEntryParam.DataEntryFeatureSelection, (byte)RegisterSelection.Bmm350Mode);
				SensorObject.ObjBmiAsic.WriteBytes(
					(byte)DataEntryParam.DataEntryData,
					gyroSelfOffResult,
					(byte)mcHostInterface.Write,
					(byte)CRTlibrary.FlashFileNumbers.DataEntry);
				Thread.CurrentThread.Join(50);
			}
		}

		private void HeadOrientationProcessClosed(bool processclosed)
		{
			// Control updates are marshalled onto the UI thread with Invoke.
			this.Invoke(new Action(() =>
			{
				headOrientationToolStripMenuItem.Checked = false;
				IsBmi290HeadOrientationEnabled = false;
				// The config is reset only while streaming is active; otherwise only the check
				// mark and flag are cleared.
				if (_start)
				{
					HandleStreamingData(false, false);
					ResetHeadOrientationConfig();
				}
			}));
			// The reference is cleared after the synchronous Invoke returns, so the next launch
			// creates a new HeadOrientation.
			_objHeadOrientation = null;
		}

		private void ResetHeadOrientationConfig()
		{
			try
			{
				//check the state before write
				headOrientationPlotterToolStripMenuItem.Enabled = false;
				// Head orientation is disabled only if EnableDisableHeadOrientation turned it on
				// earlier.
				if (_isNeedToResetHeadOrientationConfig == true)
				{
					//Clear interrupt enable status for Head Orientation FIFO
					EnableDisableHeadOrientation(false);

					Thread.CurrentThread.Join(100);
				}

				if (_dataExport != null)
				{
					_dataExport.objDataExport.EndDatalog();
				}
				Host.HandleStartStreamingButtonUI(true);
			}
			catch (Exception) { }
			//when head orientation process closed enable the vdll
			Host.DataFromDll("Start Streaming", true);
			Host.EnableMenus(true);
			ConfigurationToolStripMenuItem.Enabled = true;
		}

        private void EnableAccelGyroSensor()
        {
            // Each checkbox is set only when unchecked, with a 50 ms pause after each change.
            if (!chkAccelEnable.Checked)
            {
                chkAccelEnable.Checked = true;
                Thread.CurrentThread.Join(50);
            }
            if (!chkGyroEnable.Checked)
            {
                chkGyroEnable.Checked = true;
                Thread.CurrentThread.Join(50);
            }
        }
        private void EnableHoDmaSupportedConfigurations()
		{
			// The three steps run in this order and each reuses _headOrientationConfigData, so
			// afterwards it holds the gyro self-off read.
			this.Cursor = Cursors.WaitCursor;
			EnableNoMotionInterruptForCalibration();
			EnableImuFusion();
			EnableGyrSelfOff();
			this.Cursor = Cursors.Default;
		}
	}
}
