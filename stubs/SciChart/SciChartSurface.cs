// Stand-in for the SciChart charting library's chart surface. It is a renderer stand-in: it holds
// its axes and series and asks for redraws, but draws nothing.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

using SciChart.Charting.Visuals.Axes;
using SciChart.Charting.Visuals.RenderableSeries;
using SciChart.Core.Framework;
using SciChart.Core.Utility;

namespace SciChart.Charting.Visuals
{
    /// <summary>
    /// Holds its axes and series as logical children, so their bindings resolve against the
    /// surface's DataContext.
    /// </summary>
    public class SciChartSurface : Control
    {
        private NumericAxis _xAxis;
        private NumericAxis _yAxis;
        private int _suspendCount;

        public SciChartSurface()
        {
            RenderableSeries = new ObservableCollection<FastLineRenderableSeries>();
            RenderableSeries.CollectionChanged += OnRenderableSeriesChanged;
            Loaded += (sender, e) => SciChartLogger.Log("SciChartSurface loaded with {0} series", RenderableSeries.Count);
        }

        public ObservableCollection<FastLineRenderableSeries> RenderableSeries { get; }

        public NumericAxis XAxis
        {
            get { return _xAxis; }
            set { ReplaceLogicalChild(ref _xAxis, value); }
        }

        public NumericAxis YAxis
        {
            get { return _yAxis; }
            set { ReplaceLogicalChild(ref _yAxis, value); }
        }

        protected override IEnumerator LogicalChildren
        {
            get
            {
                return new FrameworkElement[] { _xAxis, _yAxis }.Where(c => c != null)
                    .Concat(RenderableSeries).GetEnumerator();
            }
        }

        /// <summary>
        /// Safe to call off the UI thread: it touches no dependency property. When the last open
        /// suspender is disposed, one redraw is asked for through the Dispatcher.
        /// </summary>
        public UpdateSuspender SuspendUpdates()
        {
            Interlocked.Increment(ref _suspendCount);
            return new UpdateSuspender(ResumeUpdates);
        }

        private void ResumeUpdates()
        {
            if (Interlocked.Decrement(ref _suspendCount) == 0)
            {
                Dispatcher.BeginInvoke(new Action(InvalidateVisual));
            }
        }

        private void ReplaceLogicalChild(ref NumericAxis field, NumericAxis value)
        {
            RemoveLogicalChild(field);
            field = value;
            AddLogicalChild(value);
        }

        private void OnRenderableSeriesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (var oldItem in e.OldItems ?? new object[0])
            {
                RemoveLogicalChild(oldItem);
            }

            foreach (var newItem in e.NewItems ?? new object[0])
            {
                AddLogicalChild(newItem);
            }
        }
    }
}
