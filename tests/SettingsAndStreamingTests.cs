using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BSTProtocol;
using BSTSensors;
using BSTUserControlLib;
using Iocomp.Classes;
using Iocomp.Instrumentation.Plotting;
using Xunit;

namespace BMy42.Tests
{
    /// <summary>
    /// J2 accel settings, J3 gyro/mag/temperature settings, J4 streaming, J5 interrupt streaming,
    /// J26 OIS data source; and the rules they rest on: the ODR warning per interface and the
    /// "Reserved" entry for a setting the board reports that no list holds.
    /// </summary>
    public class SettingsAndStreamingTests
    {
        #region Helpers

        /// <summary>A control or field of the view (the designer's controls are private).</summary>
        private static T Get<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
            throw new MissingMemberException(owner.GetType().Name, name);
        }

        private static string KeyOf(object item)
        {
            return item is DictionaryEntry entry ? entry.Key.ToString() : ((KeyValuePair<string, int>)item).Key;
        }

        private static List<string> Keys(ComboBox combo)
        {
            return combo.Items.Cast<object>().Select(KeyOf).ToList();
        }

        /// <summary>Picks the entry with this text, as the user does in the drop-down.</summary>
        private static void Choose(ComboBox combo, string key)
        {
            int index = Keys(combo).IndexOf(key);
            Assert.True(index >= 0, key + " not in " + combo.Name);
            combo.SelectedIndex = index;
            // A user's pick also commits the selection (the accel bandwidth listens to that).
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(combo, new object[] { EventArgs.Empty });
            ViewHarness.Pump(300);
        }

        /// <summary>Writes one register through the view's Register Access window; the board's answer updates the view.</summary>
        private static void WriteRegister(ViewHarness h, byte address, byte value)
        {
            var menu = Get<ToolStripMenuItem>(h.View, "registerAccessToolStripMenuItem");
            if (!menu.Checked)
            {
                menu.PerformClick();
            }
            var access = Get<RegisterAccess>(h.View, "_registerAccess");
            access.registerAccess1.numAdressRegAccess.Value = address;
            access.registerAccess1.numDataRegAccess.Value = value;
            access.registerAccess1.btnWrite.PerformClick();
            ViewHarness.Pump(700);
        }

        private static ToolStripMenuItem StreamingItem(ViewHarness h)
        {
            return (ToolStripMenuItem)h.Host.MainMenuStrip.Items[0];
        }

        private static Plot PlotOf(Control plotter)
        {
            return plotter.Controls.OfType<Plot>().Single();
        }

