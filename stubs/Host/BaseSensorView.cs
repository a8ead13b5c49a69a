// Stand-in for the host's BaseMasterView library (not available here): the base form of a sensor
// view, shown as an MDI child of the host's main window, with its view manager (the dock panels of
// the view, their Panels menu items and the default layout), done as plain docking on the
// DockingManager stand-in, and the sensor object the view drives.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BSTBoard;
using BSTSensors;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;

namespace BaseMasterView
{
    /// <summary>
    /// Size, place and dock side of a dock panel in the default layout; a panel carries it in its Tag.
    /// </summary>
    public class CPanelSizeLocation
    {
        /// <summary>Side the panel docks to.</summary>
        public DockingStyle DockStyle { get; set; }

        /// <summary>Size of the panel.</summary>
        public Size Size { get; set; }

        /// <summary>Place of the panel (screen coordinates).</summary>
        public Point Location { get; set; }

        /// <summary>The panel still sits at its default place (the user has not moved it).</summary>
        public bool DefaultPlace { get; set; }
    }

    /// <summary>
    /// State the host keeps across its sensor views.
    /// </summary>
    public class BaseUtilityManager
    {
        /// <summary>
        /// The host's one utility manager.
        /// </summary>
        public static BaseUtilityManager Instance { get; } = new BaseUtilityManager();

        /// <summary>
        /// The sensor calibration was done in this session (no calibration offer again).
        /// </summary>
        public bool IsCalibrationDone { get; set; }
    }

    /// <summary>
    /// Base form of a sensor view.
    /// </summary>
    public class BaseSensorView : Office2007Form
    {
        /// <summary>
        /// Y axes of the host plotters, by index.
        /// </summary>
        public enum PlotAxisEnum
        {
            /// <summary>The gyroscope data axis of the gyroscope plotter.</summary>
            Gyr = 0
        }

        private readonly List<PanelDetails> _panels = new List<PanelDetails>();
        private DockingManager _dockingManager;

        /// <summary>
        /// The sensor the view drives (its ASIC and interface).
        /// </summary>
        protected CAALX31 _objSensor = new CAALX31();

        /// <summary>
        /// The sensor the view drives.
        /// </summary>
        public CAALX31 SensorObject
        {
            get { return _objSensor; }
        }

        /// <summary>
        /// Name of the sensor the view shows; starts as the name the board reports.
        /// </summary>
        public string SensorName { get; set; } = CBoard.SensorName;

        /// <summary>
        /// True while the layout is recalculated because the view changed size.
        /// </summary>
        public bool Resizing { get; private set; }

        /// <summary>
        /// Takes the view's docking manager and lets the view register its panels
        /// (<see cref="UpdateViewDetails"/>).
        /// </summary>
        /// <param name="dockingManager">the view's docking manager</param>
        /// <param name="allowFloating">panels may float; the stand-in docking manager has no floating windows, panels always stay docked</param>
        public void InitViewManager(DockingManager dockingManager, bool allowFloating)
        {
            _dockingManager = dockingManager;
            _panels.Clear();
            UpdateViewDetails();
        }

        /// <summary>
        /// Registers the view's dock panels; called by <see cref="InitViewManager"/>.
        /// </summary>
        protected virtual void UpdateViewDetails()
        {
        }

        /// <summary>
        /// Computes the default size and place of the panels (into their <see cref="CPanelSizeLocation"/>).
        /// </summary>
        public virtual void CalculateDefaultViewAlignment()
        {
        }

        /// <summary>
        /// Registers a dock panel with its Panels menu item.
        /// </summary>
        /// <param name="panel">the dock panel</param>
        /// <param name="menuItem">the menu item that shows/hides it (checked while shown)</param>
        /// <param name="isPlotter">a main plotter panel: panels placed beside the plotters get its height</param>
        /// <param name="showByDefault">shown in the default view</param>
        /// <param name="resizeWithView">its size follows the view when the view changes size</param>
        public void AddPanelDetails(Control panel, ToolStripMenuItem menuItem, bool isPlotter = false, bool showByDefault = false, bool resizeWithView = true)
        {
            _panels.RemoveAll(p => p.Panel == panel);
            _panels.Add(new PanelDetails
            {
                Panel = panel,
                MenuItem = menuItem,
                IsPlotter = isPlotter,
                ShowByDefault = showByDefault,
                ResizeWithView = resizeWithView
            });
        }

