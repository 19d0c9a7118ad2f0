// Stand-in for Common.Logging.Log4Net (not served): the factory adapter the Dashboard's App.config
// names, handing Common.Logging's loggers on to log4net.
using System;
using Common.Logging.Factory;

namespace Common.Logging.Log4Net
{
    public class Log4NetLoggerFactoryAdapter : AbstractCachingLoggerFactoryAdapter
    {
        /// <summary>
        /// With configType INLINE, log4net reads its own section of the application's config file.
        /// </summary>
        public Log4NetLoggerFactoryAdapter(Common.Logging.Configuration.NameValueCollection properties)
            : base(true)
        {
            if (properties != null && string.Equals(properties["configType"], "INLINE", StringComparison.OrdinalIgnoreCase))
            {
                log4net.Config.XmlConfigurator.Configure();
            }
        }

        protected override ILog CreateLogger(string name)
        {
            return new Log4NetLogger(log4net.LogManager.GetLogger(name));
        }

        private class Log4NetLogger : AbstractLogger
        {
            private readonly log4net.ILog m_log;

            public Log4NetLogger(log4net.ILog log)
            {
                m_log = log;
            }

            public override bool IsTraceEnabled { get { return m_log.IsDebugEnabled; } }
            public override bool IsDebugEnabled { get { return m_log.IsDebugEnabled; } }
            public override bool IsInfoEnabled { get { return m_log.IsInfoEnabled; } }
            public override bool IsWarnEnabled { get { return m_log.IsWarnEnabled; } }
            public override bool IsErrorEnabled { get { return m_log.IsErrorEnabled; } }
            public override bool IsFatalEnabled { get { return m_log.IsFatalEnabled; } }

            protected override void WriteInternal(LogLevel level, object message, Exception exception)
            {
                switch (level)
                {
                    case LogLevel.Fatal:
                        m_log.Fatal(message, exception);
                        break;
                    case LogLevel.Error:
                        m_log.Error(message, exception);
                        break;
                    case LogLevel.Warn:
                        m_log.Warn(message, exception);
                        break;
                    case LogLevel.Info:
                        m_log.Info(message, exception);
                        break;
                    default:
                        m_log.Debug(message, exception);
                        break;
                }
            }
        }
    }
}
