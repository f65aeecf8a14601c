/*
 * Hands this view's chart surface to any ChartViewModel that becomes its data context, so that
 * view model can suspend the surface's drawing while it appends points.
 */
using System.Windows;
using System.Windows.Controls;

using SciChartPerfTester.ViewModel;

namespace SciChartPerfTester.Control
{
    /// <summary>
    /// Interaction logic for ChartControl.xaml
    /// </summary>
    public partial class ChartControl : UserControl
    {
        public ChartControl()
        {
            this.InitializeComponent();
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var chartViewModel = e.NewValue as ChartViewModel;
            // A null or other data context leaves the surface unassigned.
            if (chartViewModel != null)
            {
                chartViewModel.SciChartSurface = this.sciChartSurface;
            }
        }
    }
}
