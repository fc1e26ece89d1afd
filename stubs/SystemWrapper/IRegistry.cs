// Stand-in for the SystemWrapper library: only the members this setup calls.
namespace SystemInterface.Microsoft.Win32
{
    public interface IRegistry
    {
        IRegistryKey LocalMachine { get; }
    }
}
