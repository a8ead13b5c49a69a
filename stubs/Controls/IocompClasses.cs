// Stand-in for the Iocomp plotting library's plot objects (not available here): channels, axes, data views, cursors,
// labels and legends with the properties the plug-in sets and reads. Channels keep their points; axes keep their range.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using Iocomp.Instrumentation.Plotting;
using Iocomp.Types;

namespace Iocomp.Classes
{
    /// <summary>Common part of the objects a plot holds.</summary>
    public class PlotObject
    {
        private bool _visible = true;

        /// <summary>The plot that holds the object (set when it is added to one of the plot's lists).</summary>
        internal Plot Owner { get; set; }

        public string Name { get; set; }
        public string TitleText { get; set; }
        public bool Enabled { get; set; } = true;
        public bool CanFocus { get; set; }
        public bool ContextMenuEnabled { get; set; }
        public bool UserCanEdit { get; set; }

        public bool Visible
        {
            get => _visible;
            set { _visible = value; Changed(); }
        }

        /// <summary>Tells the owning plot to repaint.</summary>
        internal void Changed()
        {
            Owner?.MarkChanged();
        }
    }

    /// <summary>An object that is docked in the plot's layout.</summary>
    public class PlotLayoutDockable : PlotObject
    {
        public int DockOrder { get; set; }
    }

    /// <summary>A docked object that takes a band of the data area's height, from DockPercentStart to DockPercentStop (0 is the bottom).</summary>
    public class PlotLayoutDockableDataView : PlotLayoutDockable
    {
        private double _dockPercentStart;
        private double _dockPercentStop = 1;

        public double DockStackingEndsMargin { get; set; }

        public double DockPercentStart
        {
            get => _dockPercentStart;
            set { _dockPercentStart = value; Changed(); }
        }

        public double DockPercentStop
        {
            get => _dockPercentStop;
            set { _dockPercentStop = value; Changed(); }
        }
    }

    /// <summary>An axis: its range (Min, Span), scale, title and zoom.</summary>
    public class PlotAxis : PlotLayoutDockableDataView
    {
        public PlotAxis()
        {
            ScaleRange = new PlotScaleRange(this);
            ScaleDisplay = new PlotScaleDisplay(this);
        }

        public bool ControlKeyToggleEnabled { get; set; }
        public PlotScaleRange ScaleRange { get; }
        public PlotScaleDisplay ScaleDisplay { get; }
        public PlotAxisTitle Title { get; } = new PlotAxisTitle();

        /// <summary>Formatting of the scale text (the same object as ScaleDisplay.TextFormatting).</summary>
        public PlotTextFormatting TextFormatting => ScaleDisplay.TextFormatting;

        /// <summary>Lowest value shown (the same value as ScaleRange.Min).</summary>
        public double Min
        {
            get => ScaleRange.Min;
            set => ScaleRange.Min = value;
        }

        /// <summary>Range of values shown above Min (the same value as ScaleRange.Span).</summary>
        public double Span
        {
            get => ScaleRange.Span;
            set => ScaleRange.Span = value;
        }

        /// <summary>Where the axis was last painted, in plot pixels; Zoom(Rectangle) maps pixels to values with it.</summary>
        internal RectangleF PaintedArea { get; set; }

        /// <summary>Multiplies the span by the factor, keeping the middle of the range in place.</summary>
        public void Zoom(double factor)
        {
            double middle = Min + Span / 2;
            Span = Span * factor;
            Min = middle - Span / 2;
        }

        /// <summary>Shows the values under the rectangle (plot pixels) along this axis; a rectangle with no extent along the axis leaves it as is.</summary>
        public virtual void Zoom(Rectangle rectangle)
        {
        }

