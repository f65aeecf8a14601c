using System;
using System.Linq;
using System.Threading;
using System.Windows;
using GalaSoft.MvvmLight;
using SciChart.Charting.Model.DataSeries;
using SciChart.Charting.Visuals;
using System.Threading.Tasks;
using SciChart.Data.Model;

namespace SciChartPerfTester.ViewModel
{
    /// <summary>
    /// Streams a rising and falling signal into one fixed-size series on a background task, writing
    /// each value at a sweeping index and blanking a point a gap ahead of it.
    /// </summary>
    public class ChartViewModel
        : ViewModelBase
    {
        /// <summary>
        /// Guards Start and Stop so two callers cannot both launch or both tear down the update
        /// task.
        /// </summary>
        object _syncObject = new object();
        Task<bool> _updateTask;

        // DataSource Delta is the amount to increment sourceValue on every render
        double _sourceDelta = _SourceDelta;
        /// <summary>
        /// The sign of _sourceDelta flips at the limits, while this constant keeps the step size
        /// itself.
        /// </summary>
        const double _SourceDelta = 0.005;
        // These are the min and max values that sourceValue is allowed to reach before the sign of sourceDelta is flipped
        const double _MinSourceValue = -0.5;
        const double _MaxSourceValue = 1.5;
        /// <summary>
        /// Points generated per second of elapsed time, independent of the sleep interval.
        /// </summary>
        const double _DataFrequency = 250.0;
        double _sourceValue;

        // The size used to separate the render wave from the "erase" wave
        int _gapSize = 50;

        // Bool used to toggle which chart is rendered.
        bool _renderDataA = true;

        // Sleep time between updates
        int _timeToSleepInMs = 40;

        // The index in DataSeries on which to write
        int _currentIndex;

        // Use to determine if the charts are running or not
        bool _isRunning;

        // The number of points to use on the chart series (keep number of points per chart consistent for performance testing)
        int _numPointsPerSeries;

        // The source data series that is on the chart
        XyDataSeries<int, double> _dataSeriesA;

        System.Windows.Visibility _diagnosticsVisibility;

        public ChartViewModel(int numPointsPerSeries)
        {
            NumPointsPerSeries = numPointsPerSeries;
        }

        public bool IsRunning
        {
            get { return _isRunning; }
            private set { Set("IsRunning", ref _isRunning, value); }
        }

        public int NumPointsPerSeries
        {
            get
            {
                return _numPointsPerSeries;
            }
            set
            {
                if (Set("NumPointsPerSeries", ref _numPointsPerSeries, value))
                {
                    ReinitializeSeries();

                    // Since XRange is based off NumPointsPerSeries we should update it now
                    RaisePropertyChanged("XRange");
                }
            }
        }

        public XyDataSeries<int, double> DataSeriesA
        {
            get
            {
                return _dataSeriesA;
            }
            private set
            {
                Set("DataSeriesA", ref _dataSeriesA, value);
            }
        }

        public IRange XRange
        {
            get
            {
                return new DoubleRange(0.0, NumPointsPerSeries);
            }
        }

        public int TimeToSleepInMs
        {
            get { return this._timeToSleepInMs; }
            set { this.Set("TimeToSleepInMs", ref this._timeToSleepInMs, value); }
        }

        public System.Windows.Visibility DiagnosticsVisibility
        {
            get
            {
                return this._diagnosticsVisibility;
            }

            set
            {
                this.Set("DiagnosticsVisibility", ref this._diagnosticsVisibility, value);
            }
        }

        public void Start()
        {
            lock (_syncObject)
            {
                Log.D("Starting chart...");

                if (IsRunning)
                {
                    Log.D("Attempting to start an already started VM.");
                    return;
                }

                // The running flag is flipped first, so the update loop sees it on its first pass
                IsRunning = true;

                // LongRunning gives the loop its own thread rather than holding a pool thread for
                // as long as the chart runs.
                _updateTask = Task.Factory.StartNew(() => UpdateTaskFunction(), TaskCreationOptions.LongRunning);
            }
        }

        public void Stop()
        {
            lock (_syncObject)
            {
                Log.D("Stopping chart...");

                if (!IsRunning)
                {
                    Log.D("Attempting to stop a non-running VM.");
                    return;
                }

                // Flip the running bool... the update loop ends on its next pass
                IsRunning = false;

                // Waits 1.5 sleep intervals (40 ms gives 60 ms) for the loop to see the
                // cleared flag.
                if (!_updateTask.Wait(TimeSpan.FromMilliseconds(TimeToSleepInMs * _MaxSourceValue)))
                {
                    // If the update task doesn't stop in time, we wait for it to end before
                    // disposing it, so it cannot go on writing after Stop returns
                    try
                    {
                        _updateTask.Wait();
                        _updateTask.Dispose();
                    }
                    catch (Exception e)
                    {
                        Log.D(string.Format("Exception on stopping: {0}", e));
                    }
                }
            }
        }

        /// <summary>
        /// Stops any running update first, because the loop would otherwise keep writing into the
        /// series that is being replaced.
        /// </summary>
        void ReinitializeSeries()
        {
            if (IsRunning)
            {
                Stop();
            }

            _currentIndex = 0;
            // The capacity and FIFO capacity both match the point count, so the series never grows
            // beyond one screen of data.
            DataSeriesA = new XyDataSeries<int, double>(NumPointsPerSeries) { FifoCapacity = NumPointsPerSeries };
            // The gap is a tenth of the points, so 1000 points gives an erased span of 100.
            _gapSize = (int)Math.Round(NumPointsPerSeries / 10.0);
            // Unsorted data is accepted because points are rewritten in place at arbitrary
            // indices.
            DataSeriesA.AcceptsUnsortedData = true;

            // Fill the series with NaN values to prepare for time-series based updates
            var indices = Enumerable.Range(0, NumPointsPerSeries);
            var yValues = indices.Select(i => double.NaN);

            DataSeriesA.Append(indices, yValues);
        }

        bool UpdateTaskFunction()
        {
            Log.D("Starting update function...");
            var previousTime = DateTime.Now;
            var fractionalPointsToRender = 0.0;

            try
            {
                while (IsRunning)
                {
                    var currentTime = DateTime.Now;
                    var dt = currentTime.Subtract(previousTime);
                    // At 250 points per second, a 40 ms pass gives exactly 10 points and a 45 ms
                    // pass gives 11.25.
                    var exactNumPointsToRender = _DataFrequency * dt.TotalSeconds;
                    // The fractional parts are carried between passes so that no points are lost
                    // to truncation. Four passes of .25 add up to one extra point.
                    fractionalPointsToRender += (exactNumPointsToRender - (int)exactNumPointsToRender);
                    var numPointsToRender = (int)exactNumPointsToRender;
                    if (fractionalPointsToRender >= 1)
                    {
                        numPointsToRender += (int)fractionalPointsToRender;
                        fractionalPointsToRender -= (int)fractionalPointsToRender;
                    }

                    // Appends are sized by the actual elapsed time, so a late wake-up still keeps
                    // the data rate steady.
                    AppendPoints(numPointsToRender);

                    previousTime = currentTime;

                    // Adjust sleep time as required to fill appripriate amount of information
                    Thread.Sleep(TimeToSleepInMs);
                }
            }
            catch (Exception e)
            {
                Log.D("Exception caught: " + e);
            }

            Log.D("Update function complete.");

            return true;
        }

        /// <summary>
        /// Set by ChartControl when its DataContext changes. AppendPoints needs this to be
        /// non-null.
        /// </summary>
        public SciChartSurface SciChartSurface
        {
            get;
            set;
        }

        void AppendPoints(int numPointsToRender)
        {
            // The surface and the series are both suspended, so a batch of updates triggers one
            // redraw instead of one per point.
            using (SciChartSurface.SuspendUpdates())
            {
                using (DataSeriesA.SuspendUpdates())
                {
                    for (var i = 0; i < numPointsToRender; i++)
                    {
                        // If current index is more than the size of data then reset it back to 0
                        if (_currentIndex >= NumPointsPerSeries)
                        {
                            Log.D("Reseting currentIndex");
                            _currentIndex = 0;
                        }

                        // The value is captured before the limit check, so one step past a limit
                        // is still plotted.
                        var sourceValue = _sourceValue += _sourceDelta;

                        // If source value exceeds max value or min value flip the sign of _sourceDelta
                        if (_sourceValue >= _MaxSourceValue)
                        {
                            _sourceDelta = -_SourceDelta;
                        }
                        else if (_sourceValue <= _MinSourceValue)
                        {
                            _sourceDelta = _SourceDelta;
                        }

                        try
                        {
                            if (_renderDataA)
                            {
                                DataSeriesA.Update(_currentIndex, sourceValue);
                                // The modulo wraps the erase point to the start once the trace
                                // nears the end, which keeps the gap ahead of the trace.
                                DataSeriesA.Update((_currentIndex + _gapSize)%NumPointsPerSeries, double.NaN);
                            } else
                            {
                                DataSeriesA.Update((_currentIndex + _gapSize)%NumPointsPerSeries, double.NaN);
                            }
                        }
                        catch (Exception e)
                        {
                            Log.D("Exception caught: " + e);
                            Log.D("_currentIndex: " + _currentIndex);

                            // If an update throws, the sweep restarts at 0 and _renderDataA
                            // toggles. While it is false, only the erase points are written.
                            _currentIndex = 0;
                            _renderDataA = !_renderDataA;
                        }

                        // Move the currentIndex forwards so we can update the next point...
                        _currentIndex++;
                    }
                }
            }
        }
    }
}
