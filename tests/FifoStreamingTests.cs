using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Iocomp.Classes;
using Iocomp.Instrumentation.Plotting;
using Xunit;

namespace BMy42.Tests
{
    /// <summary>
    /// J11, the parts of the FIFO View not covered in MemoryMapToolTests: FIFO streaming into the plots and the
    /// log file name the user picks in the save dialog.
    /// </summary>
    public class FifoStreamingTests
    {
        /// <summary>
        /// J11: Start FIFO Streaming makes the board send FIFO data blocks; the view decodes their frames into
        /// the accel plot; Stop ends it. A stream with no frame in it does not stop the next one.
        /// </summary>
        [Fact]
        public void FifoStreamingPlotsTheFramesTheBoardSends()
        {
            using (var h = new ViewHarness("BMI270"))
            {
                ((CheckBox)Find(h.View, "chkAccelEnable")).Checked = true;
                Assert.True(ViewHarness.PumpUntil(() => (h.Board.GetRegister(0x7D) & 0x04) != 0));
                // Accel X = 0x0110, Y = 0x0220, Z = -0x0100 in the data registers the FIFO frames are built from.
                byte[] accel = { 0x10, 0x01, 0x20, 0x02, 0x00, 0xFF };
                for (int i = 0; i < accel.Length; i++)
                {
                    h.Board.SetRegister((byte)(0x0C + i), accel[i]);
                }
                Click(h, "fifoViewToolStripMenuItem");
                var form = OpenForm<FIFOView>();
                // Header-less with no source enabled: the blocks hold no frame, and the decoder must go on to the
                // next stream.
                ((CheckBox)Find(form, "chkFIFOFrameHeaderEnable")).Checked = false;
                Button(form, "btnWrite").PerformClick();
                Assert.True(ViewHarness.PumpUntil(() => h.Board.GetRegister(0x49) == 0x00));
                Button(form, "btnFifoStreaming").PerformClick();
                ViewHarness.Pump(1000);
                Button(form, "btnFifoStreaming").PerformClick();

                ((CheckBox)Find(form, "chkFIFOAccelEnable")).Checked = true;
                ((CheckBox)Find(form, "chkFIFOFrameHeaderEnable")).Checked = true;
                Button(form, "btnWrite").PerformClick();
                Assert.True(ViewHarness.PumpUntil(() => h.Board.GetRegister(0x49) == 0x50));

                var plotter = h.View.AccelPlotter;
                Button(form, "btnFifoStreaming").PerformClick();
                Assert.Equal("Stop FIFO Streaming", Find(form, "btnFifoStreaming").Text);
                Assert.True(ViewHarness.PumpUntil(() => Plotted(plotter, 0).Count >= 20, 10000), "no FIFO samples plotted");
                double scale = Plotted(plotter, 0).Last() / 0x110;
                Assert.NotEqual(0, scale);
                Assert.Equal(0x220 * scale, Plotted(plotter, 1).Last(), 6);
                Assert.Equal(-0x100 * scale, Plotted(plotter, 2).Last(), 6);
                Assert.All(Plotted(plotter, 0), x => Assert.Equal(0x110 * scale, x, 6));
                ViewHarness.Pump(500);
                Screenshot("fifo_streaming");

                Button(form, "btnFifoStreaming").PerformClick();
                Assert.Equal("Start FIFO Streaming", Find(form, "btnFifoStreaming").Text);
                ViewHarness.Pump(500);
                int count = Plotted(plotter, 0).Count;
                ViewHarness.Pump(1000);
                Assert.Equal(count, Plotted(plotter, 0).Count);
            }
        }

        /// <summary>
        /// The file picked for the FIFO log must end in .txt or .csv; any other name is refused with a
        /// message and leaves the path box empty.
        /// </summary>
        [Theory]
        [InlineData(".csv", true)]
        [InlineData(".txt", true)]
        [InlineData(".dat", false)]
        public void FifoLogFileMustBeTxtOrCsv(string extension, bool accepted)
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fifo_log_" + Guid.NewGuid().ToString("N") + extension);
            using (var h = new ViewHarness("BMI270"))
            {
                Click(h, "fifoViewToolStripMenuItem");
                var form = OpenForm<FIFOView>();
                using (var driver = new DialogDriver(h.Host))
                {
                    driver.Then(() => form, f => Button(f, "btnFileSaveDialog").PerformClick());
                    driver.Then(DialogDriver.FileDialog, f =>
                    {
                        var name = MemoryMapToolTests.All(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                        name.Text = path;
                        MemoryMapToolTests.All(f).OfType<Button>().First(b => b.Text == "Save").PerformClick();
                    });
                    Assert.True(ViewHarness.PumpUntil(() => DialogDriver.FileDialog() == null && (accepted ? Find(form, "txtFilePath").Text != "" : driver.Messages.Count > 0), 15000),
                        string.Join("; ", driver.Messages));
                    ViewHarness.Pump(300);
                    if (accepted)
                    {
                        Assert.Equal(path, Find(form, "txtFilePath").Text);
                        Assert.Empty(driver.Messages);
                    }
                    else
                    {
                        Assert.Equal("", Find(form, "txtFilePath").Text);
                        Assert.Equal(new[] { "Expected file format is .txt / .csv" }, driver.Messages);
                    }
                }
            }
            Assert.False(System.IO.File.Exists(path));
        }

        #region Helpers

        private static void Click(ViewHarness h, string name)
        {
            MemoryMapToolTests.Click(h, name);
            ViewHarness.Pump(200);
        }

        private static T OpenForm<T>() where T : Form
        {
            T form = MemoryMapToolTests.OpenForm<T>();
            ViewHarness.Pump(300);
            return form;
        }

        private static Control Find(Control parent, string name) => MemoryMapToolTests.All(parent).First(c => c.Name == name);

        private static Button Button(Control parent, string name) => (Button)Find(parent, name);

        /// <summary>The values plotted on a channel so far.</summary>
        private static List<double> Plotted(Control plotter, int channel)
        {
            PlotChannelTrace trace = plotter.Controls.OfType<Plot>().Single().Channels[channel];
            var ys = (List<double>)typeof(PlotChannelTrace).GetField("_y", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(trace);
            object sync = typeof(PlotChannelTrace).GetField("_sync", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(trace);
            lock (sync)
            {
                return new List<double>(ys);
            }
        }

        private static void Screenshot(string name)
        {
            var bounds = Screen.PrimaryScreen.Bounds;
            using (var bitmap = new System.Drawing.Bitmap(bounds.Width, bounds.Height))
            {
                using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                {
                    graphics.CopyFromScreen(bounds.Location, System.Drawing.Point.Empty, bounds.Size);
                }
                bitmap.Save(System.IO.Path.Combine(System.IO.Path.GetTempPath(), name + ".png"));
            }
        }

        #endregion
    }
}
