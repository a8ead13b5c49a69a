using System;
using System.Windows.Forms;

namespace Example
{
    /// <summary>
    /// The start: Example.exe [BMI270|BMI263|BMA456] opens the sensor view for that sensor on the stand-in board.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new HostForm(args.Length > 0 ? args[0] : "BMI270"));
        }
    }
}
