/*
 * Wraps a lazily created WixSharp GenericSetup behind IWixSharpSetup and re-raises its events with
 * the wrapper as sender. InitSetup must run first, because it creates the setup and hooks its
 * events. Any property access or StartInstall call made before InitSetup throws
 * InvalidOperationException.
 */
using System;
using WixSharp.UI;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class GenericSetupWrapper : IWixSharpSetup
    {
        public bool IsCurrentlyInstalled
        {
            get => GetSetupValue().IsCurrentlyInstalled;
            set => GetSetupValue().IsCurrentlyInstalled = value;
        }

        public string? CurrentActionName => GetSetupValue().CurrentActionName;

        public GenericSetupWrapper(Lazy<GenericSetup> genericSetup)
        {
            _genericSetup = genericSetup;
        }

        public int ProgressCurrentPosition => GetSetupValue().ProgressCurrentPosition;

        public string? ProductVersion => GetSetupValue().ProductVersion;

        public string? LogFile => GetSetupValue().LogFile;

        public int MsiErrorCode => GetSetupValue().MsiErrorCode;

        public int ProgressTotal => GetSetupValue().ProgressTotal;
        
        public void StartInstall(string msiParams)
        {
            GetSetupValue().StartInstall(msiParams);
        }

        private GenericSetup GetSetupValue()
        {
            // Checks IsValueCreated instead of reading Value, so reading a property cannot create
            // the setup without the event wiring done in InitSetup.
            if (!_genericSetup.IsValueCreated)
                throw new InvalidOperationException($"Call {nameof(InitSetup)} before accessing properties!");

            return _genericSetup.Value;
        }

        public void InitSetup()
        {
            // Reading Value here creates the setup. Each call attaches another set of forwarding
            // handlers, so two calls would raise every event twice.
            var genericSetup = _genericSetup.Value;

            genericSetup.ActionStarted += (sender, a) =>  ActionStarted?.Invoke(this, a);
            genericSetup.ProgressChanged += (sender, a) => ProgressChanged?.Invoke(this, a);
            // SetupComplete carries no arguments, so it is forwarded with EventArgs.Empty.
            genericSetup.SetupComplete += () => SetupComplete?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler? ActionStarted;
        public event EventHandler? ProgressChanged;
        public event EventHandler? SetupComplete;
        private readonly Lazy<GenericSetup> _genericSetup;
    }
}
