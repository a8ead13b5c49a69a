/*
 * Shows a window of LED indicators for a sensor's FIFO-full, FIFO-watermark and data-ready flags
 * and for eight interrupt status bits. The owning BMy42 object supplies the flag values, the
 * sensor type and name, and a map from bit names like "Bit 0" to feature labels.
 * AssignInterruptsData copies flags to LEDs only when they change, and ClearInterruptData resets
 * both the LEDs and the cached values. ModifyIntLEDNames relabels the eight bit LEDs from the map,
 * using the Tags that AddIdentification sets, so the constructor runs AddIdentification first.
 * Closing the window only hides it unless CloseForm is set. When SensorName is "BMI290", the FIFO
 * and magnetometer LEDs are never added to the layout panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BSTUserControlLib;


namespace BMy42
{
    public class Interrupts : Form
    {
        #region Declarations
        /// <summary>
        /// Owning object, read for live flag values, feature mapping, sensor type and name, and
        /// told when this window closes.
        /// </summary>
        private BMy42 _bmy4XY;
        LedControl[] control;
        #endregion

        #region Designer Controls
        public LedControl ledFiFoWm;
        public LedControl ledFifoFull;
        public LedControl ledMagDataReady;
        public LedControl ledAccelDataReady;
        public LedControl ledIntAStatus;
        public LedControl ledIntBStatus;
        public LedControl ledIntCStatus;
        public LedControl ledIntDStatus;
        public LedControl ledIntHStatus;
        public LedControl ledIntGStatus;
        public LedControl ledIntFStatus;
        public LedControl ledIntEStatus;
        private FlowLayoutPanel flowLayoutPanel1;
        public LedControl ledGyroDataReady;
        private IContainer components = null;
        #endregion

        #region Interrupt Check State Variables
        /// <summary>
        /// Last value written to each LED, so an LED is written only when its flag changes;
        /// ClearInterruptData resets these together with the LEDs.
        /// </summary>
        private bool _fifoFullStatus = false;
        private bool _fifoWMStatus = false;
        private bool _intAStatus = false;
        private bool _intBStatus = false;
        private bool _intCStatus = false;
        private bool _intDStatus = false;
        private bool _intEStatus = false;
        private bool _intFStatus = false;
        private bool _intGStatus = false;
        private bool _intHStatus = false;
        private bool _accelDRDYStatus = false;
        private bool _magDRDYStatus = false;
        private bool _gyroDRDYStatus = false; 
        #endregion

        #region Constructor / Destructor
        // ********************************************************************
        /// <summary>
        /// Constructor
        /// </summary>
        /// **************************************************************************
        public Interrupts(BMy42 bmy4XY)
        {
            // Must be assigned before InitializeComponent, because the designer code reads
            // _bmy4XY.SensorName to decide which LEDs join the panel.
            _bmy4XY = bmy4XY;

            InitializeComponent();
            // Tags must exist before ModifyIntLEDNames runs, since its default path looks labels
            // up by each LED's Tag.
            AddIdentification();
            ModifyIntLEDNames();
        }
        #endregion

        #region Public Subroutines
        /// <summary>
        /// Hides only the gyro data-ready LED; the other LEDs are untouched.
        /// </summary>
        public void HideControlsForBMA4xy()
        {
            ledGyroDataReady.Hide();
        }
        /// <summary>
        /// The attribute only sets the designer default; the auto-property starts false anyway, so
        /// closing hides the form until a caller sets this to true.
        /// </summary>
        [DefaultValue(false)]
        public bool CloseForm { get; set; }
        // ********************************************************************
        /// <summary>
        /// Tags each interrupt LED with the name of its bit
        /// </summary>
        /// ********************************************************************
        private void AddIdentification()
        {
            // The eight bit names double as keys into FeaturesAndIntMapping and, with spaces
            // removed, as parts of the LEDs' control names.
            string[] ledNames = new[] { "Bit 0", "Bit 1", "Bit 2", "Bit 3", "Bit 4", "Bit 5", "Bit 6", "Bit 7" };

            for (int ledCounter = 0; ledCounter < ledNames.Length; ledCounter++)
            {
                // "Bit 0" becomes "ledBit0Status", which is the Name the designer gives
                // ledIntAStatus, not its field name; Bit 1 through Bit 7 map to ledIntB through
                // ledIntH in the same way.
                string fieldName = "led" + ledNames[ledCounter].Replace(" ", "") + "Status";
                // The search is recursive because the LEDs sit inside flowLayoutPanel1, not
                // directly on the form. The next line indexes the first match directly, so every
                // one of the eight names must exist.
                Control[] c = Controls.Find(fieldName, true);
                c[0].Tag = ledNames[ledCounter];
            }
        }
        // ********************************************************************
        private void Interrupts_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The menu check state is cleared on every close attempt, whether or not the form is
            // then really closed.
            _bmy4XY.InterruptsMenuItemcheckState = false;
            if (!CloseForm)
            {
                // Cancelling and hiding keeps the form instance and its LED state for reuse when
                // it is shown again.
                e.Cancel = true;
                Hide();
            }
        }
        // ********************************************************************
        /// <summary>
        /// Micro controller Interrupts Visibility
        /// </summary>
        /// ********************************************************************
        public void MicroControllerInterruptsVisibility(bool enable)
        {
            // Only a false argument has any effect; passing true does not make the LEDs visible
            // again.
            if (enable == false)
            {
                ledIntAStatus.Visible = enable;
                ledIntBStatus.Visible = enable;
                ledIntCStatus.Visible = enable;
                ledIntDStatus.Visible = enable;
                ledIntEStatus.Visible = enable;
                ledIntFStatus.Visible = enable;
                ledIntGStatus.Visible = enable;
                ledIntHStatus.Visible = enable;
                // Shrinks the window to fit the remaining top row once the eight bit LEDs are
                // hidden.
                Size = new Size(283, 115);
            }
        }
        /// <summary>
        /// Sets Enabled, not Visible, on the eight bit LEDs, so they stay on screen in whatever
        /// state LedControl shows when disabled.
        /// </summary>
        public void EnableInterruptsForMinimalImage(bool enable)
        {
            ledIntAStatus.Enabled = enable;
            ledIntBStatus.Enabled = enable;
            ledIntCStatus.Enabled = enable;
            ledIntDStatus.Enabled = enable;
            ledIntEStatus.Enabled = enable;
            ledIntFStatus.Enabled = enable;
            ledIntGStatus.Enabled = enable;
            ledIntHStatus.Enabled = enable;
        }

        /// <summary>
        /// Updates the status of the interrupts
        /// </summary>
        public void AssignInterruptsData()
        {
            // Each block compares the converted live flag with its cached value, writes the LED
            // only on a difference, and then stores the new value in the cache.
            if (_fifoFullStatus != Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.FifoFull))
            {
                ledFifoFull.LedState = Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.FifoFull);
                _fifoFullStatus = Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.FifoFull);
            }

            if (_fifoWMStatus != Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.FifoWM))
            {
                ledFiFoWm.LedState = Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.FifoWM);
                _fifoWMStatus = Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.FifoWM);
            }

            // The interrupt LEDs are also null-checked before being written.
            if ((_intAStatus != Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.InterruptStatusA))
                && (ledIntAStatus != null))
            {
                ledIntAStatus.LedState = Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.InterruptStatusA);
                _intAStatus = Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.InterruptStatusA);
            }

            if ((_intBStatus != Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.InterruptStatusB))
                && (ledIntBStatus != null))
            {
                ledIntBStatus.LedState = Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.InterruptStatusB);
                _intBStatus = Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.InterruptStatusB);
            }

            if (((_intCStatus != Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.InterruptStatusC))) && (ledIntCStatus != null))
            {
                ledIntCStatus.LedState = Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.InterruptStatusC);
                _intCStatus = Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.InterruptStatusC);
            }

            if ((_intDStatus != Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.InterruptStatusD))
                && (ledIntDStatus != null))
            {
                ledIntDStatus.LedState = Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.InterruptStatusD);
                _intDStatus = Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.InterruptStatusD);
            }

            if ((_intEStatus != Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.InterruptStatusE))
                && (ledIntEStatus != null))
            {
                ledIntEStatus.LedState = Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.InterruptStatusE);
                _intEStatus = Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.InterruptStatusE);
            }

            if ((_intFStatus != Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.InterruptStatusF))
                && (ledIntFStatus != null))
            {
                ledIntFStatus.LedState = Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.InterruptStatusF);
                _intFStatus = Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.InterruptStatusF);
            }

            if ((_intGStatus != Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.InterruptStatusG))
                && (ledIntGStatus != null))
            {
                ledIntGStatus.LedState = Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.InterruptStatusG);
                _intGStatus = Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.InterruptStatusG);
            }

            if ((_intHStatus != Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.InterruptStatusH))
                && (ledIntHStatus != null))
            {
                ledIntHStatus.LedState = Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.InterruptStatusH);
                _intHStatus = Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.InterruptStatusH);
            }

            // The gyro LED is updated only when the sensor type is BMI260; for other types it
            // keeps its last state.
            if ((_bmy4XY.CurrentSensorType == BMy42.SensorType.BMI260) && (_gyroDRDYStatus != Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.GyroDRDY)))
            {
                ledGyroDataReady.LedState = Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.GyroDRDY);
                _gyroDRDYStatus = Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.GyroDRDY);
            }

            if (_magDRDYStatus != Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.MagDRDY))
            {
                ledMagDataReady.LedState = Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.MagDRDY);
                _magDRDYStatus = Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.MagDRDY);
            }

            if (_accelDRDYStatus != Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.AccelDRDY))
            {
                ledAccelDataReady.LedState = Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.AccelDRDY);
                _accelDRDYStatus = Convert.ToBoolean(_bmy4XY.SensorObject.ObjBmiAsic.StreamingAsic.AccelDRDY);
            }
        }

        /// <summary>
        /// Clear the interrupts
        /// </summary>
        public void ClearInterruptData()
        {
            // Every LED is switched off and every cache field reset, so the next
            // AssignInterruptsData call writes any flag that reads true.
            ledMagDataReady.LedState = false;

            if (ledIntDStatus != null)
            {
                ledIntDStatus.LedState = false;
            }

            if (ledIntCStatus != null)
            {
                ledIntCStatus.LedState = false;
            }

            if (ledIntBStatus != null)
            {
                ledIntBStatus.LedState = false;
            }

            if (ledIntAStatus != null)
            {
                ledIntAStatus.LedState = false;
            }

            if (ledIntEStatus != null)
            {
                ledIntEStatus.LedState = false;
            }

            if (ledIntFStatus != null)
            {
                ledIntFStatus.LedState = false;
            }

            if (ledIntGStatus != null)
            {
                ledIntGStatus.LedState = false;
            }

            if (ledIntHStatus != null)
            {
                ledIntHStatus.LedState = false;
            }

            ledFiFoWm.LedState = false;
            ledFifoFull.LedState = false;
            ledAccelDataReady.LedState = false;
            ledGyroDataReady.LedState = false;

            _fifoFullStatus = false;
            _fifoWMStatus = false;
            _intAStatus = false;
            _intBStatus = false;
            _intCStatus = false;
            _intDStatus = false;
            _intEStatus = false;
            _intFStatus = false;
            _intGStatus = false;
            _intHStatus = false;
            _magDRDYStatus = false;
            _accelDRDYStatus = false;
            _gyroDRDYStatus = false;
        }

        // ********************************************************************
        /// <summary>
        /// Modify Interrupt LED names
        /// </summary>
        /// ********************************************************************
        public void ModifyIntLEDNames(bool firmwareUpdateUsingMenu = false)
        {
            string[] ledNames = new[] { "Bit 0", "Bit 1", "Bit 2", "Bit 3", "Bit 4", "Bit 5", "Bit 6", "Bit 7" };
            // One-element holder for the LED being processed, shared with SetLedTextFromTagMapping
            // through the field.
            control = new LedControl[1];

            try
            {
                for (int ledCounter = 0; ledCounter < ledNames.Length; ledCounter++)
                {
                    string fieldName = "led" + ledNames[ledCounter].Replace(" ", "") + "Status";
                    Control[] c = Controls.Find(fieldName, true);

                    // A name with no matching control is skipped here, unlike in
                    // AddIdentification.
                    if (c == null || c.Length == 0)
                        continue;

                    control[0] = (LedControl)c[0];

                    if (firmwareUpdateUsingMenu)
                    {
                        if (_bmy4XY.FeaturesAndIntMapping.ContainsKey(ledNames[ledCounter]))
                        {
                            // Example: a mapping value "Tap/Step" splits into 2 parts and is shown
                            // as "Tap / Step"; a value with no '/' is shown as it is.
                            int countOfFeatures = _bmy4XY.FeaturesAndIntMapping[ledNames[ledCounter]].Split('/').Length;
                            System.Text.StringBuilder featureConcat = new System.Text.StringBuilder();
                            string[] featuresSplit = _bmy4XY.FeaturesAndIntMapping[ledNames[ledCounter]].Split('/');
                            if (countOfFeatures > 1)
                            {
                                for (int i = 0; i < countOfFeatures; i++)
                                {
                                    if (i == countOfFeatures - 1)
                                    {
                                        featureConcat.Append(featuresSplit[i]);
                                    }
                                    else
                                    {
                                        featureConcat.Append(featuresSplit[i] + " / ");
                                    }
                                }
                                control[0].LedText = featureConcat.ToString();
                            }
                            else
                            {
                                control[0].LedText = _bmy4XY.FeaturesAndIntMapping[ledNames[ledCounter]];
                            }
                            // A mapped LED is made visible again here, so one hidden earlier for
                            // lacking a mapping reappears once a mapping exists.
                            control[0].Visible = true;
                        }
                        else
                        {
                            // Example: for "Bit 3" the other branch shows "Unused BIT_3", since
                            // ToUpper gives "BIT 3" and the space becomes an underscore.
                            if (_bmy4XY.CurrentSensorType == BMy42.SensorType.BMA4xy)
                                control[0].Visible = false;
                            else
                                control[0].LedText = "Unused " + ledNames[ledCounter].ToUpper().Replace(' ', '_');
                        }
                    }
                    else
                    {
                        // The Tag is "Bit n", set by AddIdentification; a missing Tag would make
                        // this lookup throw and end the loop.
                        if (_bmy4XY.FeaturesAndIntMapping.ContainsKey((string)control[0].Tag))
                        {
                            // The helper reads the LED from control[0], so control[0] must already
                            // hold this iteration's LED.
                            SetLedTextFromTagMapping();
                        }
                        else
                        {
                            if (_bmy4XY.CurrentSensorType == BMy42.SensorType.BMA4xy)
                                control[0].Visible = false;
                            else
                                control[0].LedText = "Unused " + ledNames[ledCounter].ToUpper().Replace(' ', '_');
                        }
                    }

                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Same joining as the firmware-update branch above, but keyed by the Tag of control[0];
        /// the caller's ContainsKey check makes the lookup succeed.
        /// </summary>
        private void SetLedTextFromTagMapping()
        {
            int countOfFeatures = _bmy4XY.FeaturesAndIntMapping[(string)control[0].Tag].Split('/').Length;
            System.Text.StringBuilder featureConcat = new System.Text.StringBuilder();
            string[] featuresSplit = _bmy4XY.FeaturesAndIntMapping[(string)control[0].Tag].Split('/');
            if (countOfFeatures > 1)
            {
                for (int i = 0; i < countOfFeatures; i++)
                {
                    if (i == countOfFeatures - 1)
                    {
                        featureConcat.Append(featuresSplit[i]);
                    }
                    else
                    {
                        featureConcat.Append(featuresSplit[i] + " / ");
                    }
                }
                control[0].LedText = featureConcat.ToString();
            }
            else
            {
                control[0].LedText = _bmy4XY.FeaturesAndIntMapping[(string)control[0].Tag];
            }
        } 
        #endregion

        #region Private Subroutines
        // ********************************************************************
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        ///   true if managed resources should be disposed; otherwise, false.
        /// </param>
        // ********************************************************************
        protected override void Dispose(bool disposing)
        {
            // Only the designer components container is disposed here; base.Dispose releases the
            // form and its child controls.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Forms Designer generated code
        // ********************************************************************
        /// <summary>
        ///   Required method for Designer support - do not modify
        ///   the contents of this method with the code editor.
        /// </summary>
        // ********************************************************************
        private void InitializeComponent()
        {
            this.ledFiFoWm = new BSTUserControlLib.LedControl();
            this.ledFifoFull = new BSTUserControlLib.LedControl();
            this.ledMagDataReady = new BSTUserControlLib.LedControl();
            this.ledAccelDataReady = new BSTUserControlLib.LedControl();
            this.ledIntAStatus = new BSTUserControlLib.LedControl();
            this.ledIntBStatus = new BSTUserControlLib.LedControl();
            this.ledIntCStatus = new BSTUserControlLib.LedControl();
            this.ledIntDStatus = new BSTUserControlLib.LedControl();
            this.ledIntHStatus = new BSTUserControlLib.LedControl();
            this.ledIntGStatus = new BSTUserControlLib.LedControl();
            this.ledIntFStatus = new BSTUserControlLib.LedControl();
            this.ledIntEStatus = new BSTUserControlLib.LedControl();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.ledGyroDataReady = new BSTUserControlLib.LedControl();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ledFiFoWm
            // 
            this.ledFiFoWm.AutoSize = true;
            this.ledFiFoWm.BackColor = System.Drawing.Color.Transparent;
            this.ledFiFoWm.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ledFiFoWm.LedState = false;
            this.ledFiFoWm.LedText = "FIFO Watermark";
            this.ledFiFoWm.Location = new System.Drawing.Point(90, 3);
            this.ledFiFoWm.Name = "ledFiFoWm";
            this.ledFiFoWm.Size = new System.Drawing.Size(121, 20);
            this.ledFiFoWm.TabIndex = 105;
            // 
            // ledFifoFull
            // 
            this.ledFifoFull.AutoSize = true;
            this.ledFifoFull.BackColor = System.Drawing.Color.Transparent;
            this.ledFifoFull.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ledFifoFull.LedState = false;
            this.ledFifoFull.LedText = "FIFO Full";
            this.ledFifoFull.Location = new System.Drawing.Point(3, 3);
            this.ledFifoFull.Name = "ledFifoFull";
            this.ledFifoFull.Size = new System.Drawing.Size(81, 20);
            this.ledFifoFull.TabIndex = 104;
            // 
            // ledMagDataReady
            // 
            this.ledMagDataReady.AutoSize = true;
            this.ledMagDataReady.BackColor = System.Drawing.Color.Transparent;
            this.ledMagDataReady.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ledMagDataReady.LedState = false;
            this.ledMagDataReady.LedText = "Mag Data Ready";
            this.ledMagDataReady.Location = new System.Drawing.Point(351, 3);
            this.ledMagDataReady.Name = "ledMagDataReady";
            this.ledMagDataReady.Size = new System.Drawing.Size(122, 20);
            this.ledMagDataReady.TabIndex = 128;
            // 
            // ledAccelDataReady
            // 
            this.ledAccelDataReady.AutoSize = true;
            this.ledAccelDataReady.BackColor = System.Drawing.Color.Transparent;
            this.ledAccelDataReady.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ledAccelDataReady.LedState = false;
            this.ledAccelDataReady.LedText = "Accel Data Ready";
            this.ledAccelDataReady.Location = new System.Drawing.Point(217, 3);
            this.ledAccelDataReady.Name = "ledAccelDataReady";
            this.ledAccelDataReady.Size = new System.Drawing.Size(128, 20);
            this.ledAccelDataReady.TabIndex = 127;
            // 
            // ledIntAStatus
            // 
            this.ledIntAStatus.AutoSize = true;
            this.ledIntAStatus.BackColor = System.Drawing.Color.Transparent;
            this.ledIntAStatus.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ledIntAStatus.LedState = false;
            this.ledIntAStatus.LedText = "Int A";
            this.ledIntAStatus.Location = new System.Drawing.Point(3, 29);
            this.ledIntAStatus.Name = "ledBit0Status";
            this.ledIntAStatus.Size = new System.Drawing.Size(54, 20);
            this.ledIntAStatus.TabIndex = 129;
            // 
            // ledIntBStatus
            // 
            this.ledIntBStatus.AutoSize = true;
            this.ledIntBStatus.BackColor = System.Drawing.Color.Transparent;
            this.ledIntBStatus.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ledIntBStatus.LedState = false;
            this.ledIntBStatus.LedText = "Bit 1";
            this.ledIntBStatus.Location = new System.Drawing.Point(63, 29);
            this.ledIntBStatus.Name = "ledBit1Status";
            this.ledIntBStatus.Size = new System.Drawing.Size(56, 20);
            this.ledIntBStatus.TabIndex = 130;
            // 
            // ledIntCStatus
            // 
            this.ledIntCStatus.AutoSize = true;
            this.ledIntCStatus.BackColor = System.Drawing.Color.Transparent;
            this.ledIntCStatus.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ledIntCStatus.LedState = false;
            this.ledIntCStatus.LedText = "Bit 2";
            this.ledIntCStatus.Location = new System.Drawing.Point(125, 29);
            this.ledIntCStatus.Name = "ledBit2Status";
            this.ledIntCStatus.Size = new System.Drawing.Size(57, 20);
            this.ledIntCStatus.TabIndex = 131;
            // 
            // ledIntDStatus
            // 
            this.ledIntDStatus.AutoSize = true;
            this.ledIntDStatus.BackColor = System.Drawing.Color.Transparent;
            this.ledIntDStatus.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ledIntDStatus.LedState = false;
            this.ledIntDStatus.LedText = "Bit 3";
            this.ledIntDStatus.Location = new System.Drawing.Point(188, 29);
            this.ledIntDStatus.Name = "ledBit3Status";
            this.ledIntDStatus.Size = new System.Drawing.Size(57, 20);
            this.ledIntDStatus.TabIndex = 132;
            // 
            // ledIntHStatus
            // 
            this.ledIntHStatus.AutoSize = true;
            this.ledIntHStatus.BackColor = System.Drawing.Color.Transparent;
            this.ledIntHStatus.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ledIntHStatus.LedState = false;
            this.ledIntHStatus.LedText = "Bit 7";
            this.ledIntHStatus.Location = new System.Drawing.Point(437, 29);
            this.ledIntHStatus.Name = "ledBit7Status";
            this.ledIntHStatus.Size = new System.Drawing.Size(57, 20);
            this.ledIntHStatus.TabIndex = 136;
            // 
            // ledIntGStatus
            // 
            this.ledIntGStatus.AutoSize = true;
            this.ledIntGStatus.BackColor = System.Drawing.Color.Transparent;
            this.ledIntGStatus.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ledIntGStatus.LedState = false;
            this.ledIntGStatus.LedText = "Bit 6";
            this.ledIntGStatus.Location = new System.Drawing.Point(374, 29);
            this.ledIntGStatus.Name = "ledBit6Status";
            this.ledIntGStatus.Size = new System.Drawing.Size(57, 20);
            this.ledIntGStatus.TabIndex = 135;
            // 
            // ledIntFStatus
            // 
            this.ledIntFStatus.AutoSize = true;
            this.ledIntFStatus.BackColor = System.Drawing.Color.Transparent;
            this.ledIntFStatus.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ledIntFStatus.LedState = false;
            this.ledIntFStatus.LedText = "Bit 5";
            this.ledIntFStatus.Location = new System.Drawing.Point(313, 29);
            this.ledIntFStatus.Name = "ledBit5Status";
            this.ledIntFStatus.Size = new System.Drawing.Size(55, 20);
            this.ledIntFStatus.TabIndex = 134;
            // 
            // ledIntEStatus
            // 
            this.ledIntEStatus.AutoSize = true;
            this.ledIntEStatus.BackColor = System.Drawing.Color.Transparent;
            this.ledIntEStatus.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ledIntEStatus.LedState = false;
            this.ledIntEStatus.LedText = "Bit 4";
            this.ledIntEStatus.Location = new System.Drawing.Point(251, 29);
            this.ledIntEStatus.Name = "ledBit4Status";
            this.ledIntEStatus.Size = new System.Drawing.Size(56, 20);
            this.ledIntEStatus.TabIndex = 133;
            // 
            // flowLayoutPanel1
            // 
            if (_bmy4XY.SensorName != "BMI290")
            {
                this.flowLayoutPanel1.Controls.Add(this.ledFifoFull);
                this.flowLayoutPanel1.Controls.Add(this.ledFiFoWm);
                this.flowLayoutPanel1.Controls.Add(this.ledMagDataReady);
            }
            this.flowLayoutPanel1.Controls.Add(this.ledAccelDataReady);
            this.flowLayoutPanel1.Controls.Add(this.ledGyroDataReady);
            this.flowLayoutPanel1.Controls.Add(this.ledIntAStatus);
            this.flowLayoutPanel1.Controls.Add(this.ledIntBStatus);
            this.flowLayoutPanel1.Controls.Add(this.ledIntCStatus);
            this.flowLayoutPanel1.Controls.Add(this.ledIntDStatus);
            this.flowLayoutPanel1.Controls.Add(this.ledIntEStatus);
            this.flowLayoutPanel1.Controls.Add(this.ledIntFStatus);
            this.flowLayoutPanel1.Controls.Add(this.ledIntGStatus);
            this.flowLayoutPanel1.Controls.Add(this.ledIntHStatus);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(4, 7);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(606, 100);
            this.flowLayoutPanel1.TabIndex = 137;
            // 
            // ledGyroDataReady
            // 
            this.ledGyroDataReady.AutoSize = true;
            this.ledGyroDataReady.BackColor = System.Drawing.Color.Transparent;
            this.ledGyroDataReady.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ledGyroDataReady.LedState = false;
            this.ledGyroDataReady.LedText = "Gyro Data Ready";
            this.ledGyroDataReady.Location = new System.Drawing.Point(479, 3);
            this.ledGyroDataReady.Name = "ledGyroDataReady";
            this.ledGyroDataReady.Size = new System.Drawing.Size(124, 20);
            this.ledGyroDataReady.TabIndex = 138;
            // 
            // Interrupts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(613, 114);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Interrupts";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Interrupts";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Interrupts_FormClosing);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
