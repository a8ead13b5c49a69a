using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BMy42.Tests
{
    /// <summary>
    /// J14 self test and J17 RAM update: tool windows of the Memory Map and RAM Update menus, started
    /// from the host's view on the stand-in board.
    /// </summary>
    public class SensorToolTests
    {
        /// <summary>
        /// J14: the accel verdicts come from the excitation the board returns (Y held at +3 g cannot
        /// reach the negative window and fails), the gyro verdict from result register 0x6F that the
        /// board computes: a resting gyro passes, one turning about Y fails on Y. A self-test that fails
        /// with an error says so and can be started again.
        /// </summary>
        [Fact]
        public void SelfTestShowsAccelVerdictsFromTheExcitationAndTheGyroVerdictFromItsResult()
        {
            using (var h = new ViewHarness("BMI270"))
            {
                h.Board.SetRegister16(0x0E, 12288);
                MenuItem(h.View, "Self Test").PerformClick();
                var selfTest = OpenForm<SelfTest>();

                selfTest.btnTriggerSelfTest.PerformClick();
                selfTest.btnGyroSelfTest.PerformClick();

                Assert.StartsWith("Self Test X: PASS", selfTest.lblXAxisStatus.Text);
                Assert.StartsWith("Self Test Y: FAIL", selfTest.lblYAxisStatus.Text);
                Assert.StartsWith("Self Test Z: PASS", selfTest.lblZAxisStatus.Text);
                Assert.Equal(0x00, h.Board.GetRegister(0x6D) & 0x01);
                Assert.Equal("SUCCESS (X: 1, Y: 1, Z: 1)", selfTest.lblResultValue.Text);

                h.Board.SetRegister16(0x14, 4000);
                selfTest.btnGyroSelfTest.PerformClick();

                Assert.Equal("FAILURE (X: 1, Y: 0, Z: 1)", selfTest.lblResultValue.Text);

                // A sensor the configuration lists no thresholds for: the error shows and the test can be run again.
                h.View.BMISensorConfig.GetConfiguredBmiData().ChipIdsAndRAMPatches[0x24].Remove("BMI270");
                using (var driver = new DialogDriver(h.Host))
                {
                    selfTest.btnTriggerSelfTest.PerformClick();
                    Assert.Equal(new[] { "Error while executing accel self-test." }, driver.Messages);
                }
                Assert.True(selfTest.btnTriggerSelfTest.Enabled);
                Assert.Equal(Cursors.Default, h.View.Cursor);
            }
        }

        /// <summary>
        /// J17: the image the user picks, binary (.tbin) or tab-separated text, lands in the sensor
        /// RAM in 32-byte blocks and the status shows the result; the configuration file cannot be
        /// decrypted here, so the reader's error shows and the Configuration menu stays disabled.
        /// </summary>
        [Theory]
        [InlineData("image.tbin")]
        [InlineData("image.txt")]
        public void RamUpdateWritesTheChosenImageAndShowsTheStatus(string fileName)
        {
            string directory = Path.Combine(Path.GetTempPath(), "bmy42-ram-update");
            Directory.CreateDirectory(directory);
            byte[] image = Enumerable.Range(0, 8192).Select(i => (byte)(i * 7 + 3)).ToArray();
            string imagePath = Path.Combine(directory, fileName);
            if (fileName.EndsWith(".tbin"))
            {
                File.WriteAllBytes(imagePath, image);
            }
            else
            {
                File.WriteAllText(imagePath, string.Join("\t", image));
            }
            string configPath = Path.Combine(directory, "image_config.xml");
            File.WriteAllText(configPath, "encrypted");
            using (var h = new ViewHarness("BMI270"))
            using (var driver = new DialogDriver(h.Host))
            {
                Form ramUpdate = null;
                driver.Then(() => DialogDriver.Top<FirmwareUpdate>(), f => { ramUpdate = f; Click(f, "btnSelectFile"); });
                driver.Then(DialogDriver.FileDialog, f => DialogDriver.ChooseFile(f, imagePath));
                driver.Then(() => TextOf(DialogDriver.Top<FirmwareUpdate>(), "txtFileName") != "" ? ramUpdate : null, f => Click(f, "button1"));
                driver.Then(DialogDriver.FileDialog, f => DialogDriver.ChooseFile(f, configPath));
                driver.Then(() => TextOf(DialogDriver.Top<FirmwareUpdate>(), "textBox1") != "" ? ramUpdate : null, f => Click(f, "btnFlashFirmware"));

                MenuItem(h.View, "RAM Update").PerformClick();
                // The dialog ended by hiding itself; once the message loop is idle the user can go on.
                Application.RaiseIdle(EventArgs.Empty);
                Assert.True(h.Host.Enabled && h.View.Enabled);

                Assert.Equal(image, h.Board.GetRam(0, image.Length));
                Assert.Equal("RAM update result - 0. RAM update completed.", ramUpdate.Controls.Find("statusStrip2", true).OfType<StatusStrip>().Single().Items[0].Text);
                Assert.Equal(new[] { "Error loading the configuration file!" }, driver.Messages);
                Assert.False(MenuItem(h.View, "Configuration").Enabled);
            }
        }

        /// <summary>
        /// The visible menu item with the given text, in the view's menu or the host's merged one.
        /// </summary>
        internal static ToolStripMenuItem MenuItem(Form view, string text)
        {
            foreach (MenuStrip strip in view.Controls.OfType<MenuStrip>().Concat(view.MdiParent?.Controls.OfType<MenuStrip>() ?? Enumerable.Empty<MenuStrip>()))
            {
                var found = Find(strip.Items, text);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static ToolStripMenuItem Find(ToolStripItemCollection items, string text)
        {
            foreach (ToolStripMenuItem item in items.OfType<ToolStripMenuItem>())
            {
                if (item.Text == text && item.Available)
                {
                    return item;
                }
                var inner = Find(item.DropDownItems, text);
                if (inner != null)
                {
                    return inner;
                }
            }
            return null;
        }

        internal static T OpenForm<T>() where T : Form => Application.OpenForms.OfType<T>().FirstOrDefault();

        private static string TextOf(Form form, string name) => form?.Controls.Find(name, true)[0].Text ?? "";

        private static void Click(Form form, string name) => ((Button)form.Controls.Find(name, true)[0]).PerformClick();
    }

    /// <summary>
    /// Drives modal dialogs from a timer: each step waits until its form is shown, then acts on it
    /// from the message loop; message boxes are recorded and closed.
    /// </summary>
    internal sealed class DialogDriver : IDisposable
    {
        private readonly Form _host;
        private readonly Timer _timer = new Timer { Interval = 100 };
        private readonly Queue<(Func<Form> Find, Action<Form> Act)> _steps = new Queue<(Func<Form>, Action<Form>)>();

        public List<string> Messages { get; } = new List<string>();

        public DialogDriver(Form host)
        {
            _host = host;
            _timer.Tick += OnTick;
            _timer.Start();
        }

        public void Then(Func<Form> find, Action<Form> act) => _steps.Enqueue((find, act));

        /// <summary>The topmost visible form when it is of type T (no dialog above it).</summary>
        public static T Top<T>() where T : Form => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible) as T;

        public static Form FileDialog() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().FullName.Contains("DialogForm"));

        public static void ChooseFile(Form dialog, string path)
        {
            var name = Controls(dialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
            name.Text = path;
            Controls(dialog).OfType<Button>().First(b => b.Text == "Open").PerformClick();
        }

        private static IEnumerable<Control> Controls(Control root) => root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));

        private void OnTick(object sender, EventArgs e)
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().FullName.Contains("MessageBox")).ToList())
            {
                var text = box.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(box) as string).FirstOrDefault(t => !string.IsNullOrEmpty(t) && t != box.Text);
                Messages.Add(text ?? box.Text);
                box.Close();
            }
            if (_steps.Count == 0)
            {
                return;
            }
            Form form = _steps.Peek().Find();
            if (form == null || !form.Visible)
            {
                return;
            }
            var step = _steps.Dequeue();
            _host.BeginInvoke((Action)(() =>
            {
                try
                {
                    step.Act(form);
                }
                catch (Exception exception)
                {
                    Messages.Add("step failed: " + exception);
                }
            }));
        }

        public void Dispose()
        {
            _timer.Stop();
            _timer.Dispose();
        }
    }
}
