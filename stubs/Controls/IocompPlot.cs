// Stand-in for the Iocomp plot control (not available here): a Control that keeps its channels' points and paints each
// visible channel as a line against its Y axis Min/Span (within the axis band DockPercentStart..DockPercentStop) and the
// first X axis Min/Span. Axes, data views and tool-bar adapter calls keep the state callers set and read.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Iocomp.Classes;

namespace Iocomp.Instrumentation.Plotting
{
    /// <summary>The plot control.</summary>
    public class Plot : Control
    {
        private readonly Timer _frameTimer = new Timer();
        private readonly List<double> _xs = new List<double>();
        private readonly List<double> _ys = new List<double>();
        private volatile bool _changed = true;
        private int _updateFrameRate = 25;

        public Plot()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw, true);
            Channels = new PlotObjectList<PlotChannelTrace>(this);
            XAxes = new PlotObjectList<PlotXAxis>(this);
            YAxes = new PlotObjectList<PlotYAxis>(this);
            DataViews = new PlotObjectList<PlotDataView>(this);
            DataCursors = new PlotObjectList<PlotDataCursorXY>(this);
            Labels = new PlotObjectList<PlotLabelBasic>(this);
            Legends = new PlotObjectList<PlotLegendBasic>(this);
            ToolBarAdapter = new PlotToolBarAdapter(this);
            _frameTimer.Interval = 1000 / _updateFrameRate;
            _frameTimer.Tick += FrameTimer_Tick;
        }

        public PlotObjectList<PlotChannelTrace> Channels { get; }
        public PlotObjectList<PlotXAxis> XAxes { get; }
        public PlotObjectList<PlotYAxis> YAxes { get; }
        public PlotObjectList<PlotDataView> DataViews { get; }
        public PlotObjectList<PlotDataCursorXY> DataCursors { get; }
        public PlotObjectList<PlotLabelBasic> Labels { get; }
        public PlotObjectList<PlotLegendBasic> Legends { get; }
        public PlotToolBarAdapter ToolBarAdapter { get; }
        public PlotBackground Background { get; } = new PlotBackground();
        public PlotBorder Border { get; } = new PlotBorder();
        public Color DefaultGridLineColor { get; set; } = Color.Gray;

        /// <summary>Repaints per second at most.</summary>
        public int UpdateFrameRate
        {
            get => _updateFrameRate;
            set
            {
                _updateFrameRate = value;
                _frameTimer.Interval = Math.Max(1, 1000 / Math.Max(1, value));
            }
        }

        /// <summary>Start of the designer's settings; nothing to hold back here.</summary>
        public void LoadingBegin()
        {
        }

        /// <summary>End of the designer's settings.</summary>
        public void LoadingEnd()
        {
            MarkChanged();
        }

        /// <summary>Removes the points of every channel.</summary>
        public void ClearAllData()
        {
            foreach (PlotChannelTrace channel in Channels)
                channel.Clear();
        }

        internal void MarkChanged()
        {
            _changed = true;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            _frameTimer.Start();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            _frameTimer.Stop();
            base.OnHandleDestroyed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _frameTimer.Dispose();
            base.Dispose(disposing);
        }

        private void FrameTimer_Tick(object sender, EventArgs e)
        {
            Track();
            if (_changed)
            {
                _changed = false;
                Invalidate();
            }
        }

        /// <summary>While the first X axis tracks, moves its range so the newest point is in view.</summary>
        private void Track()
        {
            if (XAxes.Count == 0 || !XAxes[0].Tracking.Enabled)
                return;
            PlotXAxis xAxis = XAxes[0];
            double? newest = null;
            foreach (PlotChannelTrace channel in Channels)
            {
                double? x = channel.NewestX;
                if (x.HasValue && (!newest.HasValue || x.Value > newest.Value))
                    newest = x;
            }
            if (!newest.HasValue)
                return;
            if (newest.Value > xAxis.Min + xAxis.Span)
                xAxis.Min = newest.Value - xAxis.Span;
            else if (newest.Value < xAxis.Min)
                xAxis.Min = newest.Value;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (XAxes.Count == 0)
                return;
            Graphics g = e.Graphics;
            Rectangle client = ClientRectangle;
            client.Inflate(-Border.Margin, -Border.Margin);
            if (client.Width <= 1 || client.Height <= 1)
                return;
            PlotXAxis xAxis = XAxes[0];
            xAxis.PaintedArea = client;
            using (Pen gridPen = new Pen(DefaultGridLineColor))
            {
                foreach (PlotYAxis yAxis in YAxes)
                {
                    yAxis.PaintedArea = AxisBand(yAxis, client);
                    if (yAxis.Visible)
                        g.DrawRectangle(gridPen, Rectangle.Round(yAxis.PaintedArea));
                }
            }
            if (xAxis.Span <= 0)
                return;
            foreach (PlotChannelTrace channel in Channels)
            {
                PlotYAxis yAxis = FindYAxis(channel.YAxisName);
                if (!channel.Visible || yAxis == null || !yAxis.Visible || yAxis.Span <= 0)
                    continue;
                channel.CopyPoints(xAxis.Min, xAxis.Min + xAxis.Span, 2 * client.Width, _xs, _ys);
                if (_xs.Count < 2)
                    continue;
                RectangleF band = yAxis.PaintedArea;
                PointF[] points = new PointF[_xs.Count];
                for (int i = 0; i < points.Length; i++)
                {
                    float px = (float)(client.Left + (_xs[i] - xAxis.Min) / xAxis.Span * client.Width);
                    float py = (float)(band.Bottom - (_ys[i] - yAxis.Min) / yAxis.Span * band.Height);
                    points[i] = new PointF(px, Math.Max(-1e6f, Math.Min(1e6f, py)));
                }
                g.SetClip(band);
                using (Pen pen = new Pen(channel.Color))
                {
                    g.DrawLines(pen, points);
                }
                g.ResetClip();
            }
        }

        /// <summary>The part of the data area an axis takes: DockPercentStart..DockPercentStop of the height, from the bottom.</summary>
        private static RectangleF AxisBand(PlotYAxis yAxis, Rectangle client)
        {
            float bottom = (float)(client.Bottom - yAxis.DockPercentStart * client.Height);
            float top = (float)(client.Bottom - yAxis.DockPercentStop * client.Height);
            return new RectangleF(client.Left, top, client.Width, Math.Max(0f, bottom - top));
        }

        /// <summary>The Y axis a channel names, or the first one when it names none.</summary>
        private PlotYAxis FindYAxis(string name)
        {
            if (string.IsNullOrEmpty(name))
                return YAxes.Count > 0 ? YAxes[0] : null;
            return YAxes[name];
        }
    }

    /// <summary>A list of plot objects, by position or by Name.</summary>
    public class PlotObjectList<T> : IEnumerable<T> where T : PlotObject
    {
        private readonly Plot _owner;
        private readonly List<T> _items = new List<T>();

        internal PlotObjectList(Plot owner)
        {
            _owner = owner;
        }

        public int Count => _items.Count;

        public T this[int index] => _items[index];

        /// <summary>The object with this Name, or null.</summary>
        public T this[string name] => _items.Find(item => item.Name == name);

        public void Add(T item)
        {
            item.Owner = _owner;
            _items.Add(item);
            _owner.MarkChanged();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    /// <summary>
    /// The tool-bar commands of the plot. Pausing stops the X axes tracking; the mouse modes (select, zoom box, data
    /// cursor, axes scroll/zoom), saving and printing have no counterpart in the stand-in.
    /// </summary>
    public class PlotToolBarAdapter
    {
        private readonly Plot _owner;

        internal PlotToolBarAdapter(Plot owner)
        {
            _owner = owner;
        }

        public void DoButtonClickTrackingPause()
        {
            foreach (PlotXAxis xAxis in _owner.XAxes)
                xAxis.Tracking.Enabled = false;
        }

        public void DoButtonClickSelect()
        {
        }

        public void DoButtonClickZoomBox()
        {
        }

        public void DoButtonClickDataCursor()
        {
        }

        public void DoButtonClickAxesScroll()
        {
        }

        public void DoButtonClickAxesZoom()
        {
        }

        public void DoButtonClickSave()
        {
        }

        public void DoButtonClickPrint()
        {
        }

        public void DoButtonClickPrintPreview()
        {
        }
    }
}
