// Stand-in for the Iocomp plotting library's enums and delegates (not available here): the members the plug-in names.
namespace Iocomp.Types
{
    public enum PlotAutoRotation
    {
        Rotate90CW,
        Rotate90CCW
    }

    public enum PlotBrushStyle
    {
        Solid
    }

    public enum BorderStyleControl
    {
        Embossed
    }

    public enum PlotDataViewAxesControlStyle
    {
        ScrollX,
        ZoomX,
        ZoomY
    }

    public enum ScaleGeneratorStyle
    {
        Fixed
    }
}

namespace Iocomp.Delegates
{
    public delegate void PlotDataViewZoomBoxEventHandler(object sender, Iocomp.Classes.PlotDataViewZoomBoxEventArgs e);
}
