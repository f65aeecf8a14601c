using SciChart.Core.Utility;

namespace SciChartPerfTester
{
    public class Log
        : ISciChartLoggerFacade
    {
        public static void D(string msg)
        {
            DebugLog(msg);
        }

        static void DebugLog(string msg)
        {
#if DEBUG
            System.Diagnostics.Debug.WriteLine(msg);
#endif
        }

        void ISciChartLoggerFacade.Log(string formatString, params object[] args)
        {
            D(string.Format(formatString, args));
        }
    }
}
