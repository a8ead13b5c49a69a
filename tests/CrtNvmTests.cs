using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static BMy42.Tests.SensorToolTests;

namespace BMy42.Tests
{
    /// <summary>
    /// J15 CRT / gyro BIST and J16 NVM programming: tool windows of the CRT and NVM Program menus,
    /// started from the host's view on the stand-in board.
    /// </summary>
    public class CrtNvmTests
    {
        /// <summary>
        /// J15: with the CRT fields of a register description collected, Trigger runs the CRT on the
        /// board and shows its status: a resting sensor succeeds, a moving one gives the
        /// pre-condition error.
        /// </summary>
        [Theory]
        [InlineData(0, "SUCCESS", "")]
        [InlineData(4000, "FAILURE", "Pre-condition error.")]
        public void CrtTriggerShowsTheStatusTheBoardReports(short yRate, string result, string message)
        {
            using (var h = new ViewHarness("BMI263C4"))
            {
                LoadCrtDescription(h.View);
                h.Board.SetRegister16(0x14, yRate);
                MenuItem(h.View, "CRT").PerformClick();
                var crt = OpenForm<CRT>();

                Click(crt, "btnTriggerFeature");

                Assert.Equal(result, TextOf(crt, "lblCRTResultValue"));
                Assert.Equal(message, TextOf(crt, "lblMessage").Trim());
            }
        }

        /// <summary>
        /// Gyro BIST reports the axis bits the board computes (Y moving fails) and the verdict.
        /// </summary>
        [Fact]
        public void GyroBistShowsTheAxisBitsAndTheVerdict()
        {
            using (var h = new ViewHarness("BMI263C4"))
            {
                LoadCrtDescription(h.View);
                h.Board.SetRegister16(0x14, 4000);
                MenuItem(h.View, "CRT").PerformClick();
                var crt = OpenForm<CRT>();
                ((RadioButton)crt.Controls.Find("rdBtnGyroSelfTest", true)[0]).Checked = true;

                Click(crt, "btnTriggerFeature");

                Assert.Equal(new[] { "0", "1", "0", "1" }, new[] { "lblGyroSelfTestAxesResult", "lblGyroSelfTestXResult", "lblGyroSelfTestYResult", "lblGyroSelfTestZResult" }.Select(n => TextOf(crt, n)));
                Assert.Equal("FAILURE", TextOf(crt, "lblGyroSelfTestResultValue"));
            }
        }

        /// <summary>
        /// As the program runs here the register description cannot be decrypted, so the CRT
        /// fields are unknown: Trigger ends in the logged error and the results stay empty.
        /// </summary>
        [Fact]
        public void CrtWithoutRegisterDescriptionLeavesTheResultsEmpty()
        {
            using (var h = new ViewHarness("BMI263C4"))
            {
                MenuItem(h.View, "CRT").PerformClick();
                var crt = OpenForm<CRT>();

                Click(crt, "btnTriggerFeature");

                Assert.Equal("", TextOf(crt, "lblCRTResultValue"));
                Assert.Equal(0, h.Board.GetRegister(0x69) & 0x04);
            }
        }

        /// <summary>
        /// J16: Start prepares the sensor (NVM bit in feature page 1, 0x6A bit 1), sends the NVM
        /// program command and reports the outcome from the command-ready bit: a sensor still busy
        /// with an earlier command never reports the write done.
        /// </summary>
        [Theory]
        [InlineData(0x10, "NVM write completed.")]
        [InlineData(0x00, "NVM write is not successful.")]
        public void NvmProgramStartReportsTheOutcomeFromCommandReady(byte status, string result)
        {
            using (var h = new ViewHarness("BMI263"))
            {
                h.Board.SetRegister(0x03, status);
                MenuItem(h.View, "NVM Program").PerformClick();
                var nvm = OpenForm<NVMProgramming>();

                Click(nvm, "btnStartNVMProgramming");

                Assert.Equal(result, TextOf(nvm, "lblResult"));
                Assert.Equal(0x02, h.Board.GetRegister(0x6A) & 0x02);
                Assert.Equal(0x04, h.Board.GetFeaturePage(1)[5] & 0x04);
            }
        }

        /// <summary>
        /// Loads a register description with the CRT fields (page 1: burst length in word 1, the
        /// status in word 3 bits 3..4) the way the RAM update does and collects its CRT fields.
        /// </summary>
        private static void LoadCrtDescription(BMy42 view)
        {
            const string ns = "http://www.spiritconsortium.org/XMLSchema/SPIRIT/1685-2009";
            string Block(string name, int baseAddress, int range, string register, int offset, string field, int bitOffset, int bitWidth) =>
                $"<spirit:addressBlock><spirit:name>{name}</spirit:name><spirit:baseAddress>{baseAddress}</spirit:baseAddress>" +
                $"<spirit:range>{range}</spirit:range><spirit:width>16</spirit:width>" +
                "<spirit:parameters><spirit:parameter><spirit:name>memoryMapRef</spirit:name><spirit:value>UC_DMR_PAGE_1</spirit:value></spirit:parameter></spirit:parameters>" +
                $"<spirit:register><spirit:name>{register}</spirit:name><spirit:addressOffset>{offset}</spirit:addressOffset><spirit:size>16</spirit:size>" +
                $"<spirit:field><spirit:name>{field}</spirit:name><spirit:bitOffset>{bitOffset}</spirit:bitOffset><spirit:bitWidth>{bitWidth}</spirit:bitWidth></spirit:field>" +
                "</spirit:register></spirit:addressBlock>";
            string path = Path.Combine(Path.GetTempPath(), "bmy42-crt-description.xml");
            File.WriteAllText(path,
                $"<spirit:component xmlns:spirit=\"{ns}\"><spirit:memoryMaps><spirit:memoryMap><spirit:name>dmr</spirit:name>" +
                Block("general_settings", 0x100, 3, "G_TRIG_1", 1, "Reserved", 0, 8) +
                Block("g_trig_status", 0x106, 1, "G_TRIG_STATUS", 0, "status", 3, 2) +
                "</spirit:memoryMap></spirit:memoryMaps></spirit:component>");

            view._firmwareUpdateForm.ConfigList = new ConfigReader(path, null, false, view).GetMemoryMap();
            view.CollectCRTAndGBISTRelatedInformation();
        }

        private static string TextOf(Form form, string name) => form.Controls.Find(name, true)[0].Text;

        private static void Click(Form form, string name) => ((Button)form.Controls.Find(name, true)[0]).PerformClick();
    }
}
