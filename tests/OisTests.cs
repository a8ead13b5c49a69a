using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BSTProtocol;
using Iocomp.Classes;
using Iocomp.Instrumentation.Plotting;
using Xunit;

namespace BMy42.Tests
{
    /// <summary>
    /// J26 OIS data source on the BMI263; and the rule its start rests on: a read answer carries the
    /// interface's leading bytes (none over SPI, two over SPI on the BMI263, one over I2C) in every frame,
    /// which the view skips before it files the registers into its map.
    /// </summary>
    public class OisTests
    {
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

        private static ToolStripMenuItem[] OisLockedMenus(ViewHarness h)
        {
            return new[] { "ConfigurationToolStripMenuItem", "binaryViewToolStripMenuItem1", "fifoViewToolStripMenuItem", "offsetViewToolStripMenuItem",
                "interruptViewToolStripMenuItem", "selfTestToolStripMenuItem", "crtToolStripMenuItem1", "interruptsToolStripMenuItem",
                "nvmProgramToolStripMenuItem1" }.Select(name => Get<ToolStripMenuItem>(h.View, name)).ToArray();
        }

        /// <summary>
        /// J26: on the BMI263 the user picks OIS Data: the tool menus and the settings are locked; Start
        /// Streaming polls the accel over the OIS interface and plots the board's data registers; after
        /// Stop and Primary Interface Data the menus are free again.
        /// </summary>
        [Fact]
        public void OisDataStreamsTheAccelWithTheMenusLockedAndPrimaryInterfaceFreesThem()
        {
            using (var h = new ViewHarness("BMI263"))
            {
                var ois = Get<RadioButton>(h.View, "rdBtnOISData");
                Assert.True(ois.Visible && ois.Enabled);
                h.Board.SetRegister16(0x0C, 1024);      // accel X: 1024 LSB = 0.25 g at 8 g
                h.Board.SetRegister16(0x0E, -2048);
                h.Board.SetRegister16(0x10, 4096);

                ois.Checked = true;
                ViewHarness.Pump(2000);
                Assert.All(OisLockedMenus(h), item => Assert.False(item.Enabled, item.Name));
                Assert.False(Get<Control>(h.View, "SensorSettingsPanel").Enabled);

                var start = (ToolStripMenuItem)h.Host.MainMenuStrip.Items[0];
                var accel = Get<Control>(h.View, "UserCtrlAccelPlotterBmi260");
                start.PerformClick();
                Assert.True(ViewHarness.PumpUntil(() => Plotted(accel, 0).Count > 200, 8000));
                Assert.Equal(new[] { 0.25, -0.5, 1.0 }, new[] { Plotted(accel, 0).Last(), Plotted(accel, 1).Last(), Plotted(accel, 2).Last() });
                start.PerformClick();
                ViewHarness.Pump(500);
                Assert.Equal("Start Streaming", start.Text);

                Get<RadioButton>(h.View, "rdBtnPrimaryInterfaceData").Checked = true;
                ViewHarness.Pump(1500);
                Assert.All(OisLockedMenus(h), item => Assert.True(item.Enabled, item.Name));
                Assert.True(Get<Control>(h.View, "SensorSettingsPanel").Enabled);
            }
        }

        /// <summary>
        /// Applies the interface in the view's Sensor Interface dialog, as the user does (the dialog is modal).
        /// </summary>
        private static void ChooseInterface(ViewHarness h, ESensorInterface choice)
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is InterfaceSelection && f.Visible);
                if (dialog != null)
                {
                    timer.Stop();
                    Get<RadioButton>(dialog, choice == ESensorInterface.I2C ? "rdbI2C" : "rdbSPI").Checked = true;
                    Get<Button>(dialog, "btnApply").PerformClick();
                }
            };
            timer.Start();
            h.View.SensorInterface();
            timer.Dispose();
            ViewHarness.Pump(500);
        }

        /// <summary>
        /// The register image read at the start (and after an interface change) lands every register of
        /// 0x27..0x7F in the view's map, whatever leading bytes the interface puts in front of each answer.
        /// </summary>
        [Theory]
        [InlineData("BMI270", ESensorInterface.SPI)]
        [InlineData("BMI263", ESensorInterface.SPI)]
        [InlineData("BMI270", ESensorInterface.I2C)]
        public void TheImageReadFilesEveryRegisterInTheMapOnEachInterface(string sensor, ESensorInterface sensorInterface)
        {
            using (var h = new ViewHarness(sensor))
            {
                if (sensorInterface != ESensorInterface.SPI)
                {
                    ChooseInterface(h, sensorInterface);
                }
                Assert.Equal(sensorInterface, h.View.SensorObject.ObjBmiAsic.SelectedSensorInterface);
                var map = h.View.SensorObject.ObjBmiAsic._bmy4xyMMP;
                var wrong = Enumerable.Range(0x27, 0x80 - 0x27).Where(r => map[(byte)r] != h.Board.GetRegister((byte)r))
                    .Select(r => r.ToString("X2") + ": " + map[(byte)r].ToString("X2") + " != " + h.Board.GetRegister((byte)r).ToString("X2"));
                Assert.Empty(wrong);
                Assert.NotEqual(-1, Get<ComboBox>(h.View, "cmbGyroBW").SelectedIndex);
            }
        }
    }
}