        /// <summary>Writes the range and the text precision, one "name=value" per line.</summary>
        public void SavePropertiesToStream(StreamWriter writer)
        {
            writer.WriteLine("Min=" + Min.ToString("R", CultureInfo.InvariantCulture));
            writer.WriteLine("Span=" + Span.ToString("R", CultureInfo.InvariantCulture));
            writer.WriteLine("Precision=" + TextFormatting.Precision.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>Reads what SavePropertiesToStream wrote.</summary>
        public void LoadPropertiesFromStream(StreamReader reader)
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                int equals = line.IndexOf('=');
                if (equals < 0)
                    continue;
                string name = line.Substring(0, equals);
                string value = line.Substring(equals + 1);
                if (name == "Min")
                    Min = double.Parse(value, CultureInfo.InvariantCulture);
                else if (name == "Span")
                    Span = double.Parse(value, CultureInfo.InvariantCulture);
                else if (name == "Precision")
                    TextFormatting.Precision = int.Parse(value, CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>The horizontal axis; with tracking enabled the plot moves it so the newest point stays in view.</summary>
    public class PlotXAxis : PlotAxis
    {
        public PlotTracking Tracking { get; } = new PlotTracking();
        public PlotGridLines GridLines { get; } = new PlotGridLines();

        public override void Zoom(Rectangle rectangle)
        {
            RectangleF area = PaintedArea;
            if (rectangle.Width <= 0 || area.Width <= 0)
                return;
            double min = Min + Span * (rectangle.Left - area.Left) / area.Width;
            Span = Span * rectangle.Width / area.Width;
            Min = min;
        }
    }

    /// <summary>A vertical axis; the channels naming it are painted in its band of the height.</summary>
    public class PlotYAxis : PlotAxis
    {
        public override void Zoom(Rectangle rectangle)
        {
            RectangleF area = PaintedArea;
            if (rectangle.Height <= 0 || area.Height <= 0)
                return;
            double min = Min + Span * (area.Bottom - rectangle.Bottom) / area.Height;
            Span = Span * rectangle.Height / area.Height;
            Min = min;
        }
    }

    /// <summary>Range of an axis and its limits (the limits are kept, not enforced).</summary>
    public class PlotScaleRange
    {
        private readonly PlotAxis _axis;
        private double _min;
        private double _span = 100;

        internal PlotScaleRange(PlotAxis axis)
        {
            _axis = axis;
        }

        public bool LimitMinLowerEnabled { get; set; }
        public double LimitMinLowerValue { get; set; }
        public bool LimitMaxUpperEnabled { get; set; }
        public double LimitMaxUpperValue { get; set; }
        public bool LimitSpanLowerEnabled { get; set; }
        public bool LimitSpanUpperEnabled { get; set; }
        public double LimitSpanUpperValue { get; set; }

        public double Min
        {
            get => _min;
            set { _min = value; _axis.Changed(); }
        }

        public double Span
        {
            get => _span;
            set { _span = value; _axis.Changed(); }
        }
    }

    /// <summary>How an axis scale is shown.</summary>
    public class PlotScaleDisplay
    {
        private readonly PlotAxis _axis;

        internal PlotScaleDisplay(PlotAxis axis)
        {
            _axis = axis;
        }

        public bool Visible { get; set; } = true;
        public int Margin { get; set; }
        public bool LineInnerVisible { get; set; }
        public bool StartRefEnabled { get; set; }
        public double TextWidthMinValue { get; set; }
        public ScaleGeneratorStyle GeneratorStyle { get; set; }
        public PlotScaleGeneratorAuto GeneratorAuto { get; } = new PlotScaleGeneratorAuto();
        public PlotScaleGeneratorFixed GeneratorFixed { get; } = new PlotScaleGeneratorFixed();
        public PlotTextFormatting TextFormatting { get; } = new PlotTextFormatting();
        public PlotTickMajor TickMajor { get; } = new PlotTickMajor();

        /// <summary>Step between major ticks: the stand-in divides the span into ten steps.</summary>
        public double MajorIncrement => _axis.Span / 10;
    }

    public class PlotScaleGeneratorAuto
    {
        public double DesiredIncrement { get; set; }
        public double MinTextSpacing { get; set; }
        public bool FixedMinMaxMajors { get; set; }
        public int MinorCount { get; set; }
    }

    public class PlotScaleGeneratorFixed
    {
        public int MajorCount { get; set; }
        public int MinorCount { get; set; }
    }

    public class PlotTextFormatting
    {
        public int Precision { get; set; }
    }

    public class PlotTickMajor
    {
        public int Length { get; set; }
        public int TextMargin { get; set; }
    }

    public class PlotAxisTitle
    {
        public string Text { get; set; }
        public Font Font { get; set; }
        public double MarginSpacing { get; set; }
        public bool Visible { get; set; }
        public PlotAutoRotation TextRotation { get; set; }
        public PlotTextLayout TextLayout { get; } = new PlotTextLayout();
    }

    public class PlotTextLayout
    {
        public PlotAlignment AlignmentHorizontal { get; } = new PlotAlignment();
        public PlotAlignment AlignmentVertical { get; } = new PlotAlignment();
        public bool LineLimit { get; set; }
        public bool MeasureTrailingSpaces { get; set; }
        public bool NoClip { get; set; }
        public bool NoWrap { get; set; }
        public StringTrimming Trimming { get; set; }
    }

    public class PlotAlignment
    {
        public double Margin { get; set; }
    }

    /// <summary>Tracking of the newest data on an X axis.</summary>
    public class PlotTracking
    {
        public bool Enabled { get; set; } = true;
        public bool RestoreValuesOnResume { get; set; }

        /// <summary>Nothing to store: the stand-in resumes tracking from the newest point.</summary>
        public void UpdateResumeValues()
        {
        }
    }

    public class PlotGridLines
    {
        public bool Visible { get; set; }
        public PlotGridLinesMajor Major { get; } = new PlotGridLinesMajor();
    }

    public class PlotGridLinesMajor
    {
        public bool Visible { get; set; }
    }

    /// <summary>A trace: the points added to it, drawn as a line against the Y axis named by YAxisName.</summary>
    public class PlotChannelTrace : PlotObject
    {
        private readonly object _sync = new object();
        private readonly List<double> _x = new List<double>();
        private readonly List<double> _y = new List<double>();
        private Color _color;

        public bool VisibleInLegend { get; set; }
        public string YAxisName { get; set; }

        public Color Color
        {
            get => _color;
            set { _color = value; Changed(); }
        }

        /// <summary>Appends one point; may be called from any thread.</summary>
        public void AddXY(double x, double y)
        {
            lock (_sync)
            {
                _x.Add(x);
                _y.Add(y);
            }
            Changed();
        }

        /// <summary>Removes all points.</summary>
        internal void Clear()
        {
            lock (_sync)
            {
                _x.Clear();
                _y.Clear();
            }
            Changed();
        }

        /// <summary>X of the newest point, or null when there is none.</summary>
        internal double? NewestX
        {
            get
            {
                lock (_sync)
                {
                    return _x.Count > 0 ? _x[_x.Count - 1] : (double?)null;
                }
            }
        }

        /// <summary>
        /// Copies the points from the last one before xMin to the first one after xMax (points are added in
        /// increasing X), taking at most about maxPoints of them.
        /// </summary>
        internal void CopyPoints(double xMin, double xMax, int maxPoints, List<double> xs, List<double> ys)
        {
            xs.Clear();
            ys.Clear();
            lock (_sync)
            {
                int first = _x.BinarySearch(xMin);
                first = first < 0 ? Math.Max(~first - 1, 0) : first;
                int last = _x.BinarySearch(xMax);
                last = last < 0 ? Math.Min(~last, _x.Count - 1) : last;
                int step = Math.Max(1, (last - first + 1) / Math.Max(1, maxPoints));
                for (int i = first; i <= last; i += step)
                {
                    xs.Add(_x[i]);
                    ys.Add(_y[i]);
                }
            }
        }
    }

    /// <summary>A data cursor; kept as set, the stand-in shows no cursor.</summary>
    public class PlotDataCursorXY : PlotObject
    {
        public string YAxisName { get; set; }
        public PlotDataCursorHint Hint { get; } = new PlotDataCursorHint();
    }

    public class PlotDataCursorHint
    {
        public PlotFill Fill { get; } = new PlotFill();
        public Font Font { get; set; }
    }

    public class PlotFill
    {
        public PlotPen Pen { get; } = new PlotPen();
    }

    public class PlotPen
    {
        public Color Color { get; set; }
    }

    /// <summary>The data area; keeps the mouse and wheel styles set on it. The stand-in has no mouse tools, so BeforeZoomBox is not raised.</summary>
    public class PlotDataView : PlotObject
    {
        public bool AxesControlEnabled { get; set; }
        public PlotDataViewAxesControlStyle AxesControlMouseStyle { get; set; }
        public PlotDataViewAxesControlStyle AxesControlWheelStyle { get; set; }

        public event Iocomp.Delegates.PlotDataViewZoomBoxEventHandler BeforeZoomBox;
    }

    public class PlotDataViewZoomBoxEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
        public Rectangle Rectangle { get; set; }
    }

    /// <summary>A text label of the plot; kept as set, not drawn.</summary>
    public class PlotLabelBasic : PlotLayoutDockable
    {
        public string Text { get; set; }
    }

    /// <summary>A legend of the plot; kept as set, not drawn.</summary>
    public class PlotLegendBasic : PlotLayoutDockable
    {
        public double MarginOuter { get; set; }
    }

    public class PlotBackground
    {
        public PlotBrushStyle Style { get; set; }
    }

    public class PlotBorder
    {
        public int Margin { get; set; }
        public BorderStyleControl Style { get; set; }
    }
}
