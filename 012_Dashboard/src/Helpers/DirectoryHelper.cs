using System.IO;

using Common.Logging;

namespace Dashboard.Helpers
{
    /// <summary>
    /// Folder chores at start-up: the image cache and left-over downloads.
    /// </summary>
    public static class DirectoryHelper
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DirectoryHelper));

        /// <summary>
        /// Makes sure the shared image cache folder exists.
        /// </summary>
        public static void ValidateImageCache()
        {
            try
            {
                System.IO.Directory.CreateDirectory(WinUtil.Directory.CommonApplicationDataImgCache);
            }
            catch (System.Exception ex)
            {
                log.Error("Could not create the image cache - " + ex.Message);
            }
        }

        /// <summary>
        /// Deletes the *.download files an interrupted download left in the folder.
        /// </summary>
        public static void RemoveUnfinishedDownloads(string directory)
        {
            if (string.IsNullOrEmpty(directory) || !System.IO.Directory.Exists(directory))
                return;
            foreach (string file in System.IO.Directory.GetFiles(directory, "*.download"))
            {
                try
                {
                    File.Delete(file);
                }
                catch (IOException ex)
                {
                    log.Warn("Could not delete unfinished download " + file + " - " + ex.Message);
                }
            }
        }

        /// <summary>
        /// The full path of a folder, without a trailing separator (a root keeps its own), as
        /// Path.GetDirectoryName gives a file's folder; null or empty stays as it is.
        /// </summary>
        public static string GetQualifiedPath(string path)
        {
            if (string.IsNullOrEmpty(path))
                return path;
            path = Path.GetFullPath(path);
            if (path.Length > Path.GetPathRoot(path).Length)
                path = path.TrimEnd(Path.DirectorySeparatorChar);
            return path;
        }
    }
}
