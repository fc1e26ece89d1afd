namespace taldario.LicenseValidator.Interface.Data
{
    /// <summary>
    /// A licence key activated by the licence server for this machine.
    /// </summary>
    public class Activation
    {
        public Activation(string licenseKey)
        {
            LicenseKey = licenseKey;
        }

        public string LicenseKey { get; }
    }
}
