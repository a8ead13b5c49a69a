using System;
using System.Linq;
using System.Windows.Forms;
using BSTBoard;
using Xunit;

namespace BMy42.Tests
{
    /// <summary>
    /// J7 panels and default view, J20 reset, J28 power measurement, J29 host calls: driven through
    /// the example host's menus and the view's controls as a user drives them.
    /// </summary>
    public class ViewManagementTests
    {
        /// <summary>
        /// J7: Panels menu items show and hide their dock panels; Default View lays them out again.
        /// </summary>
        [Fact]
        public void PanelsMenuShowsAndHidesPanelsAndDefaultViewRestoresTheLayout()
        {
            using (var h = new ViewHarness("BMI270"))
            {
                Control interrupts = Find(h, "panInterruptsPlotter");
                Control gyro = Find(h, "panGyroPlotter");
                Control accel = Find(h, "panAccelPlotterBmi260");
                Control settings = Find(h, "panGeneralSettings");

                Click(h, "Panels", "Feature Interrupts");
                Click(h, "Panels", "Gyroscope");
                Click(h, "Panels", "General Settings");
                ViewHarness.Pump(300);
                Assert.True(interrupts.Visible);
                Assert.Equal(DockStyle.Top, interrupts.Dock);
                Assert.True(Item(h, "Panels", "Feature Interrupts").Checked);
                Assert.False(gyro.Visible);
                Assert.False(Item(h, "Panels", "Gyroscope").Checked);
                Assert.False(settings.Visible);

                Click(h, "Panels", "Default View");
                ViewHarness.Pump(300);
                Assert.False(interrupts.Visible);
                Assert.False(Item(h, "Panels", "Feature Interrupts").Checked);
                Assert.True(gyro.Visible && accel.Visible && settings.Visible);
                Assert.True(Item(h, "Panels", "Gyroscope").Checked && Item(h, "Panels", "General Settings").Checked);
                Assert.Equal(DockStyle.Right, settings.Dock);
                Assert.Equal(DockStyle.Top, accel.Dock);
            }
        }

        /// <summary>
        /// J20: Reset Sensor (soft reset) and PO Reset (power cycle) reset the sensor and read its image again.
        /// </summary>
        [Fact]
        public void ResetSensorAndPOResetResetTheSensorAndReadTheImageAgain()
        {
            using (var h = new ViewHarness("BMI270"))
            {
                var range = (ComboBox)Find(h, "cmbAccRange");
                var gyroEnable = (CheckBox)Find(h, "chkGyroEnable");
                foreach (string button in new[] { "btnResetSensor", "btnPOReset" })
                {
                    range.SelectedIndex = range.FindStringExact("16g");
                    gyroEnable.Checked = true;
                    Assert.True(ViewHarness.PumpUntil(() => h.Board.GetRegister(0x41) == 0x03 && (h.Board.GetRegister(0x7D) & 0x02) != 0));

                    ((Button)Find(h, button)).PerformClick();
                    ViewHarness.Pump(500);
                    Assert.Equal(0x02, h.Board.GetRegister(0x41));
                    Assert.True(ViewHarness.PumpUntil(() => range.Text == "8g"));
                    Assert.False(gyroEnable.Checked);
                    Assert.Equal(0x04, h.Board.GetRegister(0x7D));
                }
            }
        }

        /// <summary>
        /// J28: on a board with a current channel the Measurements panel shows VDD/VDDIO voltage, current and power while streaming.
        /// </summary>
        [Fact]
        public void MeasurementsPanelShowsSupplyVoltageCurrentAndPowerWhileStreaming()
        {
            CBoard.EBoardtype boardType = CBoard.BoardType;
            CBoard.BoardType = CBoard.EBoardtype.BMASENSORBOX2PORT;
            try
            {
                using (var h = new ViewHarness("BMA456"))
                {
                    Click(h, "Panels", "Measurements");
                    ((CheckBox)Find(h, "chkAccelEnable")).Checked = true;
                    // The sensor xml starts the view in interrupt streaming (its box unchecked); the current
                    // channel streams with polling streaming.
                    h.View.InterruptStreamingEnabled = false;
                    ViewHarness.Pump(500);
                    Click(h, "Start Streaming");
                    bool shown = ViewHarness.PumpUntil(() => Find(h, "txtVddVoltage").Text != string.Empty, 8000);
                    h.Host.Plugin.HandleStreamingData(false, false);
                    Assert.True(shown);
                    // 1.8 V on both supplies; VDD current 3 µA + 150 µA for the enabled accelerometer, VDDIO 5 µA.
                    Assert.Equal("1.8000", Find(h, "txtVddVoltage").Text);
                    Assert.Equal("153.0000", Find(h, "txtVDDCurrent").Text);
                    Assert.Equal("275.4000", Find(h, "txtVDDPower").Text);
                    Assert.Equal("1.8000", Find(h, "txtVDDIOVoltage").Text);
                    Assert.Equal("9.0000", Find(h, "txtVDDIOPower").Text);
                    Assert.True(IsPlotted(Find(h, "objcurrentPlotter"), 2));
                }
            }
            finally
            {
                CBoard.BoardType = boardType;
            }
        }

