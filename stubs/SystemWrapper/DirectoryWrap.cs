// Stand-in for the SystemWrapper library: forwards to System.IO.Directory.
using System.IO;
using SystemInterface.IO;

namespace SystemWrapper.IO
{
    public class DirectoryWrap : IDirectory
    {
        public IDirectoryInfo CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
            // Empty here; SystemWrapper returns the created directory.
            return new DirectoryInfoWrap();
        }

        public void Delete(string path) => Directory.Delete(path);

        private class DirectoryInfoWrap : IDirectoryInfo
        {
        }
    }
}
