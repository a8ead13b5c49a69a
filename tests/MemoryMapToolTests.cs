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
        /// Clicks a menu item of the sensor view's menu, found by name as the user finds it by text.
        /// </summary>
        private static void Click(ViewHarness h, string name)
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

        private static T OpenForm<T>() where T : Form
        {
            Assert.True(ViewHarness.PumpUntil(() => Application.OpenForms.OfType<T>().Any(f => f.Visible)));
            return Application.OpenForms.OfType<T>().First(f => f.Visible);
        }

        private static CheckBox Bit(Control cell, int bit)
        {
            return All(cell).OfType<CheckBox>().First(b => (int)b.Tag == bit);
        }

        private static Button Button(Control parent, string name)
        {
            return (Button)parent.Controls.Find(name, true).First();
        }

        private static System.Collections.Generic.IEnumerable<Control> All(Control parent)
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

        private static Control Find(Control parent, string name)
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
