/*
 * Writes Info-level events to the log4net logger named "UserInvolvementProgram", with an empty
 * message; the user id, action, local time and description travel as event properties.
 */
using System;
using System.Linq;
using log4net;
using log4net.Core;

namespace WinUtil.Logger
{
    public class LogUIP
    {
        internal ILog m_logger = null;
        private string m_sLog = string.Empty;
        /// <summary>
        /// Passed as the declaring type of every event this instance creates.
        /// </summary>
        private System.Type m_type = null;

        public LogUIP(System.Type type)
        {
            m_logger = LogManager.GetLogger("UserInvolvementProgram");
            m_type = type;
        }

        /// <summary>
        /// Every call fills the properties of a new LoggingEvent, then logs it.
        /// </summary>
        public void Log(int userid, Action action, string description)
        {
            LoggingEvent loggingEvent = new LoggingEvent(m_type, m_logger.Logger.Repository, m_logger.Logger.Name, Level.Info, string.Empty, null);
            loggingEvent.Properties["user_id"] = userid;
            loggingEvent.Properties["action_id"] = action;
            loggingEvent.Properties["date"] = DateTime.Now;
            loggingEvent.Properties["description"] = description;

            this.m_logger.Logger.Log(loggingEvent);
        }
    }
}
