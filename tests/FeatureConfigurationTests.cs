using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BMy42;
using Xunit;

namespace BMy42.Tests
{
    /// <summary>
    /// J18: the Configuration window built from a register description (IP-XACT) that ConfigReader parses.
    /// In the program the description only comes decrypted, which cannot happen here, so the test writes a
    /// small plain description and reads it through ConfigReader's own file-name constructor.
    /// </summary>
    public class FeatureConfigurationTests
    {
        /// <summary>
        /// Elements are written in this IP-XACT namespace, in the same form a full register
        /// description uses.
        /// </summary>
        private const string Spirit = "http://www.spiritconsortium.org/XMLSchema/SPIRIT/1685-2009";

        /// <summary>
        /// J18: the parsed blocks are handed on as DownloadRAMAndXmlContent / FindRAMPatchFilesAndDownload do;
        /// the Configuration window shows the feature-page blocks, Write puts the field values into feature
        /// page 1 (0x2F/0x30) of the board, Read brings them back into the fields.
        /// </summary>
        [Fact]
        public void ConfigurationWindowWritesAndReadsFeaturePageBlocks()
        {
            // The dmr block has no page reference and the reader leaves it out, so only the two
            // page 1 blocks reach ConfigList.
            string path = WriteDescription(
                Block("any_motion", "0x8", 2, "UC_DMR_PAGE_1", Reg("ANY_MOTION_1", 0, Fld("duration", 0, 13)), Reg("ANY_MOTION_2", 1, Fld("threshold", 0, 11))),
                Block("no_motion", "0xA", 2, "UC_DMR_PAGE_1", Reg("NO_MOTION_1", 0, Fld("duration", 0, 13)), Reg("NO_MOTION_2", 1, Fld("threshold", 0, 11))),
                Block("dmr", "0x0", 8, null, Reg("DMR_CFG", 0)));
            using (var h = new ViewHarness("BMI270"))
            {
                var view = h.View;
                view.reader = new ConfigReader(path, null, false, view);
                view._firmwareUpdateForm.ConfigList = view.reader.GetMemoryMap();
                Assert.Equal(new[] { "any_motion", "no_motion" }, view._firmwareUpdateForm.ConfigList.Select(b => b.Name));

                view._configForm = new ConfigForm(view);
                view._configForm.GPIOMappingUpdated += view.ConfigForm_GPIOMappingUpdated;
                view._configForm.SetFeaturesInfo(view._firmwareUpdateForm.ConfigList);
                var form = view._configForm;
                form.Show();
                // Gives the form time to build its block controls before they are looked up.
                ViewHarness.Pump(1500);

                var blocks = form.Controls.Find("flowLayoutPanel1", true).Single().Controls.OfType<AddressBlockUserControl>().ToList();
                Assert.Equal(new[] { "any_motion", "no_motion" }, blocks.Select(b => b.grpLabel.Text));
                var fields = blocks.SelectMany(b => b.RegistertoFieldCtrl.Values.SelectMany(d => d.Values)).ToList();
                Assert.Equal(4, fields.Count);

                // Each value fits its field (13 bits for duration, 11 for threshold, at most
                // 0x7FF), so nothing is masked off before the read-back comparison.
                ushort[] values = { 0x0123, 0x0456, 0x0789, 0x07AB };
                for (int i = 0; i < 4; i++)
                {
                    fields[i].SetData(values[i]);
                }
                form.Controls.Find("btnWriteConfig", true).OfType<Button>().Single().PerformClick();
                // Within page 1, any_motion is renumbered to word 0 and no_motion to word 2 (0
                // plus its range of 2). The four 16-bit words therefore fill bytes 0 to 7 in field
                // order, low byte first on a little-endian host (0x0123 gives 23 01).
                // SequenceEqual needs the whole page, so the other 8 bytes must stay zero.
                var expected = new byte[16];
                for (int i = 0; i < 4; i++)
                {
                    BitConverter.GetBytes(values[i]).CopyTo(expected, i * 2);
                }
                Assert.True(ViewHarness.PumpUntil(() => h.Board.GetFeaturePage(1).SequenceEqual(expected)),
                    "page 1: " + BitConverter.ToString(h.Board.GetFeaturePage(1)));

                // Clearing the fields makes the read step restore them from the board rather than
                // pass on the values already there.
                foreach (var field in fields)
                {
                    field.SetData(0);
                }
                form.Controls.Find("btnReadConfig", true).OfType<Button>().Single().PerformClick();
                Assert.True(ViewHarness.PumpUntil(() => fields.Select(f => f.GetData()).SequenceEqual(values)),
                    "fields: " + string.Join(",", fields.Select(f => f.GetData())));
                Screenshot("j18_config");
                form.CloseForm = true;
                form.Close();
            }
        }

