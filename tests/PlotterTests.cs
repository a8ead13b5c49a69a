using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Iocomp.Classes;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Xunit;

namespace BMy42.Tests
{
    /// <summary>
    /// J6: the tool bar and menus of the plug-in's UserControlPlotter, clicked on screen in the running
    /// view; and the rules they rest on (unit scaling, points to channels, reset, strip layout) on a
    /// plotter laid out as the view lays it out.
    /// </summary>
    public class PlotterTests
    {
        [Fact]
        public void PlotterToolBarInTheViewChangesThePlot()
        {
            using (var harness = new ViewHarness("BMA456"))
            {
                UserControlPlotter plotter = harness.View.AccelPlotter;
                PlotYAxis yAxis = plotter.plot1.YAxes["Y-Axis 7"];
                // The view starts in g at the range the board holds (0x41 = 1: ±4 g).
                Assert.Equal(new[] { -4d, 8d }, new[] { yAxis.Min, yAxis.Span });

                Click(plotter, plotter.Units, plotter.LSBUnits);
                Assert.Equal(new[] { -32768d, 65536d }, new[] { yAxis.Min, yAxis.Span });
                Click(plotter, plotter.Units, plotter.MsUnits);
                Assert.Equal(new[] { -40d, 80d }, new[] { yAxis.Min, yAxis.Span });
                Assert.Equal(0x03, plotter.SelectedAccelUnit);

                Click(plotter, null, plotter.AccelPlay);
                Assert.False(plotter.plot1.XAxes[0].Tracking.Enabled);
                Click(plotter, null, plotter.AccelPlay);
                Assert.True(plotter.plot1.XAxes[0].Tracking.Enabled);

                Click(plotter, null, plotter.AccelZoomIn);
                Assert.Equal(40d, yAxis.Span);

                Click(plotter, plotter.AccelAxis, plotter.AccelXitem);
                Assert.False(plotter.plot1.Channels[0].Visible);

                // The bit strips start hidden; showing Bit 0 stacks it under Interrupt 2 and 1 and
                // moves the accel band up by one slot.
                Click(plotter, plotter.Interrupt, plotter.InterruptAµC);
                Assert.True(plotter.plot1.YAxes["Y-Axis intA"].Visible);
                Assert.Equal(0.02, plotter.plot1.YAxes["Y-Axis intA"].DockPercentStart);
                Assert.Equal(0.2, yAxis.DockPercentStart);

                using (AnswerColorDialog(plotter, Color.Blue))
                {
                    Click(plotter, plotter.Color, plotter.AccelYaxisColor);
                }
                Assert.Equal(Color.Blue.ToArgb(), plotter.plot1.Channels[1].Color.ToArgb());
            }
        }

        [Theory]
        [InlineData("LSB", 0, -32768, 65536)]
        [InlineData("g", 0, -2, 4)]
        [InlineData("g", 1, -4, 8)]
        [InlineData("g", 2, -8, 16)]
        [InlineData("g", 3, -16, 32)]
        [InlineData("m/s2", 0, -20, 40)]
        [InlineData("m/s2", 1, -40, 80)]
        [InlineData("m/s2", 2, -80, 160)]
        [InlineData("m/s2", 3, -160, 320)]
        public void UnitItemAndRangeChangeScaleTheAxisFromRangeAndResolution(string unit, byte range, double min, double span)
        {
            using (var form = new PlotterForm(true, false))
            {
                UserControlPlotter plotter = form.Plotter;
                PlotYAxis yAxis = plotter.plot1.YAxes["Y-Axis 7"];
                plotter.Range = range;
                BarItem item = plotter.Units.Items.First(i => i.Text == unit);
                // A click on the unit already selected keeps the axis, so another unit goes first.
                Click(plotter, plotter.Units, unit == "LSB" ? plotter.Gunit : plotter.LSBUnits);
                Click(plotter, plotter.Units, item);
                Assert.Equal(new[] { min, span }, new[] { yAxis.Min, yAxis.Span });

                // A range change (cmbAccRange) resets the selected unit's axis from the same table.
                yAxis.Zoom(0.5);
                if (unit == "LSB")
                    plotter.LSBUnitsReset();
                else if (unit == "g")
                    plotter.GUnitReset();
                else
                    plotter.MsUnitsReset();
                Assert.Equal(new[] { min, span }, new[] { yAxis.Min, yAxis.Span });
            }
        }

