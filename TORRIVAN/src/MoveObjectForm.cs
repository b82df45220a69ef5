namespace TORRIVAN
{
    /// <summary>
    /// Asks where a drawer, folder group or folder is moved to.
    /// </summary>
    public class MoveObjectForm : CopyObjectForm
    {
        public MoveObjectForm(ObjectType type, bool isArchive)
            : base("Move", type, isArchive)
        {
            textName.Visible = false;
            Caption = "Select the destination.";
        }
    }
}
