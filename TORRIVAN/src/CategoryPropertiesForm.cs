/*
 * Loads a folder group's current name from the library structure service into the name field. On
 * save it sends the edited name back for the same category id, passing each new service object to
 * Connection.AuthenticateService before calling it.
 */
using TORRIVAN.LibraryStructureManagerService;

namespace TORRIVAN
{
    /// <summary>
    /// Renames a folder group.
    /// </summary>
    public class CategoryPropertiesForm : NameForm
    {
        private int categoryId;

        public CategoryPropertiesForm(int drawerId, int categoryId)
        {
            this.categoryId = categoryId;
            Text = "Folder Group Properties";

            LibraryStructureManager service = new LibraryStructureManager();
            Connection.AuthenticateService(service);
            // The drawer id is needed only for this lookup. Save updates by category id alone, so
            // the drawer id is not kept.
            EnteredName = service.GetCategoryStructure(drawerId, categoryId).CategoryName;
        }

        protected override bool Save()
        {
            LibraryStructureManager service = new LibraryStructureManager();
            Connection.AuthenticateService(service);
            service.UpdateCategory(categoryId, EnteredName);

            return true;
        }
    }
}
