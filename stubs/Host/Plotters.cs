// Stand-in for the host's plotter user controls (not available here): magnetometer, gyroscope,
// quaternion (IMU), power and accelerometer plotters. Each is a tool bar (Syncfusion XPToolBar
// stand-in) over an Iocomp Plot stand-in; adding data adds points to the plot's channels, one X step
// per sample.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Iocomp.Classes;
using Iocomp.Instrumentation.Plotting;
using Syncfusion.Windows.Forms.Tools.XPMenus;

namespace BSTUserControlLib
{
    /// <summary>
    /// Common part of the host plotters: tool bar, plot, channels and the sample counter.
    /// </summary>
    public abstract class HostPlotterBase : UserControl
    {
        private static readonly Color[] ChannelColors = { Color.FromArgb(0, 255, 0), Color.Yellow, Color.Red, Color.Cyan, Color.Magenta, Color.Orange };
        private readonly object _lock = new object();
        private double _x;

        /// <summary>
        /// Creates tool bar and plot with one X axis, one Y axis and a channel per name.
        /// </summary>
        protected HostPlotterBase(params string[] channelNames)
        {
            ToolBar = new XPToolBar { Dock = DockStyle.Top };
            PlotControl = new Plot { Dock = DockStyle.Fill, BackColor = Color.Black };
            PlotControl.XAxes.Add(new PlotXAxis { Name = "X-Axis 1", Min = 0, Span = 100 });
            PlotControl.YAxes.Add(new PlotYAxis { Name = "Y-Axis 1", Min = -1, Span = 2 });
            PlotControl.DataViews.Add(new PlotDataView { Name = "Data-View 1" });
            for (int i = 0; i < channelNames.Length; i++)
            {
                AddChannel(channelNames[i]);
            }
            Controls.Add(PlotControl);
            Controls.Add(ToolBar);
        }

        /// <summary>
        /// Number of samples after which the plot starts again empty (0: never).
        /// </summary>
        public double PlotterResetSamples { get; set; }

        /// <summary>
        /// The tool bar.
        /// </summary>
        protected XPToolBar ToolBar { get; }

        /// <summary>
        /// The plot.
        /// </summary>
        protected Plot PlotControl { get; }

        /// <summary>
        /// Shows the samples Xmin .. Xmin + span.
        /// </summary>
        public void plotSetRangeXAxis(double Xmin, double span)
        {
            PlotControl.XAxes[0].Min = Xmin;
            PlotControl.XAxes[0].Span = span;
        }

        /// <summary>
        /// Adds a channel on the first Y axis.
        /// </summary>
        protected PlotChannelTrace AddChannel(string name)
        {
            PlotChannelTrace channel = new PlotChannelTrace
            {
                Name = name,
                TitleText = name,
                YAxisName = PlotControl.YAxes[0].Name,
                Color = ChannelColors[PlotControl.Channels.Count % ChannelColors.Length]
            };
            PlotControl.Channels.Add(channel);
            return channel;
        }

        /// <summary>
        /// Sets the first Y axis to Ymin .. Ymin + span.
        /// </summary>
        protected void SetYRange(double yMin, double span)
        {
            PlotControl.YAxes[0].Min = yMin;
            PlotControl.YAxes[0].Span = span;
        }

        /// <summary>
        /// Adds one sample: value i to channel i (visible channels only), then steps X. The plot is
        /// emptied first each time the sample count reaches a multiple of PlotterResetSamples.
        /// </summary>
        protected void AddSample(params double[] values)
        {
            lock (_lock)
            {
                if (PlotterResetSamples > 0 && _x > 0 && _x % PlotterResetSamples == 0)
                {
                    PlotControl.ClearAllData();
                }
                for (int i = 0; i < values.Length && i < PlotControl.Channels.Count; i++)
                {
                    if (PlotControl.Channels[i].Visible)
                    {
                        PlotControl.Channels[i].AddXY(_x, values[i]);
                    }
                }
                _x++;
            }
        }

