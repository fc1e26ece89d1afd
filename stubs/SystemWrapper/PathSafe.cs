// Stand-in for the path helper the setup's files import through SystemInterface.IO: combines with
// the platform's separator.
namespace SystemInterface.IO
{
    public static class PathSafe
    {
        public static string Combine(string path1, string path2) => System.IO.Path.Combine(path1, path2);
    }
}
