namespace TORRIVAN
{
    /// <summary>
    /// Asks the name of a new or renamed virtual or smart folder.
    /// </summary>
    public class VirtualFolderForm : NameForm
    {
        /// <param name="currentName">The folder's name, or null for a new folder.</param>
        public VirtualFolderForm(string currentName, bool isSmartFolder)
        {
            Text = (currentName == null ? "New " : "Rename ") + (isSmartFolder ? "Smart Folder" : "Virtual Folder");
            EnteredName = currentName;
        }

        public string FolderName
        {
            get { return EnteredName; }
        }
    }
}
