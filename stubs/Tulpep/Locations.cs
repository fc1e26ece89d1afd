// Stands in for Tulpep.ActiveDirectoryObjectPicker's search locations.
using System;

namespace Tulpep.ActiveDirectoryObjectPicker
{
    [Flags]
    public enum Locations
    {
        None = 0,
        LocalComputer = 1,
        JoinedDomain = 2,
        All = LocalComputer | JoinedDomain
    }
}
