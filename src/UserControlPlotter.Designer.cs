namespace BMy42
{
    partial class UserControlPlotter
    {
        public Iocomp.Classes.PlotChannelTrace plotChannelTrace1;
        public Iocomp.Classes.PlotChannelTrace plotChannelTrace2;
        public Iocomp.Classes.PlotChannelTrace plotChannelTrace3;
        public Iocomp.Classes.PlotChannelTrace plotChannelTrace4;
        public Iocomp.Classes.PlotChannelTrace plotChannelTrace5;
        public Iocomp.Classes.PlotChannelTrace plotChannelTrace6;
        public Iocomp.Classes.PlotChannelTrace plotChannelTrace7;
        public Iocomp.Classes.PlotChannelTrace plotChannelTrace8;
        public Iocomp.Classes.PlotChannelTrace plotChannelTrace9;
        public Iocomp.Classes.PlotChannelTrace plotChannelTrace10;
        public Iocomp.Classes.PlotChannelTrace plotChannelTrace11;
        public Iocomp.Classes.PlotChannelTrace plotChannelTrace12;
        public Iocomp.Classes.PlotChannelTrace plotChannelTrace13;
        public Iocomp.Classes.PlotChannelTrace plotChannelImuW;

        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ColorDialog ColorSelector;
        public Iocomp.Instrumentation.Plotting.Plot plot1;
        public Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar xpToolBar1;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelPlay;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelAxesScroll;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelAxesZoom;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelZoomIn;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelZoomOut;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelZoombox;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelDataCursor;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelSave;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelPrintPreview;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelPrint;
        public Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem AccelAxis;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelXitem;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelYitem;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelZitem;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem ImuWitem;
        public Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem Units;
        public Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem Interrupt;
        public Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem Color;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelReset;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem LSBUnits;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem Gunit;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem MsUnits;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem Interrupts1;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem Interrupts2;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem InterruptAµC;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem InterruptBµC;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem InterruptCµC;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem InterruptDµC;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem InterruptEµC;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem InterruptFµC;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem InterruptGµC;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem InterruptHµC;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelXaxisColor;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelYaxisColor;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelZaxisColor;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem ImuWaxisColor;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelInt1Color;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelInt2Color;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelµCIntAColor;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelµCIntBColor;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelµCIntCColor;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelµCIntDColor;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelµCIntEColor;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelµCIntFColor;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelµCIntGColor;
        public Syncfusion.Windows.Forms.Tools.XPMenus.BarItem AccelµCIntHColor;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlPlotter));
            this.plotChannelTrace1 = new Iocomp.Classes.PlotChannelTrace();
            this.plotChannelTrace2 = new Iocomp.Classes.PlotChannelTrace();
            this.plotChannelTrace3 = new Iocomp.Classes.PlotChannelTrace();
            this.plotChannelTrace4 = new Iocomp.Classes.PlotChannelTrace();
            this.plotChannelTrace5 = new Iocomp.Classes.PlotChannelTrace();
            this.plotChannelTrace6 = new Iocomp.Classes.PlotChannelTrace();
            this.plotChannelTrace7 = new Iocomp.Classes.PlotChannelTrace();
            this.plotChannelTrace8 = new Iocomp.Classes.PlotChannelTrace();
            this.plotChannelTrace9 = new Iocomp.Classes.PlotChannelTrace();
            this.plotChannelTrace10 = new Iocomp.Classes.PlotChannelTrace();
            this.plotChannelTrace11 = new Iocomp.Classes.PlotChannelTrace();
            this.plotChannelTrace12 = new Iocomp.Classes.PlotChannelTrace();
            this.plotChannelTrace13 = new Iocomp.Classes.PlotChannelTrace();
            Iocomp.Classes.PlotDataCursorXY plotDataCursor1 = new Iocomp.Classes.PlotDataCursorXY();
            this.plotChannelImuW = new Iocomp.Classes.PlotChannelTrace();
            Iocomp.Classes.PlotDataView plotDataView1 = new Iocomp.Classes.PlotDataView();
            Iocomp.Classes.PlotLabelBasic plotLabelBasic1 = new Iocomp.Classes.PlotLabelBasic();
            Iocomp.Classes.PlotLegendBasic plotLegendBasic1 = new Iocomp.Classes.PlotLegendBasic();
            Iocomp.Classes.PlotXAxis plotXAxis1 = new Iocomp.Classes.PlotXAxis();
            Iocomp.Classes.PlotYAxis plotYAxisInt1 = new Iocomp.Classes.PlotYAxis();
            Iocomp.Classes.PlotYAxis plotYAxisInt2 = new Iocomp.Classes.PlotYAxis();
            Iocomp.Classes.PlotYAxis plotYAxisIntA = new Iocomp.Classes.PlotYAxis();
            Iocomp.Classes.PlotYAxis plotYAxisIntB = new Iocomp.Classes.PlotYAxis();
            Iocomp.Classes.PlotYAxis plotYAxisIntC = new Iocomp.Classes.PlotYAxis();
            Iocomp.Classes.PlotYAxis plotYAxisIntD = new Iocomp.Classes.PlotYAxis();
            Iocomp.Classes.PlotYAxis plotYAxisIntE = new Iocomp.Classes.PlotYAxis();
            Iocomp.Classes.PlotYAxis plotYAxisIntF = new Iocomp.Classes.PlotYAxis();
            Iocomp.Classes.PlotYAxis plotYAxisIntG = new Iocomp.Classes.PlotYAxis();
            Iocomp.Classes.PlotYAxis plotYAxisIntH = new Iocomp.Classes.PlotYAxis();
            Iocomp.Classes.PlotYAxis plotYAxisAccel = new Iocomp.Classes.PlotYAxis();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.ColorSelector = new System.Windows.Forms.ColorDialog();
            this.plot1 = new Iocomp.Instrumentation.Plotting.Plot();
            this.xpToolBar1 = new Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar();
            this.AccelPlay = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.AccelAxesScroll = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.AccelAxesZoom = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.AccelZoomIn = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.AccelZoomOut = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.AccelZoombox = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.AccelDataCursor = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.AccelSave = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.AccelPrintPreview = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.AccelPrint = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.AccelAxis = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.AccelXitem = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.AccelYitem = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.AccelZitem = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.ImuWitem = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.Units = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.LSBUnits = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.Gunit = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.MsUnits = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.Interrupt = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.Interrupts1 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.Interrupts2 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.InterruptAµC = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.InterruptBµC = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.InterruptCµC = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.InterruptDµC = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.InterruptEµC = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.InterruptFµC = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.InterruptGµC = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.InterruptHµC = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.Color = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.AccelXaxisColor = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.AccelYaxisColor = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.AccelZaxisColor = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.ImuWaxisColor = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.AccelInt1Color = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.AccelInt2Color = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.AccelµCIntAColor = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.AccelµCIntBColor = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.AccelµCIntCColor = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.AccelµCIntDColor = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.AccelµCIntEColor = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.AccelµCIntFColor = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.AccelµCIntGColor = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.AccelµCIntHColor = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.AccelReset = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "play_01.png");
            this.imageList1.Images.SetKeyName(1, "pause_01.png");

            // 
            // plot1
            // 
            this.plot1.LoadingBegin();
            this.plot1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(59)))), ((int)(((byte)(106)))));
            this.plot1.Background.Style = Iocomp.Types.PlotBrushStyle.Solid;
            this.plot1.Border.Margin = 10;
            this.plot1.Border.Style = Iocomp.Types.BorderStyleControl.Embossed;
            this.plotChannelTrace1.CanFocus = false;
            this.plotChannelTrace1.Color = System.Drawing.Color.Red;
            this.plotChannelTrace1.ContextMenuEnabled = false;
            this.plotChannelTrace1.Name = "Channel 1";
            this.plotChannelTrace1.TitleText = "Channel 1";
            this.plotChannelTrace1.UserCanEdit = false;
            this.plotChannelTrace1.VisibleInLegend = false;
            this.plotChannelTrace1.YAxisName = "Y-Axis 7";
            this.plotChannelTrace2.Color = System.Drawing.Color.LawnGreen;
            this.plotChannelTrace2.Name = "Channel 2";
            this.plotChannelTrace2.TitleText = "Channel 2";
            this.plotChannelTrace2.YAxisName = "Y-Axis 7";
            this.plotChannelTrace3.Color = System.Drawing.Color.DarkOrchid;
            this.plotChannelTrace3.Name = "Channel 3";
            this.plotChannelTrace3.TitleText = "Channel 3";
            this.plotChannelTrace3.YAxisName = "Y-Axis 7";
            this.plotChannelImuW.CanFocus = false;
            this.plotChannelImuW.Color = System.Drawing.Color.DarkOrange;
            this.plotChannelImuW.ContextMenuEnabled = false;
            this.plotChannelImuW.Name = "Channel W";
            this.plotChannelImuW.TitleText = "Channel W";
            this.plotChannelImuW.UserCanEdit = false;
            this.plotChannelImuW.VisibleInLegend = false;
            this.plotChannelImuW.YAxisName = "Y-Axis 7";
            this.plotChannelTrace4.CanFocus = false;
            this.plotChannelTrace4.Color = System.Drawing.Color.DeepSkyBlue;
            this.plotChannelTrace4.ContextMenuEnabled = false;
            this.plotChannelTrace4.Name = "Channel 4";
            this.plotChannelTrace4.TitleText = "Channel 4";
            this.plotChannelTrace4.UserCanEdit = false;
            this.plotChannelTrace4.VisibleInLegend = false;
            this.plotChannelTrace4.YAxisName = "Y-Axis intD";
            this.plotChannelTrace5.CanFocus = false;
            this.plotChannelTrace5.Color = System.Drawing.Color.DeepSkyBlue;
            this.plotChannelTrace5.ContextMenuEnabled = false;
            this.plotChannelTrace5.Name = "Channel 5";
            this.plotChannelTrace5.TitleText = "Channel 5";
            this.plotChannelTrace5.UserCanEdit = false;
            this.plotChannelTrace5.VisibleInLegend = false;
            this.plotChannelTrace5.YAxisName = "Y-Axis intC";
            this.plotChannelTrace6.CanFocus = false;
            this.plotChannelTrace6.Color = System.Drawing.Color.DeepSkyBlue;
            this.plotChannelTrace6.ContextMenuEnabled = false;
            this.plotChannelTrace6.Name = "Channel 6";
            this.plotChannelTrace6.TitleText = "Channel 6";
            this.plotChannelTrace6.UserCanEdit = false;
            this.plotChannelTrace6.VisibleInLegend = false;
            this.plotChannelTrace6.YAxisName = "Y-Axis intB";
            this.plotChannelTrace7.CanFocus = false;
            this.plotChannelTrace7.Color = System.Drawing.Color.DeepSkyBlue;
            this.plotChannelTrace7.ContextMenuEnabled = false;
            this.plotChannelTrace7.Name = "Channel 7";
            this.plotChannelTrace7.TitleText = "Channel 7";
            this.plotChannelTrace7.UserCanEdit = false;
            this.plotChannelTrace7.VisibleInLegend = false;
            this.plotChannelTrace7.YAxisName = "Y-Axis intA";
            this.plotChannelTrace8.CanFocus = false;
            this.plotChannelTrace8.Color = System.Drawing.Color.DeepSkyBlue;
            this.plotChannelTrace8.ContextMenuEnabled = false;
            this.plotChannelTrace8.Name = "Channel 8";
            this.plotChannelTrace8.TitleText = "Channel 8";
            this.plotChannelTrace8.UserCanEdit = false;
            this.plotChannelTrace8.VisibleInLegend = false;
            this.plotChannelTrace8.YAxisName = "Y-Axis intE";
            this.plotChannelTrace9.CanFocus = false;
            this.plotChannelTrace9.Color = System.Drawing.Color.DeepSkyBlue;
            this.plotChannelTrace9.ContextMenuEnabled = false;
            this.plotChannelTrace9.Name = "Channel 9";
            this.plotChannelTrace9.TitleText = "Channel 9";
            this.plotChannelTrace9.UserCanEdit = false;
            this.plotChannelTrace9.VisibleInLegend = false;
            this.plotChannelTrace9.YAxisName = "Y-Axis intF";
            this.plotChannelTrace10.CanFocus = false;
            this.plotChannelTrace10.Color = System.Drawing.Color.DeepSkyBlue;
            this.plotChannelTrace10.ContextMenuEnabled = false;
            this.plotChannelTrace10.Name = "Channel 10";
            this.plotChannelTrace10.TitleText = "Channel 10";
            this.plotChannelTrace10.UserCanEdit = false;
            this.plotChannelTrace10.VisibleInLegend = false;
            this.plotChannelTrace10.YAxisName = "Y-Axis intG";
            this.plotChannelTrace11.CanFocus = false;
            this.plotChannelTrace11.Color = System.Drawing.Color.DeepSkyBlue;
            this.plotChannelTrace11.ContextMenuEnabled = false;
            this.plotChannelTrace11.Name = "Channel 11";
            this.plotChannelTrace11.TitleText = "Channel 11";
            this.plotChannelTrace11.UserCanEdit = false;
            this.plotChannelTrace11.VisibleInLegend = false;
            this.plotChannelTrace11.YAxisName = "Y-Axis intH";
            this.plotChannelTrace12.CanFocus = false;
            this.plotChannelTrace12.Color = System.Drawing.Color.DeepSkyBlue;
            this.plotChannelTrace12.ContextMenuEnabled = false;
            this.plotChannelTrace12.Name = "Channel 12";
            this.plotChannelTrace12.TitleText = "Channel 12";
            this.plotChannelTrace12.UserCanEdit = false;
            this.plotChannelTrace12.VisibleInLegend = false;
            this.plotChannelTrace12.YAxisName = "Y-Axis int2";
            this.plotChannelTrace13.CanFocus = false;
            this.plotChannelTrace13.Color = System.Drawing.Color.DeepSkyBlue;
            this.plotChannelTrace13.ContextMenuEnabled = false;
            this.plotChannelTrace13.Name = "Channel 13";
            this.plotChannelTrace13.TitleText = "Channel 13";
            this.plotChannelTrace13.UserCanEdit = false;
            this.plotChannelTrace13.VisibleInLegend = false;
            this.plotChannelTrace13.YAxisName = "Y-Axis int1";
            this.plot1.Channels.Add(this.plotChannelTrace1);
            this.plot1.Channels.Add(this.plotChannelTrace2);
            this.plot1.Channels.Add(this.plotChannelTrace3);
            this.plot1.Channels.Add(this.plotChannelTrace4);
            this.plot1.Channels.Add(this.plotChannelTrace5);
            this.plot1.Channels.Add(this.plotChannelTrace6);
            this.plot1.Channels.Add(this.plotChannelTrace7);
            this.plot1.Channels.Add(this.plotChannelTrace8);
            this.plot1.Channels.Add(this.plotChannelTrace9);
            this.plot1.Channels.Add(this.plotChannelTrace10);
            this.plot1.Channels.Add(this.plotChannelTrace11);
            this.plot1.Channels.Add(this.plotChannelTrace12);
            this.plot1.Channels.Add(this.plotChannelTrace13);
            plotDataCursor1.CanFocus = false;
            plotDataCursor1.ContextMenuEnabled = false;
            plotDataCursor1.Hint.Fill.Pen.Color = System.Drawing.SystemColors.InfoText;
            plotDataCursor1.Hint.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            plotDataCursor1.Name = "Data-Cursor 1";
            plotDataCursor1.TitleText = "Data-Cursor 1";
            plotDataCursor1.UserCanEdit = false;
            plotDataCursor1.YAxisName = "Y-Axis 7";
            this.plot1.DataCursors.Add(plotDataCursor1);
            plotDataView1.ContextMenuEnabled = false;
            plotDataView1.Name = "Data-View 1";
            plotDataView1.TitleText = "Data-View 1";
            plotDataView1.UserCanEdit = false;
            this.plot1.DataViews.Add(plotDataView1);
            this.plot1.DefaultGridLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(95)))), ((int)(((byte)(139)))));
            this.plot1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plot1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            plotLabelBasic1.DockOrder = 0;
            plotLabelBasic1.Name = "Label 1";
            plotLabelBasic1.Text = "";
            this.plot1.Labels.Add(plotLabelBasic1);
            plotLegendBasic1.DockOrder = 0;
            plotLegendBasic1.Enabled = false;
            plotLegendBasic1.MarginOuter = 1.5D;
            plotLegendBasic1.Name = "Legend 1";
            plotLegendBasic1.TitleText = "Legend 1";
            plotLegendBasic1.Visible = false;
            this.plot1.Legends.Add(plotLegendBasic1);
            this.plot1.Location = new System.Drawing.Point(0, 0);
            this.plot1.Name = "plot1";
            this.plot1.Size = new System.Drawing.Size(783, 421);
            this.plot1.TabIndex = 7;
            plotXAxis1.CanFocus = false;
            plotXAxis1.ContextMenuEnabled = false;
            plotXAxis1.ControlKeyToggleEnabled = false;
            plotXAxis1.DockOrder = 0;
            plotXAxis1.Name = "X-Axis 1";
            plotXAxis1.ScaleDisplay.GeneratorAuto.DesiredIncrement = 1D;
            plotXAxis1.ScaleDisplay.GeneratorAuto.MinTextSpacing = 0D;
            plotXAxis1.ScaleDisplay.Margin = 2;
            plotXAxis1.ScaleDisplay.TextFormatting.Precision = 0;
            plotXAxis1.ScaleDisplay.TickMajor.Length = 3;
            plotXAxis1.ScaleDisplay.TickMajor.TextMargin = 1;
            plotXAxis1.ScaleRange.LimitMinLowerEnabled = true;
            plotXAxis1.ScaleRange.LimitSpanLowerEnabled = true;
            plotXAxis1.Title.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            plotXAxis1.Title.MarginSpacing = -0.6D;
            plotXAxis1.Title.Text = "Samples";
            plotXAxis1.Title.TextLayout.AlignmentHorizontal.Margin = 0D;
            plotXAxis1.Title.TextLayout.AlignmentVertical.Margin = 0.1D;
            plotXAxis1.Title.TextLayout.LineLimit = true;
            plotXAxis1.Title.TextLayout.MeasureTrailingSpaces = true;
            plotXAxis1.Title.TextLayout.NoClip = true;
            plotXAxis1.Title.TextLayout.NoWrap = true;
            plotXAxis1.Title.TextLayout.Trimming = System.Drawing.StringTrimming.Word;
            plotXAxis1.Title.Visible = true;
            plotXAxis1.UserCanEdit = false;
            this.plot1.XAxes.Add(plotXAxis1);
            plotYAxisInt1.CanFocus = false;
            plotYAxisInt1.ContextMenuEnabled = false;
            plotYAxisInt1.ControlKeyToggleEnabled = false;
            plotYAxisInt1.DockOrder = 0;
            plotYAxisInt1.DockPercentStart = 0.55D;
            plotYAxisInt1.DockPercentStop = 0.6D;
            plotYAxisInt1.DockStackingEndsMargin = 0D;
            plotYAxisInt1.Enabled = false;
            plotYAxisInt1.Name = "Y-Axis int1";
            plotYAxisInt1.ScaleDisplay.GeneratorFixed.MajorCount = 2;
            plotYAxisInt1.ScaleDisplay.GeneratorFixed.MinorCount = 0;
            plotYAxisInt1.ScaleDisplay.GeneratorStyle = Iocomp.Types.ScaleGeneratorStyle.Fixed;
            plotYAxisInt1.ScaleDisplay.LineInnerVisible = false;
            plotYAxisInt1.ScaleDisplay.Margin = 0;
            plotYAxisInt1.ScaleDisplay.TextFormatting.Precision = 0;
            plotYAxisInt1.ScaleDisplay.TextWidthMinValue = 1D;
            plotYAxisInt1.ScaleDisplay.TickMajor.Length = 7;
            plotYAxisInt1.ScaleRange.LimitMaxUpperEnabled = true;
            plotYAxisInt1.ScaleRange.LimitMaxUpperValue = 1D;
            plotYAxisInt1.ScaleRange.LimitMinLowerEnabled = true;
            plotYAxisInt1.ScaleRange.LimitSpanLowerEnabled = true;
            plotYAxisInt1.ScaleRange.LimitSpanUpperEnabled = true;
            plotYAxisInt1.ScaleRange.LimitSpanUpperValue = 1D;
            plotYAxisInt1.ScaleRange.Span = 1D;
            plotYAxisInt1.Title.MarginSpacing = 0D;
            plotYAxisInt1.Title.Text = "Int 1";
            plotYAxisInt1.Title.TextLayout.LineLimit = true;
            plotYAxisInt1.Title.TextLayout.MeasureTrailingSpaces = true;
            plotYAxisInt1.Title.TextLayout.NoClip = true;
            plotYAxisInt1.Title.TextLayout.NoWrap = true;
            plotYAxisInt1.Title.TextRotation = Iocomp.Types.PlotAutoRotation.Rotate90CW;
            plotYAxisInt1.Title.Visible = true;
            plotYAxisInt1.UserCanEdit = false;
            plotYAxisInt2.CanFocus = false;
            plotYAxisInt2.ContextMenuEnabled = false;
            plotYAxisInt2.ControlKeyToggleEnabled = false;
            plotYAxisInt2.DockOrder = 0;
            plotYAxisInt2.DockPercentStart = 0.5D;
            plotYAxisInt2.DockPercentStop = 0.55D;
            plotYAxisInt2.DockStackingEndsMargin = 0D;
            plotYAxisInt2.Enabled = false;
            plotYAxisInt2.Name = "Y-Axis int2";
            plotYAxisInt2.ScaleDisplay.GeneratorFixed.MajorCount = 2;
            plotYAxisInt2.ScaleDisplay.GeneratorFixed.MinorCount = 0;
            plotYAxisInt2.ScaleDisplay.GeneratorStyle = Iocomp.Types.ScaleGeneratorStyle.Fixed;
            plotYAxisInt2.ScaleDisplay.LineInnerVisible = false;
            plotYAxisInt2.ScaleDisplay.Margin = 0;
            plotYAxisInt2.ScaleDisplay.TextFormatting.Precision = 0;
            plotYAxisInt2.ScaleDisplay.TextWidthMinValue = 1D;
            plotYAxisInt2.ScaleDisplay.TickMajor.Length = 7;
            plotYAxisInt2.ScaleRange.LimitMaxUpperEnabled = true;
            plotYAxisInt2.ScaleRange.LimitMaxUpperValue = 1D;
            plotYAxisInt2.ScaleRange.LimitMinLowerEnabled = true;
            plotYAxisInt2.ScaleRange.LimitSpanLowerEnabled = true;
            plotYAxisInt2.ScaleRange.LimitSpanUpperEnabled = true;
            plotYAxisInt2.ScaleRange.LimitSpanUpperValue = 1D;
            plotYAxisInt2.ScaleRange.Span = 1D;
            plotYAxisInt2.Title.MarginSpacing = 0D;
            plotYAxisInt2.Title.Text = "Int 2";
            plotYAxisInt2.Title.TextLayout.LineLimit = true;
            plotYAxisInt2.Title.TextLayout.MeasureTrailingSpaces = true;
            plotYAxisInt2.Title.TextLayout.NoClip = true;
            plotYAxisInt2.Title.TextLayout.NoWrap = true;
            plotYAxisInt2.Title.TextRotation = Iocomp.Types.PlotAutoRotation.Rotate90CW;
            plotYAxisInt2.Title.Visible = true;
            plotYAxisInt2.UserCanEdit = false;
            plotYAxisIntA.CanFocus = false;
            plotYAxisIntA.ContextMenuEnabled = false;
            plotYAxisIntA.ControlKeyToggleEnabled = false;
            plotYAxisIntA.DockOrder = 0;
            plotYAxisIntA.DockPercentStart = 0.44D;
            plotYAxisIntA.DockPercentStop = 0.49D;
            plotYAxisIntA.DockStackingEndsMargin = 0D;
            plotYAxisIntA.Enabled = false;
            plotYAxisIntA.Name = "Y-Axis intA";
            plotYAxisIntA.ScaleDisplay.GeneratorFixed.MajorCount = 2;
            plotYAxisIntA.ScaleDisplay.GeneratorFixed.MinorCount = 0;
            plotYAxisIntA.ScaleDisplay.GeneratorStyle = Iocomp.Types.ScaleGeneratorStyle.Fixed;
            plotYAxisIntA.ScaleDisplay.LineInnerVisible = false;
            plotYAxisIntA.ScaleDisplay.Margin = 0;
            plotYAxisIntA.ScaleDisplay.TextFormatting.Precision = 0;
            plotYAxisIntA.ScaleDisplay.TextWidthMinValue = 1D;
            plotYAxisIntA.ScaleDisplay.TickMajor.Length = 7;
            plotYAxisIntA.ScaleRange.LimitMaxUpperEnabled = true;
            plotYAxisIntA.ScaleRange.LimitMaxUpperValue = 1D;
            plotYAxisIntA.ScaleRange.LimitMinLowerEnabled = true;
            plotYAxisIntA.ScaleRange.LimitSpanLowerEnabled = true;
            plotYAxisIntA.ScaleRange.LimitSpanUpperEnabled = true;
            plotYAxisIntA.ScaleRange.LimitSpanUpperValue = 1D;
            plotYAxisIntA.ScaleRange.Span = 1D;
            plotYAxisIntA.Title.MarginSpacing = 0D;
            plotYAxisIntA.Title.Text = "Bit 0";
            plotYAxisIntA.Title.TextLayout.LineLimit = true;
            plotYAxisIntA.Title.TextLayout.MeasureTrailingSpaces = true;
            plotYAxisIntA.Title.TextLayout.NoClip = true;
            plotYAxisIntA.Title.TextLayout.NoWrap = true;
            plotYAxisIntA.Title.TextRotation = Iocomp.Types.PlotAutoRotation.Rotate90CCW;
            plotYAxisIntA.Title.Visible = true;
            plotYAxisIntA.UserCanEdit = false;
            plotYAxisIntB.CanFocus = false;
            plotYAxisIntB.ContextMenuEnabled = false;
            plotYAxisIntB.ControlKeyToggleEnabled = false;
            plotYAxisIntB.DockOrder = 0;
            plotYAxisIntB.DockPercentStart = 0.38D;
            plotYAxisIntB.DockPercentStop = 0.43D;
            plotYAxisIntB.DockStackingEndsMargin = 0D;
            plotYAxisIntB.Enabled = false;
            plotYAxisIntB.Name = "Y-Axis intB";
            plotYAxisIntB.ScaleDisplay.GeneratorFixed.MajorCount = 2;
            plotYAxisIntB.ScaleDisplay.GeneratorFixed.MinorCount = 0;
            plotYAxisIntB.ScaleDisplay.GeneratorStyle = Iocomp.Types.ScaleGeneratorStyle.Fixed;
            plotYAxisIntB.ScaleDisplay.LineInnerVisible = false;
            plotYAxisIntB.ScaleDisplay.Margin = 0;
            plotYAxisIntB.ScaleDisplay.TextFormatting.Precision = 0;
            plotYAxisIntB.ScaleDisplay.TextWidthMinValue = 1D;
            plotYAxisIntB.ScaleDisplay.TickMajor.Length = 7;
            plotYAxisIntB.ScaleRange.LimitMaxUpperEnabled = true;
            plotYAxisIntB.ScaleRange.LimitMaxUpperValue = 1D;
            plotYAxisIntB.ScaleRange.LimitMinLowerEnabled = true;
            plotYAxisIntB.ScaleRange.LimitSpanLowerEnabled = true;
            plotYAxisIntB.ScaleRange.LimitSpanUpperEnabled = true;
            plotYAxisIntB.ScaleRange.LimitSpanUpperValue = 1D;
            plotYAxisIntB.ScaleRange.Span = 1D;
            plotYAxisIntB.Title.MarginSpacing = 0D;
            plotYAxisIntB.Title.Text = "Bit 1";
            plotYAxisIntB.Title.TextLayout.LineLimit = true;
            plotYAxisIntB.Title.TextLayout.MeasureTrailingSpaces = true;
            plotYAxisIntB.Title.TextLayout.NoClip = true;
            plotYAxisIntB.Title.TextLayout.NoWrap = true;
            plotYAxisIntB.Title.TextRotation = Iocomp.Types.PlotAutoRotation.Rotate90CCW;
            plotYAxisIntB.Title.Visible = true;
            plotYAxisIntB.UserCanEdit = false;
            plotYAxisIntC.CanFocus = false;
            plotYAxisIntC.ContextMenuEnabled = false;
            plotYAxisIntC.ControlKeyToggleEnabled = false;
            plotYAxisIntC.DockOrder = 0;
            plotYAxisIntC.DockPercentStart = 0.32D;
            plotYAxisIntC.DockPercentStop = 0.37D;
            plotYAxisIntC.DockStackingEndsMargin = 0D;
            plotYAxisIntC.Enabled = false;
            plotYAxisIntC.Name = "Y-Axis intC";
            plotYAxisIntC.ScaleDisplay.GeneratorFixed.MajorCount = 2;
            plotYAxisIntC.ScaleDisplay.GeneratorFixed.MinorCount = 0;
            plotYAxisIntC.ScaleDisplay.GeneratorStyle = Iocomp.Types.ScaleGeneratorStyle.Fixed;
            plotYAxisIntC.ScaleDisplay.LineInnerVisible = false;
            plotYAxisIntC.ScaleDisplay.Margin = 0;
            plotYAxisIntC.ScaleDisplay.TextFormatting.Precision = 0;
            plotYAxisIntC.ScaleDisplay.TextWidthMinValue = 1D;
            plotYAxisIntC.ScaleDisplay.TickMajor.Length = 7;
            plotYAxisIntC.ScaleRange.LimitMaxUpperEnabled = true;
            plotYAxisIntC.ScaleRange.LimitMaxUpperValue = 1D;
            plotYAxisIntC.ScaleRange.LimitMinLowerEnabled = true;
            plotYAxisIntC.ScaleRange.LimitSpanLowerEnabled = true;
            plotYAxisIntC.ScaleRange.LimitSpanUpperEnabled = true;
            plotYAxisIntC.ScaleRange.LimitSpanUpperValue = 1D;
            plotYAxisIntC.ScaleRange.Span = 1D;
            plotYAxisIntC.Title.MarginSpacing = 0D;
            plotYAxisIntC.Title.Text = "Bit 2";
            plotYAxisIntC.Title.TextLayout.LineLimit = true;
            plotYAxisIntC.Title.TextLayout.MeasureTrailingSpaces = true;
            plotYAxisIntC.Title.TextLayout.NoClip = true;
            plotYAxisIntC.Title.TextLayout.NoWrap = true;
            plotYAxisIntC.Title.TextRotation = Iocomp.Types.PlotAutoRotation.Rotate90CCW;
            plotYAxisIntC.Title.Visible = true;
            plotYAxisIntC.UserCanEdit = false;
            plotYAxisIntD.CanFocus = false;
            plotYAxisIntD.ContextMenuEnabled = false;
            plotYAxisIntD.ControlKeyToggleEnabled = false;
            plotYAxisIntD.DockOrder = 0;
            plotYAxisIntD.DockPercentStart = 0.26D;
            plotYAxisIntD.DockPercentStop = 0.31D;
            plotYAxisIntD.DockStackingEndsMargin = 0D;
            plotYAxisIntD.Enabled = false;
            plotYAxisIntD.Name = "Y-Axis intD";
            plotYAxisIntD.ScaleDisplay.GeneratorAuto.FixedMinMaxMajors = true;
            plotYAxisIntD.ScaleDisplay.GeneratorAuto.MinorCount = 0;
            plotYAxisIntD.ScaleDisplay.GeneratorFixed.MajorCount = 2;
            plotYAxisIntD.ScaleDisplay.GeneratorFixed.MinorCount = 0;
            plotYAxisIntD.ScaleDisplay.GeneratorStyle = Iocomp.Types.ScaleGeneratorStyle.Fixed;
            plotYAxisIntD.ScaleDisplay.LineInnerVisible = false;
            plotYAxisIntD.ScaleDisplay.Margin = 0;
            plotYAxisIntD.ScaleDisplay.StartRefEnabled = true;
            plotYAxisIntD.ScaleDisplay.TextFormatting.Precision = 0;
            plotYAxisIntD.ScaleDisplay.TextWidthMinValue = 1D;
            plotYAxisIntD.ScaleDisplay.TickMajor.Length = 7;
            plotYAxisIntD.ScaleRange.LimitMaxUpperEnabled = true;
            plotYAxisIntD.ScaleRange.LimitMaxUpperValue = 1D;
            plotYAxisIntD.ScaleRange.LimitMinLowerEnabled = true;
            plotYAxisIntD.ScaleRange.LimitSpanLowerEnabled = true;
            plotYAxisIntD.ScaleRange.LimitSpanUpperEnabled = true;
            plotYAxisIntD.ScaleRange.LimitSpanUpperValue = 1D;
            plotYAxisIntD.ScaleRange.Span = 1D;
            plotYAxisIntD.Title.MarginSpacing = 0D;
            plotYAxisIntD.Title.Text = "Bit 3";
            plotYAxisIntD.Title.TextLayout.AlignmentHorizontal.Margin = 0D;
            plotYAxisIntD.Title.TextLayout.AlignmentVertical.Margin = 0D;
            plotYAxisIntD.Title.TextLayout.LineLimit = true;
            plotYAxisIntD.Title.TextLayout.MeasureTrailingSpaces = true;
            plotYAxisIntD.Title.TextLayout.NoClip = true;
            plotYAxisIntD.Title.TextLayout.NoWrap = true;
            plotYAxisIntD.Title.TextLayout.Trimming = System.Drawing.StringTrimming.Word;
            plotYAxisIntD.Title.TextRotation = Iocomp.Types.PlotAutoRotation.Rotate90CCW;
            plotYAxisIntD.Title.Visible = true;
            plotYAxisIntD.UserCanEdit = false;
            plotYAxisIntE.CanFocus = false;
            plotYAxisIntE.ContextMenuEnabled = false;
            plotYAxisIntE.ControlKeyToggleEnabled = false;
            plotYAxisIntE.DockOrder = 0;
            plotYAxisIntE.DockPercentStart = 0.2D;
            plotYAxisIntE.DockPercentStop = 0.25D;
            plotYAxisIntE.DockStackingEndsMargin = 0D;
            plotYAxisIntE.Enabled = false;
            plotYAxisIntE.Name = "Y-Axis intE";
            plotYAxisIntE.ScaleDisplay.GeneratorFixed.MajorCount = 2;
            plotYAxisIntE.ScaleDisplay.GeneratorFixed.MinorCount = 0;
            plotYAxisIntE.ScaleDisplay.GeneratorStyle = Iocomp.Types.ScaleGeneratorStyle.Fixed;
            plotYAxisIntE.ScaleDisplay.LineInnerVisible = false;
            plotYAxisIntE.ScaleDisplay.Margin = 0;
            plotYAxisIntE.ScaleDisplay.TextFormatting.Precision = 0;
            plotYAxisIntE.ScaleDisplay.TextWidthMinValue = 1D;
            plotYAxisIntE.ScaleDisplay.TickMajor.Length = 7;
            plotYAxisIntE.ScaleRange.LimitMaxUpperEnabled = true;
            plotYAxisIntE.ScaleRange.LimitMaxUpperValue = 1D;
            plotYAxisIntE.ScaleRange.LimitMinLowerEnabled = true;
            plotYAxisIntE.ScaleRange.LimitSpanLowerEnabled = true;
            plotYAxisIntE.ScaleRange.LimitSpanUpperEnabled = true;
            plotYAxisIntE.ScaleRange.LimitSpanUpperValue = 1D;
            plotYAxisIntE.ScaleRange.Span = 1D;
            plotYAxisIntE.Title.MarginSpacing = 0D;
            plotYAxisIntE.Title.Text = "Bit 4";
            plotYAxisIntE.Title.TextLayout.LineLimit = true;
            plotYAxisIntE.Title.TextLayout.MeasureTrailingSpaces = true;
            plotYAxisIntE.Title.TextLayout.NoClip = true;
            plotYAxisIntE.Title.TextLayout.NoWrap = true;
            plotYAxisIntE.Title.TextRotation = Iocomp.Types.PlotAutoRotation.Rotate90CCW;
            plotYAxisIntE.Title.Visible = true;
            plotYAxisIntE.UserCanEdit = false;
            plotYAxisIntF.CanFocus = false;
            plotYAxisIntF.ContextMenuEnabled = false;
            plotYAxisIntF.ControlKeyToggleEnabled = false;
            plotYAxisIntF.DockOrder = 0;
            plotYAxisIntF.DockPercentStart = 0.14D;
            plotYAxisIntF.DockPercentStop = 0.19D;
            plotYAxisIntF.DockStackingEndsMargin = 0D;
            plotYAxisIntF.Enabled = false;
            plotYAxisIntF.Name = "Y-Axis intF";
            plotYAxisIntF.ScaleDisplay.GeneratorFixed.MajorCount = 2;
            plotYAxisIntF.ScaleDisplay.GeneratorFixed.MinorCount = 0;
            plotYAxisIntF.ScaleDisplay.GeneratorStyle = Iocomp.Types.ScaleGeneratorStyle.Fixed;
            plotYAxisIntF.ScaleDisplay.LineInnerVisible = false;
            plotYAxisIntF.ScaleDisplay.Margin = 0;
            plotYAxisIntF.ScaleDisplay.TextFormatting.Precision = 0;
            plotYAxisIntF.ScaleDisplay.TextWidthMinValue = 1D;
            plotYAxisIntF.ScaleDisplay.TickMajor.Length = 7;
            plotYAxisIntF.ScaleRange.LimitMaxUpperEnabled = true;
            plotYAxisIntF.ScaleRange.LimitMaxUpperValue = 1D;
            plotYAxisIntF.ScaleRange.LimitMinLowerEnabled = true;
            plotYAxisIntF.ScaleRange.LimitSpanLowerEnabled = true;
            plotYAxisIntF.ScaleRange.LimitSpanUpperEnabled = true;
            plotYAxisIntF.ScaleRange.LimitSpanUpperValue = 1D;
            plotYAxisIntF.ScaleRange.Span = 1D;
            plotYAxisIntF.Title.MarginSpacing = 0D;
            plotYAxisIntF.Title.Text = "Bit 5";
            plotYAxisIntF.Title.TextLayout.LineLimit = true;
            plotYAxisIntF.Title.TextLayout.MeasureTrailingSpaces = true;
            plotYAxisIntF.Title.TextLayout.NoClip = true;
            plotYAxisIntF.Title.TextLayout.NoWrap = true;
            plotYAxisIntF.Title.TextRotation = Iocomp.Types.PlotAutoRotation.Rotate90CCW;
            plotYAxisIntF.Title.Visible = true;
            plotYAxisIntF.UserCanEdit = false;
            plotYAxisIntG.CanFocus = false;
            plotYAxisIntG.ContextMenuEnabled = false;
            plotYAxisIntG.ControlKeyToggleEnabled = false;
            plotYAxisIntG.DockOrder = 0;
            plotYAxisIntG.DockPercentStart = 0.08D;
            plotYAxisIntG.DockPercentStop = 0.13D;
            plotYAxisIntG.DockStackingEndsMargin = 0D;
            plotYAxisIntG.Enabled = false;
            plotYAxisIntG.Name = "Y-Axis intG";
            plotYAxisIntG.ScaleDisplay.GeneratorFixed.MajorCount = 2;
            plotYAxisIntG.ScaleDisplay.GeneratorFixed.MinorCount = 0;
            plotYAxisIntG.ScaleDisplay.GeneratorStyle = Iocomp.Types.ScaleGeneratorStyle.Fixed;
            plotYAxisIntG.ScaleDisplay.LineInnerVisible = false;
            plotYAxisIntG.ScaleDisplay.Margin = 0;
            plotYAxisIntG.ScaleDisplay.TextFormatting.Precision = 0;
            plotYAxisIntG.ScaleDisplay.TextWidthMinValue = 1D;
            plotYAxisIntG.ScaleDisplay.TickMajor.Length = 7;
            plotYAxisIntG.ScaleRange.LimitMaxUpperEnabled = true;
            plotYAxisIntG.ScaleRange.LimitMaxUpperValue = 1D;
            plotYAxisIntG.ScaleRange.LimitMinLowerEnabled = true;
            plotYAxisIntG.ScaleRange.LimitSpanLowerEnabled = true;
            plotYAxisIntG.ScaleRange.LimitSpanUpperEnabled = true;
            plotYAxisIntG.ScaleRange.LimitSpanUpperValue = 1D;
            plotYAxisIntG.ScaleRange.Span = 1D;
            plotYAxisIntG.Title.MarginSpacing = 0D;
            plotYAxisIntG.Title.Text = "Bit 6";
            plotYAxisIntG.Title.TextLayout.LineLimit = true;
            plotYAxisIntG.Title.TextLayout.MeasureTrailingSpaces = true;
            plotYAxisIntG.Title.TextLayout.NoClip = true;
            plotYAxisIntG.Title.TextLayout.NoWrap = true;
            plotYAxisIntG.Title.TextRotation = Iocomp.Types.PlotAutoRotation.Rotate90CCW;
            plotYAxisIntG.Title.Visible = true;
            plotYAxisIntG.UserCanEdit = false;
            plotYAxisIntH.CanFocus = false;
            plotYAxisIntH.ContextMenuEnabled = false;
            plotYAxisIntH.ControlKeyToggleEnabled = false;
            plotYAxisIntH.DockOrder = 0;
            plotYAxisIntH.DockPercentStart = 0.02D;
            plotYAxisIntH.DockPercentStop = 0.06D;
            plotYAxisIntH.DockStackingEndsMargin = 0D;
            plotYAxisIntH.Enabled = false;
            plotYAxisIntH.Name = "Y-Axis intH";
            plotYAxisIntH.ScaleDisplay.GeneratorFixed.MajorCount = 2;
            plotYAxisIntH.ScaleDisplay.GeneratorFixed.MinorCount = 0;
            plotYAxisIntH.ScaleDisplay.GeneratorStyle = Iocomp.Types.ScaleGeneratorStyle.Fixed;
            plotYAxisIntH.ScaleDisplay.LineInnerVisible = false;
            plotYAxisIntH.ScaleDisplay.Margin = 0;
            plotYAxisIntH.ScaleDisplay.TextFormatting.Precision = 0;
            plotYAxisIntH.ScaleDisplay.TextWidthMinValue = 1D;
            plotYAxisIntH.ScaleDisplay.TickMajor.Length = 7;
            plotYAxisIntH.ScaleRange.LimitMaxUpperEnabled = true;
            plotYAxisIntH.ScaleRange.LimitMaxUpperValue = 1D;
            plotYAxisIntH.ScaleRange.LimitMinLowerEnabled = true;
            plotYAxisIntH.ScaleRange.LimitSpanLowerEnabled = true;
            plotYAxisIntH.ScaleRange.LimitSpanUpperEnabled = true;
            plotYAxisIntH.ScaleRange.LimitSpanUpperValue = 1D;
            plotYAxisIntH.ScaleRange.Span = 1D;
            plotYAxisIntH.Title.MarginSpacing = 0D;
            plotYAxisIntH.Title.Text = "Bit 7";
            plotYAxisIntH.Title.TextLayout.LineLimit = true;
            plotYAxisIntH.Title.TextLayout.MeasureTrailingSpaces = true;
            plotYAxisIntH.Title.TextLayout.NoClip = true;
            plotYAxisIntH.Title.TextLayout.NoWrap = true;
            plotYAxisIntH.Title.TextRotation = Iocomp.Types.PlotAutoRotation.Rotate90CCW;
            plotYAxisIntH.Title.Visible = true;
            plotYAxisIntH.UserCanEdit = false;
            plotYAxisAccel.ContextMenuEnabled = false;
            plotYAxisAccel.ControlKeyToggleEnabled = false;
            plotYAxisAccel.DockOrder = 0;
            plotYAxisAccel.DockPercentStart = 0.61D;
            plotYAxisAccel.DockStackingEndsMargin = 0D;
            plotYAxisAccel.Enabled = false;
            plotYAxisAccel.Name = "Y-Axis 7";
            plotYAxisAccel.ScaleDisplay.GeneratorAuto.MinTextSpacing = 0D;
            plotYAxisAccel.ScaleDisplay.GeneratorFixed.MajorCount = 8;
            plotYAxisAccel.ScaleDisplay.LineInnerVisible = false;
            plotYAxisAccel.ScaleDisplay.Margin = 0;
            plotYAxisAccel.ScaleDisplay.StartRefEnabled = true;
            plotYAxisAccel.ScaleDisplay.TextWidthMinValue = 1D;
            plotYAxisAccel.ScaleDisplay.TickMajor.Length = 7;
            plotYAxisAccel.ScaleRange.LimitMaxUpperEnabled = true;
            plotYAxisAccel.ScaleRange.LimitMaxUpperValue = 50D;
            plotYAxisAccel.ScaleRange.LimitMinLowerEnabled = true;
            plotYAxisAccel.ScaleRange.LimitMinLowerValue = -50D;
            plotYAxisAccel.ScaleRange.LimitSpanLowerEnabled = true;
            plotYAxisAccel.ScaleRange.LimitSpanUpperEnabled = true;
            plotYAxisAccel.ScaleRange.LimitSpanUpperValue = 100D;
            plotYAxisAccel.ScaleRange.Min = -50D;
            plotYAxisAccel.Title.MarginSpacing = 0D;
            plotYAxisAccel.Title.Text = "LSB";
            plotYAxisAccel.Title.TextLayout.AlignmentHorizontal.Margin = 0D;
            plotYAxisAccel.Title.TextLayout.AlignmentVertical.Margin = 0D;
            plotYAxisAccel.Title.TextRotation = Iocomp.Types.PlotAutoRotation.Rotate90CW;
            plotYAxisAccel.Title.Visible = true;
            plotYAxisAccel.UserCanEdit = false;
            this.plot1.YAxes.Add(plotYAxisInt1);
            this.plot1.YAxes.Add(plotYAxisInt2);
            this.plot1.YAxes.Add(plotYAxisIntA);
            this.plot1.YAxes.Add(plotYAxisIntB);
            this.plot1.YAxes.Add(plotYAxisIntC);
            this.plot1.YAxes.Add(plotYAxisIntD);
            this.plot1.YAxes.Add(plotYAxisIntE);
            this.plot1.YAxes.Add(plotYAxisIntF);
            this.plot1.YAxes.Add(plotYAxisIntG);
            this.plot1.YAxes.Add(plotYAxisIntH);
            this.plot1.YAxes.Add(plotYAxisAccel);
            this.plot1.Click += new System.EventHandler(this.plot1_Click);
            this.plot1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.plot1_KeyPress);
            this.plot1.LoadingEnd();

            // 
            // xpToolBar1
            // 
            this.xpToolBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(226)))));
            this.xpToolBar1.Bar.BarName = "";
            this.xpToolBar1.Bar.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.AccelPlay,
            this.AccelAxesScroll,
            this.AccelAxesZoom,
            this.AccelZoomIn,
            this.AccelZoomOut,
            this.AccelZoombox,
            this.AccelDataCursor,
            this.AccelSave,
            this.AccelPrintPreview,
            this.AccelPrint,
            this.AccelAxis,
            this.Units,
            this.Interrupt,
            this.Color,
            this.AccelReset});
            this.xpToolBar1.Bar.Manager = null;
            this.xpToolBar1.Bar.SeparatorIndices.AddRange(new int[] {
            1,
            3,
            5,
            7,
            10});
            this.xpToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.xpToolBar1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xpToolBar1.Location = new System.Drawing.Point(0, 0);
            this.xpToolBar1.Name = "xpToolBar1";
            this.xpToolBar1.SeparatorIndices.AddRange(new int[] {
            1,
            3,
            5,
            7,
            10});
            this.xpToolBar1.Size = new System.Drawing.Size(783, 25);
            this.xpToolBar1.TabIndex = 8;
            this.xpToolBar1.Text = "xpToolBar1";
            //
            // AccelPlay
            //
            this.AccelPlay.Checked = true;
            this.AccelPlay.CustomTextFont = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AccelPlay.ImageIndex = 1;
            this.AccelPlay.ImageList = this.imageList1;
            this.AccelPlay.ShowToolTipInPopUp = false;
            this.AccelPlay.Tooltip = "Pause / Resume Plotting";
            this.AccelPlay.Click += new System.EventHandler(this.AccelPlay_Click);
            //
            // AccelAxesScroll
            //
            this.AccelAxesScroll.CustomTextFont = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AccelAxesScroll.Image = ((Syncfusion.Windows.Forms.Tools.XPMenus.ImageExt)(resources.GetObject("AccelAxesScroll.Image")));
            this.AccelAxesScroll.ShowToolTipInPopUp = false;
            this.AccelAxesScroll.Tooltip = "To scroll and view History";
            this.AccelAxesScroll.Click += new System.EventHandler(this.AccelAxesScroll_Click);
            //
            // AccelAxesZoom
            //
            this.AccelAxesZoom.Checked = true;
            this.AccelAxesZoom.CustomTextFont = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AccelAxesZoom.Image = ((Syncfusion.Windows.Forms.Tools.XPMenus.ImageExt)(resources.GetObject("AccelAxesZoom.Image")));
            this.AccelAxesZoom.ShowToolTipInPopUp = false;
            this.AccelAxesZoom.Tooltip = "Zoom in / out the X axes to control the speed of plotting";
            this.AccelAxesZoom.Click += new System.EventHandler(this.AccelAxesZoom_Click);
            //
            // AccelZoomIn
            //
            this.AccelZoomIn.CustomTextFont = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AccelZoomIn.Image = ((Syncfusion.Windows.Forms.Tools.XPMenus.ImageExt)(resources.GetObject("AccelZoomIn.Image")));
            this.AccelZoomIn.ShowToolTipInPopUp = false;
            this.AccelZoomIn.Tooltip = "Zoom in the plotting View";
            this.AccelZoomIn.Click += new System.EventHandler(this.AccelZoomIn_Click);
            this.AccelZoomIn.Text = "Accel Zoom in";
            //
            // AccelZoomOut
            //
            this.AccelZoomOut.CustomTextFont = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AccelZoomOut.Image = ((Syncfusion.Windows.Forms.Tools.XPMenus.ImageExt)(resources.GetObject("AccelZoomOut.Image")));
            this.AccelZoomOut.ShowToolTipInPopUp = false;
            this.AccelZoomOut.Tooltip = "Zoom out the plotting view";            
            this.AccelZoomOut.Click += new System.EventHandler(this.AccelZoomOut_Click);
            this.AccelZoomOut.Text = "Accel Zoom out";
            //
            // AccelZoombox
            //
            this.AccelZoombox.CustomTextFont = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AccelZoombox.Image = ((Syncfusion.Windows.Forms.Tools.XPMenus.ImageExt)(resources.GetObject("AccelZoombox.Image")));
            this.AccelZoombox.ShowToolTipInPopUp = false;
            this.AccelZoombox.Tooltip = "Zoom in a particular area";
            this.AccelZoombox.Click += new System.EventHandler(this.Zoombox_Click);
            //
            // AccelDataCursor
            //
            this.AccelDataCursor.CustomTextFont = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AccelDataCursor.Image = ((Syncfusion.Windows.Forms.Tools.XPMenus.ImageExt)(resources.GetObject("AccelDataCursor.Image")));
            this.AccelDataCursor.ShowToolTipInPopUp = false;
            this.AccelDataCursor.Tooltip = "To view the X,Y values";
            this.AccelDataCursor.Click += new System.EventHandler(this.DataCursor_Click);
            //
            // AccelSave
            //
            this.AccelSave.CustomTextFont = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AccelSave.Image = ((Syncfusion.Windows.Forms.Tools.XPMenus.ImageExt)(resources.GetObject("AccelSave.Image")));
            this.AccelSave.ShowToolTipInPopUp = false;
            this.AccelSave.Tooltip = "Save the snapshot of the graph as image file";
            this.AccelSave.Click += new System.EventHandler(this.AccelSave_Click);
            //
            // AccelPrintPreview
            //
            this.AccelPrintPreview.CustomTextFont = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AccelPrintPreview.Image = ((Syncfusion.Windows.Forms.Tools.XPMenus.ImageExt)(resources.GetObject("AccelPrintPreview.Image")));
            this.AccelPrintPreview.ShowToolTipInPopUp = false;
            this.AccelPrintPreview.Tooltip = "Print Preview";
            this.AccelPrintPreview.Click += new System.EventHandler(this.AccelPrintPreview_Click);
            //
            // AccelPrint
            //
            this.AccelPrint.CustomTextFont = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AccelPrint.Image = ((Syncfusion.Windows.Forms.Tools.XPMenus.ImageExt)(resources.GetObject("AccelPrint.Image")));
            this.AccelPrint.ShowToolTipInPopUp = false;
            this.AccelPrint.Tooltip = "Print the snapshot of the graph";
            this.AccelPrint.Click += new System.EventHandler(this.AccelPrint_Click);
            //
            // AccelAxis
            //
            this.AccelAxis.CustomTextFont = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AccelAxis.ID = "Axes";
            this.AccelAxis.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] { this.AccelXitem, this.AccelYitem, this.AccelZitem });
            this.AccelAxis.ShowToolTipInPopUp = false;
            this.AccelAxis.Style = Syncfusion.Windows.Forms.VisualStyle.OfficeXP;
            this.AccelAxis.Text = "Axes";
            this.AccelAxis.Tooltip = "Enable / Disable sensor axes for plotting";
            //
            // AccelXitem
            //
            this.AccelXitem.Checked = true;
            this.AccelXitem.ID = "X axis";
            this.AccelXitem.ShowToolTipInPopUp = false;
            this.AccelXitem.Text = "X axis";
            this.AccelXitem.Click += new System.EventHandler(this.AccelXitem_Click);
            //
            // AccelYitem
            //
            this.AccelYitem.Checked = true;
            this.AccelYitem.ID = "Y axis";
            this.AccelYitem.ShowToolTipInPopUp = false;
            this.AccelYitem.Text = "Y axis";
            this.AccelYitem.Click += new System.EventHandler(this.AccelYitem_Click);
            //
            // AccelZitem
            //
            this.AccelZitem.Checked = true;
            this.AccelZitem.ID = "Z axis";
            this.AccelZitem.ShowToolTipInPopUp = false;
            this.AccelZitem.Text = "Z axis";
            this.AccelZitem.Click += new System.EventHandler(this.AccelZitem_Click);
            //
            // ImuWitem
            //
            this.ImuWitem.Checked = true;
            this.ImuWitem.ID = "W axis";
            this.ImuWitem.ShowToolTipInPopUp = false;
            this.ImuWitem.Text = "W axis";
            this.ImuWitem.Click += new System.EventHandler(this.ImuWitem_Click);
            //
            // Units
            //
            this.Units.CustomTextFont = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Units.ID = "Units";
            this.Units.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] { this.LSBUnits, this.Gunit, this.MsUnits });
            this.Units.ShowToolTipInPopUp = false;
            this.Units.Style = Syncfusion.Windows.Forms.VisualStyle.OfficeXP;
            this.Units.Text = "Units";
            this.Units.Tooltip = "Select the Units of Accelerometer";
            //
            // LSBUnits
            //
            this.LSBUnits.ID = "LSB";
            this.LSBUnits.ShowToolTipInPopUp = false;
            this.LSBUnits.Text = "LSB";
            this.LSBUnits.Click += new System.EventHandler(this.LSBUnits_Click);
            //
            // Gunit
            //
            this.Gunit.ID = "g";
            this.Gunit.ShowToolTipInPopUp = false;
            this.Gunit.Text = "g";
            this.Gunit.Checked = true;
            this.Gunit.Click += new System.EventHandler(this.Gunit_Click);
            //
            // MsUnits
            //
            this.MsUnits.ID = "m/s2";
            this.MsUnits.ShowToolTipInPopUp = false;
            this.MsUnits.Text = "m/s2";
            this.MsUnits.Click += new System.EventHandler(this.MsUnits_Click);
            //
            // Interrupt
            //
            this.Interrupt.CustomTextFont = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Interrupt.ID = "Interrupt";
            this.Interrupt.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] { this.Interrupts1, this.Interrupts2,
            this.InterruptAµC, this.InterruptBµC, this.InterruptCµC, this.InterruptDµC, this.InterruptEµC, this.InterruptFµC,
            this.InterruptGµC, this.InterruptHµC });
            this.Interrupt.ShowToolTipInPopUp = false;
            this.Interrupt.Style = Syncfusion.Windows.Forms.VisualStyle.OfficeXP;
            this.Interrupt.Text = "Interrupt";
            this.Interrupt.Tooltip = "Enable / Disable the Interrupt plots";
            //
            // Interrupts1
            //
            this.Interrupts1.Checked = true;
            this.Interrupts1.ID = "Interrupt 1";
            this.Interrupts1.ShowToolTipInPopUp = false;
            this.Interrupts1.Text = "Interrupt 1";
            this.Interrupts1.Click += new System.EventHandler(this.Interrupts1_Click);
            //
            // Interrupts2
            //
            this.Interrupts2.Checked = true;
            this.Interrupts2.ID = "Interrupt 2";
            this.Interrupts2.ShowToolTipInPopUp = false;
            this.Interrupts2.Text = "Interrupt 2";
            this.Interrupts2.Click += new System.EventHandler(this.Interrupts2_Click);
            //
            // InterruptAµC
            //
            this.InterruptAµC.Checked = true;
            this.InterruptAµC.ID = "Bit 0";
            this.InterruptAµC.ShowToolTipInPopUp = false;
            this.InterruptAµC.Text = "Bit 0";
            this.InterruptAµC.Click += new System.EventHandler(this.InterruptAµC_Click);
            //
            // InterruptBµC
            //
            this.InterruptBµC.Checked = true;
            this.InterruptBµC.ID = "Bit 1";
            this.InterruptBµC.ShowToolTipInPopUp = false;
            this.InterruptBµC.Text = "Bit 1";
            this.InterruptBµC.Click += new System.EventHandler(this.InterruptBµC_Click);
            //
            // InterruptCµC
            //
            this.InterruptCµC.Checked = true;
            this.InterruptCµC.ID = "Bit 2";
            this.InterruptCµC.ShowToolTipInPopUp = false;
            this.InterruptCµC.Text = "Bit 2";
            this.InterruptCµC.Click += new System.EventHandler(this.InterruptCµC_Click);
            //
            // InterruptDµC
            //
            this.InterruptDµC.Checked = true;
            this.InterruptDµC.ID = "Bit 3";
            this.InterruptDµC.ShowToolTipInPopUp = false;
            this.InterruptDµC.Text = "Bit 3";
            this.InterruptDµC.Click += new System.EventHandler(this.InterruptDµC_Click);
            //
            // InterruptEµC
            //
            this.InterruptEµC.Checked = true;
            this.InterruptEµC.ID = "Bit 4";
            this.InterruptEµC.ShowToolTipInPopUp = false;
            this.InterruptEµC.Text = "Bit 4";
            this.InterruptEµC.Click += new System.EventHandler(this.InterruptEµC_Click);
            //
            // InterruptFµC
            //
            this.InterruptFµC.Checked = true;
            this.InterruptFµC.ID = "Bit 5";
            this.InterruptFµC.ShowToolTipInPopUp = false;
            this.InterruptFµC.Text = "Bit 5";
            this.InterruptFµC.Click += new System.EventHandler(this.InterruptFµC_Click);
            //
            // InterruptGµC
            //
            this.InterruptGµC.Checked = true;
            this.InterruptGµC.ID = "Bit 6";
            this.InterruptGµC.ShowToolTipInPopUp = false;
            this.InterruptGµC.Text = "Bit 6";
            this.InterruptGµC.Click += new System.EventHandler(this.InterruptGµC_Click);
            //
            // InterruptHµC
            //
            this.InterruptHµC.Checked = true;
            this.InterruptHµC.ID = "Bit 7";
            this.InterruptHµC.ShowToolTipInPopUp = false;
            this.InterruptHµC.Text = "Bit 7";
            this.InterruptHµC.Click += new System.EventHandler(this.InterruptHµC_Click);
            //
            // Color
            //
            this.Color.CustomTextFont = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Color.ID = "Color";
            this.Color.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.AccelXaxisColor, this.AccelYaxisColor, this.AccelZaxisColor, this.AccelInt1Color, this.AccelInt2Color,
            this.AccelµCIntAColor, this.AccelµCIntBColor, this.AccelµCIntCColor, this.AccelµCIntDColor, this.AccelµCIntEColor,
            this.AccelµCIntFColor, this.AccelµCIntGColor, this.AccelµCIntHColor });
            this.Color.ShowToolTipInPopUp = false;
            this.Color.Style = Syncfusion.Windows.Forms.VisualStyle.OfficeXP;
            this.Color.Text = "Color";
            this.Color.Tooltip = "To configure the color of Channels";
            //
            // AccelXaxisColor
            //
            this.AccelXaxisColor.ID = "X axis";
            this.AccelXaxisColor.ShowToolTipInPopUp = false;
            this.AccelXaxisColor.Text = "X axis";
            this.AccelXaxisColor.Click += new System.EventHandler(this.AccelXaxisColor_Click);
            //
            // AccelYaxisColor
            //
            this.AccelYaxisColor.ID = "Y axis";
            this.AccelYaxisColor.ShowToolTipInPopUp = false;
            this.AccelYaxisColor.Text = "Y axis";
            this.AccelYaxisColor.Click += new System.EventHandler(this.AccelYaxisColor_Click);
            //
            // AccelZaxisColor
            //
            this.AccelZaxisColor.ID = "Z axis";
            this.AccelZaxisColor.ShowToolTipInPopUp = false;
            this.AccelZaxisColor.Text = "Z axis";
            this.AccelZaxisColor.Click += new System.EventHandler(this.AccelZaxisColor_Click);
            // 
            // ImuWaxisColor
            // 
            this.ImuWaxisColor.ID = "W axis";
            this.ImuWaxisColor.ShowToolTipInPopUp = false;
            this.ImuWaxisColor.Text = "W axis";
            this.ImuWaxisColor.Click += new System.EventHandler(this.ImuWaxisColor_Click);            
            //
            // AccelInt1Color
            //
            this.AccelInt1Color.ID = "Interrupt 1";
            this.AccelInt1Color.ShowToolTipInPopUp = false;
            this.AccelInt1Color.Text = "Interrupt 1";
            this.AccelInt1Color.Click += new System.EventHandler(this.AccelInt1Color_Click);
            //
            // AccelInt2Color
            //
            this.AccelInt2Color.ID = "Interrupt 2";
            this.AccelInt2Color.ShowToolTipInPopUp = false;
            this.AccelInt2Color.Text = "Interrupt 2";
            this.AccelInt2Color.Click += new System.EventHandler(this.AccelInt2Color_Click);
            //
            // AccelµCIntAColor
            //
            this.AccelµCIntAColor.ID = "µC Bit 0";
            this.AccelµCIntAColor.ShowToolTipInPopUp = false;
            this.AccelµCIntAColor.Text = "Bit 0";
            this.AccelµCIntAColor.Click += new System.EventHandler(this.AccelµCIntAColor_Click);
            //
            // AccelµCIntBColor
            //
            this.AccelµCIntBColor.ID = "µC Bit 1";
            this.AccelµCIntBColor.ShowToolTipInPopUp = false;
            this.AccelµCIntBColor.Text = "Bit 1";
            this.AccelµCIntBColor.Click += new System.EventHandler(this.AccelµCIntBColor_Click);
            //
            // AccelµCIntCColor
            //
            this.AccelµCIntCColor.ID = "µC Bit 2";
            this.AccelµCIntCColor.ShowToolTipInPopUp = false;
            this.AccelµCIntCColor.Text = "Bit 2";
            this.AccelµCIntCColor.Click += new System.EventHandler(this.AccelµCIntCColor_Click);
            //
            // AccelµCIntDColor
            // 
            this.AccelµCIntDColor.ID = "µC Bit 3";
            this.AccelµCIntDColor.ShowToolTipInPopUp = false;
            this.AccelµCIntDColor.Text = "Bit 3";
            this.AccelµCIntDColor.Click += new System.EventHandler(this.AccelµCIntDColor_Click);
            //
            // AccelµCIntEColor
            // 
            this.AccelµCIntEColor.ID = "µC Bit 4";
            this.AccelµCIntEColor.ShowToolTipInPopUp = false;
            this.AccelµCIntEColor.Text = "Bit 4";
            this.AccelµCIntEColor.Click += new System.EventHandler(this.AccelµCIntEColor_Click);
            //
            // AccelµCIntFColor
            // 
            this.AccelµCIntFColor.ID = "µC Bit 5";
            this.AccelµCIntFColor.ShowToolTipInPopUp = false;
            this.AccelµCIntFColor.Text = "Bit 5";
            this.AccelµCIntFColor.Click += new System.EventHandler(this.AccelµCIntFColor_Click);
            //
            // AccelµCIntGColor
            //
            this.AccelµCIntGColor.ID = "µC Bit 6";
            this.AccelµCIntGColor.ShowToolTipInPopUp = false;
            this.AccelµCIntGColor.Text = "Bit 6";
            this.AccelµCIntGColor.Click += new System.EventHandler(this.AccelµCIntGColor_Click);
            //
            // AccelµCIntHColor
            //
            this.AccelµCIntHColor.ID = "µC Bit 7";
            this.AccelµCIntHColor.ShowToolTipInPopUp = false;
            this.AccelµCIntHColor.Text = "Bit 7";
            this.AccelµCIntHColor.Click += new System.EventHandler(this.AccelµCIntHColor_Click);
            //
            // AccelReset
            //
            this.AccelReset.CustomTextFont = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AccelReset.ID = "Reset";
            this.AccelReset.ShowToolTipInPopUp = false;
            this.AccelReset.Text = "Reset";
            this.AccelReset.Tooltip = "Resets the Accel plotter to its initial configuration";
            // 
            // UserControlPlotter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xpToolBar1);
            this.Controls.Add(this.plot1);
            this.Name = "UserControlPlotter";
            this.Size = new System.Drawing.Size(783, 421);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
