/*
 * Data model for a parsed register map: an AddressBlock owns an ordered list of Registers, and
 * each Register owns an ordered list of Fields placed by bit offset and width. Both containers
 * append items in the order given and can reorder them by offset.
 */
using System.Collections.Generic;
using System.Linq;

namespace BMy42
{
    public class Field
    {
        public string Name { get; set; }
        public string DataSheetName { get; set; }
        public string TempName { get; set; }
        public string Description { get; set; }
        public int BitOffset { get; set; }
        public int BitWidth { get; set; }
        public bool Writeable { get; set; }
    }

    public class Register
    {
        private List<Field> _objFields = new List<Field>();
        public string Name { get; set; }
        public string Description { get; set; }
        public int AddressOffset { get; set; }
        public int Size { get; set; }
        public uint ResetValue { get; set; }

        /// <summary>
        /// Exposes the live list, not a copy; Sort swaps in a new list, so a reference taken before
        /// sorting no longer sees later changes.
        /// </summary>
        public List<Field> Fields => _objFields;

        public void AddField(Field field)
        {
            _objFields.Add(field);
        }

        public void ClearFields()
        {
            _objFields.Clear();
        }

        /// <summary>
        /// Builds a new list ordered by BitOffset; OrderBy is stable, so fields with equal offsets
        /// keep their insertion order.
        /// </summary>
        public void Sort()
        {
            _objFields = _objFields.OrderBy(field => field.BitOffset).ToList();
        }
    }
    /// <summary>
    /// One address block of the register description: a named run of registers from a base
    /// address. BaseAddress and Range count 16-bit words.
    /// </summary>
    public class AddressBlock
    {
        private List<Register> _objRegisters = new List<Register>();
        public string Name { get; set; }
        public string Description { get; set; }
        public int BaseAddress { get; set; }
        /// <summary>
        /// Holds the block's address as read from the file once ConfigReader rebases DMR pages; for
        /// other blocks it stays at zero.
        /// </summary>
        public int InitialBaseAddress { get; set; }
        public int Range { get; set; }
        public int Width { get; set; }
        public bool Writeable { get; set; }
        public bool IsDMRPage { get; set; }
        public byte DMRPageNo { get; set; }

        public List<Register> Registers => _objRegisters;

        public void AddRegister(Register register)
        {
            _objRegisters.Add(register);
        }

        /// <summary>
        /// Orders the registers by their address offset.
        /// </summary>
        public void Sort()
        {
            // Replaces the list with a new one, so references from Registers taken before sorting
            // go stale; equal offsets keep insertion order.
            _objRegisters = _objRegisters.OrderBy(register => register.AddressOffset).ToList();
        }
    }
}
