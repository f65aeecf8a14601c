// Stand-in for the SciChart charting library's update suspender.
using System;
using System.Threading;

namespace SciChart.Core.Framework
{
    /// <summary>
    /// Returned by SuspendUpdates; disposing it resumes updates, once.
    /// </summary>
    public sealed class UpdateSuspender : IDisposable
    {
        private Action _resume;

        public UpdateSuspender(Action resume)
        {
            _resume = resume;
        }

        public void Dispose()
        {
            var resume = Interlocked.Exchange(ref _resume, null);
            if (resume != null)
            {
                resume();
            }
        }
    }
}
