/*
 * Adapts an NLog logger to the shared ILogger interface and writes each message at Info level.
 * Instances come only from CreateLogger.
 */
using NLog;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class NLogLogger : Shared.Helper.ILogger
    {
        private readonly Logger _logger;

        private NLogLogger(Logger logger)
        {
            _logger = logger;
        }

        public void Log(string message)
        {
            _logger.Info(message);
        }

        public static NLogLogger CreateLogger()
        {
            // Called inside this class, so the logger is named after NLogLogger, not after the
            // caller.
            return new NLogLogger(LogManager.GetCurrentClassLogger());
        }        
    }
}
