/*
 * Base for view models whose texts come from a translation object. The constructor registers with
 * the translation updater, which sets the first translation at once and a fresh one after each
 * language change. Each change raises PropertyChanged for Translation so bindings refresh, and
 * SetProperty gives derived classes the same notification for their own fields.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using taldario.Translatable;

namespace taldario.PDFCreator.Setup.Helper.Translations
{
    public abstract class TranslatableViewModelBase<T> : INotifyPropertyChanged where T : ITranslatable, new()
    {
        protected TranslatableViewModelBase(ITranslationUpdater translationUpdater)
        {
            translationUpdater.RegisterAndSetTranslation<T>(SetTranslation);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public T Translation { get; private set; }

        private void SetTranslation(T translation)
        {
            // The first call, made from the constructor, finds Translation null.
            // OnTranslationChanged therefore runs only for later language changes.
            var isUpdate = Translation != null;
            Translation = translation;
            RaisePropertyChanged(nameof(Translation));
            if (isUpdate)
                OnTranslationChanged();
        }

        protected virtual void OnTranslationChanged()
        {
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected bool SetProperty<TValue>(ref TValue field, TValue value, [CallerMemberName] string propertyName = null)
        {
            // An equal value raises no event and returns false.
            if (EqualityComparer<TValue>.Default.Equals(field, value))
                return false;
            field = value;
            RaisePropertyChanged(propertyName);
            return true;
        }
    }
}
