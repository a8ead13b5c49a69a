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
    }
}
