using System.Windows;
using System.Windows.Media;

using SciChart.Charting.Visuals;
using SciChart.Core.Framework;
using SciChart.Core.Utility;

using Direct3D10CompatibilityHelper = SciChart.Drawing.DirectX.Context.D3D10.Direct3D10CompatibilityHelper;

namespace SciChartPerfTester
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            // Hands the charting library's own messages to Log.D.
            SciChartLogger.SetLogFacade(new Log());
        }
    }
}
