// Stand-in for the SystemWrapper library: forwards to Microsoft.Win32.Registry.
using SystemInterface.Microsoft.Win32;

namespace SystemWrapper.Microsoft.Win32
{
    public class RegistryWrap : IRegistry
    {
        public IRegistryKey LocalMachine => new RegistryKeyWrap(global::Microsoft.Win32.Registry.LocalMachine);
    }
}
