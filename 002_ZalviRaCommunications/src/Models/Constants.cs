using System;

namespace ZalviRa.Communications.Models
{
    /// <summary>
    /// A static constants class for our Pipename
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The name of the pipe being used for communication
        /// </summary>
        public const string pipeName = "AVDashboardPipe";
        public const string clientName = "AVRevitPlugin";
        /// <summary>
        /// As a pipe server name, "." means the local machine.
        /// </summary>
        public const string serverName = ".";
        /// <summary>
        /// Enum for operation types
        /// </summary>
        public enum operations { DragDrop, ACK, KILL, SHAKE, CREATE, DOWNLOAD, GetFamfly }

    }
}