        /// <summary>
        /// Removes all points and starts X at 0 again.
        /// </summary>
        protected void Clear()
        {
            lock (_lock)
            {
                PlotControl.ClearAllData();
                _x = 0;
            }
        }

        /// <summary>
        /// Adds a tool bar item.
        /// </summary>
        protected BarItem AddBarItem(string text, EventHandler click)
        {
            BarItem item = new BarItem { Text = text };
            if (click != null)
            {
                item.Click += click;
            }
            ToolBar.Bar.Items.Add(item);
            return item;
        }

        /// <summary>
        /// Adds a tool bar drop-down of units, the first one checked; clicking a unit checks it alone
        /// and calls the handler.
        /// </summary>
        protected ParentBarItem AddUnits(string text, BarItem[] units, Action<BarItem> selected)
        {
            ParentBarItem parent = new ParentBarItem { Text = text };
            foreach (BarItem unit in units)
            {
                BarItem current = unit;
                current.Click += (s, e) => selected(current);
                parent.Items.Add(current);
            }
            units[0].Checked = true;
            ToolBar.Bar.Items.Add(parent);
            return parent;
        }

        /// <summary>
        /// Checks the item and unchecks the others.
        /// </summary>
        protected static void CheckOnly(BarItem item, params BarItem[] all)
        {
            foreach (BarItem other in all)
            {
                other.Checked = other == item;
            }
        }
    }

    /// <summary>
    /// Magnetometer plotter: X, Y, Z and the interrupt line; units LSB, µT or raw.
    /// </summary>
    public class UserControlMagPlotter : HostPlotterBase
    {
        private const double LsbLimit = 32768;
        private const double MicroTeslaLimit = 2500;

        /// <summary>
        /// Creates the plotter.
        /// </summary>
        public UserControlMagPlotter() : base("Mag X", "Mag Y", "Mag Z", "Interrupt")
        {
            MagInterrupt = PlotControl.Channels[3];
            AddBarItem("Reset", (s, e) => ResetPLotter());
            MagLSB = new BarItem { Text = "LSB" };
            MagµT = new BarItem { Text = "µT" };
            MagRaw = new BarItem { Text = "Raw" };
            MagUnits = AddUnits("Units", new[] { MagLSB, MagµT, MagRaw }, SelectUnit);
            SelectUnit(MagLSB);
        }

        /// <summary>The units drop-down.</summary>
        public ParentBarItem MagUnits { get; }

        /// <summary>Unit LSB.</summary>
        public BarItem MagLSB { get; }

        /// <summary>Unit µT.</summary>
        public BarItem MagµT { get; }

        /// <summary>Unit raw register value.</summary>
        public BarItem MagRaw { get; }

        /// <summary>The interrupt channel.</summary>
        public PlotChannelTrace MagInterrupt { get; }

        /// <summary>True while the plotter is being reset; data is not added meanwhile.</summary>
        public bool bResetMagPlotter { get; private set; }

        /// <summary>
        /// Adds one sample.
        /// </summary>
        public void addDataToChannel(double x, double y, double z, double interrupt)
        {
            AddSample(x, y, z, interrupt);
        }

        /// <summary>
        /// Empties the plot.
        /// </summary>
        public void ResetPLotter()
        {
            bResetMagPlotter = true;
            Clear();
            bResetMagPlotter = false;
        }

        private void SelectUnit(BarItem unit)
        {
            CheckOnly(unit, MagLSB, MagµT, MagRaw);
            double limit = unit == MagµT ? MicroTeslaLimit : LsbLimit;
            SetYRange(-limit, 2 * limit);
            PlotControl.YAxes[0].Title.Text = unit.Text;
            ResetPLotter();
        }
    }

