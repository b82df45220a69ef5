/*
 * Lets the user add and rename the folder groups of one cabinet, reusing NameForm's EnteredName,
 * CheckName, panelTop and buttons, with OK hidden and Cancel relabelled Close. Selecting a group
 * copies its name into EnteredName. Add or Rename checks that name, calls the
 * LibraryStructureManager service and reloads the list. Afterwards, Modified tells the caller
 * whether anything was saved.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TORRIVAN.LibraryStructureManagerService;

namespace TORRIVAN
{
    /// <summary>
    /// Lists the folder groups of a cabinet, and adds or renames them.
    /// </summary>
    public class ManageCategoriesForm : NameForm
    {
        private int cabinetId;
        private bool modified;

        public ManageCategoriesForm(int cabinetId)
        {
            // cabinetId must be set before LoadCategories runs, because that method asks the
            // service for this cabinet's groups.
            this.cabinetId = cabinetId;
            InitializeComponent();
            LoadCategories();
        }

        /// <summary>
        /// True once a folder group has been added or renamed.
        /// </summary>
        public bool Modified
        {
            get { return this.modified; }
        }

        private void LoadCategories()
        {
            LibraryStructureManager service = new LibraryStructureManager();
            Connection.AuthenticateService(service);
            // Binding the newly fetched categories replaces the old list, and DisplayMember shows
            // each Category's CategoryName.
            listCategories.DataSource = service.GetCategoriesForCabinet(cabinetId);
        }

        private void listCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            Category category = listCategories.SelectedItem as Category;
            // Rename needs a selected group, so it is disabled when none is selected; EnteredName
            // is only overwritten when a group is selected.
            buttonRename.Enabled = (category != null);

            if (category != null)
            {
                EnteredName = category.CategoryName;
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // -1 tells SaveCategory to add a new group instead of renaming one.
            SaveCategory(-1);
        }

        private void buttonRename_Click(object sender, EventArgs e)
        {
            SaveCategory(((Category)listCategories.SelectedItem).CategoryId);
        }

        /// <summary>
        /// Adds a folder group with the entered name when categoryId is -1, otherwise renames it.
        /// </summary>
        private void SaveCategory(int categoryId)
        {
            // Nothing is sent when CheckName rejects the entered name. For example, selecting
            // group 5 and clicking Rename calls UpdateCategory(5, name), while Add calls
            // AddCategory(cabinetId, name).
            if (CheckName())
            {
                LibraryStructureManager service = new LibraryStructureManager();
                Connection.AuthenticateService(service);

                if (categoryId == -1)
                {
                    service.AddCategory(cabinetId, EnteredName);
                }
                else
                {
                    service.UpdateCategory(categoryId, EnteredName);
                }

                // Once set, modified stays true for the life of the form, and each successful save
                // also reloads the list.
                this.modified = true;
                LoadCategories();
            }
        }

        #region Windows Form Designer generated code

        private ListBox listCategories;
        private Button buttonAdd;
        private Button buttonRename;

        private void InitializeComponent()
        {
            this.listCategories = new ListBox();
            this.buttonAdd = new Button();
            this.buttonRename = new Button();
            this.SuspendLayout();
            // 
            // listCategories
            // 
            this.listCategories.DisplayMember = "CategoryName";
            this.listCategories.Dock = DockStyle.Fill;
            this.listCategories.ForeColor = Color.FromArgb(76, 76, 76);
            this.listCategories.TabIndex = 1;
            this.listCategories.SelectedIndexChanged += new EventHandler(this.listCategories_SelectedIndexChanged);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new Point(130, 39);
            this.buttonAdd.Size = new Size(75, 23);
            this.buttonAdd.TabIndex = 2;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);
            // 
            // buttonRename
            // 
            this.buttonRename.Location = new Point(211, 39);
            this.buttonRename.Size = new Size(75, 23);
            this.buttonRename.TabIndex = 3;
            this.buttonRename.Text = "Rename";
            this.buttonRename.Click += new EventHandler(this.buttonRename_Click);
            // 
            // panelTop, buttonOK, buttonCancel
            // 
            this.panelTop.Controls.Add(this.buttonAdd);
            this.panelTop.Controls.Add(this.buttonRename);
            this.panelTop.Height = 66;
            this.buttonOK.Visible = false;
            this.buttonCancel.Text = "Close";
            // 
            // ManageCategoriesForm
            // 
            this.AcceptButton = this.buttonAdd;
            this.ClientSize = new Size(396, 300);
            this.Controls.Add(this.listCategories);
            this.listCategories.BringToFront();
            this.Text = "Manage Folder Groups";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
