// Stand-in for the SystemWrapper library: used only as a type.
namespace SystemInterface
{
    public interface IDateTime
    {
    }
}