    /// <summary>
    /// Gyroscope plotter: X, Y, Z and two interrupt lines; units LSB or °/s.
    /// </summary>
    public class UserControlGyroPlotter : HostPlotterBase
    {
        /// <summary>
        /// Creates the plotter.
        /// </summary>
        public UserControlGyroPlotter() : base("Gyro X", "Gyro Y", "Gyro Z", "Interrupt 1", "Interrupt 2")
        {
            AddBarItem("Reset", (s, e) => ResetPlotter());
            GyroLSB = new BarItem { Text = "LSB" };
            GyroDegPerSec = new BarItem { Text = "°/s" };
            AddUnits("Units", new[] { GyroLSB, GyroDegPerSec }, unit =>
            {
                if (unit == GyroLSB)
                {
                    GyroLSBReset();
                }
                else
                {
                    GyroDegPerSecReset(true);
                }
            });
        }

        /// <summary>The plot.</summary>
        public Plot GyroPlot => PlotControl;

        /// <summary>Unit LSB.</summary>
        public BarItem GyroLSB { get; }

        /// <summary>Unit °/s.</summary>
        public BarItem GyroDegPerSec { get; }

        /// <summary>Range code: 0 ±2000, 1 ±1000, 2 ±500, 3 ±250, 4 ±125 °/s.</summary>
        public byte Range { get; set; }

        /// <summary>Data width in bits.</summary>
        public byte Resolution { get; set; }

        /// <summary>True while the plotter is being reset; data is not added meanwhile.</summary>
        public bool bResetGyroPlotter { get; private set; }

        /// <summary>
        /// Adds one sample.
        /// </summary>
        public void addDataToChannel(double x, double y, double z, double int1, double int2)
        {
            AddSample(x, y, z, int1, int2);
        }

        /// <summary>
        /// Shows Ymin .. Ymin + span.
        /// </summary>
        public void plotSetRangeYAxis(double Ymin, double span)
        {
            SetYRange(Ymin, span);
        }

        /// <summary>
        /// Switches to LSB: the axis covers the signed range of the data width; the plot is emptied.
        /// </summary>
        public void GyroLSBReset()
        {
            CheckOnly(GyroLSB, GyroLSB, GyroDegPerSec);
            double limit = Math.Pow(2, Math.Max(1, (int)Resolution) - 1);
            SetYRange(-limit, 2 * limit);
            PlotControl.YAxes[0].Title.Text = "LSB";
            ResetPlotter();
        }

        /// <summary>
        /// Switches to °/s: the axis covers the full scale of the range code.
        /// </summary>
        /// <param name="clearData">also empty the plot</param>
        public void GyroDegPerSecReset(bool clearData)
        {
            CheckOnly(GyroDegPerSec, GyroLSB, GyroDegPerSec);
            double limit = 2000.0 / (1 << Math.Min((int)Range, 4));
            SetYRange(-limit, 2 * limit);
            PlotControl.YAxes[0].Title.Text = "°/s";
            if (clearData)
            {
                ResetPlotter();
            }
        }

        /// <summary>
        /// Empties the plot.
        /// </summary>
        public void ResetPlotter()
        {
            bResetGyroPlotter = true;
            Clear();
            bResetGyroPlotter = false;
        }
    }

    /// <summary>
    /// Quaternion plotter (head orientation, IMU fusion): X, Y, Z and W, with play/pause, zoom box,
    /// data cursor and axes zoom items.
    /// </summary>
    public class ImuUserControlPlotter : HostPlotterBase
    {
        private bool _playing = true;

        /// <summary>
        /// Creates the plotter.
        /// </summary>
        public ImuUserControlPlotter() : base("X", "Y", "Z", "W")
        {
            PlotterReset = AddBarItem("Reset", (s, e) => ResetPlotter());
            PlotterPlay = AddBarItem("Play/Pause", PlotterPlay_Click);
            PlotterPlay.ImageIndex = 1;
            PlotterZoombox = AddBarItem("Zoom Box", PlotterZoombox_Click);
            PlotterDataCursor = AddBarItem("Data Cursor", PlotterDataCursor_Click);
            PlotterAxesZoom = AddBarItem("Axes Zoom", PlotterAxesZoom_Click);
            QuadUnitReset();
        }

        /// <summary>Reset item.</summary>
        public BarItem PlotterReset { get; }

