/*
 * Holds the setup while Windows Installer or one of the product's own applications is running,
 * which it detects through named global mutexes. IsStepRequired reports whether any of the four
 * mutexes exists. ExecuteWorkflowStep then finds the first existing mutex in list order, shows its
 * warning text, and waits for it to be released. After each wait it rescans the whole list, and
 * the step ends only when a full pass finds none.
 */
using taldario.Obsidian;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Helper.Translations;
using NLog;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class CheckForRunningAppsViewModel : TranslatableViewModelBase<CheckForRunningAppsTranslations>, IWorkflowViewModel
    {
        private readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly IMutexHelper _mutexHelper;
        private string _warningMessage;

        public CheckForRunningAppsViewModel(ITranslationUpdater translationUpdater, IMutexHelper mutexHelper)
            : base(translationUpdater)
        {
            _mutexHelper = mutexHelper;
            // List order decides which warning shows first when several apps are running. Each
            // message is a Func, so the translation is read when the warning is displayed rather
            // than when the view model is built.
            _mutexList = new List<Tuple<string, Func<string>>>
            {
                new Tuple<string, Func<string>>(MsiMutexName, () => Translation.MsiIsRunning),
                new Tuple<string, Func<string>>(PdfCreatorMutexName, () => Translation.FormatAppIsRunning("PDFCreator")),
                new Tuple<string, Func<string>>(HotFolderMutexName, () => Translation.FormatAppIsRunning("HotFolder")),
                new Tuple<string, Func<string>>(Images2PdfMutexName, () => Translation.FormatAppIsRunning("Images2PDF"))
            };
        }

        /// <summary>
        /// The Global\ prefix puts these names in the global kernel namespace, so mutexes held in
        /// other user sessions are seen too.
        /// </summary>
        public const string MsiMutexName = @"Global\_MSIExecute";
        public const string PdfCreatorMutexName = @"Global\PDFCreator-137a7751-1070-4db4-a407-83c1625762c7";
        public const string HotFolderMutexName = @"Global\HotFolder-c89655c8-6664-47cc-a579-43602aff330f";
        public const string Images2PdfMutexName = @"Global\Images2PDF-84deb3bb-9466-46fe-926c-edefd11d0924";

        private readonly List<Tuple<string, Func<string>>> _mutexList;

        public bool IsStepRequired(UserInput userInput)
        {
            return IsOtherAppRunning();
        }

        private bool IsOtherAppRunning()
        {
            _logger.Debug("Checking if any setup blocking applications are running");
            // Short-circuit evaluation stops at the first mutex that exists.
            return _mutexHelper.Exists(MsiMutexName) ||
                   _mutexHelper.Exists(PdfCreatorMutexName) ||
                   _mutexHelper.Exists(HotFolderMutexName) ||
                   _mutexHelper.Exists(Images2PdfMutexName);
        }

        public string WarningMessage
        {
            get { return _warningMessage; }
            set
            {
                _warningMessage = value;
                // Raised by hand so the bound warning text refreshes each time a different app is
                // waited on.
                RaisePropertyChanged(nameof(WarningMessage));
            }
        }

        private async Task CheckForRunningApps()
        {
            // The body is empty on purpose. The loop repeats while the last pass had to wait, so
            // if PDFCreator closes but an MSI run has started meanwhile, the next pass catches it.
            while(await WaitForRunningApps(_mutexList)) { }
        }

        /// <summary>
        /// Returns true after waiting on the first existing mutex, or false when no listed mutex
        /// exists.
        /// </summary>
        private async Task<bool> WaitForRunningApps(List<Tuple<string, Func<string>>> mutexList)
        {
            foreach (var mutex in mutexList)
            {
                var name = mutex.Item1;

                if (_mutexHelper.Exists(name))
                {
                    WarningMessage = mutex.Item2();

                    _logger.Info($"Waiting for application with mutex {name} to close");
                    await _mutexHelper.WaitForMutex(name);

                    // Returns right after a single wait instead of moving on down the list, so
                    // entries earlier in the list are checked again.
                    return true;
                }
            }
            return false;
        }

        public async Task ExecuteWorkflowStep(UserInput userInput)
        {
            // Completes only once a full pass finds none of the listed mutexes.
            await CheckForRunningApps();
        }

        public CloseButtonAction CloseButton()
        {
            return CloseButtonAction.CloseWithWarning;
        }
    }
}
