// Stand-in for the SciChart charting library's logging hook.
namespace SciChart.Core.Utility
{
    /// <summary>
    /// Receives the charting library's own messages.
    /// </summary>
    public interface ISciChartLoggerFacade
    {
        void Log(string formatString, params object[] args);
    }
}
