/*
 * Runs a live strip chart on an Iocomp plot with a Syncfusion toolbar, fed one sample set at a
 * time. Every add method takes the same lock. Each one plots its values on the visible channels at
 * a shared x counter, then increments it, and clears the chart whenever the counter lands on a
 * multiple of PlotterResetSamples. Toolbar handlers do the following: pause, resume, scroll, zoom,
 * save and print through the plot's ToolBarAdapter; switch the main axis "Y-Axis 7" between LSB, g
 * and m/s2 bounds; recolour traces; and show or hide them. Interrupt traces sit on thin docked y
 * axes. getAccelDockPosition records their docking slots and on/off flags, and each interrupt
 * toggle then re-packs the shown axes from the bottom with ResetPlotArea or ResetPlotAreaBmi260.
 * Channel indexes follow the order InitializeComponent adds the traces: 0–2 the main three, 3–10
 * the eight bit traces, 11 and 12 the two interrupt lines.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using BSTUtil;

namespace BMy42
{
    public partial class UserControlPlotter : UserControl
    {
        /// <summary>
        /// Handler shape for UnitChangedEvent; the string is the Text of the unit menu item the
        /// user clicked, exactly as UnitBarItem_Click passes it on.
        /// </summary>
        public delegate void UnitChanged(string unit);

        /// <summary>
        /// Raised by UnitBarItem_Click only after SelectedUnit has already moved the check mark,
        /// retitled the main axis and cleared the data, so a subscriber sees the new unit in place.
        /// </summary>
        public event UnitChanged UnitChangedEvent;

        /// <summary>
        /// Optional source for Resolution and Range. While it is null, both getters fall back to
        /// the values last written through their setters. Set only through AssignReference.
        /// </summary>
        private BSTAsics.AccelAsic objAccelAsic = null;

        /// <summary>
        /// Chooses the re-pack routine: every interrupt click handler calls ResetPlotAreaBmi260
        /// when this is true and ResetPlotArea otherwise. getAccelDockPosition overwrites it from
        /// its second argument on every call.
        /// </summary>
        public bool IsBmi260 { get; set; } = false;

        /// <summary>
        /// Number of data channels. Writing it also sets _numberOfAxes, which sizes the axis and
        /// colour menus that AxesNames and ConfigureAxesColor build afterwards.
        /// </summary>
        public int Channels
        {
            get
            {
                return _dataChannels;
            }
            set
            {
                _dataChannels = value;
                _numberOfAxes = _dataChannels;
                // Only counts from 1 to 4 append traces; 0, a negative value or 5 and above just
                // store the number. Each write in range appends a further set, so writing 3 twice
                // adds six traces after the thirteen already present.
                if (_dataChannels > 0 && _dataChannels < 5)
                AddChannels(_dataChannels);
            }
        }

        /// <summary>
        /// Lower bound of the main axis used by the private SetYAxisRange; normally written by the
        /// public SetYAxisRange overload.
        /// </summary>
        public double _yMin { get; set; }
        /// <summary>
        /// Width of the main axis range. The upper limit is computed as _yMin + _ySpan, so -2 and 4
        /// give an axis from -2 to 2.
        /// </summary>
        public double _ySpan { get; set; }

        /// <summary>
        /// Exposes bResetAccelPlotter. ResetPLotter sets it on entry and clears it before
        /// returning, so it reads true only while a clear is running inside that lock.
        /// </summary>
        public bool IsResetAccelPlotter { get => bResetAccelPlotter; }

        /// <summary>
        /// Unit code of the main axis: 0x01 for LSB, 0x02 for g and 0x03 for m/s2, as written by
        /// the unit reset methods and the three unit click handlers.
        /// </summary>
        byte byAccelUnits = 0x01;
        public byte SelectedAccelUnit { get => byAccelUnits; }
        /// <summary>
        /// Tracks whether the chart is following new samples. AccelPlay_Click flips it, and the
        /// scroll, zoom-box and click-pause paths clear it. The play button image follows it: index
        /// 1 while playing, index 0 while paused.
        /// </summary>
        bool bPlay = true;
        bool bResetAccelPlotter = false;
        /// <summary>
        /// Docking slots, each a start/stop fraction of the plot height, in bottom-to-top order.
        /// The re-pack methods hand them out in sequence to the axes that are currently shown.
        /// </summary>
        List<PlotArea> _objPlotAreaList = new List<PlotArea>();
        /// <summary>
        /// One on/off flag per interrupt axis, at the same index as its name in _intrAreaNameList.
        /// The interrupt click handlers write it, and the re-pack methods skip false entries.
        /// </summary>
        List<bool> _intrAreaStatusList = new List<bool>();
        /// <summary>
        /// Y-axis names in slot order, for example index 0 "Y-Axis intH" and index 9 "Y-Axis int1"
        /// in the ten-entry layout, or "Y-Axis int2" then "Y-Axis int1" in the two-entry one.
        /// </summary>
        List<string> _intrAreaNameList = new List<string>();
        /// <summary>
        /// Shared x position for every add method. Each call plots at the current value and then
        /// adds one; ResetPLotter puts it back to 0.
        /// </summary>
        int xvalue = 0;
        /// <summary>
        /// Read by every add method on each call, so changing it while streaming takes effect at
        /// the next multiple of the new value.
        /// </summary>
        public double PlotterResetSamples { get; set; } = 0;
        /// <summary>
        /// Item count that AxesNames and ConfigureAxesColor build. SetColor also uses it to choose
        /// the colour order: 4 starts at Aqua, any other count starts at green.
        /// </summary>
        int _numberOfAxes = 0;
        /// <summary>
        /// Index into Units.Items of the checked unit. UnitNames resets it to 0 and SelectedUnit
        /// moves it.
        /// </summary>
        int _selectedUnitIndex = 0;
        int _dataChannels = 0;
        List<string> _unitsList;
        /// <summary>
        /// Lock shared by the add methods, ResetPLotter and SelectedUnit. It keeps a clear and an
        /// add from interleaving, so no point lands between a clear and the counter reset.
        /// </summary>
        object _obj = new object();
        bool _isImuStreaming = false;
        /// <summary>
        /// Dock start of the main axis, recorded by the layout methods. ResetPlotArea returns the
        /// axis here when every interrupt axis is shown.
        /// </summary>
        double dAccmainStart;
        /// <summary>
        /// Relative subfolder under the user's local application data folder; settings are saved
        /// and loaded there by name.
        /// </summary>
        private const string _folderPath = @"Ixdalin Cydevex\Development Desktop";
        readonly string _localFolderPath;
        /// <summary>
        /// Set by getAccelDockPosition. True selects the ten-axis bit layout and makes
        /// addDataToChannel and addInterruptsDataToChannel also feed the eight bit traces; false
        /// selects the two-line interrupt layout.
        /// </summary>
        private bool MicrocontrollerInterruptsEnable = false;

        /// <summary>
        /// Scratch rectangle that AccelBeforeZoomBox refills to zoom a single axis.
        /// </summary>
        private Rectangle rect = new Rectangle();

        public UserControlPlotter()
        {
            // InitializeComponent must run first, because it creates plot1 and every channel, axis
            // and toolbar item that the following lines touch.
            InitializeComponent();
            this.plot1.UpdateFrameRate = 25;
            // The x-axis title and scale start hidden; Shift+S in plot1_KeyPress shows them
            // together and hides them again.
            this.plot1.XAxes[0].Title.Visible = false;
            this.plot1.XAxes[0].ScaleDisplay.Visible = false;
            // Overrides the colours InitializeComponent gave the first three traces (Red,
            // LawnGreen, DarkOrchid) with green, yellow and red.
            this.plot1.Channels[0].Color = System.Drawing.Color.FromArgb(0, 255, 0);
            this.plot1.Channels[1].Color = System.Drawing.Color.Yellow;
            this.plot1.Channels[2].Color = System.Drawing.Color.Red;
            this.plot1.XAxes[0].GridLines.Visible = false;
            this.plot1.XAxes[0].GridLines.Major.Visible = false;
            // Lets the data view take mouse and wheel input; the toolbar handlers then choose
            // ScrollX, ZoomX or ZoomY for it.
            this.plot1.DataViews[0].AxesControlEnabled = true;
            string spath = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // Only the path is combined here. No method of this control creates the directory, so
            // StreamWriter in SavePlotterSettings needs it to exist already.
            _localFolderPath = Path.Combine(spath, _folderPath);
        }

        /// <summary>
        /// Tooltip text of the Reset toolbar button; the setter pushes the value straight onto
        /// AccelReset as well as storing it.
        /// </summary>
        public string ResetToolTip
        {
            get => _resetToolTip;
            set
            {
                _resetToolTip = value;
                AccelReset.Tooltip = value;
            }
        }

        private string _resetToolTip;
        private int _yPrecision;
        private byte _resolution;
        /// <summary>
        /// Bit width that sets the LSB scale: the axis runs over ±2^(Resolution−1). For example, 12
        /// gives ±2048 and 16 gives ±32768.
        /// </summary>
        public byte Resolution
        {
            get
            {
                // An assigned ASIC object always takes precedence. The setter's value is used only
                // while AssignReference has not been called or was given null.
                if (objAccelAsic != null)
                    return objAccelAsic.GetResolution();
                else
                    return _resolution;
            }
            set { _resolution = value; }
        }

        private byte _range;
        /// <summary>
        /// Range code that picks the g and m/s2 bounds in the unit methods. 1, 2 and 3 are listed
        /// explicitly, and every other value, including 0, takes the smallest bounds.
        /// </summary>
        public byte Range
        {
            get
            {
                if (objAccelAsic != null)
                    return objAccelAsic.GetRangeSelected();
                else
                    return _range;
            }
            set { _range = value; }
        }
        /// <summary>
        /// From here on, Resolution and Range are read from this object. Passing null returns them
        /// to the stored values.
        /// </summary>
        public void AssignReference(BSTAsics.AccelAsic objTemp)
        {
            objAccelAsic = objTemp;
        }

        /// <summary>
        /// Switches the main axis to LSB without the already-checked test in LSBUnits_Click, so it
        /// reapplies the scale and clears the chart even when LSB is already selected.
        /// </summary>
        public void LSBUnitsReset()
        {
            this.LSBUnits.Checked = true;
            this.Gunit.Checked = false;
            this.MsUnits.Checked = false;
            this.byAccelUnits = 0x01;
            this.plot1.YAxes["Y-Axis 7"].TitleText = "LSB";
            double resolution = this.Resolution;
            // Signed full scale. A resolution of 12 gives 2^11 = 2048, so the axis is limited to
            // -2048..2048 with span 4096. A resolution of 0 gives 0.5.
            resolution = Math.Pow(2, (double)(resolution - 1));
            ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMinLowerValue = -resolution;
            ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMaxUpperValue = resolution;
            ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitSpanUpperValue = resolution * 2;
            // The limits are written before the range, so the new minimum and span are checked
            // against the LSB bounds rather than the previous unit's bounds.
            plotSetRangeYAxis(-resolution, (resolution * 2));
            ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).TextFormatting.Precision = 0;           
            // Wipes all points and restarts x at 0, so samples taken in the previous unit are not
            // drawn against the new scale.
            bResetAccelPlotter = true;
            this.ResetPLotter();
            bResetAccelPlotter = false;
        }

        /// <summary>
        /// Same steps as Gunit_Click without its already-checked test. Unlike LSBUnitsReset, the
        /// chart is cleared before the scale changes, and precision 3 gives three decimals.
        /// </summary>
        public void GUnitReset()
        {
            this.Gunit.Checked = true;
            this.MsUnits.Checked = false;
            this.LSBUnits.Checked = false;
            this.byAccelUnits = 0x02;
            this.plot1.YAxes["Y-Axis 7"].TitleText = "g";            
            bResetAccelPlotter = true;
            this.ResetPLotter();
            bResetAccelPlotter = false;
            ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).TextFormatting.Precision = 3;
            // Range 1 gives ±4, 2 gives ±8, 3 gives ±16, and anything else ±2. Each branch sets
            // both limits to that bound, the span limit to twice it, and the visible range to
            // start at the negative bound.
            if (this.Range == 1)
            {
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMinLowerValue = -4;
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMaxUpperValue = 4;
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitSpanUpperValue = 8;
                plotSetRangeYAxis(-4, 8);
            }
            else if (this.Range == 2)
            {
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMinLowerValue = -8;
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMaxUpperValue = 8;
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitSpanUpperValue = 16;
                plotSetRangeYAxis(-8, 16);
            }
            else if (this.Range == 3)
            {
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMinLowerValue = -16;
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMaxUpperValue = 16;
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitSpanUpperValue = 32;
                plotSetRangeYAxis(-16, 32);
            }
            else
            {
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMinLowerValue = -2;
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMaxUpperValue = 2;
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitSpanUpperValue = 4;
                plotSetRangeYAxis(-2, 4);
            }
        }
        /// <summary>
        /// Same pattern for m/s2 with precision 2. Every bound is ten times the g one for the same
        /// Range, so Range 2 gives -80 to 80 with span 160.
        /// </summary>
        public void MsUnitsReset()
        {
            this.MsUnits.Checked = true;
            this.Gunit.Checked = false;
            this.LSBUnits.Checked = false;
            this.byAccelUnits = 0x03;
            this.plot1.YAxes["Y-Axis 7"].TitleText = "m / s2";           
            bResetAccelPlotter = true;
            this.ResetPLotter();
            bResetAccelPlotter = false;
            ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).TextFormatting.Precision = 2;
            // An unlisted Range falls to the last branch, ±20 with span 40.
            if (this.Range == 1)
            {
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMinLowerValue = -40;
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMaxUpperValue = 40;
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitSpanUpperValue = 80;
                this.plotSetRangeYAxis(-40, 80);
            }
            else if (this.Range == 2)
            {
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMinLowerValue = -80;
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMaxUpperValue = 80;
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitSpanUpperValue = 160;
                this.plotSetRangeYAxis(-80, 160);
            }
            else if (this.Range == 3)
            {
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMinLowerValue = -160;
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMaxUpperValue = 160;
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitSpanUpperValue = 320;
                this.plotSetRangeYAxis(-160, 320);
            }
            else
            {
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMinLowerValue = -20;
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMaxUpperValue = 20;
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitSpanUpperValue = 40;
                this.plotSetRangeYAxis(-20, 40);
            }
        }
        /// <summary>
        /// Adds one sample of the main three traces, both interrupt lines and, in bit mode, the
        /// eight bit values, all at the same x before it advances.
        /// </summary>
        public void addDataToChannel(double x, double y, double z, double int1, double int2, params double[] uCInt)
        {
            lock (_obj)
            {
                // xvalue is compared as a double. With PlotterResetSamples at 0 the remainder is NaN,
                // the test is false, and nothing is cleared here. With a positive value such as
                // 1000, the plot is cleared at samples 0, 1000, 2000 and so on.
                if (xvalue % PlotterResetSamples == 0)
                {
                    this.plot1.ClearAllData();
                }
                // Only visible channels receive points, so a hidden trace shows a gap over every
                // sample taken while it was off.
                if (this.plot1.Channels[0].Visible == true)
                {
                    this.plot1.Channels[0].AddXY(xvalue, x);
                }
                if (this.plot1.Channels[1].Visible == true)
                {
                    this.plot1.Channels[1].AddXY(xvalue, y);
                }
                if (this.plot1.Channels[2].Visible == true)
                {
                    this.plot1.Channels[2].AddXY(xvalue, z);
                }
                // Channel 11 is the trace on "Y-Axis int2" and channel 12 the trace on "Y-Axis
                // int1", so int2 is written before int1 here.
                if (this.plot1.Channels[11].Visible == true)
                {
                    this.plot1.Channels[11].AddXY(xvalue, int2);
                }
                if (this.plot1.Channels[12].Visible == true)
                {
                    this.plot1.Channels[12].AddXY(xvalue, int1);
                }
                // uCInt is read only in bit mode; in two-line mode its contents, or a missing
                // array, do not matter.
                if (MicrocontrollerInterruptsEnable)
                {
                    AddDataToMicroIntChannels(uCInt);
                }
                // Incremented after the adds, so the first sample after a reset lands at x = 0.
                xvalue++;
            }
        }
        /// <summary>
        /// Adds one sample of the three main traces plus an optional fourth value. It shares xvalue
        /// with the other add methods, so mixing calls advances x once per call, not once per
        /// sample set.
        /// </summary>
        public void addAccelDataToChannel(double x, double y, double z, double w = 0)
        {
            lock (_obj)
            {
                if (xvalue % PlotterResetSamples == 0)
                {
                    this.plot1.ClearAllData();
                }
                if (this.plot1.Channels[0].Visible == true)
                {
                    this.plot1.Channels[0].AddXY(xvalue, x);
                }
                if (this.plot1.Channels[1].Visible == true)
                {
                    this.plot1.Channels[1].AddXY(xvalue, y);
                }
                if (this.plot1.Channels[2].Visible == true)
                {
                    this.plot1.Channels[2].AddXY(xvalue, z);
                }
                // Channel 3 is the trace docked on "Y-Axis intD". w reaches it only while that
                // channel is visible and _isImuStreaming is true; otherwise w is ignored.
                if (this.plot1.Channels[3].Visible == true && _isImuStreaming)
                {
                    this.plot1.Channels[3].AddXY(xvalue, w);
                }
                xvalue++;
            }
        }
        /// <summary>
        /// Adds only the interrupt lines at the next x. Used alone, it leaves the main traces
        /// without a point at that x.
        /// </summary>
        public void addInterruptsDataToChannel(double int1, double int2, params double[] uCInt)
        {
            lock (_obj)
            {
                if (xvalue % PlotterResetSamples == 0)
                {
                    this.plot1.ClearAllData();
                }
                if (this.plot1.Channels[11].Visible == true)
                {
                    this.plot1.Channels[11].AddXY(xvalue, int2);
                }
                if (this.plot1.Channels[12].Visible == true)
                {
                    this.plot1.Channels[12].AddXY(xvalue, int1);
                }
                if (MicrocontrollerInterruptsEnable)
                {
                    AddDataToMicroIntChannels(uCInt);
                }
                xvalue++;
            }
        }
        /// <summary>
        /// Maps bit k of uCInt to the trace whose axis is titled "Bit k": indexes 0–3 go to
        /// channels 6, 5, 4, 3 and indexes 4–7 go to channels 7, 8, 9, 10. A null array is skipped.
        /// Each visible channel reads its own index, so with channel 10 visible the array needs all
        /// eight entries.
        /// </summary>
        private void AddDataToMicroIntChannels(params double[] uCInt)
        {
            if (uCInt != null)
            {
                if (this.plot1.Channels[3].Visible == true)
                {
                    this.plot1.Channels[3].AddXY(xvalue, uCInt[3]);
                }
                if (this.plot1.Channels[4].Visible == true)
                {
                    this.plot1.Channels[4].AddXY(xvalue, uCInt[2]);
                }
                if (this.plot1.Channels[5].Visible == true)
                {
                    this.plot1.Channels[5].AddXY(xvalue, uCInt[1]);
                }
                if (this.plot1.Channels[6].Visible == true)
                {
                    this.plot1.Channels[6].AddXY(xvalue, uCInt[0]);
                }
                if (this.plot1.Channels[7].Visible == true)
                {
                    this.plot1.Channels[7].AddXY(xvalue, uCInt[4]);
                }
                if (this.plot1.Channels[8].Visible == true)
                {
                    this.plot1.Channels[8].AddXY(xvalue, uCInt[5]);
                }
                if (this.plot1.Channels[9].Visible == true)
                {
                    this.plot1.Channels[9].AddXY(xvalue, uCInt[6]);
                }
                if (this.plot1.Channels[10].Visible == true)
                {
                    this.plot1.Channels[10].AddXY(xvalue, uCInt[7]);
                }
            }
        }
        /// <summary>
        /// Generic path: value[i] goes to Channels[i] in order. The array must not be longer than
        /// the channel count, and values for hidden channels are dropped.
        /// </summary>
        public void addData(params double[] value)
        {
            lock (_obj)
            {
                if (xvalue % PlotterResetSamples == 0)
                {
                    this.plot1.ClearAllData();
                }
                for (int i = 0; i < value.Length; i++)
                {
                    if (this.plot1.Channels[i].Visible == true)
                    {
                        this.plot1.Channels[i].AddXY(xvalue, value[i]);
                    }
                }
                xvalue++;
            }
        }
        /// <summary>
        /// Detaches the handler this class attaches for group 0 (axes), 1 (units) or 2 (colours)
        /// from every item. Any other group value does nothing. Handlers wired in
        /// InitializeComponent stay attached, because removing a delegate that was never added
        /// leaves the event unchanged.
        /// </summary>
        void UnsubscribeEvents(Syncfusion.Windows.Forms.Tools.XPMenus.BarItems barItems, int groupIndex)
        {
            foreach (Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem in barItems)
            {
                switch (groupIndex)
                {
                    case 0:
                        barItem.Click -= new System.EventHandler(AxesBarItem_Click);
                        break;
                    case 1:
                        barItem.Click -= new System.EventHandler(UnitBarItem_Click);
                        break;
                    case 2:
                        barItem.Click -= new System.EventHandler(AxesColorChanged_Click);
                        break;
                }
            }
        }
        /// <summary>
        /// Appends noofchannels new traces after the thirteen already in plot1, with TitleText
        /// "Channel0" upwards, all bound to "Y-Axis 0". Then it calls ChannelColor.
        /// </summary>
        public void AddChannels(int noofchannels)
        {
            Iocomp.Classes.PlotChannelTrace[] channels = new Iocomp.Classes.PlotChannelTrace[noofchannels];
            for (int i = 0; i < noofchannels; i++)
            {
                Iocomp.Classes.PlotChannelTrace ch0 = new Iocomp.Classes.PlotChannelTrace();
                channels[i] = ch0;
                channels[i].Visible = true;
                channels[i].CanFocus = false;
                channels[i].ContextMenuEnabled = false;
                channels[i].TitleText = "Channel" + Convert.ToString(i);
                channels[i].UserCanEdit = false;
                channels[i].VisibleInLegend = false;
                channels[i].YAxisName = "Y-Axis 0";
                this.plot1.Channels.Add(channels[i]);
            }
            this.ChannelColor(noofchannels);
        }
        /// <summary>
        /// Writes colours to the first entries of plot1.Channels. With 4 channels: index 0 Aqua,
        /// then green, yellow, red. With any other count: index 0 green, 1 yellow, 2 red.
        /// </summary>
        private void ChannelColor(int noofchannels)
        {
            int index = 0;
            if (noofchannels == 4)
            {
                plot1.Channels[index++].Color = System.Drawing.Color.Aqua;
            }
            plot1.Channels[index++].Color = System.Drawing.Color.FromArgb(0, 255, 0);
            plot1.Channels[index++].Color = System.Drawing.Color.Yellow;
            plot1.Channels[index].Color = System.Drawing.Color.Red;
        }

        /// <summary>
        /// Applies the clicked unit by its text, then raises UnitChangedEvent with the same text.
        /// </summary>
        private void UnitBarItem_Click(object sender, EventArgs e)
        {
            Syncfusion.Windows.Forms.Tools.XPMenus.BarItem item = (Syncfusion.Windows.Forms.Tools.XPMenus.BarItem)sender;
            SelectedUnit(item.Text);
            UnitChangedEvent.Invoke(item.Text);
        }
        /// <summary>
        /// Toggles the item and shows or hides the channel whose Name equals the item text.
        /// AxesNames sets those channel names, so the lookup works for the items AxesNames built.
        /// </summary>
        private void AxesBarItem_Click(object sender, EventArgs e)
        {
            Syncfusion.Windows.Forms.Tools.XPMenus.BarItem item = (Syncfusion.Windows.Forms.Tools.XPMenus.BarItem)sender;
            item.Checked = !item.Checked;
            this.plot1.Channels[item.Text].Visible = item.Checked;
        }
        /// <summary>
        /// Recolours the channel named like the item, and the item's text to match. Cancelling the
        /// dialog changes neither.
        /// </summary>
        private void AxesColorChanged_Click(object sender, EventArgs e)
        {
            Syncfusion.Windows.Forms.Tools.XPMenus.BarItem item = (Syncfusion.Windows.Forms.Tools.XPMenus.BarItem)sender;
            DialogResult result = this.ColorSelector.ShowDialog();
            if (result == DialogResult.OK)
            {
                this.plot1.Channels[item.Text].Color = this.ColorSelector.Color;
                item.CustomNormalTextColor = this.ColorSelector.Color;
            }
        }
        /// <summary>
        /// Rebuilds the Units submenu. Handlers are detached before Clear so the removed items keep
        /// no reference back to this control. Null or empty input leaves the menu empty and keeps
        /// the previous _unitsList.
        /// </summary>
        public void UnitNames(List<string> units)
        {
            UnsubscribeEvents(Units.Items, 1);
            Units.Items.Clear();
            if (units != null && units.Count > 0)
            {
                _unitsList = units;
                Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] unitsBarItem = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[units.Count];
                for (int i = 0; i < units.Count; i++)
                {
                    Syncfusion.Windows.Forms.Tools.XPMenus.BarItem item = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
                    item.Text = units[i];
                    item.Click += new EventHandler(UnitBarItem_Click);
                    unitsBarItem[i] = item;
                }
                // The first unit starts checked, so SelectedUnit has a valid item to uncheck on
                // the first change.
                _selectedUnitIndex = 0;
                unitsBarItem[_selectedUnitIndex].Checked = true;
                Units.Items.AddRange(unitsBarItem);
            }
        }
        /// <summary>
        /// Finds the unit by exact text in _unitsList, so the name must be one that was passed to
        /// UnitNames. The chart is cleared under the data lock, because the plotted points are in
        /// the previous unit.
        /// </summary>
        public void SelectedUnit(string unitName)
        {
            Units.Items[_selectedUnitIndex].Checked = false;
            _selectedUnitIndex = _unitsList.FindIndex(str => str == unitName);
            Units.Items[_selectedUnitIndex].Checked = true;
            this.plot1.YAxes["Y-Axis 7"].TitleText = unitName;
            lock (_obj)
            {
                this.plot1.ClearAllData();
            }
        }
        /// <summary>
        /// Builds one checked menu item for each of the first _numberOfAxes names, and gives the
        /// matching channel that name so AxesBarItem_Click can find it by text. axesName needs at
        /// least that many entries, and each renamed channel is made visible again.
        /// </summary>
        public void AxesNames(List<string> axesName)
        {
            UnsubscribeEvents(AccelAxis.Items, 0);
            Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] axesItems = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[_numberOfAxes];
            for (int i = 0; i < _numberOfAxes; i++)
            {
                Syncfusion.Windows.Forms.Tools.XPMenus.BarItem item = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
                item.Text = axesName[i];
                item.Checked = true;
                item.Click += new EventHandler(AxesBarItem_Click);
                axesItems[i] = item;
                this.plot1.Channels[i].Name = axesName[i];
                this.plot1.Channels[i].Visible = true;
            }
            // The old items are cleared only after the loop, then replaced in one AddRange.
            AccelAxis.Items.Clear();
            AccelAxis.Items.AddRange(axesItems);
            this.ConfigureAxesColor(axesName);
        }
        /// <summary>
        /// Same pattern for the Color submenu. Each new item's text colour comes from SetColor, and
        /// clicking it opens the colour dialog through AxesColorChanged_Click.
        /// </summary>
        void ConfigureAxesColor(List<string> axesName)
        {
            UnsubscribeEvents(Color.Items, 2);
            Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] axesItems = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[_numberOfAxes];
            for (int i = 0; i < _numberOfAxes; i++)
            {
                Syncfusion.Windows.Forms.Tools.XPMenus.BarItem item = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
                item.Text = axesName[i];
                SetColor(item, i);
                item.Click += new EventHandler(AxesColorChanged_Click);
                axesItems[i] = item;
            }
            Color.Items.Clear();
            Color.Items.AddRange(axesItems);
        }
        /// <summary>
        /// With 4 axes the index is used as is; otherwise it is shifted up by one. For three axes
        /// that gives index 0 green, 1 yellow, 2 red, the same order as ChannelColor. Indexes past
        /// the table keep the initial Red.
        /// </summary>
        private void SetColor(Syncfusion.Windows.Forms.Tools.XPMenus.BarItem item, int index)
        {
            System.Drawing.Color color = System.Drawing.Color.Red;
            int indx = _numberOfAxes == 4 ? index : index + 1;
            switch (indx)
            {
                case 0:
                    color = System.Drawing.Color.Aqua;
                    break;
                case 1:
                    color = System.Drawing.Color.FromArgb(0, 255, 0);
                    break;
                case 2:
                    color = System.Drawing.Color.Yellow;
                    break;
                case 3:
                    color = System.Drawing.Color.Red;
                    break;
            }
            item.CustomNormalTextColor = color;
        }
        /// <summary>
        /// All four limits are switched off while the new bounds and range are written, then
        /// switched back on. The new minimum and span are therefore not held to the old limits
        /// part-way through the change.
        /// </summary>
        private void SetYAxisRange()
        {
            this.plot1.YAxes["Y-Axis 7"].ScaleRange.LimitMaxUpperEnabled = false;
            this.plot1.YAxes["Y-Axis 7"].ScaleRange.LimitMinLowerEnabled = false;
            this.plot1.YAxes["Y-Axis 7"].ScaleRange.LimitSpanLowerEnabled = false;
            this.plot1.YAxes["Y-Axis 7"].ScaleRange.LimitSpanUpperEnabled = false;
            this.plot1.YAxes["Y-Axis 7"].ScaleRange.LimitMinLowerValue = _yMin;
            this.plot1.YAxes["Y-Axis 7"].ScaleRange.LimitMaxUpperValue = _yMin + _ySpan;
            this.plot1.YAxes["Y-Axis 7"].ScaleRange.LimitSpanUpperValue = _ySpan;
            this.plot1.YAxes["Y-Axis 7"].Min = _yMin;
            this.plot1.YAxes["Y-Axis 7"].Span = _ySpan;
            this.plot1.YAxes["Y-Axis 7"].TextFormatting.Precision = _yPrecision;
            this.plot1.YAxes["Y-Axis 7"].ScaleRange.LimitMaxUpperEnabled = true;
            this.plot1.YAxes["Y-Axis 7"].ScaleRange.LimitMinLowerEnabled = true;
            this.plot1.YAxes["Y-Axis 7"].ScaleRange.LimitSpanLowerEnabled = true;
            this.plot1.YAxes["Y-Axis 7"].ScaleRange.LimitSpanUpperEnabled = true;
        }
        /// <summary>
        /// Span is |yMin| + yMax, which equals yMax − yMin only when yMin ≤ 0. For example, (-2, 2,
        /// 3) gives span 4, an upper limit of 2 and three decimals.
        /// </summary>
        public void SetYAxisRange(double yMin, double yMax, int precision)
        {
            _yMin = yMin;
            _ySpan = Math.Abs(yMin) + yMax;
            _yPrecision = precision;
            this.SetYAxisRange();
        }
        
        /// <summary>
        /// Counterpart of plotPause. AccelPlay_Click calls it when leaving the paused state,
        /// turning X tracking back on with resume restoring enabled.
        /// </summary>
        public void plotPlay()
        {
            this.plot1.XAxes["X-Axis 1"].Tracking.RestoreValuesOnResume = true;
            this.plot1.XAxes["X-Axis 1"].Tracking.Enabled = true;
            this.plot1.XAxes["X-Axis 1"].Tracking.UpdateResumeValues();
        }
        /// <summary>
        /// Selects the plot's plain select tool; the zoom-box and data-cursor handlers call it to
        /// leave their mode.
        /// </summary>
        public void Cursor()
        {
            this.plot1.ToolBarAdapter.DoButtonClickSelect();
        }
        /// <summary>
        /// Moves the x window directly. For example, (0, 500) shows samples 0 to 500.
        /// </summary>
        public void plotSetRangeXAxis(double Xmin, double span)
        {
            this.plot1.XAxes[0].Min = Xmin;
            this.plot1.XAxes[0].Span = span;
        }

        /// <summary>
        /// Like the other ToolBarAdapter wrappers below, it triggers the plot's own toolbar
        /// command, so the Syncfusion buttons behave like the plot's built-in toolbar.
        /// </summary>
        public void plotSaveImage()
        {
            this.plot1.ToolBarAdapter.DoButtonClickSave();
        }
        void PrintPreview()
        {
            this.plot1.ToolBarAdapter.DoButtonClickPrintPreview();
        }
        void AxesScroll()
        {
            this.plot1.ToolBarAdapter.DoButtonClickAxesScroll();
        }
        void plotPause()
        {
            this.plot1.ToolBarAdapter.DoButtonClickTrackingPause();
        }
        void AxesZoom()
        {
            this.plot1.ToolBarAdapter.DoButtonClickAxesZoom();
        }
        /// <summary>
        /// Zooms the main axis by 0.5 only while the major tick spacing is above one unit of the
        /// last shown decimal. Precision 3 gives a floor of 0.001, and precision 0 a floor of 1.
        /// </summary>
        void zoomIn()
        {
            double minIncrement = 1 / Math.Pow(10, this.plot1.YAxes["Y-Axis 7"].TextFormatting.Precision);
            if (this.plot1.YAxes["Y-Axis 7"].ScaleDisplay.MajorIncrement > minIncrement)
                this.plot1.YAxes["Y-Axis 7"].Zoom(0.5); 
        }

        /// <summary>
        /// Factor 2 is the inverse of zoomIn's 0.5; no spacing check is applied in this direction.
        /// </summary>
        void zoomOut()
        {
            this.plot1.YAxes["Y-Axis 7"].Zoom(2);
        } 

        void zoomBox()
        {
            this.plot1.ToolBarAdapter.DoButtonClickZoomBox();
        }
        /// <summary>
        /// Saves only the main axis's properties. The folder under local application data must
        /// already exist, and any I/O error reaches the caller.
        /// </summary>
        public void SavePlotterSettings(string fileName)
        {
            string filePath = Path.Combine(_localFolderPath, fileName);
            using (System.IO.StreamWriter file = new System.IO.StreamWriter(filePath))
            {
                this.plot1.YAxes["Y-Axis 7"].SavePropertiesToStream(file);
            }
        }

        /// <summary>
        /// Only a missing file is caught and logged. Other errors, such as a missing directory,
        /// reach the caller. Both blocks read the same path into the main axis.
        /// </summary>
        public void LoadPlotterSettings(string fileName)
        {
            try
            {
                string filePath = Path.Combine(_localFolderPath, fileName);
                using (System.IO.StreamReader file = new System.IO.StreamReader(filePath))
                {
                    this.plot1.YAxes["Y-Axis 7"].LoadPropertiesFromStream(file);
                }
                using (System.IO.StreamReader file = new System.IO.StreamReader(filePath))
                {
                    this.plot1.YAxes["Y-Axis 7"].LoadPropertiesFromStream(file);
                }
            }
            catch (System.IO.FileNotFoundException exception)
            {
                BSTTraceLog.WriteLine(exception.Message);
            }
        }
        void DataCursor()
        {
            this.plot1.ToolBarAdapter.DoButtonClickDataCursor();
        }
        void Print()
        {
            this.plot1.ToolBarAdapter.DoButtonClickPrint();
        }

        /// <summary>
        /// Clears every trace and restarts x at 0 under the data lock, so no add call can plot
        /// between the clear and the counter reset.
        /// </summary>
        public void ResetPLotter()
        {
            lock (_obj)
            {
                bResetAccelPlotter = true;
                this.plot1.ClearAllData();
                xvalue = 0;                
                bResetAccelPlotter = false;

            }
        }
        /// <summary>
        /// Passes through Min 0 and Span 0 before the requested values, then ends at Ymin..Ymin +
        /// span. For example, (-8, 16) gives -8 to 8.
        /// </summary>
        public void plotSetRangeYAxis(double Ymin, double span)
        {
            this.plot1.YAxes["Y-Axis 7"].Min = 0;
            this.plot1.YAxes["Y-Axis 7"].Span = 0;
            this.plot1.YAxes["Y-Axis 7"].Min = Ymin;
            this.plot1.YAxes["Y-Axis 7"].Span = span;
        }
        
        /// <summary>
        /// Visibility alone decides whether the add methods write to a channel, so hiding it also
        /// stops its data from being stored.
        /// </summary>
        void displayChannel(int channelNumber, Boolean channelEnabledState)
        {
            this.plot1.Channels[channelNumber].Visible = channelEnabledState;
        }

        /// <summary>
        /// The fixed colour handlers share one pattern: Cancel leaves everything as is, and OK
        /// recolours one fixed channel and the menu text. Interrupt 2 maps to channel 11, the trace
        /// on "Y-Axis int2".
        /// </summary>
        public void AccelInt2Color_Click(object sender, EventArgs e)
        {
            DialogResult result = this.ColorSelector.ShowDialog();
            if (result != DialogResult.OK)
                return;
            this.plot1.Channels[11].Color = this.ColorSelector.Color;
            AccelInt2Color.CustomNormalTextColor = this.ColorSelector.Color;
        }

        /// <summary>
        /// Interrupt 1 maps to channel 12, the trace on "Y-Axis int1".
        /// </summary>
        public void AccelInt1Color_Click(object sender, EventArgs e)
        {
            DialogResult result = this.ColorSelector.ShowDialog();
            if (result != DialogResult.OK)
                return;
            this.plot1.Channels[12].Color = this.ColorSelector.Color;
            AccelInt1Color.CustomNormalTextColor = this.ColorSelector.Color;
        }

        /// <summary>
        /// Bit 3 is channel 3, which takes uCInt[3]. The W colour handler writes the same channel.
        /// </summary>
        private void AccelµCIntDColor_Click(object sender, EventArgs e)
        {
            DialogResult result = this.ColorSelector.ShowDialog();
            if (result != DialogResult.OK)
                return;
            this.plot1.Channels[3].Color = this.ColorSelector.Color;
            AccelµCIntDColor.CustomNormalTextColor = this.ColorSelector.Color;
        }

        /// <summary>
        /// Bit 2 is channel 4, which takes uCInt[2].
        /// </summary>
        private void AccelµCIntCColor_Click(object sender, EventArgs e)
        {
            DialogResult result = this.ColorSelector.ShowDialog();
            if (result != DialogResult.OK)
                return;
            this.plot1.Channels[4].Color = this.ColorSelector.Color;
            AccelµCIntCColor.CustomNormalTextColor = this.ColorSelector.Color;
        }

        /// <summary>
        /// Bit 1 is channel 5, which takes uCInt[1].
        /// </summary>
        private void AccelµCIntBColor_Click(object sender, EventArgs e)
        {
            DialogResult result = this.ColorSelector.ShowDialog();
            if (result != DialogResult.OK)
                return;
            this.plot1.Channels[5].Color = this.ColorSelector.Color;
            AccelµCIntBColor.CustomNormalTextColor = this.ColorSelector.Color;
        }

        /// <summary>
        /// Bit 0 is channel 6, which takes uCInt[0].
        /// </summary>
        private void AccelµCIntAColor_Click(object sender, EventArgs e)
        {
            DialogResult result = this.ColorSelector.ShowDialog();
            if (result != DialogResult.OK)
                return;
            this.plot1.Channels[6].Color = this.ColorSelector.Color;
            AccelµCIntAColor.CustomNormalTextColor = this.ColorSelector.Color;
        }

        /// <summary>
        /// Bit 7 is channel 10, which takes uCInt[7].
        /// </summary>
        private void AccelµCIntHColor_Click(object sender, EventArgs e)
        {
            DialogResult result = this.ColorSelector.ShowDialog();
            if (result != DialogResult.OK)
                return;
            this.plot1.Channels[10].Color = this.ColorSelector.Color;
            AccelµCIntHColor.CustomNormalTextColor = this.ColorSelector.Color;
        }

        /// <summary>
        /// Bit 6 is channel 9, which takes uCInt[6].
        /// </summary>
        private void AccelµCIntGColor_Click(object sender, EventArgs e)
        {
            DialogResult result = this.ColorSelector.ShowDialog();
            if (result != DialogResult.OK)
                return;
            this.plot1.Channels[9].Color = this.ColorSelector.Color;
            AccelµCIntGColor.CustomNormalTextColor = this.ColorSelector.Color;
        }

        /// <summary>
        /// Bit 5 is channel 8, which takes uCInt[5].
        /// </summary>
        private void AccelµCIntFColor_Click(object sender, EventArgs e)
        {
            DialogResult result = this.ColorSelector.ShowDialog();
            if (result != DialogResult.OK)
                return;
            this.plot1.Channels[8].Color = this.ColorSelector.Color;
            AccelµCIntFColor.CustomNormalTextColor = this.ColorSelector.Color;
        }

        /// <summary>
        /// Bit 4 is channel 7, which takes uCInt[4].
        /// </summary>
        private void AccelµCIntEColor_Click(object sender, EventArgs e)
        {
            DialogResult result = this.ColorSelector.ShowDialog();
            if (result != DialogResult.OK)
                return;
            this.plot1.Channels[7].Color = this.ColorSelector.Color;
            AccelµCIntEColor.CustomNormalTextColor = this.ColorSelector.Color;
        }

        /// <summary>
        /// Z is channel 2, the third main trace.
        /// </summary>
        public void AccelZaxisColor_Click(object sender, EventArgs e)
        {
            DialogResult result = this.ColorSelector.ShowDialog();
            if (result != DialogResult.OK) return;
            plot1.Channels[2].Color = this.ColorSelector.Color;
            AccelZaxisColor.CustomNormalTextColor = this.ColorSelector.Color;
        }

        /// <summary>
        /// W is channel 3, the same trace that Bit 3 colours.
        /// </summary>
        public void ImuWaxisColor_Click(object sender, EventArgs e)
        {
            DialogResult result = this.ColorSelector.ShowDialog();
            if (result != DialogResult.OK) return;
            plot1.Channels[3].Color = this.ColorSelector.Color;
            ImuWaxisColor.CustomNormalTextColor = this.ColorSelector.Color;
        }

        /// <summary>
        /// Y is channel 1.
        /// </summary>
        public void AccelYaxisColor_Click(object sender, EventArgs e)
        {
            DialogResult result = this.ColorSelector.ShowDialog();
            if (result != DialogResult.OK) return;
            plot1.Channels[1].Color = this.ColorSelector.Color;
            AccelYaxisColor.CustomNormalTextColor = this.ColorSelector.Color;
        }

        /// <summary>
        /// X is channel 0.
        /// </summary>
        public void AccelXaxisColor_Click(object sender, EventArgs e)
        {
            DialogResult result = this.ColorSelector.ShowDialog();
            if (result != DialogResult.OK) return;
            plot1.Channels[0].Color = this.ColorSelector.Color;
            AccelXaxisColor.CustomNormalTextColor = this.ColorSelector.Color;
        }

        /// <summary>
        /// Acts only when LSB is not already selected, so a repeat click keeps the current zoom and
        /// data.
        /// </summary>
        private void LSBUnits_Click(object sender, EventArgs e)
        {
            if (!this.LSBUnits.Checked)
            {
                this.LSBUnits.Checked = true;
                this.Gunit.Checked = false;
                this.MsUnits.Checked = false;
                this.byAccelUnits = 0x01;
                this.plot1.YAxes["Y-Axis 7"].TitleText = "LSB";
                // Same ±2^(Resolution−1) bounds as LSBUnitsReset; for example, Resolution 16 gives
                // -32768 to 32768 with span 65536.
                double resolution = Math.Pow(2, (double)(this.Resolution - 1));
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMinLowerValue = -resolution;
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMaxUpperValue = resolution;
                ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitSpanUpperValue = resolution * 2;
                this.plotSetRangeYAxis(-resolution, (resolution * 2));
                this.plot1.YAxes["Y-Axis 7"].TextFormatting.Precision = 0;
                bResetAccelPlotter = true;
                this.ResetPLotter();
                bResetAccelPlotter = false;
            }
        }
        /// <summary>
        /// Clears the chart before changing the scale, so no points from the old unit are drawn
        /// against the g axis. A repeat click on g does nothing.
        /// </summary>
        public void Gunit_Click(object sender, EventArgs e)
        {
            if (!this.Gunit.Checked)
            {
                this.Gunit.Checked = true;
                this.MsUnits.Checked = false;
                this.LSBUnits.Checked = false;
                this.byAccelUnits = 0x02;
                this.plot1.YAxes["Y-Axis 7"].TitleText = "g";
                bResetAccelPlotter = true;
                this.ResetPLotter();
                bResetAccelPlotter = false;
                this.plot1.YAxes["Y-Axis 7"].TextFormatting.Precision = 3;
                // Range 2 gives limits ±8, a span limit of 16 and an axis from -8 to 8. An
                // unlisted range such as 0 falls to ±2.
                if(this.Range == 1)
                {
                    ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMinLowerValue = -4;
                    ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMaxUpperValue = 4;
                    ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitSpanUpperValue = 8;
                    this.plotSetRangeYAxis(-4,8);
                }else if (this.Range == 2)
                {
                    ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMinLowerValue = -8;
                    ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMaxUpperValue = 8;
                    ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitSpanUpperValue = 16;
                    this.plotSetRangeYAxis(-8, 16);
                }
                else if (this.Range == 3)
                {
                    ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMinLowerValue = -16;
                    ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMaxUpperValue = 16;
                    ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitSpanUpperValue = 32;
                    this.plotSetRangeYAxis(-16, 32);
                }
                else
                {
                    ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMinLowerValue = -2;
                    ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMaxUpperValue = 2;
                    ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitSpanUpperValue = 4;
                    this.plotSetRangeYAxis(-2, 4);  
                }
            }
        }
        /// <summary>
        /// Runs only when m/s2 is not yet selected. The bounds are ten times the g ones for the
        /// same Range.
        /// </summary>
        private void MsUnits_Click(object sender, EventArgs e)
        {
            if (!this.MsUnits.Checked)
            {
                this.MsUnits.Checked = true;
                this.Gunit.Checked = false;
                this.LSBUnits.Checked = false;
                this.byAccelUnits = 0x03;
                this.plot1.YAxes["Y-Axis 7"].TitleText = "m / s2";
                bResetAccelPlotter = true;
                this.ResetPLotter();
                bResetAccelPlotter = false;
                this.plot1.YAxes["Y-Axis 7"].TextFormatting.Precision = 2;
                // Range 3 gives -160 to 160 with span 320; any range outside 1–3 gives ±20.
                if (this.Range == 1)
                {
                    ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMinLowerValue = -40;
                    ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMaxUpperValue = 40;
                    ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitSpanUpperValue = 80;
                    this.plotSetRangeYAxis(-40, 80);
                }
                else if (this.Range == 2)
                {
                    ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMinLowerValue = -80;
                    ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMaxUpperValue = 80;
                    ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitSpanUpperValue = 160;
                    this.plotSetRangeYAxis(-80, 160);
                }
                else if (this.Range == 3)
                {
                    ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMinLowerValue = -160;
                    ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMaxUpperValue = 160;
                    ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitSpanUpperValue = 320;
                    this.plotSetRangeYAxis(-160, 320);
                }
                else
                {
                    ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMinLowerValue = -20;
                    ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitMaxUpperValue = 20;
                    ((Iocomp.Classes.PlotAxis)this.plot1.YAxes["Y-Axis 7"]).ScaleRange.LimitSpanUpperValue = 40;
                    this.plotSetRangeYAxis(-20, 40);
                }
            }
        }

        /// <summary>
        /// Goes through zoomIn, so its precision floor also applies to toolbar clicks.
        /// </summary>
        private void AccelZoomIn_Click(object sender, EventArgs e)
        {
            this.zoomIn();
        }

        /// <summary>
        /// Scrolling always starts from a paused chart. bPlay, the play image and tracking are
        /// switched off first, then mouse and wheel are both set to scroll along X.
        /// </summary>
        private void AccelAxesScroll_Click(object sender, EventArgs e)
        {
            bPlay = false;
            AccelPlay.ImageIndex = 0;
            this.plotPause();                      
            this.AxesScroll();
             AccelAxesScroll.Checked = true;
            AccelAxesZoom.Checked = false;
            plot1.DataViews[0].AxesControlMouseStyle = Iocomp.Types.PlotDataViewAxesControlStyle.ScrollX;
            this.plot1.DataViews[0].AxesControlWheelStyle = Iocomp.Types.PlotDataViewAxesControlStyle.ScrollX;
        }

        /// <summary>
        /// Does not resume tracking. The mouse zooms X and the wheel zooms Y, the same setup the
        /// layout methods apply.
        /// </summary>
        public void AccelAxesZoom_Click(object sender, EventArgs e)
        {
            this.AxesZoom();
            AccelAxesScroll.Checked = false;
            AccelAxesZoom.Checked = true;
            plot1.DataViews[0].AxesControlMouseStyle = Iocomp.Types.PlotDataViewAxesControlStyle.ZoomX;
            this.plot1.DataViews[0].AxesControlWheelStyle = Iocomp.Types.PlotDataViewAxesControlStyle.ZoomY;
        }

        private void AccelZoomOut_Click(object sender, EventArgs e)
        {
            this.zoomOut();
        }


        /// <summary>
        /// Zoom box and data cursor exclude each other. Turning the box on unchecks the cursor and
        /// pauses the chart; turning it off returns to the select tool without resuming.
        /// </summary>
        private void Zoombox_Click(object sender, EventArgs e)
        {
            if (AccelZoombox.Checked)
            {
                AccelZoombox.Checked = false;
                this.Cursor();
            }
            else
            {
                this.zoomBox();
                AccelZoombox.Checked = true;
                AccelDataCursor.Checked = false;
                bPlay = false;
                AccelPlay.ImageIndex = 0;
                this.plotPause();
            }
        }

        /// <summary>
        /// Unlike the zoom box, turning the data cursor on leaves tracking as it is.
        /// </summary>
        private void DataCursor_Click(object sender, EventArgs e)
        {
            if (AccelDataCursor.Checked)
            {
                AccelDataCursor.Checked = false;
                this.Cursor();
            }
            else
            {
                this.DataCursor();
                AccelZoombox.Checked = false;
                AccelDataCursor.Checked = true;
            }

        }

        private void AccelSave_Click(object sender, EventArgs e)
        {
            this.plotSaveImage();
        }

        private void AccelPrintPreview_Click(object sender, EventArgs e)
        {
            this.PrintPreview();
        }

        private void AccelPrint_Click(object sender, EventArgs e)
        {
            this.Print();
        }

        /// <summary>
        /// If X tracking is already off when the plot is clicked, the flag, the play image and the
        /// pause command are brought in line with that state.
        /// </summary>
        private void plot1_Click(object sender, EventArgs e)
        {
            if (this.plot1.XAxes[0].Tracking.Enabled == false)
            {
                this.bPlay = false;
                AccelPlay.ImageIndex = 0;
                this.plotPause();
            }
        }

        /// <summary>
        /// While playing, the button shows image 1; pausing switches it to image 0 and resuming
        /// back to 1.
        /// </summary>
        private void AccelPlay_Click(object sender, EventArgs e)
        {
            if (bPlay)
            {
                bPlay = false;
                AccelPlay.ImageIndex = 0;
                this.plotPause();
            }
            else
            {
                bPlay = true;
                AccelPlay.ImageIndex = 1;
                this.plotPlay();
            }
        }
        /// <summary>
        /// Both parts become visible only when both are hidden. Any other mix, such as title shown
        /// and scale hidden, hides both.
        /// </summary>
        private void plot1_KeyPress(object sender, KeyPressEventArgs e)
        {
            byte theKey = (byte)e.KeyChar;
            if (Control.ModifierKeys == Keys.Shift && theKey == 83) //SHIFT + S
            {
                if ((this.plot1.XAxes[0].Title.Visible == false)
                         && (this.plot1.XAxes[0].ScaleDisplay.Visible == false))
                {
                    this.plot1.XAxes[0].Title.Visible = true;
                    this.plot1.XAxes[0].ScaleDisplay.Visible = true;
                }
                else
                {
                    this.plot1.XAxes[0].Title.Visible = false;
                    this.plot1.XAxes[0].ScaleDisplay.Visible = false;
                }
            }
        }

        /// <summary>
        /// Sets up the interrupt axis layout and stores both flags that the click handlers read
        /// later. enable selects the eight-bit layout. The second flag picks fixed ten slots (true)
        /// or slots read from the current dock positions (false), and it is also stored in
        /// IsBmi260.
        /// </summary>
        public void getAccelDockPosition(bool enable,bool _isBmi260 = false)
        {
            this.MicrocontrollerInterruptsEnable = enable;
            this.IsBmi260 = _isBmi260;
            if (enable)
            {
                this.plot1.YAxes["Y-Axis intD"].Visible = enable;
                this.plot1.YAxes["Y-Axis intC"].Visible = enable;
                this.plot1.YAxes["Y-Axis intB"].Visible = enable;
                this.plot1.YAxes["Y-Axis intA"].Visible = enable;
                this.plot1.YAxes["Y-Axis intH"].Visible = enable;
                this.plot1.YAxes["Y-Axis intG"].Visible = enable;
                this.plot1.YAxes["Y-Axis intF"].Visible = enable;
                this.plot1.YAxes["Y-Axis intE"].Visible = enable;
                // In this layout the bit and interrupt axes each take a fixed slot, from 0.02–0.09
                // up to 0.9–0.99, and the main axis is hidden.
                if (_isBmi260)
                {
                    GetDockPositionAndColorBmi260();
                    ResetPlotAreaBmi260();
                    this.plot1.YAxes["Y-Axis 7"].Visible = !enable;
                }
                else
                {
                    GetDockPositionAndColor();
                    // Each PerformClick runs the item's Click handler. InitializeComponent starts
                    // these items checked, so all eight bit axes and traces end hidden, with a
                    // re-pack after each. int2 and int1 are then the only shown axes: they move to
                    // 0.02–0.06 and 0.08–0.13, and the main axis starts at 0.14.
                    this.InterruptAµC.PerformClick();
                    this.InterruptBµC.PerformClick();
                    this.InterruptCµC.PerformClick();
                    this.InterruptDµC.PerformClick();
                    this.InterruptEµC.PerformClick();
                    this.InterruptFµC.PerformClick();
                    this.InterruptGµC.PerformClick();
                    this.InterruptHµC.PerformClick();
                }
                // The bit menu and colour entries are shown in both variants of bit mode.
                this.InterruptAµC.Visible = enable;
                this.InterruptBµC.Visible = enable;
                this.InterruptCµC.Visible = enable;
                this.InterruptDµC.Visible = enable;
                this.InterruptEµC.Visible = enable;
                this.InterruptFµC.Visible = enable;
                this.InterruptGµC.Visible = enable;
                this.InterruptHµC.Visible = enable;
                this.AccelµCIntAColor.Visible = enable;
                this.AccelµCIntBColor.Visible = enable;
                this.AccelµCIntCColor.Visible = enable;
                this.AccelµCIntDColor.Visible = enable;
                this.AccelµCIntEColor.Visible = enable;
                this.AccelµCIntFColor.Visible = enable;
                this.AccelµCIntGColor.Visible = enable;
                this.AccelµCIntHColor.Visible = enable;
            }
            else
            {
                // Two-line mode: all bit axes and their menu entries are hidden.
                this.plot1.YAxes["Y-Axis intD"].Visible = enable;
                this.plot1.YAxes["Y-Axis intC"].Visible = enable;
                this.plot1.YAxes["Y-Axis intB"].Visible = enable;
                this.plot1.YAxes["Y-Axis intA"].Visible = enable;
                this.plot1.YAxes["Y-Axis intE"].Visible = enable;
                this.plot1.YAxes["Y-Axis intF"].Visible = enable;
                this.plot1.YAxes["Y-Axis intG"].Visible = enable;
                this.plot1.YAxes["Y-Axis intH"].Visible = enable;
                this.InterruptAµC.Visible = enable;
                this.InterruptBµC.Visible = enable;
                this.InterruptCµC.Visible = enable;
                this.InterruptDµC.Visible = enable;
                this.InterruptEµC.Visible = enable;
                this.InterruptFµC.Visible = enable;
                this.InterruptGµC.Visible = enable;
                this.InterruptHµC.Visible = enable;
                this.AccelµCIntAColor.Visible = enable;
                this.AccelµCIntBColor.Visible = enable;
                this.AccelµCIntCColor.Visible = enable;
                this.AccelµCIntDColor.Visible = enable;
                this.AccelµCIntEColor.Visible = enable;
                this.AccelµCIntFColor.Visible = enable;
                this.AccelµCIntGColor.Visible = enable;
                this.AccelµCIntHColor.Visible = enable;
                // This variant also hides the two interrupt axes and their menu entries, and the
                // main axis docks from the bottom (start 0).
                if (_isBmi260)
                {
                    this.plot1.YAxes["Y-Axis int2"].Visible = enable;
                    this.plot1.YAxes["Y-Axis int1"].Visible = enable;
                    this.Interrupts1.Visible = enable;
                    this.Interrupts2.Visible = enable;
                    this.AccelInt1Color.Visible = enable;
                    this.AccelInt2Color.Visible = enable;
                    var _PlotLayoutDockableDataView = (Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis 7"];
                    _PlotLayoutDockableDataView.DockPercentStart = 0;
                }
                else
                {
                    ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis int2"]).DockPercentStart = 0.02;
                    ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis int2"]).DockPercentStop = 0.08;
                    ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis int1"]).DockPercentStart = 0.08;
                    ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis int1"]).DockPercentStop = 0.16;
                    ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis 7"]).DockPercentStart = 0.16;
                    // Slots are captured from the positions just set: slot 0 is 0.02–0.08 and slot
                    // 1 is 0.08–0.16, with names int2 then int1 at the same indexes.
                    PlotArea temp0 = new PlotArea();
                    temp0._start = ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis int2"]).DockPercentStart;
                    temp0._stop = ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis int2"]).DockPercentStop;
                    _objPlotAreaList.Add(temp0);
                    _intrAreaNameList.Add("Y-Axis int2");

                    PlotArea temp1 = new PlotArea();
                    temp1._start = ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis int1"]).DockPercentStart;
                    temp1._stop = ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis int1"]).DockPercentStop;
                    _objPlotAreaList.Add(temp1);
                    _intrAreaNameList.Add("Y-Axis int1");
                }
                // Taken after the branch, so it is 0 in the first variant and 0.16 in the second.
                // ResetPlotArea returns the main axis here when both lines are shown.
                dAccmainStart = ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis 7"]).DockPercentStart;
                
                // Two on/off flags for the two-line layout, at indexes 0 and 1 to match the name
                // list.
                for (int i = 0; i < 2; i++)
                {
                    _intrAreaStatusList.Add(true);
                }
                if (!_isBmi260)
                {
                    ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis int1"]).DockPercentStart = _objPlotAreaList[1]._start;
                    ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis int1"]).DockPercentStop = _objPlotAreaList[1]._stop;
                    ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis int2"]).DockPercentStart = _objPlotAreaList[0]._start;
                    ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis int2"]).DockPercentStop = _objPlotAreaList[0]._stop;
                    // The menu text colours copy the current trace colours, so the menu shows what
                    // is drawn.
                    AccelInt1Color.CustomNormalTextColor = this.plot1.Channels[12].Color;
                    AccelInt2Color.CustomNormalTextColor = this.plot1.Channels[11].Color;
                }
                ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis 7"]).DockPercentStart = dAccmainStart;

                AccelXaxisColor.CustomNormalTextColor = this.plot1.Channels[0].Color;
                AccelYaxisColor.CustomNormalTextColor = this.plot1.Channels[1].Color;
                AccelZaxisColor.CustomNormalTextColor = this.plot1.Channels[2].Color;
                // Zoom mode with the mouse on X and the wheel on Y, and AccelBeforeZoomBox
                // attached to the data view. The bit mode attaches it through the GetDockPosition
                // methods instead.
                this.AxesZoom();
                plot1.DataViews[0].AxesControlMouseStyle = Iocomp.Types.PlotDataViewAxesControlStyle.ZoomX;
                this.plot1.DataViews[0].AxesControlWheelStyle = Iocomp.Types.PlotDataViewAxesControlStyle.ZoomY;
                plot1.DataViews["Data-View 1"].BeforeZoomBox += new Iocomp.Delegates.PlotDataViewZoomBoxEventHandler(this.AccelBeforeZoomBox);
            }
        }

        /// <summary>
        /// Builds ten fixed slots from 0.02 to 0.99, each ending 0.01 below the next start. Names
        /// go intH up to intA, then int2, then int1, all marked shown, and the trace colours are
        /// copied to the colour menu. No axis moves here; ResetPlotAreaBmi260 does that afterwards.
        /// </summary>
        public void GetDockPositionAndColorBmi260()
        {
            PlotArea temp0 = new PlotArea();
            temp0._start = 0.02;
            temp0._stop = 0.09;
            _objPlotAreaList.Add(temp0);
            _intrAreaNameList.Add("Y-Axis intH");

            PlotArea temp1 = new PlotArea();
            temp1._start = 0.1;
            temp1._stop = 0.19;
            _objPlotAreaList.Add(temp1);
            _intrAreaNameList.Add("Y-Axis intG");

            PlotArea temp2 = new PlotArea();
            temp2._start = 0.2;
            temp2._stop = 0.29;
            _objPlotAreaList.Add(temp2);
            _intrAreaNameList.Add("Y-Axis intF");

            PlotArea temp3 = new PlotArea();
            temp3._start = 0.3;
            temp3._stop = 0.39;
            _objPlotAreaList.Add(temp3);
            _intrAreaNameList.Add("Y-Axis intE");

            PlotArea temp4 = new PlotArea();
            temp4._start = 0.4;
            temp4._stop = 0.49;
            _objPlotAreaList.Add(temp4);
            _intrAreaNameList.Add("Y-Axis intD");

            PlotArea temp5 = new PlotArea();
            temp5._start = 0.5;
            temp5._stop = 0.59;
            _objPlotAreaList.Add(temp5);
            _intrAreaNameList.Add("Y-Axis intC");

            PlotArea temp6 = new PlotArea();
            temp6._start = 0.6;
            temp6._stop = 0.69;
            _objPlotAreaList.Add(temp6);
            _intrAreaNameList.Add("Y-Axis intB");

            PlotArea temp7 = new PlotArea();
            temp7._start = 0.7;
            temp7._stop = 0.79;
            _objPlotAreaList.Add(temp7);
            _intrAreaNameList.Add("Y-Axis intA");

            PlotArea temp8 = new PlotArea();
            temp8._start = 0.8;
            temp8._stop = 0.89;
            _objPlotAreaList.Add(temp8);
            _intrAreaNameList.Add("Y-Axis int2");

            PlotArea temp9 = new PlotArea();
            temp9._start = 0.9;
            temp9._stop = 0.99;
            _objPlotAreaList.Add(temp9);
            _intrAreaNameList.Add("Y-Axis int1");

            for (int i = 0; i < 10; i++)
            {
                _intrAreaStatusList.Add(true);
            }
            // Each bit entry's text colour comes from the trace its bit value is plotted on; for
            // example, Bit 0 comes from channel 6.
            AccelInt1Color.CustomNormalTextColor = this.plot1.Channels[12].Color;
            AccelInt2Color.CustomNormalTextColor = this.plot1.Channels[11].Color;
            AccelµCIntAColor.CustomNormalTextColor = this.plot1.Channels[6].Color;
            AccelµCIntBColor.CustomNormalTextColor = this.plot1.Channels[5].Color;
            AccelµCIntCColor.CustomNormalTextColor = this.plot1.Channels[4].Color;
            AccelµCIntDColor.CustomNormalTextColor = this.plot1.Channels[3].Color;
            AccelµCIntEColor.CustomNormalTextColor = this.plot1.Channels[7].Color;
            AccelµCIntFColor.CustomNormalTextColor = this.plot1.Channels[8].Color;
            AccelµCIntGColor.CustomNormalTextColor = this.plot1.Channels[9].Color;
            AccelµCIntHColor.CustomNormalTextColor = this.plot1.Channels[10].Color;
            this.AxesZoom();
            plot1.DataViews[0].AxesControlMouseStyle = Iocomp.Types.PlotDataViewAxesControlStyle.ZoomX;
            this.plot1.DataViews[0].AxesControlWheelStyle = Iocomp.Types.PlotDataViewAxesControlStyle.ZoomY;
            plot1.DataViews["Data-View 1"].BeforeZoomBox += new Iocomp.Delegates.PlotDataViewZoomBoxEventHandler(this.AccelBeforeZoomBox);
        }

        /// <summary>
        /// Takes the slots from the current dock positions of the ten axes, bottom to top: intH
        /// 0.02–0.06 up to int1 0.55–0.6, with the main axis start 0.61. It then parks int1 and
        /// int2 on slots 5 and 4 (0.32–0.37, 0.26–0.31) until the next re-pack moves them.
        /// </summary>
        public void GetDockPositionAndColor()
        {
            PlotArea temp0 = new PlotArea();
            temp0._start = ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis intH"]).DockPercentStart;
            temp0._stop = ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis intH"]).DockPercentStop;
            _objPlotAreaList.Add(temp0);
            _intrAreaNameList.Add("Y-Axis intH");

            PlotArea temp1 = new PlotArea();
            temp1._start = ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis intG"]).DockPercentStart;
            temp1._stop = ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis intG"]).DockPercentStop;
            _objPlotAreaList.Add(temp1);
            _intrAreaNameList.Add("Y-Axis intG");

            PlotArea temp2 = new PlotArea();
            temp2._start = ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis intF"]).DockPercentStart;
            temp2._stop = ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis intF"]).DockPercentStop;
            _objPlotAreaList.Add(temp2);
            _intrAreaNameList.Add("Y-Axis intF");

            PlotArea temp3 = new PlotArea();
            temp3._start = ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis intE"]).DockPercentStart;
            temp3._stop = ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis intE"]).DockPercentStop;
            _objPlotAreaList.Add(temp3);
            _intrAreaNameList.Add("Y-Axis intE");

            PlotArea temp4 = new PlotArea();
            temp4._start = ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis intD"]).DockPercentStart;
            temp4._stop = ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis intD"]).DockPercentStop;
            _objPlotAreaList.Add(temp4);
            _intrAreaNameList.Add("Y-Axis intD");

            PlotArea temp5 = new PlotArea();
            temp5._start = ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis intC"]).DockPercentStart;
            temp5._stop = ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis intC"]).DockPercentStop;
            _objPlotAreaList.Add(temp5);
            _intrAreaNameList.Add("Y-Axis intC");

            PlotArea temp6 = new PlotArea();
            temp6._start = ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis intB"]).DockPercentStart;
            temp6._stop = ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis intB"]).DockPercentStop;
            _objPlotAreaList.Add(temp6);
            _intrAreaNameList.Add("Y-Axis intB");

            PlotArea temp7 = new PlotArea();
            temp7._start = ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis intA"]).DockPercentStart;
            temp7._stop = ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis intA"]).DockPercentStop;
            _objPlotAreaList.Add(temp7);
            _intrAreaNameList.Add("Y-Axis intA");

            PlotArea temp8 = new PlotArea();
            temp8._start = ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis int2"]).DockPercentStart;
            temp8._stop = ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis int2"]).DockPercentStop;
            _objPlotAreaList.Add(temp8);
            _intrAreaNameList.Add("Y-Axis int2");

            PlotArea temp9 = new PlotArea();
            temp9._start = ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis int1"]).DockPercentStart;
            temp9._stop = ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis int1"]).DockPercentStop;
            _objPlotAreaList.Add(temp9);
            _intrAreaNameList.Add("Y-Axis int1");

            dAccmainStart = ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis 7"]).DockPercentStart;

            // All ten flags start shown; the bit click handlers that getAccelDockPosition triggers
            // afterwards switch the eight bit flags off.
            for (int i = 0; i < 10; i++)
            {
                _intrAreaStatusList.Add(true);
            }
            ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis int1"]).DockPercentStart = _objPlotAreaList[5]._start;
            ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis int1"]).DockPercentStop = _objPlotAreaList[5]._stop;
            ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis int2"]).DockPercentStart = _objPlotAreaList[4]._start;
            ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis int2"]).DockPercentStop = _objPlotAreaList[4]._stop;

            ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis 7"]).DockPercentStart = dAccmainStart;
            AccelXaxisColor.CustomNormalTextColor = this.plot1.Channels[0].Color;
            AccelYaxisColor.CustomNormalTextColor = this.plot1.Channels[1].Color;
            AccelZaxisColor.CustomNormalTextColor = this.plot1.Channels[2].Color;
            AccelInt1Color.CustomNormalTextColor = this.plot1.Channels[12].Color;
            AccelInt2Color.CustomNormalTextColor = this.plot1.Channels[11].Color;
            AccelµCIntAColor.CustomNormalTextColor = this.plot1.Channels[6].Color;
            AccelµCIntBColor.CustomNormalTextColor = this.plot1.Channels[5].Color;
            AccelµCIntCColor.CustomNormalTextColor = this.plot1.Channels[4].Color;
            AccelµCIntDColor.CustomNormalTextColor = this.plot1.Channels[3].Color;
            AccelµCIntEColor.CustomNormalTextColor = this.plot1.Channels[7].Color;
            AccelµCIntFColor.CustomNormalTextColor = this.plot1.Channels[8].Color;
            AccelµCIntGColor.CustomNormalTextColor = this.plot1.Channels[9].Color;
            AccelµCIntHColor.CustomNormalTextColor = this.plot1.Channels[10].Color;
            this.AxesZoom();
            plot1.DataViews[0].AxesControlMouseStyle = Iocomp.Types.PlotDataViewAxesControlStyle.ZoomX;
            this.plot1.DataViews[0].AxesControlWheelStyle = Iocomp.Types.PlotDataViewAxesControlStyle.ZoomY;
            plot1.DataViews["Data-View 1"].BeforeZoomBox += new Iocomp.Delegates.PlotDataViewZoomBoxEventHandler(this.AccelBeforeZoomBox);
        }

        /// <summary>
        /// Toggles the X trace; unchecking hides channel 0, so the add methods stop storing its
        /// points until it is checked again.
        /// </summary>
        private void AccelXitem_Click(object sender, EventArgs e)
        {
            if (AccelXitem.Checked == true)
            {
                AccelXitem.Checked = false;
                this.displayChannel(0, false);
            }
            else
            {
                AccelXitem.Checked = true;
                this.displayChannel(0, true);
            }
        }

        /// <summary>
        /// Toggles the Y trace on channel 1 the same way.
        /// </summary>
        private void AccelYitem_Click(object sender, EventArgs e)
        {
            if (AccelYitem.Checked == true)
            {
                AccelYitem.Checked = false;
                this.displayChannel(1, false);
            }
            else
            {
                AccelYitem.Checked = true;
                this.displayChannel(1, true);
            }
        }

        /// <summary>
        /// Toggles the Z trace on channel 2 the same way.
        /// </summary>
        private void AccelZitem_Click(object sender, EventArgs e)
        {
            if (AccelZitem.Checked == true)
            {
                AccelZitem.Checked = false;
                this.displayChannel(2, false);
            }
            else
            {
                AccelZitem.Checked = true;
                this.displayChannel(2, true);
            }
        }

        /// <summary>
        /// W shares channel 3 with the Bit 3 trace, so this also shows or hides that trace.
        /// </summary>
        private void ImuWitem_Click(object sender, EventArgs e)
        {
            if (ImuWitem.Checked == true)
            {
                ImuWitem.Checked = false;
                this.displayChannel(3, false);
            }
            else
            {
                ImuWitem.Checked = true;
                this.displayChannel(3, true);
            }
        }

        /// <summary>
        /// Flips the check mark, then applies the new state. The on/off flag is at index 9 in the
        /// ten-slot list and index 0 in the two-slot list, and the axis "Y-Axis int1" and channel
        /// 12 follow the check.
        /// </summary>
        public void Interrupts1_Click(object sender, EventArgs e)
        {
            if (Interrupts1.Checked == true)
            {
                Interrupts1.Checked = false;
            }
            else
            {
                Interrupts1.Checked = true;
            }
            if (Interrupts1.Checked == true)
            {
                if (MicrocontrollerInterruptsEnable)
                {
                    _intrAreaStatusList[9] = true;
                }
                else
                {
                    _intrAreaStatusList[0] = true;
                }
                this.plot1.YAxes["Y-Axis int1"].Visible = true;
                displayChannel(12, true);
            }
            else
            {
                if (MicrocontrollerInterruptsEnable)
                {
                    _intrAreaStatusList[9] = false;
                }
                else
                {
                    _intrAreaStatusList[0] = false;
                }
                this.plot1.YAxes["Y-Axis int1"].Visible = false;
                displayChannel(12, false);
            }
            // The handlers choose the layout routine from IsBmi260, which getAccelDockPosition
            // takes from its flag, so both follow the same layout.
            if (IsBmi260)
            {
                ResetPlotAreaBmi260();
            }
            else
            {
                ResetPlotArea();
            }
        }

        /// <summary>
        /// Same as Interrupts1_Click for the second line: flag index 8 or 1, axis "Y-Axis int2" and
        /// channel 11.
        /// </summary>
        private void Interrupts2_Click(object sender, EventArgs e)
        {
            if (Interrupts2.Checked == true)
            {
                Interrupts2.Checked = false;
            }
            else
            {
                Interrupts2.Checked = true;
            }
            if (Interrupts2.Checked == true)
            {
                if (MicrocontrollerInterruptsEnable)
                {
                    _intrAreaStatusList[8] = true;
                }
                else
                {
                    _intrAreaStatusList[1] = true;
                }
                this.plot1.YAxes["Y-Axis int2"].Visible = true;
                displayChannel(11, true);
            }
            else
            {
                if (MicrocontrollerInterruptsEnable)
                {
                    _intrAreaStatusList[8] = false;
                }
                else
                {
                    _intrAreaStatusList[1] = false;
                }
                this.plot1.YAxes["Y-Axis int2"].Visible = false;
                displayChannel(11, false);
            }
            if (IsBmi260)
            {
                ResetPlotAreaBmi260();
            }
            else
            {
                ResetPlotArea();
            }
        }

        /// <summary>
        /// Bit 3: flag index 4 is "Y-Axis intD" in the ten-slot name list, and channel 3 is its
        /// trace.
        /// </summary>
        private void InterruptDµC_Click(object sender, EventArgs e)
        {
            if (InterruptDµC.Checked == true)
            {
                InterruptDµC.Checked = false;
            }
            else
            {
                InterruptDµC.Checked = true;
            }
            if (InterruptDµC.Checked == true)
            {
                _intrAreaStatusList[4] = true;
                this.plot1.YAxes["Y-Axis intD"].Visible = true;
                displayChannel(3, true);
            }
            else
            {
                _intrAreaStatusList[4] = false;
                this.plot1.YAxes["Y-Axis intD"].Visible = false;
                displayChannel(3, false);
            }
            if (IsBmi260)
            {
                ResetPlotAreaBmi260();
            }
            else
            {
                ResetPlotArea();
            }
        }

        /// <summary>
        /// Bit 2: flag index 5 is "Y-Axis intC", with trace channel 4.
        /// </summary>
        private void InterruptCµC_Click(object sender, EventArgs e)
        {
            if (InterruptCµC.Checked == true)
            {
                InterruptCµC.Checked = false;
            }
            else
            {
                InterruptCµC.Checked = true;
            }
            if (InterruptCµC.Checked == true)
            {
                _intrAreaStatusList[5] = true;
                this.plot1.YAxes["Y-Axis intC"].Visible = true;
                displayChannel(4, true);
            }
            else
            {
                _intrAreaStatusList[5] = false;
                this.plot1.YAxes["Y-Axis intC"].Visible = false;
                displayChannel(4, false);
            }
            if (IsBmi260)
            {
                ResetPlotAreaBmi260();
            }
            else
            {
                ResetPlotArea();
            }
        }

        /// <summary>
        /// Bit 1: flag index 6 is "Y-Axis intB", with trace channel 5.
        /// </summary>
        private void InterruptBµC_Click(object sender, EventArgs e)
        {
            if (InterruptBµC.Checked == true)
            {
                InterruptBµC.Checked = false;
            }
            else
            {
                InterruptBµC.Checked = true;
            }
            if (InterruptBµC.Checked == true)
            {
                _intrAreaStatusList[6] = true;
                this.plot1.YAxes["Y-Axis intB"].Visible = true;
                displayChannel(5, true);
            }
            else
            {
                _intrAreaStatusList[6] = false;
                this.plot1.YAxes["Y-Axis intB"].Visible = false;
                displayChannel(5, false);
            }
            if (IsBmi260)
            {
                ResetPlotAreaBmi260();
            }
            else
            {
                ResetPlotArea();
            }
        }

        /// <summary>
        /// Bit 0: flag index 7 is "Y-Axis intA", with trace channel 6.
        /// </summary>
        private void InterruptAµC_Click(object sender, EventArgs e)
        {
            if (InterruptAµC.Checked == true)
            {
                InterruptAµC.Checked = false;
            }
            else
            {
                InterruptAµC.Checked = true;
            }
            if (InterruptAµC.Checked == true)
            {
                _intrAreaStatusList[7] = true;
                this.plot1.YAxes["Y-Axis intA"].Visible = true;
                displayChannel(6, true);
            }
            else
            {
                _intrAreaStatusList[7] = false;
                this.plot1.YAxes["Y-Axis intA"].Visible = false;
                displayChannel(6, false);
            }
            if (IsBmi260)
            {
                ResetPlotAreaBmi260();
            }
            else
            {
                ResetPlotArea();
            }
        }

        /// <summary>
        /// Bit 7: flag index 0 is "Y-Axis intH", the lowest slot, with trace channel 10.
        /// </summary>
        private void InterruptHµC_Click(object sender, EventArgs e)
        {
            if (InterruptHµC.Checked == true)
            {
                InterruptHµC.Checked = false;
            }
            else
            {
                InterruptHµC.Checked = true;
            }
            if (InterruptHµC.Checked == true)
            {
                _intrAreaStatusList[0] = true;
                this.plot1.YAxes["Y-Axis intH"].Visible = true;
                displayChannel(10, true);
            }
            else
            {
                _intrAreaStatusList[0] = false;
                this.plot1.YAxes["Y-Axis intH"].Visible = false;
                displayChannel(10, false);
            }
            if (IsBmi260)
            {
                ResetPlotAreaBmi260();
            }
            else
            {
                ResetPlotArea();
            }
        }

        /// <summary>
        /// Bit 6: flag index 1 is "Y-Axis intG", with trace channel 9.
        /// </summary>
        private void InterruptGµC_Click(object sender, EventArgs e)
        {
            if (InterruptGµC.Checked == true)
            {
                InterruptGµC.Checked = false;
            }
            else
            {
                InterruptGµC.Checked = true;
            }
            if (InterruptGµC.Checked == true)
            {
                _intrAreaStatusList[1] = true;
                this.plot1.YAxes["Y-Axis intG"].Visible = true;
                displayChannel(9, true);
            }
            else
            {
                _intrAreaStatusList[1] = false;
                this.plot1.YAxes["Y-Axis intG"].Visible = false;
                displayChannel(9, false);
            }
            if (IsBmi260)
            {
                ResetPlotAreaBmi260();
            }
            else
            {
                ResetPlotArea();
            }
        }

        /// <summary>
        /// Bit 5: flag index 2 is "Y-Axis intF", with trace channel 8.
        /// </summary>
        private void InterruptFµC_Click(object sender, EventArgs e)
        {
            if (InterruptFµC.Checked == true)
            {
                InterruptFµC.Checked = false;
            }
            else
            {
                InterruptFµC.Checked = true;
            }
            if (InterruptFµC.Checked == true)
            {
                _intrAreaStatusList[2] = true;
                this.plot1.YAxes["Y-Axis intF"].Visible = true;
                displayChannel(8, true);
            }
            else
            {
                _intrAreaStatusList[2] = false;
                this.plot1.YAxes["Y-Axis intF"].Visible = false;
                displayChannel(8, false);
            }
            if (IsBmi260)
            {
                ResetPlotAreaBmi260();
            }
            else
            {
                ResetPlotArea();
            }
        }

        /// <summary>
        /// Bit 4: flag index 3 is "Y-Axis intE", with trace channel 7.
        /// </summary>
        private void InterruptEµC_Click(object sender, EventArgs e)
        {
            if (InterruptEµC.Checked == true)
            {
                InterruptEµC.Checked = false;
            }
            else
            {
                InterruptEµC.Checked = true;
            }
            if (InterruptEµC.Checked == true)
            {
                _intrAreaStatusList[3] = true;
                this.plot1.YAxes["Y-Axis intE"].Visible = true;
                displayChannel(7, true);
            }
            else
            {
                _intrAreaStatusList[3] = false;
                this.plot1.YAxes["Y-Axis intE"].Visible = false;
                displayChannel(7, false);
            }
            if (IsBmi260)
            {
                ResetPlotAreaBmi260();
            }
            else
            {
                ResetPlotArea();
            }
        }
        /// <summary>
        /// Limits the zoom box by tick spacing. X spacing at or below 1 means X is at single-sample
        /// level, and Y spacing at or below 10^-precision means Y is at its last shown decimal. If
        /// both are at the floor, the box is cancelled. If only one is, the box is cancelled and
        /// only the other axis zooms to the box's extent.
        /// </summary>
        private void AccelBeforeZoomBox(object sender, Iocomp.Classes.PlotDataViewZoomBoxEventArgs e)
        {
            double minIncrement = 1 / Math.Pow(10, this.plot1.YAxes["Y-Axis 7"].TextFormatting.Precision);
            if (this.plot1.XAxes[0].ScaleDisplay.MajorIncrement <= 1 && this.plot1.YAxes["Y-Axis 7"].ScaleDisplay.MajorIncrement <= minIncrement)
            {
                e.Cancel = true;
            }
            else if (this.plot1.XAxes[0].ScaleDisplay.MajorIncrement <= 1)
            {
                // X at its floor: a zero-width rectangle with the box's top and height zooms Y
                // alone.
                e.Cancel = true;
                rect.X = e.Rectangle.X;
                rect.Y = e.Rectangle.Y;
                rect.Width = 0;
                rect.Height = e.Rectangle.Height;
                this.plot1.YAxes["Y-Axis 7"].Zoom(rect);
            }
            else if (this.plot1.YAxes["Y-Axis 7"].ScaleDisplay.MajorIncrement <= minIncrement)
            {
                // Y at its floor, for example precision 2 with floor 0.01: a zero-height rectangle
                // keeps only the box's X extent.
                e.Cancel = true;
                rect.X = e.Rectangle.X;
                rect.Y = e.Rectangle.Y;
                rect.Width = e.Rectangle.Width;
                rect.Height = 0;
                this.plot1.XAxes[0].Zoom(rect);
            }

        }

        /// <summary>
        /// Packs the shown interrupt axes into the lowest slots in list order; hidden axes keep
        /// their old position. In bit mode with intH and intG off, intF gets slot 0 (0.02–0.06),
        /// intE slot 1, and so on. With eight shown, the main axis starts at slot 8's start.
        /// </summary>
        private void ResetPlotArea()
        {
            int index = 0;
            if (MicrocontrollerInterruptsEnable)
            {
                for (int i = 0; i < 10; i++)
                {
                    if (!_intrAreaStatusList[i])
                    {
                        continue;
                    }
                    else
                    {
                        ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes[_intrAreaNameList[i]]).DockPercentStart = _objPlotAreaList[index]._start;
                        ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes[_intrAreaNameList[i]]).DockPercentStop = _objPlotAreaList[index]._stop;
                        index++;
                    }
                }
                // All ten shown: the main axis goes back to its recorded start instead of taking a
                // slot.
                if (index == 10)
                {
                    ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis 7"]).DockPercentStart = dAccmainStart;
                }
                else
                {
                    ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis 7"]).DockPercentStart = _objPlotAreaList[index]._start;
                }
            }
            else
            {
                // Two-line mode: with flag 0 off and flag 1 on, the second listed axis moves to
                // slot 0 (0.02–0.08) and the main axis starts at slot 1's start, 0.08.
                for (int i = 0; i < 2; i++)
                {
                    if (!_intrAreaStatusList[i])
                    {
                        continue;
                    }
                    else
                    {
                        ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes[_intrAreaNameList[i]]).DockPercentStart = _objPlotAreaList[index]._start;
                        ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes[_intrAreaNameList[i]]).DockPercentStop = _objPlotAreaList[index]._stop;
                        index++;
                    }
                }
                if (index == 2)
                {
                    ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis 7"]).DockPercentStart = dAccmainStart;
                }
                else
                {
                    ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis 7"]).DockPercentStart = _objPlotAreaList[index]._start;
                }
            }
        }

        /// <summary>
        /// Bit mode packs the shown axes as ResetPlotArea does but never moves the main axis, which
        /// this layout hides. Two-line mode only sets the main axis back to its recorded start,
        /// which is 0 in this layout.
        /// </summary>
        private void ResetPlotAreaBmi260()
        {
            int index = 0;
            if (MicrocontrollerInterruptsEnable)
            {
                for (int i = 0; i < 10; i++)
                {
                    if (!_intrAreaStatusList[i])
                    {
                        continue;
                    }
                    else
                    {
                        ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes[_intrAreaNameList[i]]).DockPercentStart = _objPlotAreaList[index]._start;
                        ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes[_intrAreaNameList[i]]).DockPercentStop = _objPlotAreaList[index]._stop;
                        index++;
                    }
                }
            }
            else
            {
                ((Iocomp.Classes.PlotLayoutDockableDataView)plot1.YAxes["Y-Axis 7"]).DockPercentStart = dAccmainStart;
            }
        }
    }
}
