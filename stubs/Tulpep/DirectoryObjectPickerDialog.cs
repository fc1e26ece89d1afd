// Stands in for Tulpep.ActiveDirectoryObjectPicker's dialog (a Windows dialog): there is no user
// picker here, so the dialog is cancelled and selects nobody.
using System.Windows.Forms;

namespace Tulpep.ActiveDirectoryObjectPicker
{
    public class DirectoryObjectPickerDialog
    {
        public ObjectTypes AllowedObjectTypes { get; set; }
        public ObjectTypes DefaultObjectTypes { get; set; }
        public Locations AllowedLocations { get; set; }
        public Locations DefaultLocations { get; set; }
        public bool MultiSelect { get; set; }
        public bool ShowAdvancedView { get; set; }
        public DirectoryObject SelectedObject { get; }

        public DialogResult ShowDialog()
        {
            return DialogResult.Cancel;
        }
    }
}
