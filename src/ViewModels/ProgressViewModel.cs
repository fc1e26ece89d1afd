/*
 * Shows install progress while the setup runner installs. ExecuteWorkflowStep subscribes to the
 * runner's action and progress events, starts the install and finishes only when both the install
 * and MinimumDisplayTimeTask are done. When the runner returns, its exit code, exit reason and
 * result are written to the shared setup status for later steps to read, and the progress bar is
 * filled.
 */
using taldario.Obsidian;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Helper.Translations;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class ProgressViewModel : TranslatableViewModelBase<ProgressViewTranslation>, IWorkflowViewModel
    {
        private UserInput _userInput;
        private readonly TaskCompletionSource<object> _taskCompletionSource = new TaskCompletionSource<object>();

        private readonly ISetupRunner _setupRunner;
        private readonly ISetupStatusProvider _setupStatusProvider;
        virtual public bool ShowAdPanel { get; set; }

        /// <summary>
        /// Already complete here, so the install alone decides when the step ends; a subclass can
        /// override it to keep the page up longer.
        /// </summary>
        virtual public Task MinimumDisplayTimeTask { get; } = Task.CompletedTask;

        public bool IsRunning { get; private set; } = true;

        private string _currentActionName = "";

        private int _progress;
        private int _progressTotal;

        public ProgressViewModel(ITranslationUpdater translationUpdater, ISetupRunner setupRunner, ISetupStatusProvider setupStatusProvider)
            : base(translationUpdater)
        {
            _setupRunner = setupRunner;
            _setupStatusProvider = setupStatusProvider;
        }

        public string CurrentActionName
        {
            get => _currentActionName;
            set { SetProperty(ref _currentActionName, value); }
        }

        public int Progress
        {
            get => _progress;
            private set { SetProperty(ref _progress, value); }
        }

        public int ProgressTotal
        {
            get => _progressTotal;
            set { SetProperty(ref _progressTotal, value); }
        }

        public bool IsStepRequired(UserInput userInput)
        {
            return true;
        }

        virtual public async Task ExecuteWorkflowStep(UserInput userInput)
        {
            _userInput = userInput;

            // The runner's events drive the bound action name and progress values while the
            // install runs.
            _setupRunner.CurrentActionChanged += (sender, action) => { CurrentActionName = action; };
            _setupRunner.ProgressPercentageChanged += (sender, progress) =>
            {
                Progress = progress.Current;
                ProgressTotal = progress.Total;
            };


            var installTask = RunInstall();
            // Both tasks must finish; an exception from the install propagates to the caller.
            await Task.WhenAll(installTask, MinimumDisplayTimeTask);
        }

        public CloseButtonAction CloseButton()
        {
            return CloseButtonAction.Hidden;
        }

        private async Task RunInstall()
        {
            var status = _setupStatusProvider.Status;
            // Reset to Unknown before the install; the real reason is written only once the runner
            // returns.
            status.ExitReason = ExitReason.Unknown;
            
            var installResult =  await _setupRunner.RunInstall(_userInput);
            
            status.MsiExitCode = installResult.ExitCode;
            status.ExitReason = installResult.ExitReason;
            status.Result = installResult.SetupResult;
            // The status is marked completed only after all result fields are set.
            status.IsCompleted = true;
            
            // Fills the bar whatever value was last reported; for example, 87 of 100 becomes 100
            // of 100.
            Progress = ProgressTotal;
            CurrentActionName = Translation.PleaseWait;
            // SetResult throws if the source is already complete, so this path can complete it
            // only once.
            _taskCompletionSource.SetResult(null);
        }
    }
}
