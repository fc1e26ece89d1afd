// Stand-in for the SystemWrapper library: only the members this setup calls.
namespace SystemInterface.Diagnostics
{
    public interface IProcess
    {
        int ExitCode { get; }
        void WaitForExit();
    }
}
