/*
 * Offers the PDF Architect install a second time when it was not selected earlier and is not
 * already installed. ExecuteWorkflowStep keeps the shared UserInput and returns a task that stays
 * pending. Either button command writes the answer into that UserInput and then completes the
 * task, which lets the workflow move on. Both commands write to the stored UserInput, so
 * ExecuteWorkflowStep has to run before either of them.
 */
using taldario.Obsidian;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.Workflow;
using NLog;
using taldario.PDFCreator.Setup.Helper.Translations;
using taldario.PDFCreator.Setup.Shared.Helper;
using System.Threading.Tasks;
using System.Windows.Input;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class ArchitectSecondChanceViewModel : TranslatableViewModelBase<ArchitectSecondChanceViewTranslation>, IWorkflowViewModel
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IPdfArchitectTool _pdfArchitectTool;
        /// <summary>
        /// Null until ExecuteWorkflowStep assigns it; both command handlers write the user's answer
        /// into this object that the workflow shares.
        /// </summary>
        private UserInput _userInput;

        public ICommand ContinueWithArchitectCommand
        {
            // Each read of the property builds a new DelegateCommand, but every instance calls the
            // same handler and completes the same task.
            get { return new DelegateCommand(ContinueWithArchitect); }
        }

        public ICommand ContinueWithoutArchitectCommand
        {
            get { return new DelegateCommand(ContinueWithoutArchitect); }
        }

        /// <summary>
        /// Completes once the user picks either button; a second click changes nothing.
        /// </summary>
        private readonly TaskCompletionSource<object> _taskCompletionSource = new TaskCompletionSource<object>();

        public ArchitectSecondChanceViewModel(ITranslationUpdater translationUpdater,
            IPdfArchitectTool pdfArchitectTool)
            : base(translationUpdater)
        {
            _pdfArchitectTool = pdfArchitectTool;
        }

        private void ContinueWithoutArchitect(object obj)
        {
            Logger.Info("User declined PDF Architect install on second chance screen");
            // Records the explicit refusal and also clears the selection flag, so later steps see
            // Architect as not chosen.
            _userInput.PdfArchitectSecondChanceSelection = PdfArchitectSecondChance.NoArchitectSelectionMade;
            _userInput.PdfArchitectIsSelected = false;
            // TrySetResult does not throw when the task has already been completed by an earlier
            // click.
            _taskCompletionSource.TrySetResult(null);
        }

        private void ContinueWithArchitect(object obj)
        {
            Logger.Info("User accepted PDF Architect install on second chance screen");
            _userInput.PdfArchitectIsSelected = true;
            _userInput.PdfArchitectSecondChanceSelection = PdfArchitectSecondChance.ArchitectSelectionYes;

            _taskCompletionSource.TrySetResult(null);
        }

        public bool IsStepRequired(UserInput userInput)
        {
            // Example: Architect not selected and not installed gives true, so the screen is
            // shown; if it is either selected or installed, the step is skipped.
            return !userInput.PdfArchitectIsSelected && !_pdfArchitectTool.IsInstalled();
        }

        public Task ExecuteWorkflowStep(UserInput userInput)
        {
            _userInput = userInput;

            // The workflow waits on this task until one of the two buttons completes it.
            return _taskCompletionSource.Task;
        }

        public CloseButtonAction CloseButton()
        {
            // Closing the window during this step uses the warning variant of the close action.
            return CloseButtonAction.CloseWithWarning;
        }
    }
}
