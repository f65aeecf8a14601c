// Stand-in for the SciChart charting library's numeric axis: it holds its range settings and
// draws nothing.
using System.Windows;

using SciChart.Data.Model;

namespace SciChart.Charting.Visuals.Axes
{
    /// <summary>
    /// When an axis fits its range to the data.
    /// </summary>
    public enum AutoRange
    {
        Never,
        Always
    }

    /// <summary>
    /// An axis of a SciChartSurface; VisibleRange is bound in XAML.
    /// </summary>
    public class NumericAxis : FrameworkElement
    {
        public static readonly DependencyProperty VisibleRangeProperty = DependencyProperty.Register(
            "VisibleRange", typeof(IRange), typeof(NumericAxis));

        public static readonly DependencyProperty AutoRangeProperty = DependencyProperty.Register(
            "AutoRange", typeof(AutoRange), typeof(NumericAxis), new PropertyMetadata(AutoRange.Never));

        public IRange VisibleRange
        {
            get { return (IRange)GetValue(VisibleRangeProperty); }
            set { SetValue(VisibleRangeProperty, value); }
        }

        public AutoRange AutoRange
        {
            get { return (AutoRange)GetValue(AutoRangeProperty); }
            set { SetValue(AutoRangeProperty, value); }
        }
    }
}
