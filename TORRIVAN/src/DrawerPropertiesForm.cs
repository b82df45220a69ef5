/*
 * Edits a drawer name through the library structure service. With a real drawer id it loads that
 * drawer's name and later updates it. With -1 it skips the load and, on save, adds a new drawer to
 * the given cabinet.
 */
using TORRIVAN.LibraryStructureManagerService;

namespace TORRIVAN
{
    /// <summary>
    /// Adds a drawer to a cabinet, or renames one.
    /// </summary>
    public class DrawerPropertiesForm : NameForm
    {
        private int cabinetId;
        private int drawerId;

        /// <param name="drawerId">The drawer to edit, or -1 to add one.</param>
        public DrawerPropertiesForm(int cabinetId, int drawerId)
        {
            this.cabinetId = cabinetId;
            this.drawerId = drawerId;
            Text = "Drawer Properties";

            // Only an existing drawer has a name to load.
            if (drawerId != -1)
            {
                LibraryStructureManager service = new LibraryStructureManager();
                Connection.AuthenticateService(service);
                EnteredName = service.GetDrawerStructure(drawerId).DrawerName;
            }
        }

        protected override bool Save()
        {
            LibraryStructureManager service = new LibraryStructureManager();
            Connection.AuthenticateService(service);

            if (drawerId == -1)
            {
                // The cabinet id is used only on this path; an update needs just the drawer id.
                service.AddDrawer(cabinetId, EnteredName);
            }
            else
            {
                service.UpdateDrawer(drawerId, EnteredName);
            }

            return true;
        }
    }
}
