using System;
using System.Windows.Forms;
using BSTBoard;

namespace Example
{
    /// <summary>
    /// The start: Example.exe [BMI270|BMI263|BMI263C4|BMA456] [board type] opens the sensor view for that sensor on the
    /// stand-in board; the board type (a CBoard.EBoardtype name, e.g. BMASENSORBOX2PORT for the board with the
    /// current channel) is optional.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            if (args.Length > 1)
            {
                CBoard.BoardType = (CBoard.EBoardtype)Enum.Parse(typeof(CBoard.EBoardtype), args[1], true);
            }
            Application.Run(new HostForm(args.Length > 0 ? args[0] : "BMI270"));
        }
    }
}
