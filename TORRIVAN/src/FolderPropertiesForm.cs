using System.Collections.Generic;
using System.Windows.Forms;
using TORRIVAN.LibraryStructureManagerService;

namespace TORRIVAN
{
    /// <summary>
    /// Adds a folder to a drawer or edits one: its name, its folder group and its members, who are
    /// chosen from the cabinet's members.
    /// </summary>
    public class FolderPropertiesForm : NameForm
    {
        private MembershipPanel membershipPanel;
        private int drawerId;
        private int categoryId;
        private int folderId;

        /// <param name="categoryId">The folder group, or -1 for none.</param>
        /// <param name="folderId">The folder to edit, or -1 to add one.</param>
        public FolderPropertiesForm(int cabinetId, int drawerId, int categoryId, int folderId)
        {
            this.drawerId = drawerId;
            this.categoryId = categoryId;
            this.folderId = folderId;
            membershipPanel = new MembershipPanel();
            membershipPanel.ObjectName = "Folder";
            AddContent(membershipPanel, 519, 447);
            Text = "Folder Properties";
            ShowChoice("Folder Group");

            LibraryStructureManager service = new LibraryStructureManager();
            Connection.AuthenticateService(service);

            List<Category> categories = new List<Category>(service.GetCategoriesForCabinet(cabinetId));
            Category none = new Category();
            none.CategoryId = -1;
            none.CategoryName = "(none)";
            categories.Insert(0, none);
            comboChoice.DisplayMember = "CategoryName";
            comboChoice.ValueMember = "CategoryId";
            comboChoice.DataSource = categories;
            comboChoice.SelectedValue = categoryId;

            membershipPanel.SetContainingCabinetMembers(service.GetCabinetMembers(cabinetId));

            if (folderId != -1)
            {
                Folder folder = service.GetFolderStructure(folderId);
                EnteredName = folder.FolderName;
                membershipPanel.Members = service.GetFolderMembers(folderId);

                if (!folder.CanEdit)
                {
                    SetReadOnly();
                    membershipPanel.SetReadOnly();
                }
            }

            membershipPanel.Initialize();
        }

        /// <summary>
        /// The folder group the folder is in after OK, or -1 for none.
        /// </summary>
        public int CategoryId
        {
            get { return this.categoryId; }
        }

        /// <summary>
        /// The folder's id; after OK also for a new folder.
        /// </summary>
        public int FolderId
        {
            get { return this.folderId; }
        }

        protected override bool Save()
        {
            int newCategoryId = (int)comboChoice.SelectedValue;

            LibraryStructureManager service = new LibraryStructureManager();
            Connection.AuthenticateService(service);

            if (folderId == -1)
            {
                folderId = service.AddFolder(drawerId, newCategoryId, EnteredName, membershipPanel.Members);
            }
            else
            {
                service.UpdateFolder(folderId, EnteredName, membershipPanel.Members);

                if (newCategoryId != categoryId)
                {
                    service.MoveFolder(folderId, drawerId, newCategoryId);
                }
            }

            categoryId = newCategoryId;
            return true;
        }
    }
}