        /// <summary>
        /// J29: the host's calls: Communication (interface change) limits the sampling rates, a resized
        /// host window lays the panels out again, Power On Reset power-cycles the sensor, and closing the
        /// host closes the tool windows and unhooks the view's events.
        /// </summary>
        [Fact]
        public void HostCallsLimitRatesResizePanelsResetTheSensorAndCloseTheView()
        {
            using (var h = new ViewHarness("BMI270"))
            {
                var custom = (RadioButton)Find(h, "rdbtnAcccustom");
                var rate = (TextBox)Find(h, "txtAccelSamplingRate");
                custom.Checked = true;
                rate.Text = "1600";
                Click(h, "Communication", "COM Port");
                Assert.Equal("400", rate.Text);

                Control accel = Find(h, "panAccelPlotterBmi260");
                h.Host.Height -= 200;
                ViewHarness.Pump(300);
                Assert.Equal(h.View.ClientRectangle.Height / 2, accel.Height);

                var range = (ComboBox)Find(h, "cmbAccRange");
                range.SelectedIndex = range.FindStringExact("16g");
                Assert.True(ViewHarness.PumpUntil(() => h.Board.GetRegister(0x41) == 0x03));
                Click(h, "Power On Reset");
                Assert.Equal(0x02, h.Board.GetRegister(0x41));

                Click(h, "Memory Map", "Register Access");
                Form registerAccess = Application.OpenForms.Cast<Form>().Single(f => f is RegisterAccess);
                Assert.True(registerAccess.Visible);
                BMy42 view = h.View;
                h.Host.Close();
                ViewHarness.Pump(300);
                Assert.True(registerAccess.IsDisposed || !registerAccess.Visible);
                Assert.True(view.IsDisposed || !view.Visible);
                Assert.DoesNotContain(HandlersOf(typeof(BSTProtocol.Protocol), "ReadWriteFullResponseEvent"), d => d.Target == view);
                Assert.DoesNotContain(HandlersOf(typeof(BSTASICS.CAALX31MMP), "ASICPropertyUpdateEvent"), d => d.Target == view);
            }
        }

        /// <summary>
        /// Sampling-rate limit per interface: over USB the custom rates stand; over a COM port rates
        /// above 400 Hz are cut to 400 Hz, lower ones stand (accelerometer and, on BMI2xy, gyroscope).
        /// </summary>
        [Theory]
        [InlineData("USB", "1600", "1600")]
        [InlineData("COM Port", "1600", "400")]
        [InlineData("COM Port", "200", "200")]
        public void InterfaceChangeLimitsTheCustomSamplingRates(string communication, string entered, string expected)
        {
            using (var h = new ViewHarness("BMI270"))
            {
                ((RadioButton)Find(h, "rdbtnAcccustom")).Checked = true;
                ((RadioButton)Find(h, "rdbtnGyroCustom")).Checked = true;
                Find(h, "txtAccelSamplingRate").Text = entered;
                Find(h, "txtGyroSamplingRate").Text = entered;
                Click(h, "Communication", communication);
                Assert.Equal(expected, Find(h, "txtAccelSamplingRate").Text);
                Assert.Equal(expected, Find(h, "txtGyroSamplingRate").Text);
            }
        }

        /// <summary>
        /// Default layout per sensor family: settings 333 px wide on the right; the BMA4xy accelerometer
        /// plotter takes the full height, the BMI2xy accelerometer and gyroscope plotters half each.
        /// </summary>
        [Theory]
        [InlineData("BMA456", "panAccelPlotter", 1)]
        [InlineData("BMI270", "panGyroPlotter", 2)]
        public void DefaultViewSplitsTheHeightByLayout(string sensor, string plotter, int plotters)
        {
            using (var h = new ViewHarness(sensor))
            {
                Click(h, "Panels", "Default View");
                Control settings = Find(h, "panGeneralSettings");
                Control panel = Find(h, plotter);
                Assert.True(settings.Visible && panel.Visible);
                Assert.Equal(DockStyle.Right, settings.Dock);
                Assert.Equal(333, settings.Width);
                Assert.Equal(h.View.ClientRectangle.Height / plotters, panel.Height);
                Assert.Equal(h.View.ClientRectangle.Width - 333, panel.Width);
            }
        }

        private static Delegate[] HandlersOf(Type type, string staticEvent)
        {
            var handler = (Delegate)type.GetField(staticEvent, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            return handler == null ? new Delegate[0] : handler.GetInvocationList();
        }

        /// <summary>
        /// True when the channel of the plot inside the plotter holds a point (the plot keeps its points
        /// to itself; its newest X is read by reflection).
        /// </summary>
        private static bool IsPlotted(Control plotter, int channel)
        {
            var plot = (Iocomp.Instrumentation.Plotting.Plot)All(plotter).First(c => c is Iocomp.Instrumentation.Plotting.Plot);
            object trace = plot.Channels[channel];
            return trace.GetType().GetProperty("NewestX", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(trace) != null;
        }

        private static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                {
                    yield return grandChild;
                }
            }
        }

        private static Control Find(ViewHarness h, string name)
        {
            return h.View.Controls.Find(name, true).Single();
        }

        private static ToolStripMenuItem Item(ViewHarness h, params string[] path)
        {
            ToolStripItemCollection items = h.Host.MainMenuStrip.Items;
            ToolStripMenuItem item = null;
            foreach (string text in path)
            {
                item = items.OfType<ToolStripMenuItem>().First(i => i.Text == text);
                items = item.DropDownItems;
            }
            return item;
        }

        private static void Click(ViewHarness h, params string[] path)
        {
            Item(h, path).PerformClick();
            ViewHarness.Pump(100);
        }
    }
}
