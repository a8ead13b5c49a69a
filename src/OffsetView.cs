/*
 * Edits accelerometer and gyroscope offset settings held in the sensor object's shadow memory map,
 * and moves them to and from the device. Each control is two-way bound to a property of that map,
 * so edits reach the map at once. Write copies the bytes at offset 112 (and 105 outside BMA4xy)
 * from the map to the device, while Read issues reads for the same registers. Gyro controls are
 * bound only for BMI260, and HideControlsForBMA4xy compacts the layout for an accelerometer-only
 * sensor. Closing only hides the form unless CloseForm is set.
 */
using BSTAsics;
using BSTProtocol;
using BSTUserControlLib;
using Syncfusion.Windows.Forms.Tools;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static BMy42.BMy42;

namespace BMy42
{
    public class OffsetView : Form
    {
        /// <summary>
        /// InitializeComponent must run before DataBinding, because the bindings are added to
        /// controls it creates and those fields are null until then.
        /// </summary>
        public OffsetView(BMy42 bmy4XY)
        {
            this._bmy4XY = bmy4XY;
            this.InitializeComponent();
            this.DataBinding();
        }

        /// <summary>
        /// Owner that supplies the sensor type and variant, the sensor object with its shadow map
        /// and register I/O, and the menu check flag reset on close.
        /// </summary>
        private BMy42 _bmy4XY;
        private GradientPanel panOffsetCompensation;
        private GradientLabel lblOffsetEnable;
        private CheckBox chkAccelOffsetEnable;
        private GradientPanel panAccelOffsetCompensation;
        private GradientLabel lblAccelOffsetCompensation;
        private TableLayoutPanel tlbAccelOffsetCompensation;
        private GradientLabel lblAccelOffsetZ;
        private GradientLabel lblAccelOffsetY;
        private GradientLabel lblAccelOffsetX;
        private CustomNumUpdown numAccelOffsetZ;
        private CustomNumUpdown numAccelOffsetY;
        private CustomNumUpdown numAccelOffsetX;
        private Button btnRead;
        private Button btnWrite;
        private CheckBox chkGyroOffsetEnable;
        private GradientPanel panGyroOffsetCompensation;
        private GradientLabel lblGyroOffsetCompensation;
        private TableLayoutPanel tlbGyroOffsetCompensation;
        private GradientLabel lblGyroOffsetZ;
        private CustomNumUpdown numGyroOffsetZ;
        private GradientLabel lblGyroOffsetY;
        private CustomNumUpdown numGyroOffsetY;
        private CustomNumUpdown numGyroOffsetX;
        private GradientLabel lblGyroOffsetX;
        private GradientPanel panFastOffset;
        private CheckBox chkGyroFastOffset;
        private GradientLabel lblFastOffsetEnable;

