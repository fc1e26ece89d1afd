/*
 * Checks whether an account name and password can log on.
 */
namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IServiceLogonCheckHelper
    {
        bool CanLogon(string fullName, string password);
    }
}
