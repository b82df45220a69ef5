/*
 * Adds or edits a cabinet's name, default document type and members, and saves them through the
 * library structure service. Both public constructors chain to the private one, which builds the
 * membership panel and fills the type list from all schemas. The add constructor only records
 * whether the cabinet goes into the archive. The edit constructor loads the cabinet and its
 * members, and makes everything read-only when the cabinet cannot be edited. Save tells the two
 * cases apart by cabinetId.
 */
using System.Windows.Forms;
using TORRIVAN.LibraryStructureManagerService;
using TORRIVAN.DocumentSchemaManagerService;

namespace TORRIVAN
{
    /// <summary>
    /// Adds a cabinet or edits one: its name, its default document type and its members.
    /// </summary>
    public class CabinetPropertiesForm : NameForm
    {
        private MembershipPanel membershipPanel;
        /// <summary>
        /// Stays -1 for a new cabinet; Save tests for that value to choose between add and update.
        /// </summary>
        private int cabinetId = -1;
        private bool isArchive;

        /// <summary>
        /// Adds a cabinet to the library, or to the archive.
        /// </summary>
        public CabinetPropertiesForm(bool isArchive)
            : this()
        {
            this.isArchive = isArchive;
            // Initialize runs last in both public constructors, after any members or read-only
            // state have been set.
            membershipPanel.Initialize();
        }

        public CabinetPropertiesForm(int cabinetId)
            : this()
        {
            this.cabinetId = cabinetId;

            LibraryStructureManager service = new LibraryStructureManager();
            Connection.AuthenticateService(service);
            Cabinet cabinet = service.GetCabinetStructure(cabinetId);

            EnteredName = cabinet.CabinetName;
            // This works because the chained private constructor has already bound the type list.
            comboChoice.SelectedValue = cabinet.DefaultSchema;
            // The members are set before Initialize, which offers only those not yet members.
            membershipPanel.Members = service.GetCabinetMembers(cabinetId);

            // The form and the panel are both locked when the server reports the cabinet as not
            // editable.
            if (!cabinet.CanEdit)
            {
                SetReadOnly();
                membershipPanel.SetReadOnly();
            }

            membershipPanel.Initialize();
        }

        private CabinetPropertiesForm()
        {
            membershipPanel = new MembershipPanel();
            membershipPanel.ObjectName = "Cabinet";
            AddContent(membershipPanel, 519, 447);
            Text = "Cabinet Properties";
            ShowChoice("Default Document Type");

            DocumentSchemaManager schemaManager = new DocumentSchemaManager();
            Connection.AuthenticateService(schemaManager);
            comboChoice.DisplayMember = "Name";
            comboChoice.ValueMember = "Id";
            comboChoice.DataSource = schemaManager.GetSchemaList(false);
        }

        protected override bool Save()
        {
            // Null when nothing is selected or the schema list is empty.
            if (comboChoice.SelectedValue == null)
            {
                MessageBox.Show(this, "Please select a default document type.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            LibraryStructureManager service = new LibraryStructureManager();
            Connection.AuthenticateService(service);

            if (cabinetId == -1)
            {
                // The archive flag is sent only when adding; the update call takes no such flag.
                service.AddCabinet(EnteredName, (int)comboChoice.SelectedValue, membershipPanel.Members, isArchive);
            }
            else
            {
                service.UpdateCabinet(cabinetId, EnteredName, (int)comboChoice.SelectedValue, membershipPanel.Members);
            }

            return true;
        }
    }
}
