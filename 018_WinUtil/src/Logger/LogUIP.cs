using System;
using System.Linq;
using log4net;
using log4net.Core;

namespace WinUtil.Logger
{
    /// <summary>
    /// Writes to the log4net logger named "UserInvolvementProgram", so that logger's appender
    /// configuration decides where events go.
    /// </summary>
    public class LogUIP
    {
        internal ILog m_logger = null;
        internal LoggingEvent m_loggingEvent = null;
        private string m_sLog = string.Empty;

        public LogUIP(System.Type type)
        {
            m_logger = LogManager.GetLogger("UserInvolvementProgram");
            m_loggingEvent = new LoggingEvent(type, m_logger.Logger.Repository, m_logger.Logger.Name, Level.All, string.Empty, null);
        }

        /// <summary>
        /// Every call overwrites the properties of one shared LoggingEvent, then logs it.
        /// </summary>
        public void Log(int userid, Action action, string description)
        {
            m_loggingEvent.Properties["user_id"] = userid;
            m_loggingEvent.Properties["action_id"] = action;
            m_loggingEvent.Properties["date"] = DateTime.Now.Minute;
            m_loggingEvent.Properties["description"] = description;

            this.m_logger.Logger.Log(m_loggingEvent);
        }
    }
}
