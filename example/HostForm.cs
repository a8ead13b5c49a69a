using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BSTBoard;
using BSTMVDLLInterface;
using Syncfusion.Windows.Forms;

namespace Example
{
    /// <summary>
    /// The host's part and no more: the main window that loads the sensor view, offers the user the
    /// host's streaming, settings and interface commands and closes the view on exit.
    /// </summary>
    public class HostForm : Office2007Form, IMVDLLPluginHost
    {
        /// <summary>
        /// Sensors the stand-in board can stand in for: name, chip id, revision, board SID, aux magnetometer.
        /// </summary>
        public static readonly (string Name, byte ChipId, byte Revision, int Sid, bool AuxMag)[] Sensors =
        {
            ("BMI270", 0x24, 0x20, 440, true),
            ("BMI263", 0xA0, 0x00, 504, true),
            ("BMI263C4", 0xA0, 0x40, 504, true),
            ("BMA456", 0x16, 0x00, 300, false),
            ("BMI290", 0x2A, 0x00, 440, false),
        };

        private readonly ToolStripMenuItem _streamingItem = new ToolStripMenuItem("Start Streaming");
        private bool _streaming;

        /// <summary>
        /// The loaded sensor view.
        /// </summary>
        public IMVDLLPlugin Plugin { get; private set; }

        /// <summary>
        /// Picks the sensor the board stands in for and builds the main window.
        /// </summary>
        public HostForm(string sensorName)
        {
            var sensor = Array.Find(Sensors, s => string.Equals(s.Name, sensorName, StringComparison.OrdinalIgnoreCase));
            if (sensor.Name == null)
            {
                throw new ArgumentException("Unknown sensor " + sensorName + "; choose one of BMI270, BMI263, BMI263C4, BMA456, BMI290.");
            }
            SimulatedSensor.Configure(sensor.ChipId, sensor.Revision, sensor.Sid, sensor.Name, sensor.AuxMag);
            Text = "Development Desktop - " + sensor.Name;
            IsMdiContainer = true;
            StartPosition = FormStartPosition.Manual;
            Bounds = new System.Drawing.Rectangle(0, 0, 1400, 900);
            var menu = new MenuStrip();
            _streamingItem.Click += (s, e) =>
            {
                bool start = !_streaming;
                Plugin.HandleStreamingData(start, true);
                HandleStartStreamingButtonUI(!start);
            };
            menu.Items.Add(_streamingItem);
            menu.Items.Add("Load Settings", null, (s, e) => LoadSettings());
            menu.Items.Add("Sensor Interface", null, (s, e) => Plugin.SensorInterface());
            var communication = new ToolStripMenuItem("Communication");
            communication.DropDownItems.Add("USB", null, (s, e) => Plugin.CommunicationInterfaceChanged(1));
            communication.DropDownItems.Add("COM Port", null, (s, e) => Plugin.CommunicationInterfaceChanged(0));
            menu.Items.Add(communication);
            menu.Items.Add("Power On Reset", null, (s, e) => Plugin.POReset());
            var dataValidationItem = new ToolStripMenuItem("Data Validation") { CheckOnClick = true };
            dataValidationItem.CheckedChanged += (s, e) => DataValidationUtility.DataValidator.Instance.IsLoggingEnabled = dataValidationItem.Checked;
            menu.Items.Add(dataValidationItem);
            MainMenuStrip = menu;
            Controls.Add(menu);
            Application.Idle += EnableAfterHiddenDialog;
        }

        /// <summary>
        /// Creates the sensor view, registers it and shows it for the sensor xml beside the program.
        /// </summary>
        public void LoadPlugin()
        {
            var view = new BMy42.BMy42();
            view.MdiParent = this;
            Plugin = view;
            Plugin.Host = this;
            // The board is on USB: the view sets its sampling rate limits for that link once its
            // controls exist (Load) and before its start reads the sensor (Shown).
            view.Load += (s, e) => Plugin.CommunicationInterfaceChanged(1);
            Plugin.ShowUI(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BMy42Sensor.xml"));
            // The view's menus are merged into the host's menu; Windows Forms then hides the view's
            // emptied menu strip, Mono leaves it showing above the panels.
            view.MainMenuStrip.Visible = false;
            view.Bounds = new System.Drawing.Rectangle(0, 0, ClientSize.Width - 4, ClientSize.Height - MainMenuStrip.Height - 4);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            LoadPlugin();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Plugin?.ResizeViews();
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            Plugin?.SetFocus();
        }

        /// <summary>
        /// Under Mono a modal dialog that ends by hiding itself (the view's RAM Update window does)
        /// leaves the windows it disabled (the host, the view) disabled: once the message loop is idle
        /// with no modal dialog open, the host enables them again, so the user can go on working.
        /// </summary>
        private void EnableAfterHiddenDialog(object sender, EventArgs e)
        {
            if (Enabled)
            {
                return;
            }
            var forms = Application.OpenForms.Cast<Form>().ToList();
            if (!forms.Any(f => f.Modal))
            {
                forms.ForEach(f => f.Enabled = true);
            }
        }

        /// <summary>
        /// Mono ignores closing a disabled window: the host enables itself before it closes, so the
        /// view is told to dispose as on Windows.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            const int WM_CLOSE = 0x0010;
            if (m.Msg == WM_CLOSE)
            {
                Enabled = true;
            }
            base.WndProc(ref m);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            Plugin?.DisposeAll();
            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Application.Idle -= EnableAfterHiddenDialog;
            base.OnFormClosed(e);
        }

        private void LoadSettings()
        {
            using (var dialog = new OpenFileDialog { Filter = "Settings (*.txt)|*.txt|All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    Plugin.LoadSensorSettings(dialog.FileName);
                }
            }
        }

        public void Register(IMVDLLPlugin plugin)
        {
            Plugin = plugin;
        }

        public void DataFromDll(string message, bool state)
        {
        }

        public void HandleStartStreamingButtonUI(bool start)
        {
            _streaming = !start;
            _streamingItem.Text = start ? "Start Streaming" : "Stop Streaming";
        }

        public void EnableMenus(bool enable)
        {
            MainMenuStrip.Enabled = enable;
        }

        public void DisableLoadAndSaveSettingsMenuItems(bool enable)
        {
        }

        public void LoadSaveRequired(bool required)
        {
        }

        /// <summary>
        /// Connects again and reloads the sensor view (after the BMI290 calibration): the old view is
        /// closed and a new one loaded once the old one's start-up has returned.
        /// </summary>
        public void ConnectAndLoadApplication()
        {
            BeginInvoke(new Action(() =>
            {
                Plugin.DisposeAll();
                LoadPlugin();
            }));
        }

        public void SetWindowText(string text)
        {
            Text = text;
        }

        public void DisconnectBleCommunication()
        {
        }

        public void USBUnsubscribeEvent(bool unsubscribe, bool notify)
        {
        }

        public void DisableSensorInterfaceMenuItem(bool enable)
        {
        }
    }
}
