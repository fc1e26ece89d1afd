/*
 * Hosts the setup window and drives the workflow. Run walks the injected steps in order; for each
 * required step it puts that step's content and close-button behaviour into the window and awaits
 * the step before going on. Any exception from a step stops the walk and switches the window to
 * the error step. The close command either closes at once or, for steps that want a warning, first
 * asks the user through the interaction request; closing itself is only signalled through
 * ClosingRequest. The shared setup status records the current step and supplies the exit reason.
 */
using NLog;
using taldario.Obsidian;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Helper.Translations;
using taldario.PDFCreator.Setup.Shared.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class MainWindowViewModel : TranslatableViewModelBase<MainWindowTranslation>
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IPDFCreatorVersionHelper _versionHelper;
        private readonly ISetupStatusProvider _setupStatusProvider;
        private readonly IErrorStep _errorStep;
        /// <summary>
        /// Copied to a list once; its order is the order in which the pages appear.
        /// </summary>
        private readonly IList<IWorkflowStep> _steps;
        private UserControl _windowContent;
        private CloseButtonAction _closeButtonAction;
        public IInteractionRequest InteractionRequest { get; }
        public IEditionProperties EditionProperties { get; }

        public string SetupVersion => "PDFCreator " + _versionHelper.FormatWithThreeDigits();

        /// <summary>
        /// Read live from the shared status, which the progress step fills in after the install.
        /// </summary>
        public ExitReason ExitReason => _setupStatusProvider.Status.ExitReason;

        public UserControl WindowContent
        {
            get => _windowContent;
            set
            {
                _windowContent = value;
                RaisePropertyChanged(nameof(WindowContent));
            }
        }

        public event EventHandler ClosingRequest;

        public AsyncCommand CloseWindowCommand { get; }

        /// <summary>
        /// Only Hidden hides the button; both close actions show it.
        /// </summary>
        public bool ShowCloseButton => CloseButtonAction != CloseButtonAction.Hidden;

        private CloseButtonAction CloseButtonAction
        {
            get => _closeButtonAction;

            set
            {
                _closeButtonAction = value;
                // ShowCloseButton is derived from this value, so its binding has to be told here,
                // and the close command's executable state is re-queried.
                RaisePropertyChanged(nameof(ShowCloseButton));
                CloseWindowCommand.RaiseCanExecuteChanged();
            }
        }

        private async Task CloseWindowExecute(object o)
        {
            // Only CloseWithWarning asks first; any other action closes straight away.
            if (CloseButtonAction == CloseButtonAction.CloseWithWarning)
            {
                var userQuestion = new MessageInteraction(
                    Translation.CloseAndCancel,
                    MessageOptions.YesNo,
                    MessageIcon.Question
                );
                // The returned interaction carries the user's answer; any answer other than Yes
                // keeps the window open.
                userQuestion = await InteractionRequest.RaiseAsync(userQuestion);
                if (userQuestion.Response == MessageResponse.Yes)
                {
                    Logger.Info("Setup window was closed after user query");
                    // ClosingRequest is invoked without a null check, so a handler must be
                    // attached before the close command can run.
                    ClosingRequest(this, EventArgs.Empty);
                }
            }
            else
            {
                Logger.Info("Setup window was closed");
                // Here the command parameter is passed as the sender, not the view model.
                ClosingRequest(o, EventArgs.Empty);
            }
        }

        public MainWindowViewModel(ITranslationUpdater translationUpdater, IPDFCreatorVersionHelper versionHelper, IEnumerable<IWorkflowStep> workflowSteps,
            IInteractionRequest interactionRequest, ISetupStatusProvider setupStatusProvider, IErrorStep errorStep, IEditionProperties editionProperties) : base(
            translationUpdater)
        {
            _versionHelper = versionHelper;
            _setupStatusProvider = setupStatusProvider;
            _errorStep = errorStep;
            _steps = workflowSteps.ToList();

            InteractionRequest = interactionRequest;
            EditionProperties = editionProperties;

            CloseWindowCommand = new AsyncCommand(CloseWindowExecute);
        }

        public async Task Run(UserInput userInput)
        {
            try
            {
                Logger.Info("Starting PDFCreator " + _versionHelper.FormatWithThreeDigits() + " setup");
                // A step whose task never completes keeps the workflow on that page; later steps
                // wait for it.
                foreach (var step in _steps)
                {
                    // Checked just before each step runs, so an earlier step's result can skip a
                    // later one, as the error page is skipped after a successful install.
                    if (step.IsStepRequired(userInput))
                    {
                        // Recorded before the step runs, so the status names the step that was
                        // running if an exception follows.
                        _setupStatusProvider.Status.CurrentStep = step.StepId;
                        WindowContent = step.WindowContent;
                        CloseButtonAction = step.CloseButtonAction;
                        Logger.Info("Executing step: " + step.StepId);
                        await step.ExecuteStep(userInput);
                    }
                }
            }
            catch (Exception e)
            {
                // The error page replaces whatever step threw, and no later step runs.
                WindowContent = _errorStep.WindowContent;
                CloseButtonAction = _errorStep.CloseButtonAction;
                // Only the exception message is logged, not its stack trace.
                Logger.Error("There was an exception while trying to execute the setup:" + Environment.NewLine + e.Message);
                // Run completes only once the error step's task completes.
                await _errorStep.ShowError(e);
            }
        }
    }
}
