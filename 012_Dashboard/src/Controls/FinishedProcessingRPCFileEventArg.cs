/*
 * These classes carry the outcome of processing a file: flags for which kinds of content were
 * found and, in the derived class, the resulting Contents list.
 */
using System.Collections.Generic;
using ZalviRa.Elements.Hydrogen.Domain;

namespace Dashboard.Controls
{
    public class FinishedProcessingRPCFileEventArg
    {
        public bool CustomContentFound { get; set; }
        public bool RFAContentFound { get; set; }
    }

    public class FinishedProcessingRPCFileListEventArg : FinishedProcessingRPCFileEventArg
    {
        public IList<Contents> contentList { get; set; }

    }
}
