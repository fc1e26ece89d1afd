// Stand-in for the licence server's offline activation: it cannot verify a server answer, so every answer is refused.
using System;
using System.Security.Cryptography;
using System.Text;
using Optional;
using taldario.LicenseValidator.Interface;
using taldario.LicenseValidator.Interface.Data;

namespace taldario.LicenseValidator
{
    public class LicenseServerOfflineActivator : IOfflineActivator
    {
        /// <summary>
        /// Base64 of "key|machine id", the machine id being the SHA-256 of the machine name.
        /// </summary>
        public string BuildOfflineActivationString(string licenseKey)
        {
            string machineId;
            using (var sha = SHA256.Create())
                machineId = BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName))).Replace("-", "");

            return Convert.ToBase64String(Encoding.UTF8.GetBytes(licenseKey + "|" + machineId));
        }

        public Option<Activation, LicenseError> ValidateOfflineActivationString(string serverAnswer)
        {
            return Option.None<Activation, LicenseError>(new LicenseError("the license server answer could not be verified."));
        }

        public void SaveActivation(Activation activation)
        {
            ActivationStore.Save(activation);
        }
    }
}
