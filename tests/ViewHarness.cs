using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using BSTBoard;
using Example;

namespace BMy42.Tests
{
    /// <summary>
    /// Starts the program as a user does: the example host loads the sensor view for a sensor on
    /// the stand-in board. Pump keeps the window's messages flowing while the board answers.
    /// </summary>
    public sealed class ViewHarness : IDisposable
    {
        public HostForm Host { get; }

        public BMy42 View => (BMy42)Host.Plugin;

        public SimulatedSensor Board => SimulatedSensor.Instance;

        public ViewHarness(string sensor = "BMI270")
        {
            Host = new HostForm(sensor);
            Host.Show();
            Pump(1500);
        }

        /// <summary>
        /// Processes window messages for the given time.
        /// </summary>
        public static void Pump(int milliseconds)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Processes window messages until the condition holds or the time runs out.
        /// </summary>
        public static bool PumpUntil(Func<bool> condition, int milliseconds = 5000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public void Dispose()
        {
            Host.Close();
            Host.Dispose();
            Pump(200);
        }
    }
}
