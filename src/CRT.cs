/*
 * Runs two sensor features from one reusable dialog: a CRT run and a gyro built-in self test,
 * chosen by radio button. A Trigger click takes a FIFO or non-FIFO path. Each path reads status
 * register 105 and stops if CrtRunning reports an active run. Otherwise it switches off OIS, gyro,
 * the FIFO streams and advance power save, turns the accelerometer on, and rewrites a feature
 * block read through register 47 (start address) and register 48 (data). The FIFO path also sets
 * the burst length to 0x10 around the run, and may push the 2048-byte _crtRAMValues buffer, filled
 * through StoreCRTRAMValues, to the sensor in 32-byte blocks. Each register read is followed by a
 * wait of up to 2 s on CRTResetEvent, after which DmrContent or GyroBISTResult is decoded into
 * SUCCESS or FAILURE labels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BSTAsics;
using BSTProtocol;
using BSTUtil;

namespace BMy42
{
    /// <summary>
    /// Dialog that holds a BMy42 parent reference and drives the whole feature sequence through its
    /// sensor object; closing only hides it unless CloseForm is set, so one instance and its buffer
    /// survive between showings.
    /// </summary>
    public class CRT : Form
    {
        #region Fields
        /// <summary>
        /// First sensor address DownloadCRTRAM writes to (0x1800); blocks go to 6144, 6176 and so
        /// on, and after 63 advances of 32 the address is 8160, still inside the 0x1FE0 mask
        /// WriteData applies.
        /// </summary>
        public const int CRTSTARTADDRESS = 6144;
        public const int RAMSIZE = 8192;
        /// <summary>
        /// Parent form passed to the constructor; all register reads and writes, the chip and
        /// revision values, the interface and image flags and the _crtRelatedInformation lookup are
        /// reached through it.
        /// </summary>
        private readonly BMy42 _objBMA4XY;
        /// <summary>
        /// Staging buffer of 2048 bytes, filled by StoreCRTRAMValues and sent by DownloadCRTRAM as
        /// 64 blocks of 32 bytes; the array length, not Increment, decides how many blocks go out,
        /// so bytes never stored are sent as zero.
        /// </summary>
        private byte[] _crtRAMValues = new byte[2048];

        #region DMAaccess_variables
        /// <summary>
        /// WriteData sends the address LSB to 0x5B, then the MSB to 0x5C, then the 32-byte block to
        /// 0x5E.
        /// </summary>
        private const byte DMADataRegisterAddress = 0x5E;
        private const byte DMADataBaseAddress = 0x5C;
        private const byte DMADataBaseNextAddressLSB = 0x5B;
        #endregion DMAaccess_variables

        private Label lblCRTResult;
        private Label lblCRTResultValue;

        private Panel panCRTSettings;
        private Panel panGyroBuiltInSelfTest;

        private Label lblMessage;

        private Label lblGyroSelfTestAxesDone;
        private Label lblGyroSelfTestZResult;
        private Label lblGyroSelfTestYResult;
        private Label lblGyroSelfTestXResult;
        private Label lblGyroSelfTestAxesResult;
        private Label lblGyroSelfTestZAxis;
        private Label lblGyroSelfTestYAxis;
        private Label lblGyroSelfTestXAxis;
        private RadioButton rdBtnCRT;
        private RadioButton rdBtnGyroSelfTest;
        /// <summary>
        /// Selected feature as a TypeOfFeature value held in a byte; it starts as CRT to match
        /// rdBtnCRT being checked in InitializeComponent, and only the radio handler changes it.
        /// </summary>
        private byte _typeOfFeature = (byte)TypeOfFeature.CRT;
        private Button btnTriggerFeature;
        private Label lblGyroSelfTestResultValue;
        private Label lblGyroSelfTestResult;
        /// <summary>
        /// Lookup keys into _crtRelatedInformation: CheckCRTStatus tries "g_trig_status" and falls
        /// back to "status", while the four methods that need the feature block start address
        /// choose between "max_burst_len" and "Reserved" by chip and revision.
        /// </summary>
        private string _crtStatus = "g_trig_status";
        private string _crtStatus1 = "status";
        private string _maxBurstLength = "max_burst_len";
        private string _maxBurstLength1 = "Reserved";
        #endregion Fields

        /// <Summary>
        /// <para>CRT Constructor</para>
        /// </summary>
        /// <param name="bma4xy">Instance of the BMy42 form</param>
        public CRT(BMy42 bma4xy)
        {
            InitializeComponent();

            // Kept for every later hardware access; the form does nothing useful without it.
            _objBMA4XY = bma4xy;

            // Created unsignaled; the Reset and WaitOne pairs below block until Set is called
            // through the public property or their timeout passes, and the WaitOne result is not
            // checked, so after a timeout the sequence carries on with whatever values are already
            // held.
            CRTResetEvent = new ManualResetEvent(false);

            // Only the CRT panel starts visible, matching the default feature;
            // rdBtnGyroSelfTest_CheckedChanged swaps the panels later.
            panGyroBuiltInSelfTest.Visible = false;
        }

        /// <summary>Type of feature</summary>
        private enum TypeOfFeature
        {
            /// <summary>GyroBIST</summary>
            GyroBIST = 0,

            /// <summary>Crt</summary>
            CRT = 1,
        }

        /// <summary>
        /// Write offset into _crtRAMValues for the next StoreCRTRAMValues call; it only grows
        /// there, so a caller sets it back to 0 before refilling the buffer from the start.
        /// </summary>
        public int Increment { get; set; } = 0;

        /// <summary>
        /// Self-test byte decoded after the register 110 read: bit 0 feeds the axes label and bits
        /// 1, 2 and 3 the X, Y and Z labels; bits 4 to 7 are ignored.
        /// </summary>
        public byte GyroBISTResult { get; set; } = 0;

        public int GyroCRTConf { get; set; } = 0;

        /// <summary>
        /// Buffer indexed after each register 48 read and then written back or cleared; indices up
        /// to 9 are used, so it must be non-null and hold at least 10 bytes whenever those methods
        /// run.
        /// </summary>
        public byte[] DmrContent { get; set; }

        public ManualResetEvent CRTResetEvent { get; set; }

        /// <summary>Gets or sets a value indicating whether whether to close form or not.</summary>
        /// <value>
        ///   <c>true</c> if [close form]; otherwise, <c>false</c>.
        /// </value>
        [DefaultValue(false)]
        public bool CloseForm { get; set; }

        /// <Summary>
        /// <para>Enabling/Disabling of buttons </para>
        /// </Summary>
        /// <param name="enable">"True".indicates buttons are enabled</param>
        /// <param name="enable">"False".indicates buttons are disabled</param>
        public void ButtonsState(bool enable)
        {
            // Enabled uses the same dark blue and white as the designer default, so re-enabling
            // restores the original look; disabled switches only the back colour to ControlDark.
            if (enable)
            {
                btnTriggerFeature.Enabled = true;
                btnTriggerFeature.BackColor = Color.FromArgb(0, 59, 106);
                btnTriggerFeature.ForeColor = Color.White;
            }
            else
            {
                btnTriggerFeature.Enabled = false;
                btnTriggerFeature.BackColor = SystemColors.ControlDark;
                btnTriggerFeature.ForeColor = Color.White;
            }
        }

        /// <summary>
        /// <para>Store CRT Content in RAM</para>
        /// </summary>
        /// <param name="crtRAMValues">Crt RAM Values</param>
        public void StoreCRTRAMValues(byte[] crtRAMValues)
        {
            // Appends at Increment; Array.Copy throws ArgumentException when Increment plus the
            // input length exceeds 2048, and Increment is then not advanced. Example: two calls of
            // 1024 bytes leave Increment at 2048 and the buffer full, and a third non-empty call
            // throws.
            Array.Copy(crtRAMValues, 0, _crtRAMValues, Increment, crtRAMValues.Length);
            Increment += crtRAMValues.Length;
        }

        #region DOWNLOAD_CRT
        /// <Summary>
        /// <para> Download the CRT content </para>
        /// </Summary>
        private void DownloadCRTRAM()
        {
            // Sets the wait cursor without restoring it; ExecuteFeatureWhenFIFOUsed and the click
            // handler set the default cursor once their run ends.
            this.Cursor = Cursors.WaitCursor;           
            // 2048 / 32 gives 64 passes of the loop below, each copying a full block, so
            // Array.Copy never reads past the buffer end.
            const byte NUMBER_OF_WRITES = 32;
            var isReadyForDownload = false;
            _objBMA4XY.ReadType = BMy42.ReadRequestType.CRT;
            // The target address advances separately from the chunk offset: chunk always steps by
            // 32, the address only when the ready flag changed during the pass, so otherwise the
            // next block is written to the same address again.
            var initialDataBaseAddress = CRTSTARTADDRESS;

            for (var chunk = 0; chunk < _crtRAMValues.Length; chunk = chunk + NUMBER_OF_WRITES)
            {
                var singleBlock = new byte[NUMBER_OF_WRITES];
                Array.Copy(_crtRAMValues, chunk, singleBlock, 0, NUMBER_OF_WRITES);

                WriteData(singleBlock, initialDataBaseAddress);
                // The ready flag is sampled after the block is written and before register 126 is
                // written with 2, so the check at the end of the pass sees whether that trigger
                // and the following read changed it.
                isReadyForDownload = _objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.RdyForDl;
                _objBMA4XY.SensorObject.ObjBmiAsic.Write((byte)126, (byte)2, EWriteRespone.WithoutResponse);
                // Joining the current thread serves as a 500 ms pause; like every pause here it
                // blocks the calling thread, which is the UI thread because the chain starts from
                // a button click.
                Thread.CurrentThread.Join(500);
                this.CRTResetEvent.Reset();
                // Register 105 read: one byte for any chip other than 160; for chip 160, one byte
                // over SPI or ExtraBytesforI2CSingleRegister bytes over I2C. The same three-way
                // choice repeats before every register 105 and 110 read in this class.
                if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] != 160)
                    _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, (byte)1, 0, (byte)1);
                else
                {
                    if (_objBMA4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
                        _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, (byte)1, 0, (byte)1);
                    else
                        _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, _objBMA4XY.ExtraBytesforI2CSingleRegister, 0, (byte)1);
                }

                // Waits up to 2 s so that RdyForDl, compared below, has a chance to be refreshed
                // by the read; over I2C a further 30 ms pause follows.
                this.CRTResetEvent.WaitOne(2000);
                if (_objBMA4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.I2C)
                {
                    Thread.CurrentThread.Join(30);
                }

                // Example: flag false before the pass and true after moves the address from 6144
                // to 6176; if it stays false, the next 32 bytes also go to 6144.
                if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.RdyForDl != isReadyForDownload)
                {
                    initialDataBaseAddress = initialDataBaseAddress + NUMBER_OF_WRITES;
                }
            }
        }

        #region WRITE_CRT_ADDRESS
        /// <Summary>
        /// <para> Write Address </para>
        /// </Summary>
        /// <param name= "singleBlock">a single CRT Block of 32bytes</param>
        /// <param name= "index">Index value of a single CRT block.</param>
        private void WriteData(byte[] singleBlock, int index)
        {
            // Bits 5 to 12 of the address form the MSB: 6144 (0x1800) gives 0x1800 >> 5 = 0xC0,
            // and 6176 (0x1820) gives 0xC1; the mask keeps the value within 0 to 255, so
            // Convert.ToByte cannot overflow.
            byte addressMSB = Convert.ToByte((index & 0x1FE0) >> 0x5);
            // Bits 1 to 4 form the LSB, at most 0x1F >> 1 = 15, and bit 0 is dropped; addresses
            // from DownloadCRTRAM are multiples of 32, so this is 0 in that use.
            byte addressLSB = Convert.ToByte((index & 0x1f) >> 0x1);

            // Address LSB first, then MSB, then the data block, all without waiting for a
            // response; the block write must follow both address bytes.
            _objBMA4XY.SensorObject.ObjBmiAsic.Write(DMADataBaseNextAddressLSB, addressLSB, EWriteRespone.WithoutResponse);
            _objBMA4XY.SensorObject.ObjBmiAsic.Write(DMADataBaseAddress, addressMSB, EWriteRespone.WithoutResponse);
            _objBMA4XY.SensorObject.ObjBmiAsic.WriteBytes(DMADataRegisterAddress, singleBlock, 1, 0);
        }
        #endregion WRITE_CRT_ADDRESS
        #endregion DOWNLOAD_CRT

        #region Events
        /// <summary>Handles the FormClosing event of the CRT control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FormClosingEventArgs"/> instance containing the event data.</param>
        private void CRT_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close attempt, hidden or not, unchecking the parent's menu item and
            // clearing all result and message labels so the next showing starts blank.
            _objBMA4XY.CRTMenuItemCheckState = false;
            lblCRTResultValue.Text = string.Empty;
            lblMessage.Text = string.Empty;
            lblGyroSelfTestAxesResult.Text = string.Empty;
            lblGyroSelfTestXResult.Text = string.Empty;
            lblGyroSelfTestYResult.Text = string.Empty;
            lblGyroSelfTestZResult.Text = string.Empty;
            lblGyroSelfTestResultValue.Text = string.Empty;

            // Unless CloseForm is true, the close is cancelled and the form only hidden, keeping
            // this instance, _crtRAMValues and Increment for the next showing; set CloseForm first
            // to let the form really close.
            if (!CloseForm)
            {
                e.Cancel = true;
                Hide();
            }
        }

        /// <summary>Handles the Click event of the BtnTriggerCRT control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void BtnTriggerCRT_Click(object sender, EventArgs e)
        {
            // Labels are cleared before the run, so a result label still empty afterwards means
            // the chosen path never reached its result step.
            lblCRTResultValue.Text = string.Empty;
            lblMessage.Text = string.Empty;
            lblGyroSelfTestAxesResult.Text = string.Empty;
            lblGyroSelfTestXResult.Text = string.Empty;
            lblGyroSelfTestYResult.Text = string.Empty;
            lblGyroSelfTestZResult.Text = string.Empty;
            lblGyroSelfTestResultValue.Text = string.Empty;
            this.Cursor = Cursors.WaitCursor;
            // Routing: with any FIFO stream enabled, the FIFO path is taken, except for chip id 39
            // or 160 with IsTalvaVanImage set, which take the non-FIFO path. With no FIFO stream
            // enabled, the non-FIFO path is always taken.
            if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoAccEn ||
                _objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoGyroEn ||
                _objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoMagEn)
            {
                if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 39 ||
                      _objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 160)
                {
                    if (_objBMA4XY.IsTalvaVanImage)
                    {
                        ExecuteFeatureWhenFIFONotUsed();
                    }
                    else
                    {
                        ExecuteFeatureWhenFIFOUsed();

                    }
                }
                else
                {
                    ExecuteFeatureWhenFIFOUsed();
                }
            }
            else
            {
                ExecuteFeatureWhenFIFONotUsed();
            }
            // Both paths catch their own exceptions, so this line runs after either one finishes
            // and always restores the default cursor.
            this.Cursor = Cursors.Default;
        }
        #endregion Events

        /// <summary>
        /// Non-FIFO entry point. It first requires CheckConditionsToRunCRT to find a zero
        /// burst-length byte, then requires a fresh register 105 read to show CrtRunning false. It
        /// then reconfigures the sensor and runs the selected feature. If either requirement fails,
        /// the same 3 s message is shown.
        /// </summary>
        private void ExecuteFeatureWhenFIFONotUsed()
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {

                // Check if any condition exists to run CRT
                if (CheckConditionsToRunCRT())
                {
                    _objBMA4XY.ReadType = BMy42.ReadRequestType.CRT;
                    if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] != 160)
                        _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, (byte)1,
                            0, (byte)1);
                    else
                    {
                        if (_objBMA4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
                            _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, (byte)1,
                                0, (byte)1);
                        else
                            _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, _objBMA4XY.ExtraBytesforI2CSingleRegister,
                                0, (byte)1);
                    }

                    CRTResetEvent.Reset();
                    CRTResetEvent.WaitOne(2000);

                    // Proceeds only when the freshly read status reports no run; the flag is then
                    // set to true before the setup below starts.
                    if (!_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.CrtRunning)
                    {
                    _objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.CrtRunning = true;
                    // The steps below run in a fixed order: OIS off, gyro off, accelerometer on,
                    // the three FIFO streams off, advance power save off. Each change goes through
                    // a _bmy4xyMMP property and is followed by a Reset and a wait of up to 2 s,
                    // and a setting that is already in the wanted state is skipped with no wait.
                    Thread.CurrentThread.Join(100);

                    // Check if OIS is enabled; if yes, disable
                    if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.OISEnable)
                    {
                        _objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.OISEnable = false;
                        CRTResetEvent.Reset();
                        CRTResetEvent.WaitOne(2000);
                    }

                    // Check if Gyro is enabled; if yes, disable.
                    if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.GyroEnable)
                    {
                        _objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.GyroEnable = false;
                        CRTResetEvent.Reset();
                        CRTResetEvent.WaitOne(2000);
                    }

                    // Enable Accel power
                    if (!_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.AccelEnable)
                    {
                        _objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.AccelEnable = true;
                        CRTResetEvent.Reset();
                        CRTResetEvent.WaitOne(2000);
                    }

                    // Disable FIFO Acc
                    if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoAccEn)
                    {
                        _objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoAccEn = false;
                        CRTResetEvent.Reset();
                        CRTResetEvent.WaitOne(2000);
                    }

                    // Disable FIFO Mag
                    if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoMagEn)
                    {
                        _objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoMagEn = false;
                        CRTResetEvent.Reset();
                        CRTResetEvent.WaitOne(2000);
                    }

                    // Disable Fifo Gyro
                    if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoGyroEn)
                    {
                        _objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoGyroEn = false;
                        CRTResetEvent.Reset();
                        CRTResetEvent.WaitOne(2000);
                    }

                    // Disable APS
                    if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.AdvancePowerSave)
                    {
                        _objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.AdvancePowerSave = false;
                        CRTResetEvent.Reset();
                        CRTResetEvent.WaitOne(2000);
                    }

                    // Each of these two calls re-reads the feature block before changing it, so
                    // the second works on a copy read after the first one's write-back rather than
                    // on a shared copy.
                    ClearGTriggerBlockBit();
                    SetFeatureType();

                    // _typeOfFeature is read at click time, here and in SetFeatureType, so
                    // switching the radio button between clicks takes effect on the next click.
                    if (_typeOfFeature == (byte)TypeOfFeature.CRT)
                    {
                        ExecuteCRTWhenFIFONotUsed();
                    }
                    else
                    {
                        ExecuteGyroBISTWhenFIFONotUsed();
                    }

                    }
                    else
                    {
                        // Running state: the message is shown, the thread is held for 3 s, and the
                        // label is cleared; the outer else below uses the same text when the
                        // burst-length check fails.
                        lblMessage.Text = "G_Trigger feature is still ongoing. " + "\nG_Trigger commands will be ignored. ";
                        System.Threading.Thread.CurrentThread.Join(3000);
                        lblMessage.Text = string.Empty;
                    }
                }
                else
                {
                    lblMessage.Text = "G_Trigger feature is still ongoing. "+ "\nG_Trigger commands will be ignored. ";
                    System.Threading.Thread.CurrentThread.Join(3000);
                    lblMessage.Text = string.Empty;
                }

                this.Cursor = Cursors.Default;
            }
            catch (Exception e)
            {
                this.Cursor = Cursors.Default;
                // The feature methods called above catch their own exceptions, so what reaches
                // this catch comes from the checks and setup steps; it is only traced, and the
                // cursor is reset.
                BSTTraceLog.WriteLineIf(BSTTraceLog.Sm_TraceLevelSwitch.TraceError, "Error while attempting to execute CRT before FIFO is used." + e.Message + "\n");
            }
        }

        /// <summary>
        /// FIFO entry point: the same CrtRunning check and setup as the non-FIFO entry but without
        /// the burst-length requirement; instead it writes the burst length itself, 0x10 before and
        /// 0x00 after, and runs the variants that may download _crtRAMValues.
        /// </summary>
        private void ExecuteFeatureWhenFIFOUsed()
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // Burst length 0x10 goes into the feature block before anything else; that
                // non-zero byte would make CheckConditionsToRunCRT reject a non-FIFO run until it
                // is written back to 0x00.
                WriteMaxBurstLenValue(0x10);

                _objBMA4XY.ReadType = BMy42.ReadRequestType.CRT;
                if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] != 160)
                    _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, (byte)1,
                        0, (byte)1);
                else
                {
                    if (_objBMA4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
                        _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, (byte)1,
                            0, (byte)1);
                    else
                        _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, _objBMA4XY.ExtraBytesforI2CSingleRegister,
                            0, (byte)1);
                }
                CRTResetEvent.Reset();
                CRTResetEvent.WaitOne(2000);

                // Same check and setup sequence as the non-FIFO entry; a change to one copy of
                // this sequence has to be mirrored in the other.
                if (!_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.CrtRunning)
                {
                    _objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.CrtRunning = true;
                    Thread.CurrentThread.Join(100);

                    // Check if OIS is enabled; if yes, disable
                    if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.OISEnable)
                    {
                        _objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.OISEnable = false;
                        CRTResetEvent.Reset();
                        CRTResetEvent.WaitOne(2000);
                    }

                    // Check if Gyro is enabled; if yes, disable.
                    if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.GyroEnable)
                    {
                        _objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.GyroEnable = false;
                        CRTResetEvent.Reset();
                        CRTResetEvent.WaitOne(2000);
                    }

                    // Enable Accel power
                    if (!_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.AccelEnable)
                    {
                        _objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.AccelEnable = true;
                        CRTResetEvent.Reset();
                        CRTResetEvent.WaitOne(2000);
                    }

                    // Disable FIFO Acc
                    if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoAccEn)
                    {
                        _objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoAccEn = false;
                        CRTResetEvent.Reset();
                        CRTResetEvent.WaitOne(2000);
                    }

                    // Disable FIFO Mag
                    if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoMagEn)
                    {
                        _objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoMagEn = false;
                        CRTResetEvent.Reset();
                        CRTResetEvent.WaitOne(2000);
                    }

                    // Disable Fifo Gyro
                    if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoGyroEn)
                    {
                        _objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FifoGyroEn = false;
                        CRTResetEvent.Reset();
                        CRTResetEvent.WaitOne(2000);
                    }

                    // Disable APS
                    if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.AdvancePowerSave)
                    {
                        _objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.AdvancePowerSave = false;
                        CRTResetEvent.Reset();
                        CRTResetEvent.WaitOne(2000);
                    }

                    ClearGTriggerBlockBit();
                    SetFeatureType();

                    if (_typeOfFeature == (byte)TypeOfFeature.CRT)
                    {
                        ExecuteCRTWhenFIFOUsed();
                    }
                    else
                    {
                        ExecuteGyroBISTWhenFIFOUsed();
                    }
                }
                else
                {
                    lblMessage.Text = "G_Trigger feature is still ongoing. " + "\nG_Trigger commands will be ignored. ";
                    System.Threading.Thread.CurrentThread.Join(3000);
                    lblMessage.Text = string.Empty;
                }

                // Runs after both the feature run and the running message, returning the burst
                // length byte to 0x00.
                WriteMaxBurstLenValue(0x00);
                this.Cursor = Cursors.Default;
            }
            catch (Exception e)
            {
                this.Cursor = Cursors.Default;
                BSTTraceLog.WriteLineIf(BSTTraceLog.Sm_TraceLevelSwitch.TraceError, "Error while attempting to execute CRT sfter FIFO is used." + e.Message + "\n");
            }
        }

        /// <summary>
        /// Gyro self test without download. It triggers by writing 2 to register 126, pauses, and
        /// re-reads register 105 to check the running flag. If no run is reported, it reads
        /// register 110 and turns GyroBISTResult into four 0 or 1 labels and an overall verdict.
        /// </summary>
        private void ExecuteGyroBISTWhenFIFONotUsed()
        {
            _objBMA4XY.ReadType = BMy42.ReadRequestType.CRT;
            try
            {
                _objBMA4XY.SensorObject.ObjBmiAsic.Write((byte)126, (byte)2, EWriteRespone.WithoutResponse);
                // Chip id 38 pauses 3 s before polling and every other chip 1 s; Sleep and
                // Join(1000) both hold the calling thread for that time.
                if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 38)
                {
                    System.Threading.Thread.Sleep(3000);
                }
                else
                {
                    System.Threading.Thread.CurrentThread.Join(1000);
                }
                CRTResetEvent.Reset();
                if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] != 160)
                    _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, (byte)1, 0, (byte)1);
                else
                {
                    if (_objBMA4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
                        _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, (byte)1, 0, (byte)1);
                    else
                        _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, _objBMA4XY.ExtraBytesforI2CSingleRegister, 0, (byte)1);
                }

                this.CRTResetEvent.WaitOne(2000);

                // If the status still reports a run, register 110 is not read and the running
                // message is shown instead of a result.
                if (!_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.CrtRunning)
                {
                    this.CRTResetEvent.Reset();

                    if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] != 160)
                        _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(110, (byte)1, 0, (byte)1);
                    else
                    {
                        if (_objBMA4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
                            _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(110, (byte)1, 0, (byte)1);
                        else
                            _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(110, _objBMA4XY.ExtraBytesforI2CSingleRegister, 0, (byte)1);
                    }

                    this.CRTResetEvent.WaitOne(2000);
                    // Example: GyroBISTResult 0x0B (binary 1011) shows axes 1, X 1, Y 0 and Z 1.
                    lblGyroSelfTestAxesResult.Text = ((GyroBISTResult & 0x01)).ToString();
                    lblGyroSelfTestXResult.Text = (((GyroBISTResult & 0x02) >> 1)).ToString();
                    lblGyroSelfTestYResult.Text = (((GyroBISTResult & 0x04) >> 2)).ToString();
                    lblGyroSelfTestZResult.Text = (((GyroBISTResult & 0x08) >> 3)).ToString();

                    // SUCCESS needs bits 0 to 3 all set, so 0x0F and 0x1F both pass while 0x0B
                    // gives FAILURE.
                    if (((GyroBISTResult & 0x01) == 1) &&
                        (((GyroBISTResult & 0x02) >> 1) == 1) &&
                        (((GyroBISTResult & 0x04) >> 2) == 1) &&
                        (((GyroBISTResult & 0x08) >> 3) == 1))
                    {
                        lblGyroSelfTestResultValue.Text = "SUCCESS";
                    }
                    else
                    {
                        lblGyroSelfTestResultValue.Text = "FAILURE";
                    }
                }
                else
                {
                    lblMessage.Text = "G_Trigger feature is still ongoing. " + "\nG_Trigger commands will be ignored. ";
                    System.Threading.Thread.CurrentThread.Join(3000);
                    lblMessage.Text = string.Empty;
                }
            }
            catch (Exception e)
            {
                // On any exception every per-axis label shows 0 and the verdict FAILURE, so an
                // interrupted run never shows bits left over from an earlier one.
                string result = "0";
                lblGyroSelfTestResultValue.Text = "FAILURE";
                lblGyroSelfTestAxesResult.Text = result.ToString();
                lblGyroSelfTestXResult.Text = result.ToString();
                lblGyroSelfTestYResult.Text = result.ToString();
                lblGyroSelfTestZResult.Text = result.ToString();
                BSTTraceLog.WriteLineIf(BSTTraceLog.Sm_TraceLevelSwitch.TraceError, "Error while attempting to execute Gyro BIST before FIFO is used." + e.Message + "\n");
            }
        }

        /// <summary>
        /// Gyro self test with possible download. It samples RdyForDl around the register 126
        /// trigger and calls DownloadCRTRAM when the flag changed or no run is reported. It then
        /// polls register 105 and decodes register 110 the same way as the non-FIFO variant.
        /// </summary>
        private void ExecuteGyroBISTWhenFIFOUsed()
        {
            bool isReadyForDownload = false;
            try
            {
                this.CRTResetEvent.Reset();
                if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] != 160)
                    _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, (byte)1, 0, (byte)1);
                else
                {
                    if (_objBMA4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
                        _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, (byte)1, 0, (byte)1);
                    else
                        _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, _objBMA4XY.ExtraBytesforI2CSingleRegister, 0, (byte)1);
                }
                this.CRTResetEvent.WaitOne(2000);

                // Taken from the status read just before the trigger, so the later comparison
                // shows whether the trigger changed it.
                isReadyForDownload = _objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.RdyForDl;
                _objBMA4XY.SensorObject.ObjBmiAsic.Write((byte)126, (byte)2, EWriteRespone.WithoutResponse);
                Thread.CurrentThread.Join(500);
                this.CRTResetEvent.Reset();

                if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] != 160)
                    _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, (byte)1, 0, (byte)1);
                else
                {
                    if (_objBMA4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
                        _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, (byte)1, 0, (byte)1);
                    else
                        _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, _objBMA4XY.ExtraBytesforI2CSingleRegister, 0, (byte)1);
                }
                this.CRTResetEvent.WaitOne(2000);
                // Example: RdyForDl false before the trigger and true after starts the download;
                // an unchanged flag also starts it when CrtRunning reads false.
                if ((_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.RdyForDl != isReadyForDownload) || (!_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.CrtRunning))
                {
                    DownloadCRTRAM();
                }
                // Only chip id 38 gets an extra 3 s pause here; other chips go straight to the
                // status poll, which waits at most 1 s.
                if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 38)
                {
                    System.Threading.Thread.Sleep(3000);
                }
                this.CRTResetEvent.Reset();

                if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] != 160)
                    _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, (byte)1, 0, (byte)1);
                else
                {
                    if (_objBMA4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
                        _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, (byte)1, 0, (byte)1);
                    else
                        _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, _objBMA4XY.ExtraBytesforI2CSingleRegister, 0, (byte)1);
                }
                this.CRTResetEvent.WaitOne(1000);

                if (!_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.CrtRunning)
                {
                    this.CRTResetEvent.Reset();

                    if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] != 160)
                        _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(110, (byte)1, 0, (byte)1);
                    else
                    {
                        if (_objBMA4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
                            _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(110, (byte)1, 0, (byte)1);
                        else
                            _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(110, _objBMA4XY.ExtraBytesforI2CSingleRegister, 0, (byte)1);
                    }
                    this.CRTResetEvent.WaitOne(2000);
                    lblGyroSelfTestAxesResult.Text = ((GyroBISTResult & 0x01)).ToString();
                    lblGyroSelfTestXResult.Text = (((GyroBISTResult & 0x02) >> 1)).ToString();
                    lblGyroSelfTestYResult.Text = (((GyroBISTResult & 0x04) >> 2)).ToString();
                    lblGyroSelfTestZResult.Text = (((GyroBISTResult & 0x08) >> 3)).ToString();

                    if (((GyroBISTResult & 0x01) == 1) &&
                        (((GyroBISTResult & 0x02) >> 1) == 1) &&
                        (((GyroBISTResult & 0x04) >> 2) == 1) &&
                        (((GyroBISTResult & 0x08) >> 3) == 1))
                    {
                        lblGyroSelfTestResultValue.Text = "SUCCESS";
                    }
                    else
                    {
                        lblGyroSelfTestResultValue.Text = "FAILURE";
                    }
                }
                else
                {
                    lblMessage.Text = "G_Trigger feature is still ongoing. " + "\nG_Trigger commands will be ignored. ";
                    System.Threading.Thread.CurrentThread.Join(3000);
                    lblMessage.Text = string.Empty;
                }
            }
            catch (Exception e)
            {
                string result = "0";
                lblGyroSelfTestResultValue.Text = "FAILURE";
                lblGyroSelfTestAxesResult.Text = result.ToString();
                lblGyroSelfTestXResult.Text = result.ToString();
                lblGyroSelfTestYResult.Text = result.ToString();
                lblGyroSelfTestZResult.Text = result.ToString();
                BSTTraceLog.WriteLineIf(BSTTraceLog.Sm_TraceLevelSwitch.TraceError, "Error while attempting to execute Gyro BIST after FIFO is used." + e.Message + "\n");
            }
        }

        /// <summary>
        /// CRT run without download: writes 2 to register 126, pauses 500 ms, refreshes register
        /// 105 and shows CheckCRTStatus as SUCCESS or FAILURE; a thrown exception also shows
        /// FAILURE and is traced.
        /// </summary>
        private void ExecuteCRTWhenFIFONotUsed()
        {
            try
            {
                _objBMA4XY.SensorObject.ObjBmiAsic.Write((byte)126, (byte)2, EWriteRespone.WithoutResponse);
                Thread.CurrentThread.Join(500);

                if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] != 160)
                    _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, (byte)1, 0, (byte)1);
                else
                {
                    if (_objBMA4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
                        _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, (byte)1, 0, (byte)1);
                    else
                        _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, _objBMA4XY.ExtraBytesforI2CSingleRegister, 0, (byte)1);
                }
                CRTResetEvent.Reset();
                this.CRTResetEvent.WaitOne(2000);

                if (CheckCRTStatus())
                {
                    lblCRTResultValue.Text = "SUCCESS";
                }
                else
                {
                    lblCRTResultValue.Text = "FAILURE";
                }
            }
            catch (Exception e)
            {
                lblCRTResultValue.Text = "FAILURE";
                BSTTraceLog.WriteLineIf(BSTTraceLog.Sm_TraceLevelSwitch.TraceError, "Error while attempting to execute CRT before FIFO is used." + e.Message + "\n");
            }
        }

        /// <summary>
        /// CRT run with possible download: the register 126 trigger sits between two register 105
        /// reads, DownloadCRTRAM runs when RdyForDl changed or no run is reported, and a last
        /// register 105 read comes before CheckCRTStatus.
        /// </summary>
        private void ExecuteCRTWhenFIFOUsed()
        {
            bool isReadyForDownload = false;
            try
            {
                if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] != 160)
                    _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, (byte)1, 0, (byte)1);
                else
                {
                    if (_objBMA4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
                        _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, (byte)1, 0, (byte)1);
                    else
                        _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, _objBMA4XY.ExtraBytesforI2CSingleRegister, 0, (byte)1);
                }

                this.CRTResetEvent.Reset();
                this.CRTResetEvent.WaitOne(2000);

                // Sampled after the first status read and before the trigger; the comparison after
                // the second read decides whether the 64 blocks are sent.
                isReadyForDownload = _objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.RdyForDl;
                _objBMA4XY.SensorObject.ObjBmiAsic.Write((byte)126, (byte)2, EWriteRespone.WithoutResponse);
                Thread.CurrentThread.Join(500);

                if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] != 160)
                    _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, (byte)1, 0, (byte)1);
                else
                {
                    if (_objBMA4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
                        _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, (byte)1, 0, (byte)1);
                    else
                        _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, _objBMA4XY.ExtraBytesforI2CSingleRegister, 0, (byte)1);
                }
                this.CRTResetEvent.Reset();
                this.CRTResetEvent.WaitOne(2000);

                if ((_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.RdyForDl != isReadyForDownload) || (!_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.CrtRunning))
                {
                    DownloadCRTRAM();
                }
                if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] != 160)
                    _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, (byte)1, 0, (byte)1);
                else
                {
                    if (_objBMA4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
                        _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, (byte)1, 0, (byte)1);
                    else
                        _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(105, _objBMA4XY.ExtraBytesforI2CSingleRegister, 0, (byte)1);
                }
                this.CRTResetEvent.Reset();
                this.CRTResetEvent.WaitOne(1000);

                // CheckCRTStatus also writes a reason into lblMessage for codes 1 to 3, so a
                // FAILURE here comes with a reason text except for codes 4 and above.
                if (CheckCRTStatus())
                {
                    lblCRTResultValue.Text = "SUCCESS";
                }
                else
                {
                    lblCRTResultValue.Text = "FAILURE";
                }
            }
            catch (Exception e)
            {
                lblCRTResultValue.Text = "FAILURE";
                BSTTraceLog.WriteLineIf(BSTTraceLog.Sm_TraceLevelSwitch.TraceError, "Error while attempting to execute CRT after FIFO is used." + e.Message + "\n");
            }
        }


        /// <summary>
        /// Reads the 16-byte feature block at the start address from _crtRelatedInformation and
        /// returns true only when its burst-length byte is zero; DmrContent is zeroed before
        /// returning, so no block data is left in it afterwards.
        /// </summary>
        private bool CheckConditionsToRunCRT()
        {
            _objBMA4XY.ReadType = BMy42.ReadRequestType.CRT;
            bool isBurstLengthValid = false;
            List<int> crtRelatedKey;

            // Key selection: "Reserved" when IsTalvaVanImage is set, for chip id 38, and for chip
            // id 160 with the C3 or C4 revision; "max_burst_len" otherwise. ClearGTriggerBlockBit,
            // SetFeatureType and WriteMaxBurstLenValue repeat the same choice and have to stay in
            // step with it.
            if (!_objBMA4XY.IsTalvaVanImage)
            {
                if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 160)
                {
                    if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)1] == _objBMA4XY.RevIdforBMI263C3Sample || _objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)1] == _objBMA4XY.RevIdforBMI263C4Sample)
                        crtRelatedKey = _objBMA4XY._crtRelatedInformation[_maxBurstLength1];
                    else
                        crtRelatedKey = _objBMA4XY._crtRelatedInformation[_maxBurstLength];
                }
                else if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 38)
                    crtRelatedKey = _objBMA4XY._crtRelatedInformation[_maxBurstLength1];
                else
                    crtRelatedKey = _objBMA4XY._crtRelatedInformation[_maxBurstLength];
            }
            else
            {
                crtRelatedKey = _objBMA4XY._crtRelatedInformation[_maxBurstLength1];
            }
            // Set HostIF buffer start address
            _objBMA4XY.SensorObject.ObjBmiAsic.Write((byte)47, (byte)crtRelatedKey[0]);
            // The lookup value is cast to byte, keeping its low 8 bits (300 would become 44), and
            // the 50 ms pause separates the address write from the block read.
            Thread.CurrentThread.Join(50);
            CRTResetEvent.Reset();
            // Read existing DMR content
            if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] != 160)
                _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(48, (byte)16, 0, (byte)1);
            else
            {
                if (_objBMA4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
                    _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(48, (byte)16, 0, (byte)1);
                else
                    _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(48, (byte)(16 + _objBMA4XY.ExtraByteInI2C), 0, (byte)1);
            }
            this.CRTResetEvent.WaitOne(2000);

            // The burst length sits at byte 6 for chip id 38, at byte 8 for the context and
            // hearable images, and at byte 2 for all others.
            if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 38)
            {
                if (DmrContent[6] == 0x00)
                {
                    isBurstLengthValid = true;
                }
            }
            else
            {
                // Example: with neither image flag set, a zero at index 2 passes, while a non-zero
                // byte there, such as the 0x10 the FIFO path writes, fails the check and leads to
                // the running message.
                if (DmrContent[(_objBMA4XY.BMI270ContextImage || _objBMA4XY.HearableContext) ? 8 : 2] == 0x00)
                {
                    isBurstLengthValid = true;
                }
            }
            Array.Clear(DmrContent, 0, DmrContent.Length);
            return isBurstLengthValid;
        }

        /// <summary>
        /// Read-modify-write of the feature block that clears bit 1 (mask 0xFD) of one byte. The
        /// byte is at index 7 for chip id 38, 9 for the context and hearable images, and 3
        /// otherwise. All of DmrContent is then written back from register 48.
        /// </summary>
        private void ClearGTriggerBlockBit()
        {
            List<int> crtRelatedKey = new List<int>();
            if (!_objBMA4XY.IsTalvaVanImage)
            {
                if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 160)
                {
                    if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)1] == _objBMA4XY.RevIdforBMI263C3Sample || _objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)1] == _objBMA4XY.RevIdforBMI263C4Sample)
                        crtRelatedKey = _objBMA4XY._crtRelatedInformation[_maxBurstLength1];
                    else
                        crtRelatedKey = _objBMA4XY._crtRelatedInformation[_maxBurstLength];
                }
                else if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 38)
                    crtRelatedKey = _objBMA4XY._crtRelatedInformation[_maxBurstLength1];
                else
                    crtRelatedKey = _objBMA4XY._crtRelatedInformation[_maxBurstLength];
            }
            else
            {
                crtRelatedKey = _objBMA4XY._crtRelatedInformation[_maxBurstLength1];
            }
            // Set HostIF buffer start address
            _objBMA4XY.SensorObject.ObjBmiAsic.Write((byte)47, (byte)crtRelatedKey[0]);
            Thread.CurrentThread.Join(50);
            CRTResetEvent.Reset();
            if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] != 160)
                _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(48, (byte)16, 0, (byte)1);
            else
            {
                if (_objBMA4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
                    _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(48, (byte)16, 0, (byte)1);
                else
                    _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(48, (byte)(16 + _objBMA4XY.ExtraByteInI2C), 0, (byte)1);
            }
            this.CRTResetEvent.WaitOne(2000);
            if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 38)
            {
                if ((DmrContent[7] & 0x02) == 0x02)
                {
                    // Example: 0x03 & 0xFD = 0x01; a byte with bit 1 already clear is written back
                    // unchanged.
                    DmrContent[7] = (byte)(DmrContent[7] & 0xFD);
                }
            }
            else
            {
                // The context and hearable images clear the bit without testing it first, which
                // gives the same byte as testing.
                if(_objBMA4XY.BMI270ContextImage || _objBMA4XY.HearableContext)
                {
                    DmrContent[9] = (byte)(DmrContent[9] & 0xFD);
                }else if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 160)
                {
                    if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)1] == _objBMA4XY.RevIdforBMI263C3Sample)
                    {
                        // For the C3 revision the bit is cleared only when bit 2 (0x04) is set;
                        // the null and empty checks on DmrContent apply only in this branch.
                        if (DmrContent != null && DmrContent.Any() && ((DmrContent[3] & 0x04) == 0x04))
                        {
                            DmrContent[3] = (byte)(DmrContent[3] & 0xFD);
                        }
                    }
                    else
                    {
                        if ((DmrContent[3] & 0x02) == 0x02)
                        {
                            DmrContent[3] = (byte)(DmrContent[3] & 0xFD);
                        }
                    }
                }else
                {
                    if ((DmrContent[3] & 0x02) == 0x02)
                    {
                        DmrContent[3] = (byte)(DmrContent[3] & 0xFD);
                    }
                }
            }
            // The start address is written again before the write-back so the whole array goes
            // back to the address it was read from, followed by a 500 ms pause.
            _objBMA4XY.SensorObject.ObjBmiAsic.Write((byte)47, (byte)crtRelatedKey[0]);
            _objBMA4XY.SensorObject.ObjBmiAsic.WriteBytes(48, DmrContent, 1, 0);
            Thread.CurrentThread.Join(500);
        }

        /// <summary>
        /// Read-modify-write of the same byte ClearGTriggerBlockBit changes, at index 7, 9 or 3.
        /// For CRT it sets bit 0 and for gyro BIST it clears bit 0. For chip id 160 with the C3
        /// revision, outside the context images, it clears bits 0 and 1 together.
        /// </summary>
        private void SetFeatureType()
        {
            List<int> crtRelatedKey = new List<int>();
            if (!_objBMA4XY.IsTalvaVanImage)
            {
                if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 160)
                {
                    if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)1] == _objBMA4XY.RevIdforBMI263C3Sample || _objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)1] == _objBMA4XY.RevIdforBMI263C4Sample)
                        crtRelatedKey = _objBMA4XY._crtRelatedInformation[_maxBurstLength1];
                    else
                        crtRelatedKey = _objBMA4XY._crtRelatedInformation[_maxBurstLength];
                }
                else if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 38)
                    crtRelatedKey = _objBMA4XY._crtRelatedInformation[_maxBurstLength1];
                else
                    crtRelatedKey = _objBMA4XY._crtRelatedInformation[_maxBurstLength];
            }
            else
            {
                crtRelatedKey = _objBMA4XY._crtRelatedInformation[_maxBurstLength1];
            }
            // Set HostIF buffer start address
            _objBMA4XY.SensorObject.ObjBmiAsic.Write((byte)47, (byte)crtRelatedKey[0]);
            Thread.CurrentThread.Join(50);
            CRTResetEvent.Reset();
            // Read existing DMR content
            if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] != 160)
                _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(48, (byte)16, 0, (byte)1);
            else
            {
                if (_objBMA4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
                    _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(48, (byte)16, 0, (byte)1);
                else
                    _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(48, (byte)(16 + _objBMA4XY.ExtraByteInI2C), 0, (byte)1);
            }
            this.CRTResetEvent.WaitOne(2000);
            byte crt = 0;
            if (_typeOfFeature == (byte)TypeOfFeature.CRT)
            {
                // Example: a byte 0x04 becomes 0x05, and a byte already holding bit 0 is
                // unchanged.
                crt = 0x01;

                if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 38)
                {
                    DmrContent[7] = (byte)(DmrContent[7] | crt);
                }
                else
                {
                    if(_objBMA4XY.BMI270ContextImage || _objBMA4XY.HearableContext)
                    {
                        DmrContent[9] = (byte)(DmrContent[9] | crt);
                    }
                    else
                    {
                        DmrContent[3] = (byte)(DmrContent[3] | crt);
                    }
                    
                }
            }
            else
            {
                // Example: 0x03 & 0xFE = 0x02.
                crt = 0xFE;

                if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 38)
                {
                    DmrContent[7] = (byte)(DmrContent[7] & crt);
                }
                else
                {
                    if(_objBMA4XY.BMI270ContextImage || _objBMA4XY.HearableContext)
                    {
                        DmrContent[9] = (byte)(DmrContent[9] & crt);
                    }else if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 160)
                    {
                        if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)1] == _objBMA4XY.RevIdforBMI263C3Sample)
                        {
                            // Example: 0x03 & 0xFC = 0x00.
                            crt = 0xFC;
                            DmrContent[3] = (byte)(DmrContent[3] & crt);
                            
                        }
                        else
                        {
                            DmrContent[3] = (byte)(DmrContent[3] & crt);
                        }
                    }
                    else
                    {
                        DmrContent[3] = (byte)(DmrContent[3] & crt);
                    }
                }
            }
            _objBMA4XY.SensorObject.ObjBmiAsic.Write((byte)47, (byte)crtRelatedKey[0]);
            _objBMA4XY.SensorObject.ObjBmiAsic.WriteBytes(48, DmrContent, 1, 0);
            Thread.CurrentThread.Join(500);
        }


        /// <summary>
        /// Read-modify-write of the burst-length byte, at index 6 for chip id 38, 8 for the context
        /// and hearable images and 2 otherwise, the same offsets CheckConditionsToRunCRT tests; the
        /// block is written back and a 1 s pause follows.
        /// </summary>
        private void WriteMaxBurstLenValue(byte burstLength)
        {
            _objBMA4XY.ReadType = BMy42.ReadRequestType.CRT;
            List<int> crtRelatedKey = new List<int>();
            if (!_objBMA4XY.IsTalvaVanImage)
            {
                if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 160)
                {
                    if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)1] == _objBMA4XY.RevIdforBMI263C3Sample || _objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)1] == _objBMA4XY.RevIdforBMI263C4Sample)
                        crtRelatedKey = _objBMA4XY._crtRelatedInformation[_maxBurstLength1];
                    else
                        crtRelatedKey = _objBMA4XY._crtRelatedInformation[_maxBurstLength];
                }
                else if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 38)
                    crtRelatedKey = _objBMA4XY._crtRelatedInformation[_maxBurstLength1];
                else
                    crtRelatedKey = _objBMA4XY._crtRelatedInformation[_maxBurstLength];
            }
            else
            {
                crtRelatedKey = _objBMA4XY._crtRelatedInformation[_maxBurstLength1];
            }
            //Set HostIF buffer start address
            _objBMA4XY.SensorObject.ObjBmiAsic.Write((byte)47, (byte)crtRelatedKey[0]);
            Thread.CurrentThread.Join(50);

            // Read existing DMR content
            if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] != 160)
                _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(48, (byte)16, 0, (byte)1);
            else
            {
                if (_objBMA4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
                    _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(48, (byte)16, 0, (byte)1);
                else
                    _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(48, (byte)(16 + _objBMA4XY.ExtraByteInI2C), 0, (byte)1);
            }
            this.CRTResetEvent.Reset();
            this.CRTResetEvent.WaitOne(2000);

            if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == 38)
            {
                DmrContent[6] = burstLength;
            }
            else
            {
                if(_objBMA4XY.BMI270ContextImage || _objBMA4XY.HearableContext)
                {
                    DmrContent[8] = burstLength;
                }
                else
                {
                    DmrContent[2] = burstLength;
                }
                
            }
            _objBMA4XY.SensorObject.ObjBmiAsic.Write((byte)47, (byte)crtRelatedKey[0]);
            _objBMA4XY.SensorObject.ObjBmiAsic.WriteBytes(48, DmrContent, 1, 0);
            Thread.CurrentThread.Join(1000);
        }

        /// <summary>
        /// <para>   CRT status check   </para>
        /// </summary>
        private bool CheckCRTStatus()
        {
            _objBMA4XY.ReadType = BMy42.ReadRequestType.CRT;
            bool result = false;
            List<int> crtRelatedKey;

            // SingleOrDefault on a missing key yields a default pair whose Value is null, which
            // triggers the fallback; if neither key exists the list stays null, indexing it
            // throws, and the calling methods' catch blocks show FAILURE.
            crtRelatedKey = _objBMA4XY._crtRelatedInformation.SingleOrDefault(x => x.Key == _crtStatus).Value;
            if (crtRelatedKey == null)
            {
                crtRelatedKey = _objBMA4XY._crtRelatedInformation.SingleOrDefault(x => x.Key == _crtStatus1).Value;
            }
            _objBMA4XY.SensorObject.ObjBmiAsic.Write((byte)47, (byte)crtRelatedKey[0]);
            Thread.CurrentThread.Join(50);
            this.CRTResetEvent.Reset();

            if (_objBMA4XY.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] != 160)
                _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(48, (byte)16, 0, (byte)1);
            else
            {
                if (_objBMA4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.SPI)
                    _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(48, (byte)16, 0, (byte)1);
                else
                    _objBMA4XY.SensorObject.ObjBmiAsic.ReadBytes(48, (byte)(16 + _objBMA4XY.ExtraByteInI2C), 0, (byte)1);
            }
            this.CRTResetEvent.WaitOne(2000);

            // Position 1 of the lookup list gives the status word index, doubled into a byte
            // offset, and positions 3 and 4 give the field's bit length and bit position. Example:
            // index 1, length 2 and position 3 read DmrContent[2] with mask 0x18.
            int whichIndex = crtRelatedKey[1];
            int index = whichIndex * 2;
            byte rValue = DmrContent[index];
            byte crtBitposition = ValueBasedOnBitLenAndBitPos((byte)crtRelatedKey[3], (byte)crtRelatedKey[4]);
            // The masked value is shifted right by a fixed 3. Example with mask 0x18: byte 0x10
            // gives 2 (download error), 0x08 gives 1 (pre-condition error) and 0x00 gives 0
            // (success).
            var crtStatus = Convert.ToByte((rValue & crtBitposition) >> 3);
            switch (crtStatus)
            {
                case 0x00:
                    result = true;
                    break;
                case 0x01:
                    result = false;
                    lblMessage.Text = "        Pre-condition error.";
                    break;
                case 0x02:
                    result = false;
                    lblMessage.Text = "        Download error. Please reset the sensor.";
                    break;
                case 0x03:
                    result = false;
                    lblMessage.Text = "        Abort error. ";
                    break;
                // Codes 4 and above leave result false and write no message.
                default:
                    break;
            }
            // Zeroed before returning, as in CheckConditionsToRunCRT.
            Array.Clear(DmrContent, 0, DmrContent.Length);
            return result;
        }

        /// <summary>
        /// Builds a byte mask with bitLength consecutive bits starting at bitPosition. The position
        /// bit is always set, and the loop adds bits up to position plus length minus 1. Example:
        /// length 3 at position 2 gives bits 2 to 4, or 0x1C, while length 0 or 1 gives only the
        /// position bit. A mask reaching past bit 7 throws ArgumentOutOfRangeException from the
        /// BitArray indexer.
        /// </summary>
        private byte ValueBasedOnBitLenAndBitPos(byte bitLength, byte bitPosition)
        {
            BitArray bitArray = new BitArray(8);
            bitArray[bitPosition] = true;

            for (byte i = 1; i < bitLength; i++)
            {
                bitArray[bitPosition + i] = true;
            }

            byte[] array = new byte[1];
            // BitArray.CopyTo into a byte array puts index 0 in the lowest bit, so bit n of the
            // array becomes bit n of the returned byte.
            bitArray.CopyTo(array, 0);
            return array[0];
        }
        /// <summary>
        /// Wired only to rdBtnGyroSelfTest, but CheckedChanged also fires when that button is
        /// unchecked, so selecting either radio button runs this; rdBtnCRT.Checked picks the
        /// branch.
        /// </summary>
        private void rdBtnGyroSelfTest_CheckedChanged(object sender, EventArgs e)
        {
            if (rdBtnCRT.Checked)
            {
                panCRTSettings.Visible = true;
                panGyroBuiltInSelfTest.Visible = false;
                _typeOfFeature = (byte)TypeOfFeature.CRT;
                
                // CRT layout puts the button under the 61-pixel panel in a 280×201 form; the gyro
                // layout moves it to y 235 and enlarges the form to 286×317 to fit the 170-pixel
                // panel.
                btnTriggerFeature.Location = new System.Drawing.Point(24, 122);
                Size = new System.Drawing.Size(280, 201);
                lblMessage.Text = string.Empty;
            }
            else
            {
                panCRTSettings.Visible = false;
                panGyroBuiltInSelfTest.Visible = true;
                _typeOfFeature = (byte)TypeOfFeature.GyroBIST;
                
                btnTriggerFeature.Location = new System.Drawing.Point(25, 235);
                Size = new System.Drawing.Size(286, 317);
                lblMessage.Text = string.Empty;
            }

        }

        /// <summary>
        /// Builds the layout: both result panels sit at (17, 45) and only one is visible at a time,
        /// rdBtnCRT starts checked, the Trigger button's Click goes to BtnTriggerCRT_Click and
        /// FormClosing goes to CRT_FormClosing.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CRT));
            this.lblCRTResult = new System.Windows.Forms.Label();
            this.lblCRTResultValue = new System.Windows.Forms.Label();
            this.panCRTSettings = new System.Windows.Forms.Panel();
            this.panGyroBuiltInSelfTest = new System.Windows.Forms.Panel();
            this.lblGyroSelfTestResultValue = new System.Windows.Forms.Label();
            this.lblGyroSelfTestResult = new System.Windows.Forms.Label();
            this.lblGyroSelfTestZResult = new System.Windows.Forms.Label();
            this.lblGyroSelfTestYResult = new System.Windows.Forms.Label();
            this.lblGyroSelfTestXResult = new System.Windows.Forms.Label();
            this.lblGyroSelfTestAxesResult = new System.Windows.Forms.Label();
            this.lblGyroSelfTestZAxis = new System.Windows.Forms.Label();
            this.lblGyroSelfTestYAxis = new System.Windows.Forms.Label();
            this.lblGyroSelfTestXAxis = new System.Windows.Forms.Label();
            this.lblGyroSelfTestAxesDone = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.Label();
            this.rdBtnCRT = new System.Windows.Forms.RadioButton();
            this.rdBtnGyroSelfTest = new System.Windows.Forms.RadioButton();
            this.btnTriggerFeature = new System.Windows.Forms.Button();
            this.panCRTSettings.SuspendLayout();
            this.panGyroBuiltInSelfTest.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblCRTResult
            // 
            this.lblCRTResult.AutoSize = true;
            this.lblCRTResult.Location = new System.Drawing.Point(6, 21);
            this.lblCRTResult.Name = "lblCRTResult";
            this.lblCRTResult.Size = new System.Drawing.Size(74, 15);
            this.lblCRTResult.TabIndex = 5;
            this.lblCRTResult.Text = "CRT Result:";
            // 
            // lblCRTResultValue
            // 
            this.lblCRTResultValue.AutoSize = true;
            this.lblCRTResultValue.Location = new System.Drawing.Point(92, 21);
            this.lblCRTResultValue.Name = "lblCRTResultValue";
            this.lblCRTResultValue.Size = new System.Drawing.Size(0, 15);
            this.lblCRTResultValue.TabIndex = 9;
            // 
            // panCRTSettings
            // 
            this.panCRTSettings.BackColor = System.Drawing.Color.FromArgb(241, 241, 241);
            this.panCRTSettings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panCRTSettings.Controls.Add(this.lblCRTResultValue);
            this.panCRTSettings.Controls.Add(this.lblCRTResult);
            this.panCRTSettings.Location = new System.Drawing.Point(17, 45);
            this.panCRTSettings.Name = "panCRTSettings";
            this.panCRTSettings.Size = new System.Drawing.Size(247, 61);
            this.panCRTSettings.TabIndex = 10;
            // 
            // panGyroBuiltInSelfTest
            // 
            this.panGyroBuiltInSelfTest.BackColor = System.Drawing.Color.FromArgb(241, 241, 241);
            this.panGyroBuiltInSelfTest.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panGyroBuiltInSelfTest.Controls.Add(this.lblGyroSelfTestResultValue);
            this.panGyroBuiltInSelfTest.Controls.Add(this.lblGyroSelfTestResult);
            this.panGyroBuiltInSelfTest.Controls.Add(this.lblGyroSelfTestZResult);
            this.panGyroBuiltInSelfTest.Controls.Add(this.lblGyroSelfTestYResult);
            this.panGyroBuiltInSelfTest.Controls.Add(this.lblGyroSelfTestXResult);
            this.panGyroBuiltInSelfTest.Controls.Add(this.lblGyroSelfTestAxesResult);
            this.panGyroBuiltInSelfTest.Controls.Add(this.lblGyroSelfTestZAxis);
            this.panGyroBuiltInSelfTest.Controls.Add(this.lblGyroSelfTestYAxis);
            this.panGyroBuiltInSelfTest.Controls.Add(this.lblGyroSelfTestXAxis);
            this.panGyroBuiltInSelfTest.Controls.Add(this.lblGyroSelfTestAxesDone);
            this.panGyroBuiltInSelfTest.Location = new System.Drawing.Point(17, 45);
            this.panGyroBuiltInSelfTest.Name = "panGyroBuiltInSelfTest";
            this.panGyroBuiltInSelfTest.Size = new System.Drawing.Size(247, 170);
            this.panGyroBuiltInSelfTest.TabIndex = 11;
            // 
            // lblGyroSelfTestResultValue
            // 
            this.lblGyroSelfTestResultValue.AutoSize = true;
            this.lblGyroSelfTestResultValue.Location = new System.Drawing.Point(147, 148);
            this.lblGyroSelfTestResultValue.Name = "lblGyroSelfTestResultValue";
            this.lblGyroSelfTestResultValue.Size = new System.Drawing.Size(0, 15);
            this.lblGyroSelfTestResultValue.TabIndex = 18;
            // 
            // lblGyroSelfTestResult
            // 
            this.lblGyroSelfTestResult.AutoSize = true;
            this.lblGyroSelfTestResult.Location = new System.Drawing.Point(6, 147);
            this.lblGyroSelfTestResult.Name = "lblGyroSelfTestResult";
            this.lblGyroSelfTestResult.Size = new System.Drawing.Size(124, 15);
            this.lblGyroSelfTestResult.TabIndex = 17;
            this.lblGyroSelfTestResult.Text = "Gyro Self Test Result:";
            // 
            // lblGyroSelfTestZResult
            // 
            this.lblGyroSelfTestZResult.AutoSize = true;
            this.lblGyroSelfTestZResult.Location = new System.Drawing.Point(147, 113);
            this.lblGyroSelfTestZResult.Name = "lblGyroSelfTestZResult";
            this.lblGyroSelfTestZResult.Size = new System.Drawing.Size(0, 15);
            this.lblGyroSelfTestZResult.TabIndex = 16;
            // 
            // lblGyroSelfTestYResult
            // 
            this.lblGyroSelfTestYResult.AutoSize = true;
            this.lblGyroSelfTestYResult.Location = new System.Drawing.Point(147, 79);
            this.lblGyroSelfTestYResult.Name = "lblGyroSelfTestYResult";
            this.lblGyroSelfTestYResult.Size = new System.Drawing.Size(0, 15);
            this.lblGyroSelfTestYResult.TabIndex = 15;
            // 
            // lblGyroSelfTestXResult
            // 
            this.lblGyroSelfTestXResult.AutoSize = true;
            this.lblGyroSelfTestXResult.Location = new System.Drawing.Point(147, 45);
            this.lblGyroSelfTestXResult.Name = "lblGyroSelfTestXResult";
            this.lblGyroSelfTestXResult.Size = new System.Drawing.Size(0, 15);
            this.lblGyroSelfTestXResult.TabIndex = 14;
            // 
            // lblGyroSelfTestAxesResult
            // 
            this.lblGyroSelfTestAxesResult.AutoSize = true;
            this.lblGyroSelfTestAxesResult.Location = new System.Drawing.Point(147, 11);
            this.lblGyroSelfTestAxesResult.Name = "lblGyroSelfTestAxesResult";
            this.lblGyroSelfTestAxesResult.Size = new System.Drawing.Size(0, 15);
            this.lblGyroSelfTestAxesResult.TabIndex = 13;
            // 
            // lblGyroSelfTestZAxis
            // 
            this.lblGyroSelfTestZAxis.AutoSize = true;
            this.lblGyroSelfTestZAxis.Location = new System.Drawing.Point(6, 113);
            this.lblGyroSelfTestZAxis.Name = "lblGyroSelfTestZAxis";
            this.lblGyroSelfTestZAxis.Size = new System.Drawing.Size(119, 15);
            this.lblGyroSelfTestZAxis.TabIndex = 12;
            this.lblGyroSelfTestZAxis.Text = "Gyro Self Test Z Axis:";
            // 
            // lblGyroSelfTestYAxis
            // 
            this.lblGyroSelfTestYAxis.AutoSize = true;
            this.lblGyroSelfTestYAxis.Location = new System.Drawing.Point(6, 79);
            this.lblGyroSelfTestYAxis.Name = "lblGyroSelfTestYAxis";
            this.lblGyroSelfTestYAxis.Size = new System.Drawing.Size(119, 15);
            this.lblGyroSelfTestYAxis.TabIndex = 11;
            this.lblGyroSelfTestYAxis.Text = "Gyro Self Test Y Axis:";
            // 
            // lblGyroSelfTestXAxis
            // 
            this.lblGyroSelfTestXAxis.AutoSize = true;
            this.lblGyroSelfTestXAxis.Location = new System.Drawing.Point(6, 45);
            this.lblGyroSelfTestXAxis.Name = "lblGyroSelfTestXAxis";
            this.lblGyroSelfTestXAxis.Size = new System.Drawing.Size(119, 15);
            this.lblGyroSelfTestXAxis.TabIndex = 10;
            this.lblGyroSelfTestXAxis.Text = "Gyro Self Test X Axis:";
            // 
            // lblGyroSelfTestAxesDone
            // 
            this.lblGyroSelfTestAxesDone.AutoSize = true;
            this.lblGyroSelfTestAxesDone.Location = new System.Drawing.Point(6, 11);
            this.lblGyroSelfTestAxesDone.Name = "lblGyroSelfTestAxesDone";
            this.lblGyroSelfTestAxesDone.Size = new System.Drawing.Size(113, 15);
            this.lblGyroSelfTestAxesDone.TabIndex = 5;
            this.lblGyroSelfTestAxesDone.Text = "Gyro Self Test Axes:";
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblMessage.Location = new System.Drawing.Point(0, 166);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(0, 15);
            this.lblMessage.TabIndex = 10;
            // 
            // rdBtnCRT
            // 
            this.rdBtnCRT.AutoSize = true;
            this.rdBtnCRT.Checked = true;
            this.rdBtnCRT.Location = new System.Drawing.Point(27, 14);
            this.rdBtnCRT.Name = "rdBtnCRT";
            this.rdBtnCRT.Size = new System.Drawing.Size(50, 19);
            this.rdBtnCRT.TabIndex = 12;
            this.rdBtnCRT.TabStop = true;
            this.rdBtnCRT.Text = "CRT";
            this.rdBtnCRT.UseVisualStyleBackColor = true;
            // 
            // rdBtnGyroSelfTest
            // 
            this.rdBtnGyroSelfTest.AutoSize = true;
            this.rdBtnGyroSelfTest.Location = new System.Drawing.Point(100, 14);
            this.rdBtnGyroSelfTest.Name = "rdBtnGyroSelfTest";
            this.rdBtnGyroSelfTest.Size = new System.Drawing.Size(79, 19);
            this.rdBtnGyroSelfTest.TabIndex = 13;
            this.rdBtnGyroSelfTest.Text = "Gyro BIST";
            this.rdBtnGyroSelfTest.UseVisualStyleBackColor = true;
            this.rdBtnGyroSelfTest.CheckedChanged += new System.EventHandler(this.rdBtnGyroSelfTest_CheckedChanged);
            // 
            // btnTriggerFeature
            // 
            this.btnTriggerFeature.BackColor = System.Drawing.Color.FromArgb(0, 59, 106);
            this.btnTriggerFeature.ForeColor = System.Drawing.Color.White;
            this.btnTriggerFeature.Location = new System.Drawing.Point(25, 122);
            this.btnTriggerFeature.Name = "btnTriggerFeature";
            this.btnTriggerFeature.Size = new System.Drawing.Size(100, 25);
            this.btnTriggerFeature.TabIndex = 14;
            this.btnTriggerFeature.Text = "Trigger";
            this.btnTriggerFeature.UseVisualStyleBackColor = false;
            this.btnTriggerFeature.Click += new System.EventHandler(this.BtnTriggerCRT_Click);
            // 
            // CRT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(280, 181);
            this.Controls.Add(this.btnTriggerFeature);
            this.Controls.Add(this.rdBtnGyroSelfTest);
            this.Controls.Add(this.rdBtnCRT);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.panCRTSettings);
            this.Controls.Add(this.panGyroBuiltInSelfTest);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "CRT";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "G Trigger";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CRT_FormClosing);
            this.panCRTSettings.ResumeLayout(false);
            this.panCRTSettings.PerformLayout();
            this.panGyroBuiltInSelfTest.ResumeLayout(false);
            this.panGyroBuiltInSelfTest.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Disposes the components container only on an explicit dispose and when it exists, then
        /// lets the base form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Container checked by Dispose; InitializeComponent here does not assign it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
