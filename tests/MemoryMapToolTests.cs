using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BMy42.Tests
{
    /// <summary>
    /// J8-J13: the memory-map tools the view's menus open (Register Access, Binary View, Offset View,
    /// FIFO View, Interrupts, Interrupt View), each started from the host on the stand-in board.
    /// </summary>
    public class MemoryMapToolTests
    {
        /// <summary>
        /// J8: Register Access reads a register the board holds and writes another; the value shows.
        /// </summary>
        [Fact]
        public void RegisterAccessReadsAndWritesOneRegister()
        {
            using (var h = new ViewHarness("BMI270"))
            {
                h.Board.SetRegister(0x40, 0xA8);
                Click(h, "registerAccessToolStripMenuItem");
                var form = OpenForm<RegisterAccess>();
                var control = form.registerAccess1;

                control.numAdressRegAccess.Value = 0x40;
                control.btnRead.PerformClick();
                Assert.True(ViewHarness.PumpUntil(() => control.numDataRegAccess.Value == 0xA8));
                Assert.Equal("0x40 = 0xA8 (1010 1000)", Label(control, "lblValue"));

                control.numAdressRegAccess.Value = 0x71;
                control.numDataRegAccess.Value = 0x5C;
                control.btnWrite.PerformClick();
                Assert.True(ViewHarness.PumpUntil(() => h.Board.GetRegister(0x71) == 0x5C));
                Assert.True(ViewHarness.PumpUntil(() => Label(control, "lblValue") == "0x71 = 0x5C (0101 1100)"));
                Screenshot("memmap_j8");
            }
        }

        /// <summary>
        /// J9: Binary View shows the 128 registers read from the board; a bit the user ticks in a cell
        /// goes to the board when Write sends the whole image.
        /// </summary>
        [Fact]
        public void BinaryViewShowsTheImageAndWritesAnEditedCell()
        {
            using (var h = new ViewHarness("BMI270"))
            {
                h.Board.SetRegister(0x71, 0x3C);
                h.Board.SetRegister(0x72, 0x81);
                Click(h, "binaryViewToolStripMenuItem1");
                var form = OpenForm<BinaryView>();
                var cells = form.UserControlArray;

                Assert.True(ViewHarness.PumpUntil(() => cells[0x71].MemValue == 0x3C && cells[0x72].MemValue == 0x81));
                Assert.Equal(0x24, cells[0x00].MemValue);
                Assert.Equal(128, cells.Count(c => c.Visible));

                // The user ticks bit 0 of register 0x71, then Write.
                Bit(cells[0x71], 0).Checked = true;
                Assert.Equal(0x3D, cells[0x71].MemValue);
                Button(form, "btnWrite").PerformClick();
                Assert.True(ViewHarness.PumpUntil(() => h.Board.GetRegister(0x71) == 0x3D));
                Assert.Equal(0x81, h.Board.GetRegister(0x72));
                Screenshot("memmap_j9");
            }
        }

        /// <summary>
        /// The binary view shows the cells from min to max address, both bounds included.
        /// </summary>
        [Theory]
        [InlineData(0x00, 0x7F, 128)]
        [InlineData(0x40, 0x7F, 64)]
        [InlineData(0x10, 0x10, 1)]
        [InlineData(0x80, 0xFF, 0)]
        public void BinaryViewShowsTheConfiguredRange(int min, int max, int visible)
        {
            using (var form = new BinaryView(null))
            {
                form.Show();
                form.BinaryViewMinMaxConfiguration(min, max);

                Assert.Equal(visible, form.UserControlArray.Count(c => c.Visible));
                Assert.All(form.UserControlArray.Where(c => c.Visible), c => Assert.InRange(c.Address, min, max));
            }
        }

        /// <summary>
        /// J10: Offset View's Read fills the bound controls from the offset registers; a value the user
        /// enters goes to its register on Write.
        /// </summary>
        [Fact]
        public void OffsetViewReadsAndWritesOffsetsThroughTheBoundControls()
        {
            using (var h = new ViewHarness("BMI270"))
            {
                Click(h, "offsetViewToolStripMenuItem");
                var form = OpenForm<OffsetView>();
                h.Board.SetRegister(0x70, 0x08);
                h.Board.SetRegister(0x71, 0xF6);
                h.Board.SetRegister(0x74, 0x20);
                h.Board.SetRegister(0x77, 0x41);

                Button(form, "btnRead").PerformClick();
                var accelX = (NumericUpDown)Find(form, "numAccelOffsetX");
                var gyroX = (NumericUpDown)Find(form, "numGyroOffsetX");
                ViewHarness.PumpUntil(() => accelX.Value == -10 && gyroX.Value == 0x120);
                Assert.Equal(-10m, accelX.Value);
                Assert.Equal(0x120, (int)gyroX.Value);
                Assert.True(((CheckBox)Find(form, "chkAccelOffsetEnable")).Checked);
                Assert.True(((CheckBox)Find(form, "chkGyroOffsetEnable")).Checked);

                ((NumericUpDown)Find(form, "numAccelOffsetY")).Value = 25;
                ((NumericUpDown)Find(form, "numGyroOffsetZ")).Value = -2;
                Button(form, "btnWrite").PerformClick();
                Assert.True(ViewHarness.PumpUntil(() => h.Board.GetRegister(0x72) == 25));
                Assert.Equal(0xFE, h.Board.GetRegister(0x76));
                Assert.Equal(0x71, h.Board.GetRegister(0x77));
                Assert.Equal(0xF6, h.Board.GetRegister(0x71));
                Screenshot("memmap_j10");
            }
        }

        /// <summary>
        /// J11: FIFO View writes and reads the FIFO configuration, FIFO Read decodes the frames the
        /// board's FIFO holds into the grid and into the log file the user named, Flush empties it.
        /// </summary>
        [Fact]
        public void FifoViewConfiguresReadsLogsAndFlushesTheFifo()
        {
            string log = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "memmap_fifo_" + Guid.NewGuid().ToString("N") + ".csv");
            using (var h = new ViewHarness("BMI270"))
            {
                ((CheckBox)Find(h.View, "chkAccelEnable")).Checked = true;
                Assert.True(ViewHarness.PumpUntil(() => (h.Board.GetRegister(0x7D) & 0x04) != 0));
                byte[] accel = { 0x10, 0x01, 0x20, 0x02, 0x30, 0x03 };
                for (int i = 0; i < accel.Length; i++)
                {
                    h.Board.SetRegister((byte)(0x0C + i), accel[i]);
                }
                Click(h, "fifoViewToolStripMenuItem");
                var form = OpenForm<FIFOView>();

                // Configuration: accel in the FIFO with headers, watermark 0x123; Write, then Read back.
                ((CheckBox)Find(form, "chkFIFOAccelEnable")).Checked = true;
                ((CheckBox)Find(form, "chkFIFOFrameHeaderEnable")).Checked = true;
                ((NumericUpDown)Find(form, "numFIFOWatermark")).Value = 0x123;
                Button(form, "btnWrite").PerformClick();
                Assert.True(ViewHarness.PumpUntil(() => h.Board.GetRegister(0x49) == 0x50));
                Assert.Equal(0x23, h.Board.GetRegister(0x46));
                Assert.Equal(0x01, h.Board.GetRegister(0x47));
                h.Board.SetRegister(0x46, 0x40);
                h.Board.SetRegister(0x47, 0x00);
                Button(form, "btnRead").PerformClick();
                Assert.True(ViewHarness.PumpUntil(() => ((NumericUpDown)Find(form, "numFIFOWatermark")).Value == 0x40));

                // Flush empties the FIFO; the board then holds two frames of different samples.
                h.Board.PushFifo(new byte[] { 0x84, 1, 2, 3, 4, 5, 6 });
                Assert.NotEqual(0, h.Board.GetRegister(0x24));
                Button(form, "btnFIFOFlush").PerformClick();
                Assert.True(ViewHarness.PumpUntil(() => h.Board.GetRegister(0x24) == 0 && h.Board.GetRegister(0x25) == 0));
                h.Board.PushFifo(new byte[] { 0x84, 0xA1, 0xA2, 0xA3, 0xA4, 0xA5, 0xA6, 0x84, 0xB1, 0xB2, 0xB3, 0xB4, 0xB5, 0xB6 });

                // Logging to the file the user named, then FIFO Read.
                Find(form, "txtFilePath").Text = log;
                Button(form, "btnLogging").PerformClick();
                Assert.Equal("Disable Logging", Find(form, "btnLogging").Text);
                decimal before = (decimal)DateTime.Now.Ticks * 100;
                Button(form, "btnFIFORead").PerformClick();
                var grid = (DataGridView)Find(form, "FIFODataGrid");
                Assert.True(ViewHarness.PumpUntil(() => "03".Equals(grid.Rows[4].Cells[19].Value), 10000));
                Assert.Equal(new object[] { 1, "84", "A1", "A2", "A3", "A4", "A5", "A6" }, Row(grid, 2));
                Assert.Equal(new object[] { 2, "84", "B1", "B2", "B3", "B4", "B5", "B6" }, Row(grid, 3));
                Assert.Equal(new object[] { 3, "84", "10", "01", "20", "02", "30", "03" }, Row(grid, 4));
                // The grid's panel is as wide as its visible columns, so the decoded bytes can be seen.
                Assert.True(grid.Parent.Width >= grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Sum(c => c.Width));
                // Mono draws no text, not even the headings, in rows of 16 px with the grid's font.
                Assert.Equal(20, grid.Rows[0].Height);
                Screenshot("memmap_j11_read");
                Button(form, "btnLogging").PerformClick();
                string[] lines = System.IO.File.ReadAllLines(log);
                Assert.Contains(lines, l => l.StartsWith("# FIFO Data Export for Sensor"));
                Assert.Contains(lines, l => l.Contains("accelerometer_lsb_x"));
                Assert.Contains(lines, l => l.Contains("84,") && l.Contains("A1,") && l.Contains("A6,"));
                // Each row starts with the host time in nanoseconds.
                Assert.InRange(decimal.Parse(lines.First(l => l.Contains("A1,")).Split(',')[0]), before, (decimal)DateTime.Now.Ticks * 100);

                // Header-less mode: the frames hold only the samples, the grid has no header column.
                ((CheckBox)Find(form, "chkFIFOFrameHeaderEnable")).Checked = false;
                Button(form, "btnWrite").PerformClick();
                Assert.True(ViewHarness.PumpUntil(() => h.Board.GetRegister(0x49) == 0x40));
                Button(form, "btnFIFOFlush").PerformClick();
                Assert.True(ViewHarness.PumpUntil(() => h.Board.GetRegister(0x24) == 0));
                h.Board.PushFifo(new byte[] { 0xC1, 0xC2, 0xC3, 0xC4, 0xC5, 0xC6 });
                Button(form, "btnFIFORead").PerformClick();
                Assert.True(ViewHarness.PumpUntil(() => "03".Equals(grid.Rows[3].Cells[19].Value), 10000));
                Assert.False(grid.Columns[1].Visible);
                Assert.Equal(new object[] { 1, null, "C1", "C2", "C3", "C4", "C5", "C6" }, Row(grid, 2));
                Assert.Equal(new object[] { 2, null, "10", "01", "20", "02", "30", "03" }, Row(grid, 3));

                // Header-less with no source enabled: the bytes read hold no frame, and the grid shows none.
                ((CheckBox)Find(form, "chkFIFOAccelEnable")).Checked = false;
                Button(form, "btnWrite").PerformClick();
                Assert.True(ViewHarness.PumpUntil(() => h.Board.GetRegister(0x49) == 0x00));
                Button(form, "btnFIFORead").PerformClick();
                Assert.True(ViewHarness.PumpUntil(() => !form.IsFIFOReadEnable, 10000));
                Assert.Null(grid.Rows[2].Cells[0].Value);
            }
            System.IO.File.Delete(log);
        }

        /// <summary>
        /// A FIFO header's top bits 01 name a control frame whose parameter bits give its kind and the
        /// payload bytes that follow the header.
        /// </summary>
        [Theory]
        [InlineData(0x40, true, false, false, 1)]
        [InlineData(0x44, false, true, false, 3)]
        [InlineData(0x48, false, false, true, 1)]
        [InlineData(0x4C, false, false, false, 0)]
        public void ControlFrameKindAndPayloadFollowTheHeader(int header, bool skip, bool sensorTime, bool inputConfig, int bytes)
        {
            var frame = default(FIFOView.ControlFrame);
            frame.AssignControlType(header);

            Assert.Equal(new[] { skip, sensorTime, inputConfig }, new[] { frame.IsSkipFrame, frame.IsSensorFrame, frame.IsInputConfigFrame });
            Assert.Equal(bytes, frame.BytesForControlFrame);
        }

        /// <summary>
        /// A data frame header names the samples that follow: bit 4 mag, bit 3 gyro, bit 2 accel.
        /// </summary>
        [Theory]
        [InlineData(0x84, false, false, true)]
        [InlineData(0x88, false, true, false)]
        [InlineData(0x90, true, false, false)]
        [InlineData(0x9C, true, true, true)]
        [InlineData(0x80, false, false, false)]
        public void DataFrameHeaderNamesItsSamples(int header, bool mag, bool gyro, bool accel)
        {
            var frame = default(FIFOView.DataFrame);
            frame.AssignDataType(header);

            Assert.Equal(new[] { mag, gyro, accel }, new[] { frame.IsMagDataAvailable, frame.IsGyroDataAvailable, frame.IsAccelDataAvailable });
        }

        /// <summary>
        /// J12: with the Interrupts window open, the accel data-ready LED lights while streaming runs and
        /// goes out when it stops.
        /// </summary>
        [Fact]
        public void InterruptLedsFollowTheStatusWhileStreaming()
        {
            using (var h = new ViewHarness("BMI270"))
            {
                ((CheckBox)Find(h.View, "chkAccelEnable")).Checked = true;
                Assert.True(ViewHarness.PumpUntil(() => (h.Board.GetRegister(0x7D) & 0x04) != 0));
                Click(h, "interruptsToolStripMenuItem");
                var form = OpenForm<Interrupts>();
                Assert.False(form.ledAccelDataReady.LedState);

                // The host's Start / Stop Streaming calls.
                h.View.HandleStreamingData(true, true);
                Assert.True(ViewHarness.PumpUntil(() => form.ledAccelDataReady.LedState, 10000));
                Screenshot("memmap_j12");
                h.View.HandleStreamingData(false, false);
                Assert.True(ViewHarness.PumpUntil(() => !form.ledAccelDataReady.LedState));
            }
        }

        /// <summary>
        /// J13: Interrupt View reads the pin settings into its check boxes; a box the user ticks is
        /// written to its register bit.
        /// </summary>
        [Fact]
        public void InterruptViewReadsAndWritesThePinSettings()
        {
            using (var h = new ViewHarness("BMI270"))
            {
                Click(h, "interruptViewToolStripMenuItem");
                var form = OpenForm<InterruptView>();
                h.Board.SetRegister(0x53, 0x0A);
                h.Board.SetRegister(0x58, 0x04);

                // Read shows what the board answered within 300 ms; while the board still answers the
                // view's start-up reads, the user reads again.
                for (int attempt = 0; attempt < 3 && !Box(form, "flpInt1Pin", "Output enable").Checked; attempt++)
                {
                    Button(form, "btnRead").PerformClick();
                    ViewHarness.PumpUntil(() => Box(form, "flpInt1Pin", "Output enable").Checked, 1000);
                }
                Assert.True(Box(form, "flpInt1Pin", "Output enable").Checked);
                Assert.True(Box(form, "flpInt1Pin", "Active high").Checked);
                Assert.False(Box(form, "flpInt1Pin", "Open drain").Checked);
                Assert.True(Box(form, "flpDataMap", "INT1 data ready").Checked);

                Box(form, "flpInt1Pin", "Open drain").Checked = true;
                Box(form, "flpDataMap", "INT2 FIFO full").Checked = true;
                Button(form, "btnWrite").PerformClick();
                Assert.True(ViewHarness.PumpUntil(() => h.Board.GetRegister(0x53) == 0x0E));
                Assert.Equal(0x14, h.Board.GetRegister(0x58));
                Screenshot("memmap_j13");
            }
        }

        private static CheckBox Box(Control form, string panel, string text)
        {
            return Find(form, panel).Controls.OfType<CheckBox>().First(c => c.Text == text);
        }

        /// <summary>
        /// Clicks a menu item of the sensor view's menu, found by name as the user finds it by text.
        /// </summary>
        internal static void Click(ViewHarness h, string name)
        {
            var item = h.View.Controls.OfType<MenuStrip>()
                .SelectMany(m => All(m.Items))
                .Concat(h.Host.MainMenuStrip == null ? Enumerable.Empty<ToolStripItem>() : All(h.Host.MainMenuStrip.Items))
                .First(i => i.Name == name);
            item.PerformClick();
            ViewHarness.Pump(300);
        }

        private static System.Collections.Generic.IEnumerable<ToolStripItem> All(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                yield return item;
                if (item is ToolStripDropDownItem drop)
                {
                    foreach (var child in All(drop.DropDownItems))
                    {
                        yield return child;
                    }
                }
            }
        }

        internal static T OpenForm<T>() where T : Form
        {
            Assert.True(ViewHarness.PumpUntil(() => Application.OpenForms.OfType<T>().Any(f => f.Visible)));
            return Application.OpenForms.OfType<T>().First(f => f.Visible);
        }

        /// <summary>
        /// Frame number, header and the six accel bytes of a grid row (header-mode layout).
        /// </summary>
        private static object[] Row(DataGridView grid, int row)
        {
            return new[] { 0, 1, 14, 15, 16, 17, 18, 19 }.Select(c => grid.Rows[row].Cells[c].Value).ToArray();
        }

        private static CheckBox Bit(Control cell, int bit)
        {
            return All(cell).OfType<CheckBox>().First(b => (int)b.Tag == bit);
        }

        private static Button Button(Control parent, string name)
        {
            return (Button)parent.Controls.Find(name, true).First();
        }

        internal static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (var grandChild in All(child))
                {
                    yield return grandChild;
                }
            }
        }

        internal static Control Find(Control parent, string name)
        {
            return parent.Controls.Find(name, true).First();
        }

        private static string Label(Control parent, string name)
        {
            return parent.Controls.Find(name, true).First().Text;
        }

        /// <summary>
        /// Saves what the screen shows, as a user would see it.
        /// </summary>
        private static void Screenshot(string name)
        {
            ViewHarness.Pump(500);
            try
            {
                using (var p = Process.Start(new ProcessStartInfo("import", "-window root /tmp/" + name + ".png") { UseShellExecute = false }))
                {
                    p.WaitForExit(10000);
                }
            }
            catch (Exception)
            {
                // no screenshot tool: the asserts still hold
            }
        }
    }
}
