using System;
using Common.Logging;

namespace Dashboard.Controls
{
    /// <summary>
    /// The notifier's side of adding files to the database: the progress of each file added, and
    /// the Finished event that hands on the files found.
    /// </summary>
    public class NotifierContentControl
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(NotifierContentControl));

        public class OnFinishedEventArgs : EventArgs
        {
            public string[] FilesFound { get; set; }
        }

        public static event EventHandler<OnFinishedEventArgs> Finished;

        /// <summary>
        /// Reports that file is the index-th of count files being added.
        /// </summary>
        public static void UpdateUI(string file, int index, int count)
        {
            log.Debug(string.Format("Adding {0} of {1}: {2}", index, count, file));
        }
    }
}
