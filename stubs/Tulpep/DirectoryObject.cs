// Stands in for Tulpep.ActiveDirectoryObjectPicker's selected object.
namespace Tulpep.ActiveDirectoryObjectPicker
{
    public class DirectoryObject
    {
        public string Name { get; }

        /// <summary>
        /// Empty for a local account.
        /// </summary>
        public string Upn { get; }
    }
}
