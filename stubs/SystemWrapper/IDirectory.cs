// Stand-in for the SystemWrapper library: only the members this setup calls.
namespace SystemInterface.IO
{
    public interface IDirectory
    {
        IDirectoryInfo CreateDirectory(string path);
        void Delete(string path);
    }
}
