// Stand-in for the SystemWrapper library: only the members this setup calls.
using System;

namespace SystemInterface.Microsoft.Win32
{
    public interface IRegistryKey : IDisposable
    {
        IRegistryKey OpenSubKey(string name);
        object GetValue(string name);
    }
}
