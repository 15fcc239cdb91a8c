/*
 * Holds two process-wide loggers that start as NullLogger.Instance. Logging through them does
 * nothing until a host assigns real loggers, and the setters accept any value.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

namespace Common.Business.Global.CPM2.Messages
{
    public static class Static
    {
        private static ILogger _logger = NullLogger.Instance;
        private static ILogger _progressUpdater = NullLogger.Instance;
        public static ILogger Logger
        {
            get { return _logger; }
            set { _logger = value; }
        }
        public static ILogger ProgressUpdater
        {
            get { return _progressUpdater; }
            set { _progressUpdater = value; }
        }
    }
}