        /// <summary>The values plotted on a channel so far.</summary>
        private static List<double> Plotted(Control plotter, int channel)
        {
            PlotChannelTrace trace = PlotOf(plotter).Channels[channel];
            var ys = (List<double>)typeof(PlotChannelTrace).GetField("_y", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(trace);
            object sync = typeof(PlotChannelTrace).GetField("_sync", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(trace);
            lock (sync)
            {
                return new List<double>(ys);
            }
        }

        private static double Last(Control plotter, int channel)
        {
            List<double> values = Plotted(plotter, channel);
            return values.Count > 0 ? values[values.Count - 1] : double.NaN;
        }

        /// <summary>
        /// Sends message boxes away (they are modal, on whichever thread raised them) and keeps their texts.
        /// </summary>
        private sealed class MessageBoxCloser : IDisposable
        {
            private readonly System.Threading.Timer _timer;

            public List<string> Texts { get; } = new List<string>();

            public MessageBoxCloser()
            {
                _timer = new System.Threading.Timer(_ => CloseOpen(), null, 100, 100);
            }

            private void CloseOpen()
            {
                try
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        if (text != null && form.IsHandleCreated && form.Visible)
                        {
                            lock (Texts)
                            {
                                Texts.Add((string)text.GetValue(form));
                            }
                            form.BeginInvoke(new Action(form.Close));
                        }
                    }
                }
                catch (InvalidOperationException)
                {
                    // The list of open forms changed while it was read; the next tick looks again.
                }
            }

            public string[] Seen()
            {
                lock (Texts)
                {
                    return Texts.Distinct().ToArray();
                }
            }

            public void Dispose()
            {
                _timer.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// J2: each accel setting the user picks is written to its register; what the board then reports
        /// (a register written through Register Access) shows in the combos and check boxes.
        /// </summary>
        [Fact]
        public void AccelSettingsAreWrittenToTheBoardAndFollowItsAnswer()
        {
            using (var h = new ViewHarness("BMI270"))
            {
                var performance = Get<ComboBox>(h.View, "cmbAccPerformanceMode");
                var bandwidth = Get<ComboBox>(h.View, "cmbAccBandwidth");
                var odr = Get<ComboBox>(h.View, "cmbAccODR");
                var range = Get<ComboBox>(h.View, "cmbAccRange");
                var enable = Get<CheckBox>(h.View, "chkAccelEnable");
                var powerSave = Get<CheckBox>(h.View, "chkAdvancePowerSaveMode");

                Choose(performance, "Power Optimized");
                Assert.Equal(0, h.Board.GetRegister(0x40) >> 7);
                Assert.Contains("Average 8", Keys(bandwidth));
                Choose(bandwidth, "Average 8");
                Assert.Equal(3, (h.Board.GetRegister(0x40) >> 4) & 0x07);
                Choose(odr, "50 Hz");
                Assert.Equal(7, h.Board.GetRegister(0x40) & 0x0F);
                Choose(range, "16g");
                Assert.Equal(3, h.Board.GetRegister(0x41) & 0x03);
                enable.Checked = true;
                powerSave.Checked = false;
                ViewHarness.Pump(300);
                Assert.Equal(0x04, h.Board.GetRegister(0x7D) & 0x04);
                Assert.Equal(0, h.Board.GetRegister(0x7C) & 0x01);

                // Custom sampling rate: the box opens for input; back to default it shows the ODR's rate.
                var custom = Get<RadioButton>(h.View, "rdbtnAcccustom");
                var rate = Get<NumericTextBox>(h.View, "txtAccelSamplingRate");
                custom.Checked = true;
                Assert.True(rate.Enabled);
                // The host told the view at start that the board is on USB: a rate above its limit is cut.
                rate.DoubleValue = 5000;
                Assert.Equal(1600, rate.DoubleValue);
                rate.DoubleValue = 33;
                Get<RadioButton>(h.View, "rdbtnAccdefault").Checked = true;
                Assert.False(rate.Enabled);
                Assert.Equal(50, rate.DoubleValue);

                // The board reports other values: performance mode, 100 Hz, Average 4; 4g; accel off; power save on.
                WriteRegister(h, 0x40, 0xA8);
                WriteRegister(h, 0x41, 0x01);
                WriteRegister(h, 0x7D, 0x00);
                WriteRegister(h, 0x7C, 0x01);
                Assert.Equal("Performance Optimized", performance.Text);
                Assert.Equal("100 Hz", odr.Text);
                Assert.Equal("Normal mode", bandwidth.Text);
                Assert.Equal("4g", range.Text);
                Assert.False(enable.Checked);
                Assert.True(powerSave.Checked);
            }
        }

        /// <summary>
        /// J3: gyro, magnetometer and temperature settings are written and follow the board; enabling the
        /// magnetometer starts it and reads its trims, which a stream started afterwards keeps.
        /// </summary>
        [Fact]
        public void GyroMagAndTemperatureSettingsAreWrittenAndFollowTheBoard()
        {
            using (var h = new ViewHarness("BMI270"))
            {
                var gyroOdr = Get<ComboBox>(h.View, "cmbGyroODR");
                var gyroRange = Get<ComboBox>(h.View, "cmbGyroPrimaryRange");
                var gyroBandwidth = Get<ComboBox>(h.View, "cmbGyroBW");
                var gyroPerformance = Get<ComboBox>(h.View, "cmbGyroPerformanceMode");
                var gyroNoise = Get<ComboBox>(h.View, "cmbGyroNoisePerformanceMode");
                var magOdr = Get<ComboBox>(h.View, "cmbMagODR");
                // The start's image read shows 0x42 = 0xA9 (ODR 200 Hz), its noise bit 0 included.
                Assert.Equal("200 Hz", gyroOdr.Text);
                Assert.Equal("Power Optimized", gyroNoise.Text);

                Choose(gyroOdr, "100 Hz");
                Assert.Equal(8, h.Board.GetRegister(0x42) & 0x0F);
                Choose(gyroBandwidth, "OSR2 mode");
                Assert.Equal(1, (h.Board.GetRegister(0x42) >> 4) & 0x03);
                Choose(gyroNoise, "Performance Optimized");
                Assert.Equal(1, (h.Board.GetRegister(0x42) >> 6) & 0x01);
                Choose(gyroPerformance, "Power Optimized");
                Assert.Equal(0, h.Board.GetRegister(0x42) >> 7);
                Choose(gyroRange, "500 dps");
                Assert.Equal(2, h.Board.GetRegister(0x43) & 0x07);
                Choose(magOdr, "50 Hz");
                Assert.Equal(7, h.Board.GetRegister(0x44) & 0x0F);
                Get<CheckBox>(h.View, "chkGyroEnable").Checked = true;
                ViewHarness.Pump(300);
                Get<CheckBox>(h.View, "chkTempEnable").Checked = true;

                // The magnetometer behind the aux interface: its trims sit at its registers 0x5D..0x71.
                for (byte address = 0x5D; address <= 0x71; address++)
                {
                    h.Board.SetAuxRegister(address, (byte)(address ^ 0xA5));
                }
                // After the start-up probe of the aux magnetometer (CheckAuxSensorConnectivity) the view
                // initialises it on the first enable; the start-up reaches that probe only with the RAM
                // patch files installed, which this machine lacks, so the flag is set as the probe sets it.
                h.View.InitialiseMagSensor = true;
                Get<CheckBox>(h.View, "chkMagEnable").Checked = true;
                ViewHarness.Pump(1000);
                Assert.Equal(0x0B, h.Board.GetRegister(0x7D) & 0x0B);
                Assert.Equal(0x03, h.Board.GetRegister(0x4C));
                Assert.Equal(0x5D ^ 0xA5, h.View.MagData.TrimValues[0x5D]);
                int trims = h.View.MagData.TrimValues.Count;
                StreamingItem(h).PerformClick();
                ViewHarness.Pump(500);
                StreamingItem(h).PerformClick();
                ViewHarness.Pump(300);
                Assert.Equal(trims, h.View.MagData.TrimValues.Count);

                // The board reports: 25 Hz, normal mode, noise power optimized, performance optimized; 2000 dps;
                // mag 100 Hz; mag and gyro off, temperature on.
                WriteRegister(h, 0x42, 0xA6);
                WriteRegister(h, 0x43, 0x00);
                WriteRegister(h, 0x44, 0x48);
                WriteRegister(h, 0x7D, 0x08);
                Assert.Equal("25 Hz", gyroOdr.Text);
                Assert.Equal("Normal mode", gyroBandwidth.Text);
                Assert.Equal("Power Optimized", gyroNoise.Text);
                Assert.Equal("Performance Optimized", gyroPerformance.Text);
                Assert.Equal("2000 dps", gyroRange.Text);
                Assert.Equal("100 Hz", magOdr.Text);
                Assert.False(Get<CheckBox>(h.View, "chkGyroEnable").Checked);
                Assert.False(Get<CheckBox>(h.View, "chkMagEnable").Checked);
                Assert.True(Get<CheckBox>(h.View, "chkTempEnable").Checked, "temperature enable");
            }
        }

        /// <summary>
        /// J4: the host's Start Streaming streams the board's data registers into the accel, gyro and mag
        /// plots and the temperature box, with the settings locked; Stop Streaming unlocks them.
        /// </summary>
        [Fact]
        public void HostStreamingPlotsTheDataRegistersAndStopReenablesTheControls()
        {
            using (var h = new ViewHarness("BMI270"))
            {
                // One box at a time, as a user ticks them: each write of 0x7D is answered before the next.
                foreach (string box in new[] { "chkAccelEnable", "chkGyroEnable", "chkMagEnable" })
                {
                    Get<CheckBox>(h.View, box).Checked = true;
                    ViewHarness.Pump(300);
                }
                h.Board.SetRegister16(0x0C, 1024);      // accel X: 1024 LSB = 0.25 g at 8 g
                h.Board.SetRegister16(0x0E, -2048);
                h.Board.SetRegister16(0x10, 4096);
                h.Board.SetRegister16(0x12, 300);       // gyro X, Y, Z in LSB
                h.Board.SetRegister16(0x14, -600);
                h.Board.SetRegister16(0x16, 900);
                h.Board.SetRegister16(0x04, 100 << 3);  // aux magnetometer X, Y (13 bit), Z (15 bit)
                h.Board.SetRegister16(0x06, -50 << 3);
                h.Board.SetRegister16(0x08, 200 << 1);
                h.Board.SetRegister16(0x22, 0x0400);    // temperature: 23 °C + 2 K

                var accel = Get<Control>(h.View, "UserCtrlAccelPlotterBmi260");
                var gyro = Get<Control>(h.View, "UserCtrlGyroPlotter");
                var mag = Get<Control>(h.View, "UserCtrlMagPlotter");
                StreamingItem(h).PerformClick();
                Assert.True(ViewHarness.PumpUntil(() => Plotted(accel, 0).Count > 20 && Plotted(gyro, 0).Count > 20 && Plotted(mag, 0).Count > 5, 8000));
                Assert.Equal(new[] { 0.25, -0.5, 1.0 }, new[] { Last(accel, 0), Last(accel, 1), Last(accel, 2) });
                Assert.Equal(new[] { 300.0, -600.0, 900.0 }, new[] { Last(gyro, 0), Last(gyro, 1), Last(gyro, 2) });
                Assert.Equal(new[] { 100.0, -50.0, 200.0 }, new[] { Last(mag, 0), Last(mag, 1), Last(mag, 2) });
                Assert.Equal("25", Get<TextBox>(h.View, "txtTemperature").Text);
                Assert.Equal("Stop Streaming", StreamingItem(h).Text);
                Assert.False(Get<Control>(h.View, "cmbAccODR").Enabled);

                StreamingItem(h).PerformClick();
                ViewHarness.Pump(500);
                Assert.Equal("Start Streaming", StreamingItem(h).Text);
                Assert.True(Get<Control>(h.View, "cmbAccODR").Enabled);
                int plotted = Plotted(accel, 0).Count;
                ViewHarness.Pump(500);
                Assert.Equal(plotted, Plotted(accel, 0).Count);
            }
            using (var h = new ViewHarness("BMA456"))
            {
                // BMA4xy over SPI: the accel config 0x40 heads the block and the samples from 0x12 follow it.
                h.Board.SetRegister16(0x12, 2048);      // accel X: 2048 LSB = 0.25 g at 4 g
                h.Board.SetRegister16(0x14, -4096);
                h.Board.SetRegister16(0x16, 8192);
                var accel = Get<Control>(h.View, "UserCtrlAccelPlotter");
                StreamingItem(h).PerformClick();
                Assert.True(ViewHarness.PumpUntil(() => Plotted(accel, 0).Count > 5, 8000));
                Assert.Equal(new[] { 0.25, -0.5, 1.0 }, new[] { Last(accel, 0), Last(accel, 1), Last(accel, 2) });
                StreamingItem(h).PerformClick();
            }
        }

        /// <summary>
        /// J5: with interrupt streaming the data comes on the INT1 data-ready interrupt and the feature
        /// interrupt lines are plotted; the INT1 settings are saved at the start and restored afterwards.
        /// </summary>
        [Fact]
        public void InterruptStreamingPlotsTheInterruptLinesAndRestoresInt1()
        {
            using (var h = new ViewHarness("BMI270"))
            {
                Get<CheckBox>(h.View, "chkAccelEnable").Checked = true;
                ViewHarness.Pump(300);
                byte int1Control = h.Board.GetRegister(0x53);
                byte int1Map = h.Board.GetRegister(0x58);
                h.Board.SetRegister16(0x0C, 2048);
                h.Board.SetRegister(0x1C, 0x05);        // feature interrupt status: A and C

                Get<CheckBox>(h.View, "chkInterruptStreaming").Checked = true;
                ViewHarness.Pump(300);
                StreamingItem(h).PerformClick();
                var interrupts = Get<Control>(h.View, "UserCtrlInterruptsPlotter");
                var accel = Get<Control>(h.View, "UserCtrlAccelPlotterBmi260");
                Assert.True(ViewHarness.PumpUntil(() => Plotted(accel, 0).Count > 20, 8000));
                // INT1 drives the stream: level high, output on, data ready mapped to it.
                Assert.Equal(0x0A, h.Board.GetRegister(0x53) & 0x0A);
                Assert.Equal(0x04, h.Board.GetRegister(0x58) & 0x04);
                Assert.Equal(0.5, Last(accel, 0));
                var lines = Enumerable.Range(3, 8).Select(c => Last(interrupts, c)).ToArray();
                Assert.Equal(2, lines.Count(v => v > 0));

                StreamingItem(h).PerformClick();
                ViewHarness.Pump(500);
                // Bits that are set while the box is ticked go back to the saved values as well.
                h.Board.SetRegister(0x53, (byte)(int1Control | 0x0A));
                h.Board.SetRegister(0x58, (byte)(int1Map | 0x04));
                Get<CheckBox>(h.View, "chkInterruptStreaming").Checked = false;
                ViewHarness.Pump(500);
                Assert.Equal(int1Control, h.Board.GetRegister(0x53));
                Assert.Equal(int1Map, h.Board.GetRegister(0x58));
            }
        }

        /// <summary>
        /// An ODR code above the interface's limit warns that fewer samples arrive: SPI above 11 (800 Hz),
        /// I2C standard mode above 9 (200 Hz), I2C fast mode above 10 (400 Hz); at the limit it is silent.
        /// </summary>
        [Fact]
        public void AnOdrAboveTheInterfacesLimitWarns()
        {
            var cases = new[]
            {
                (Interface: ESensorInterface.SPI, Speed: (EI2CSpeed)1, Limit: (byte)11, Text: "SPI interface"),
                (Interface: ESensorInterface.I2C, Speed: EI2CSpeed.StandardMode, Limit: (byte)9, Text: "I2C(StandardMode)"),
                (Interface: ESensorInterface.I2C, Speed: (EI2CSpeed)1, Limit: (byte)10, Text: "I2C(FastMode)"),
            };
            EI2CSpeed speed = CInterfaceSelection.I2CSPEED;
            using (var h = new ViewHarness("BMI270"))
            using (var boxes = new MessageBoxCloser())
            {
                try
                {
                    foreach (var c in cases)
                    {
                        h.View.SensorObject.ObjBmiAsic.SelectedSensorInterface = c.Interface;
                        CInterfaceSelection.I2CSPEED = c.Speed;
                        h.View.RecommendedODRlevel(c.Limit);
                        Assert.Empty(boxes.Seen());
                        h.View.RecommendedODRlevel((byte)(c.Limit + 1));
                        Assert.Single(boxes.Seen());
                        Assert.Contains(c.Text, boxes.Seen()[0]);
                        boxes.Texts.Clear();
                    }
                }
                finally
                {
                    h.View.SensorObject.ObjBmiAsic.SelectedSensorInterface = ESensorInterface.SPI;
                    CInterfaceSelection.I2CSPEED = speed;
                }
            }
        }

        /// <summary>
        /// A setting value the board reports that no list holds is shown as a "Reserved" entry: accel ODR
        /// and bandwidth (rebuilt with the performance mode), gyro ODR and bandwidth, mag ODR. The unknown
        /// ODR codes are above the SPI limit, so they also warn.
        /// </summary>
        [Fact]
        public void AValueNoListHoldsShowsAsReserved()
        {
            var cases = new[]
            {
                (Register: (byte)0x40, Value: (byte)0x2D, Combo: "cmbAccODR", Warns: true),          // power optimized, ODR 13
                (Register: (byte)0x40, Value: (byte)0xB8, Combo: "cmbAccBandwidth", Warns: false),   // performance optimized, bandwidth 3
                (Register: (byte)0x42, Value: (byte)0xB9, Combo: "cmbGyroBW", Warns: false),         // bandwidth 3
                (Register: (byte)0x42, Value: (byte)0xAF, Combo: "cmbGyroODR", Warns: true),         // ODR 15
                (Register: (byte)0x44, Value: (byte)0x4C, Combo: "cmbMagODR", Warns: true),          // ODR 12
            };
            using (var h = new ViewHarness("BMI270"))
            using (var boxes = new MessageBoxCloser())
            {
                foreach (var c in cases)
                {
                    var combo = Get<ComboBox>(h.View, c.Combo);
                    Assert.DoesNotContain("Reserved", Keys(combo));
                    WriteRegister(h, c.Register, c.Value);
                    ViewHarness.PumpUntil(() => combo.Text == "Reserved", 1500);
                    Assert.Equal("Reserved", combo.Text);
                    Assert.Equal(1, Keys(combo).Count(k => k == "Reserved"));
                    Assert.Equal(c.Warns, boxes.Seen().Length > 0);
                    boxes.Texts.Clear();
                }
            }
        }
    }
}