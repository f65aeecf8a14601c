// Stand-in for the SciChart charting library's axis ranges.
namespace SciChart.Data.Model
{
    /// <summary>
    /// A range an axis can show.
    /// </summary>
    public interface IRange
    {
    }

    public class DoubleRange : IRange
    {
        public DoubleRange(double min, double max)
        {
            Min = min;
            Max = max;
        }

        public double Min { get; private set; }

        public double Max { get; private set; }
    }
}