        /// <summary>Play/pause item; image 0 play (paused), 1 pause (plotting).</summary>
        public BarItem PlotterPlay { get; }

        /// <summary>Zoom box item.</summary>
        public BarItem PlotterZoombox { get; }

        /// <summary>Data cursor item.</summary>
        public BarItem PlotterDataCursor { get; }

        /// <summary>Axes zoom item.</summary>
        public BarItem PlotterAxesZoom { get; }

        /// <summary>
        /// Adds one quaternion sample.
        /// </summary>
        public void addAccelDataToChannel(double x, double y, double z, double w = 0)
        {
            AddSample(x, y, z, w);
        }

        /// <summary>
        /// Empties the plot.
        /// </summary>
        public void ResetPlotter()
        {
            Clear();
        }

        /// <summary>
        /// Quaternion units: the axis covers −1 .. 1.
        /// </summary>
        public void QuadUnitReset()
        {
            SetYRange(-1, 2);
            PlotControl.YAxes[0].Title.Text = "Quaternion";
        }

        /// <summary>
        /// Plotting follows the newest samples again.
        /// </summary>
        public void plotPlay()
        {
            _playing = true;
            PlotControl.XAxes[0].Tracking.Enabled = true;
        }

        /// <summary>
        /// Back to select mode (leaves zoom box and data cursor mode).
        /// </summary>
        public new void Cursor()
        {
            PlotControl.ToolBarAdapter.DoButtonClickSelect();
        }

        /// <summary>
        /// Axes zoom mode: the axes are zoomed with the mouse.
        /// </summary>
        public void PlotterAxesZoom_Click(object sender, EventArgs e)
        {
            PlotterAxesZoom.Checked = true;
            PlotControl.ToolBarAdapter.DoButtonClickAxesZoom();
        }

        private void PlotterPlay_Click(object sender, EventArgs e)
        {
            if (_playing)
            {
                _playing = false;
                PlotterPlay.ImageIndex = 0;
                PlotControl.ToolBarAdapter.DoButtonClickTrackingPause();
            }
            else
            {
                PlotterPlay.ImageIndex = 1;
                plotPlay();
            }
        }

        private void PlotterZoombox_Click(object sender, EventArgs e)
        {
            PlotterZoombox.Checked = !PlotterZoombox.Checked;
            if (PlotterZoombox.Checked)
            {
                PlotterDataCursor.Checked = false;
                PlotControl.ToolBarAdapter.DoButtonClickZoomBox();
            }
            else
            {
                Cursor();
            }
        }

        private void PlotterDataCursor_Click(object sender, EventArgs e)
        {
            PlotterDataCursor.Checked = !PlotterDataCursor.Checked;
            if (PlotterDataCursor.Checked)
            {
                PlotterZoombox.Checked = false;
                PlotControl.ToolBarAdapter.DoButtonClickDataCursor();
            }
            else
            {
                Cursor();
            }
        }
    }

    /// <summary>
    /// Power plotter: the data channels (VDD/VDDIO power and current), each in its own band, and
    /// two hardware interrupt lines.
    /// </summary>
    public class UserControlPowerPlotter : HostPlotterBase
    {
        private readonly List<PlotChannelTrace> _dataChannels = new List<PlotChannelTrace>();
        private readonly PlotChannelTrace _interrupt1;
        private readonly PlotChannelTrace _interrupt2;
        private double _yMin = -1;
        private double _ySpan = 2;

        /// <summary>
        /// Creates the plotter.
        /// </summary>
        public UserControlPowerPlotter() : base()
        {
            AccelReset = AddBarItem("Reset", null);
            _interrupt1 = AddChannel("Interrupt 1");
            _interrupt2 = AddChannel("Interrupt 2");
        }

        /// <summary>Reset item.</summary>
        public BarItem AccelReset { get; }

