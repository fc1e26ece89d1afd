// Stands in for Tulpep.ActiveDirectoryObjectPicker's object kinds.
using System;

namespace Tulpep.ActiveDirectoryObjectPicker
{
    [Flags]
    public enum ObjectTypes
    {
        None = 0,
        Users = 1
    }
}