        /// <summary>
        /// OnPropertyChanged pushes each edit into the shadow map immediately rather than on
        /// validation. Binding the same control property twice raises an exception, so call
        /// ClearDataBinding before calling this again.
        /// </summary>
        public void DataBinding()
        {
            this.chkAccelOffsetEnable.DataBindings.Add("Checked", this._bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "AccOffsetEn", false, DataSourceUpdateMode.OnPropertyChanged);
            this.numAccelOffsetX.DataBindings.Add("Value", this._bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "AccOffsetX", false, DataSourceUpdateMode.OnPropertyChanged);
            this.numAccelOffsetY.DataBindings.Add("Value", this._bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "AccOffsetY", false, DataSourceUpdateMode.OnPropertyChanged);
            this.numAccelOffsetZ.DataBindings.Add("Value", this._bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "AccOffsetZ", false, DataSourceUpdateMode.OnPropertyChanged);
            // For other sensor types the gyro and fast-offset controls stay unbound and keep their
            // designer values.
            if (_bmy4XY.CurrentSensorType == SensorType.BMI260)
            {
                this.chkGyroOffsetEnable.DataBindings.Add("Checked", this._bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "GyroOffsetEnable", false, DataSourceUpdateMode.OnPropertyChanged);
                this.numGyroOffsetX.DataBindings.Add("Value", this._bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "GyroOffsetX", false, DataSourceUpdateMode.OnPropertyChanged);
                this.numGyroOffsetY.DataBindings.Add("Value", this._bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "GyroOffsetY", false, DataSourceUpdateMode.OnPropertyChanged);
                this.numGyroOffsetZ.DataBindings.Add("Value", this._bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "GyroOffsetZ", false, DataSourceUpdateMode.OnPropertyChanged);
                this.chkGyroFastOffset.DataBindings.Add("Checked", this._bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP, "FastOffsetCompenGyroEnable", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        /// <summary>
        /// Uses the same sensor-type test as DataBinding, so it removes the set of bindings that
        /// call added.
        /// </summary>
        public void ClearDataBinding()
        {
            this.chkAccelOffsetEnable.DataBindings.Clear();
            this.numAccelOffsetX.DataBindings.Clear();
            this.numAccelOffsetY.DataBindings.Clear();
            this.numAccelOffsetZ.DataBindings.Clear();
            if (_bmy4XY.CurrentSensorType == SensorType.BMI260)
            {
                this.chkGyroOffsetEnable.DataBindings.Clear();
                this.numGyroOffsetX.DataBindings.Clear();
                this.numGyroOffsetY.DataBindings.Clear();
                this.numGyroOffsetZ.DataBindings.Clear();
                this.chkGyroFastOffset.DataBindings.Clear();
            }
        }

        /// <summary>
        /// When false, closing the window hides it instead of disposing it.
        /// </summary>
        [DefaultValue(false)]
        public bool CloseForm { get; set; }

        /// <summary>
        /// The menu flag is cleared on both paths. Cancelling and hiding keeps this instance and
        /// its bindings for the next show; a real close first detaches the controls from the shadow
        /// map.
        /// </summary>
        private void OffsetView_FormClosing(object sender, FormClosingEventArgs e)
        {
            this._bmy4XY.OffsetViewMenuItemCheckState = false;
            if (this.CloseForm == false)
            {
                e.Cancel = true;
                this.Hide();
            }
            else
            {
                this.ClearDataBinding();
            }
        }

        /// <summary>
        /// Moves the accelerometer panel up into the space left by the hidden gyro panels. It also
        /// moves the buttons from y 438 to y 230 and shrinks the form to 304 by 300.
        /// </summary>
        public void HideControlsForBMA4xy()
        {
            this.chkGyroOffsetEnable.Hide();
            this.panGyroOffsetCompensation.Hide();
            this.panFastOffset.Hide();
            this.panAccelOffsetCompensation.Location = new Point(9, 90);
            this.btnRead.Location = new Point(36, 230);
            this.btnWrite.Location = new Point(175, 230);
            this.Size = new Size(304, 300);
        }

        /// <summary>
        /// Returns 1 unless the interface is I2C and the variant is BMI263; only then are the
        /// owner's counts used, chosen by singleRegister. For example, an SPI interface gives 1.
        /// </summary>
        private byte DummyBytesToBeRead(bool singleRegister)
        {
            byte dummyBytesToBeRead = 1;
            if (_bmy4XY.SensorObject.ObjBmiAsic.SelectedSensorInterface == ESensorInterface.I2C && _bmy4XY.Bmi2xyVariant == BMI2xyVariants.BMI263)
            {
                if(singleRegister)
                    dummyBytesToBeRead = _bmy4XY.ExtraBytesforI2CSingleRegister;
                else
                    dummyBytesToBeRead = _bmy4XY.ExtraByteInI2C;
            }
            return dummyBytesToBeRead;
        }

        private void btnWrite_Click(object sender, System.EventArgs e)
        {
            if (_bmy4XY.CurrentSensorType == SensorType.BMA4xy)
            {
                byte[] DataBuf = new byte[4];
                // Takes map offsets 112 to 115 and writes them starting at register 112 in one
                // call.
                System.Array.Copy(_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.MemoryMap, 112, DataBuf, 0, 4);
                _bmy4XY.SensorObject.ObjBmiAsic.WriteBytes(112, DataBuf, 2, 1);
            }
            else
            {
                // Copies offsets 112 to 122, then writes offset 105 separately and after them,
                // each from the shadow map.
                byte[] DataBuf = new byte[11];
                System.Array.Copy(_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.MemoryMap, 112, DataBuf, 0, 11);
                _bmy4XY.SensorObject.ObjBmiAsic.WriteBytes(112, DataBuf, 1, 0);

                DataBuf = new byte[1];
                System.Array.Copy(_bmy4XY.SensorObject.ObjBmiAsic._bmy4xyShadowMMP.MemoryMap, 105, DataBuf, 0, 1);
                _bmy4XY.SensorObject.ObjBmiAsic.WriteBytes(105, DataBuf, 1, 0);
            }
        }
        private void btnRead_Click(object sender, System.EventArgs e)
        {
            if (_bmy4XY.CurrentSensorType == SensorType.BMA4xy)
            {
                // A single call covers four registers starting at 112.
                _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes(112, 4, 0, 1);
            }
            else
            {
                byte start = 112;
                byte dummyBytesToBeRead = 1;
                // Per-register reads pass this byte count rather than a length, so over SPI each
                // call gets 1.
                dummyBytesToBeRead = DummyBytesToBeRead(true);

                // Register 105 is read first, then 112 through 122 one at a time, for twelve calls
                // in all.
                _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes(105, dummyBytesToBeRead, 0, 1);
                for (int i = 0; i < 11; i++)
                {
                    _bmy4XY.SensorObject.ObjBmiAsic.ReadBytes(start, dummyBytesToBeRead, 0, 1);
                    start++;
                }
            }
        }

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The gyro spin boxes span -512 to 511 and the accelerometer ones -128 to 127; the last
        /// int of each Minimum array sets the decimal sign bit. The fast-offset panel starts
        /// disabled, so its checkbox shows its bound value but cannot be edited. Positions assume
        /// the gyro panels are shown until HideControlsForBMA4xy moves them.
        /// </summary>
        private void InitializeComponent()
        {
            this.panOffsetCompensation = new GradientPanel();
            this.chkGyroOffsetEnable = new CheckBox();
            this.lblOffsetEnable = new GradientLabel();
            this.chkAccelOffsetEnable = new CheckBox();
            this.panAccelOffsetCompensation = new GradientPanel();
            this.lblAccelOffsetCompensation = new GradientLabel();
            this.tlbAccelOffsetCompensation = new TableLayoutPanel();
            this.lblAccelOffsetZ = new GradientLabel();
            this.lblAccelOffsetY = new GradientLabel();
            this.lblAccelOffsetX = new GradientLabel();
            this.btnRead = new Button();
            this.btnWrite = new Button();
            this.panGyroOffsetCompensation = new GradientPanel();
            this.lblGyroOffsetCompensation = new GradientLabel();
            this.tlbGyroOffsetCompensation = new TableLayoutPanel();
            this.lblGyroOffsetZ = new GradientLabel();
            this.lblGyroOffsetY = new GradientLabel();
            this.lblGyroOffsetX = new GradientLabel();
            this.panFastOffset = new GradientPanel();
            this.chkGyroFastOffset = new CheckBox();
            this.lblFastOffsetEnable = new GradientLabel();
            this.numGyroOffsetZ = new CustomNumUpdown();
            this.numGyroOffsetY = new CustomNumUpdown();
            this.numGyroOffsetX = new CustomNumUpdown();
            this.numAccelOffsetZ = new CustomNumUpdown();
            this.numAccelOffsetY = new CustomNumUpdown();
            this.numAccelOffsetX = new CustomNumUpdown();
            ((ISupportInitialize)(this.panOffsetCompensation)).BeginInit();
            this.panOffsetCompensation.SuspendLayout();
            ((ISupportInitialize)(this.panAccelOffsetCompensation)).BeginInit();
            this.panAccelOffsetCompensation.SuspendLayout();
            this.tlbAccelOffsetCompensation.SuspendLayout();
            ((ISupportInitialize)(this.panGyroOffsetCompensation)).BeginInit();
            this.panGyroOffsetCompensation.SuspendLayout();
            this.tlbGyroOffsetCompensation.SuspendLayout();
            ((ISupportInitialize)(this.panFastOffset)).BeginInit();
            this.panFastOffset.SuspendLayout();
            ((ISupportInitialize)(this.numGyroOffsetZ)).BeginInit();
            ((ISupportInitialize)(this.numGyroOffsetY)).BeginInit();
            ((ISupportInitialize)(this.numGyroOffsetX)).BeginInit();
            ((ISupportInitialize)(this.numAccelOffsetZ)).BeginInit();
            ((ISupportInitialize)(this.numAccelOffsetY)).BeginInit();
            ((ISupportInitialize)(this.numAccelOffsetX)).BeginInit();
            this.SuspendLayout();
            // 
            // panOffsetCompensation
            // 
            this.panOffsetCompensation.BackColor = Color.FromArgb(241, 241, 241);
            this.panOffsetCompensation.BorderColor = Color.DarkGray;
            this.panOffsetCompensation.BorderStyle = BorderStyle.FixedSingle;
            this.panOffsetCompensation.Controls.Add(this.chkGyroOffsetEnable);
            this.panOffsetCompensation.Controls.Add(this.lblOffsetEnable);
            this.panOffsetCompensation.Controls.Add(this.chkAccelOffsetEnable);
            this.panOffsetCompensation.Location = new Point(9, 11);
            this.panOffsetCompensation.Name = "panOffsetCompensation";
            this.panOffsetCompensation.Size = new Size(276, 57);
            this.panOffsetCompensation.TabIndex = 803;
            // 
            // chkGyroOffsetEnable
            // 
            this.chkGyroOffsetEnable.Anchor = AnchorStyles.Left;
            this.chkGyroOffsetEnable.AutoSize = true;
            this.chkGyroOffsetEnable.Location = new Point(165, 32);
            this.chkGyroOffsetEnable.Name = "chkGyroOffsetEnable";
            this.chkGyroOffsetEnable.RightToLeft = RightToLeft.Yes;
            this.chkGyroOffsetEnable.Size = new Size(85, 19);
            this.chkGyroOffsetEnable.TabIndex = 807;
            this.chkGyroOffsetEnable.Text = "Gyroscope";
            this.chkGyroOffsetEnable.UseVisualStyleBackColor = true;
            // 
            // lblOffsetEnable
            // 
            this.lblOffsetEnable.BackgroundColor = new Syncfusion.Drawing.BrushInfo((Syncfusion.Drawing.GradientStyle)4, Color.FromArgb(237, 240, 247), Color.FromArgb(241, 241, 241));
            this.lblOffsetEnable.BorderColor = Color.DarkGray;
            this.lblOffsetEnable.BorderSides = Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom;
            this.lblOffsetEnable.Dock = DockStyle.Top;
            this.lblOffsetEnable.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblOffsetEnable.Location = new Point(0, 0);
            this.lblOffsetEnable.Name = "lblOffsetEnable";
            this.lblOffsetEnable.Size = new Size(274, 27);
            this.lblOffsetEnable.TabIndex = 791;
            this.lblOffsetEnable.Text = "Offset Enable";
            this.lblOffsetEnable.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // chkAccelOffsetEnable
            // 
            this.chkAccelOffsetEnable.Anchor = AnchorStyles.Left;
            this.chkAccelOffsetEnable.AutoSize = true;
            this.chkAccelOffsetEnable.Location = new Point(3, 32);
            this.chkAccelOffsetEnable.Name = "chkAccelOffsetEnable";
            this.chkAccelOffsetEnable.RightToLeft = RightToLeft.Yes;
            this.chkAccelOffsetEnable.Size = new Size(105, 19);
            this.chkAccelOffsetEnable.TabIndex = 335;
            this.chkAccelOffsetEnable.Text = "Accelerometer";
            this.chkAccelOffsetEnable.UseVisualStyleBackColor = true;
            // 
            // panAccelOffsetCompensation
            // 
            this.panAccelOffsetCompensation.BackColor = Color.FromArgb(241, 241, 241);
            this.panAccelOffsetCompensation.BorderColor = Color.DarkGray;
            this.panAccelOffsetCompensation.BorderStyle = BorderStyle.FixedSingle;
            this.panAccelOffsetCompensation.Controls.Add(this.lblAccelOffsetCompensation);
            this.panAccelOffsetCompensation.Controls.Add(this.tlbAccelOffsetCompensation);
            this.panAccelOffsetCompensation.Location = new Point(9, 163);
            this.panAccelOffsetCompensation.Name = "panAccelOffsetCompensation";
            this.panAccelOffsetCompensation.Size = new Size(276, 118);
            this.panAccelOffsetCompensation.TabIndex = 804;
            // 
            // lblAccelOffsetCompensation
            // 
            this.lblAccelOffsetCompensation.BackgroundColor = new Syncfusion.Drawing.BrushInfo((Syncfusion.Drawing.GradientStyle)4, Color.FromArgb(237, 240, 247), Color.FromArgb(241, 241, 241));
            this.lblAccelOffsetCompensation.BorderColor = Color.DarkGray;
            this.lblAccelOffsetCompensation.BorderSides = Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom;
            this.lblAccelOffsetCompensation.Dock = DockStyle.Top;
            this.lblAccelOffsetCompensation.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblAccelOffsetCompensation.Location = new Point(0, 0);
            this.lblAccelOffsetCompensation.Name = "lblAccelOffsetCompensation";
            this.lblAccelOffsetCompensation.Size = new Size(274, 27);
            this.lblAccelOffsetCompensation.TabIndex = 791;
            this.lblAccelOffsetCompensation.Text = "Accel Offset Registers";
            this.lblAccelOffsetCompensation.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tlbAccelOffsetCompensation
            // 
            this.tlbAccelOffsetCompensation.BackColor = Color.FromArgb(241, 241, 241);
            this.tlbAccelOffsetCompensation.ColumnCount = 2;
            this.tlbAccelOffsetCompensation.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 58.61098F));
            this.tlbAccelOffsetCompensation.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 41.38902F));
            this.tlbAccelOffsetCompensation.Controls.Add(this.lblAccelOffsetZ, 0, 2);
            this.tlbAccelOffsetCompensation.Controls.Add(this.lblAccelOffsetY, 0, 1);
            this.tlbAccelOffsetCompensation.Controls.Add(this.lblAccelOffsetX, 0, 0);
            this.tlbAccelOffsetCompensation.Controls.Add(this.numAccelOffsetZ, 1, 2);
            this.tlbAccelOffsetCompensation.Controls.Add(this.numAccelOffsetY, 1, 1);
            this.tlbAccelOffsetCompensation.Controls.Add(this.numAccelOffsetX, 1, 0);
            this.tlbAccelOffsetCompensation.Dock = DockStyle.Bottom;
            this.tlbAccelOffsetCompensation.Location = new Point(0, 26);
            this.tlbAccelOffsetCompensation.Name = "tlbAccelOffsetCompensation";
            this.tlbAccelOffsetCompensation.RowCount = 3;
            this.tlbAccelOffsetCompensation.RowStyles.Add(new RowStyle(SizeType.Percent, 32.58427F));
            this.tlbAccelOffsetCompensation.RowStyles.Add(new RowStyle(SizeType.Percent, 34.83146F));
            this.tlbAccelOffsetCompensation.RowStyles.Add(new RowStyle(SizeType.Percent, 32.58427F));
            this.tlbAccelOffsetCompensation.Size = new Size(274, 90);
            this.tlbAccelOffsetCompensation.TabIndex = 792;
            // 
            // lblAccelOffsetZ
            // 
            this.lblAccelOffsetZ.Anchor = AnchorStyles.Left;
            this.lblAccelOffsetZ.BackgroundColor = new Syncfusion.Drawing.BrushInfo(Color.Transparent);
            this.lblAccelOffsetZ.BorderAppearance = BorderStyle.None;
            this.lblAccelOffsetZ.BorderSides = Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom;
            this.lblAccelOffsetZ.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblAccelOffsetZ.Location = new Point(3, 63);
            this.lblAccelOffsetZ.Name = "lblAccelOffsetZ";
            this.lblAccelOffsetZ.Size = new Size(86, 23);
            this.lblAccelOffsetZ.TabIndex = 313;
            this.lblAccelOffsetZ.Text = "Offset Z";
            this.lblAccelOffsetZ.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblAccelOffsetY
            // 
            this.lblAccelOffsetY.Anchor = AnchorStyles.Left;
            this.lblAccelOffsetY.BackgroundColor = new Syncfusion.Drawing.BrushInfo(Color.Transparent);
            this.lblAccelOffsetY.BorderAppearance = BorderStyle.None;
            this.lblAccelOffsetY.BorderSides = Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom;
            this.lblAccelOffsetY.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblAccelOffsetY.Location = new Point(3, 33);
            this.lblAccelOffsetY.Name = "lblAccelOffsetY";
            this.lblAccelOffsetY.Size = new Size(86, 23);
            this.lblAccelOffsetY.TabIndex = 314;
            this.lblAccelOffsetY.Text = "Offset Y";
            this.lblAccelOffsetY.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblAccelOffsetX
            // 
            this.lblAccelOffsetX.Anchor = AnchorStyles.Left;
            this.lblAccelOffsetX.BackgroundColor = new Syncfusion.Drawing.BrushInfo(Color.Transparent);
            this.lblAccelOffsetX.BorderAppearance = BorderStyle.None;
            this.lblAccelOffsetX.BorderSides = Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom;
            this.lblAccelOffsetX.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblAccelOffsetX.Location = new Point(3, 3);
            this.lblAccelOffsetX.Name = "lblAccelOffsetX";
            this.lblAccelOffsetX.Size = new Size(86, 23);
            this.lblAccelOffsetX.TabIndex = 312;
            this.lblAccelOffsetX.Text = "Offset X";
            this.lblAccelOffsetX.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnRead
            // 
            this.btnRead.BackColor = Color.FromArgb(0, 59, 106);
            this.btnRead.ForeColor = Color.White;
            this.btnRead.Location = new Point(36, 438);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new Size(75, 23);
            this.btnRead.TabIndex = 805;
            this.btnRead.Text = "Read";
            this.btnRead.UseVisualStyleBackColor = false;
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // btnWrite
            // 
            this.btnWrite.BackColor = Color.FromArgb(0, 59, 106);
            this.btnWrite.ForeColor = Color.White;
            this.btnWrite.Location = new Point(175, 438);
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.Size = new Size(75, 23);
            this.btnWrite.TabIndex = 806;
            this.btnWrite.Text = "Write";
            this.btnWrite.UseVisualStyleBackColor = false;
            this.btnWrite.Click += new System.EventHandler(this.btnWrite_Click);
            // 
            // panGyroOffsetCompensation
            // 
            this.panGyroOffsetCompensation.BackColor = Color.FromArgb(241, 241, 241);
            this.panGyroOffsetCompensation.BorderColor = Color.DarkGray;
            this.panGyroOffsetCompensation.BorderStyle = BorderStyle.FixedSingle;
            this.panGyroOffsetCompensation.Controls.Add(this.lblGyroOffsetCompensation);
            this.panGyroOffsetCompensation.Controls.Add(this.tlbGyroOffsetCompensation);
            this.panGyroOffsetCompensation.Location = new Point(8, 304);
            this.panGyroOffsetCompensation.Name = "panGyroOffsetCompensation";
            this.panGyroOffsetCompensation.Size = new Size(277, 115);
            this.panGyroOffsetCompensation.TabIndex = 807;
            // 
            // lblGyroOffsetCompensation
            // 
            this.lblGyroOffsetCompensation.BackgroundColor = new Syncfusion.Drawing.BrushInfo((Syncfusion.Drawing.GradientStyle)4, Color.FromArgb(237, 240, 247), Color.FromArgb(241, 241, 241));
            this.lblGyroOffsetCompensation.BorderColor = Color.DarkGray;
            this.lblGyroOffsetCompensation.BorderSides = Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom;
            this.lblGyroOffsetCompensation.Dock = DockStyle.Top;
            this.lblGyroOffsetCompensation.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblGyroOffsetCompensation.Location = new Point(0, 0);
            this.lblGyroOffsetCompensation.Name = "lblGyroOffsetCompensation";
            this.lblGyroOffsetCompensation.Size = new Size(275, 27);
            this.lblGyroOffsetCompensation.TabIndex = 791;
            this.lblGyroOffsetCompensation.Text = "Gyro Offset Registers";
            this.lblGyroOffsetCompensation.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tlbGyroOffsetCompensation
            // 
            this.tlbGyroOffsetCompensation.BackColor = Color.FromArgb(241, 241, 241);
            this.tlbGyroOffsetCompensation.ColumnCount = 2;
            this.tlbGyroOffsetCompensation.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 58.89933F));
            this.tlbGyroOffsetCompensation.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 41.10066F));
            this.tlbGyroOffsetCompensation.Controls.Add(this.lblGyroOffsetZ, 0, 3);
            this.tlbGyroOffsetCompensation.Controls.Add(this.numGyroOffsetZ, 1, 3);
            this.tlbGyroOffsetCompensation.Controls.Add(this.lblGyroOffsetY, 0, 2);
            this.tlbGyroOffsetCompensation.Controls.Add(this.numGyroOffsetY, 1, 2);
            this.tlbGyroOffsetCompensation.Controls.Add(this.lblGyroOffsetX, 0, 1);
            this.tlbGyroOffsetCompensation.Controls.Add(this.numGyroOffsetX, 1, 1);
            this.tlbGyroOffsetCompensation.Dock = DockStyle.Bottom;
            this.tlbGyroOffsetCompensation.Location = new Point(0, 5);
            this.tlbGyroOffsetCompensation.Name = "tlbGyroOffsetCompensation";
            this.tlbGyroOffsetCompensation.RowCount = 3;
            this.tlbGyroOffsetCompensation.RowStyles.Add(new RowStyle(SizeType.Percent, 29.33333F));
            this.tlbGyroOffsetCompensation.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            this.tlbGyroOffsetCompensation.RowStyles.Add(new RowStyle(SizeType.Percent, 37.33333F));
            this.tlbGyroOffsetCompensation.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            this.tlbGyroOffsetCompensation.Size = new Size(275, 108);
            this.tlbGyroOffsetCompensation.TabIndex = 792;
            // 
            // lblGyroOffsetZ
            // 
            this.lblGyroOffsetZ.Anchor = AnchorStyles.Left;
            this.lblGyroOffsetZ.BackgroundColor = new Syncfusion.Drawing.BrushInfo(Color.Transparent);
            this.lblGyroOffsetZ.BorderAppearance = BorderStyle.None;
            this.lblGyroOffsetZ.BorderSides = Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom;
            this.lblGyroOffsetZ.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblGyroOffsetZ.Location = new Point(3, 84);
            this.lblGyroOffsetZ.Name = "lblGyroOffsetZ";
            this.lblGyroOffsetZ.Size = new Size(86, 21);
            this.lblGyroOffsetZ.TabIndex = 313;
            this.lblGyroOffsetZ.Text = "Offset Z";
            this.lblGyroOffsetZ.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblGyroOffsetY
            // 
            this.lblGyroOffsetY.Anchor = AnchorStyles.Left;
            this.lblGyroOffsetY.BackgroundColor = new Syncfusion.Drawing.BrushInfo(Color.Transparent);
            this.lblGyroOffsetY.BorderAppearance = BorderStyle.None;
            this.lblGyroOffsetY.BorderSides = Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom;
            this.lblGyroOffsetY.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblGyroOffsetY.Location = new Point(3, 54);
            this.lblGyroOffsetY.Name = "lblGyroOffsetY";
            this.lblGyroOffsetY.Size = new Size(86, 23);
            this.lblGyroOffsetY.TabIndex = 314;
            this.lblGyroOffsetY.Text = "Offset Y";
            this.lblGyroOffsetY.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblGyroOffsetX
            // 
            this.lblGyroOffsetX.Anchor = AnchorStyles.Left;
            this.lblGyroOffsetX.BackgroundColor = new Syncfusion.Drawing.BrushInfo(Color.Transparent);
            this.lblGyroOffsetX.BorderAppearance = BorderStyle.None;
            this.lblGyroOffsetX.BorderSides = Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom;
            this.lblGyroOffsetX.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblGyroOffsetX.Location = new Point(3, 26);
            this.lblGyroOffsetX.Name = "lblGyroOffsetX";
            this.lblGyroOffsetX.Size = new Size(86, 23);
            this.lblGyroOffsetX.TabIndex = 312;
            this.lblGyroOffsetX.Text = "Offset X";
            this.lblGyroOffsetX.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panFastOffset
            // 
            this.panFastOffset.BackColor = Color.FromArgb(241, 241, 241);
            this.panFastOffset.BorderColor = Color.DarkGray;
            this.panFastOffset.BorderStyle = BorderStyle.FixedSingle;
            this.panFastOffset.Controls.Add(this.chkGyroFastOffset);
            this.panFastOffset.Controls.Add(this.lblFastOffsetEnable);
            this.panFastOffset.Enabled = false;
            this.panFastOffset.Location = new Point(8, 87);
            this.panFastOffset.Name = "panFastOffset";
            this.panFastOffset.Size = new Size(276, 57);
            this.panFastOffset.TabIndex = 810;
            // 
            // chkGyroFastOffset
            // 
            this.chkGyroFastOffset.Anchor = AnchorStyles.Left;
            this.chkGyroFastOffset.AutoSize = true;
            this.chkGyroFastOffset.Location = new Point(4, 32);
            this.chkGyroFastOffset.Name = "chkGyroFastOffset";
            this.chkGyroFastOffset.RightToLeft = RightToLeft.Yes;
            this.chkGyroFastOffset.Size = new Size(85, 19);
            this.chkGyroFastOffset.TabIndex = 807;
            this.chkGyroFastOffset.Text = "Gyroscope";
            this.chkGyroFastOffset.UseVisualStyleBackColor = true;
            // 
            // lblFastOffsetEnable
            // 
            this.lblFastOffsetEnable.BackgroundColor = new Syncfusion.Drawing.BrushInfo((Syncfusion.Drawing.GradientStyle)4, Color.FromArgb(237, 240, 247), Color.FromArgb(241, 241, 241));
            this.lblFastOffsetEnable.BorderColor = Color.DarkGray;
            this.lblFastOffsetEnable.BorderSides = Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom;
            this.lblFastOffsetEnable.Dock = DockStyle.Top;
            this.lblFastOffsetEnable.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblFastOffsetEnable.Location = new Point(0, 0);
            this.lblFastOffsetEnable.Name = "lblFastOffsetEnable";
            this.lblFastOffsetEnable.Size = new Size(274, 27);
            this.lblFastOffsetEnable.TabIndex = 791;
            this.lblFastOffsetEnable.Text = "Fast Offset Enable";
            this.lblFastOffsetEnable.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numGyroOffsetZ
            // 
            this.numGyroOffsetZ.Anchor = AnchorStyles.Left;
            this.numGyroOffsetZ.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.numGyroOffsetZ.Location = new Point(164, 84);
            this.numGyroOffsetZ.Maximum = new decimal(new int[] { 511, 0, 0, 0 });
            this.numGyroOffsetZ.Minimum = new decimal(new int[] { 512, 0, 0, -2147483648 });
            this.numGyroOffsetZ.Name = "numGyroOffsetZ";
            this.numGyroOffsetZ.Size = new Size(59, 21);
            this.numGyroOffsetZ.TabIndex = 334;
            // 
            // numGyroOffsetY
            // 
            this.numGyroOffsetY.Anchor = AnchorStyles.Left;
            this.numGyroOffsetY.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.numGyroOffsetY.Location = new Point(164, 55);
            this.numGyroOffsetY.Maximum = new decimal(new int[] { 511, 0, 0, 0 });
            this.numGyroOffsetY.Minimum = new decimal(new int[] { 512, 0, 0, -2147483648 });
            this.numGyroOffsetY.Name = "numGyroOffsetY";
            this.numGyroOffsetY.Size = new Size(59, 21);
            this.numGyroOffsetY.TabIndex = 333;
            // 
            // numGyroOffsetX
            // 
            this.numGyroOffsetX.Anchor = AnchorStyles.Left;
            this.numGyroOffsetX.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.numGyroOffsetX.Location = new Point(164, 27);
            this.numGyroOffsetX.Maximum = new decimal(new int[] { 511, 0, 0, 0 });
            this.numGyroOffsetX.Minimum = new decimal(new int[] { 512, 0, 0, -2147483648 });
            this.numGyroOffsetX.Name = "numGyroOffsetX";
            this.numGyroOffsetX.Size = new Size(59, 21);
            this.numGyroOffsetX.TabIndex = 332;
            // 
            // numAccelOffsetZ
            // 
            this.numAccelOffsetZ.Anchor = AnchorStyles.Left;
            this.numAccelOffsetZ.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.numAccelOffsetZ.Location = new Point(163, 64);
            this.numAccelOffsetZ.Maximum = new decimal(new int[] { 127, 0, 0, 0 });
            this.numAccelOffsetZ.Minimum = new decimal(new int[] { 128, 0, 0, -2147483648 });
            this.numAccelOffsetZ.Name = "numAccelOffsetZ";
            this.numAccelOffsetZ.Size = new Size(59, 21);
            this.numAccelOffsetZ.TabIndex = 334;
            // 
            // numAccelOffsetY
            // 
            this.numAccelOffsetY.Anchor = AnchorStyles.Left;
            this.numAccelOffsetY.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.numAccelOffsetY.Location = new Point(163, 34);
            this.numAccelOffsetY.Maximum = new decimal(new int[] { 127, 0, 0, 0 });
            this.numAccelOffsetY.Minimum = new decimal(new int[] { 128, 0, 0, -2147483648 });
            this.numAccelOffsetY.Name = "numAccelOffsetY";
            this.numAccelOffsetY.Size = new Size(59, 21);
            this.numAccelOffsetY.TabIndex = 333;
            // 
            // numAccelOffsetX
            // 
            this.numAccelOffsetX.Anchor = AnchorStyles.Left;
            this.numAccelOffsetX.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.numAccelOffsetX.Location = new Point(163, 4);
            this.numAccelOffsetX.Maximum = new decimal(new int[] { 127, 0, 0, 0 });
            this.numAccelOffsetX.Minimum = new decimal(new int[] { 128, 0, 0, -2147483648 });
            this.numAccelOffsetX.Name = "numAccelOffsetX";
            this.numAccelOffsetX.Size = new Size(59, 21);
            this.numAccelOffsetX.TabIndex = 332;
            // 
            // OffsetView
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = Color.White;
            this.ClientSize = new Size(298, 473);
            this.Controls.Add(this.panFastOffset);
            this.Controls.Add(this.panGyroOffsetCompensation);
            this.Controls.Add(this.btnWrite);
            this.Controls.Add(this.btnRead);
            this.Controls.Add(this.panAccelOffsetCompensation);
            this.Controls.Add(this.panOffsetCompensation);
            this.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "OffsetView";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Offset View";
            this.FormClosing += new FormClosingEventHandler(this.OffsetView_FormClosing);
            ((ISupportInitialize)(this.panOffsetCompensation)).EndInit();
            this.panOffsetCompensation.ResumeLayout(false);
            this.panOffsetCompensation.PerformLayout();
            ((ISupportInitialize)(this.panAccelOffsetCompensation)).EndInit();
            this.panAccelOffsetCompensation.ResumeLayout(false);
            this.tlbAccelOffsetCompensation.ResumeLayout(false);
            ((ISupportInitialize)(this.panGyroOffsetCompensation)).EndInit();
            this.panGyroOffsetCompensation.ResumeLayout(false);
            this.tlbGyroOffsetCompensation.ResumeLayout(false);
            ((ISupportInitialize)(this.panFastOffset)).EndInit();
            this.panFastOffset.ResumeLayout(false);
            this.panFastOffset.PerformLayout();
            ((ISupportInitialize)(this.numGyroOffsetZ)).EndInit();
            ((ISupportInitialize)(this.numGyroOffsetY)).EndInit();
            ((ISupportInitialize)(this.numGyroOffsetX)).EndInit();
            ((ISupportInitialize)(this.numAccelOffsetZ)).EndInit();
            ((ISupportInitialize)(this.numAccelOffsetY)).EndInit();
            ((ISupportInitialize)(this.numAccelOffsetX)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
