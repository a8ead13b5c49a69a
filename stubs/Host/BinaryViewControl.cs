// Stand-in for the host's GenericControls library (not available here): the binary-view user
// control holding one MemoryMapByte cell per register 0x00..0x7F.
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using BSTUserControlLib;

namespace GenericControls
{
    /// <summary>
    /// Holds 128 register cells, named "userControl" + address in hex without padding + "h"
    /// (e.g. "userControlAh"), in four columns of 32.
    /// </summary>
    public class UserControlBinaryView : UserControl
    {
        private const int RegisterCount = 128;
        private const int RowsPerColumn = 32;

        /// <summary>
        /// Creates the 128 cells.
        /// </summary>
        public UserControlBinaryView()
        {
            SuspendLayout();
            for (int address = 0; address < RegisterCount; address++)
            {
                MemoryMapByte cell = new MemoryMapByte
                {
                    Name = "userControl" + address.ToString("X", CultureInfo.InvariantCulture) + "h",
                    Address = address,
                    AddressLabel = address.ToString("X2", CultureInfo.InvariantCulture) + "h"
                };
                cell.Location = new Point((address / RowsPerColumn) * (cell.Width + 10), (address % RowsPerColumn) * cell.Height);
                Controls.Add(cell);
            }
            ResumeLayout(false);
        }
    }
}
