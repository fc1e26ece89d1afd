// Stand-in for the SystemWrapper library: used only as a type.
namespace SystemInterface.IO
{
    public interface IDirectoryInfo
    {
    }
}
