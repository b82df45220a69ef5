/*
 * Lists reminder repeat intervals, from OnceOnly as 0 to Annually as 5.
 */
namespace SyvaZo.TelneTia.DataObjects
{
	public enum ReminderFrequency
	{
		OnceOnly,
		Daily,
		Weekly,
		Quarterly,
		BiAnnually,
		Annually
	}
}
