/*
 * Adapts log4net to the ILogger interface: each instance looks up a log4net logger by name once,
 * at construction, and passes each message unchanged to the call for the same level.
 */
using log4net;

namespace LifeBookCreator.Common.Logging
{
    internal class Log4NetLogger : ILogger
    {
        private readonly ILog logger;

        /// <summary>
        /// A logger made without a name shares one log4net logger with every other unnamed
        /// instance.
        /// </summary>
        public Log4NetLogger()
        {
            this.logger = log4net.LogManager.GetLogger("Default");
        }

        public Log4NetLogger(string name)
        {
            this.logger = log4net.LogManager.GetLogger(name);
        }

        public void Debug(string message)
        {
            this.logger.Debug(message);
        }

        public void Error(string message)
        {
            this.logger.Error(message);
        }

        public void Info(string message)
        {
            this.logger.Info(message);
        }

        public void Warn(string message)
        {
            this.logger.Warn(message);
        }
    }
}
