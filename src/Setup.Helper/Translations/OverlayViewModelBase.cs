using System.Threading.Tasks;
using taldario.Obsidian.Interaction;
using taldario.Translatable;

namespace taldario.PDFCreator.Setup.Helper.Translations
{
    /// <summary>
    /// View model of an overlay that shows one interaction at a time until it is finished.
    /// </summary>
    public abstract class OverlayViewModelBase<TInteraction, TTranslation> : TranslatableViewModelBase<TTranslation>
        where TInteraction : IInteraction
        where TTranslation : ITranslatable, new()
    {
        private TaskCompletionSource<object> _finished = new TaskCompletionSource<object>();

        protected OverlayViewModelBase(ITranslationUpdater translationUpdater) : base(translationUpdater)
        {
        }

        public TInteraction Interaction { get; private set; }

        public abstract string Title { get; }

        /// <summary>
        /// Shows the interaction; the task completes when the view model calls FinishInteraction.
        /// </summary>
        public Task SetInteraction(TInteraction interaction)
        {
            _finished = new TaskCompletionSource<object>();
            Interaction = interaction;
            HandleInteractionObjectChanged();
            RaisePropertyChanged(nameof(Interaction));
            return _finished.Task;
        }

        protected abstract void HandleInteractionObjectChanged();

        protected void FinishInteraction()
        {
            _finished.TrySetResult(null);
        }
    }
}
