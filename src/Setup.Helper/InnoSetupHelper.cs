using Microsoft.Win32;

namespace taldario.PDFCreator.Setup.Helper
{
    /// <summary>
    /// Finds an older Inno Setup install of the product, which the 32-bit uninstall registry records.
    /// </summary>
    public class InnoSetupHelper : IInnoSetupHelper
    {
        public bool IsPdfcreatorInnoSetupInstalled()
        {
            using (var machine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (var key = machine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\PDFCreator_is1"))
                return key != null;
        }
    }
}
