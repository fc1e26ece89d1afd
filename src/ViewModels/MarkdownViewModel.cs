/*
 * Drives an overlay that shows a markdown interaction. CloseCommand finishes the interaction, and
 * whenever the base class reports a new interaction object, the view model raises
 * InteractionChanged so the view can reload its content.
 */
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.Helper.Translations;
using taldario.Translatable;
using taldario.Obsidian;
using System;
using System.Windows.Input;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class MarkdownViewModel : OverlayViewModelBase<ShowMarkdownInteraction, MarkdownViewTranslation>
    {
        public EventHandler InteractionChanged;

        public ICommand CloseCommand
        {
            // A new command object is created on every read of this property.
            get { return new DelegateCommand(_ => FinishInteraction()); }
        }

        public MarkdownViewModel(ITranslationUpdater translationUpdater) : base(translationUpdater)
        {
        }

        protected override void HandleInteractionObjectChanged()
        {
            InteractionChanged?.Invoke(this, EventArgs.Empty);
        }

        public override string Title => "";
    }
}
