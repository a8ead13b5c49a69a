// Stand-in for the Syncfusion Windows Forms library (not available here): the button, form and style enums the plug-in names.
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms
{
    /// <summary>Button with Syncfusion styling properties; behaves as a plain Button.</summary>
    public class ButtonAdv : Button
    {
        public ButtonAppearance Appearance { get; set; }
        public Office2007Theme Office2007ColorScheme { get; set; }
        public bool UseVisualStyle { get; set; }
    }

    /// <summary>The host's main window type; a plain Form.</summary>
    public class Office2007Form : Form
    {
    }

    public enum ButtonAppearance
    {
        Metro
    }

    public enum Office2007Theme
    {
        Custom
    }

    public enum VisualStyle
    {
        OfficeXP,
        Metro
    }
}
