namespace taldario.LicenseValidator.Interface.Data
{
    /// <summary>
    /// Why a licence key or a server answer gave no activation.
    /// </summary>
    public class LicenseError
    {
        public LicenseError(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }
}
