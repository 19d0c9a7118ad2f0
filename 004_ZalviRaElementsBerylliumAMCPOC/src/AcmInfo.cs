/*
 * Holds the machine, ID, name and port of one ACM entry, and formats them as four labelled lines.
 */
using System.Text;

namespace ZalviRa.Elements.Beryllium.AMCPOC
{
    public class AcmInfo
    {
        #region Public Properties

        public virtual string MachineName { get; set; }
        public virtual string AcmId { get; set; }
        public virtual string AcmName { get; set; }
        public virtual short Port { get; set; }

        #endregion Public Properties

        #region Public Methods

        public override string ToString()
        {
            var sb = new StringBuilder();
            // Each AppendLine adds Environment.NewLine, so the returned text ends with a line
            // break after the port.
            sb.AppendLine(string.Format("Name: {0}", AcmName))
                .AppendLine(string.Format("ID: {0}", AcmId))
                .AppendLine(string.Format("Machine: {0}", MachineName))
                .AppendLine(string.Format("Port: {0}", Port));

            return sb.ToString();
        }

        /// <summary>
        /// Two entries are equal only when all four properties match; null or any other type gives
        /// false. Strings compare by value, so two null names count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is AcmInfo))
            {
                return false;
            }
            var cmp = obj as AcmInfo;
            if ((cmp.AcmId == AcmId) && (cmp.AcmName == AcmName) && (cmp.MachineName == MachineName) && (cmp.Port == Port))
            {
                return true;
            }

            return false;
        }

        #endregion Public Methods
    }
}
