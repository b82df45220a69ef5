namespace TORRIVAN
{
    /// <summary>
    /// Asks the name of the copy or clone of a cabinet.
    /// </summary>
    public class CopyCabinetForm : NameForm
    {
        public enum Operation
        {
            Copy, Clone
        }

        public CopyCabinetForm(Operation operation, string sourceName)
        {
            Text = operation + " Cabinet";
            EnteredName = sourceName;
        }

        public string DestName
        {
            get { return EnteredName; }
        }
    }
}
