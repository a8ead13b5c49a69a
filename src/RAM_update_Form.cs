/*
 * Two modal WinForms dialogs. CustomMessageBox shows a text with two radio options and an OK
 * button, and keeps the chosen option in Feature. FirmwareUpdate lets the user pick a RAM image
 * file and an encrypted XML config file, and enables Upload only when both paths are set. Upload
 * resets the sensor and writes the image in 32-byte blocks through three address and data
 * registers. It then decrypts the config into ConfigList and has the main object reread memory and
 * rebuild its feature and interrupt views. Closing that dialog hides it unless CloseForm is set,
 * so the chosen paths and ConfigList survive between openings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BSTAsics;
using BSTProtocol;

namespace BMy42
{
    public class CustomMessageBox : Form
    {
        public enum AndroidFeatureType
        {
            AndroidM,
            AndroidN
        }

        private RadioButton rdBtnAndroidM;
        private RadioButton rdBtnAndroidN;
        private Button btnOk;
        public Label lblText;
        private IContainer components = null;

        public CustomMessageBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Feature starts as AndroidM, the enum's first member, until BtnOk_Click or the closing
        /// handler sets it.
        /// </summary>
        public AndroidFeatureType Feature { get; set; }

        /// <summary>
        /// Shows the box as a message: caption, text, and each of its three controls (the first
        /// option, the button and the second option) with its text and whether it is shown.
        /// Returns OK when the button closes the box.
        /// </summary>
        public DialogResult Show(string caption, string text, string firstOptionText, bool firstOptionVisible,
            string buttonText, bool buttonVisible, string secondOptionText, bool secondOptionVisible)
        {
            this.Text = caption;
            lblText.Text = text;
            rdBtnAndroidM.Text = firstOptionText;
            rdBtnAndroidM.Visible = firstOptionVisible;
            btnOk.Text = buttonText;
            btnOk.Visible = buttonVisible;
            btnOk.DialogResult = DialogResult.OK;
            rdBtnAndroidN.Text = secondOptionText;
            rdBtnAndroidN.Visible = secondOptionVisible;
            // The box grows to fit a longer text.
            this.AutoSize = true;
            // ShowDialog blocks until the form closes. Closing through the title bar rather than
            // the button gives DialogResult.Cancel.
            return this.ShowDialog();
        }

        /// <summary>
        /// This is set only in BtnOk_Click. It tells the closing handler that the choice was made
        /// with the button.
        /// </summary>
        private bool _featureSelected = false;

        /// <summary>
        /// AndroidN is chosen whenever the first option is unchecked, whether or not the second
        /// option is visible.
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            if (rdBtnAndroidM.Checked)
            {
                Feature = AndroidFeatureType.AndroidM;
            }
            else
            {
                Feature = AndroidFeatureType.AndroidN;
            }
            _featureSelected = true;
            this.Close();
            return;
        }

        /// <summary>
        /// A close without OK flips the selection to the other option. For example, with the
        /// default first option checked, closing via the title bar checks the second and sets
        /// Feature to AndroidN. The handler also runs after an OK click, but the flag skips it
        /// then.
        /// </summary>
        private void CustomMessageBox_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_featureSelected)
            {
                if (rdBtnAndroidM.Checked)
                {
                    rdBtnAndroidN.Checked = true;
                    Feature = AndroidFeatureType.AndroidN;
                }
                else if (rdBtnAndroidN.Checked)
                {
                    rdBtnAndroidM.Checked = true;
                    Feature = AndroidFeatureType.AndroidM;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The first radio button starts checked, so one option is always selected when the box
        /// opens.
        /// </summary>
        private void InitializeComponent()
        {
            this.rdBtnAndroidM = new RadioButton();
            this.rdBtnAndroidN = new RadioButton();
            this.lblText = new Label();
            this.btnOk = new Button();
            this.SuspendLayout();
            // 
            // rdBtnAndroidM
            // 
            this.rdBtnAndroidM.AutoSize = true;
            this.rdBtnAndroidM.Checked = true;
            this.rdBtnAndroidM.Location = new Point(9, 43);
            this.rdBtnAndroidM.Name = "rdBtnAndroidM";
            this.rdBtnAndroidM.Size = new Size(79, 19);
            this.rdBtnAndroidM.TabIndex = 0;
            this.rdBtnAndroidM.TabStop = true;
            this.rdBtnAndroidM.Text = "Android M";
            this.rdBtnAndroidM.UseVisualStyleBackColor = true;
            // 
            // rdBtnAndroidN
            // 
            this.rdBtnAndroidN.AutoSize = true;
            this.rdBtnAndroidN.Location = new Point(99, 43);
            this.rdBtnAndroidN.Name = "rdBtnAndroidN";
            this.rdBtnAndroidN.Size = new Size(79, 19);
            this.rdBtnAndroidN.TabIndex = 1;
            this.rdBtnAndroidN.Text = "Android N";
            this.rdBtnAndroidN.UseVisualStyleBackColor = true;
            // 
            // lblText
            // 
            this.lblText.AutoSize = true;
            this.lblText.Location = new Point(9, 10);
            this.lblText.Name = "lblText";
            this.lblText.Size = new Size(197, 15);
            this.lblText.TabIndex = 2;
            this.lblText.Text = "Which Android features you prefer?";
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(9, 80);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.BtnOk_Click);
            // 
            // CustomMessageBox
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(217, 114);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.rdBtnAndroidN);
            this.Controls.Add(this.rdBtnAndroidM);
            this.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "CustomMessageBox";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Select a feature";
            this.FormClosing += new FormClosingEventHandler(this.CustomMessageBox_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
    public class FirmwareUpdate : Form
    {
        #region Constants
        /// <summary>
        /// Each image block's bytes are written to this register after the two address registers
        /// below have been set.
        /// </summary>
        private const byte DMADataRegisterAddress = 0x5E;
        /// <summary>
        /// Receives the high address byte computed in WriteData.
        /// </summary>
        private const byte DMADataBaseAddress = 0x5C;
        /// <summary>
        /// Receives the low address bits computed in WriteData. It is written before the high byte.
        /// </summary>
        private const byte DMADataBaseNextAddressLSB = 0x5B;
        #endregion

        #region Variables

        private OpenFileDialog _openFileDialog;

        private OpenFileDialog _configFileDialog;

        /// <summary>
        /// Set when the chosen image's extension contains "bin". Otherwise the image is parsed as
        /// tab-separated text.
        /// </summary>
        private bool _isBinaryFile;

        private BMy42 _objBmy4xy;

        private byte _firmwareUpdateResponse;

        /// <summary>
        /// The image picker opens here if the folder exists. After each pick it becomes the chosen
        /// file's folder.
        /// </summary>
        private string _firmwarePath = Application.StartupPath + "\\Firmware\\BMA4xy";

        /// <summary>
        /// FirmwareUpdateResponse uses indices 1 to 4 for result codes 0 to 3. The load handler
        /// uses index 7 as the prompt.
        /// </summary>
        private readonly string[] _statusMessage = {
                                                   "Selected file is invalid.",
                                                   "RAM update completed.",
                                                   "Titan initialized.",
                                                   "CRC check failure. RAM update failed.",
                                                   "Chip Id does not match. RAM update failed.",
                                                   "Titan update failed.",
                                                   "Titan updated successful.",
                                                   "Select the Titan update file",
                                                   " Sector response received.",
                                                   "Acknowledgment is not successful.",
                                                   "Response not received."
                                               };

        private Panel panelTitanupdate;
        private StatusStrip statusStrip2;
        private Button btnFlashFirmware;
        private Button btnSelectFile;
        private TextBox txtFileName;
        private Label lblSelectFile;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private Label label1;
        private TextBox textBox1;
        private Button btnSelectXmlFile;
        private IContainer components = null;
        #endregion

        #region Properties
        /// <summary>
        /// While false, FormClosing cancels the close and hides the form instead.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool CloseForm { get; set; }

        /// <summary>
        /// Upload resets this before ReadEntireMemory, then waits at most 2000 ms for it before
        /// refreshing the views.
        /// </summary>
        public System.Threading.ManualResetEvent _waitResetEvent { get; set; } = new System.Threading.ManualResetEvent(false);

        /// <summary>
        /// Replaced by the memory map read from the config file on each upload. When it is
        /// non-empty and the image is binary, the next upload reads the image before writing.
        /// </summary>
        public List<AddressBlock> ConfigList { get; set; } = new List<AddressBlock>();

        /// <summary>
        /// Codes 0 and 1 mark the update completed; codes 2 and 3 mark it failed. For example, 0x02
        /// shows "RAM update result - 2." followed by the CRC failure message. Any other value is
        /// stored without touching the label or the flag.
        /// </summary>
        public byte FirmwareUpdateResponse
        {
            get
            {
                return _firmwareUpdateResponse;
            }
            set
            {
                _firmwareUpdateResponse = value;

                switch (_firmwareUpdateResponse)
                {
                    case 0x00:
                        toolStripStatusLabel1.Text = "RAM update result - " + _firmwareUpdateResponse.ToString() + ". " + _statusMessage[1];
                        IsFirmwareUpdateCompleted = true;
                        break;
                    case 0x01:
                        toolStripStatusLabel1.Text = "RAM update result - " + _firmwareUpdateResponse.ToString() + ". " + _statusMessage[2];
                        IsFirmwareUpdateCompleted = true;
                        break;
                    case 0x02:
                        toolStripStatusLabel1.Text = "RAM update result - " + _firmwareUpdateResponse.ToString() + ". " + _statusMessage[3];
                        IsFirmwareUpdateCompleted = false;
                        break;
                    case 0x03:
                        toolStripStatusLabel1.Text = "RAM update result - " + _firmwareUpdateResponse.ToString() + ". " + _statusMessage[4];
                        IsFirmwareUpdateCompleted = false;
                        break;
                }
            }
        }

        public byte DMADataReadRegister => DMADataRegisterAddress;

        public bool TitanUpdatedone { get; set; }

        public bool IsFirmwareUpdateCompleted { get; set; }

        public bool DisplayRAMUpdateStatus { get; set; }
        #endregion

        /// <summary>
        /// The config dialog gets no initial directory. The image dialog's directory is set again
        /// on each pick.
        /// </summary>
        public FirmwareUpdate(BMy42 obj)
        {
            _objBmy4xy = obj;
            InitializeComponent();

            _openFileDialog = new OpenFileDialog
            {
                Title = @" Select a file to upload titan...",
                Filter = "Titan code in binary|*.tbin",
                InitialDirectory = Application.StartupPath,
                CheckFileExists = true,
                RestoreDirectory = false
            };
            _configFileDialog = new OpenFileDialog
            {
                Title = @" Select the image config file...",
                Filter = "Image config file|*.xml",
                CheckFileExists = true,
                RestoreDirectory = false
            };
        }

        #region Private Methods

        private void EnableButton(Button btn)
        {
            btn.Enabled = true;
            btn.BackColor = Color.FromArgb(0, 59, 106);
            btn.ForeColor = Color.White;
        }

        /// <summary>
        /// ramFileSize is in KiB, so the loop writes ramFileSize*1024/32 blocks: 256 blocks for 8
        /// and 192 for 6. A shorter file makes ReadBytes return short or empty arrays, and these
        /// are still passed to WriteData.
        /// </summary>
        private void LoadBinaryFile(int ramFileSize)
        {
            ushort bytesPerBlock = 32;
            using (var br = new BinaryReader(File.Open(txtFileName.Text, FileMode.Open,
                FileAccess.Read, FileShare.ReadWrite)))
            {
                for (int i = 0; i < ramFileSize * 1024; i += bytesPerBlock)
                {
                    byte[] singleBlock = br.ReadBytes(bytesPerBlock);
                    WriteData(singleBlock, i);
                    if(_objBmy4xy.ObjCRT != null)
                    {
                        // Only offsets from 6144 bytes onward go to ObjCRT. With 8 KiB that is
                        // blocks 192 to 255. With 6 KiB the last offset is 6112, so nothing is
                        // stored.
                        if(i >= 0x1800)
                        {
                            _objBmy4xy.ObjCRT.StoreCRTRAMValues(singleBlock);
                        }
                    }
                    // Over I2C each block is followed by a 30 ms pause.
                    if (_objBmy4xy.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.I2C)
                    {
                        Thread.CurrentThread.Join(30);
                    }                    
                }
                // The counter is reset after the load so the next load starts from zero.
                if (_objBmy4xy.ObjCRT != null)
                {
                    _objBmy4xy.ObjCRT.Increment = 0;
                }
            }
        }

        /// <summary>
        /// The file must hold decimal byte values separated by tabs, with surrounding whitespace
        /// trimmed. Convert.ToByte throws on a non-number or a value above 255. One 32-byte buffer
        /// is reused for every block.
        /// </summary>
        private void LoadTextFile()
        {
            ushort bytesPerBlock = 32;
            using (StreamReader sr = new StreamReader(txtFileName.Text))
            {
                string completeFile = sr.ReadToEnd();
                completeFile = completeFile.Trim();
                byte[] bytesInFile = completeFile.Split('\t').Select(s => Convert.ToByte(s)).ToArray();
                byte[] singleBlock = new byte[bytesPerBlock];
                for (int i = 0; i < bytesInFile.Length; i += bytesPerBlock)
                {
                    // BlockCopy always copies 32 bytes. If the value count is not a multiple of
                    // 32, the last copy runs past the array and throws.
                    Buffer.BlockCopy(bytesInFile, i, singleBlock, 0, singleBlock.Length);
                    WriteData(singleBlock, i);
                }
            }
        }

        /// <summary>
        /// The block offset is split into an 8-bit high part from bits 5 to 12 and a low part from
        /// bits 1 to 4. For offset 96, the high part is 96&gt;&gt;5 = 3 and the low part is 0.
        /// Because callers pass multiples of 32, the low part is always 0. The largest 8 KiB
        /// offset, 8160, gives a high part of 255.
        /// </summary>
        private void WriteData(byte[] singleBlock, int index)
        {
            //Write the MSB value 
            byte addressMSB = Convert.ToByte((index & 0x1FE0) >> 5);
            //Write the LSB value [7:1]
            byte addressLSB = Convert.ToByte((index & 0x1E) >> 1);

            //Write the next address            
            _objBmy4xy.SensorObject.ObjBmiAsic.Write(DMADataBaseNextAddressLSB, addressLSB, EWriteRespone.WithoutResponse);
            //Write the address where the data has to be stored MSB
            _objBmy4xy.SensorObject.ObjBmiAsic.Write(DMADataBaseAddress, addressMSB, EWriteRespone.WithoutResponse);

            _objBmy4xy.SensorObject.ObjBmiAsic.WriteBytes(DMADataReadRegister, singleBlock, 1, 0x00);
        }
        #endregion

        #region Events
        /// <summary>
        /// Only the image steps depend on the image path, and only the config steps depend on the
        /// config path. Memory reread, view rebuild and close run in both cases, unless config
        /// parsing throws.
        /// </summary>
        private void BtnFlashFirmware_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            IsFirmwareUpdateCompleted = false;
            ConfigReader _configReader = null;
            if (txtFileName.Text.Trim() != "")
            {                
                // Only on a repeat binary upload after a config was loaded: 0xB6 goes to
                // ResetSensor, then 1 s wait, image read, and another 1 s wait.
                if (_isBinaryFile && ConfigList.Count > 0)
                {
                    _objBmy4xy.InitialiseMagSensor = true;
                    _objBmy4xy.SensorObject.ObjBmiAsic._bmy4xyMMP.ResetSensor = 0xB6;
                    Thread.CurrentThread.Join(1000);
                    if (_objBmy4xy.CurrentSensorType == BMy42.SensorType.BMA4xy)
                    {
                        _objBmy4xy.SensorObject.ObjBmiAsic.ReadImage(0x00); // Get Image - Initial Read Configuration file 
                    }
                    else
                    {
                        _objBmy4xy.ReadImage_BMI260();
                    }
                    Thread.CurrentThread.Join(1000);
                }

                // BMI260 is reset and given 1 s on every upload, even after the reset above.
                if (_objBmy4xy.CurrentSensorType == BMy42.SensorType.BMI260)
                {
                    _objBmy4xy.SensorObject.ObjBmiAsic._bmy4xyMMP.ResetSensor = 0xB6;
                    Thread.CurrentThread.Join(1000);
                }

                _objBmy4xy.ReadType = BMy42.ReadRequestType.FirmwareUpdate;

                // Register 0x59 is written 0 before the blocks and 1 after them, then read back.
                _objBmy4xy.SensorObject.ObjBmiAsic.Write(0x7C, 0x02, EWriteRespone.WithoutResponse);
                _objBmy4xy.SensorObject.ObjBmiAsic.Write(0x59, 0x00, EWriteRespone.WithoutResponse);
                if (_isBinaryFile)
                {
                    // BMI260 receives 8 KiB of image; other sensor types receive 6 KiB.
                    if (_objBmy4xy.CurrentSensorType == BMy42.SensorType.BMI260)
                    {
                        Cursor = Cursors.WaitCursor;
                        LoadBinaryFile(8);
                    }
                    else
                    {
                        LoadBinaryFile(6);
                    }
                }
                else
                {
                    LoadTextFile();
                }
                EnableButton(btnFlashFirmware);
                _objBmy4xy.SensorObject.ObjBmiAsic.Write(0x59, 0x01, EWriteRespone.WithoutResponse);
                System.Threading.Thread.Sleep(1);
                if (_objBmy4xy.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.I2C)
                {
                    if(_objBmy4xy.Bmi2xyVariant == BMy42.BMI2xyVariants.BMI263)
                    {
                        // Over I2C on BMI263, the read length grows by ExtraByteInI2C beyond the
                        // usual 2 bytes.
                        _objBmy4xy.SensorObject.ObjBmiAsic.ReadBytes(0x59, (byte) (0x02+ _objBmy4xy.ExtraByteInI2C), 0x00, 0x01);
                    }
                    else
                    { 
                        _objBmy4xy.SensorObject.ObjBmiAsic.ReadBytes(0x59, 0x02, 0x00, 0x01);
                    }
                }
                else
                {
                    _objBmy4xy.SensorObject.ObjBmiAsic.ReadBytes(0x59, 0x02, 0x00, 0x01);
                }
                Thread.CurrentThread.Join(500);
                DialogResult = DialogResult.OK;
            }
            // The config is decrypted into a stream and parsed into a fresh ConfigList.
            if (textBox1.Text.Trim() != "")
            {
                try
                {
                    ConfigList.Clear();
                    _objBmy4xy.CloseConfigForm();
                    var memoryStream = _objBmy4xy.DecryptConfigurationFiles(textBox1.Text);
                    _configReader = new ConfigReader(string.Empty, 
                        memoryStream, _objBmy4xy.CurrentSensorType == BMy42.SensorType.BMA4xy, _objBmy4xy, 
                        _objBmy4xy.BMA456HearableConnected);
                    ConfigList = _configReader.GetMemoryMap(); 
                    _objBmy4xy.CollectCRTAndGBISTRelatedInformation();                   
                }
                catch (Exception)
                {
                    // Any failure cancels and returns here. This skips the memory reread and view
                    // rebuild and leaves the form open.
                    DialogResult = DialogResult.Cancel;
                    Cursor = Cursors.Default;
                    return;
                }
                DialogResult = DialogResult.OK;
            }
            // Before the reread the event is reset. The wait ends on a signal or after 2000 ms,
            // whichever comes first.
            Cursor = Cursors.Default;
            _waitResetEvent.Reset();
            DisplayRAMUpdateStatus = true;
            _objBmy4xy.ReadEntireMemory();
            _waitResetEvent.WaitOne(2000);
            // _configReader is still null when the config path was empty.
            _objBmy4xy.GetFeaturesAndInterruptMapping(_configReader);
            _objBmy4xy.UpdateInterruptDetailsInPlotter(true);
            _objBmy4xy.ModifyInterruptNamesInInterruptLedView(true);
            _objBmy4xy.ModifyInterruptNamesInInterruptView(true);
            // A new ConfigForm replaces the main object's old one. Its GPIO mapping event is wired
            // before it receives the feature list.
            _objBmy4xy._configForm = new ConfigForm(_objBmy4xy);
            _objBmy4xy._configForm.GPIOMappingUpdated += new ConfigForm.OutputMappingUpdated(_objBmy4xy.ConfigForm_GPIOMappingUpdated);
            _objBmy4xy._configForm.SetFeaturesInfo(_objBmy4xy._firmwareUpdateForm.ConfigList);
            // On BMA4xy a checked pull-up box is unchecked and left enabled.
            if (_objBmy4xy.CurrentSensorType == BMy42.SensorType.BMA4xy &&
                _objBmy4xy.chkPullUpEnable.Checked)
            {
                _objBmy4xy.chkPullUpEnable.Checked = false;
                _objBmy4xy.chkPullUpEnable.Enabled = true;
            }
            // Required to make proper communication.
            Thread.Sleep(500);
            // Close goes through FirmwareUpdate_FormClosing, which hides the form unless CloseForm
            // is true.
            Close();
        }

        /// <summary>
        /// ".tbin" and ".bin" both count as binary because the check only looks for "bin" in the
        /// extension. _bmi270wh is true only for one exact, case-sensitive file name.
        /// </summary>
        private void BtnSelectFile_Click(object sender, EventArgs e)
        {
            if (Directory.Exists(_firmwarePath))
            {
                _openFileDialog.InitialDirectory = _firmwarePath;
            }
            else
            {
                _openFileDialog.InitialDirectory = Application.StartupPath;
            }
            if (_openFileDialog.ShowDialog() == DialogResult.OK)
            {
                txtFileName.Text = _openFileDialog.FileName;
                FileInfo wizFile = new FileInfo(_openFileDialog.FileName);
                string extension = wizFile.Extension;
                _firmwarePath = Path.GetDirectoryName(_openFileDialog.FileName);
                _isBinaryFile = false;
                if (extension.Contains("bin"))
                {
                    _isBinaryFile = true;
                }
                EnableRAMUpdateButton();
                toolStripStatusLabel1.Text = "Selected file is " + wizFile.Name;
                if(wizFile.Name == "Vindhya_image.tbin")
                {
                    _objBmy4xy._bmi270wh = true;
                }
                else
                {
                    _objBmy4xy._bmi270wh = false;
                }
            }
        }

        #endregion

        /// <summary>
        /// Upload is enabled only when both path boxes hold non-blank text. Otherwise it is greyed
        /// out.
        /// </summary>
        private void EnableRAMUpdateButton()
        {
            if (txtFileName.Text.Trim() != string.Empty && textBox1.Text.Trim() != string.Empty)
            {
                btnFlashFirmware.Enabled = true;
                btnFlashFirmware.BackColor = Color.FromArgb(0, 59, 106);
                btnFlashFirmware.ForeColor = Color.White;
            }
            else
            {
                btnFlashFirmware.Enabled = false;
                btnFlashFirmware.BackColor = SystemColors.ControlDark;
                btnFlashFirmware.ForeColor = Color.White;
            }
        }
        /// <summary>
        /// The form is hidden rather than closed, so reopening it keeps the earlier image path.
        /// That case takes the else branch, which enables Upload without checking the config path.
        /// </summary>
        private void TitanUpdate_Load(object sender, EventArgs e)
        {
            if (txtFileName.Text == string.Empty)
            {
                toolStripStatusLabel1.Text = _statusMessage[7];
                btnFlashFirmware.Enabled = false;
                btnFlashFirmware.BackColor = SystemColors.ControlDark;
                btnFlashFirmware.ForeColor = Color.White;
            }
            else
            {
                btnFlashFirmware.Enabled = true;
                btnFlashFirmware.BackColor = Color.FromArgb(0, 59, 106);
                btnFlashFirmware.ForeColor = Color.White;
                FileInfo firmware = new FileInfo(_openFileDialog.FileName);
                toolStripStatusLabel1.Text = "Selected file is " + firmware.Name;
            }
        }

        

        /// <summary>
        /// The menu check state is cleared on every close attempt, including the hidden ones.
        /// </summary>
        private void FirmwareUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            _objBmy4xy.RamUpdateMenuItemCheckState = false;
            if (!CloseForm)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        /// <summary>
        /// A cancelled dialog leaves the previous config path and the button state as they were.
        /// </summary>
        private void BtnSelectXmlFile_Click(object sender, EventArgs e)
        {
            if (_configFileDialog.ShowDialog() == DialogResult.OK)
            {
                textBox1.Text = _configFileDialog.FileName;
                EnableRAMUpdateButton();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both path boxes are read-only, so paths can only come from the two file dialogs.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelTitanupdate = new Panel();
            this.btnSelectXmlFile = new Button();
            this.textBox1 = new TextBox();
            this.label1 = new Label();
            this.statusStrip2 = new StatusStrip();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new ToolStripStatusLabel();
            this.btnFlashFirmware = new Button();
            this.btnSelectFile = new Button();
            this.txtFileName = new TextBox();
            this.lblSelectFile = new Label();
            this.panelTitanupdate.SuspendLayout();
            this.statusStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTitanupdate
            // 
            this.panelTitanupdate.BackColor = SystemColors.Control;
            this.panelTitanupdate.BorderStyle = BorderStyle.FixedSingle;
            this.panelTitanupdate.Controls.Add(this.btnSelectXmlFile);
            this.panelTitanupdate.Controls.Add(this.textBox1);
            this.panelTitanupdate.Controls.Add(this.label1);
            this.panelTitanupdate.Controls.Add(this.statusStrip2);
            this.panelTitanupdate.Controls.Add(this.btnFlashFirmware);
            this.panelTitanupdate.Controls.Add(this.btnSelectFile);
            this.panelTitanupdate.Controls.Add(this.txtFileName);
            this.panelTitanupdate.Controls.Add(this.lblSelectFile);
            this.panelTitanupdate.Location = new Point(8, 13);
            this.panelTitanupdate.Name = "panelTitanupdate";
            this.panelTitanupdate.Size = new Size(484, 183);
            this.panelTitanupdate.TabIndex = 0;
            // 
            // btnSelectXmlFile
            // 
            this.btnSelectXmlFile.BackColor = Color.FromArgb(0, 59, 106);
            this.btnSelectXmlFile.ForeColor = Color.White;
            this.btnSelectXmlFile.Location = new Point(444, 72);
            this.btnSelectXmlFile.Name = "button1";
            this.btnSelectXmlFile.Size = new Size(34, 31);
            this.btnSelectXmlFile.TabIndex = 219;
            this.btnSelectXmlFile.Text = "....";
            this.btnSelectXmlFile.UseVisualStyleBackColor = false;
            this.btnSelectXmlFile.Click += new EventHandler(this.BtnSelectXmlFile_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(121, 77);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new Size(317, 21);
            this.textBox1.TabIndex = 218;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(3, 80);
            this.label1.Name = "label1";
            this.label1.Size = new Size(103, 15);
            this.label1.TabIndex = 217;
            this.label1.Text = "Image config file :";
            // 
            // statusStrip2
            // 
            this.statusStrip2.BackColor = Color.Transparent;
            this.statusStrip2.Items.AddRange(new ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2});
            this.statusStrip2.Location = new Point(0, 159);
            this.statusStrip2.Name = "statusStrip2";
            this.statusStrip2.Padding = new Padding(1, 0, 19, 0);
            this.statusStrip2.Size = new Size(482, 22);
            this.statusStrip2.SizingGrip = false;
            this.statusStrip2.TabIndex = 216;
            this.statusStrip2.Text = "a";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new Size(0, 17);
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new Size(0, 17);
            // 
            // btnFlashFirmware
            // 
            this.btnFlashFirmware.BackColor = Color.FromArgb(0, 59, 105);
            this.btnFlashFirmware.ForeColor = Color.White;
            this.btnFlashFirmware.Location = new Point(4, 115);
            this.btnFlashFirmware.Name = "btnFlashFirmware";
            this.btnFlashFirmware.Size = new Size(133, 31);
            this.btnFlashFirmware.TabIndex = 214;
            this.btnFlashFirmware.Text = "&Upload";
            this.btnFlashFirmware.UseVisualStyleBackColor = false;
            this.btnFlashFirmware.Click += new EventHandler(this.BtnFlashFirmware_Click);
            // 
            // btnSelectFile
            // 
            this.btnSelectFile.BackColor = Color.FromArgb(0, 59, 106);
            this.btnSelectFile.ForeColor = Color.White;
            this.btnSelectFile.Location = new Point(444, 22);
            this.btnSelectFile.Name = "btnSelectFile";
            this.btnSelectFile.Size = new Size(34, 31);
            this.btnSelectFile.TabIndex = 213;
            this.btnSelectFile.Text = "....";
            this.btnSelectFile.UseVisualStyleBackColor = false;
            this.btnSelectFile.Click += new EventHandler(this.BtnSelectFile_Click);
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new Point(121, 27);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.ReadOnly = true;
            this.txtFileName.Size = new Size(317, 21);
            this.txtFileName.TabIndex = 212;
            // 
            // lblSelectFile
            // 
            this.lblSelectFile.AutoSize = true;
            this.lblSelectFile.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectFile.Location = new Point(3, 30);
            this.lblSelectFile.Name = "lblSelectFile";
            this.lblSelectFile.Size = new Size(95, 15);
            this.lblSelectFile.TabIndex = 211;
            this.lblSelectFile.Text = "RAM image file :";
            // 
            // FirmwareUpdate
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(502, 204);
            this.Controls.Add(this.panelTitanupdate);
            this.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FirmwareUpdate";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "RAM Update";
            this.FormClosing += new FormClosingEventHandler(this.FirmwareUpdate_FormClosing);
            this.Load += new EventHandler(this.TitanUpdate_Load);
            this.panelTitanupdate.ResumeLayout(false);
            this.panelTitanupdate.PerformLayout();
            this.statusStrip2.ResumeLayout(false);
            this.statusStrip2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
