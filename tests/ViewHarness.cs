using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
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

        /// <summary>
        /// Messages the view showed while starting, each confirmed with OK as a user does: the RAM
        /// image is flashed at start, but its encrypted configuration file cannot be decrypted here.
        /// </summary>
        public List<string> StartMessages { get; } = new List<string>();

        public ViewHarness(string sensor = "BMI270")
        {
            Host = new HostForm(sensor);
            using (var confirm = new System.Windows.Forms.Timer { Interval = 100 })
            {
                confirm.Tick += (s, e) => Confirm(StartMessages);
                confirm.Start();
                Host.Show();
                Pump(1500);
            }
        }

        /// <summary>
        /// Closes the open message boxes and records their text.
        /// </summary>
        public static void Confirm(List<string> messages)
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().FullName.Contains("MessageBox")).ToList())
            {
                var text = box.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(box) as string).FirstOrDefault(t => !string.IsNullOrEmpty(t) && t != box.Text);
                messages.Add(text ?? box.Text);
                box.Close();
            }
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
        public static bool PumpUntil(Func<bool> condition, int milliseconds = 15000)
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
