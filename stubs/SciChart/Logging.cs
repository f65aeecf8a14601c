// Stand-in for the SciChart charting library's logging hook: the facade that receives its messages
// and the registry that keeps it.
namespace SciChart.Core.Utility
{
    /// <summary>
    /// Receives the charting library's own messages.
    /// </summary>
    public interface ISciChartLoggerFacade
    {
        void Log(string formatString, params object[] args);
    }

    /// <summary>
    /// Keeps the facade that the charting library's own messages are passed to.
    /// </summary>
    public static class SciChartLogger
    {
        private static ISciChartLoggerFacade _facade;

        public static void SetLogFacade(ISciChartLoggerFacade facade)
        {
            _facade = facade;
        }

        public static void Log(string formatString, params object[] args)
        {
            var facade = _facade;
            if (facade != null)
            {
                facade.Log(formatString, args);
            }
        }
    }
}
