/*
 * Maps each ActionType to the verb phrase used in email text, such as "added to" for AddDocument.
 */
namespace SyvaZo.TelneTia.DataObjects
{
    /// <summary>
    /// Summary description for ActionTypeInfo.
    /// </summary>
    public class ActionTypeInfo
    {

        public static string GetActionForEmail( ActionType type )
        {
            switch ( type )
            {
                case ActionType.EditMetadata:
                    return "edited in";
                case ActionType.CheckedIn:
                    return "modified in";
                case ActionType.AddDocument:
                    return "added to";
                case ActionType.ScheduledForDeletion:
                    return "scheduled for deletion in";
                case ActionType.TransferedFrom:
                    return "transfered from";
                case ActionType.TransferedTo:
                    return "transfered to";
                // Any other action type gives an empty string rather than an exception, so the
                // caller gets no phrase.
                default:
                    return string.Empty;
            }
        }

    }
}
