using System;
using TORRIVAN.VirtualFolderManagerService;

namespace TORRIVAN
{
    /// <summary>
    /// Picks one of the user's smart folders to save the search into, or names a new one.
    /// </summary>
    public class SaveSearchForm : AddVirtualForm
    {
        public SaveSearchForm()
        {
            labelInfo.Text = "Save the search as a smart folder.";
            Name = "SaveSearchForm";
            Text = "Save Search";
        }

        /// <summary>Fills the folder list with the user's smart folders.</summary>
        protected override void LoadFolders()
        {
            VirtualFolderManager service = new VirtualFolderManager();
            Connection.AuthenticateService(service);
            comboFolders.ValueMember = "SmartFolderId";
            comboFolders.DataSource = service.GetSmartFoldersForUser();
        }
    }
}
