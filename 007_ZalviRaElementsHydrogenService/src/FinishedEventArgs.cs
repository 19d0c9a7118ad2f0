using System;

namespace ZalviRa.Elements.Hydrogen.Service
{
    /// <summary>
    /// What a finished scan found, handed to ScanService.Finished.
    /// </summary>
    public class FinishedEventArgs : EventArgs
    {
        public string[] FoldersContainingFiles { get; set; }
        public string[] FilesFounds { get; set; }
        public int TotalFoldersScanned { get; set; }
    }
}