        [Fact]
        public void AddedPointsReachTheirChannelsAndResetClearsThem()
        {
            using (var form = new PlotterForm(true, false))
            {
                UserControlPlotter plotter = form.Plotter;
                // Show Bit 0 (channel 6) and Bit 4 (channel 7); the other bits stay hidden.
                Click(plotter, plotter.Interrupt, plotter.InterruptAµC);
                Click(plotter, plotter.Interrupt, plotter.InterruptEµC);
                plotter.addDataToChannel(1, 2, 3, 4, 5, 10, 11, 12, 13, 14, 15, 16, 17);
                plotter.addDataToChannel(1, 2, 3, 4, 5, 10, 11, 12, 13, 14, 15, 16, 17);

                double[] Ys(int channel) => Points(plotter.plot1.Channels[channel]).Select(p => p.Y).ToArray();
                Assert.Equal(new[] { 1d, 1d }, Ys(0));
                Assert.Equal(new[] { 2d, 2d }, Ys(1));
                Assert.Equal(new[] { 3d, 3d }, Ys(2));
                Assert.Equal(new[] { 4d, 4d }, Ys(12));
                Assert.Equal(new[] { 5d, 5d }, Ys(11));
                Assert.Equal(new[] { 10d, 10d }, Ys(6));
                Assert.Equal(new[] { 14d, 14d }, Ys(7));
                Assert.Empty(Ys(3));
                Assert.Equal(new[] { 0d, 1d }, Points(plotter.plot1.Channels[0]).Select(p => p.X).ToArray());

                plotter.ResetPLotter();
                Assert.Empty(Ys(0));
                Assert.Empty(Ys(6));

                // While streaming the plot starts over every PlotterResetSamples samples.
                plotter.PlotterResetSamples = 2;
                for (int i = 0; i < 3; i++)
                {
                    plotter.addDataToChannel(i, 0, 0, 0, 0, new double[8]);
                }
                Assert.Equal(new[] { 2d }, Ys(0));
            }
        }

        [Fact]
        public void PlotterWithAddedPointsShowsTheirLines()
        {
            using (var form = new PlotterForm(true, false))
            {
                UserControlPlotter plotter = form.Plotter;
                plotter.Range = 1;
                plotter.GUnitReset();
                plotter.plotSetRangeXAxis(0, 200);
                for (int i = 0; i < 200; i++)
                {
                    double s = Math.Sin(i / 15.0);
                    plotter.addDataToChannel(3 * s, 2 * s + 0.5, -3 * s, i / 40 % 2, i / 25 % 2, new double[8]);
                }
                ViewHarness.Pump(500);
                // A screenshot of the form as it is on screen.
                Rectangle bounds = form.Form.RectangleToScreen(form.Form.ClientRectangle);
                using (var bitmap = new Bitmap(bounds.Width, bounds.Height))
                {
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                    {
                        graphics.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
                    }
                    bitmap.Save(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "PlotterWithAddedPoints.png"));
                    Assert.True(Count(bitmap, plotter.plot1.Channels[0].Color) > 200);
                    Assert.True(Count(bitmap, plotter.plot1.Channels[1].Color) > 200);
                    Assert.True(Count(bitmap, plotter.plot1.Channels[2].Color) > 200);
                    Assert.True(Count(bitmap, plotter.plot1.Channels[12].Color) > 100);
                }
            }
        }

