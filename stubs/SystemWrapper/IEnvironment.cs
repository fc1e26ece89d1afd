// Stand-in for the SystemWrapper library: only the members this setup calls.
namespace SystemInterface
{
    public interface IEnvironment
    {
        void Exit(int exitCode);
    }
}
