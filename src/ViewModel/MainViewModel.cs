/*
 * Holds the app-wide settings for a set of chart view models and pushes each change down to them.
 * Changing NumCharts grows or shrinks the Charts collection from its end. The point count, sleep
 * time and diagnostics flag are copied onto every existing chart, and new charts start from the
 * current values. The start and stop commands fan out over all charts through one parallel helper,
 * so each chart runs or halts on its own.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using SciChart.Drawing.DirectX.Context.D3D10;

namespace SciChartPerfTester.ViewModel
{
    public class MainViewModel : ViewModelBase
    {
        private bool _showDiagnostics = true;
        private int _numCharts = 2;
        private int _numPointsPerChart = 1000;
        private int _timeToSleepInMs = 40;

        /// <summary>
        /// Charts must exist before InitializeCharts runs, since it compares NumCharts against
        /// Charts.Count; with the defaults this builds two stopped charts of 1000 points each.
        /// </summary>
        public MainViewModel()
        {
            // The GPU and DirectX 10 support checks are only logged at run time, not in the
            // designer.
            if (!IsInDesignMode)
            {
                Log.D(string.Format("Direct3D10CompatibilityHelper.HasDirectX10CapableGpu: {0}", Direct3D10CompatibilityHelper.HasDirectX10CapableGpu));
                Log.D(string.Format("Direct3D10CompatibilityHelper.HasDirectX10RuntimeInstalled: {0}", Direct3D10CompatibilityHelper.HasDirectX10RuntimeInstalled));
                Log.D(string.Format("Direct3D10CompatibilityHelper.IsSupportedOperatingSystem: {0}", Direct3D10CompatibilityHelper.IsSupportedOperatingSystem));
                Log.D(string.Format("Direct3D10CompatibilityHelper.SupportsDirectX10: {0}", Direct3D10CompatibilityHelper.SupportsDirectX10));
            }

            StartChartsCommand = new RelayCommand(DoStartCharts);
            StopChartsCommand = new RelayCommand(DoStopCharts);

            Charts = new ObservableCollection<ChartViewModel>();
            InitializeCharts();

            // _showDiagnostics starts true, so the first charts are built Visible; this change to
            // false makes Set report a change and collapses every chart's diagnostics.
            ShowDiagnostics = false;
        }

        public ICommand StartChartsCommand { get; private set; }

        public ICommand StopChartsCommand { get; private set; }

        public bool ShowDiagnostics
        {
            get { return _showDiagnostics; }
            set
            {
                if (Set("ShowDiagnostics", ref _showDiagnostics, value))
                {
                    DoOnAllCharts(c => c.DiagnosticsVisibility = VisFromBool(_showDiagnostics));
                }
            }
        }

        static Visibility VisFromBool(bool b)
        {
            // Collapsed rather than Hidden, so hidden diagnostics take no layout space.
            return (b) ? Visibility.Visible : Visibility.Collapsed;
        }

        public int NumCharts
        {
            get { return _numCharts; }
            set
            {
                if (Set("NumCharts", ref _numCharts, value))
                {
                    InitializeCharts();
                }
            }
        }

        public int NumPointsPerChart
        {
            get { return _numPointsPerChart; }
            set 
            {
                // Each chart's setter rebuilds its series, which stops a running chart first, and
                // the chart is not restarted afterwards.
                if (Set("NumPointsPerChart", ref _numPointsPerChart, value))
                {
                    UpdatePointsPerChart();
                }
            }
        }

        public int TimeToSleepInMs
        {
            get { return this._timeToSleepInMs; }
            set
            {
                // Running update loops pick up the new value on their next sleep, and each chart's
                // Stop timeout scales with it.
                if (this.Set("TimeToSleepInMs", ref this._timeToSleepInMs, value))
                {
                    this.UpdateSleepTimePerChart();
                }
            }
        }

        public ObservableCollection<ChartViewModel> Charts { get; private set; }

        void InitializeCharts()
        {
            // Remove any extra charts if needed
            while (NumCharts < Charts.Count)
            {
                // Charts are removed from the end, and each is stopped first so its update task
                // ends; going from 4 to 1, for example, stops and removes three charts.
                var last = Charts.Last();
                last.Stop();
                Charts.Remove(last);
            }

            // Then add new charts to bring count up to the required value
            while (NumCharts > Charts.Count)
            {
                // New charts are created stopped, even while the others are running.
                var newChart = new ChartViewModel(this.NumPointsPerChart) {DiagnosticsVisibility = VisFromBool(this.ShowDiagnostics), TimeToSleepInMs = this.TimeToSleepInMs };
                Charts.Add(newChart);
            }
        }

        void UpdatePointsPerChart()
        {
            DoOnAllCharts(c => c.NumPointsPerSeries = NumPointsPerChart);
        }

        void UpdateSleepTimePerChart()
        {
            DoOnAllCharts(c => c.TimeToSleepInMs = this.TimeToSleepInMs);
        }

        void DoStartCharts()
        {
            DoOnAllCharts(c => c.Start());
        }

        void DoStopCharts()
        {
            DoOnAllCharts(c => c.Stop());
        }

        void DoOnAllCharts(Action<ChartViewModel> action)
        {
            // Runs the action on each chart in parallel, so actions must not depend on chart
            // order. Stop blocks each chart until its update loop ends, and those waits overlap
            // here.
            Charts.AsParallel().ForAll(c=>action(c));
        }
    }
}
