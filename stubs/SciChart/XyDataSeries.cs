// Stand-in for the SciChart charting library's X-Y data series: it really holds the points, under
// a lock, since an update task writes while the UI thread may read.
using System.Collections.Generic;
using System.Threading;

using SciChart.Core.Framework;

namespace SciChart.Charting.Model.DataSeries
{
    /// <summary>
    /// A list of X-Y points. With FifoCapacity set, Append keeps only the newest that many points.
    /// </summary>
    public class XyDataSeries<TX, TY>
    {
        private readonly object _syncRoot = new object();
        private readonly List<TX> _xValues;
        private readonly List<TY> _yValues;

        public XyDataSeries(int capacity)
        {
            _xValues = new List<TX>(capacity);
            _yValues = new List<TY>(capacity);
        }

        public int? FifoCapacity { get; set; }

        /// <summary>
        /// Kept as set; the stand-in stores points in the order they come, sorted or not.
        /// </summary>
        public bool AcceptsUnsortedData { get; set; }

        public void Append(IEnumerable<TX> xValues, IEnumerable<TY> yValues)
        {
            lock (_syncRoot)
            {
                _xValues.AddRange(xValues);
                _yValues.AddRange(yValues);
                var excess = _xValues.Count - (FifoCapacity ?? _xValues.Count);
                if (excess > 0)
                {
                    _xValues.RemoveRange(0, excess);
                    _yValues.RemoveRange(0, excess);
                }
            }
        }

        /// <summary>
        /// Replaces the Y value at index; throws ArgumentOutOfRangeException outside the series.
        /// </summary>
        public void Update(int index, TY yValue)
        {
            lock (_syncRoot)
            {
                _yValues[index] = yValue;
            }
        }

        /// <summary>
        /// Holds the series' lock until the suspender is disposed on the same thread, so a batch
        /// of updates is seen whole.
        /// </summary>
        public UpdateSuspender SuspendUpdates()
        {
            Monitor.Enter(_syncRoot);
            return new UpdateSuspender(() => Monitor.Exit(_syncRoot));
        }
    }
}
