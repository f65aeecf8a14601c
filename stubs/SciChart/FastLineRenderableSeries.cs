// Stand-in for the SciChart charting library's line series: it holds its data series and draws
// nothing.
using System.Windows;

namespace SciChart.Charting.Visuals.RenderableSeries
{
    /// <summary>
    /// A line series on a SciChartSurface; DataSeries is bound in XAML.
    /// </summary>
    public class FastLineRenderableSeries : FrameworkElement
    {
        public static readonly DependencyProperty DataSeriesProperty = DependencyProperty.Register(
            "DataSeries", typeof(object), typeof(FastLineRenderableSeries));

        public object DataSeries
        {
            get { return GetValue(DataSeriesProperty); }
            set { SetValue(DataSeriesProperty, value); }
        }
    }
}