        [Theory]
        [InlineData(true, false, "Y-Axis int1", 0.02)]
        [InlineData(true, true, "Y-Axis intF", 0.1)]
        public void HidingAStripRepacksTheOthersDownwards(bool bits, bool bmi260, string movedAxis, double start)
        {
            using (var form = new PlotterForm(bits, bmi260))
            {
                UserControlPlotter plotter = form.Plotter;
                // BMA4xy layout: Interrupt 2 hidden, Interrupt 1 takes its slot. BMI2xy interrupts
                // layout (all ten strips): Bit 6 hidden, Bit 7 stays at the bottom and the ones above
                // Bit 6 move down.
                Click(plotter, plotter.Interrupt, bmi260 ? plotter.InterruptGµC : plotter.Interrupts2);
                Assert.Equal(start, plotter.plot1.YAxes[movedAxis].DockPercentStart);
                Assert.Equal(bmi260 ? 0.2 : 0.08, plotter.plot1.YAxes[bmi260 ? "Y-Axis intE" : "Y-Axis 7"].DockPercentStart);
            }
        }

        /// <summary>A form holding one plotter, laid out as the view lays out its plotters (16-bit accel).</summary>
        private sealed class PlotterForm : IDisposable
        {
            public Form Form { get; } = new Form { Size = new Size(900, 500), StartPosition = FormStartPosition.Manual, Text = "Plotter" };

            public UserControlPlotter Plotter { get; } = new UserControlPlotter { Dock = DockStyle.Fill };

            public PlotterForm(bool bits, bool bmi260)
            {
                Form.Controls.Add(Plotter);
                Form.Show();
                Plotter.getAccelDockPosition(bits, bmi260);
                Plotter.Resolution = 16;
                Plotter.GUnitReset();
                ViewHarness.Pump(300);
            }

            public void Dispose()
            {
                Form.Close();
                Form.Dispose();
            }
        }

        /// <summary>
        /// Clicks the tool bar entry the user sees for the item (in the parent's drop-down when a parent
        /// is given), then lets the tool bar catch up.
        /// </summary>
        private static void Click(UserControlPlotter plotter, ParentBarItem parent, BarItem item)
        {
            ViewHarness.Pump(50);
            XPToolBar bar = plotter.xpToolBar1;
            ToolStripItem shown;
            if (parent == null)
            {
                shown = bar.Items[bar.Bar.Items.IndexOf(item)];
            }
            else
            {
                var dropDown = (ToolStripDropDownButton)bar.Items[bar.Bar.Items.IndexOf(parent)];
                shown = dropDown.DropDownItems[parent.Items.IndexOf(item)];
            }
            Assert.Equal(item.Text, shown.Text);
            shown.PerformClick();
            ViewHarness.Pump(50);
        }

        /// <summary>Answers the plotter's colour dialog with OK for the given colour when it opens.</summary>
        private static IDisposable AnswerColorDialog(UserControlPlotter plotter, Color color)
        {
            var dialog = (ColorDialog)typeof(UserControlPlotter).GetField("ColorSelector", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(plotter);
            dialog.Color = color;
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (open.Modal)
                    {
                        timer.Stop();
                        if (open.AcceptButton != null)
                            open.AcceptButton.PerformClick();
                        else
                            open.DialogResult = DialogResult.OK;
                    }
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>The points a channel holds (the stand-in plot keeps them in private lists).</summary>
        private static List<(double X, double Y)> Points(PlotChannelTrace channel)
        {
            var xs = (List<double>)typeof(PlotChannelTrace).GetField("_x", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(channel);
            var ys = (List<double>)typeof(PlotChannelTrace).GetField("_y", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(channel);
            return xs.Zip(ys, (x, y) => (x, y)).ToList();
        }

        private static int Count(Bitmap bitmap, Color color)
        {
            int count = 0;
            for (int x = 0; x < bitmap.Width; x++)
            {
                for (int y = 0; y < bitmap.Height; y++)
                {
                    if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                        count++;
                }
            }
            return count;
        }
    }
}
