/*
 * Sets NLog to write Info and above from every logger to PDFCreator-Setup.log. At the end of setup
 * it copies that log, with the MSI log appended, to a folder chosen by the exit reason.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NLog;
using NLog.Config;
using NLog.Targets;
using taldario.PDFCreator.Setup.GUI.Workflow;
using SystemInterface.IO;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class LoggingHelper : ILoggingHelper
    {
        private readonly IFile _file;
        public string LogFilename => "PDFCreator-Setup.log";

        public LoggingHelper(IFile file)
        {
            _file = file;
        }

        public void InitLogging()
        {
            var config = new LoggingConfiguration();

            var fileTarget = new FileTarget
            {
                Name = "log",
                FileName = LogFilename,
            };

            config.LoggingRules.Add(new LoggingRule("*", LogLevel.Info, fileTarget));

            // Assigning the configuration replaces any earlier NLog configuration and reconfigures
            // existing loggers.
            LogManager.Configuration = config;
        }

        public void CopyLogFilesToFolder(UserInput userInput, ExitReason exitReason, string msiLogFile)
        {
            // Any read or write error is swallowed, so copying logs never fails the setup; the
            // copy is simply missing.
            try
            {
                // On success the log goes to the chosen install directory. On any other exit it
                // goes to the user's temp folder.
                var logDir = exitReason.IsSuccess() ? userInput.InstallDirectory : System.IO.Path.GetTempPath();

                var linesToWrite = _file.ReadAllLines(LogFilename, Encoding.UTF8).ToList();

                // A null or missing MSI log is skipped, leaving only the setup log lines.
                if ((msiLogFile != null) && _file.Exists(msiLogFile))
                {
                    var lines = _file.ReadAllLines(msiLogFile);
                    linesToWrite.AddRange(lines);
                }

                var destinationPath = PathSafe.Combine(logDir, LogFilename);

                _file.WriteAllLines(destinationPath, linesToWrite.ToArray());
            }
            catch
            {
            }
        }
    }
}
