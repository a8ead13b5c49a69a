// Stand-in for the host's BSTMVDLLInterface library (not available here): the contract between the
// host application and a sensor-view plug-in. Members are the ones the plug-in implements for the
// host (IMVDLLPlugin) and the ones it calls on its host (IMVDLLPluginHost).
namespace BSTMVDLLInterface
{
    /// <summary>
    /// What a host calls on a sensor-view plug-in.
    /// </summary>
    public interface IMVDLLPlugin
    {
        /// <summary>
        /// The host; setting it registers the plug-in with that host.
        /// </summary>
        IMVDLLPluginHost Host { get; set; }

        /// <summary>
        /// Builds and shows the sensor view for the given sensor configuration xml.
        /// </summary>
        void ShowUI(string xmlFileName);

        /// <summary>
        /// Closes the tool windows, unhooks the events and closes the view.
        /// </summary>
        void DisposeAll();

        /// <summary>
        /// Gives the view the input focus.
        /// </summary>
        void SetFocus();

        /// <summary>
        /// Lays the view's panels out again after the host window changed size.
        /// </summary>
        void ResizeViews();

        /// <summary>
        /// Starts or stops streaming (host tool bar Start/Stop Streaming).
        /// </summary>
        void HandleStreamingData(bool Start, bool newSession = false);

        /// <summary>
        /// Loads register settings from a settings file (host menu Load Settings).
        /// </summary>
        void LoadSensorSettings(string filename);

        /// <summary>
        /// Lets the user switch the sensor interface (host menu Sensor Interface).
        /// </summary>
        void SensorInterface();

        /// <summary>
        /// Tells the view that the host's communication interface changed.
        /// </summary>
        void CommunicationInterfaceChanged(byte CInterface);

        /// <summary>
        /// Power-on reset of the sensor (board supplies off and on).
        /// </summary>
        void POReset();

        /// <summary>
        /// Reads the chip id of the connected sensor for the given configuration xml.
        /// </summary>
        string GetChipId(string xmlFileName);

        /// <summary>
        /// Reads the sensor's data registers.
        /// </summary>
        void ReadSensorData();

        /// <summary>
        /// Writes the cached register image to the sensor.
        /// </summary>
        void WriteImage_BMI260(byte[] data);

        /// <summary>
        /// Starts the calibration read sequence.
        /// </summary>
        void StartCalibration();
    }

    /// <summary>
    /// What a plug-in calls on its host.
    /// </summary>
    public interface IMVDLLPluginHost
    {
        /// <summary>
        /// Registers the plug-in with the host.
        /// </summary>
        void Register(IMVDLLPlugin plugin);

        /// <summary>
        /// A message from the plug-in to the host, e.g. "Start Streaming", "Stop Streaming", "UnloadUI".
        /// </summary>
        void DataFromDll(string message, bool state);

        /// <summary>
        /// Shows the host's streaming button as started (true) or stopped (false).
        /// </summary>
        void HandleStartStreamingButtonUI(bool start);

        /// <summary>
        /// Enables or disables the host's menus.
        /// </summary>
        void EnableMenus(bool enable);

        /// <summary>
        /// Enables or disables the host's Load/Save Settings menu items.
        /// </summary>
        void DisableLoadAndSaveSettingsMenuItems(bool enable);

        /// <summary>
        /// Tells the host whether loading/saving settings applies to this view.
        /// </summary>
        void LoadSaveRequired(bool required);

        /// <summary>
        /// Asks the host to connect to the board again and reload the application.
        /// </summary>
        void ConnectAndLoadApplication();

        /// <summary>
        /// Sets the host's main window title.
        /// </summary>
        void SetWindowText(string text);

        /// <summary>
        /// Closes the host's BLE connection to the board.
        /// </summary>
        void DisconnectBleCommunication();

        /// <summary>
        /// Unsubscribes the host from the board's USB events.
        /// </summary>
        void USBUnsubscribeEvent(bool unsubscribe, bool notify);

        /// <summary>
        /// Enables or disables the host's Sensor Interface menu item.
        /// </summary>
        void DisableSensorInterfaceMenuItem(bool enable);
    }
}
