/*
 * Shows a 128-byte register image of the sensor as one editor control per address 0x00 to 0x7F,
 * held in an array indexed by address. Edits in any editor are copied straight into the shadow
 * memory map of the sensor's ASIC object. Read starts a device read through the owner, and Write
 * sends all 128 values back in one call. Gathering the values for Write also checks register 0x7E
 * for 0xB6; that flag makes Write pause, flash the RAM image, re-read and write 0x04 to 0x7D.
 * Closing only hides the form unless CloseForm is set, so one instance is kept and shown again.
 */
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace BMy42
{
    /// <summary>
    /// Represents the Binary View dialog.
    /// </summary>
    public class BinaryView : Form
    {
        /// <summary>
        /// Owning object that supplies the sensor type, the ASIC object with its memory maps, the
        /// menu check state and the read, flash and plotter reset calls used below.
        /// </summary>
        private BMy42 _bmy4XY;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.Button btnWrite;
        private System.Windows.Forms.Panel panInnerBinaryView;
        private System.Windows.Forms.Panel panReadWrite;
        private GenericControls.UserControlBinaryView userControlBinaryView1;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Index equals register address, so entry 0x2A holds the editor for 2Ah; entries stay null
        /// until InitialiseUserControlArray runs.
        /// </summary>
        private BSTUserControlLib.MemoryMapByte[] _usercontrolArray = new BSTUserControlLib.MemoryMapByte[128];
        /// <summary>        
        /// To store form actual size for <see cref="BinaryView"/>, useful when user maximize and minmize the form.
        /// </summary>
        private System.Drawing.Size frmSize = new System.Drawing.Size();
        /// <summary>
        ///  To store previous <see cref="BinaryView"/> window staus, useful when user maximize and minmize the form.
        /// </summary>
        private bool isminimized = false;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// To initialise <see cref="BinaryView"/> object.
        /// </summary>
        /// <param name="bmy4XY"></param>
        public BinaryView(BMy42 bmy4XY)
        {
            _bmy4XY = bmy4XY;
            this.InitializeComponent();
            // Must run after InitializeComponent, because it looks up editors that exist only once
            // the designer code has created userControlBinaryView1.
            this.InitialiseUserControlArray();
        }

        /// <summary>
        /// To know bool state of <see cref="BinaryView"/>.
        /// </summary>
        [DefaultValue(false)]
        public bool CloseForm { get; set; }

        /// <summary>
        /// Gets the <see cref="BSTUserControlLib.MemoryMapByte"/> array.
        /// </summary>
        public BSTUserControlLib.MemoryMapByte[] UserControlArray { get { return _usercontrolArray; } }

        /// <summary>
        /// To initialise/populate <see cref="BSTUserControlLib.MemoryMapByte"/> array.
        /// </summary>
        public void InitialiseUserControlArray()
        {
            string ctrlName = string.Empty;
            for (int i = 0; i <= 0x7F; i++)
            {
                // Hex without padding, so i = 10 gives "userControlAh" and i = 0x7F gives
                // "userControl7Fh"; the editor names must follow exactly that form.
                ctrlName = "userControl" + i.ToString("X",CultureInfo.InvariantCulture) + "h";
                // Searches all nested children; if no control has the name, ctrl is empty and
                // ctrl[0] throws.
                Control[] ctrl = userControlBinaryView1.Controls.Find(ctrlName, true);
                _usercontrolArray[i] = (BSTUserControlLib.MemoryMapByte)(ctrl[0]);
                // Forwards every edit of this byte, with its address and new value, to
                // BinaryViewNumericValueChanged.
                _usercontrolArray[i].UserControlEvent += new BSTUserControlLib.MemoryMapByte.CustomEventWithTwoArgs(BinaryViewNumericValueChanged);
                // The label pads to two digits, unlike the control name, so i = 10 shows "0Ah".
                _usercontrolArray[i].AddressLabel = i.ToString("X02") + "h";
            }
        }

        /// <summary>
        /// To read memory map data from the user controls.
        /// </summary>
        /// <returns>Complete image data from user control</returns>
        public byte[] ReadCompleteMemorymapData()
        {
            byte[] imageData = new byte[128];
            for (byte i = 0; i <= 0x7F; i++)
            {
                imageData[i] = _usercontrolArray[i].MemValue;
                // Side effect: 0xB6 in register 0x7E arms _resetAccel, which BtnWrite_Click checks
                // right after this method supplies its data; the flag is set here but never
                // cleared here.
                if ((i == 0x7E) && ((_usercontrolArray[i].MemValue == 0xB6)))
                {
                    _resetAccel = true;
                }
            }
            return imageData;
        }

        /// <summary>
        /// To update Memory map values for <see cref="BinaryView"/>.
        /// </summary>        
        public void UpdateMemValue(byte regAddress, byte value) { _usercontrolArray[regAddress].MemValue = value; }

        /// <summary>
        /// To enable and disable Read and Write button.
        /// </summary>
        /// <param name="enable">enable state of Read and Write buttons</param>
        public void ButtonEnable(bool enable)
        {
            // Both branches set the same white text; only the enabled state and the background
            // differ, with disabled buttons drawn in ControlDark.
            if (enable)
            {
                btnRead.Enabled = enable;
                btnWrite.Enabled = enable;
                btnRead.BackColor = System.Drawing.ColorTranslator.FromHtml("#003B6A");
                btnRead.ForeColor = System.Drawing.Color.White;
                btnWrite.BackColor = System.Drawing.ColorTranslator.FromHtml("#003B6A");
                btnWrite.ForeColor = System.Drawing.Color.White;
            }
            else
            {
                btnRead.Enabled = enable;
                btnWrite.Enabled = enable;
                btnRead.BackColor = System.Drawing.SystemColors.ControlDark;
                btnRead.ForeColor = System.Drawing.Color.White;
                btnWrite.BackColor = System.Drawing.SystemColors.ControlDark;
                btnWrite.ForeColor = System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// The owner's menu check is cleared on every close request, even one that is then
        /// cancelled.
        /// </summary>
        private void BinaryView_FormClosing(object sender, FormClosingEventArgs e)
        {        
            _bmy4XY.BinaryViewMenuItemCheckState = false;
            if (!this.CloseForm)
            {
                // Cancelling and hiding keeps this instance alive for the owner to show again; the
                // form really closes only once CloseForm is true.
                e.Cancel = true;                
                this.Hide();
            }
        }

        /// <summary>
        /// To Enable and disable _resetAccel flag.
        /// _resetAccel flag used to updates the device into read mode when it is in write mode.
        /// </summary>
        private bool _resetAccel = false;
        /// <summary>
        /// Shows the wait cursor during a synchronous read. BMA4xy sensors tag the request as a
        /// BinaryView read before reading image 0, and every other sensor type goes through
        /// ReadImage_BMI260.
        /// </summary>
        private void BtnRead_Click(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            if (_bmy4XY.CurrentSensorType == BMy42.SensorType.BMA4xy)
            {
                _bmy4XY.ReadType = BMy42.ReadRequestType.BinaryView;
                _bmy4XY.SensorObject.ObjBmiAsic.ReadImage(0);
            }
            else
            {
                _bmy4XY.ReadImage_BMI260();
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Called for each edited byte; UpdateControl is held true only around the single store
        /// into the shadow map and lowered straight after.
        /// </summary>
        private void BinaryViewNumericValueChanged(byte address, byte memvalue)
        {
            _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.UpdateControl = true;
            _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP[address] = memvalue;
            _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.UpdateControl = false;
        }

        /// <summary>
        /// Sends all 128 editor values in one WriteImage call; collecting them through
        /// ReadCompleteMemorymapData is also what can arm _resetAccel.
        /// </summary>
        private void BtnWrite_Click(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            _bmy4XY.SensorObject.ObjBmiAsic.WriteImage(this.ReadCompleteMemorymapData());

            //To take care of sensor goes into sleep mode
            if (_resetAccel)
            {                
                // Join on the current thread with a timeout blocks the UI thread for about one
                // second before the RAM image is flashed.
                System.Threading.Thread.CurrentThread.Join(1000);
                _bmy4XY.FlashRamImage();
                // Both branches reset the plotter, raise FirstTimeUpdate on both maps during a
                // re-read, write 0x04 to 0x7D and lower the flags again; they differ in the read
                // call and the wait after it, 100 ms for BMI260 and 1000 ms otherwise.
                if (_bmy4XY.CurrentSensorType == BMy42.SensorType.BMI260)
                {
                    _bmy4XY.PlotterReset();
                    _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FirstTimeUpdate = true;
                    _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.FirstTimeUpdate = true;
                    _bmy4XY.ReadImage_BMI260();
                    System.Threading.Thread.CurrentThread.Join(100);
                    _bmy4XY.SensorObject.ObjBmiAsic.Write(0x7D, 0x04);
                    System.Threading.Thread.CurrentThread.Join(100);
                    _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FirstTimeUpdate = false;
                    _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.FirstTimeUpdate = false;
                }
                else
                {
                    _bmy4XY.PlotterReset();
                    _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FirstTimeUpdate = true;
                    _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.FirstTimeUpdate = true;
                    _bmy4XY.SensorObject.ObjBmiAsic.ReadImage(0);
                    System.Threading.Thread.CurrentThread.Join(1000);
                    _bmy4XY.SensorObject.ObjBmiAsic.Write(0x7D, 0x04);
                    System.Threading.Thread.CurrentThread.Join(100);
                    _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyMMP.FirstTimeUpdate = false;
                    _bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.FirstTimeUpdate = false;
                    //capture poll value during mode change using write button
                    if (_bmy4XY.chkPullUpEnable.Checked)
                    {
                        _bmy4XY.chkPullUpEnable.Enabled = true;
                        _bmy4XY.chkPullUpEnable.Checked = false;
                    }
                }
                // Cleared so that a later Write repeats this sequence only if register 0x7E again
                // holds 0xB6 when its data is gathered.
                _resetAccel = false;
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// To resize <see cref="BinaryView"/> to default mode(before minimize).
        /// </summary>
        private void BinaryView_ResizeEnd(object sender, System.EventArgs e)
        {
            // Saved only when the user finishes a move or drag resize; BinaryView_Resize reads it
            // when the window comes back from minimized.
            frmSize = this.Size;
        }

        /// <summary>
        /// To maintain <see cref="BinaryView"/> size and state.
        /// </summary>
        private void BinaryView_Resize(object sender, System.EventArgs e)
        {
            // Remembers the minimized state so that the next return to Normal can reapply the
            // saved height.
            if (this.WindowState == FormWindowState.Minimized)
            {
                isminimized = true;
            }
            if (this.WindowState == FormWindowState.Normal)
            {
                if (isminimized && !frmSize.IsEmpty)
                {
                    // Restoring from minimized sets the height to the size saved at the last
                    // ResizeEnd plus 5. If ResizeEnd never fired, frmSize is still empty and the
                    // height is left as it is.
                    this.Height = frmSize.Height + 5;
                }
                // Cleared on every Normal resize, so ordinary resizes afterwards leave the height
                // alone.
                isminimized = false;
            }
        }

        /// <summary>
        /// To show and hide register controls based on minmax selection.
        /// </summary>
        /// <param name="minAddress">minimum Display Register address</param>
        /// <param name="maxAddress">maximum Display Register address</param>
        public void BinaryViewMinMaxConfiguration(int minAddress, int maxAddress)
        {
            // Finds every editor again, this time across the whole form, and overwrites the array
            // entries without adding any event subscriptions.
            string ctrlName;
            for (int i = 0; i <= 0x7F; i++)
            {
                ctrlName = "userControl" + i.ToString("X", CultureInfo.InvariantCulture) + "h";
                Control[] ctrl = this.Controls.Find(ctrlName, true);
                _usercontrolArray[i] = (BSTUserControlLib.MemoryMapByte)(ctrl[0]);

                // Both bounds are inclusive, so a minAddress equal to maxAddress leaves a single
                // editor visible.
                if (_usercontrolArray[i].Address >= minAddress && _usercontrolArray[i].Address <= maxAddress)
                {
                    _usercontrolArray[i].Visible = true;
                }
                else
                {
                    _usercontrolArray[i].Visible = false;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so the form and its child controls are
            // released by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnRead = new System.Windows.Forms.Button();
            this.btnWrite = new System.Windows.Forms.Button();
            this.panInnerBinaryView = new System.Windows.Forms.Panel();
            this.userControlBinaryView1 = new GenericControls.UserControlBinaryView();
            this.panReadWrite = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panInnerBinaryView.SuspendLayout();
            this.panReadWrite.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnRead
            // 
            this.btnRead.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnRead.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(59)))), ((int)(((byte)(106)))));
            this.btnRead.ForeColor = System.Drawing.Color.White;
            this.btnRead.Location = new System.Drawing.Point(302, 0);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(75, 23);
            this.btnRead.TabIndex = 1;
            this.btnRead.Text = "Read";
            this.btnRead.UseVisualStyleBackColor = false;
            this.btnRead.Click += new System.EventHandler(this.BtnRead_Click);
            // 
            // btnWrite
            // 
            this.btnWrite.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnWrite.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(59)))), ((int)(((byte)(106)))));
            this.btnWrite.ForeColor = System.Drawing.Color.White;
            this.btnWrite.Location = new System.Drawing.Point(470, 0);
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.Size = new System.Drawing.Size(75, 23);
            this.btnWrite.TabIndex = 2;
            this.btnWrite.Text = "Write";
            this.btnWrite.UseVisualStyleBackColor = false;
            this.btnWrite.Click += new System.EventHandler(this.BtnWrite_Click);
            // 
            // panInnerBinaryView
            // 
            this.panInnerBinaryView.AutoScroll = true;
            this.panInnerBinaryView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panInnerBinaryView.Controls.Add(this.userControlBinaryView1);
            this.panInnerBinaryView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panInnerBinaryView.Location = new System.Drawing.Point(0, 0);
            this.panInnerBinaryView.Name = "panInnerBinaryView";
            this.panInnerBinaryView.Size = new System.Drawing.Size(885, 621);
            this.panInnerBinaryView.TabIndex = 5;
            // 
            // userControlBinaryView1
            // 
            this.userControlBinaryView1.AutoScroll = true;
            this.userControlBinaryView1.BackColor = System.Drawing.Color.White;
            this.userControlBinaryView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userControlBinaryView1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.userControlBinaryView1.Location = new System.Drawing.Point(0, 0);
            this.userControlBinaryView1.Name = "userControlBinaryView1";
            this.userControlBinaryView1.Size = new System.Drawing.Size(883, 619);
            this.userControlBinaryView1.TabIndex = 0;
            // 
            // panReadWrite
            // 
            this.panReadWrite.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panReadWrite.Controls.Add(this.btnRead);
            this.panReadWrite.Controls.Add(this.btnWrite);
            this.panReadWrite.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panReadWrite.Location = new System.Drawing.Point(0, 621);
            this.panReadWrite.Name = "panReadWrite";
            this.panReadWrite.Size = new System.Drawing.Size(885, 26);
            this.panReadWrite.TabIndex = 6;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panInnerBinaryView);
            this.panel1.Controls.Add(this.panReadWrite);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(885, 647);
            this.panel1.TabIndex = 7;
            // 
            // BinaryView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(885, 647);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.Name = "BinaryView";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Binary View";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BinaryView_FormClosing);
            this.Resize += new System.EventHandler(this.BinaryView_Resize);
            this.ResizeEnd += new System.EventHandler(this.BinaryView_ResizeEnd);
            this.panInnerBinaryView.ResumeLayout(false);
            this.panReadWrite.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
