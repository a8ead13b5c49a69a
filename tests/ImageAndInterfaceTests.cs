using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BSTProtocol;
using Xunit;

namespace BMy42.Tests
{
    /// <summary>
    /// The RAM images the view flashes at start and on the user's request (J19 image selection, J21
    /// pull-up image, J25 interface switch) and the feature configuration of a register description
    /// (J18). The images shipped with the example are blank placeholders; their encrypted
    /// configuration files cannot be decrypted here, so each flash ends with the reader's error.
    /// </summary>
    public class ImageAndInterfaceTests : IDisposable
    {
        private const string ConfigurationError = "Error loading the configuration file!";

        private static readonly string[] ImageFolders = { "BMIConfigurationFiles", "BMAConfigurationFiles" };

        /// <summary>
        /// Puts the example's RAM images where the view looks for them (its start-up path, here the
        /// tests' folder), as the example has them beside the host.
        /// </summary>
        public ImageAndInterfaceTests()
        {
            string example = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "example");
            foreach (string image in ImageFolders.SelectMany(folder => System.IO.Directory.GetFiles(System.IO.Path.Combine(example, folder), "*.tbin", System.IO.SearchOption.AllDirectories)))
            {
                string target = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, image.Substring(example.Length + 1));
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(target));
                System.IO.File.Copy(image, target, true);
            }
        }

        public void Dispose()
        {
            foreach (string folder in ImageFolders)
            {
                System.IO.Directory.Delete(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder), true);
            }
        }

        /// <summary>
        /// J19: on a BMI270 (revision bit 5: the C2 images) the start flashes the first image; choosing
        /// the minimal image (Configuration 3) sets its flag, flashes it and hides CRT and NVM; choosing
        /// Configuration 1 again clears the flag and shows them.
        /// </summary>
        [Fact]
        public void RamImageSelectionSetsTheImageFlagsFlashesTheImageAndAdjustsTheMenus()
        {
            using (var h = new ViewHarness("BMI270"))
            using (var driver = new DialogDriver(h.Host))
            {
                Assert.Equal(new[] { ConfigurationError }, h.StartMessages);
                Assert.Equal(1, h.Board.GetRegister(0x21));
                Assert.Equal("bmi270_pullup", Member(h.View, "BinaryFileName"));

                Select(h, "rdbSelection3");

                Assert.True((bool)Member(h.View, "MinimalImage"));
                Assert.Equal("bmi270_tap", Member(h.View, "BinaryFileName"));
                Assert.Null(SensorToolTests.MenuItem(h.View, "CRT"));
                Assert.Null(SensorToolTests.MenuItem(h.View, "NVM Program"));
                Assert.Equal(new byte[32], h.Board.GetRam(0, 32));
                Assert.Equal(1, h.Board.GetRegister(0x21));

                Select(h, "rdbSelection1");

                Assert.False((bool)Member(h.View, "MinimalImage"));
                Assert.Equal("bmi270_pullup", Member(h.View, "BinaryFileName"));
                Assert.NotNull(SensorToolTests.MenuItem(h.View, "CRT"));
                Assert.Equal(new byte[32], h.Board.GetRam(0, 32));
                Assert.Equal(new[] { ConfigurationError, ConfigurationError }, driver.Messages);
            }
        }

        /// <summary>
        /// J21: on a BMA456 ticking Pull-up Enable flashes the pull-up image (its initialisation
        /// checks pass on the board), flashes the RAM image again and locks the box.
        /// </summary>
        [Fact]
        public void PullUpEnableFlashesThePullUpImageAndLocksTheBox()
        {
            using (var h = new ViewHarness("BMA456"))
            using (var driver = new DialogDriver(h.Host))
            {
                Assert.Equal(new[] { ConfigurationError }, h.StartMessages);
                var pullUp = (CheckBox)h.View.Controls.Find("chkPullUpEnable", true).Single();
                DirtyRam(h);
                Assert.Equal((byte)0, Member(h.View, "_valueOfGP7Register"));

                pullUp.Checked = true;

                // The pull-up step read the initialisation status (GP7, 0x2A) the pull-up image set.
                Assert.Equal((byte)1, Member(h.View, "_valueOfGP7Register"));
                Assert.False(pullUp.Enabled);
                Assert.Equal(new byte[32], h.Board.GetRam(0, 32));
                Assert.Equal(1, h.Board.GetRegister(0x2A));
                Assert.Equal(new[] { ConfigurationError }, driver.Messages);
            }
        }

        /// <summary>
        /// J25: the host's Sensor Interface opens the interface dialog; choosing I2C switches the
        /// sensor and the board to I2C and flashes the image again; ShiftSensorInterface switches back.
        /// The C2 and C4 samples each start with the images of their own folder.
        /// </summary>
        [Theory]
        [InlineData("BMI263")]
        [InlineData("BMI263C4")]
        public void SensorInterfaceSwitchesToI2CAndReloadsTheImageAndShiftSwitchesBack(string sensor)
        {
            using (var h = new ViewHarness(sensor))
            using (var driver = new DialogDriver(h.Host))
            {
                Assert.Equal(new[] { ConfigurationError }, h.StartMessages);
                driver.Then(() => DialogDriver.Top<InterfaceSelection>(), f =>
                {
                    ((RadioButton)f.Controls.Find("rdbI2C", true).Single()).Checked = true;
                    ((Button)f.Controls.Find("btnApply", true).Single()).PerformClick();
                });
                DirtyRam(h);
                h.Board.SetRegister(0x21, 0);

                HostMenu(h, "Sensor Interface").PerformClick();

                Assert.Equal(ESensorInterface.I2C, h.View.GetSensorInterface());
                Assert.Equal(ESensorInterface.I2C, h.Board.Interface);
                Assert.Equal(new byte[32], h.Board.GetRam(0, 32));
                Assert.Equal(1, h.Board.GetRegister(0x21));

                h.View.ShiftSensorInterface();

                Assert.Equal(ESensorInterface.SPI, h.View.GetSensorInterface());
                Assert.Equal(ESensorInterface.SPI, h.Board.Interface);
                Assert.All(driver.Messages, m => Assert.Equal(ConfigurationError, m));
            }
        }

        /// <summary>
        /// Checks a radio of the Configuration Selection panel, after putting a marker into the RAM
        /// that only a flash overwrites.
        /// </summary>
        private static void Select(ViewHarness h, string radio)
        {
            DirtyRam(h);
            h.Board.SetRegister(0x21, 0);
            ((RadioButton)h.View.Controls.Find(radio, true).Single()).Checked = true;
            ViewHarness.Pump(300);
        }

        private static void DirtyRam(ViewHarness h)
        {
            h.Board.Write(0x5B, new byte[] { 0 }, false);
            h.Board.Write(0x5C, new byte[] { 0 }, false);
            h.Board.Write(0x5E, Enumerable.Repeat((byte)0xA5, 32).ToArray(), false);
            Assert.True(ViewHarness.PumpUntil(() => h.Board.GetRam(0, 32).All(b => b == 0xA5)));
        }

        private static ToolStripItem HostMenu(ViewHarness h, string text) => h.Host.MainMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == text);

        private static object Member(BMy42 view, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            return typeof(BMy42).GetField(name, flags)?.GetValue(view) ?? typeof(BMy42).GetProperty(name, flags).GetValue(view);
        }
    }
}
