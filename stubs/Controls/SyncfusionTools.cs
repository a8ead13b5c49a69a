// Stand-in for the Syncfusion Windows Forms Tools library (not available here): combo box, gradient panel and label,
// tab control, radio button, docking manager and super tool tip, each the nearest WinForms control with plain style properties.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Drawing;

namespace Syncfusion.Windows.Forms.Tools
{
    /// <summary>A ComboBox with Syncfusion styling properties.</summary>
    public class ComboBoxAdv : ComboBox, ISupportInitialize
    {
        /// <summary>An entry of the image index list (the list only holds them; no images are drawn).</summary>
        public class ImageIndexItem
        {
            public ImageIndexItem(ComboBoxAdv owner, string text)
            {
            }
        }

        public List<ImageIndexItem> ItemsImageIndexes { get; } = new List<ImageIndexItem>();
        public Color MetroColor { get; set; }
        public VisualStyle Style { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>A Panel with a border colour.</summary>
    public class GradientPanel : Panel, ISupportInitialize
    {
        public Color BorderColor { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>A Label with a gradient background description and a 3D border description.</summary>
    public class GradientLabel : Label
    {
        public BrushInfo BackgroundColor { get; set; }
        public BorderStyle BorderAppearance { get; set; }
        public Color BorderColor { get; set; }
        public Border3DSide BorderSides { get; set; }
        public new Border3DStyle BorderStyle { get; set; }
    }

    /// <summary>A TabControl.</summary>
    public class TabControlAdv : TabControl
    {
    }

    /// <summary>A TabPage.</summary>
    public class TabPageAdv : TabPage
    {
    }

    /// <summary>A RadioButton that also raises CheckChanged whenever Checked changes.</summary>
    public class RadioButtonAdv : RadioButton
    {
        public event EventHandler CheckChanged;

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            CheckChanged?.Invoke(this, e);
        }
    }

    /// <summary>
    /// Keeps the dock state of the panels the view docks. Showing or hiding a docked panel shows or hides
    /// the control itself; the panels stay where their own Dock/Location put them.
    /// </summary>
    public class DockingManager : Component
    {
        private readonly Dictionary<Control, bool> _visibility = new Dictionary<Control, bool>();

        public DockingManager(IContainer container)
        {
            container?.Add(this);
        }

        /// <summary>Height of the tab strip of docked panels; the stand-in draws no tabs.</summary>
        public int DockTabHeight { get; set; }

        public void SetDockVisibility(Control control, bool visible)
        {
            _visibility[control] = visible;
            control.Visible = visible;
        }

        public bool GetDockVisibility(Control control)
        {
            bool visible;
            return _visibility.TryGetValue(control, out visible) ? visible : control.Visible;
        }
    }

    public enum DockingStyle
    {
        Top,
        Right
    }

    /// <summary>Rich tool tip component; no tool tips are attached through it here.</summary>
    public class SuperToolTip : Component
    {
    }
}
