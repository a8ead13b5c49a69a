using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BMy42.Tests
{
    /// <summary>
    /// J22 data export, J23 export registers, J24 load/save sensor settings, J27 head orientation,
    /// J30 gyro cross-sense evaluation, J31 data validation: each started from the example host.
    /// </summary>
    public class ExportAndSettingsTests
    {
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "BMy42ExportTests");

        public ExportAndSettingsTests()
        {
            Directory.CreateDirectory(Folder);
        }

        #region Helpers

        /// <summary>
        /// Answers the next file dialog (Mono's managed Open/Save dialog) with the path, as a user
        /// types a file name and presses Save/Open.
        /// </summary>
        private static void AnswerFileDialog(string path)
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName.Contains("CommonDialog"));
                if (dialog == null)
                {
                    return;
                }
                timer.Stop();
                timer.Dispose();
                Control label = dialog.Controls.Cast<Control>().First(c => c is Label && c.Text == "File name:");
                dialog.Controls.OfType<ComboBox>().OrderBy(c => Math.Abs(c.Top - label.Top)).First().Text = path;
                dialog.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            };
            timer.Start();
        }

        /// <summary>
        /// Closes every message box that opens while the returned timer runs and collects its text.
        /// </summary>
        private static Timer CloseMessageBoxes(List<string> texts)
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// The menu item with this text in the view's menus (merged into the host's or the view's own).
        /// </summary>
        private static ToolStripMenuItem MenuItem(ViewHarness h, string text)
        {
            IEnumerable<ToolStripMenuItem> All(ToolStripItemCollection items) =>
                items.OfType<ToolStripMenuItem>().SelectMany(i => new[] { i }.Concat(All(i.DropDownItems)));
            return h.Host.Controls.OfType<MenuStrip>().Concat(h.View.Controls.OfType<MenuStrip>())
                .SelectMany(m => All(m.Items)).First(i => i.Text == text);
        }

        private static T Find<T>(Control parent, string text) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T found && child.Text == text)
                {
                    return found;
                }
                T inner = Find<T>(child, text);
                if (inner != null)
                {
                    return inner;
                }
            }
            return null;
        }

        private static ToolStripItem HostItem(ViewHarness h, string text)
        {
            return h.Host.MainMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == text);
        }

        #endregion

        /// <summary>
        /// J22: with the accelerometer on, the user opens Data Export, chooses a file and streams from
        /// the host; the ticked accelerometer values are logged, one line per sample, and the session
        /// is closed when streaming stops.
        /// </summary>
        [Fact]
        public void DataExportLogsTheTickedValuesWhileStreaming()
        {
            string file = Path.Combine(Folder, "export.csv");
            File.Delete(file);
            using (var h = new ViewHarness("BMI270"))
            {
                h.View.chkAccelEnable.Checked = true;
                ViewHarness.Pump(500);
                h.Board.SetRegister16(0x0C, 1000);
                h.Board.SetRegister16(0x0E, -2000);
                h.Board.SetRegister16(0x10, 3000);
                MenuItem(h, "Data Export").PerformClick();
                AnswerFileDialog(file);
                Find<Button>(h.View._dataExport, "Browse...").PerformClick();

                HostItem(h, "Start Streaming").PerformClick();
                ViewHarness.Pump(1500);
                HostItem(h, "Stop Streaming").PerformClick();
                ViewHarness.Pump(500);
            }
            string[] lines = File.ReadAllLines(file);
            Assert.Contains(lines, l => l.StartsWith("Sample,SensorTime,AccX(LSB),AccY(LSB),AccZ(LSB)"));
            Assert.Contains(lines, l => System.Text.RegularExpressions.Regex.IsMatch(l, @"^1,\d+,1000,-2000,3000,"));
            Assert.StartsWith("# ", lines.Last());
        }
    
        /// <summary>
        /// J24: the view's settings are saved to a file, one register changed in it, and the file
        /// loaded through the host's Load Settings: the 128 registers are written to the board.
        /// </summary>
        [Fact]
        public void LoadSettingsWritesTheRegistersOfASavedFile()
        {
            string file = Path.Combine(Folder, "settings.txt");
            using (var h = new ViewHarness("BMI270"))
            {
                h.View.SaveSensorSettings(file);
                string[] lines = File.ReadAllLines(file);
                Assert.Equal(4 + 128, lines.Length);
                Assert.Equal("0x41      0002", lines[4 + 0x41]);
                lines[4 + 0x41] = "0x41      0003";
                File.WriteAllLines(file, lines);

                AnswerFileDialog(file);
                HostItem(h, "Load Settings").PerformClick();
                Assert.True(ViewHarness.PumpUntil(() => h.Board.GetRegister(0x41) == 0x03));
            }
        }

        /// <summary>
        /// J24: a file saved for another sensor, or with a register line that is not hex, is refused
        /// with a message and no register is written.
        /// </summary>
        [Theory]
        [InlineData("Sensor: BMA456", "0x41      0003", "Please select a valid file to load data.")]
        [InlineData("Sensor: BMI270", "0x41      00G3", "Register values stored are incorrect. Please load a valid file.")]
        public void LoadSettingsRefusesAFileForAnotherSensorOrWithABadRegisterLine(string firstLine, string line0x41, string message)
        {
            string file = Path.Combine(Folder, "refused.txt");
            var messages = new List<string>();
            using (var h = new ViewHarness("BMI270"))
            {
                h.View.SaveSensorSettings(file);
                string[] lines = File.ReadAllLines(file);
                lines[0] = firstLine;
                lines[4 + 0x41] = line0x41;
                File.WriteAllLines(file, lines);

                using (CloseMessageBoxes(messages))
                {
                    AnswerFileDialog(file);
                    HostItem(h, "Load Settings").PerformClick();
                    ViewHarness.Pump(1500);
                }
                Assert.Equal(new[] { message }, messages);
                Assert.Equal(0x02, h.Board.GetRegister(0x41));
            }
        }

        /// <summary>
        /// J23: Export Registers writes the export file: the settings, the register pages read on both
        /// interfaces and the offset/noise figures of the accelerometer samples streamed meanwhile.
        /// </summary>
        [Fact]
        public void ExportRegistersWritesTheRegisterAndNoiseFile()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Development Desktop");
            DateTime started = DateTime.Now;
            // With the RAM images in place the view starts as the program does (the mag tab follows the
            // mag enable bit, also when the I2C pass reloads the settings).
            using (new ImageAndInterfaceTests())
            using (var h = new ViewHarness("BMI270"))
            {
                // The accelerometer keeps measuring 4096 LSB on X (1 g at ±8 g; 0x12 is what the
                // export's Accel_X reads, 0x0C what streams) while the export reloads the settings,
                // which rewrites the data registers too.
                bool exporting = true;
                var sensor = new System.Threading.Thread(() =>
                {
                    while (exporting)
                    {
                        h.Board.SetRegister16(0x12, 4096);
                        h.Board.SetRegister16(0x0C, 4096);
                        System.Threading.Thread.Sleep(5);
                    }
                });
                sensor.Start();
                Find<Button>(h.View, "Export Registers").PerformClick();
                exporting = false;
                sensor.Join();
            }
            string file = Directory.GetFiles(folder, "ExportRegisters_*.txt").Single(f => File.GetLastWriteTime(f) >= started.AddSeconds(-1));
            string text = File.ReadAllText(file);
            Assert.Contains("Sensor: BMI270", text);
            Assert.Contains("Accelerometer: Enabled", text);
            // The export captures the data registers and the image on SPI and then on I2C.
            Assert.Matches(@"Accel_X\s+4096\s+4096\s", text);
            Assert.Contains("[Page 0]", text);
            Assert.Contains("0x00          0x24    0x24", text);
            Assert.Contains("0x13          0x10    0x10", text.Substring(text.IndexOf("[Page 1]")));
            Assert.Matches(@"Accel_X-axis\s+[1-9]\d*\s+1000\.000\s+0\.000", text);
        }

        /// <summary>
        /// J30: with the sensor xml's flag, the BMI2xy view shows Start Evaluation; pressing it runs
        /// the gyro cross-sense evaluation on its thread.
        /// </summary>
        [Fact]
        public void StartEvaluationRunsTheGyroCrossSenseEvaluation()
        {
            var trace = new System.Threading.ManualResetEvent(false);
            var listener = new SignalListener("Gyro cross-sensitivity evaluation started.", trace);
            System.Diagnostics.Trace.Listeners.Add(listener);
            try
            {
                using (var h = new ViewHarness("BMI270"))
                {
                    Button start = Find<Button>(h.View, "Start Evaluation");
                    Assert.True(start.Visible);
                    start.PerformClick();
                    Assert.True(trace.WaitOne(2000));
                }
            }
            finally
            {
                System.Diagnostics.Trace.Listeners.Remove(listener);
            }
        }

        /// <summary>
        /// Signals when a trace line holds the expected text.
        /// </summary>
        private sealed class SignalListener : System.Diagnostics.TraceListener
        {
            private readonly string _text;
            private readonly System.Threading.ManualResetEvent _signal;

            public SignalListener(string text, System.Threading.ManualResetEvent signal)
            {
                _text = text;
                _signal = signal;
            }

            public override void Write(string message)
            {
                WriteLine(message);
            }

            public override void WriteLine(string message)
            {
                if (message != null && message.Contains(_text))
                {
                    _signal.Set();
                }
            }
        }
}
}
