namespace BMy42
{
    /// <summary>
    /// One band of the plot height, given as the fractions of the height where a docked axis
    /// starts and stops (0 is the bottom, 1 the top).
    /// </summary>
    public class PlotArea
    {
        /// <summary>
        /// Fraction of the plot height where the band starts.
        /// </summary>
        public double _start;

        /// <summary>
        /// Fraction of the plot height where the band stops.
        /// </summary>
        public double _stop;

        /// <summary>
        /// Creates an empty band; the caller sets its start and stop.
        /// </summary>
        public PlotArea()
        {
        }
    }
}
