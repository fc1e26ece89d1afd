// Stand-in for the SystemWrapper library: only the members this setup calls.
namespace SystemInterface.IO
{
    public interface IPath
    {
        string GetTempFileName();
    }
}
