/*
 * Opens the Windows object picker so one user account can be chosen, and returns it as a
 * PickerResult. The picker starts in the joined domain when the computer has one, otherwise on the
 * local computer. The returned name is the UPN when it is non-empty, otherwise the local form ".\"
 * plus the account name. Cancelling, selecting nothing or any exception yields Success false with
 * an empty name.
 */
using System.DirectoryServices.ActiveDirectory;
using System.Windows.Forms;
using Tulpep.ActiveDirectoryObjectPicker;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class DirectoryObjectPicker : IDirectoryObjectPicker
    {
        public PickerResult InvokePickUser()
        {
            Locations defaultLocation;
            try
            {
                // The domain name itself is not used; the call only probes membership and throws
                // ActiveDirectoryObjectNotFoundException when the machine is not domain-joined.
                var domainName = Domain.GetComputerDomain().Name;
                defaultLocation = Locations.JoinedDomain;
            }
            catch (ActiveDirectoryObjectNotFoundException)
            {
                defaultLocation = Locations.LocalComputer;
            }

            try
            {
                var dialog = new DirectoryObjectPickerDialog
                {
                    AllowedObjectTypes = ObjectTypes.Users,
                    DefaultObjectTypes = ObjectTypes.Users,
                    AllowedLocations = Locations.All,
                    DefaultLocations = defaultLocation,
                    MultiSelect = false,
                    ShowAdvancedView = false
                };

                var result = dialog.ShowDialog();
                if (result == DialogResult.OK || result == DialogResult.Yes)
                {
                    var user = dialog.SelectedObject;
                    if (user != null)
                    {
                        // Example: an account named "printuser" with an empty UPN is returned as
                        // ".\printuser".
                        if (user.Upn != "")
                            return new PickerResult(true, user.Upn);

                        return new PickerResult(true, ".\\" + user.Name);
                    }
                }
            }
            catch
            {
            }

            // Reached on cancel, on an empty selection, or after any exception inside the dialog
            // block.
            return new PickerResult(false, "");
        }
    }

    /// <summary>
    /// Immutable pair describing the picker outcome: whether a user was chosen, and the name to use
    /// for it.
    /// </summary>
    public class PickerResult
    {
        public PickerResult(bool success, string name)
        {
            Success = success;
            Name = name;
        }

        public bool Success { get; }

        public string Name { get; }
    }
}
