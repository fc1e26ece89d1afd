// Stand-in for the SystemWrapper library: forwards to Microsoft.Win32.RegistryKey.
using SystemInterface.Microsoft.Win32;
using RegistryKey = global::Microsoft.Win32.RegistryKey;

namespace SystemWrapper.Microsoft.Win32
{
    public class RegistryKeyWrap : IRegistryKey
    {
        private readonly RegistryKey _key;

        public RegistryKeyWrap(RegistryKey key)
        {
            _key = key;
        }

        public IRegistryKey OpenSubKey(string name)
        {
            var subKey = _key.OpenSubKey(name);
            return subKey == null ? null : new RegistryKeyWrap(subKey);
        }

        public object GetValue(string name) => _key.GetValue(name);

        public void Dispose() => _key.Dispose();
    }
}
