/*
 * Runs a fixed register write sequence on the sensor reached through the BMy42 object, then
 * reports the result as an NVM write outcome. One click runs every step synchronously on the UI
 * thread. A selector value is written, a 16-byte block is read, one bit is set in it and the block
 * is written back, then bit 1 is set in another register, a command byte is written and a status
 * register is polled for bit 4. Each read resets ResetEvent, calls ReadBytes and waits up to 2000
 * ms before DmrContent, NVMProgEn or CmdRdy is used as the reply. Closing only hides the form
 * unless CloseForm is true.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace BMy42
{
    public class NVMProgramming : Form
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="objBMY42"></param>
        public NVMProgramming(BMy42 objBMY42)
        {
            InitializeComponent();
            // Every register access and the menu check state go through this reference.
            _objBMy42 = objBMY42;
            // Starts unsignaled, and the click handler also resets it before each read.
            ResetEvent = new ManualResetEvent(false);
        }

        #endregion Constructor

        #region Variables
        private BMy42 _objBMy42;
        private System.Windows.Forms.Panel panNVMProgramming;
        private System.Windows.Forms.Button btnStartNVMProgramming;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Label lblNVMProgramming;
        private System.Windows.Forms.Label lblResult;
        private System.ComponentModel.IContainer components = null;
        #endregion Variables

        #region Properties

        /// <summary>
        /// After each ReadBytes the handler blocks on this event for up to 2000 ms before it uses
        /// the reply property.
        /// </summary>
        public ManualResetEvent ResetEvent
        {
            get;
            set;
        }

        public byte InitCtrl
        {
            get;
            set;
        } = 0;

        /// <summary>
        /// Must be non-null with exactly 16 bytes for the modify-and-write-back step to run;
        /// otherwise that step is skipped.
        /// </summary>
        public byte[] DmrContent
        {
            get;
            set;
        } = null;

        public byte NVMProgEn
        {
            get;
            set;
        } = 0;

        /// <summary>
        /// Only bit 4 (mask 0x10) of this value is examined.
        /// </summary>
        public byte CmdRdy
        {
            get;
            set;
        } = 0;

        /// <summary>
        /// The attribute only affects designer metadata; the bool already starts false, so closing
        /// hides the form until this is set to true.
        /// </summary>
        [DefaultValue(false)]
        public bool CloseForm
        {
            get;
            set;
        }

        #endregion Properties

        #region Events

        /// <summary>
        /// Enables or disables the "Start" button based on the value of "enable"
        /// </summary>
        /// <param name="enable"></param>
        public void ButtonsState(bool enable)
        {
            // These colors match the button's initial designer colors, so enabling restores its
            // first look.
            if (enable)
            {
                //enabling button
                btnStartNVMProgramming.Enabled = true;
                btnStartNVMProgramming.BackColor = Color.FromArgb(0, 59, 106);
                btnStartNVMProgramming.ForeColor = Color.White;
            }
            else
            {
                //disabling button
                btnStartNVMProgramming.Enabled = false;
                btnStartNVMProgramming.BackColor = SystemColors.ControlDark;
                btnStartNVMProgramming.ForeColor = Color.White;
            }
        }


        /// <summary>
        /// Event called in form closing event to perfrom operations before form is destroyed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NVMProgramming_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cleared whether the form ends up hidden or really closed.
            _objBMy42.NVMProgramMenuItemCheckState = false;
            lblResult.Text = string.Empty;
            if (!this.CloseForm)
            {
                // Cancelling and hiding keeps this instance, with its properties and label texts,
                // for the next time it is shown.
                e.Cancel = true;
                this.Hide();
            }
        }

        /// <summary>
        /// Event handler function called at the time of form load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NVMProgramming_Load(object sender, EventArgs e)
        {
            // Load runs only before the first display, so a hidden form shown again keeps the text
            // and size set by the last click.
            lblMessage.Text = "Before preparing for NVM programming, configure the " +
                              "\r\nvalues of NVM backed registers. Please refer the " +
                              "\r\ndatasheet, for information on NVM backed registers.";
            this.Size = new Size(324, 230);
        }

        /// <summary>
        /// Event handler fucntion called on click of "Start NVM Programming" button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnStartNVMProgramming_Click(object sender, EventArgs e)
        {
            // Set before any read so the replies are handled as part of this sequence.
            _objBMy42.ReadType = BMy42.ReadRequestType.NVMProgram;
            lblResult.Text = string.Empty;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // Prior to NVM programming, disable advance power save
                _objBMy42.SensorObject.ObjBmiAsic._bmy4xyMMP.AdvancePowerSave = false;
                // Joining the current thread with a timeout blocks for the whole timeout, so the
                // form does not repaint during these pauses.
                Thread.CurrentThread.Join(100);

                // Writes 0x04 when either context flag is set, else 0x01; the same choice is
                // repeated before the write-back.
                if (_objBMy42.BMI270ContextImage || _objBMy42.HearableContext)
                {
                    ((BSTAsics.Asic)_objBMy42.SensorObject.ObjBmiAsic).Write((byte)0x2F, (byte)0x04);
                }
                else
                {
                    ((BSTAsics.Asic)_objBMy42.SensorObject.ObjBmiAsic).Write((byte)0x2F, (byte)0x01);
                }

                // Cleared so that the length check below sees only a reply to this read.
                DmrContent = null;
                ResetEvent.Reset();
                ((BSTAsics.BmiAsic)_objBMy42.SensorObject.ObjBmiAsic).ReadBytes((byte)0x30, (byte)16, (byte)0, (byte)1);
                // WaitOne's result is not checked, so after 2000 ms the code goes on with whatever
                // this read left in DmrContent (null if no answer came). The same holds for every
                // ReadBytes/WaitOne pair below.
                ResetEvent.WaitOne(2000);

                if (DmrContent != null && DmrContent.Length == 16)
                {
                    // The value at index 0x00 decides which byte is changed. If it is not 0x26,
                    // byte 10 gets 0x01 in either context, else byte 5 gets 0x04, so 0x10 becomes
                    // 0x14. If it is 0x26, byte 9 gets 0x04.
                    if (!(_objBMy42.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0x00] == 0x26))
                    {
                        if (_objBMy42.BMI270ContextImage || _objBMy42.HearableContext)
                        {
                            DmrContent[10] = (byte)(DmrContent[10] | (byte)0x01);
                        }
                        else
                        {
                            DmrContent[5] = (byte)(DmrContent[5] | (byte)0x04);
                        }
                    }
                    else
                    {
                        DmrContent[9] = (byte)(DmrContent[9] | (byte)0x04);
                    }


                    if (_objBMy42.BMI270ContextImage || _objBMy42.HearableContext)
                    {
                        ((BSTAsics.Asic)_objBMy42.SensorObject.ObjBmiAsic).Write((byte)0x2F, (byte)0x04);
                    }
                    else
                    {
                        ((BSTAsics.Asic)_objBMy42.SensorObject.ObjBmiAsic).Write((byte)0x2F, (byte)0x01);
                    }

                    ((BSTAsics.Asic)_objBMy42.SensorObject.ObjBmiAsic).WriteBytes((byte)0x30, DmrContent, (byte)1, (byte)0);
                    // Pauses 500 ms after the 16-byte write before the next read.
                    Thread.CurrentThread.Join(500);
                }

                // NVMProgEn is not cleared first, so without a reply the OR below uses its
                // previous value; 0x00 becomes 0x02 and 0x05 becomes 0x07.
                ResetEvent.Reset();
                ((BSTAsics.BmiAsic)_objBMy42.SensorObject.ObjBmiAsic).ReadBytes((byte)0x6A, (byte)1, (byte)0, (byte)1);
                ResetEvent.WaitOne(2000);

                //--Set bit 1 of the NVM program enable register.
                NVMProgEn |= (1 << 1);

                ((BSTAsics.Asic)_objBMy42.SensorObject.ObjBmiAsic).Write((byte)0x6A, NVMProgEn);
                // 200 ms pause between the enable write and the command write.
                Thread.CurrentThread.Join(200);

                ((BSTAsics.Asic)_objBMy42.SensorObject.ObjBmiAsic).Write((byte)0x7E, (byte)0xA0);

                //-- Give thread wait for NVM PE, if not we can't able to get the result.
                Thread.CurrentThread.Join(1000);

                // Cleared so that a missing reply reads as bit 4 clear rather than an earlier
                // result.
                CmdRdy = 0;

                ResetEvent.Reset();
                ((BSTAsics.BmiAsic)_objBMy42.SensorObject.ObjBmiAsic).ReadBytes((byte)0x03, (byte)1, (byte)0, (byte)1);
                ResetEvent.WaitOne(2000);

                // Tests bit 4: 0x10 or 0x1F give 1 (success); 0x0F gives 0.
                if (((CmdRdy & 0x10) >> 4) == 1)
                {
                    lblResult.Text = "NVM write completed.";
                    lblMessage.Text = "    Please reset the sensor before using it.\n";
                    this.Size = new Size(324, 191);
                }
                else
                {
                    //Wait for 10 reads prior to flagging the error.
                    for (int i = 0; i <= 9; i++)
                    {
                        // The loop has no break, so all ten reads run, each waiting up to 2000 ms.
                        // The failure text is set only when the tenth read leaves bit 4 clear, and
                        // in that case it replaces a success shown by an earlier read.
                        ResetEvent.Reset();
                        ((BSTAsics.BmiAsic)_objBMy42.SensorObject.ObjBmiAsic).ReadBytes((byte)0x03, (byte)1, (byte)0, (byte)1);
                        ResetEvent.WaitOne(2000);

                        if (((CmdRdy & 0x10) >> 4) == 1)
                        {
                            lblResult.Text = "NVM write completed.";
                            lblMessage.Text = "    Please reset the sensor before using it.\n";
                            this.Size = new Size(324, 191);
                        }
                        else
                        {
                            if (i == 9 && (((CmdRdy & 0x10) >> 4) == 0))
                            {
                                lblResult.Text = "NVM write is not successful.";
                                lblMessage.Text = "    Please reset the sensor before using it.\n";
                                this.Size = new Size(324, 191);
                            }
                        }
                    }
                }
                // The catch block also restores the cursor, so it is reset on both paths.
                this.Cursor = Cursors.Default;
            }
            catch (Exception exception)
            {
                string sLog = "Exception while NVM programming procedure.\n";
                // Only the exception message is logged, at error level, and then the same failure
                // texts as the polling path are shown.
                BSTUtil.BSTTraceLog.WriteLineIf(BSTUtil.BSTTraceLog.Sm_TraceLevelSwitch.TraceError, (sLog + exception.Message.ToString() + "\n"));
                lblResult.Text = "NVM write is not successful.";
                lblMessage.Text = "    Please reset the sensor before using it.\n";
                this.Size = new Size(324, 191);
                this.Cursor = Cursors.Default;
            }
        }
        #endregion Events

        #region Clean up any resources being used.
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only components is freed here; controls added to the form are disposed by the base
            // call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NVMProgramming));
            this.panNVMProgramming = new System.Windows.Forms.Panel();
            this.lblResult = new System.Windows.Forms.Label();
            this.lblNVMProgramming = new System.Windows.Forms.Label();
            this.btnStartNVMProgramming = new System.Windows.Forms.Button();
            this.lblMessage = new System.Windows.Forms.Label();
            this.panNVMProgramming.SuspendLayout();
            this.SuspendLayout();
            // 
            // panNVMProgramming
            // 
            this.panNVMProgramming.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.panNVMProgramming.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panNVMProgramming.Controls.Add(this.lblResult);
            this.panNVMProgramming.Controls.Add(this.lblNVMProgramming);
            this.panNVMProgramming.Controls.Add(this.btnStartNVMProgramming);
            this.panNVMProgramming.Location = new System.Drawing.Point(18, 26);
            this.panNVMProgramming.Name = "panNVMProgramming";
            this.panNVMProgramming.Size = new System.Drawing.Size(285, 100);
            this.panNVMProgramming.TabIndex = 0;
            // 
            // lblResult
            // 
            this.lblResult.AutoSize = true;
            this.lblResult.Location = new System.Drawing.Point(122, 15);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(0, 15);
            this.lblResult.TabIndex = 17;
            // 
            // lblNVMProgramming
            // 
            this.lblNVMProgramming.AutoSize = true;
            this.lblNVMProgramming.Location = new System.Drawing.Point(4, 15);
            this.lblNVMProgramming.Name = "lblNVMProgramming";
            this.lblNVMProgramming.Size = new System.Drawing.Size(117, 15);
            this.lblNVMProgramming.TabIndex = 16;
            this.lblNVMProgramming.Text = "NVM Programming: ";
            // 
            // btnStartNVMProgramming
            // 
            this.btnStartNVMProgramming.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(59)))), ((int)(((byte)(106)))));
            this.btnStartNVMProgramming.ForeColor = System.Drawing.Color.White;
            this.btnStartNVMProgramming.Location = new System.Drawing.Point(4, 61);
            this.btnStartNVMProgramming.Name = "btnStartNVMProgramming";
            this.btnStartNVMProgramming.Size = new System.Drawing.Size(91, 25);
            this.btnStartNVMProgramming.TabIndex = 15;
            this.btnStartNVMProgramming.Text = "Start";
            this.btnStartNVMProgramming.UseVisualStyleBackColor = false;
            this.btnStartNVMProgramming.Click += new System.EventHandler(this.BtnStartNVMProgramming_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(14, 148);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(302, 45);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.Text = "Before preparing for NVM programming, configure the " +
                              "\r\nvalues of NVM backed registers. Please refer the " +
                              "\r\ndatasheet, for information on NVM backed registers.";
            // 
            // NVMProgramming
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(324, 212);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.panNVMProgramming);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "NVMProgramming";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "NVM Programming";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NVMProgramming_FormClosing);
            this.Load += new System.EventHandler(this.NVMProgramming_Load);
            this.panNVMProgramming.ResumeLayout(false);
            this.panNVMProgramming.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Windows Form Designer generated code
    }
}
