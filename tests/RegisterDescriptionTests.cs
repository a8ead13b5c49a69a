/*
 * Checks the register description behind the configuration window: sorting puts registers in
 * address-offset order and fields in bit-offset order, a utility takes a bit field out of a 16-bit
 * value, and a field control accepts values only within its bit width.
 */
using System;
using System.Linq;
using BMy42;
using Xunit;

namespace BMy42.Tests
{
    /// <summary>
    /// The register description the configuration window shows: blocks, registers and fields.
    /// </summary>
    public class RegisterDescriptionTests
    {
        [Fact]
        public void SortOrdersRegistersByOffsetAndFieldsByBitOffset()
        {
            var block = new AddressBlock();
            var high = new Register { Name = "high", AddressOffset = 4 };
            var low = new Register { Name = "low", AddressOffset = 1 };
            high.AddField(new Field { Name = "b", BitOffset = 8 });
            high.AddField(new Field { Name = "a", BitOffset = 0 });
            block.AddRegister(high);
            block.AddRegister(low);

            // Registers went in high before low and fields b before a, so the asserted order can
            // come only from these sorts.
            block.Sort();
            high.Sort();

            Assert.Equal(new[] { "low", "high" }, block.Registers.Select(r => r.Name));
            Assert.Equal(new[] { "a", "b" }, high.Fields.Select(f => f.Name));
        }

        /// <summary>
        /// Offset 4, length 8 on 0xABCD: shifted right by 4 it is 0xABC, and its low 8 bits are
        /// 0xBC.
        /// </summary>
        [Theory]
        [InlineData(4, 8, 0xABCD, 0xBC)]
        [InlineData(0, 16, 0xABCD, 0xABCD)]
        [InlineData(15, 1, 0x8000, 1)]
        public void ExtractSubHexValueTakesLengthBitsFromOffset(int offset, int length, int value, int expected)
        {
            ushort result = BmyUtility.Instance.ExtractSubHexValueOffsetandLength((ushort)offset, (ushort)length, (ushort)value);

            Assert.Equal(expected, result);
        }

        [Fact]
        public void FieldControlOffersTheRangeOfItsBitWidth()
        {
            using (var control = new FieldUserControl())
            {
                // Five bits allow 0 to 0x1F, so 0x20 is the first value out of range.
                control.SetFieldInfo(new Field { Name = "odr", BitWidth = 5 });

                control.SetData(0x1F);
                Assert.Equal(0x1F, control.GetData());
                Assert.Throws<ArgumentOutOfRangeException>(() => control.SetData(0x20));
            }
        }
    }
}
