/*
 * Event argument carrying a list of progress reports and a flag saying whether any are present;
 * both are plain settable fields, so whoever raises the event must fill them.
 */
using System;
using System.Collections.Generic;

namespace Validation
{
    public class ProgressEventArgs : EventArgs
    {
        private bool hasProgressReports;
        private List<BenchmarkResults.ProgressReport> progressReports;

        public ProgressEventArgs()
        {
        }

        /// <summary>
        /// Not derived from ProgressReports; setting either one leaves the other unchanged.
        /// </summary>
        public bool HasProgressReports
        {
            get { return hasProgressReports; }
            set { hasProgressReports = value; }
        }

        /// <summary>
        /// Null until assigned, since the constructor sets nothing.
        /// </summary>
        public List<BenchmarkResults.ProgressReport> ProgressReports
        {
            get { return progressReports; }
            set { progressReports = value; }
        }
    }
}