        /// <summary>
        /// Number of data channels.
        /// </summary>
        public int Channels
        {
            get
            {
                return _dataChannels.Count;
            }
            set
            {
                while (_dataChannels.Count < value)
                {
                    PlotYAxis axis = new PlotYAxis { Name = "Y-Axis data " + _dataChannels.Count, Min = _yMin, Span = _ySpan };
                    PlotControl.YAxes.Add(axis);
                    PlotChannelTrace channel = AddChannel("Channel " + _dataChannels.Count);
                    channel.YAxisName = axis.Name;
                    _dataChannels.Add(channel);
                }
                for (int i = 0; i < _dataChannels.Count; i++)
                {
                    _dataChannels[i].Visible = i < value;
                }
            }
        }

        /// <summary>
        /// Names the data channels (and their axes).
        /// </summary>
        public void AxesNames(List<string> axesNames)
        {
            for (int i = 0; i < _dataChannels.Count && i < axesNames.Count; i++)
            {
                _dataChannels[i].TitleText = axesNames[i];
                PlotControl.YAxes[_dataChannels[i].YAxisName].Title.Text = axesNames[i];
            }
        }

        /// <summary>
        /// Stacks the axes: the interrupt lines in the lowest band, each data channel in a band above.
        /// </summary>
        public void getAccelDockPosition()
        {
            int bands = _dataChannels.Count + 1;
            PlotControl.YAxes[0].DockPercentStart = 0;
            PlotControl.YAxes[0].DockPercentStop = 1.0 / bands;
            for (int i = 0; i < _dataChannels.Count; i++)
            {
                PlotYAxis axis = PlotControl.YAxes[_dataChannels[i].YAxisName];
                axis.DockPercentStart = (i + 1.0) / bands;
                axis.DockPercentStop = (i + 2.0) / bands;
            }
        }

        /// <summary>
        /// Sets every data axis to yMin .. yMax.
        /// </summary>
        public void SetYAxisRange(double yMin, double yMax)
        {
            _yMin = yMin;
            _ySpan = yMax - yMin;
            foreach (PlotChannelTrace channel in _dataChannels)
            {
                PlotYAxis axis = PlotControl.YAxes[channel.YAxisName];
                axis.Min = _yMin;
                axis.Span = _ySpan;
            }
        }

        /// <summary>
        /// Adds one sample: the four data values and the two interrupt lines.
        /// </summary>
        public void addDataToChannel(double vddPower, double vddCurrent, double vddioPower, double vddioCurrent, double interrupt1, double interrupt2)
        {
            // Channels 0 and 1 are the interrupt lines; the data channels follow.
            AddSample(interrupt1, interrupt2, vddPower, vddCurrent, vddioPower, vddioCurrent);
        }

        /// <summary>
        /// Empties the plot.
        /// </summary>
        public void ResetPLotter()
        {
            Clear();
        }
    }

    /// <summary>
    /// Accelerometer plotter: X, Y and Z in LSB; the axis covers the signed range of the resolution.
    /// </summary>
    public class UserControlAccelPlotter : HostPlotterBase
    {
        private readonly BarItem _reset;
        private byte _resolution;

        /// <summary>
        /// Creates the plotter.
        /// </summary>
        public UserControlAccelPlotter() : base("Accel X", "Accel Y", "Accel Z")
        {
            _reset = AddBarItem("Reset", (s, e) => Clear());
        }

        /// <summary>Number of extra channels.</summary>
        public int Channels { get; set; }

        /// <summary>Range includes the extended g ranges.</summary>
        public bool ExtendedGRange { get; set; }

        /// <summary>Range code.</summary>
        public byte Range { get; set; }

        /// <summary>
        /// Data width in bits; the Y axis covers its signed range.
        /// </summary>
        public byte Resolution
        {
            get
            {
                return _resolution;
            }
            set
            {
                _resolution = value;
                double limit = Math.Pow(2, Math.Max(1, (int)value) - 1);
                SetYRange(-limit, 2 * limit);
            }
        }

        /// <summary>Tool tip of the reset item.</summary>
        public string ResetToolTip
        {
            get { return _reset.Tooltip; }
            set { _reset.Tooltip = value; }
        }
    }
}
