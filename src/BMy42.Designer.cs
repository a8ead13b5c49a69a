using BSTUserControlLib;
using BaseMasterView;
using DataValidationUtility;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.XPMenus;

namespace BMy42
{
    partial class BMy42
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dockingManager1 = new DockingManager(this.components);
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.panelsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.accelerometerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gyroscopeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.magnetometerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.headOrientationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.headOrientationPlotterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imuFusionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.featureInterruptsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.measurementsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.generalSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.defaultViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SelfTestViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TrimPanelViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.memoryMapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.binaryViewToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.registerAccessToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.offsetViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fifoViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.interruptViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.interruptsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selfTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.crtToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.nvmProgramToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.dataExportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RAMUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bg = new System.ComponentModel.BackgroundWorker();
            this.saveFileDialogDataExport = new System.Windows.Forms.SaveFileDialog();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.superToolTip1 = new SuperToolTip();
            this.panGeneralSettings = new GradientPanel();
            this.tabControlGeneralSettings = new System.Windows.Forms.TabControl();
            this.tabPageAccelSettings = new System.Windows.Forms.TabPage();
            this.AccelPanel = new GradientPanel();
            this.lblAccsettings = new GradientLabel();
            this.lblAccODR = new GradientLabel();
            this.cmbAccODR = new ComboBoxAdv();
            this.lblAccBandwidth = new GradientLabel();
            this.cmbAccBandwidth = new ComboBoxAdv();
            this.lblAccRange = new GradientLabel();
            this.cmbAccRange = new ComboBoxAdv();
            this.lblAccPerformanceMode = new GradientLabel();
            this.cmbAccPerformanceMode = new ComboBoxAdv();
            this.lblAccsamplingrate = new GradientLabel();
            this.rdbtnAccdefault = new RadioButtonAdv();
            this.rdbtnAcccustom = new RadioButtonAdv();
            this.txtAccelSamplingRate = new NumericTextBox();
            this.lblAccHz = new GradientLabel();
            this.tabPageMagSettings = new System.Windows.Forms.TabPage();
            this.MagPanel = new GradientPanel();
            this.lblMagSettings = new GradientLabel();
            this.lblMagODR = new GradientLabel();
            this.cmbMagODR = new ComboBoxAdv();
            this.lblMagCustomSamplingRate = new GradientLabel();
            this.radbtnDefaultMagSamplingRate = new RadioButtonAdv();
            this.radbtnCustomMagSamplingRate = new RadioButtonAdv();
            this.txtMagSamplingRate = new NumericTextBox();
            this.lblHz = new GradientLabel();
            this.tabPageGyroSettings = new System.Windows.Forms.TabPage();
            this.GyroPanel = new GradientPanel();
            this.lblGyroSettings = new GradientLabel();
            this.tlbGyroSettings = new System.Windows.Forms.TableLayoutPanel();
            this.lblGyroODR = new GradientLabel();
            this.cmbGyroODR = new ComboBoxAdv();
            this.lblGyroBW = new GradientLabel();
            this.cmbGyroBW = new ComboBoxAdv();
            this.lblGyroPerformanceMode = new GradientLabel();
            this.cmbGyroPerformanceMode = new ComboBoxAdv();
            this.lblNoisePerformance = new System.Windows.Forms.Label();
            this.cmbGyroNoisePerformanceMode = new ComboBoxAdv();
            this.lblGyroRange = new GradientLabel();
            this.lblOISRange = new GradientLabel();
            this.lblPrimaryRange = new GradientLabel();
            this.cmbGyroPrimaryRange = new ComboBoxAdv();
            this.lblGyroSamplingRate = new GradientLabel();
            this.rdbtnGyroDefault = new RadioButtonAdv();
            this.rdbtnGyroCustom = new RadioButtonAdv();
            this.txtGyroSamplingRate = new NumericTextBox();
            this.lblGyroHz = new GradientLabel();
            this.SensorSettingsPanel = new GradientPanel();
            this.lblSensorSettings = new GradientLabel();
            this.tlbSensorSettings = new System.Windows.Forms.TableLayoutPanel();
            this.lblInterruptstreaming = new GradientLabel();
            this.chkInterruptStreaming = new System.Windows.Forms.CheckBox();
            this.lblAdvancePowerSaveMode = new GradientLabel();
            this.chkAdvancePowerSaveMode = new System.Windows.Forms.CheckBox();
            this.lblAccelEnable = new GradientLabel();
            this.chkAccelEnable = new System.Windows.Forms.CheckBox();
            this.lblGyroEnable = new GradientLabel();
            this.chkGyroEnable = new System.Windows.Forms.CheckBox();
            this.lblTempEnable = new GradientLabel();
            this.chkTempEnable = new System.Windows.Forms.CheckBox();
            this.lblMagEnable = new GradientLabel();
            this.chkMagEnable = new System.Windows.Forms.CheckBox();
            this.lblPullUpEnable = new GradientLabel();
            this.chkPullUpEnable = new System.Windows.Forms.CheckBox();
            this.panConfigurationSelection = new GradientPanel();
            this.lableConfigurationSelection = new GradientLabel();
            this.rdbSelection1 = new System.Windows.Forms.RadioButton();
            this.rdbSelection2 = new System.Windows.Forms.RadioButton();
            this.rdbSelection3 = new System.Windows.Forms.RadioButton();
            this.rdbSelection4 = new System.Windows.Forms.RadioButton();
            this.rdbselection5 = new System.Windows.Forms.RadioButton();
            this.rdBtnPrimaryInterfaceData = new System.Windows.Forms.RadioButton();
            this.rdBtnOISData = new System.Windows.Forms.RadioButton();
            this.lblTemperature = new System.Windows.Forms.Label();
            this.txtTemperature = new System.Windows.Forms.TextBox();
            this.lbldegCelcius = new System.Windows.Forms.Label();
            this.btnResetSensor = new ButtonAdv();
            this.btnPOReset = new ButtonAdv();
            this.btnExportRegisters = new ButtonAdv();
            this.btnStartEvaluation = new System.Windows.Forms.Button();
            this.dataValidationUI = new DataValidationControl();
            this.panAccelPlotter = new GradientPanel();
            this.UserCtrlAccelPlotter = new UserControlPlotter();
            this.panAccelPlotterBmi260 = new GradientPanel();
            this.UserCtrlAccelPlotterBmi260 = new UserControlPlotter();
            this.panGyroPlotter = new GradientPanel();
            this.UserCtrlGyroPlotter = new UserControlGyroPlotter();
            this.panMagPlotter = new GradientPanel();
            this.UserCtrlMagPlotter = new UserControlMagPlotter();
            this.lblMagVectorLength = new GradientLabel();
            this.txtMagVectorLength = new NumericTextBox();
            this.lblmicroTesla = new GradientLabel();
            this.panInterruptsPlotter = new GradientPanel();
            this.UserCtrlInterruptsPlotter = new UserControlPlotter();
            this.panHeadOrientationPlotter = new GradientPanel();
            this.ImuHeadOrientationPlotter = new ImuUserControlPlotter();
            this.panImuFusionPlotter = new GradientPanel();
            this.ImuFusionPlotter = new ImuUserControlPlotter();
            this.panCurrentplotter = new GradientPanel();
            this.objcurrentPlotter = new UserControlPowerPlotter();
            this.PowerMeasurementPanel = new GradientPanel();
            this.gradientLabel1 = new GradientLabel();
            this.gradientLabel2 = new GradientLabel();
            this.gradientLabel3 = new GradientLabel();
            this.gradientLabel4 = new GradientLabel();
            this.gradientLabel5 = new GradientLabel();
            this.gradientLabel6 = new GradientLabel();
            this.gradientLabel7 = new GradientLabel();
            this.gradientLabel8 = new GradientLabel();
            this.gradientLabel9 = new GradientLabel();
            this.gradientLabel10 = new GradientLabel();
            this.gradientLabel11 = new GradientLabel();
            this.gradientLabel12 = new GradientLabel();
            this.gradientLabel13 = new GradientLabel();
            this.txtVddVoltage = new System.Windows.Forms.TextBox();
            this.txtVDDCurrent = new System.Windows.Forms.TextBox();
            this.txtVDDPower = new System.Windows.Forms.TextBox();
            this.txtVDDIOVoltage = new System.Windows.Forms.TextBox();
            this.txtVDDIOCurrent = new System.Windows.Forms.TextBox();
            this.txtVDDIOPower = new System.Windows.Forms.TextBox();
            this.winpanSensorSettings = new System.Windows.Forms.Panel();
            this.tabconInterruptView = new TabControlAdv();
            this.tabPageAdv14 = new TabPageAdv();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.btnInterpretedViewWrite = new ButtonAdv();
            this.btnInterpretedViewRead = new ButtonAdv();
            this.btnSoftResetInterpretedView = new ButtonAdv();
            this.numOffsetFiltX = new CustomNumUpdown();
            this.numOffsetFiltY = new CustomNumUpdown();
            this.numOffsetFiltZ = new CustomNumUpdown();
            this.cmbGeneralFIFOSettingsOperationMode = new ComboBoxAdv();
            this.lblGeneralFIFOOverrun = new GradientLabel();
            this.lblGeneralFIFOFifoFrameCounter = new GradientLabel();
            this.lblGeneralFIFOOperationMode = new GradientLabel();
            this.lblGeneralFIFOWatermark = new GradientLabel();
            this.lbl1 = new GradientLabel();
            this.numFIFIframCounter = new CustomNumUpdown();
            this.numWatermarkGenFIFO = new CustomNumUpdown();
            this.gradientLabel14 = new GradientLabel();
            this.lblBandwidth = new GradientLabel();
            this.lblRange = new GradientLabel();
            this.lblOpertionMode = new GradientLabel();
            this.MagX = new BarItem();
            this.MagY = new BarItem();
            this.MagZunitsplot = new BarItem();
            this.MagRaw = new BarItem();
            this.MagLSB = new BarItem();
            this.Magut = new BarItem();
            this.Interrupt1 = new BarItem();
            this.Interrupt2 = new BarItem();
            this.MagInterrupt1 = new BarItem();
            this.MagXaxisColor = new BarItem();
            this.MagYaxisColor = new BarItem();
            this.MagZaxisColor = new BarItem();
            this.MagInt1Color = new BarItem();
            this.barItem1 = new BarItem();
            this.barItem2 = new BarItem();
            this.menuStrip1.SuspendLayout();
            this.panGeneralSettings.SuspendLayout();
            this.tabControlGeneralSettings.SuspendLayout();
            this.tabPageAccelSettings.SuspendLayout();
            this.AccelPanel.SuspendLayout();
            this.tabPageMagSettings.SuspendLayout();
            this.MagPanel.SuspendLayout();
            this.tabPageGyroSettings.SuspendLayout();
            this.GyroPanel.SuspendLayout();
            this.tlbGyroSettings.SuspendLayout();
            this.SensorSettingsPanel.SuspendLayout();
            this.tlbSensorSettings.SuspendLayout();
            this.panConfigurationSelection.SuspendLayout();
            this.panAccelPlotter.SuspendLayout();
            this.panAccelPlotterBmi260.SuspendLayout();
            this.panGyroPlotter.SuspendLayout();
            this.panMagPlotter.SuspendLayout();
            this.panInterruptsPlotter.SuspendLayout();
            this.panHeadOrientationPlotter.SuspendLayout();
            this.panImuFusionPlotter.SuspendLayout();
            this.panCurrentplotter.SuspendLayout();
            this.PowerMeasurementPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.panelsToolStripMenuItem,
            this.memoryMapToolStripMenuItem,
            this.RAMUpdateToolStripMenuItem,
            this.ConfigurationToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1200, 24);
            this.menuStrip1.Text = "menuStrip1";
            // 
            // panelsToolStripMenuItem
            // 
            this.panelsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.accelerometerToolStripMenuItem,
            this.gyroscopeToolStripMenuItem,
            this.magnetometerToolStripMenuItem,
            this.featureInterruptsToolStripMenuItem,
            this.measurementsToolStripMenuItem,
            this.toolStripSeparator2,
            this.generalSettingsToolStripMenuItem,
            this.toolStripSeparator3,
            this.defaultViewToolStripMenuItem,
            this.SelfTestViewToolStripMenuItem,
            this.TrimPanelViewToolStripMenuItem});
            this.panelsToolStripMenuItem.Name = "panelsToolStripMenuItem";
            this.panelsToolStripMenuItem.Text = "Panels";
            // 
            // accelerometerToolStripMenuItem
            // 
            this.accelerometerToolStripMenuItem.Name = "accelerometerToolStripMenuItem";
            this.accelerometerToolStripMenuItem.Text = "Accelerometer";
            this.accelerometerToolStripMenuItem.Click += new System.EventHandler(this.accelerometerToolStripMenuItem_Click);
            // 
            // gyroscopeToolStripMenuItem
            // 
            this.gyroscopeToolStripMenuItem.Name = "gyroscopeToolStripMenuItem";
            this.gyroscopeToolStripMenuItem.Text = "Gyroscope";
            this.gyroscopeToolStripMenuItem.Click += new System.EventHandler(this.gyroscopeToolStripMenuItem_Click);
            // 
            // magnetometerToolStripMenuItem
            // 
            this.magnetometerToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.headOrientationToolStripMenuItem,
            this.headOrientationPlotterToolStripMenuItem,
            this.imuFusionToolStripMenuItem});
            this.magnetometerToolStripMenuItem.Enabled = false;
            this.magnetometerToolStripMenuItem.Name = "magnetometerToolStripMenuItem";
            this.magnetometerToolStripMenuItem.Text = "Magnetometer";
            this.magnetometerToolStripMenuItem.Click += new System.EventHandler(this.magnetometerToolStripMenuItem_Click);
            // 
            // headOrientationToolStripMenuItem
            // 
            this.headOrientationToolStripMenuItem.Name = "headOrientationToolStripMenuItem";
            this.headOrientationToolStripMenuItem.Text = "Head Orientation View";
            this.headOrientationToolStripMenuItem.Click += new System.EventHandler(this.headOrientationToolStripMenuItem_Click);
            // 
            // headOrientationPlotterToolStripMenuItem
            // 
            this.headOrientationPlotterToolStripMenuItem.Enabled = false;
            this.headOrientationPlotterToolStripMenuItem.Name = "headOrientationPlotterToolStripMenuItem";
            this.headOrientationPlotterToolStripMenuItem.Text = "Head Orientation Plotter";
            this.headOrientationPlotterToolStripMenuItem.Click += new System.EventHandler(this.headOrientationPlotterToolStripMenuItem_Click);
            // 
            // imuFusionToolStripMenuItem
            // 
            this.imuFusionToolStripMenuItem.Name = "imuFusionToolStripMenuItem";
            this.imuFusionToolStripMenuItem.Text = "IMU Fusion Plotter";
            this.imuFusionToolStripMenuItem.Click += new System.EventHandler(this.imuFusionToolStripMenuItem_Click);
            // 
            // featureInterruptsToolStripMenuItem
            // 
            this.featureInterruptsToolStripMenuItem.Name = "featureInterruptsToolStripMenuItem";
            this.featureInterruptsToolStripMenuItem.Text = "Feature Interrupts";
            this.featureInterruptsToolStripMenuItem.Click += new System.EventHandler(this.featureInterruptsToolStripMenuItem_Click);
            // 
            // measurementsToolStripMenuItem
            // 
            this.measurementsToolStripMenuItem.Name = "measurementsToolStripMenuItem";
            this.measurementsToolStripMenuItem.Text = "Measurements";
            this.measurementsToolStripMenuItem.Click += new System.EventHandler(this.MeasurementsToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // generalSettingsToolStripMenuItem
            // 
            this.generalSettingsToolStripMenuItem.Checked = true;
            this.generalSettingsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.generalSettingsToolStripMenuItem.Name = "generalSettingsToolStripMenuItem";
            this.generalSettingsToolStripMenuItem.Text = "General Settings";
            this.generalSettingsToolStripMenuItem.Click += new System.EventHandler(this.generalSettingsToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // defaultViewToolStripMenuItem
            // 
            this.defaultViewToolStripMenuItem.Name = "defaultViewToolStripMenuItem";
            this.defaultViewToolStripMenuItem.Text = "Default View";
            this.defaultViewToolStripMenuItem.Click += new System.EventHandler(this.defaultViewToolStripMenuItem_Click);
            // 
            // SelfTestViewToolStripMenuItem
            // 
            this.SelfTestViewToolStripMenuItem.Name = "SelfTestViewToolStripMenuItem";
            this.SelfTestViewToolStripMenuItem.Text = "Self Test";
            this.SelfTestViewToolStripMenuItem.Visible = false;
            // 
            // TrimPanelViewToolStripMenuItem
            // 
            this.TrimPanelViewToolStripMenuItem.Name = "TrimPanelViewToolStripMenuItem";
            this.TrimPanelViewToolStripMenuItem.Text = "Trim";
            this.TrimPanelViewToolStripMenuItem.Visible = false;
            // 
            // memoryMapToolStripMenuItem
            // 
            this.memoryMapToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.binaryViewToolStripMenuItem1,
            this.registerAccessToolStripMenuItem,
            this.offsetViewToolStripMenuItem,
            this.fifoViewToolStripMenuItem,
            this.interruptViewToolStripMenuItem,
            this.interruptsToolStripMenuItem,
            this.selfTestToolStripMenuItem,
            this.crtToolStripMenuItem1,
            this.nvmProgramToolStripMenuItem1,
            this.dataExportToolStripMenuItem});
            this.memoryMapToolStripMenuItem.Name = "memoryMapToolStripMenuItem";
            this.memoryMapToolStripMenuItem.Text = "Memory Map";
            // 
            // binaryViewToolStripMenuItem1
            // 
            this.binaryViewToolStripMenuItem1.Name = "binaryViewToolStripMenuItem1";
            this.binaryViewToolStripMenuItem1.Text = "Binary View";
            this.binaryViewToolStripMenuItem1.Click += new System.EventHandler(this.binaryViewToolStripMenuItem1_Click);
            // 
            // registerAccessToolStripMenuItem
            // 
            this.registerAccessToolStripMenuItem.Name = "registerAccessToolStripMenuItem";
            this.registerAccessToolStripMenuItem.Text = "Register Access";
            this.registerAccessToolStripMenuItem.Click += new System.EventHandler(this.registerAccessToolStripMenuItem_Click);
            // 
            // offsetViewToolStripMenuItem
            // 
            this.offsetViewToolStripMenuItem.Name = "offsetViewToolStripMenuItem";
            this.offsetViewToolStripMenuItem.Text = "Offset View";
            this.offsetViewToolStripMenuItem.Click += new System.EventHandler(this.offsetViewToolStripMenuItem_Click);
            // 
            // fifoViewToolStripMenuItem
            // 
            this.fifoViewToolStripMenuItem.Name = "fifoViewToolStripMenuItem";
            this.fifoViewToolStripMenuItem.Text = "FIFO View";
            this.fifoViewToolStripMenuItem.Click += new System.EventHandler(this.fifoViewToolStripMenuItem_Click);
            // 
            // interruptViewToolStripMenuItem
            // 
            this.interruptViewToolStripMenuItem.Name = "interruptViewToolStripMenuItem";
            this.interruptViewToolStripMenuItem.Text = "Interrupt View";
            this.interruptViewToolStripMenuItem.Click += new System.EventHandler(this.interruptViewToolStripMenuItem_Click);
            // 
            // interruptsToolStripMenuItem
            // 
            this.interruptsToolStripMenuItem.Name = "interruptsToolStripMenuItem";
            this.interruptsToolStripMenuItem.Text = "Interrupts";
            this.interruptsToolStripMenuItem.Click += new System.EventHandler(this.interruptsToolStripMenuItem_Click);
            // 
            // selfTestToolStripMenuItem
            // 
            this.selfTestToolStripMenuItem.Name = "selfTestToolStripMenuItem";
            this.selfTestToolStripMenuItem.Text = "Self Test";
            this.selfTestToolStripMenuItem.Click += new System.EventHandler(this.selfTestToolStripMenuItem_Click);
            // 
            // crtToolStripMenuItem1
            // 
            this.crtToolStripMenuItem1.Name = "crtToolStripMenuItem1";
            this.crtToolStripMenuItem1.Text = "CRT";
            this.crtToolStripMenuItem1.Visible = false;
            this.crtToolStripMenuItem1.Click += new System.EventHandler(this.crtToolStripMenuItem1_Click);
            // 
            // nvmProgramToolStripMenuItem1
            // 
            this.nvmProgramToolStripMenuItem1.Name = "nvmProgramToolStripMenuItem1";
            this.nvmProgramToolStripMenuItem1.Text = "NVM Program";
            this.nvmProgramToolStripMenuItem1.Visible = false;
            this.nvmProgramToolStripMenuItem1.Click += new System.EventHandler(this.nvmProgramToolStripMenuItem1_Click);
            // 
            // dataExportToolStripMenuItem
            // 
            this.dataExportToolStripMenuItem.Name = "dataExportToolStripMenuItem";
            this.dataExportToolStripMenuItem.Text = "Data Export";
            this.dataExportToolStripMenuItem.Click += new System.EventHandler(this.dataExportToolStripMenuItem_Click);
            // 
            // RAMUpdateToolStripMenuItem
            // 
            this.RAMUpdateToolStripMenuItem.Name = "RAMUpdateToolStripMenuItem";
            this.RAMUpdateToolStripMenuItem.Text = "RAM Update";
            this.RAMUpdateToolStripMenuItem.Click += new System.EventHandler(this.RamUpdateToolStripMenuItem_Click);
            // 
            // ConfigurationToolStripMenuItem
            // 
            this.ConfigurationToolStripMenuItem.Enabled = false;
            this.ConfigurationToolStripMenuItem.Name = "ConfigurationToolStripMenuItem";
            this.ConfigurationToolStripMenuItem.Text = "Configuration";
            this.ConfigurationToolStripMenuItem.Click += new System.EventHandler(this.ConfigurationToolStripMenuItem_Click);
            // 
            // panGeneralSettings
            // 
            this.panGeneralSettings.AutoScroll = true;
            this.panGeneralSettings.Controls.Add(this.dataValidationUI);
            this.panGeneralSettings.Controls.Add(this.btnStartEvaluation);
            this.panGeneralSettings.Controls.Add(this.btnExportRegisters);
            this.panGeneralSettings.Controls.Add(this.btnPOReset);
            this.panGeneralSettings.Controls.Add(this.btnResetSensor);
            this.panGeneralSettings.Controls.Add(this.lbldegCelcius);
            this.panGeneralSettings.Controls.Add(this.txtTemperature);
            this.panGeneralSettings.Controls.Add(this.lblTemperature);
            this.panGeneralSettings.Controls.Add(this.rdBtnOISData);
            this.panGeneralSettings.Controls.Add(this.rdBtnPrimaryInterfaceData);
            this.panGeneralSettings.Controls.Add(this.panConfigurationSelection);
            this.panGeneralSettings.Controls.Add(this.SensorSettingsPanel);
            this.panGeneralSettings.Controls.Add(this.tabControlGeneralSettings);
            this.panGeneralSettings.Dock = System.Windows.Forms.DockStyle.Right;
            this.panGeneralSettings.Location = new System.Drawing.Point(867, 24);
            this.panGeneralSettings.Name = "panGeneralSettings";
            this.panGeneralSettings.Size = new System.Drawing.Size(333, 776);
            // 
            // tabControlGeneralSettings
            // 
            this.tabControlGeneralSettings.Controls.Add(this.tabPageAccelSettings);
            this.tabControlGeneralSettings.Controls.Add(this.tabPageMagSettings);
            this.tabControlGeneralSettings.Controls.Add(this.tabPageGyroSettings);
            this.tabControlGeneralSettings.Location = new System.Drawing.Point(5, 5);
            this.tabControlGeneralSettings.Name = "tabControlGeneralSettings";
            this.tabControlGeneralSettings.SelectedIndex = 0;
            this.tabControlGeneralSettings.Size = new System.Drawing.Size(300, 250);
            // 
            // tabPageAccelSettings
            // 
            this.tabPageAccelSettings.Controls.Add(this.AccelPanel);
            this.tabPageAccelSettings.Name = "tabPageAccelSettings";
            this.tabPageAccelSettings.Text = "Accelerometer";
            // 
            // AccelPanel
            // 
            this.AccelPanel.Controls.Add(this.lblAccHz);
            this.AccelPanel.Controls.Add(this.txtAccelSamplingRate);
            this.AccelPanel.Controls.Add(this.rdbtnAcccustom);
            this.AccelPanel.Controls.Add(this.rdbtnAccdefault);
            this.AccelPanel.Controls.Add(this.lblAccsamplingrate);
            this.AccelPanel.Controls.Add(this.cmbAccPerformanceMode);
            this.AccelPanel.Controls.Add(this.lblAccPerformanceMode);
            this.AccelPanel.Controls.Add(this.cmbAccRange);
            this.AccelPanel.Controls.Add(this.lblAccRange);
            this.AccelPanel.Controls.Add(this.cmbAccBandwidth);
            this.AccelPanel.Controls.Add(this.lblAccBandwidth);
            this.AccelPanel.Controls.Add(this.cmbAccODR);
            this.AccelPanel.Controls.Add(this.lblAccODR);
            this.AccelPanel.Controls.Add(this.lblAccsettings);
            this.AccelPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AccelPanel.Name = "AccelPanel";
            // 
            // lblAccsettings
            // 
            this.lblAccsettings.Location = new System.Drawing.Point(3, 3);
            this.lblAccsettings.Name = "lblAccsettings";
            this.lblAccsettings.Size = new System.Drawing.Size(280, 20);
            this.lblAccsettings.Text = "Accelerometer Settings";
            // 
            // lblAccODR
            // 
            this.lblAccODR.Location = new System.Drawing.Point(6, 31);
            this.lblAccODR.Name = "lblAccODR";
            this.lblAccODR.Size = new System.Drawing.Size(110, 20);
            this.lblAccODR.Text = "ODR";
            // 
            // cmbAccODR
            // 
            this.cmbAccODR.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAccODR.Location = new System.Drawing.Point(120, 30);
            this.cmbAccODR.Name = "cmbAccODR";
            this.cmbAccODR.Size = new System.Drawing.Size(160, 21);
            this.cmbAccODR.SelectedIndexChanged += new System.EventHandler(this.cmbAccODR_SelectedIndexChanged);
            // 
            // lblAccBandwidth
            // 
            this.lblAccBandwidth.Location = new System.Drawing.Point(6, 59);
            this.lblAccBandwidth.Name = "lblAccBandwidth";
            this.lblAccBandwidth.Size = new System.Drawing.Size(110, 20);
            this.lblAccBandwidth.Text = "Bandwidth";
            // 
            // cmbAccBandwidth
            // 
            this.cmbAccBandwidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAccBandwidth.Location = new System.Drawing.Point(120, 58);
            this.cmbAccBandwidth.Name = "cmbAccBandwidth";
            this.cmbAccBandwidth.Size = new System.Drawing.Size(160, 21);
            this.cmbAccBandwidth.SelectionChangeCommitted += new System.EventHandler(this.cmbAccBandwidth_SelectionChangeCommitted);
            // 
            // lblAccRange
            // 
            this.lblAccRange.Location = new System.Drawing.Point(6, 87);
            this.lblAccRange.Name = "lblAccRange";
            this.lblAccRange.Size = new System.Drawing.Size(110, 20);
            this.lblAccRange.Text = "Range";
            // 
            // cmbAccRange
            // 
            this.cmbAccRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAccRange.Location = new System.Drawing.Point(120, 86);
            this.cmbAccRange.Name = "cmbAccRange";
            this.cmbAccRange.Size = new System.Drawing.Size(160, 21);
            this.cmbAccRange.SelectedIndexChanged += new System.EventHandler(this.cmbAccRange_SelectedIndexChanged);
            // 
            // lblAccPerformanceMode
            // 
            this.lblAccPerformanceMode.Location = new System.Drawing.Point(6, 115);
            this.lblAccPerformanceMode.Name = "lblAccPerformanceMode";
            this.lblAccPerformanceMode.Size = new System.Drawing.Size(110, 20);
            this.lblAccPerformanceMode.Text = "Performance Mode";
            // 
            // cmbAccPerformanceMode
            // 
            this.cmbAccPerformanceMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAccPerformanceMode.Location = new System.Drawing.Point(120, 114);
            this.cmbAccPerformanceMode.Name = "cmbAccPerformanceMode";
            this.cmbAccPerformanceMode.Size = new System.Drawing.Size(160, 21);
            this.cmbAccPerformanceMode.SelectedIndexChanged += new System.EventHandler(this.cmbAccPerformanceMode_SelectedIndexChanged);
            // 
            // lblAccsamplingrate
            // 
            this.lblAccsamplingrate.Location = new System.Drawing.Point(6, 145);
            this.lblAccsamplingrate.Name = "lblAccsamplingrate";
            this.lblAccsamplingrate.Size = new System.Drawing.Size(110, 20);
            this.lblAccsamplingrate.Text = "Sampling Rate";
            // 
            // rdbtnAccdefault
            // 
            this.rdbtnAccdefault.Checked = true;
            this.rdbtnAccdefault.Location = new System.Drawing.Point(120, 143);
            this.rdbtnAccdefault.Name = "rdbtnAccdefault";
            this.rdbtnAccdefault.Size = new System.Drawing.Size(75, 22);
            this.rdbtnAccdefault.Text = "Default";
            // 
            // rdbtnAcccustom
            // 
            this.rdbtnAcccustom.Location = new System.Drawing.Point(200, 143);
            this.rdbtnAcccustom.Name = "rdbtnAcccustom";
            this.rdbtnAcccustom.Size = new System.Drawing.Size(75, 22);
            this.rdbtnAcccustom.Text = "Custom";
            this.rdbtnAcccustom.CheckChanged += new System.EventHandler(this.rdbtnAcccustom_CheckChanged);
            // 
            // txtAccelSamplingRate
            // 
            this.txtAccelSamplingRate.Enabled = false;
            this.txtAccelSamplingRate.Location = new System.Drawing.Point(120, 171);
            this.txtAccelSamplingRate.Name = "txtAccelSamplingRate";
            this.txtAccelSamplingRate.Size = new System.Drawing.Size(110, 20);
            // 
            // lblAccHz
            // 
            this.lblAccHz.Location = new System.Drawing.Point(235, 172);
            this.lblAccHz.Name = "lblAccHz";
            this.lblAccHz.Size = new System.Drawing.Size(30, 20);
            this.lblAccHz.Text = "Hz";
            // 
            // tabPageMagSettings
            // 
            this.tabPageMagSettings.Controls.Add(this.MagPanel);
            this.tabPageMagSettings.Name = "tabPageMagSettings";
            this.tabPageMagSettings.Text = "Magnetometer";
            // 
            // MagPanel
            // 
            this.MagPanel.Controls.Add(this.lblHz);
            this.MagPanel.Controls.Add(this.txtMagSamplingRate);
            this.MagPanel.Controls.Add(this.radbtnCustomMagSamplingRate);
            this.MagPanel.Controls.Add(this.radbtnDefaultMagSamplingRate);
            this.MagPanel.Controls.Add(this.lblMagCustomSamplingRate);
            this.MagPanel.Controls.Add(this.cmbMagODR);
            this.MagPanel.Controls.Add(this.lblMagODR);
            this.MagPanel.Controls.Add(this.lblMagSettings);
            this.MagPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MagPanel.Name = "MagPanel";
            // 
            // lblMagSettings
            // 
            this.lblMagSettings.Location = new System.Drawing.Point(3, 3);
            this.lblMagSettings.Name = "lblMagSettings";
            this.lblMagSettings.Size = new System.Drawing.Size(280, 20);
            this.lblMagSettings.Text = "Magnetometer Settings";
            // 
            // lblMagODR
            // 
            this.lblMagODR.Location = new System.Drawing.Point(6, 31);
            this.lblMagODR.Name = "lblMagODR";
            this.lblMagODR.Size = new System.Drawing.Size(110, 20);
            this.lblMagODR.Text = "ODR";
            // 
            // cmbMagODR
            // 
            this.cmbMagODR.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMagODR.Location = new System.Drawing.Point(120, 30);
            this.cmbMagODR.Name = "cmbMagODR";
            this.cmbMagODR.Size = new System.Drawing.Size(160, 21);
            this.cmbMagODR.SelectedIndexChanged += new System.EventHandler(this.cmbMagODR_SelectedIndexChanged);
            // 
            // lblMagCustomSamplingRate
            // 
            this.lblMagCustomSamplingRate.Location = new System.Drawing.Point(6, 61);
            this.lblMagCustomSamplingRate.Name = "lblMagCustomSamplingRate";
            this.lblMagCustomSamplingRate.Size = new System.Drawing.Size(110, 20);
            this.lblMagCustomSamplingRate.Text = "Sampling Rate";
            // 
            // radbtnDefaultMagSamplingRate
            // 
            this.radbtnDefaultMagSamplingRate.Checked = true;
            this.radbtnDefaultMagSamplingRate.Location = new System.Drawing.Point(120, 59);
            this.radbtnDefaultMagSamplingRate.Name = "radbtnDefaultMagSamplingRate";
            this.radbtnDefaultMagSamplingRate.Size = new System.Drawing.Size(75, 22);
            this.radbtnDefaultMagSamplingRate.Text = "Default";
            // 
            // radbtnCustomMagSamplingRate
            // 
            this.radbtnCustomMagSamplingRate.Location = new System.Drawing.Point(200, 59);
            this.radbtnCustomMagSamplingRate.Name = "radbtnCustomMagSamplingRate";
            this.radbtnCustomMagSamplingRate.Size = new System.Drawing.Size(75, 22);
            this.radbtnCustomMagSamplingRate.Text = "Custom";
            this.radbtnCustomMagSamplingRate.CheckChanged += new System.EventHandler(this.radbtnCustomMagSamplingRate_CheckChanged);
            // 
            // txtMagSamplingRate
            // 
            this.txtMagSamplingRate.Enabled = false;
            this.txtMagSamplingRate.Location = new System.Drawing.Point(120, 87);
            this.txtMagSamplingRate.Name = "txtMagSamplingRate";
            this.txtMagSamplingRate.Size = new System.Drawing.Size(110, 20);
            // 
            // lblHz
            // 
            this.lblHz.Location = new System.Drawing.Point(235, 88);
            this.lblHz.Name = "lblHz";
            this.lblHz.Size = new System.Drawing.Size(30, 20);
            this.lblHz.Text = "Hz";
            // 
            // tabPageGyroSettings
            // 
            this.tabPageGyroSettings.Controls.Add(this.GyroPanel);
            this.tabPageGyroSettings.Name = "tabPageGyroSettings";
            this.tabPageGyroSettings.Text = "Gyroscope";
            // 
            // GyroPanel
            // 
            this.GyroPanel.Controls.Add(this.lblGyroHz);
            this.GyroPanel.Controls.Add(this.txtGyroSamplingRate);
            this.GyroPanel.Controls.Add(this.rdbtnGyroCustom);
            this.GyroPanel.Controls.Add(this.rdbtnGyroDefault);
            this.GyroPanel.Controls.Add(this.lblGyroSamplingRate);
            this.GyroPanel.Controls.Add(this.tlbGyroSettings);
            this.GyroPanel.Controls.Add(this.lblGyroSettings);
            this.GyroPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GyroPanel.Name = "GyroPanel";
            // 
            // lblGyroSettings
            // 
            this.lblGyroSettings.Location = new System.Drawing.Point(3, 3);
            this.lblGyroSettings.Name = "lblGyroSettings";
            this.lblGyroSettings.Size = new System.Drawing.Size(280, 20);
            this.lblGyroSettings.Text = "Gyroscope Settings";
            // 
            // tlbGyroSettings
            // 
            this.tlbGyroSettings.ColumnCount = 2;
            this.tlbGyroSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 114F));
            this.tlbGyroSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlbGyroSettings.Controls.Add(this.lblGyroODR, 0, 0);
            this.tlbGyroSettings.Controls.Add(this.cmbGyroODR, 1, 0);
            this.tlbGyroSettings.Controls.Add(this.lblGyroBW, 0, 1);
            this.tlbGyroSettings.Controls.Add(this.cmbGyroBW, 1, 1);
            this.tlbGyroSettings.Controls.Add(this.lblGyroPerformanceMode, 0, 2);
            this.tlbGyroSettings.Controls.Add(this.cmbGyroPerformanceMode, 1, 2);
            this.tlbGyroSettings.Controls.Add(this.lblNoisePerformance, 0, 3);
            this.tlbGyroSettings.Controls.Add(this.cmbGyroNoisePerformanceMode, 1, 3);
            this.tlbGyroSettings.Controls.Add(this.lblGyroRange, 0, 4);
            this.tlbGyroSettings.Controls.Add(this.lblOISRange, 1, 4);
            this.tlbGyroSettings.Controls.Add(this.lblPrimaryRange, 0, 5);
            this.tlbGyroSettings.Controls.Add(this.cmbGyroPrimaryRange, 1, 5);
            this.tlbGyroSettings.Location = new System.Drawing.Point(3, 26);
            this.tlbGyroSettings.Name = "tlbGyroSettings";
            this.tlbGyroSettings.RowCount = 6;
            this.tlbGyroSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlbGyroSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlbGyroSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlbGyroSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlbGyroSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlbGyroSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlbGyroSettings.Size = new System.Drawing.Size(282, 146);
            // 
            // lblGyroODR
            // 
            this.lblGyroODR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGyroODR.Name = "lblGyroODR";
            this.lblGyroODR.Text = "ODR";
            // 
            // cmbGyroODR
            // 
            this.cmbGyroODR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbGyroODR.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGyroODR.Name = "cmbGyroODR";
            this.cmbGyroODR.SelectedIndexChanged += new System.EventHandler(this.cmbGyroODR_SelectedIndexChanged);
            // 
            // lblGyroBW
            // 
            this.lblGyroBW.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGyroBW.Name = "lblGyroBW";
            this.lblGyroBW.Text = "Bandwidth";
            // 
            // cmbGyroBW
            // 
            this.cmbGyroBW.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbGyroBW.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGyroBW.Name = "cmbGyroBW";
            this.cmbGyroBW.SelectedIndexChanged += new System.EventHandler(this.cmbGyroBW_SelectedIndexChanged);
            // 
            // lblGyroPerformanceMode
            // 
            this.lblGyroPerformanceMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGyroPerformanceMode.Name = "lblGyroPerformanceMode";
            this.lblGyroPerformanceMode.Text = "Performance Mode";
            // 
            // cmbGyroPerformanceMode
            // 
            this.cmbGyroPerformanceMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbGyroPerformanceMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGyroPerformanceMode.Name = "cmbGyroPerformanceMode";
            this.cmbGyroPerformanceMode.SelectedIndexChanged += new System.EventHandler(this.cmbGyroPerformanceMode_SelectedIndexChanged);
            // 
            // lblNoisePerformance
            // 
            this.lblNoisePerformance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNoisePerformance.Name = "lblNoisePerformance";
            this.lblNoisePerformance.Text = "Noise Performance";
            // 
            // cmbGyroNoisePerformanceMode
            // 
            this.cmbGyroNoisePerformanceMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbGyroNoisePerformanceMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGyroNoisePerformanceMode.Name = "cmbGyroNoisePerformanceMode";
            this.cmbGyroNoisePerformanceMode.SelectedIndexChanged += new System.EventHandler(this.cmbGyroNoisePerformanceMode_SelectedIndexChanged);
            // 
            // lblGyroRange
            // 
            this.lblGyroRange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGyroRange.Name = "lblGyroRange";
            this.lblGyroRange.Text = "Range";
            // 
            // lblOISRange
            // 
            this.lblOISRange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblOISRange.Name = "lblOISRange";
            this.lblOISRange.Text = "OIS Range";
            this.lblOISRange.Visible = false;
            // 
            // lblPrimaryRange
            // 
            this.lblPrimaryRange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPrimaryRange.Name = "lblPrimaryRange";
            this.lblPrimaryRange.Text = "Primary Range";
            // 
            // cmbGyroPrimaryRange
            // 
            this.cmbGyroPrimaryRange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbGyroPrimaryRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGyroPrimaryRange.Name = "cmbGyroPrimaryRange";
            this.cmbGyroPrimaryRange.SelectedIndexChanged += new System.EventHandler(this.cmbGyroRange_SelectedIndexChanged);
            // 
            // lblGyroSamplingRate
            // 
            this.lblGyroSamplingRate.Location = new System.Drawing.Point(6, 175);
            this.lblGyroSamplingRate.Name = "lblGyroSamplingRate";
            this.lblGyroSamplingRate.Size = new System.Drawing.Size(110, 20);
            this.lblGyroSamplingRate.Text = "Sampling Rate";
            // 
            // rdbtnGyroDefault
            // 
            this.rdbtnGyroDefault.Checked = true;
            this.rdbtnGyroDefault.Location = new System.Drawing.Point(120, 173);
            this.rdbtnGyroDefault.Name = "rdbtnGyroDefault";
            this.rdbtnGyroDefault.Size = new System.Drawing.Size(75, 22);
            this.rdbtnGyroDefault.Text = "Default";
            // 
            // rdbtnGyroCustom
            // 
            this.rdbtnGyroCustom.Location = new System.Drawing.Point(200, 173);
            this.rdbtnGyroCustom.Name = "rdbtnGyroCustom";
            this.rdbtnGyroCustom.Size = new System.Drawing.Size(75, 22);
            this.rdbtnGyroCustom.Text = "Custom";
            this.rdbtnGyroCustom.CheckChanged += new System.EventHandler(this.rdbtnGyroCustom_CheckChanged);
            // 
            // txtGyroSamplingRate
            // 
            this.txtGyroSamplingRate.Enabled = false;
            this.txtGyroSamplingRate.Location = new System.Drawing.Point(120, 199);
            this.txtGyroSamplingRate.Name = "txtGyroSamplingRate";
            this.txtGyroSamplingRate.Size = new System.Drawing.Size(110, 20);
            // 
            // lblGyroHz
            // 
            this.lblGyroHz.Location = new System.Drawing.Point(235, 200);
            this.lblGyroHz.Name = "lblGyroHz";
            this.lblGyroHz.Size = new System.Drawing.Size(30, 20);
            this.lblGyroHz.Text = "Hz";
            // 
            // SensorSettingsPanel
            // 
            this.SensorSettingsPanel.Controls.Add(this.tlbSensorSettings);
            this.SensorSettingsPanel.Controls.Add(this.lblSensorSettings);
            this.SensorSettingsPanel.Location = new System.Drawing.Point(5, 260);
            this.SensorSettingsPanel.Name = "SensorSettingsPanel";
            this.SensorSettingsPanel.Size = new System.Drawing.Size(298, 215);
            // 
            // lblSensorSettings
            // 
            this.lblSensorSettings.Location = new System.Drawing.Point(3, 3);
            this.lblSensorSettings.Name = "lblSensorSettings";
            this.lblSensorSettings.Size = new System.Drawing.Size(290, 20);
            this.lblSensorSettings.Text = "Sensor Settings";
            // 
            // tlbSensorSettings
            // 
            this.tlbSensorSettings.ColumnCount = 2;
            this.tlbSensorSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 80F));
            this.tlbSensorSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlbSensorSettings.Controls.Add(this.lblInterruptstreaming, 0, 0);
            this.tlbSensorSettings.Controls.Add(this.chkInterruptStreaming, 1, 0);
            this.tlbSensorSettings.Controls.Add(this.lblAdvancePowerSaveMode, 0, 1);
            this.tlbSensorSettings.Controls.Add(this.chkAdvancePowerSaveMode, 1, 1);
            this.tlbSensorSettings.Controls.Add(this.lblAccelEnable, 0, 2);
            this.tlbSensorSettings.Controls.Add(this.chkAccelEnable, 1, 2);
            this.tlbSensorSettings.Controls.Add(this.lblGyroEnable, 0, 3);
            this.tlbSensorSettings.Controls.Add(this.chkGyroEnable, 1, 3);
            this.tlbSensorSettings.Controls.Add(this.lblTempEnable, 0, 4);
            this.tlbSensorSettings.Controls.Add(this.chkTempEnable, 1, 4);
            this.tlbSensorSettings.Controls.Add(this.lblMagEnable, 0, 5);
            this.tlbSensorSettings.Controls.Add(this.chkMagEnable, 1, 5);
            this.tlbSensorSettings.Controls.Add(this.lblPullUpEnable, 0, 6);
            this.tlbSensorSettings.Controls.Add(this.chkPullUpEnable, 1, 6);
            this.tlbSensorSettings.Location = new System.Drawing.Point(3, 26);
            this.tlbSensorSettings.Name = "tlbSensorSettings";
            this.tlbSensorSettings.RowCount = 7;
            this.tlbSensorSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlbSensorSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlbSensorSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlbSensorSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlbSensorSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlbSensorSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlbSensorSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlbSensorSettings.Size = new System.Drawing.Size(290, 180);
            // 
            // lblInterruptstreaming
            // 
            this.lblInterruptstreaming.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblInterruptstreaming.Name = "lblInterruptstreaming";
            this.lblInterruptstreaming.Text = "Interrupt Streaming";
            // 
            // chkInterruptStreaming
            // 
            this.chkInterruptStreaming.Name = "chkInterruptStreaming";
            this.chkInterruptStreaming.Size = new System.Drawing.Size(20, 20);
            this.chkInterruptStreaming.CheckedChanged += new System.EventHandler(this.chkInterruptStreaming_CheckedChanged);
            // 
            // lblAdvancePowerSaveMode
            // 
            this.lblAdvancePowerSaveMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAdvancePowerSaveMode.Name = "lblAdvancePowerSaveMode";
            this.lblAdvancePowerSaveMode.Text = "Advanced Power Save";
            // 
            // chkAdvancePowerSaveMode
            // 
            this.chkAdvancePowerSaveMode.Name = "chkAdvancePowerSaveMode";
            this.chkAdvancePowerSaveMode.Size = new System.Drawing.Size(20, 20);
            this.chkAdvancePowerSaveMode.CheckedChanged += new System.EventHandler(this.chkAdvancePowerSaveMode_CheckedChanged);
            // 
            // lblAccelEnable
            // 
            this.lblAccelEnable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAccelEnable.Name = "lblAccelEnable";
            this.lblAccelEnable.Text = "Accelerometer Enable";
            // 
            // chkAccelEnable
            // 
            this.chkAccelEnable.Name = "chkAccelEnable";
            this.chkAccelEnable.Size = new System.Drawing.Size(20, 20);
            this.chkAccelEnable.CheckedChanged += new System.EventHandler(this.chkAccelEnable_CheckedChanged);
            // 
            // lblGyroEnable
            // 
            this.lblGyroEnable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGyroEnable.Name = "lblGyroEnable";
            this.lblGyroEnable.Text = "Gyroscope Enable";
            // 
            // chkGyroEnable
            // 
            this.chkGyroEnable.Name = "chkGyroEnable";
            this.chkGyroEnable.Size = new System.Drawing.Size(20, 20);
            this.chkGyroEnable.CheckedChanged += new System.EventHandler(this.chkGyroEnable_CheckedChanged);
            // 
            // lblTempEnable
            // 
            this.lblTempEnable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTempEnable.Name = "lblTempEnable";
            this.lblTempEnable.Text = "Temperature Enable";
            // 
            // chkTempEnable
            // 
            this.chkTempEnable.Name = "chkTempEnable";
            this.chkTempEnable.Size = new System.Drawing.Size(20, 20);
            this.chkTempEnable.CheckedChanged += new System.EventHandler(this.chkTempEnable_CheckedChanged);
            // 
            // lblMagEnable
            // 
            this.lblMagEnable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMagEnable.Name = "lblMagEnable";
            this.lblMagEnable.Text = "Magnetometer Enable";
            // 
            // chkMagEnable
            // 
            this.chkMagEnable.Name = "chkMagEnable";
            this.chkMagEnable.Size = new System.Drawing.Size(20, 20);
            this.chkMagEnable.CheckedChanged += new System.EventHandler(this.chkMagEnable_CheckedChanged);
            // 
            // lblPullUpEnable
            // 
            this.lblPullUpEnable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPullUpEnable.Name = "lblPullUpEnable";
            this.lblPullUpEnable.Text = "Pull-up Enable";
            // 
            // chkPullUpEnable
            // 
            this.chkPullUpEnable.Name = "chkPullUpEnable";
            this.chkPullUpEnable.Size = new System.Drawing.Size(20, 20);
            this.chkPullUpEnable.CheckedChanged += new System.EventHandler(this.chkPullUpEnable_CheckedChanged);
            // 
            // panConfigurationSelection
            // 
            this.panConfigurationSelection.Controls.Add(this.rdbselection5);
            this.panConfigurationSelection.Controls.Add(this.rdbSelection4);
            this.panConfigurationSelection.Controls.Add(this.rdbSelection3);
            this.panConfigurationSelection.Controls.Add(this.rdbSelection2);
            this.panConfigurationSelection.Controls.Add(this.rdbSelection1);
            this.panConfigurationSelection.Controls.Add(this.lableConfigurationSelection);
            this.panConfigurationSelection.Location = new System.Drawing.Point(5, 480);
            this.panConfigurationSelection.Name = "panConfigurationSelection";
            this.panConfigurationSelection.Size = new System.Drawing.Size(298, 130);
            this.panConfigurationSelection.Visible = false;
            // 
            // lableConfigurationSelection
            // 
            this.lableConfigurationSelection.Location = new System.Drawing.Point(3, 3);
            this.lableConfigurationSelection.Name = "lableConfigurationSelection";
            this.lableConfigurationSelection.Size = new System.Drawing.Size(290, 20);
            this.lableConfigurationSelection.Text = "Configuration Selection";
            // 
            // rdbSelection1
            // 
            this.rdbSelection1.Checked = true;
            this.rdbSelection1.Location = new System.Drawing.Point(8, 30);
            this.rdbSelection1.Name = "rdbSelection1";
            this.rdbSelection1.Size = new System.Drawing.Size(280, 22);
            this.rdbSelection1.Text = "Configuration 1";
            this.rdbSelection1.CheckedChanged += new System.EventHandler(this.RdbSelection1_CheckedChanged);
            // 
            // rdbSelection2
            // 
            this.rdbSelection2.Location = new System.Drawing.Point(8, 56);
            this.rdbSelection2.Name = "rdbSelection2";
            this.rdbSelection2.Size = new System.Drawing.Size(280, 22);
            this.rdbSelection2.Text = "Configuration 2";
            this.rdbSelection2.Visible = false;
            this.rdbSelection2.CheckedChanged += new System.EventHandler(this.RdbSelection2_CheckedChanged);
            // 
            // rdbSelection3
            // 
            this.rdbSelection3.Location = new System.Drawing.Point(8, 100);
            this.rdbSelection3.Name = "rdbSelection3";
            this.rdbSelection3.Size = new System.Drawing.Size(280, 22);
            this.rdbSelection3.Text = "Configuration 3";
            this.rdbSelection3.Visible = false;
            this.rdbSelection3.CheckedChanged += new System.EventHandler(this.RdbSelection3_CheckedChanged);
            // 
            // rdbSelection4
            // 
            this.rdbSelection4.Location = new System.Drawing.Point(8, 130);
            this.rdbSelection4.Name = "rdbSelection4";
            this.rdbSelection4.Size = new System.Drawing.Size(280, 22);
            this.rdbSelection4.Text = "Configuration 4";
            this.rdbSelection4.Visible = false;
            this.rdbSelection4.CheckedChanged += new System.EventHandler(this.rdbSelection4_CheckedChanged);
            // 
            // rdbselection5
            // 
            this.rdbselection5.Location = new System.Drawing.Point(8, 160);
            this.rdbselection5.Name = "rdbselection5";
            this.rdbselection5.Size = new System.Drawing.Size(280, 22);
            this.rdbselection5.Text = "Configuration 5";
            this.rdbselection5.Visible = false;
            this.rdbselection5.CheckedChanged += new System.EventHandler(this.rdbselection5_CheckedChanged);
            // 
            // rdBtnPrimaryInterfaceData
            // 
            this.rdBtnPrimaryInterfaceData.Checked = true;
            this.rdBtnPrimaryInterfaceData.Location = new System.Drawing.Point(9, 620);
            this.rdBtnPrimaryInterfaceData.Name = "rdBtnPrimaryInterfaceData";
            this.rdBtnPrimaryInterfaceData.Size = new System.Drawing.Size(180, 22);
            this.rdBtnPrimaryInterfaceData.Text = "Primary Interface Data";
            this.rdBtnPrimaryInterfaceData.CheckedChanged += new System.EventHandler(this.rdBtnPrimaryInterfaceData_CheckedChanged);
            // 
            // rdBtnOISData
            // 
            this.rdBtnOISData.Location = new System.Drawing.Point(199, 620);
            this.rdBtnOISData.Name = "rdBtnOISData";
            this.rdBtnOISData.Size = new System.Drawing.Size(100, 22);
            this.rdBtnOISData.Text = "OIS Data";
            this.rdBtnOISData.CheckedChanged += new System.EventHandler(this.rdBtnOISData_CheckedChanged);
            // 
            // lblTemperature
            // 
            this.lblTemperature.Location = new System.Drawing.Point(9, 650);
            this.lblTemperature.Name = "lblTemperature";
            this.lblTemperature.Size = new System.Drawing.Size(130, 20);
            this.lblTemperature.Text = "Temperature";
            // 
            // txtTemperature
            // 
            this.txtTemperature.Location = new System.Drawing.Point(144, 650);
            this.txtTemperature.Name = "txtTemperature";
            this.txtTemperature.ReadOnly = true;
            this.txtTemperature.Size = new System.Drawing.Size(100, 20);
            // 
            // lbldegCelcius
            // 
            this.lbldegCelcius.Location = new System.Drawing.Point(253, 653);
            this.lbldegCelcius.Name = "lbldegCelcius";
            this.lbldegCelcius.Size = new System.Drawing.Size(30, 20);
            this.lbldegCelcius.Text = "°C";
            // 
            // btnResetSensor
            // 
            this.btnResetSensor.Location = new System.Drawing.Point(6, 780);
            this.btnResetSensor.Name = "btnResetSensor";
            this.btnResetSensor.Size = new System.Drawing.Size(140, 28);
            this.btnResetSensor.Text = "Reset Sensor";
            this.btnResetSensor.Click += new System.EventHandler(this.btnResetGenSettings_Click);
            // 
            // btnPOReset
            // 
            this.btnPOReset.Location = new System.Drawing.Point(167, 780);
            this.btnPOReset.Name = "btnPOReset";
            this.btnPOReset.Size = new System.Drawing.Size(140, 28);
            this.btnPOReset.Text = "PO Reset";
            this.btnPOReset.Click += new System.EventHandler(this.btnPOReset_Click);
            // 
            // btnExportRegisters
            // 
            this.btnExportRegisters.Location = new System.Drawing.Point(6, 815);
            this.btnExportRegisters.Name = "btnExportRegisters";
            this.btnExportRegisters.Size = new System.Drawing.Size(140, 28);
            this.btnExportRegisters.Text = "Export Registers";
            this.btnExportRegisters.Click += new System.EventHandler(this.btnExportRegisters_Click);
            // 
            // btnStartEvaluation
            // 
            this.btnStartEvaluation.Location = new System.Drawing.Point(167, 815);
            this.btnStartEvaluation.Name = "btnStartEvaluation";
            this.btnStartEvaluation.Size = new System.Drawing.Size(140, 28);
            this.btnStartEvaluation.Text = "Start Evaluation";
            this.btnStartEvaluation.Visible = false;
            this.btnStartEvaluation.Click += new System.EventHandler(this.BtnStartEvaluation_Click);
            // 
            // dataValidationUI
            // 
            this.dataValidationUI.Location = new System.Drawing.Point(6, 850);
            this.dataValidationUI.Name = "dataValidationUI";
            this.dataValidationUI.Size = new System.Drawing.Size(300, 60);
            // 
            // panAccelPlotter
            // 
            this.panAccelPlotter.Controls.Add(this.UserCtrlAccelPlotter);
            this.panAccelPlotter.Dock = System.Windows.Forms.DockStyle.Top;
            this.panAccelPlotter.Name = "panAccelPlotter";
            this.panAccelPlotter.Size = new System.Drawing.Size(867, 380);
            this.panAccelPlotter.Visible = false;
            // 
            // UserCtrlAccelPlotter
            // 
            this.UserCtrlAccelPlotter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UserCtrlAccelPlotter.Name = "UserCtrlAccelPlotter";
            // 
            // panAccelPlotterBmi260
            // 
            this.panAccelPlotterBmi260.Controls.Add(this.UserCtrlAccelPlotterBmi260);
            this.panAccelPlotterBmi260.Dock = System.Windows.Forms.DockStyle.Top;
            this.panAccelPlotterBmi260.Name = "panAccelPlotterBmi260";
            this.panAccelPlotterBmi260.Size = new System.Drawing.Size(867, 380);
            this.panAccelPlotterBmi260.Visible = false;
            // 
            // UserCtrlAccelPlotterBmi260
            // 
            this.UserCtrlAccelPlotterBmi260.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UserCtrlAccelPlotterBmi260.Name = "UserCtrlAccelPlotterBmi260";
            // 
            // panGyroPlotter
            // 
            this.panGyroPlotter.Controls.Add(this.UserCtrlGyroPlotter);
            this.panGyroPlotter.Dock = System.Windows.Forms.DockStyle.Top;
            this.panGyroPlotter.Name = "panGyroPlotter";
            this.panGyroPlotter.Size = new System.Drawing.Size(867, 380);
            this.panGyroPlotter.Visible = false;
            // 
            // UserCtrlGyroPlotter
            // 
            this.UserCtrlGyroPlotter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UserCtrlGyroPlotter.Name = "UserCtrlGyroPlotter";
            // 
            // panMagPlotter
            // 
            this.panMagPlotter.Controls.Add(this.lblmicroTesla);
            this.panMagPlotter.Controls.Add(this.txtMagVectorLength);
            this.panMagPlotter.Controls.Add(this.lblMagVectorLength);
            this.panMagPlotter.Controls.Add(this.UserCtrlMagPlotter);
            this.panMagPlotter.Dock = System.Windows.Forms.DockStyle.Top;
            this.panMagPlotter.Name = "panMagPlotter";
            this.panMagPlotter.Size = new System.Drawing.Size(867, 380);
            this.panMagPlotter.Visible = false;
            // 
            // UserCtrlMagPlotter
            // 
            this.UserCtrlMagPlotter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.UserCtrlMagPlotter.Location = new System.Drawing.Point(0, 0);
            this.UserCtrlMagPlotter.Name = "UserCtrlMagPlotter";
            this.UserCtrlMagPlotter.Size = new System.Drawing.Size(867, 350);
            // 
            // lblMagVectorLength
            // 
            this.lblMagVectorLength.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblMagVectorLength.Location = new System.Drawing.Point(6, 355);
            this.lblMagVectorLength.Name = "lblMagVectorLength";
            this.lblMagVectorLength.Size = new System.Drawing.Size(120, 20);
            this.lblMagVectorLength.Text = "Vector Length";
            // 
            // txtMagVectorLength
            // 
            this.txtMagVectorLength.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtMagVectorLength.Location = new System.Drawing.Point(130, 354);
            this.txtMagVectorLength.Name = "txtMagVectorLength";
            this.txtMagVectorLength.ReadOnly = true;
            this.txtMagVectorLength.Size = new System.Drawing.Size(100, 20);
            // 
            // lblmicroTesla
            // 
            this.lblmicroTesla.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblmicroTesla.Location = new System.Drawing.Point(235, 355);
            this.lblmicroTesla.Name = "lblmicroTesla";
            this.lblmicroTesla.Size = new System.Drawing.Size(30, 20);
            this.lblmicroTesla.Text = "µT";
            // 
            // panInterruptsPlotter
            // 
            this.panInterruptsPlotter.Controls.Add(this.UserCtrlInterruptsPlotter);
            this.panInterruptsPlotter.Dock = System.Windows.Forms.DockStyle.Top;
            this.panInterruptsPlotter.Name = "panInterruptsPlotter";
            this.panInterruptsPlotter.Size = new System.Drawing.Size(867, 380);
            this.panInterruptsPlotter.Visible = false;
            // 
            // UserCtrlInterruptsPlotter
            // 
            this.UserCtrlInterruptsPlotter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UserCtrlInterruptsPlotter.Name = "UserCtrlInterruptsPlotter";
            this.UserCtrlInterruptsPlotter.AccelReset.Click += new System.EventHandler(this.InterruptsPlotterReset_Click);
            // 
            // panHeadOrientationPlotter
            // 
            this.panHeadOrientationPlotter.Controls.Add(this.ImuHeadOrientationPlotter);
            this.panHeadOrientationPlotter.Dock = System.Windows.Forms.DockStyle.Top;
            this.panHeadOrientationPlotter.Name = "panHeadOrientationPlotter";
            this.panHeadOrientationPlotter.Size = new System.Drawing.Size(867, 380);
            this.panHeadOrientationPlotter.Visible = false;
            // 
            // ImuHeadOrientationPlotter
            // 
            this.ImuHeadOrientationPlotter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ImuHeadOrientationPlotter.Name = "ImuHeadOrientationPlotter";
            // 
            // panImuFusionPlotter
            // 
            this.panImuFusionPlotter.Controls.Add(this.ImuFusionPlotter);
            this.panImuFusionPlotter.Dock = System.Windows.Forms.DockStyle.Top;
            this.panImuFusionPlotter.Name = "panImuFusionPlotter";
            this.panImuFusionPlotter.Size = new System.Drawing.Size(867, 380);
            this.panImuFusionPlotter.Visible = false;
            // 
            // ImuFusionPlotter
            // 
            this.ImuFusionPlotter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ImuFusionPlotter.Name = "ImuFusionPlotter";
            this.ImuFusionPlotter.PlotterReset.Click += new System.EventHandler(this.ImuFusionPlotterReset_Click);
            // 
            // panCurrentplotter
            // 
            this.panCurrentplotter.Controls.Add(this.objcurrentPlotter);
            this.panCurrentplotter.Controls.Add(this.PowerMeasurementPanel);
            this.panCurrentplotter.Dock = System.Windows.Forms.DockStyle.Top;
            this.panCurrentplotter.Name = "panCurrentplotter";
            this.panCurrentplotter.Size = new System.Drawing.Size(867, 380);
            this.panCurrentplotter.Visible = false;
            // 
            // objcurrentPlotter
            // 
            this.objcurrentPlotter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.objcurrentPlotter.Name = "objcurrentPlotter";
            // 
            // PowerMeasurementPanel
            // 
            this.PowerMeasurementPanel.Controls.Add(this.txtVDDIOPower);
            this.PowerMeasurementPanel.Controls.Add(this.txtVDDIOCurrent);
            this.PowerMeasurementPanel.Controls.Add(this.txtVDDIOVoltage);
            this.PowerMeasurementPanel.Controls.Add(this.txtVDDPower);
            this.PowerMeasurementPanel.Controls.Add(this.txtVDDCurrent);
            this.PowerMeasurementPanel.Controls.Add(this.txtVddVoltage);
            this.PowerMeasurementPanel.Controls.Add(this.gradientLabel6);
            this.PowerMeasurementPanel.Controls.Add(this.gradientLabel5);
            this.PowerMeasurementPanel.Controls.Add(this.gradientLabel4);
            this.PowerMeasurementPanel.Controls.Add(this.gradientLabel3);
            this.PowerMeasurementPanel.Controls.Add(this.gradientLabel2);
            this.PowerMeasurementPanel.Controls.Add(this.gradientLabel1);
            this.PowerMeasurementPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.PowerMeasurementPanel.Name = "PowerMeasurementPanel";
            this.PowerMeasurementPanel.Size = new System.Drawing.Size(260, 380);
            // 
            // gradientLabel1
            // 
            this.gradientLabel1.Location = new System.Drawing.Point(3, 3);
            this.gradientLabel1.Name = "gradientLabel1";
            this.gradientLabel1.Size = new System.Drawing.Size(250, 20);
            this.gradientLabel1.Text = "Power Measurement";
            // 
            // gradientLabel2
            // 
            this.gradientLabel2.Location = new System.Drawing.Point(80, 30);
            this.gradientLabel2.Name = "gradientLabel2";
            this.gradientLabel2.Size = new System.Drawing.Size(80, 20);
            this.gradientLabel2.Text = "VDD";
            // 
            // gradientLabel3
            // 
            this.gradientLabel3.Location = new System.Drawing.Point(170, 30);
            this.gradientLabel3.Name = "gradientLabel3";
            this.gradientLabel3.Size = new System.Drawing.Size(80, 20);
            this.gradientLabel3.Text = "VDDIO";
            // 
            // gradientLabel4
            // 
            this.gradientLabel4.Location = new System.Drawing.Point(6, 57);
            this.gradientLabel4.Name = "gradientLabel4";
            this.gradientLabel4.Size = new System.Drawing.Size(70, 20);
            this.gradientLabel4.Text = "Voltage";
            // 
            // gradientLabel5
            // 
            this.gradientLabel5.Location = new System.Drawing.Point(6, 84);
            this.gradientLabel5.Name = "gradientLabel5";
            this.gradientLabel5.Size = new System.Drawing.Size(70, 20);
            this.gradientLabel5.Text = "Current";
            // 
            // gradientLabel6
            // 
            this.gradientLabel6.Location = new System.Drawing.Point(6, 111);
            this.gradientLabel6.Name = "gradientLabel6";
            this.gradientLabel6.Size = new System.Drawing.Size(70, 20);
            this.gradientLabel6.Text = "Power";
            // 
            // txtVddVoltage
            // 
            this.txtVddVoltage.Location = new System.Drawing.Point(80, 56);
            this.txtVddVoltage.Name = "txtVddVoltage";
            this.txtVddVoltage.ReadOnly = true;
            this.txtVddVoltage.Size = new System.Drawing.Size(80, 20);
            // 
            // txtVDDCurrent
            // 
            this.txtVDDCurrent.Location = new System.Drawing.Point(80, 83);
            this.txtVDDCurrent.Name = "txtVDDCurrent";
            this.txtVDDCurrent.ReadOnly = true;
            this.txtVDDCurrent.Size = new System.Drawing.Size(80, 20);
            // 
            // txtVDDPower
            // 
            this.txtVDDPower.Location = new System.Drawing.Point(80, 110);
            this.txtVDDPower.Name = "txtVDDPower";
            this.txtVDDPower.ReadOnly = true;
            this.txtVDDPower.Size = new System.Drawing.Size(80, 20);
            // 
            // txtVDDIOVoltage
            // 
            this.txtVDDIOVoltage.Location = new System.Drawing.Point(170, 56);
            this.txtVDDIOVoltage.Name = "txtVDDIOVoltage";
            this.txtVDDIOVoltage.ReadOnly = true;
            this.txtVDDIOVoltage.Size = new System.Drawing.Size(80, 20);
            // 
            // txtVDDIOCurrent
            // 
            this.txtVDDIOCurrent.Location = new System.Drawing.Point(170, 83);
            this.txtVDDIOCurrent.Name = "txtVDDIOCurrent";
            this.txtVDDIOCurrent.ReadOnly = true;
            this.txtVDDIOCurrent.Size = new System.Drawing.Size(80, 20);
            // 
            // txtVDDIOPower
            // 
            this.txtVDDIOPower.Location = new System.Drawing.Point(170, 110);
            this.txtVDDIOPower.Name = "txtVDDIOPower";
            this.txtVDDIOPower.ReadOnly = true;
            this.txtVDDIOPower.Size = new System.Drawing.Size(80, 20);
            // 
            // gradientLabel7 .. gradientLabel13, gradientLabel14, lblBandwidth, lblRange, lblOpertionMode
            // 
            this.gradientLabel7.Name = "gradientLabel7";
            this.gradientLabel8.Name = "gradientLabel8";
            this.gradientLabel9.Name = "gradientLabel9";
            this.gradientLabel10.Name = "gradientLabel10";
            this.gradientLabel11.Name = "gradientLabel11";
            this.gradientLabel12.Name = "gradientLabel12";
            this.gradientLabel13.Name = "gradientLabel13";
            this.gradientLabel14.Name = "gradientLabel14";
            this.lblBandwidth.Name = "lblBandwidth";
            this.lblRange.Name = "lblRange";
            this.lblOpertionMode.Name = "lblOpertionMode";
            // 
            // winpanSensorSettings
            // 
            this.winpanSensorSettings.Name = "winpanSensorSettings";
            // 
            // tabconInterruptView
            // 
            this.tabconInterruptView.Controls.Add(this.tabPageAdv14);
            this.tabconInterruptView.Name = "tabconInterruptView";
            // 
            // tabPageAdv14
            // 
            this.tabPageAdv14.Controls.Add(this.groupBox3);
            this.tabPageAdv14.Controls.Add(this.groupBox4);
            this.tabPageAdv14.Controls.Add(this.groupBox5);
            this.tabPageAdv14.Controls.Add(this.groupBox6);
            this.tabPageAdv14.Controls.Add(this.groupBox7);
            this.tabPageAdv14.Controls.Add(this.btnInterpretedViewRead);
            this.tabPageAdv14.Controls.Add(this.btnInterpretedViewWrite);
            this.tabPageAdv14.Controls.Add(this.btnSoftResetInterpretedView);
            this.tabPageAdv14.Name = "tabPageAdv14";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.numOffsetFiltX);
            this.groupBox3.Controls.Add(this.numOffsetFiltY);
            this.groupBox3.Controls.Add(this.numOffsetFiltZ);
            this.groupBox3.Name = "groupBox3";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.lblGeneralFIFOOperationMode);
            this.groupBox4.Controls.Add(this.cmbGeneralFIFOSettingsOperationMode);
            this.groupBox4.Controls.Add(this.lblGeneralFIFOWatermark);
            this.groupBox4.Controls.Add(this.numWatermarkGenFIFO);
            this.groupBox4.Name = "groupBox4";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.lblGeneralFIFOFifoFrameCounter);
            this.groupBox5.Controls.Add(this.numFIFIframCounter);
            this.groupBox5.Controls.Add(this.lblGeneralFIFOOverrun);
            this.groupBox5.Name = "groupBox5";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.lbl1);
            this.groupBox6.Name = "groupBox6";
            // 
            // groupBox7
            // 
            this.groupBox7.Name = "groupBox7";
            // 
            // BMy42
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1200, 800);
            this.Controls.Add(this.panCurrentplotter);
            this.Controls.Add(this.panImuFusionPlotter);
            this.Controls.Add(this.panHeadOrientationPlotter);
            this.Controls.Add(this.panInterruptsPlotter);
            this.Controls.Add(this.panMagPlotter);
            this.Controls.Add(this.panGyroPlotter);
            this.Controls.Add(this.panAccelPlotterBmi260);
            this.Controls.Add(this.panAccelPlotter);
            this.Controls.Add(this.panGeneralSettings);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "BMy42";
            this.Text = "BMy42";
            this.Load += new System.EventHandler(this.BMY42_Load);
            this.Shown += new System.EventHandler(this.BMy42_Shown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panGeneralSettings.ResumeLayout(false);
            this.panGeneralSettings.PerformLayout();
            this.tabControlGeneralSettings.ResumeLayout(false);
            this.tabPageAccelSettings.ResumeLayout(false);
            this.AccelPanel.ResumeLayout(false);
            this.tabPageMagSettings.ResumeLayout(false);
            this.MagPanel.ResumeLayout(false);
            this.tabPageGyroSettings.ResumeLayout(false);
            this.GyroPanel.ResumeLayout(false);
            this.tlbGyroSettings.ResumeLayout(false);
            this.SensorSettingsPanel.ResumeLayout(false);
            this.tlbSensorSettings.ResumeLayout(false);
            this.panConfigurationSelection.ResumeLayout(false);
            this.panAccelPlotter.ResumeLayout(false);
            this.panAccelPlotterBmi260.ResumeLayout(false);
            this.panGyroPlotter.ResumeLayout(false);
            this.panMagPlotter.ResumeLayout(false);
            this.panInterruptsPlotter.ResumeLayout(false);
            this.panHeadOrientationPlotter.ResumeLayout(false);
            this.panImuFusionPlotter.ResumeLayout(false);
            this.panCurrentplotter.ResumeLayout(false);
            this.PowerMeasurementPanel.ResumeLayout(false);
            this.PowerMeasurementPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
