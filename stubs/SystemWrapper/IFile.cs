// Stand-in for the SystemWrapper library (SystemInterface/SystemWrapper), which is not served here:
// only the members this setup calls, forwarding to the .NET classes.
using System.Text;

namespace SystemInterface.IO
{
    public interface IFile
    {
        bool Exists(string path);
        void Delete(string path);
        string[] ReadAllLines(string path);
        string[] ReadAllLines(string path, Encoding encoding);
        void WriteAllLines(string path, string[] contents);
    }
}
