// Stand-in for Syncfusion.Drawing (not available here): the brush description the gradient controls take as a style value.
using System.Drawing;

namespace Syncfusion.Drawing
{
    /// <summary>A solid colour or a two-colour gradient given to the gradient controls; a style value only, nothing is painted from it.</summary>
    public class BrushInfo
    {
        public BrushInfo(Color color)
        {
        }

        public BrushInfo(GradientStyle style, Color foreColor, Color backColor)
        {
        }
    }

    /// <summary>Gradient direction; OffsetView casts the value 4, which is Vertical.</summary>
    public enum GradientStyle
    {
        Vertical = 4
    }
}