        /// <summary>
        /// ConfigReader's block rules: base addresses in hex ("0x") or decimal; the datasheetName parameter
        /// renames a block; uc_com, hw_int, hif, dmr and uc are left out; blocks are ordered by address; the
        /// blocks of a feature page (memoryMapRef UC_DMR_PAGE_n) are renumbered from 0 within their page,
        /// packed by range, keeping the address from the file in InitialBaseAddress.
        /// </summary>
        [Fact]
        public void ReaderOrdersRenamesExcludesAndRenumbersBlocks()
        {
            // Worked layout: p1_a 0x20 (range 2) goes to 0 and p1_b 0x28 to 2; p2_a 0x38 (range 6)
            // goes to 0 and p2_b 0x40 to 6. gen is decimal 48 and is renamed. hw is dropped under
            // its datasheet name hw_int.
            string path = WriteDescription(
                Block("p2_b", "0x40", 3, "UC_DMR_PAGE_2"),
                Block("gen", "48", 4, null, "general_settings", new string[0]),
                Block("uc_com", "0x2", 1, null),
                Block("hif", "0x3", 1, null),
                Block("p1_a", "0x20", 2, "UC_DMR_PAGE_1"),
                Block("p1_b", "0x28", 5, "UC_DMR_PAGE_1"),
                Block("hw", "0x4", 1, null, "hw_int", new string[0]),
                Block("p2_a", "0x38", 6, "UC_DMR_PAGE_2"));

            var blocks = new ConfigReader(path, null, false, null).GetMemoryMap();

            Assert.Equal(new[] { "p1_a", "p1_b", "general_settings", "p2_a", "p2_b" }, blocks.Select(b => b.Name));
            Assert.Equal(new[] { 0, 2, 48, 0, 6 }, blocks.Select(b => b.BaseAddress));
            // A block outside any feature page is not renumbered and reports 0 here.
            Assert.Equal(new[] { 0x20, 0x28, 0, 0x38, 0x40 }, blocks.Select(b => b.InitialBaseAddress));
            Assert.Equal(new[] { true, true, false, true, true }, blocks.Select(b => b.IsDMRPage));
            Assert.Equal(new[] { 1, 1, 0, 2, 2 }, blocks.Select(b => (int)b.DMRPageNo));
        }

        private static string Fld(string name, int offset, int width)
        {
            return "<spirit:field><spirit:name>" + name + "</spirit:name><spirit:bitOffset>" + offset + "</spirit:bitOffset><spirit:bitWidth>"
                + width + "</spirit:bitWidth><spirit:access>read-write</spirit:access></spirit:field>";
        }

        private static string Reg(string name, int offset, params string[] fields)
        {
            // The offsets used are 0 and 1, which read the same in hex and decimal.
            return "<spirit:register><spirit:name>" + name + "</spirit:name><spirit:addressOffset>" + offset.ToString("X")
                + "</spirit:addressOffset><spirit:size>16</spirit:size>" + string.Concat(fields) + "</spirit:register>";
        }

        private static string Block(string name, string baseAddress, int range, string page, params string[] registers)
        {
            return Block(name, baseAddress, range, page, null, registers);
        }

        private static string Block(string name, string baseAddress, int range, string page, string datasheetName, string[] registers)
        {
            // The parameters element is written only when a block has at least one parameter.
            string parameters = (page == null ? "" : Param("memoryMapRef", page)) + (datasheetName == null ? "" : Param("datasheetName", datasheetName));
            return "<spirit:addressBlock><spirit:name>" + name + "</spirit:name><spirit:baseAddress>" + baseAddress
                + "</spirit:baseAddress><spirit:range>" + range + "</spirit:range><spirit:width>16</spirit:width><spirit:access>read-write</spirit:access>"
                + (parameters.Length == 0 ? "" : "<spirit:parameters>" + parameters + "</spirit:parameters>")
                + string.Concat(registers) + "</spirit:addressBlock>";
        }

        private static string Param(string name, string value)
        {
            return "<spirit:parameter><spirit:name>" + name + "</spirit:name><spirit:value>" + value + "</spirit:value></spirit:parameter>";
        }

        private static string WriteDescription(params string[] blocks)
        {
            // A fresh name for each run keeps tests running in parallel from sharing a file.
            string path = Path.Combine(Path.GetTempPath(), "bmy42_ipxact_" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(path, "<?xml version=\"1.0\"?><spirit:component xmlns:spirit=\"" + Spirit + "\"><spirit:name>test</spirit:name>"
                + "<spirit:memoryMaps><spirit:memoryMap><spirit:name>map</spirit:name>" + string.Concat(blocks)
                + "</spirit:memoryMap></spirit:memoryMaps></spirit:component>");
            return path;
        }

        private static void Screenshot(string name)
        {
            // Lets the form repaint before the capture.
            ViewHarness.Pump(500);
            try
            {
                // Best effort: a missing capture tool or display is swallowed, so the test result
                // never depends on it.
                using (var p = Process.Start(new ProcessStartInfo("import", "-window root /tmp/" + name + ".png") { UseShellExecute = false }))
                {
                    p.WaitForExit(10000);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