        /// <summary>
        /// Shows the default view: the default panels shown (their menu items checked), the others
        /// hidden, and each panel with a <see cref="CPanelSizeLocation"/> docked at its side and size.
        /// Restores the default cursor.
        /// </summary>
        public void SetDefaultView()
        {
            SuspendLayout();
            foreach (PanelDetails details in _panels)
            {
                SetVisibility(details, details.ShowByDefault);
                ApplySizeLocation(details.Panel);
            }
            ResumeLayout(true);
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Places a panel that was just shown: beside the plotters (docked at the top, as high as a
        /// main plotter) or at the bottom of the view (a third of its height).
        /// </summary>
        public void PanelLocation(Control panel, bool besidePlotters)
        {
            PanelDetails details = _panels.FirstOrDefault(p => p.Panel == panel);
            if (details == null)
            {
                return;
            }
            details.BesidePlotters = besidePlotters;
            details.Placed = true;
            if (!panel.Visible)
            {
                return;
            }
            Place(details);
            panel.BringToFront();
        }

        /// <summary>
        /// Lays the panels out again for the current size of the view: the default layout for the
        /// panels still at their default place, and the placed panels that follow the view's size.
        /// </summary>
        public void ResizePanels()
        {
            Resizing = true;
            try
            {
                CalculateDefaultViewAlignment();
                SuspendLayout();
                foreach (PanelDetails details in _panels)
                {
                    CPanelSizeLocation sizeLocation = details.Panel.Tag as CPanelSizeLocation;
                    if (sizeLocation != null && sizeLocation.DefaultPlace)
                    {
                        ApplySizeLocation(details.Panel);
                    }
                    else if (details.Placed && details.ResizeWithView && details.Panel.Visible)
                    {
                        Place(details);
                    }
                }
                ResumeLayout(true);
            }
            finally
            {
                Resizing = false;
            }
        }

        /// <summary>
        /// Forgets the registered panels and the docking manager.
        /// </summary>
        /// <param name="disposing">also dispose the docking manager</param>
        public void DisposeViewManager(bool disposing)
        {
            _panels.Clear();
            if (disposing && _dockingManager != null)
            {
                _dockingManager.Dispose();
            }
            _dockingManager = null;
        }

        private void SetVisibility(PanelDetails details, bool visible)
        {
            if (_dockingManager != null)
            {
                _dockingManager.SetDockVisibility(details.Panel, visible);
            }
            else
            {
                details.Panel.Visible = visible;
            }
            if (details.MenuItem != null)
            {
                details.MenuItem.Checked = visible;
            }
        }

        private static void ApplySizeLocation(Control panel)
        {
            CPanelSizeLocation sizeLocation = panel.Tag as CPanelSizeLocation;
            if (sizeLocation == null)
            {
                return;
            }
            panel.Dock = sizeLocation.DockStyle == DockingStyle.Right ? DockStyle.Right : DockStyle.Top;
            panel.Size = sizeLocation.Size;
        }

        private void Place(PanelDetails details)
        {
            int clientHeight = ClientRectangle.Height - (_dockingManager?.DockTabHeight ?? 0);
            if (details.BesidePlotters)
            {
                PanelDetails plotter = _panels.FirstOrDefault(p => p.IsPlotter && p.Panel.Visible && p.Panel != details.Panel);
                details.Panel.Dock = DockStyle.Top;
                details.Panel.Height = plotter != null ? plotter.Panel.Height : clientHeight / 2;
            }
            else
            {
                details.Panel.Dock = DockStyle.Bottom;
                details.Panel.Height = clientHeight / 3;
            }
        }

        private class PanelDetails
        {
            public Control Panel;
            public ToolStripMenuItem MenuItem;
            public bool IsPlotter;
            public bool ShowByDefault;
            public bool ResizeWithView;
            public bool BesidePlotters;
            public bool Placed;
        }
    }
}
